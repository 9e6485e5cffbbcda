using System;
using System.Data;
using System.Windows.Forms;
using Romens.Common.Win;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 选择下级科目: 凭证模板分录设了"选择下级科目"时, 从该科目的下级科目(table: 内码, 编号, 名称)中选一个, 其内码为 accountGuid
    /// </summary>
    public class frmNextAccountSelect : FormBase
    {
        public DataTable table;
        public string accountGuid = "";
        private DataGridView grid;

        public frmNextAccountSelect()
        {
            grid = new DataGridView();
            grid.Name = "grid";
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            Button btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            Button btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 34;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            this.Controls.Add(grid);
            this.Controls.Add(buttons);
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择下级科目";
            this.Load += new EventHandler(frmNextAccountSelect_Load);
        }

        private void frmNextAccountSelect_Load(object sender, EventArgs e)
        {
            grid.DataSource = table;
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                btnOK_Click(sender, e);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (grid.CurrentRow == null)
            {
                ShowMessage("请选择下级科目!");
                return;
            }
            accountGuid = ((DataRowView)grid.CurrentRow.DataBoundItem)["内码"].ToString();
            this.DialogResult = DialogResult.OK;
        }
    }
}
