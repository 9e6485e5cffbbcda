// Stand-in for the Romens framework's lookup dialog (Romens.Common.Win.frmLookup): lists SelectTableInfo; the
// row picked (double-click or 确定) comes back in Row, whose Columns hold the row's values by column name;
// Row stays null when the dialog is cancelled.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Romens.Common.Win
{
    public class frmLookup : FormBase
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public frmLookup()
        {
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) Pick(); };
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Click += delegate { Pick(); };
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(480, 320);
            StartPosition = FormStartPosition.CenterParent;
            Text = "选择";
        }

        public DataTable SelectTableInfo
        {
            set { grid.DataSource = value; }
        }

        public LookupRow Row { get; private set; }

        protected virtual void Pick()
        {
            DataRowView item = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (item == null)
                return;
            Row = new LookupRow();
            foreach (DataColumn column in item.Row.Table.Columns)
                Row.Columns[column.ColumnName] = new LookupColumn(item.Row[column]);
            DialogResult = DialogResult.OK;
        }
    }

    public class LookupRow
    {
        public readonly Dictionary<string, LookupColumn> Columns = new Dictionary<string, LookupColumn>(StringComparer.OrdinalIgnoreCase);
    }

    public class LookupColumn
    {
        public LookupColumn(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
