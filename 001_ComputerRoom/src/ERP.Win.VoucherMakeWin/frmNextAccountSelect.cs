/*
 * Lookup dialog for picking a lower-level account. The caller sets table before showing it, Load
 * makes that table the lookup source, and Pick stores the 内码 of the chosen row in accountGuid.
 */
using System;
using System.Data;
using Romens.Common.Win;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 选择下级科目: 凭证模板分录设了"选择下级科目"时, 从该科目的下级科目(table: 内码, 编号, 名称)中选一个, 其内码为 accountGuid
    /// </summary>
    public class frmNextAccountSelect : frmLookup
    {
        public DataTable table;
        public string accountGuid = "";

        public frmNextAccountSelect()
        {
            this.Text = "选择下级科目";
            this.Load += new EventHandler(frmNextAccountSelect_Load);
        }

        private void frmNextAccountSelect_Load(object sender, EventArgs e)
        {
            SelectTableInfo = table;
        }

        protected override void Pick()
        {
            base.Pick();
            // With no row chosen a message is shown and accountGuid keeps its earlier value, empty
            // at first.
            if (Row == null)
            {
                ShowMessage("请选择下级科目!");
                return;
            }
            accountGuid = Row.Columns["内码"].Value.ToString();
        }
    }
}
