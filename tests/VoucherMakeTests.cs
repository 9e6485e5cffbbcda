/*
 * Drives the voucher-making screen end to end against the sample database: it opens the form the
 * way the program does, filters and selects bills, fills the generation dialog and closes whatever
 * viewer or lookup appears, then checks the grids and the voucher tables. Each test leans on the
 * private helpers at the end. Open chooses a bill type in the tree. Filter and Create work through
 * the filter and generation dialogs. Lines, Bills and Rows turn grids and query results into
 * pipe-joined strings so that a whole voucher can be compared in one assertion.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseServer;
using ERP.Common.VoucherAddNew;
using ERP.Win.VoucherMakeWin;
using Romens.Common;
using Romens.Common.Win.Controls;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// V1-V4 凭证生成 (frmVoucherMake, frmFilter, frmCreateSelect, K3Voucher) from the program's start.
    /// </summary>
    public class VoucherMakeTests : TestDatabase
    {
        /// <summary>Signed in to 机构 01 as the program's settings do: the sample bills are 01's.</summary>
        public VoucherMakeTests()
        {
            // Every bill query, the $OrgCode$ replacement and the bill number take this
            // organisation code, so it has to be set before any form is opened.
            PublicString.OperatorInfo.orgCode = "01";
        }

        [Fact]
        public void BillTypeShowsItsBillsDetailLinesAndTemplates()
        {
            // Opening the form also selects the bill type, so the main grid, the detail grid and
            // the template box are already filled when the assertions below run.
            frmVoucherMake form = Open("采购入库单");
            Assert.Equal(new[] { "采购", "销售", "资金" }, ((TreeView)Field(form, "treeBillType")).Nodes.Cast<TreeNode>().Select(node => node.Text));
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            // 1130 is CG001's amount including tax. Its detail grid below starts on CG001 because
            // the first row is current when the form opens.
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG002|同仁药材|565|0" }, Bills(grid));
            Assert.Equal(new[] { "CG001|H001|100", "CG001|H003|50" }, Lines((BrowGrid)Field(form, "browGridDetail")));
            // Making row 1 current must refill the detail grid with CG002's lines only. This shows
            // the detail grid follows the main grid's current row.
            grid.advGridView.SelectRow(1);
            Assert.Equal(new[] { "CG002|H001|50" }, Lines((BrowGrid)Field(form, "browGridDetail")));
            ComboBox templates = (ComboBox)Field(form, "cmbModel");
            Assert.Equal("采购入库凭证", templates.Text);
            Assert.Equal(2, templates.Items.Count);
            // With the bill type's definition row gone, refreshing must print nothing. An empty
            // printed string means no message was shown.
            SqlDatabase.Erp.ExecSQL("DELETE FROM V_Vch WHERE FID=1");
            Assert.Equal("", Printed(((ToolStripButton)Field(form, "toolRefresh")).PerformClick));
            form.Close();
        }

        [Fact]
        public void FilterByConditionDatePresetAndVoucherFlagChangesTheBills()
        {
            // CG004 is dated today at 23:30, so the 当天 preset has to cover the whole day and not
            // stop at midnight of the start date.
            Yw("INSERT INTO YW_CGRK VALUES ('CG004', '" + DateTime.Today.ToString("yyyy-MM-dd") + " 23:30:00', '01', '01.002', '同仁药材', '01', '张三', 10, 1.3, 11.3, 0)");
            frmVoucherMake form = Open("采购入库单");
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            Filter(form, "当天", "未做凭证", null);
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG004|同仁药材|11.3|0" }, Bills(grid));
            Filter(form, "全部", "已做凭证", null);
            Assert.Equal(new[] { "CG003|同仁药材|226|1" }, Bills(grid));
            // The condition row follows the grid's column order: relation, field, comparison,
            // value. Here it drops CG001 while the flag filter is 全部.
            Filter(form, "全部", "全部", new object[] { "并且", "单据编号", "<>", "CG001" });
            Assert.Equal(new[] { "CG002|同仁药材|565|0", "CG003|同仁药材|226|1", "CG004|同仁药材|11.3|0" }, Bills(grid));
            ((ToolStripButton)Field(form, "toolRefresh")).PerformClick();
            // Refresh must keep the filter that was last confirmed. Three rows means the CG001
            // condition still holds.
            Assert.Equal(3, grid.RowCount());
            form.Close();
        }

        [Fact]
        public void DatePresetsSetTheWeekAndMonth()
        {
            frmVoucherMake form = Open("采购入库单");
            // Goes back to Monday. For a Sunday, DayOfWeek is 0, so (0+6)%7 = 6 days back. For a
            // Wednesday, (3+6)%7 = 2.
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ComboBox time = (ComboBox)Field(dlg, "cboTime");
                RmDateTime start = (RmDateTime)Field(dlg, "txtStartDate");
                RmDateTime end = (RmDateTime)Field(dlg, "txtEndDate");
                time.SelectedItem = "本周";
                // Choosing a preset fills the start and end boxes at once. 本周 runs Monday to
                // Sunday, and 上周 is the seven days before it.
                Assert.Equal(new[] { monday, monday.AddDays(6) }, new[] { start.Value, end.Value });
                time.SelectedItem = "上周";
                Assert.Equal(new[] { monday.AddDays(-7), monday.AddDays(-1) }, new[] { start.Value, end.Value });
                time.SelectedItem = "本月";
                // 本月 ends today, not on the last day of the month.
                Assert.Equal(new[] { new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), DateTime.Today }, new[] { start.Value, end.Value });
                // With a preset chosen, the start date cannot be edited by hand.
                Assert.False(start.Enabled && start.TextBoxEnabled);
                dlg.Close();
            });
            form.Close();
        }

        [Fact]
        public void FilterSchemesAreSavedLoadedAgainOverwrittenAndDeleted()
        {
            frmVoucherMake form = Open("采购入库单");
            Filter(form, "当天", "未做凭证", null);
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ((ComboBox)Field(dlg, "cboTime")).SelectedItem = "全部";
                // Saving asks for a name in frmSchemeName. The new scheme keeps the dialog's
                // current values, here 全部.
                WithDialog<frmSchemeName>(((ToolStripButton)Field(dlg, "btnSave")).PerformClick, name =>
                {
                    Find(name, "txtSchemeName").Text = "全部单据";
                    ((Button)Find(name, "btnOK")).PerformClick();
                });
                Assert.Equal(new[] { "默认方案", "全部单据" }, Schemes(dlg));
                dlg.Close();
            });
            form.Close();
            // Each scheme stores its cboTime value as its own detail row, and both belong to
            // scheme type 1. Ordering by name descending puts the default scheme's row first.
            Assert.Equal(new[] { "1|cboTime|当天", "1|cboTime|全部" }, Rows(SqlDatabase.Erp.GetDataTable(
                "SELECT s.FilterSchemeTypeGuid, d.FKey, d.FValue FROM FilterScheme s JOIN FilterSchemeDetail d ON d.FilterSchemeGuid=s.Guid WHERE d.FKey='cboTime' ORDER BY s.Name DESC")));

            form = Open("采购入库单");
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ListView schemes = (ListView)Field(dlg, "lstScheme");
                Assert.Equal(new[] { "默认方案", "全部单据" }, Schemes(dlg));
                // Reopening the form loads the default scheme first, so the dialog starts with 当天.
                Assert.Equal("当天", ((ComboBox)Field(dlg, "cboTime")).Text);
                // Selecting a scheme in the list loads its saved values into the dialog.
                schemes.Items[1].Selected = true;
                Assert.Equal("全部", ((ComboBox)Field(dlg, "cboTime")).Text);
                ((ComboBox)Field(dlg, "cboAuditing")).SelectedItem = "已做凭证";
                ((ToolStripButton)Field(dlg, "btnSave")).PerformClick();
                // Selecting the other scheme and then coming back reloads the values from storage.
                // The check below therefore shows that the second save replaced 全部单据's values.
                schemes.Items[0].Selected = true;
                schemes.Items[1].Selected = true;
                Assert.Equal("已做凭证", ((ComboBox)Field(dlg, "cboAuditing")).Text);
                ((ToolStripButton)Field(dlg, "btnDele")).PerformClick();
                Assert.Equal(new[] { "默认方案" }, Schemes(dlg));
                dlg.Close();
            });
            form.Close();
            Assert.Equal(new[] { "默认方案" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT Name FROM FilterScheme")));
        }

        [Fact]
        public void SelectedBillsMakeABalancedVoucherThatIsShownAndTheBillsAreDone()
        {
            frmVoucherMake form = Open("采购入库单");
            string[] shown = null;
            // The viewer opens only after the voucher is saved. Its rows are captured here and
            // checked once it is closed.
            WithDialog<frmMain>(() => Create(form, 0, 1), viewer =>
            {
                shown = Rows(((DataGridView)Find(viewer, "gridDetail")).DataSource as System.Data.DataTable);
                viewer.Close();
            });
            // The two bills become one voucher. Debits are 1000+500 = 1500 on 1405 and 130+65 =
            // 195 on tax, and together they equal the single credit of 1130+565 = 1695.
            Assert.Equal(new[] { "1|采购入库 CG001-CG002|1405|库存商品|1500|0", "2|进项税额|222101|应交增值税|195|0", "3|应付同仁药材|2202|应付账款|0|1695" }, shown);
            // The voucher number takes today's year and month plus a four-digit counter, while the
            // voucher date, year and period come from the dialog and settings. The attachment
            // count 2 is the value that Create types in.
            Assert.Equal(new[] { DateTime.Today.ToString("yyyyMM") + "0001|2026-12-15|2026|12|2|PZZ01|张三" }, Rows(SqlDatabase.Erp.GetDataTable(
                "SELECT BILLNO, substr(BILLDATE, 1, 10), FYEAR, FPERIOD, ATTACHCOUNT, VOUCHERTYPEGUID, FHANDLER FROM Voucher")));
            // The credit line's item carries the bill's supplier and the 部门 picked in Create
            // (lookup row 1, code 02). Direction 1 is stored on that credit line.
            Assert.Equal(new[] { "01.002|02|1695|1" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT SUPPLIERGUID, DEPARTMENTGUID, AMOUNT, DIRECTION FROM VOUCHERITEM")));
            // Bills that have vouchers leave the unmade-bill grid at once.
            Assert.Empty(Bills((BrowGrid)Field(form, "browGrid")));

            Filter(form, "全部", "全部", null);
            // With ShowVoucherForm set to 0 no viewer opens, so Create is called without waiting
            // for frmMain.
            SqlDatabase.Erp.ExecSQL("INSERT INTO t_SystemProfile(FCategory, FKey, FValue) VALUES ('GL', 'ShowVoucherForm', '0')");
            // After the 全部 filter, row 0 is the bill that already has a voucher. Generation
            // refuses it and writes nothing, which is why the voucher count stays at 1.
            Assert.Equal("你选择的记录中有已经制作凭证的明细，请重新过滤!", Message(() => Create(form, 0)));
            Assert.Equal(1, SqlDatabase.Erp.GetDataTable("SELECT * FROM Voucher").Rows.Count);
            form.Close();
        }

        [Fact]
        public void SplitTemplateMakesOneBalancedVoucherPerKeyNumberedInTurn()
        {
            SqlDatabase.Erp.ExecSQL("UPDATE BillNumber SET BillNo='记账凭证'");
            frmVoucherMake form = Open("采购入库单");
            ((ComboBox)Field(form, "cmbModel")).SelectedIndex = 1;
            WithDialog<frmMain>(() => Make(form, 0, 1), viewer => viewer.Close());
            // Each split voucher balances on its own: 1000+130 = 1130 for 张三 and 500+65 = 565 for
            // 李四.
            Assert.Equal(new[] { "0001|张三|1|张三采购入库|1000|0|0", "0001|张三|2|进项税额|130|0|0", "0001|张三|3|应付货款|0|1130|0",
                "0002|李四|1|李四采购入库|500|0|0", "0002|李四|2|进项税额|65|0|0", "0002|李四|3|应付货款|0|565|0" }, Lines());
            form.Close();
        }

        [Fact]
        public void SalesVoucherAsksTheSubAccountSplitsByCustomerAndHasALinePerBillWithItsQuantity()
        {
            frmVoucherMake form = Open("销售出库单");
            // The sales template stops to ask for the tax line's sub-account in
            // frmNextAccountSelect. That dialog is answered before the viewer opens.
            WithDialog<frmMain>(() => WithDialog<frmNextAccountSelect>(() => Create(form, 0, 1), dlg =>
            {
                // The dialog offers one candidate, given as code|number|name.
                Assert.Equal(new[] { "KM222101|222101|应交增值税" }, Rows((System.Data.DataTable)dlg.table));
                ((Button)Find(dlg, "btnOK")).PerformClick();
            }), viewer => viewer.Close());
            // One debit to the customer of 2000+800+364 = 3164. Each bill gets its own revenue
            // credit, carrying its quantity (100 and 40), and the output tax sits on a separate
            // line.
            Assert.Equal(new[] { "0001|李四|1|销售第三医院|3164|0|0", "0001|李四|2|销售收入XS001|0|2000|100", "0001|李四|3|销售收入XS002|0|800|40",
                "0001|李四|4|销项税额|0|364|0" }, Lines());
            // The revenue lines take the business date typed into txtDate (2026-12-14), not the
            // voucher date.
            Assert.Equal(new[] { "2026-12-14" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT DISTINCT substr(OPTDATE, 1, 10) FROM VoucherDetail WHERE REMARK LIKE '销售收入%'")));
            // The customer's item goes on the receivable line, KM1122, with the voucher's full
            // amount.
            Assert.Equal(new[] { "K03|3164|KM1122" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CUSTOMERGUID, AMOUNT, ACCOUNTGUID FROM VOUCHERITEM")));
            form.Close();
        }

        [Fact]
        public void ReceiptVoucherTakesTheBillsSubAccountAndEachCustomerKeepsItsItem()
        {
            // A second receipt from another customer means the two selected bills cover two
            // customers in one voucher.
            Yw("INSERT INTO YW_SK VALUES ('SK002', date('now'), '01', 'K04', '人民药房', '李四', 1000, '01', 0)");
            frmVoucherMake form = Open("收款单");
            Make(form, 0, 1);
            // Both receipts add up to one debit and one credit of 2260+1000 = 3260.
            Assert.Equal(new[] { "0001|李四|1|收款SK001|3260|0|0", "0001|李四|2|收第三医院货款|0|3260|0" }, Lines());
            // The credit line takes the sub-account from the bill's own account column, KM112201,
            // and the receipt template uses voucher type PZZ02.
            Assert.Equal(new[] { "PZZ02|KM112201" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT v.VOUCHERTYPEGUID, d.ACCOUNTGUID FROM Voucher v JOIN VoucherDetail d ON d.VOUCHERGUID=v.GUID WHERE d.DETAILNO=2")));
            // Even in one merged credit line, each customer keeps its own item row with its own
            // share of the amount.
            Assert.Equal(new[] { "K03|KM112201|2260", "K04|KM112201|1000" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CUSTOMERGUID, ACCOUNTGUID, AMOUNT FROM VOUCHERITEM ORDER BY AMOUNT DESC")));
            form.Close();
        }

        [Fact]
        public void SubAccountLinesCarryTheQuantityWithAndWithoutAManyEntryKey()
        {
            Yw("INSERT INTO YW_SK VALUES ('SK002', date('now'), '01', 'K03', '第三医院', '李四', 1000, '01', 0)");
            // Removes the template's item rows and stops entry 2 being multi-item. Its quantity is
            // now the constant 1 per bill and its summary is the bill number.
            SqlDatabase.Erp.ExecSQLList(new System.Collections.ArrayList { "DELETE FROM V_VchTemplateItem WHERE FID=4",
                "UPDATE V_VchTemplateEntry SET IsMultiItem=0, FBodyExpDesc='1', FHeadExpDesc='收款[单据编号]' WHERE FID=4 AND FEntryID=2" });
            frmVoucherMake form = Open("收款单");
            Make(form, 0, 1);
            // Adding a many-entry key on 单据编号 makes entry 2 split into one line per bill number on
            // the next run.
            SqlDatabase.Erp.ExecSQL("UPDATE V_VchTemplateEntry SET FManyEntryKey='单据编号' WHERE FID=4 AND FEntryID=2");
            // The bills are marked as not yet made so that the refreshed grid offers them again.
            Yw("UPDATE YW_SK SET FVch=0");
            ((ToolStripButton)Field(form, "toolRefresh")).PerformClick();
            Make(form, 0, 1);
            // Without the key, the credit line merges both bills and adds up their quantities to
            // 2. With the key, it splits into 2260 and 1000 with quantity 1 each, and every split
            // line keeps the sub-account (three KM112201 lines in total).
            Assert.Equal(new[] { "0001|李四|1|收款SK001|3260|0|0", "0001|李四|2|收款SK001|0|3260|2",
                "0002|李四|1|收款SK001|3260|0|0", "0002|李四|2|收款SK001|0|2260|1", "0002|李四|3|收款SK002|0|1000|1" }, Lines());
            Assert.Equal(3, SqlDatabase.Erp.GetDataTable("SELECT * FROM VoucherDetail WHERE ACCOUNTGUID='KM112201'").Rows.Count);
            form.Close();
        }

        [Fact]
        public void AutoLineBalancesEveryOtherLineAndAnUnbalancedVoucherIsSaid()
        {
            // Entry 2 (the tax line) becomes the automatic balancing line, which takes whatever
            // amount the other lines leave unbalanced.
            SqlDatabase.Erp.ExecSQL("UPDATE V_VchTemplateEntry SET FAuto=1 WHERE FID=1 AND FEntryID=2");
            frmVoucherMake form = Open("采购入库单");
            Make(form, 0);
            // The balancing line must come to 130, the same as the tax the template would compute,
            // so 1000+130 still equals the 1130 credit.
            Assert.Equal(new[] { "0001|张三|1|采购入库 CG001-CG001|1000|0|0", "0001|张三|2|进项税额|130|0|0", "0001|张三|3|应付同仁药材|0|1130|0" }, Lines());

            // With CG002's total set to NULL, its credit comes out as 0. The made CG001 has left
            // the grid, so row 0 is now CG002.
            Yw("UPDATE YW_CGRK SET JSHJ=NULL WHERE DJBH='CG002'");
            SqlDatabase.Erp.ExecSQL("UPDATE V_VchTemplateEntry SET FAuto=0 WHERE FID=1");
            // With no automatic line, 565 against 0 is refused, and the message names the voucher
            // number that would have been used.
            Assert.Equal("凭证" + DateTime.Today.ToString("yyyyMM") + "0002借贷不平衡: 借方565, 贷方0!", Message(() => Make(form, 0)));
            form.Close();
        }

        [Fact]
        public void OracleDialectMakesTheSameVouchers()
        {
            // Both the operator's database type and the data centre's type are switched, so the
            // form and the generation code run their Oracle SQL forms.
            PublicString.OperatorInfo.DBType = "ORACLE";
            SqlDatabase.Erp.ExecSQL("UPDATE DATACENTER SET DATATYPE='ORACLE'");
            frmVoucherMake form = Open("采购入库单");
            Make(form, 0);
            // The second call takes row 0 again, which is now CG002 because CG001 has left the
            // grid.
            Make(form, 0);
            form.Close();
            form = Open("收款单");
            Make(form, 0);
            // The three vouchers are numbered in turn across bill types: 0001 and 0002 for the
            // purchases, and 0003 for the receipt.
            Assert.Equal(new[] { "0001|张三|1|采购入库 CG001-CG001|1000|0|0", "0001|张三|2|进项税额|130|0|0", "0001|张三|3|应付同仁药材|0|1130|0",
                "0002|李四|1|采购入库 CG002-CG002|500|0|0", "0002|李四|2|进项税额|65|0|0", "0002|李四|3|应付同仁药材|0|565|0",
                "0003|李四|1|收款SK001|2260|0|0", "0003|李四|2|收第三医院货款|0|2260|0" }, Lines());
            form.Close();
        }

        [Fact]
        public void PeriodWithoutValueIsRefused()
        {
            SqlDatabase.Erp.ExecSQL("UPDATE t_SystemProfile SET FValue=NULL WHERE FKey='FinanceCurrPeriod'");
            frmVoucherMake form = Open("采购入库单");
            // A NULL period is treated like period 0, and no Voucher row may be written.
            Assert.Equal("当前年度，当前期间不能为0，请进行账期设置!", Message(() => Create(form, 0)));
            Assert.Empty(SqlDatabase.Erp.GetDataTable("SELECT * FROM Voucher").Rows);
            form.Close();
        }

        [Fact]
        public void WithOpenK3VoucherTheVoucherIsWrittenToK3AndTheMissingClientIsSaid()
        {
            SqlDatabase.Erp.ExecSQL("UPDATE t_SystemProfile SET FValue='1' WHERE FKey='OpenK3Voucher'");
            frmVoucherMake form = Open("采购入库单");
            // With OpenK3Voucher on, the voucher is exported to K3. This message comes from a
            // message box rather than the printed log, so MessageBoxText reads it.
            Assert.Equal("凭证已导出至K3,但没有K3客户端或未登录,不能打开凭证!", MessageBoxText(() => Create(form, 0)));
            // The K3 header takes the local voucher number as FReference and records three entries
            // whose debit and credit totals are both 1130.
            Assert.Equal(new[] { "1|2026-12-15|2026|12|PZZ01|1|" + DateTime.Today.ToString("yyyyMM") + "0001|3|1130|1130" }, Rows(Package("K3",
                "SELECT FVoucherID, substr(FDate, 1, 10), FYear, FPeriod, FGroupID, FNumber, FReference, FEntryCount, FDebitTotal, FCreditTotal FROM t_Voucher")));
            // Entries are numbered from 0. FDC is 1 on the two debits and 0 on the credit, and
            // each account number is mapped to its K3 account ID.
            Assert.Equal(new[] { "0|102|1|1000|1000", "1|103|1|130|130", "2|1|0|1130|1130" },
                Rows(Package("K3", "SELECT FEntryID, FAccountID, FDC, FAmount, FAmountFor FROM t_VoucherEntry ORDER BY FEntryID")));

            // Removing account 1405 from K3 makes the next export fail. The error names the
            // voucher and the missing account number.
            SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM VOUCHERINTERFACESETTING WHERE CODE='K3'").ToString()).ExecSQL("DELETE FROM t_Account WHERE FNumber='1405'");
            Assert.Equal("导出失败,错误信息:凭证" + DateTime.Today.ToString("yyyyMM") + "0002的科目[1405]在K3中不存在", MessageBoxText(() => Create(form, 0)));
            // The failed export adds no K3 voucher, so only the first one remains.
            Assert.Single(Package("K3", "SELECT * FROM t_Voucher").Rows);
            form.Close();
        }

        [Fact]
        public void SystemKeysAreReplacedInTheBillTypesSqlAndInTexts()
        {
            // The table expression uses $OrgCode$ and the WHERE is emptied, so the bills are found
            // only if the key is replaced with 01 before the query runs.
            SqlDatabase.Erp.ExecSQL("UPDATE V_Vch SET FTable='(Select * From YW_CGRK Where ORGCODE=''$OrgCode$'') YW_CGRK', FWhere='' WHERE FID=1");
            frmVoucherMake form = Open("采购入库单");
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG002|同仁药材|565|0" }, Bills((BrowGrid)Field(form, "browGrid")));
            form.Close();
            PublicString.OperatorInfo.userCode = "admin";
            // DealString replaces each $...$ key with the operator's code, the finance year and
            // period from the settings, and today's date.
            Assert.Equal("admin 2026年12期 " + DateTime.Today.ToString("yyyy-MM-dd"),
                new SystemKeyDeal("local", Romens.RCP.NET.emLinkType.LocalHost).DealString("$UserCode$ $FinanceCurrYear$年$FinanceCurrPeriod$期 $SysDate$"));
        }

        [Fact]
        public void AnApostropheInTheCustomersNameIsKeptInTheSummariesAndTheItemsHaveTheirClass()
        {
            // The apostrophe is doubled only to write the SQL literal. The stored name has a
            // single one.
            Yw("UPDATE YW_XSCK SET DWMC='O''Neil诊所'");
            Yw("UPDATE YW_SK SET DWMC='O''Neil诊所'");
            frmVoucherMake form = Open("销售出库单");
            WithDialog<frmMain>(() => WithDialog<frmNextAccountSelect>(() => Create(form, 0, 1), dlg => ((Button)Find(dlg, "btnOK")).PerformClick()),
                viewer => viewer.Close());
            form.Close();
            form = Open("收款单");
            Make(form, 0);
            SqlDatabase.Erp.ExecSQL("DELETE FROM V_VchTemplateItem WHERE FID=4");
            Yw("UPDATE YW_SK SET FVch=0");
            ((ToolStripButton)Field(form, "toolRefresh")).PerformClick();
            Make(form, 0);
            // The summaries built from the name keep the apostrophe in the sales voucher and in
            // both receipt vouchers, with or without the template's item rows.
            Assert.Equal(new[] { "0001|李四|1|销售O'Neil诊所|3164|0|0", "0001|李四|2|销售收入XS001|0|2000|100", "0001|李四|3|销售收入XS002|0|800|40",
                "0001|李四|4|销项税额|0|364|0", "0002|李四|1|收款SK001|2260|0|0", "0002|李四|2|收O'Neil诊所货款|0|2260|0",
                "0003|李四|1|收款SK001|2260|0|0", "0003|李四|2|收O'Neil诊所货款|0|2260|0" }, Lines());
            // Every item row, including those made after the template's item rows were deleted,
            // keeps customer K03 with item class 1.
            Assert.Equal(new[] { "K03|1" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT DISTINCT CUSTOMERGUID, FAISID FROM VOUCHERITEM")));
            form.Close();
        }

        [Fact]
        public void TheBillsNumberAndDateGoToTheLinesAndABillWithoutADateIsMadeToo()
        {
            // Appends two aliases to the receipt bill type's column list. 票据号 and 票据日期 then feed
            // each line's acceptance bill code and date.
            SqlDatabase.Erp.ExecSQL("UPDATE V_Vch SET FSelect=FSelect||',DJBH 票据号,RQ 票据日期' WHERE FID=3");
            // SK002 has no date. It must still be made, with an empty bill date on its lines.
            Yw("INSERT INTO YW_SK VALUES ('SK002', NULL, '01', 'K03', '第三医院', '李四', 1000, '01', 0)");
            frmVoucherMake form = Open("收款单");
            Make(form, 0, 1);
            SqlDatabase.Erp.ExecSQL("UPDATE V_VchTemplateEntry SET FManyEntryKey='票据日期' WHERE FID=4 AND FEntryID=2");
            // Runs the date key first with multi-item on and then with it off. Each pass resets
            // the bills and makes one more voucher.
            foreach (string multi in new[] { "1", "0" })
            {
                SqlDatabase.Erp.ExecSQL("UPDATE V_VchTemplateEntry SET IsMultiItem=" + multi + " WHERE FID=4 AND FEntryID=2");
                Yw("UPDATE YW_SK SET FVch=0");
                ((ToolStripButton)Field(form, "toolRefresh")).PerformClick();
                Make(form, 0, 1);
            }
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            // Vouchers 0001 and 0002 merge both receipts into one 3260 credit with no bill number
            // or date. With multi-item off and the date key, 0003 splits the credit by date: 1000
            // for the dateless bill and 2260 for today's.
            Assert.Equal(new[] { "0001|1|2260|SK001|" + today, "0001|2|1000|SK002|", "0001|3|3260||", "0002|1|2260|SK001|" + today, "0002|2|1000|SK002|",
                "0002|3|3260||", "0003|1|2260|SK001|" + today, "0003|2|1000|SK002|", "0003|3|1000||", "0003|4|2260||" + today },
                Rows(SqlDatabase.Erp.GetDataTable("SELECT substr(v.BILLNO, 7), d.DETAILNO, d.DEBITAMOUNT + d.CREDITAMOUNT, d.ACCEPTANCEBILLCODE, d.ACCEPTANCEBILLDATE "
                + "FROM Voucher v JOIN VoucherDetail d ON d.VOUCHERGUID=v.GUID ORDER BY v.BILLNO, d.DETAILNO")));
            form.Close();
        }

        [Fact]
        public void BillTypeGroupedByItsOrderMakesItsVoucherFromTheGroups()
        {
            Yw("INSERT INTO YW_SK VALUES ('SK002', date('now'), '01', 'K04', '人民药房', '李四', 1000, '01', 0)");
            // The receipt bill type now groups its rows by customer code. Each grid row is a
            // customer's aggregate, and KHBH under the alias 客户 is its key.
            SqlDatabase.Erp.ExecSQL("UPDATE V_Vch SET FSelect='Max(DJBH) 单据编号,KHBH 客户,Max(DWMC) 单位名称,Max(JBR) 经办人,Sum(JE) 金额,Max(KMBM) 科目编码2,Max(FVch) 是否已作凭证', "
                + "FOrder='Group By KHBH', FGUID='KHBH', FGUIDALIAS='客户' WHERE FID=3");
            frmVoucherMake form = Open("收款单");
            Make(form, 0, 1);
            // Each grouped row still leaves its customer item with that customer's total.
            Assert.Equal(new[] { "K03|KM112201|2260", "K04|KM112201|1000" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CUSTOMERGUID, ACCOUNTGUID, AMOUNT FROM VOUCHERITEM ORDER BY AMOUNT DESC")));
            form.Close();
        }

        [Fact]
        public void FixedItemsTakeTheirLastPickWhenTheFirstConfirmWasRefused()
        {
            // Adds an employee lookup type and a fixed 职员 item on entry 3, so the generation
            // dialog asks for an employee as well as a department.
            SqlDatabase.Erp.ExecSQLList(new System.Collections.ArrayList { "INSERT INTO DataSelectDefine(DataSelectType, NAME, TABLENAME) VALUES ('职员', '职员', 'GL_RYK')",
                "INSERT INTO V_VchTemplateItem(FID, FEntryID, FAcctID, FVchID, FFixed, FAISID) VALUES (1, 3, 4, 4, '{职员}', '3')" });
            frmVoucherMake form = Open("采购入库单");
            ((BrowGrid)Field(form, "browGrid")).DataGrid.Rows[0].Selected = true;
            WithDialog<frmMain>(() => WithDialog<frmCreateSelect>(((ToolStripButton)Field(form, "toolCreate")).PerformClick, dlg =>
            {
                ((RmDateTime)Field(dlg, "txtVoucherDate")).Value = new DateTime(2026, 12, 15);
                Pick(dlg, "部门", 1);
                // OK with the employee still empty is refused and the dialog stays open.
                Assert.Equal("职员不允许为空！", Message(((Button)Field(dlg, "btnOK")).PerformClick));
                // The department is picked a second time before the employee. The saved item must
                // carry this last pick (lookup row 2, code 03), not the first one.
                Pick(dlg, "部门", 2);
                Pick(dlg, "职员", 0);
                ((Button)Field(dlg, "btnOK")).PerformClick();
            }), viewer => viewer.Close());
            Assert.Equal(new[] { "03|E01" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT DEPARTMENTGUID, EMPLOYEEGUID FROM VOUCHERITEM")));
            form.Close();
        }

        /// <summary>In frmCreateSelect, picks the row of the fixed item's lookup.</summary>
        private static void Pick(frmCreateSelect dlg, string item, int row)
        {
            // Each fixed item is a control named after the item. Its btnSelect opens the lookup,
            // where the given row is made current and confirmed.
            WithDialog<Romens.Common.Win.frmLookup>(((Button)Find(dlg.Controls.Find(item, true)[0], "btnSelect")).PerformClick, lookup =>
            {
                ((DataGridView)Find(lookup, "grid")).CurrentCell = ((DataGridView)Find(lookup, "grid")).Rows[row].Cells[0];
                ((Button)Find(lookup, "btnOK")).PerformClick();
            });
        }

        /// <summary>过滤 with the date preset, the voucher flag and a condition row (关系, 字段, 比较, 值) or none, then 确定.</summary>
        private static void Filter(frmVoucherMake form, string time, string auditing, object[] condition)
        {
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ((ComboBox)Field(dlg, "cboTime")).SelectedItem = time;
                ((ComboBox)Field(dlg, "cboAuditing")).SelectedItem = auditing;
                // The condition grid is the WinFilter's first child control.
                DataGridView conditions = (DataGridView)((WinFilter)Field(dlg, "winFilter1")).Controls[0];
                // Clearing first drops any condition a loaded scheme brought in, so only the given
                // row, or none, applies.
                conditions.Rows.Clear();
                if (condition != null)
                    conditions.Rows.Add(condition);
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
        }

        /// <summary>生成凭证 of the bills in those rows: voucher date 2026-12-15, business date 2026-12-14, 2 attachments, 部门 销售部 where the template asks.</summary>
        private static void Create(frmVoucherMake form, params int[] rows)
        {
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            // Clearing the selection first keeps earlier selected rows out of this voucher.
            grid.DataGrid.ClearSelection();
            foreach (int row in rows)
                grid.DataGrid.Rows[row].Selected = true;
            WithDialog<frmCreateSelect>(((ToolStripButton)Field(form, "toolCreate")).PerformClick, dlg =>
            {
                ((RmDateTime)Field(dlg, "txtVoucherDate")).Value = new DateTime(2026, 12, 15);
                ((RmDateTime)Field(dlg, "txtDate")).Value = new DateTime(2026, 12, 14);
                ((RmInteger)Field(dlg, "txtAttach")).Value = 2;
                Control[] department = dlg.Controls.Find("部门", true);
                if (department.Length > 0)
                {
                    WithDialog<Romens.Common.Win.frmLookup>(((Button)Find(department[0], "btnSelect")).PerformClick, lookup =>
                    {
                        ((DataGridView)Find(lookup, "grid")).CurrentCell = ((DataGridView)Find(lookup, "grid")).Rows[1].Cells[0];
                        ((Button)Find(lookup, "btnOK")).PerformClick();
                    });
                }
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
        }

        /// <summary>生成凭证 (Create) with the voucher shown in the viewer, which is closed.</summary>
        private static void Make(frmVoucherMake form, params int[] rows)
        {
            // Made for the cases where the viewer opens. With ShowVoucherForm at 0, Create must be
            // called directly.
            WithDialog<frmMain>(() => Create(form, rows), viewer => viewer.Close());
        }

        /// <summary>The text of the message box (MessageBox.Show) that the action opens, answered with OK.</summary>
        /// <summary>The last message the action shows (printed, as with ERP_UNATTENDED=1).</summary>
        private static string Message(Action action)
        {
            // Takes the last printed line and keeps the text after the first ']' and one more
            // character. From "[x] 职员不允许为空！" it returns "职员不允许为空！".
            string[] lines = Printed(action).Trim().Split('\n');
            return lines[lines.Length - 1].Substring(lines[lines.Length - 1].IndexOf(']') + 2);
        }

        /// <summary>The voucher lines: 凭证编号 (its number after the year and month)|经办人|序号|摘要|借方|贷方|数量.</summary>
        private static string[] Lines()
        {
            // SQLite's substr counts from 1, so position 7 drops the six-character year and month:
            // a number of today's yyyyMM followed by 0001 gives "0001".
            return Rows(SqlDatabase.Erp.GetDataTable("SELECT substr(v.BILLNO, 7), v.FHANDLER, d.DETAILNO, d.REMARK, d.DEBITAMOUNT, d.CREDITAMOUNT, d.QUANTITY FROM Voucher v "
                + "JOIN VoucherDetail d ON d.VOUCHERGUID=v.GUID ORDER BY v.BILLNO, d.DETAILNO"));
        }

        /// <summary>
        /// Returns the scheme list's texts in display order.
        /// </summary>
        private static string[] Schemes(frmFilter dlg)
        {
            ListView list = (ListView)Field(dlg, "lstScheme");
            string[] names = new string[list.Items.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = list.Items[i].Text;
            return names;
        }

        /// <summary>A statement on the business data centre (the bills).</summary>
        private static void Yw(string sql)
        {
            // The bills live in the data centre's database. Its connection string is read from the
            // ERP database and opened for this statement.
            SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM DATACENTER").ToString()).ExecSQL(sql);
        }

        private static frmVoucherMake Open(string billType)
        {
            // The form is created from its menu name and shown so that it loads its bill-type tree
            // before a node is selected.
            frmVoucherMake form = (frmVoucherMake)Program.CreateForm("凭证生成");
            form.Show();
            TreeView tree = (TreeView)Field(form, "treeBillType");
            // Searches only the second level of the tree, where bill types sit under their group.
            // If nothing matches, the selection is left as it was.
            foreach (TreeNode type in tree.Nodes)
            {
                foreach (TreeNode node in type.Nodes)
                {
                    if (node.Text == billType)
                        tree.SelectedNode = node;
                }
            }
            return form;
        }

        /// <summary>The bills shown: 单据编号|单位名称|价税合计|是否已作凭证.</summary>
        private static string[] Bills(BrowGrid grid)
        {
            return Shown(grid, "单据编号", "单位名称", "价税合计", "是否已作凭证");
        }

        private static string[] Lines(BrowGrid grid)
        {
            return Shown(grid, "单据编号", "货号", "数量");
        }

        private static string[] Shown(BrowGrid grid, params string[] columns)
        {
            // Reads the values through the grid view by column caption, so a NULL or empty cell
            // becomes "".
            string[] rows = new string[grid.RowCount()];
            for (int i = 0; i < rows.Length; i++)
            {
                string[] values = new string[columns.Length];
                for (int j = 0; j < columns.Length; j++)
                    values[j] = Convert.ToString(grid.advGridView.GetRowCellValue(i, columns[j]));
                rows[i] = string.Join("|", values);
            }
            return rows;
        }
    }
}
