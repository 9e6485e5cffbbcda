// Stand-in for the Romens framework's base control (Romens.Common.Win.ControlBase): a UserControl to which the
// host hands the facade URL and link type (FacadeURL/LinkType write what facadeURL/linkType read); ShowMessage
// as FormBase's.
using System;
using System.Windows.Forms;
using Romens.RCP.NET;

namespace Romens.Common.Win
{
    public class ControlBase : UserControl
    {
        protected string facadeURL = "";
        protected emLinkType linkType;

        public string FacadeURL
        {
            get { return facadeURL; }
            set { facadeURL = value; }
        }

        public emLinkType LinkType
        {
            get { return linkType; }
            set { linkType = value; }
        }

        public object CtrlObject { get; set; }
        public string NetInfo { get; set; }
        public DateTime SysDate { get; set; }

        public emMessageResult ShowMessage(string message)
        {
            return MessageShower.Show(message, emMessageButton.OK, emMessageType.Information, FindForm() == null ? "" : FindForm().Text);
        }
    }
}
