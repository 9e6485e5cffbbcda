// Stand-in for the Romens framework's base form (Romens.Common.Win.FormBase):
// the host hands it the facade URL, link type, parameters and right model; ShowMessage opens a message box,
// or with ERP_UNATTENDED=1 prints the text and returns the default answer.
using System;
using System.Collections;
using System.Windows.Forms;
using Romens.RCP.NET;

namespace Romens.Common.Win
{
    public class FormBase : Form
    {
        protected string facadeURL = "";
        protected emLinkType linkType;
        protected string formParas = "";
        protected string rightModelGuid = "";
        protected DateTime sysDate = DateTime.Today;

        public FormBase()
        {
            KeyPreview = true;
        }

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

        public string FormParas
        {
            get { return formParas; }
            set { formParas = value; }
        }

        public string RightModelGuid
        {
            get { return rightModelGuid; }
            set { rightModelGuid = value; }
        }

        public DateTime SysDate
        {
            get { return sysDate; }
            set { sysDate = value; }
        }

        public emMessageResult ShowMessage(string message)
        {
            return MessageShower.Show(message, emMessageButton.OK, emMessageType.Information, Text);
        }

        public emMessageResult ShowMessage(string message, emMessageButton button, emMessageType type)
        {
            return MessageShower.Show(message, button, type, Text);
        }

        public bool GetRightValue(string rightModelGuid, string rightText)
        {
            Hashtable ht = new Hashtable();
            ht["RightModelGuid"] = rightModelGuid;
            ht["RightText"] = rightText;
            object granted = new NetAccesser(facadeURL, linkType).DoPostBack("Right", PublicString.UserGuid, "GetRightValue", ht);
            return granted is bool && (bool)granted;
        }
    }

    public static class MessageShower
    {
        /// <summary>ERP_UNATTENDED=1: the text goes to standard output and the default answer comes back.</summary>
        public static bool Unattended
        {
            get { return Environment.GetEnvironmentVariable("ERP_UNATTENDED") == "1"; }
        }

        public static emMessageResult Show(string message, emMessageButton button, emMessageType type, string caption)
        {
            if (Unattended)
            {
                Console.WriteLine("[" + caption + "] " + message);
                return button == emMessageButton.YesNo || button == emMessageButton.YesNoCancel ? emMessageResult.Yes : emMessageResult.OK;
            }
            MessageBoxButtons buttons = button == emMessageButton.OKCancel ? MessageBoxButtons.OKCancel
                : button == emMessageButton.YesNo ? MessageBoxButtons.YesNo
                : button == emMessageButton.YesNoCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OK;
            MessageBoxIcon icon = type == emMessageType.Question ? MessageBoxIcon.Question
                : type == emMessageType.Warning ? MessageBoxIcon.Warning
                : type == emMessageType.Error ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            switch (MessageBox.Show(message, caption, buttons, icon))
            {
                case DialogResult.Yes: return emMessageResult.Yes;
                case DialogResult.No: return emMessageResult.No;
                case DialogResult.Cancel: return emMessageResult.Cancel;
                default: return emMessageResult.OK;
            }
        }
    }
}
