/*
 * Shows one accounting voucher read from the server, with its header, its detail lines and the
 * debit and credit totals. The caller sets BillGuid and status before the form loads. On Load the
 * form reads the head row, then the detail rows joined to accounts, binds the detail to the grid
 * and sums both amount columns. The value "查看" in status makes the grid read-only.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;

namespace ERP.Common.VoucherAddNew
{
    /// <summary>
    /// 记账凭证: 凭证(Voucher, BillGuid)的凭证字、号、日期、期间、附件数与分录(VoucherDetail: 摘要、科目、借方、贷方)及合计;
    /// status "查看" 时只读
    /// </summary>
    public class frmMain : FormBase
    {
        /// <summary>
        /// Appended to the caption on Load; only the exact value "查看" makes the grid read-only, and
        /// any other value, including empty, leaves it editable.
        /// </summary>
        public string status = "";
        /// <summary>
        /// Guid of the Voucher row; both queries filter on it.
        /// </summary>
        public string BillGuid = "";
        private Label lblHead;
        private Label lblTotal;
        private DataGridView gridDetail;

        public frmMain()
        {
            lblHead = new Label();
            lblHead.Name = "lblHead";
            lblHead.Dock = DockStyle.Top;
            lblHead.Height = 30;
            lblHead.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            gridDetail = new DataGridView();
            gridDetail.Name = "gridDetail";
            gridDetail.Dock = DockStyle.Fill;
            gridDetail.AllowUserToAddRows = false;
            gridDetail.AllowUserToDeleteRows = false;
            lblTotal = new Label();
            lblTotal.Name = "lblTotal";
            lblTotal.Dock = DockStyle.Bottom;
            lblTotal.Height = 26;
            lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // WinForms docks controls in reverse order of adding, so lblHead and lblTotal take the
            // top and bottom edges first and the grid, added first, fills what is left.
            this.Controls.Add(gridDetail);
            this.Controls.Add(lblTotal);
            this.Controls.Add(lblHead);
            this.ClientSize = new System.Drawing.Size(760, 400);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "记账凭证";
            this.Load += new EventHandler(frmMain_Load);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = "记账凭证 - " + status;
            gridDetail.ReadOnly = status == "查看";
            NetAccesser objSystem = new NetAccesser(facadeURL, linkType);
            // Doubling each single quote keeps the value inside the quoted SQL literal of both
            // queries below.
            string guid = BillGuid.Replace("'", "''");
            // The voucher type is looked up within the voucher's own setting
            // (FVOUCHERSETTINGGUID); with no match VoucherWord is DBNull and shows as empty text.
            DataTable head = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select v.BillNo,v.BillDate,v.FYear,v.FPeriod,v.AttachCount,t.Name VoucherWord "
                + "From Voucher v Left Join VoucherType_org t On t.Guid=v.VoucherTypeGuid And t.OrgGuid=v.FVOUCHERSETTINGGUID Where v.Guid='" + guid + "'") as DataTable;
            // With no head row the form stays open with an empty grid and no totals.
            if (head == null || head.Rows.Count == 0)
            {
                ShowMessage("凭证不存在!");
                return;
            }
            DataRow row = head.Rows[0];
            // DBNull fields concatenate as empty text; FYear and FPeriod print as e.g. "2023年5期".
            lblHead.Text = "凭证字: " + row["VoucherWord"] + "    凭证号: " + row["BillNo"] + "    日期: " + Convert.ToDateTime(row["BillDate"]).ToString("yyyy-MM-dd")
                + "    " + row["FYear"] + "年" + row["FPeriod"] + "期    附件数: " + row["AttachCount"];
            // The Chinese aliases become the grid headers and are the names Compute uses below;
            // the inner join to Voucher only supplies the setting Guid that scopes the account
            // lookup.
            DataTable detail = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select d.DetailNo 序号,d.Remark 摘要,a.Code 科目编码,a.Name 科目名称,"
                + "d.DebitAmount 借方,d.CreditAmount 贷方 From VoucherDetail d Inner Join Voucher v On v.Guid=d.VoucherGuid "
                + "Left Join Account_ORG a On a.Guid=d.AccountGuid And a.OrgGuid=v.FVOUCHERSETTINGGUID Where d.VoucherGuid='" + guid + "' Order By d.DetailNo") as DataTable;
            gridDetail.DataSource = detail;
            // Compute skips nulls, so debits 100 and 50 give 150; with no detail rows the sums are
            // DBNull and print as empty.
            lblTotal.Text = "合计  借方: " + detail.Compute("Sum(借方)", "") + "  贷方: " + detail.Compute("Sum(贷方)", "");
        }
    }
}
