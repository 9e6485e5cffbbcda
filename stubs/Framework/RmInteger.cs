// Stand-in for the Romens framework's number box (Romens.Common.Win.Controls.RmInteger): a caption and a
// TextBox; Value is the number as an object (an int, or the text when it is no number).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public class RmInteger : ControlBase
    {
        private readonly Label label = new Label();
        private readonly TextBox box = new TextBox();

        public RmInteger()
        {
            label.Dock = DockStyle.Left;
            label.TextAlign = ContentAlignment.MiddleLeft;
            box.Dock = DockStyle.Fill;
            box.TextAlign = HorizontalAlignment.Right;
            Controls.Add(box);
            Controls.Add(label);
            Height = box.PreferredHeight;
        }

        public string AimField { get; set; }
        public string DefaultValue { get; set; }
        public string FieldName { get; set; }
        public string NextControl { get; set; }
        public string Relation { get; set; }
        public string RemoteDataType { get; set; }
        public string RemoteUserGuid { get; set; }
        public string UpdateReadOnly { get; set; }
        public bool IsMust { get; set; }
        public int MaxValue { get; set; }
        public int MinValue { get; set; }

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

        public object Value
        {
            get
            {
                int number;
                return int.TryParse(box.Text.Trim(), out number) ? (object)number : box.Text.Trim();
            }
            set { box.Text = Convert.ToString(value); }
        }
    }
}
