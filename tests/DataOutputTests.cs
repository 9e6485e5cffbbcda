/*
 * Drives the 基础数据导出 forms end to end, checking what each export leaves in the target package
 * databases and in the ERP's Export* tables. Each test opens a form through Program.CreateForm
 * and, by way of Open and Pick, sets the scheme and export item. Export then selects grid rows by
 * index and clicks btnExport. Open shows the form before Pick changes its combos, and Export
 * clears any earlier selection, so repeated calls on one form export only the rows named in that
 * call.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DatabaseServer;
using Romens.Common.Win.Controls;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// F5 基础数据导出 (frmDataOutput, BaseData, the DataOut adapters) and F6 NC 基础数据导出 (frmDataOutput1) from
    /// the program's start, the business items from the data centre's copy, each package on its fresh copy.
    /// </summary>
    public class DataOutputTests : TestDatabase
    {
        /// <summary>
        /// The grid starts with three suppliers; after rows 0 and 1 are exported, the row expected
        /// at index 0 is G003, the one not exported. Switching cmbDataSelect to 已导出 lists the two
        /// exported rows, and the test exports them a second time.
        /// </summary>
        [Fact]
        public void SuppliersReachU8OnceAndMoveToExported()
        {
            Form form = Open("用友U8", "供应商");
            BrowGrid grid = (BrowGrid)Find(form, "browGrid1");
            Assert.Equal(3, grid.RowCount());
            Export(form, 0, 1);
            Assert.Equal("G003", grid.GetCellText(0, "供应商编号"));
            ((ComboBox)Find(form, "cmbDataSelect")).SelectedItem = "已导出";
            Assert.Equal(2, grid.RowCount());
            Export(form, 0, 1);

            // Even after the second export, each code appears once in Vendor; 01.003 and 01.004
            // are the codes that ExportSupplier records for G001 and G002.
            Assert.Equal(new[] { "01.001|华北医药公司|", "01.003|恒安医药|北京市", "01.004|天元制药|天津市", "02|康泰药业|" },
                Rows(Package("U8", "SELECT cVenCode,cVenName,cVenAddress FROM Vendor ORDER BY cVenCode")));
            // One ExportSupplier row per exported ERP supplier, keyed by TJBH and holding the
            // target code and name, despite two exports.
            Assert.Equal(new[] { "G001|01.003|恒安医药", "G002|01.004|天元制药" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT * FROM ExportSupplier ORDER BY TJBH")));
            form.Close();
        }

        [Fact]
        public void NcSuppliersArePostedToXChangeAndTheReplyShown()
        {
            // Only the tests that post to NC or use the EAS, T+ and U8 OpenAPI schemes start the
            // finance server first.
            StartFinanceServer();
            Form form = Program.CreateForm("NC 基础数据导出");
            form.Show();
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = "F0000000-0000-0000-0000-000000000004";
            // The text shown after the click is expected to carry the reply's successful="Y"
            // attribute.
            string reply = MessageBoxText(((Button)Find(form, "btnExport")).PerformClick);

            Assert.Contains("successful=\"Y\"", reply);
            // The supplier documents are read back from xchange_doc, filtered by account '01' and
            // root tag 'supplier'.
            Assert.Equal(new[] { "01.001|华北医药公司", "01.003|恒安医药", "01.004|天元制药", "04|南方药业" },
                Rows(Package("NC", "SELECT code,name FROM xchange_doc WHERE account='01' AND roottag='supplier' ORDER BY code")));
            form.Close();
        }

        [Fact]
        public void EasTPlusAndU8ServicesImportTheSelectedItems()
        {
            StartFinanceServer();
            Export(Open("金蝶EAS", "供应商"), 0, 2).Close();
            Form eas = Export(Open("金蝶EAS", "职员"), 1);
            Assert.Equal(2, ((BrowGrid)Find(eas, "browGrid1")).RowCount());
            eas.Close();
            Export(Open("用友T+", "客户"), 0).Close();
            Export(Open("用友U8+(OpenAPI)", "部门"), 1, 2).Close();

            Assert.Equal(new[] { "01.001|华北医药公司", "01.003|恒安医药", "02|康泰药业", "04|南方药业" }, Rows(Package("EAS", "SELECT FNumber,FName_L2 FROM T_BD_Supplier ORDER BY FNumber")));
            Assert.Equal(new[] { "001|张三", "002|李四", "102|钱七" }, Rows(Package("EAS", "SELECT FNumber,FName_L2 FROM T_BD_Person ORDER BY FNumber")));
            Assert.Equal(new[] { "K01|仁和医院|客户", "K11|仁济医院|客户" }, Rows(Package("TPLUS", "SELECT * FROM AA_Partner ORDER BY code")));
            // The U8 OpenAPI result is read from u8api.db by its own connection string.
            // ExportDepartment records each exported department's TJBH against the code it
            // received.
            Assert.Equal(new[] { "12|储运部", "13|信息部" }, Rows(SqlDatabase.Package("Data Source=" + Packages + "/u8api.db").GetDataTable("SELECT * FROM Department ORDER BY cDepCode")));
            Assert.Equal(new[] { "B02|12|储运部", "B03|13|信息部" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT * FROM ExportDepartment ORDER BY TJBH")));
        }

        [Fact]
        public void PackagesWrittenDirectlyGetTheMissingCodesUnderTheirParents()
        {
            Export(Open("金蝶K3", "供应商"), 0, 1, 2).Close();
            Export(Open("金蝶K3", "商品"), 0).Close();
            Form t3 = Export(Open("用友T3", "商品"), 0, 1);
            ((ComboBox)Find(t3, "cmbDataSelect")).SelectedItem = "已导出";
            // Re-exporting the already-exported T3 goods must print only the success line, and
            // Inventory then holds one row per code.
            Assert.Equal("[基础数据导出] 导出成功！", Printed(() => Export(t3, 0, 1).Close()).Trim());
            Export(Open("金算盘", "客户"), 0, 1).Close();
            Export(Open("浪潮GS", "职员"), 2).Close();
            Export(Open("金蝶K3 Cloud", "部门"), 0).Close();

            // In the K3 package the exported codes sit under parent 01. For example, 01.002 is
            // stored at level 2 with FParentID 1001 and the full name 华北地区_同仁药材, while 01 and 04
            // are level 1 with parent 0.
            Assert.Equal(new[] { "01|1|0|华北地区", "01.002|2|1001|华北地区_同仁药材", "01.003|2|1001|华北地区_恒安医药", "01.004|2|1001|华北地区_天元制药", "04|1|0|南方药业" },
                Rows(Package("K3", "SELECT FNumber,FLevel,FParentID,FFullName FROM t_item WHERE FItemClassID=8 ORDER BY FNumber")));
            Assert.Equal(new[] { "1.11|药品_布洛芬缓释胶囊|0.3g*20" }, Rows(Package("K3", "SELECT i.FNumber,i.FFullName,c.FModel FROM t_item i JOIN t_ICItem c ON c.FItemID=i.FItemID WHERE i.FNumber='1.11'")));
            Assert.Equal(new[] { "1.01|阿莫西林|13|01", "1.11|布洛芬缓释胶囊|13|01", "1.12|感冒灵颗粒|13|01" }, Rows(Package("T3", "SELECT cInvCode,cInvName,iTaxRate,cInvCCode FROM Inventory ORDER BY cInvCode")));
            Assert.Equal(new[] { "1|K03|第三医院", "2|K11|仁济医院", "3|K12|康复医院" }, Rows(Package("JSP", "SELECT lngCustomerID,strCustomerCode,strCustomerName FROM Customer ORDER BY lngCustomerID")));
            Assert.Equal(new[] { "103|孙八" }, Rows(Package("LC", "SELECT * FROM LSZGZD")));
            Assert.Equal(new[] { "11|质量部" }, Rows(Package("K3CLOUD", "SELECT * FROM T_BD_DEPARTMENT")));
        }

        [Fact]
        public void GoodsWithoutATaxRateReachT3T6AndU8()
        {
            // Blanking SL for H101 in the business copy gives the test a goods item with no tax
            // rate; every scheme is expected to leave iTaxRate empty.
            SqlDatabase.Package("Data Source=" + Packages + "/yw.db").ExecSQL("UPDATE YW_KCK SET SL=NULL WHERE HH='H101'");
            foreach (string scheme in new[] { "T3", "T6", "U8", "U8PLUS" })
            {
                // Clearing ExportMateriel lets each pass start with no goods recorded as exported,
                // so row 0 is picked from the same list for every scheme.
                SqlDatabase.Erp.ExecSQL("DELETE FROM ExportMateriel");
                Export(Open(SqlDatabase.Erp.GetValue("SELECT NAME FROM VOUCHERINTERFACESETTING WHERE CODE='" + scheme + "'").ToString(), "商品"), 0).Close();
                Assert.Equal(new[] { "1.11|布洛芬缓释胶囊|" }, Rows(Package(scheme, "SELECT cInvCode,cInvName,iTaxRate FROM Inventory WHERE cInvCode='1.11'")));
            }
        }

        [Fact]
        public void NcGetsTheSelectedItemsAsXmlAndARefusalIsShown()
        {
            StartFinanceServer();
            // PATH2 points the NC scheme at the package folder, which is where deptdoc.xml is
            // expected to be written.
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET PATH2='" + Packages + "' WHERE CODE='NC'");
            // Blanking RYID for Y03 sets up the staff export whose reply is expected to carry
            // successful="N".
            SqlDatabase.Package("Data Source=" + Packages + "/yw.db").ExecSQL("UPDATE GL_RYK SET RYID='' WHERE DH='Y03'");
            Form form = Open("用友U8", "部门");
            Pick(form, "用友NC", "部门");
            // Once the form is switched to 用友NC, the 已导出 selector is expected to be hidden.
            Assert.False(Find(form, "cmbDataSelect").Visible);
            Export(form, 1).Close();
            Assert.Contains("<code>12</code>", File.ReadAllText(Path.Combine(Packages, "deptdoc.xml")));
            Assert.Contains("successful=\"N\"", Printed(() => Export(Open("用友NC", "职员"), 0, 2).Close()));
            // Only the department and the earlier supplier are in xchange_doc, so the refused
            // staff export added no row.
            Assert.Equal(new[] { "deptdoc|12|储运部", "supplier|01.001|华北医药公司" }, Rows(Package("NC", "SELECT roottag,code,name FROM xchange_doc ORDER BY roottag,code")));
        }

        /// <summary>
        /// The launcher's 基础数据导出 with the scheme (by name) and the export item picked (Pick).
        /// </summary>
        private static Form Open(string scheme, string item)
        {
            Form form = Program.CreateForm("基础数据导出");
            form.Show();
            Pick(form, scheme, item);
            return form;
        }

        /// <summary>
        /// Looks up the scheme's GUID by its NAME and sets it as the combo's value, then selects
        /// the export item by its text. Open uses it on a new form, and the NC test uses it to
        /// switch a form that is already shown.
        /// </summary>
        private static void Pick(Form form, string scheme, string item)
        {
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = SqlDatabase.Erp.GetValue("SELECT GUID FROM VOUCHERINTERFACESETTING WHERE NAME='" + scheme + "'");
            ((ComboBox)Find(form, "cboEmportItem")).SelectedItem = item;
        }

        /// <summary>
        /// The messages that the action shows (printed: ERP_UNATTENDED).
        /// </summary>
        /// <summary>
        /// Selects those rows of the list (as with Ctrl+click) and clicks 导出.
        /// </summary>
        private static Form Export(Form form, params int[] rows)
        {
            // The indexes refer to the DataGridView inside the BrowGrid. An index outside Rows
            // throws ArgumentOutOfRangeException, and with no indexes the button is clicked with
            // nothing selected.
            DataGridView grid = ((BrowGrid)Find(form, "browGrid1")).DataGrid;
            grid.ClearSelection();
            foreach (int row in rows)
                grid.Rows[row].Selected = true;
            ((Button)Find(form, "btnExport")).PerformClick();
            // The same form is returned so callers can chain Close or go on checking it.
            return form;
        }
    }
}
