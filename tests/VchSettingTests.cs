/*
 * Exercises the bill-type editor frmVchSetting and its frmNewVchSetting dialog from the program's
 * start, and calls the Voucher facade's GetDsVch and UpdateVchOrderIndex directly through a
 * NetAccesser. Private controls are reached by reflection through Field, and modal dialogs are
 * answered with WithDialog. The two Names helpers reduce a grid or a DataTable to its 名称 column,
 * so list contents and order are compared as plain arrays.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ERP.Win.VchTemplate;
using Romens.Common;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// T5 凭证模板定义 (frmVchSetting, frmNewVchSetting) from the program's start.
    /// </summary>
    public class VchSettingTests : TestDatabase
    {
        [Fact]
        public void BillTypesAreListedAddedModifiedCopiedDeletedAndOrdered()
        {
            frmVchSetting form = (frmVchSetting)Program.CreateForm("凭证模板定义");
            form.Show();
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            Assert.Equal(new[] { "采购入库单", "销售出库单", "收款单" }, Names(grid));

            WithDialog<frmNewVchSetting>(((ToolStripButton)Field(form, "toolNew")).PerformClick, dlg =>
            {
                dlg.Controls.Find("ctlFType", true)[0].Text = "04";
                dlg.Controls.Find("ctlFName", true)[0].Text = "调拨单";
                dlg.Controls.Find("ctlFTable", true)[0].Text = "FROM YW_DB a";
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            Assert.Equal(new[] { "采购入库单", "销售出库单", "收款单", "调拨单" }, Names(grid));
            Assert.Equal("FROM YW_DB a", grid.GetCellText(3, "主表选择部分"));
            // Numbers come back from the database as Int64, so expected values are long literals.
            // The new bill type is shown without the dialog setting it.
            Assert.Equal(1L, grid.GetCellText(3, "是否显示"));

            grid.advGridView.SelectRow(0);
            WithDialog<frmNewVchSetting>(((ToolStripButton)Field(form, "toolModify")).PerformClick, dlg =>
            {
                Assert.Equal("YW_CGRK", dlg.Controls.Find("ctlFTable", true)[0].Text);
                dlg.Controls.Find("ctlFName", true)[0].Text = "采购入库单(改)";
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            Assert.Equal("采购入库单(改)", grid.GetCellText(0, "名称"));
            // FID stays 1, so the dialog updates the row in place rather than inserting a new one.
            Assert.Equal(1L, grid.GetCellText(0, "FID"));

            grid.advGridView.SelectRow(0);
            ((ToolStripButton)Field(form, "toolCopy")).PerformClick();
            Assert.Equal(5, grid.RowCount());
            Assert.Equal("采购入库单(改)", grid.GetCellText(4, "名称"));
            Assert.Equal("YW_CGRK", grid.GetCellText(4, "主表选择部分"));
            // The copy takes the source's name and 主表选择部分 but a new FID, 5 rather than 1.
            Assert.Equal(5L, grid.GetCellText(4, "FID"));

            grid.advGridView.SelectRow(1);
            ((ToolStripButton)Field(form, "toolDelete")).PerformClick();
            // Deleting row 1 removes 销售出库单 and leaves both 采购入库单(改) rows, which differ only by
            // FID.
            Assert.Equal(new[] { "采购入库单(改)", "收款单", "调拨单", "采购入库单(改)" }, Names(grid));

            // Moving row 0 down swaps it with 收款单. The reopened form shows that btnSave stored the
            // new order.
            grid.advGridView.SelectRow(0);
            ((Button)Field(form, "btnDown")).PerformClick();
            ((Button)Field(form, "btnSave")).PerformClick();
            form.Close();

            frmVchSetting again = (frmVchSetting)Program.CreateForm("frmVchSetting");
            again.Show();
            Assert.Equal(new[] { "收款单", "采购入库单(改)", "调拨单", "采购入库单(改)" }, Names((BrowGrid)Field(again, "browGrid")));
            again.Close();
        }

        [Fact]
        public void NewBillTypeWithoutNameIsRefused()
        {
            frmVchSetting form = (frmVchSetting)Program.CreateForm("frmVchSetting");
            form.Show();
            DialogResult result = DialogResult.None;
            WithDialog<frmNewVchSetting>(((ToolStripButton)Field(form, "toolNew")).PerformClick, dlg =>
            {
                ((Button)Field(dlg, "btnOK")).PerformClick();
                // The answer closes the dialog itself: a refused OK leaves it open, and the click
                // inside WithDialog would not return otherwise.
                result = dlg.DialogResult;
                dlg.Close();
            });
            Assert.Equal(DialogResult.None, result);
            Assert.Equal(3, ((BrowGrid)Field(form, "browGrid")).RowCount());
            form.Close();
        }

        [Fact]
        public void FailingFacadeCallSetsHasErrorUntilTheNextCall()
        {
            NetAccesser net = new NetAccesser("local", emLinkType.LocalHost);
            // Without a List entry the call fails: null comes back and the error stays on the
            // accesser.
            Assert.Null(net.DoPostBack("Voucher", PublicString.UserGuid, "UpdateVchOrderIndex", new Hashtable()));
            Assert.True(net.HasError);
            Assert.NotNull(net.Error);

            Assert.Null(net.DoPostBack("Voucher", PublicString.UserGuid, "NoSuchMethod", ""));
            Assert.True(net.HasError);

            // A successful call clears the HasError and Error left by the two failing calls before
            // it.
            DataSet ds = net.DoPostBack("Voucher", PublicString.UserGuid, "GetDsVch", "") as DataSet;
            Assert.False(net.HasError);
            Assert.Null(net.Error);
            Assert.Equal(3, ds.Tables[0].Rows.Count);
        }

        [Fact]
        public void OrderIsSavedInOneTransaction()
        {
            NetAccesser net = new NetAccesser("local", emLinkType.LocalHost);
            Hashtable ht = new Hashtable();
            ht["List"] = new ArrayList { 3, 2, 1 };
            // List gives the FIDs in their new order, and an empty string means success.
            Assert.Equal("", net.DoPostBack("Voucher", PublicString.UserGuid, "UpdateVchOrderIndex", ht));

            string error = net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList",
                new ArrayList { "UPDATE V_Vch SET OrderIndex=9 WHERE FID=3", "UPDATE NoSuchTable SET x=1" }) as string;
            Assert.NotEqual("", error);
            DataTable table = ((DataSet)net.DoPostBack("Voucher", PublicString.UserGuid, "GetDsVch", "")).Tables[0];
            // The order is still the one UpdateVchOrderIndex set, so the OrderIndex=9 update was
            // undone when the second statement in the same list failed.
            Assert.Equal(new[] { "收款单", "销售出库单", "采购入库单" }, Names(table));
        }

        /// <summary>
        /// Reads the 名称 cell of the grid's rows in order. GetCellText returns an object, hence
        /// ToString.
        /// </summary>
        private static string[] Names(BrowGrid grid)
        {
            string[] names = new string[grid.RowCount()];
            for (int i = 0; i < names.Length; i++)
                names[i] = grid.GetCellText(i, "名称").ToString();
            return names;
        }

        private static string[] Names(DataTable table)
        {
            string[] names = new string[table.Rows.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = table.Rows[i]["名称"].ToString();
            return names;
        }
    }
}
