// Stand-in for the Romens framework's text box (Romens.Common.Win.Controls.RmText): a caption and a TextBox;
// Value is the text, GUID the picked item's GUID.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public enum emRefreshType
    {
        None, Auto, Always
    }

    public enum emTextBoxType
    {
        None, Form
    }

    public class RmText : ControlBase
    {
        private readonly Label label = new Label();
        private readonly TextBox box = new TextBox();

        public RmText()
        {
            label.Dock = DockStyle.Left;
            label.TextAlign = ContentAlignment.MiddleLeft;
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
            Controls.Add(label);
            Height = box.PreferredHeight;
        }

        public string AimField { get; set; }
        public string AttachInfo { get; set; }
        public string AttachWhere { get; set; }
        public string Code { get; set; }
        public string DataSelectType { get; set; }
        public string DefaultValue { get; set; }
        public string FieldName { get; set; }
        public string GUID { get; set; }
        public string HelpCodeName { get; set; }
        public string HideCols { get; set; }
        public string ItemName { get; set; }
        public string NextControl { get; set; }
        public string OriGuid { get; set; }
        public string OriValue { get; set; }
        public string QuoteColumns { get; set; }
        public string QuoteValues { get; set; }
        public string Relation { get; set; }
        public string SelectCode { get; set; }
        public string SelectGuid { get; set; }
        public string SelectName { get; set; }
        public string SelectOther { get; set; }
        public string SelectSQL { get; set; }
        public string SelectValueOther { get; set; }
        public string UpdateReadOnly { get; set; }
        public string Upperlower { get; set; }
        public bool AutoTab { get; set; }
        public bool IsMust { get; set; }
        public bool IsSpaceAllSelect { get; set; }
        public int MultiSelectStyle { get; set; }
        public emRefreshType RefreshType { get; set; }
        public emTextBoxType Type { get; set; }

        public string Caption
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public int CaptionWidth
        {
            get { return label.Width; }
            set { label.Width = value; }
        }

        public bool TextBoxEnabled
        {
            get { return box.Enabled; }
            set { box.Enabled = value; }
        }

        public int MaxLength
        {
            get { return box.MaxLength; }
            set { box.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return box.Multiline; }
            set { box.Multiline = value; }
        }

        public string Value
        {
            get { return box.Text; }
            set { box.Text = value; }
        }
    }
}
