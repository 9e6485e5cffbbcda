// Stand-in for the Romens framework's number box (Romens.Common.Win.Controls.RmInteger): a caption and a
// TextBox; Value is the number as an object (an int, or the text when it is no number).
using System;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public class RmInteger : RmCaptionBox
    {
        private readonly TextBox box;

        public RmInteger() : this(new TextBox())
        {
        }

        private RmInteger(TextBox box) : base(box)
        {
            this.box = box;
            box.TextAlign = HorizontalAlignment.Right;
            Height = box.PreferredHeight;
        }

        public string NextControl { get; set; }
        public string RemoteDataType { get; set; }
        public string RemoteUserGuid { get; set; }
        public int MaxValue { get; set; }
        public int MinValue { get; set; }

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
