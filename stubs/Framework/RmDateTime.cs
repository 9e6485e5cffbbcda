// Stand-in for the Romens framework's date box (Romens.Common.Win.Controls.RmDateTime): a caption and a
// DateTimePicker; Value is the date, Text the date as yyyy-MM-dd.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public class RmDateTime : ControlBase
    {
        private readonly Label label = new Label();
        private readonly DateTimePicker picker = new DateTimePicker();

        public RmDateTime()
        {
            label.Dock = DockStyle.Left;
            label.TextAlign = ContentAlignment.MiddleLeft;
            picker.Dock = DockStyle.Fill;
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "yyyy-MM-dd";
            Controls.Add(picker);
            Controls.Add(label);
            Height = picker.PreferredHeight;
        }

        public string AimField { get; set; }
        public string DefaultValue { get; set; }
        public string FieldName { get; set; }
        public string MaxValue { get; set; }
        public string MinValue { get; set; }
        public string Relation { get; set; }
        public string RemoteDataType { get; set; }
        public string RemoteUserGuid { get; set; }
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
            get { return picker.Enabled; }
            set { picker.Enabled = value; }
        }

        public DateTime Value
        {
            get { return picker.Value.Date; }
            set { picker.Value = value; }
        }

        public override string Text
        {
            get { return Value.ToString("yyyy-MM-dd"); }
            set { Value = Convert.ToDateTime(value); }
        }
    }
}
