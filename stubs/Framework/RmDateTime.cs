// Stand-in for the Romens framework's date box (Romens.Common.Win.Controls.RmDateTime): a caption and a
// DateTimePicker; Value is the date, Text the date as yyyy-MM-dd.
using System;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public class RmDateTime : RmCaptionBox
    {
        private readonly DateTimePicker picker;

        public RmDateTime() : this(new DateTimePicker())
        {
        }

        private RmDateTime(DateTimePicker picker) : base(picker)
        {
            this.picker = picker;
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "yyyy-MM-dd";
            Height = picker.PreferredHeight;
        }

        public string MaxValue { get; set; }
        public string MinValue { get; set; }
        public string RemoteDataType { get; set; }
        public string RemoteUserGuid { get; set; }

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
