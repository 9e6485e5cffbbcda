/*
 * Dialog that edits a list of voucher-word codes in place. The caller must set PZZList before
 * showing it. On Load each entry becomes a grid row. OK commits any pending cell edit, clears
 * PZZList and refills it with the trimmed non-blank cells in grid order, then closes with OK.
 * Cancel leaves PZZList unchanged.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ERP.Win.FinanceCheckTable
{
    /// <summary>
    /// EAS 凭证字: 维护方案的凭证字列表(PZZList, 就地修改), 确定后由调用者写入 VOUCHERTYPE_ORG
    /// </summary>
    public class frmEASPZZ : Form
    {
        private DataGridView gridPZZ;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 凭证字编码
        /// </summary>
        public ArrayList PZZList { get; set; }

        public frmEASPZZ()
        {
            this.gridPZZ = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.gridPZZ.Name = "gridPZZ";
            this.gridPZZ.Location = new System.Drawing.Point(12, 12);
            this.gridPZZ.Size = new System.Drawing.Size(260, 200);
            this.gridPZZ.Columns.Add("PZZ", "凭证字");
            this.gridPZZ.Columns[0].Width = 200;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Location = new System.Drawing.Point(116, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new System.Drawing.Point(197, 222);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this.gridPZZ);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "EAS凭证字";
            this.CancelButton = this.btnCancel;
            this.Load += new EventHandler(this.frmEASPZZ_Load);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
        }

        private void frmEASPZZ_Load(object sender, EventArgs e)
        {
            foreach (object code in this.PZZList)
                this.gridPZZ.Rows.Add(code);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited so its text is included.
            this.gridPZZ.EndEdit();
            // The same list object is cleared and refilled, so the caller's reference sees the new
            // contents.
            this.PZZList.Clear();
            foreach (DataGridViewRow row in this.gridPZZ.Rows)
            {
                // The grid's blank new-row placeholder has a null value, which becomes "" and is
                // skipped. Duplicate codes are kept.
                string code = Convert.ToString(row.Cells[0].Value).Trim();
                if (code.Length > 0)
                    this.PZZList.Add(code);
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
