// Stand-in for the Romens framework's message enums (Romens.Common.Win), with both spellings of the members
// that the project uses.
namespace Romens.Common.Win
{
    public enum emMessageButton
    {
        OK, OKCancel, YesNo, YesNoCancel,
        btnOK = OK, btnOKCancel = OKCancel, btnYesNo = YesNo, btnYesNoCancel = YesNoCancel
    }

    public enum emMessageType
    {
        Information, Question, Warning, Error,
        mtInformation = Information, mtQuestion = Question, mtWarning = Warning, mtError = Error
    }

    public enum emMessageResult
    {
        OK, Cancel, Yes, No,
        IDOK = OK, IDCANCEL = Cancel, IDYES = Yes, IDNO = No
    }
}
