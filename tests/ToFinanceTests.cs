/*
 * Opens the export, data-sync and code forms through Program.CreateForm by caption, drives their
 * private controls and buttons, and checks the grids, the ERP tables and the package databases
 * named by the interface schemes. Modal dialogs are answered from a WinForms timer by WithDialog,
 * and Answer handles the code dialog and its lookup. Failures are read from console output through
 * Printed, because the base class sets ERP_UNATTENDED. The last test calls the Voucher and RCP
 * facades directly through a NetAccesser with emLinkType.LocalHost, without any form.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DatabaseServer;
using ERP.Win.VchTemplate;
using Romens.Common;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// T6 业务项目导出 (frmToFinance), T7 数据同步 (frmG3DataTran, frmG3Code), T8 编码 (frmCode) from the program's
    /// start, each test on fresh copies of the finance packages' stand-in databases.
    /// </summary>
    public class ToFinanceTests : TestDatabase
    {
        [Fact]
        public void K3SuppliersAreExportedWithTheirParents()
        {
            frmToFinance form = (frmToFinance)Program.CreateForm("业务项目导出(K3 供应商)");
            form.Show();
            BrowGrid items = (BrowGrid)Find(form, "browGrid1"), package = (BrowGrid)Find(form, "browGrid2");
            // browGrid1 starts with four rows. browGrid2's count is read rather than fixed, so
            // only the difference is checked.
            Assert.Equal(4, items.RowCount());
            int before = package.RowCount();
            items.advGridView.SelectRow(0);
            ((Button)Find(form, "btnSelectTo")).PerformClick();
            // Moving row 0 adds one package row and leaves the left grid at four: with two package
            // rows before, the expected pair is {4, 3}.
            Assert.Equal(new[] { 4, before + 1 }, new[] { items.RowCount(), package.RowCount() });
            ((Button)Find(form, "btnFinance")).PerformClick();

            Assert.True(form.IsDisposed);
            // Each row reads FNumber|FLevel|FParentID|FFullName|FName. The two level-2 suppliers
            // have parent 1001 and a full name of 华北地区_ plus their own name, while 02 is at level
            // 1 with parent 0.
            Assert.Equal(new[] { "01.001|2|1001|华北地区_华北医药公司|华北医药公司", "01.002|2|1001|华北地区_同仁药材|同仁药材", "02|1|0|康泰药业|康泰药业" },
                Rows(Package("K3", "SELECT i.FNumber,i.FLevel,i.FParentID,i.FFullName,s.FName FROM t_item i JOIN t_Supplier s ON s.FItemID=i.FItemID AND s.FNumber=i.FNumber WHERE i.FItemClassID=8 ORDER BY i.FNumber")));
        }

        [Fact]
        public void G3SupplierGetsFinanceAccountAndCategoryCodes()
        {
            frmG3DataTran form = (frmG3DataTran)Program.CreateForm("数据同步");
            form.Show();
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = "F0000000-0000-0000-0000-000000000001";
            ((Button)Find(form, "btnQuery")).PerformClick();
            BrowGrid grid = (BrowGrid)Find(form, "browGrid1");
            grid.advGridView.SelectRow(1);
            // The frmG3Code dialog is passed to Answer, which takes a frmCode, so it is a frmCode
            // and is answered by the same lookup-and-confirm steps.
            WithDialog<frmG3Code>(((Button)Find(form, "btnCode")).PerformClick, dialog => Answer(dialog, "02"));
            WithDialog<frmCode>(((Button)Find(form, "btnKMBM")).PerformClick, dialog => Answer(dialog, "2202"));
            WithDialog<frmCode>(((Button)Find(form, "btnLBBM")).PerformClick, dialog => Answer(dialog, "02"));

            Assert.Equal("S002|02|2202|02", grid.GetCellText(1, "单位编码") + "|" + grid.GetCellText(1, "财务编码") + "|" + grid.GetCellText(1, "科目编码") + "|" + grid.GetCellText(1, "类别编码"));
            // Only S002 gains FINANCECODE and APACCOUNTCODE, and S001's empty values join as '||'.
            // The category code goes to GL_SUPER's KM3 instead.
            Assert.Equal(new[] { "S001||", "S002|02|2202" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,FINANCECODE,APACCOUNTCODE FROM SUPPLIERS ORDER BY CODE")));
            Assert.Equal("02", SqlDatabase.Erp.GetValue("SELECT KM3 FROM GL_SUPER WHERE TJBH='S002'"));

            ((RadioButton)Find(form, "rbDep")).Checked = true;
            ((Button)Find(form, "btnCode")).PerformClick();
            // This click is not wrapped in WithDialog, so it must return without waiting on a
            // dialog. After the switch to rbDep the grid shows no rows.
            Assert.Equal(0, grid.RowCount());
            form.Close();
        }

        [Fact]
        public void K3ExportReportsPackageFailures()
        {
            // Both the move into the package grid and the export reach t_item, so each button is
            // tried on a fresh form against a renamed table.
            foreach (string button in new[] { "btnSelectTo", "btnFinance" })
            {
                frmToFinance form = (frmToFinance)Program.CreateForm("业务项目导出(K3 供应商)");
                form.Show();
                ((BrowGrid)Find(form, "browGrid1")).advGridView.SelectRow(1);
                SqlDatabase package = SqlDatabase.Package(form.ConnStr);
                package.ExecSQL("ALTER TABLE t_item RENAME TO t_item_old");
                // The error is printed because ERP_UNATTENDED is set. t_item is renamed back
                // straight after the click, so the next pass starts from an intact package.
                string printed = Printed(((Button)Find(form, button)).PerformClick);
                package.ExecSQL("ALTER TABLE t_item_old RENAME TO t_item");

                Assert.Contains("t_item", printed);
                Assert.DoesNotContain("导出完毕", printed);
                Assert.False(form.IsDisposed);
                form.Close();
            }

            // When the K3 scheme's CONNSTRING points at k3x.db, btnFinance refuses with a message
            // containing 不能导出 instead of a package error.
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING=REPLACE(CONNSTRING,'k3.db','k3x.db') WHERE CODE='K3'");
            Form unlisted = Program.CreateForm("业务项目导出(K3 供应商)");
            unlisted.Show();
            Assert.Contains("不能导出", Printed(((Button)Find(unlisted, "btnFinance")).PerformClick));
            unlisted.Close();
        }

        [Fact]
        public void GoodsCodeIsLookedUpInU8AndWrittenToTheItem()
        {
            frmCode form = (frmCode)Program.CreateForm("编码(U8 商品 H002)");
            form.Show();
            Answer(form, "1.02");

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("1.02", SqlDatabase.Erp.GetValue("SELECT SPID FROM YW_KCK WHERE HH='H002'"));
            // Setting DialogResult does not close a form opened with Show, so it is closed here.
            form.Close();
        }

        [Fact]
        public void KisDepartmentsAndK3EmployeesAreBuiltFromTheirNames()
        {
            Form kis = Program.CreateForm("业务项目导出(KIS 部门)");
            kis.Show();
            ((Button)Find(kis, "btnFinance")).PerformClick();
            // No row is moved first, yet all three departments are exported, each with FFULLPATH
            // equal to its name. The query leaves out the FOBJID '*' row.
            Assert.Equal(new[] { "01|采购部|采购部", "02|销售部|销售部", "03|财务部|财务部" },
                Rows(Package("KIS", "SELECT FOBJID,FOBJNAME,FFULLPATH FROM GLOBJ WHERE FCLSID=2 AND FOBJID<>'*' ORDER BY FOBJID")));

            frmToFinance form = (frmToFinance)Program.CreateForm("业务项目导出(K3 职员)");
            form.Show();
            ((Button)Find(form, "btnFinance")).PerformClick();
            Assert.Equal(new[] { "001|张三|张三|001", "002|李四|李四|002" },
                Rows(Package("K3", "SELECT i.FNumber,i.FName,i.FFullName,e.FNumber FROM t_item i JOIN t_Emp e ON e.FItemID=i.FItemID WHERE i.FItemClassID=3 ORDER BY i.FNumber")));
        }

        [Fact]
        public void SelectedJspCustomerTakesTheNextSequenceNumberAndItsCodeIsWrittenBack()
        {
            frmToFinance form = (frmToFinance)Program.CreateForm("业务项目导出(金算盘 客户)");
            form.Show();
            ((BrowGrid)Find(form, "browGrid1")).advGridView.SelectRow(1);
            ((Button)Find(form, "btnSelectTo")).PerformClick();

            // The sample customer keeps ID 1 and its start date. The moved one takes ID 2 and
            // today's date as yyyy-MM-dd, with btnSelectTo alone and no btnFinance.
            Assert.Equal(new[] { "1|K03|第三医院|2026-01-01", "2|K02|人民药房|" + DateTime.Now.ToString("yyyy-MM-dd") },
                Rows(Package("JSP", "SELECT lngCustomerID,strCustomerCode,strCustomerName,strstartdate FROM Customer ORDER BY lngCustomerID")));
            Assert.Equal(new[] { "C001|", "C002|K02", "C003|" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT TJBH,KM2 FROM GL_CUSTOM ORDER BY TJBH")));
            form.Close();
        }

        [Fact]
        public void PackageCallsReportErrorsAndRunEachListInOneTransaction()
        {
            NetAccesser net = new NetAccesser("local", emLinkType.LocalHost);
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM VOUCHERINTERFACESETTING WHERE CODE='KIS'");
            ht["QueryInfo"] = "";
            Assert.Null(net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht));
            Assert.True(net.HasError);

            // The second insert repeats the existing FOBJID '01', and ht still holds the KIS
            // ConnStr. ExecCWSQLList returns the UNIQUE error as text, and the check on '09' shows
            // the first insert was rolled back with the failing one.
            ht["QueryInfo"] = new ArrayList { "insert into GLOBJ (fobjid,fobjname,fclsid) values ('09','后勤部',2)", "insert into GLOBJ (fobjid,fobjname,fclsid) values ('01','采购部',2)" };
            Assert.Contains("UNIQUE", (string)net.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht), StringComparison.OrdinalIgnoreCase);
            Assert.Empty(Package("KIS", "SELECT * FROM GLOBJ WHERE FOBJID='09'").Rows);

            ht["ConnStr"] = "";
            Assert.NotEqual("", net.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht));
            Assert.NotEqual("", net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { "UPDATE NoSuchTable SET x=1" }));
        }

        /// <summary>
        /// In the code dialog: "..." picks the lookup row whose first column is code, then 确定.
        /// </summary>
        private static void Answer(frmCode dialog, string code)
        {
            WithDialog<frmLookup>(((Button)Find(dialog, "btnInput")).PerformClick, lookup =>
            {
                DataGridView grid = (DataGridView)Find(lookup, "grid");
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Convert.ToString turns a null cell into an empty string, so such a cell
                    // never matches a non-empty code. With no break the last matching row wins,
                    // and with no match the current cell is left as it was.
                    if (Convert.ToString(row.Cells[0].Value) == code)
                        grid.CurrentCell = row.Cells[0];
                }
                ((Button)Find(lookup, "btnOK")).PerformClick();
            });
            ((Button)Find(dialog, "btnOK")).PerformClick();
        }
    }
}
