// Part of the framework stand-ins: what the framework's input boxes (RmText, RmDateTime, RmInteger) share: a
// caption left of the box, TextBoxEnabled for the box, and the designer settings they all carry.
using System.Drawing;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public class RmCaptionBox : ControlBase
    {
        private readonly Label label = new Label();
        private readonly Control box;

        protected RmCaptionBox(Control box)
        {
            this.box = box;
            label.Dock = DockStyle.Left;
            label.TextAlign = ContentAlignment.MiddleLeft;
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
            Controls.Add(label);
        }

        public string AimField { get; set; }
        public string DefaultValue { get; set; }
        public string FieldName { get; set; }
        public string Relation { get; set; }
        public string UpdateReadOnly { get; set; }
        public bool IsMust { get; set; }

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
    }
}
