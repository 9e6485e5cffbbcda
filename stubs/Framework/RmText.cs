// Stand-in for the Romens framework's text box (Romens.Common.Win.Controls.RmText): a caption and a TextBox;
// Value is the text, GUID the picked item's GUID. With a DataSelectType its button picks a row of the table that
// DataSelectDefine names for it: GUID is the row's SelectGuid column (else its first), Value its second column.
using System;
using System.Data;
using System.Windows.Forms;
using Romens.RCP.NET;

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

    public class RmText : RmCaptionBox
    {
        private readonly TextBox box;
        private readonly Button btnSelect = new Button();
        private string dataSelectType;

        public RmText() : this(new TextBox())
        {
        }

        private RmText(TextBox box) : base(box)
        {
            this.box = box;
            btnSelect.Name = "btnSelect";
            btnSelect.Text = "...";
            btnSelect.Width = 24;
            btnSelect.Dock = DockStyle.Right;
            btnSelect.Visible = false;
            btnSelect.Click += new EventHandler(btnSelect_Click);
            Controls.Add(btnSelect);
            Height = box.PreferredHeight;
        }

        public string AttachInfo { get; set; }
        public string AttachWhere { get; set; }
        public string Code { get; set; }
        public string GUID { get; set; }
        public string HelpCodeName { get; set; }
        public string HideCols { get; set; }
        public string ItemName { get; set; }
        public string NextControl { get; set; }
        public string OriGuid { get; set; }
        public string OriValue { get; set; }
        public string QuoteColumns { get; set; }
        public string QuoteValues { get; set; }
        public string SelectCode { get; set; }
        public string SelectGuid { get; set; }
        public string SelectName { get; set; }
        public string SelectOther { get; set; }
        public string SelectSQL { get; set; }
        public string SelectValueOther { get; set; }
        public string Upperlower { get; set; }
        public bool AutoTab { get; set; }
        public bool IsSpaceAllSelect { get; set; }
        public int MultiSelectStyle { get; set; }
        public emRefreshType RefreshType { get; set; }
        public emTextBoxType Type { get; set; }

        public string DataSelectType
        {
            get { return dataSelectType; }
            set
            {
                dataSelectType = value;
                btnSelect.Visible = !string.IsNullOrEmpty(value);
            }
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

        private void btnSelect_Click(object sender, EventArgs e)
        {
            NetAccesser net = new NetAccesser(facadeURL, linkType);
            object table = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT TABLENAME FROM DataSelectDefine WHERE DataSelectType='" + dataSelectType.Replace("'", "''") + "'");
            if (table == null || table is DBNull)
            {
                ShowMessage("没有定义选择项: " + dataSelectType);
                return;
            }
            DataTable rows = net.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "SELECT * FROM " + table) as DataTable;
            frmLookup lookup = new frmLookup();
            lookup.Text = Caption;
            lookup.SelectTableInfo = rows;
            if (lookup.ShowDialog() == DialogResult.OK)
            {
                GUID = Convert.ToString(lookup.Row.Columns[rows.Columns.Contains(SelectGuid ?? "") ? SelectGuid : rows.Columns[0].ColumnName].Value);
                Value = Convert.ToString(lookup.Row.Columns[rows.Columns[rows.Columns.Count > 1 ? 1 : 0].ColumnName].Value);
            }
            lookup.Dispose();
        }
    }
}
