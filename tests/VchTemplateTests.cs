/*
 * Drives the template editor frmMain, opened by its caption, through its tree of groups, bill
 * types and templates, its entry grid dgvMain and the dialogs these open. Results are checked in
 * V_VchTemplate, V_VchTemplateEntry and V_VchTemplateItem. The constructor empties those tables,
 * so a test sees only the templates it makes, either in the form or with NewTemplate and SaveEntry
 * over the Voucher facade, whose Call helper fails the test on any reported error. The tests
 * select the tree's levels in turn before indexing a level's children, and reach private controls
 * and handlers by reflection.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DatabaseServer;
using ERP.Win.VchTemplate;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Romens.Common;
using Romens.RCP.NET;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// T1-T4 凭证模板 (frmMain and its dialogs) from the program's start.
    /// </summary>
    public class VchTemplateTests : TestDatabase
    {
        /// <summary>
        /// Interface scheme GUID. A template made in the form gets it as FVOUCHERSETTINGGUID, and
        /// NewTemplate passes it so that facade-made templates match.
        /// </summary>
        private const string Scheme = "00000000-0000-0000-0000-0000000000A1";
        /// <summary>
        /// xUnit makes a new test-class instance for each test, so the HasError state that Call
        /// checks is not carried between tests.
        /// </summary>
        private readonly NetAccesser net = new NetAccesser("local", emLinkType.LocalHost);

        /// <summary>The templates are made here: none of the sample templates (001 凭证生成's).</summary>
        public VchTemplateTests()
        {
            // After this, the first template a test makes is looked up as FID 1
            // (OpenTemplate("1"), GetDsVchTemplateEntry with fid "1").
            SqlDatabase.Erp.ExecSQLList(new ArrayList { "DELETE FROM V_VchTemplate", "DELETE FROM V_VchTemplateEntry", "DELETE FROM V_VchTemplateItem" });
        }

        [Fact]
        public void TemplatesAreAddedModifiedMadeDefaultAndDeleted()
        {
            frmMain form = Open();
            TreeView tree = (TreeView)Field(form, "tvVchType");
            Assert.Equal(new[] { "采购", "销售", "资金" }, Texts(tree.Nodes));
            // The group is selected before its bill types are indexed, and that order is kept
            // throughout these tests.
            tree.SelectedNode = tree.Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Assert.Equal("采购入库单", tree.SelectedNode.Text);

            WithDialog<frmNewTemplate>(Button(form, "toolNew").PerformClick, dlg =>
            {
                dlg.Controls["txtTemplateName"].Text = "采购入库";
                dlg.Controls["txtMany"].Text = "单位名称";
                ((CheckBox)dlg.Controls["chkIsVisible"]).Checked = false;
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            // After OK the new template's node is selected, and a hidden template shows (隐藏) after
            // its name.
            Assert.Equal("采购入库(隐藏)", tree.SelectedNode.Text);
            DataRow row = Sql("SELECT * FROM V_VchTemplate").Rows[0];
            // txtMany is stored as FBodyTable and the group defaults to PZZ01. FType comes back as
            // text, while IsVisible comes back as a long.
            Assert.Equal(new object[] { "采购入库", "1", "单位名称", Scheme, "PZZ01", 0L },
                new[] { row["FName"], row["FType"], row["FBodyTable"], row["FVOUCHERSETTINGGUID"], row["FGroupID"], row["IsVisible"] });

            // The same toolbar buttons act on the tree or the grid. toolModify and toolDel follow
            // tree.Focus() for templates, while the entry test focuses dgvMain before toolDel.
            tree.Focus();
            WithDialog<frmNewTemplate>(Button(form, "toolModify").PerformClick, dlg =>
            {
                Assert.Equal("单位名称", dlg.Controls["txtMany"].Text);
                dlg.Controls["txtTemplateName"].Text = "采购入库凭证";
                ((CheckBox)dlg.Controls["chkIsVisible"]).Checked = true;
                ((ComboBox)dlg.Controls["cboVchKey"]).SelectedIndex = 1;
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            Assert.Equal("采购入库凭证", tree.SelectedNode.Text);
            Button(form, "toolDefault").PerformClick();
            Assert.Equal("默认模板", ((Label)Field(form, "lblDefaultTemplate")).Text);

            // After toolRefresh the template is found again by selecting the group, the bill type
            // and the template in turn.
            Button(form, "toolRefresh").PerformClick();
            tree.SelectedNode = tree.Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("采购入库凭证", tree.SelectedNode.Text);
            Assert.Equal("默认模板", ((Label)Field(form, "lblDefaultTemplate")).Text);
            // Index 1 picked for cboVchKey in the dialog reads back as 收 on the main form.
            Assert.Equal("收", ((ComboBox)Field(form, "cboVchKey")).Text);
            // Ctrl+F12 is delivered by invoking the private KeyDown handler. It opens
            // frmVchSetting modally, and the dialog is closed without changes.
            WithDialog<frmVchSetting>(() => form.GetType().GetMethod("frmMain_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, new KeyEventArgs(Keys.Control | Keys.F12) }), dlg => dlg.Close());
            Assert.Equal(3, tree.Nodes.Count);
            form.Close();

            form = Open();
            tree = (TreeView)Field(form, "tvVchType");
            tree.SelectedNode = tree.Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("采购入库凭证", tree.SelectedNode.Text);
            tree.Focus();
            // With the tree focused, toolDel removes the template row itself.
            Button(form, "toolDel").PerformClick();
            Assert.Equal(0, Sql("SELECT * FROM V_VchTemplate").Rows.Count);
            form.Close();
        }

        [Fact]
        public void EntriesAreAddedEditedDeletedAndOrdered()
        {
            frmMain form = OpenTemplate(NewTemplate(1));
            DataGridView grid = (DataGridView)Field(form, "dgvMain");
            // A template with no entries shows one row, the blank last row that AddEntry
            // double-clicks to add an entry.
            Assert.Equal(1, grid.RowCount);

            AddEntry(form, "KM2202", "金额", "采购入库");
            AddEntry(form, "KM1002", "价税合计", "付款");
            Assert.Equal(3, grid.RowCount);
            Assert.Equal(new[] { "贷", "贷" }, new[] { grid.Rows[0].Cells["方向"].Value, grid.Rows[1].Cells["方向"].Value });
            Assert.Equal("2202 应付账款", grid.Rows[0].Cells["科目"].Value);
            DataRow item = Sql("SELECT * FROM V_VchTemplateItem").Rows[0];
            // Adding the 2202 entry also wrote a V_VchTemplateItem row, although AddEntry sets
            // nothing in it.
            Assert.Equal(new object[] { 1L, 1L, 1L, "8" }, new[] { item["FEntryID"], item["FAcctID"], item["FVchID"], item["FAISID"] });

            grid.CurrentCell = grid.Rows[0].Cells["方向"];
            WithDialog<frmTemplateSetting>(() => DoubleClick(form), dlg =>
            {
                Assert.Equal("2202 应付账款", ((ComboBox)Field(dlg, "cboAccount")).Text);
                Assert.Equal("金额", dlg.Controls.Find("txtAmount", true)[0].Text);
                ((RadioButton)Field(dlg, "rbDebit")).Checked = true;
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            Assert.Equal("借", grid.Rows[0].Cells["方向"].Value);

            // btnUp on row 1 puts the 1002 entry first, and btnSave stores that order before the
            // old first entry, now row 1, is deleted.
            grid.CurrentCell = grid.Rows[1].Cells["方向"];
            ((Button)Field(form, "btnUp")).PerformClick();
            ((Button)Field(form, "btnSave")).PerformClick();
            grid.CurrentCell = grid.Rows[1].Cells["方向"];
            grid.Focus();
            Button(form, "toolDel").PerformClick();
            // Entry IDs are not reused: entries 1 and 2 exist and 1 is deleted, so the 1405 entry
            // gets FEntryID 3. The dialog's OK stores it, with no btnSave after it.
            AddEntry(form, "KM1405", "成本", "入库");
            form.Close();

            form = OpenTemplate("1");
            grid = (DataGridView)Field(form, "dgvMain");
            Assert.Equal(new[] { "1002 付款", "1405 入库" }, new[] { grid.Rows[0].Cells["FAcctNumber"].Value + " " + grid.Rows[0].Cells["FHeadExpDesc"].Value,
                grid.Rows[1].Cells["FAcctNumber"].Value + " " + grid.Rows[1].Cells["FHeadExpDesc"].Value });
            Assert.Equal(new object[] { 2L, 3L }, new[] { grid.Rows[0].Cells["FEntryID"].Value, grid.Rows[1].Cells["FEntryID"].Value });
            // Deleting entry 1 also removed its item row.
            Assert.Equal(0, Sql("SELECT * FROM V_VchTemplateItem").Rows.Count);
            form.Close();
        }

        [Fact]
        public void EntriesAreBroughtInFromAnotherTemplate()
        {
            string source = NewTemplate(2);
            SaveEntry(source, 1, "KM1122", "价税合计");
            SaveEntry(source, 2, "KM6001", "金额");
            string target = NewTemplate(2);
            SaveEntry(target, 1, "KM222101", "税额");
            frmMain form = OpenTemplate(target);
            WithDialog<frmImport>(Button(form, "tsbtnImport").PerformClick, dlg =>
            {
                // The import dialog lists two entries, the number the source template holds.
                DataGridView entries = (DataGridView)Field(dlg, "dgvEntry");
                Assert.Equal(2, entries.RowCount);
                // Clearing 引入 on row 1 leaves only the 1122 entry to bring in.
                entries.Rows[1].Cells["引入"].Value = false;
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
            DataGridView grid = (DataGridView)Field(form, "dgvMain");
            Assert.Equal(3, grid.RowCount);
            Assert.Equal("1122 应收账款", grid.Rows[1].Cells["科目"].Value);
            // The imported entry is numbered after the target's own: source entry 1 becomes
            // FEntryID 2. Its item row follows as FEntryID 2, with FAcctID and FVchID 2 as
            // SaveEntry wrote them.
            Assert.Equal(2L, grid.Rows[1].Cells["FEntryID"].Value);
            DataTable items = Sql("SELECT FID, FEntryID, FAcctID, FVchID FROM V_VchTemplateItem WHERE FID = " + target);
            Assert.Equal(new object[] { 2L, 2L, 2L }, new[] { items.Rows[0]["FEntryID"], items.Rows[0]["FAcctID"], items.Rows[0]["FVchID"] });
            form.Close();
        }

        [Fact]
        public void TemplatesAreImportedFromExcelWithErrorsPerRow()
        {
            string old = NewTemplate(2);
            // The old type-2 template starts as the default, so the import has to take that over.
            Call("SetDefaultTemplate", new Hashtable { { "fid", old }, { "fTypeid", "2" } });
            string file = Path.Combine(Path.GetTempPath(), "vch-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // Each sheet is comma lines with the header first. Template FID 2 has no name, and
            // template 3's only entry uses account 9999. The FID values tie entry and item rows to
            // their template.
            Workbook(file,
                new[] { "FID,FName,FType,FVOUCHERSETTINGGUID,FGroupID,FDefault", "1,销售出库,2," + Scheme + ",PZZ01,1", "2,,2," + Scheme + ",,", "3,销售收款,2," + Scheme + ",," },
                new[] { "FID,FEntryID,FDC,FAcctNumber,FBodyExp,FHeadExpDesc", "1,1,借,1122,价税合计,销售", "1,2,贷,6001,金额,销售", "3,1,借,9999,金额,收款" },
                new[] { "FID,FEntryID,FAcctID,FVchID", "1,1,2,2" });
            frmMain form = Open();
            DataTable errors = null;
            WithDialog<frmImportExcel>(Button(form, "toolImportExcel").PerformClick, dlg =>
            {
                dlg.Controls.Find("txtFile", true)[0].Text = file;
                ((Button)Field(dlg, "btnImport")).PerformClick();
                // The result grid's DataSource is read while the dialog is still open, before
                // btnClose.
                errors = (DataTable)((DataGridView)Field(dlg, "dgvResult")).DataSource;
                ((Button)Field(dlg, "btnClose")).PerformClick();
            });
            // The workbook lies outside the package directory that Dispose deletes, so it is
            // removed here.
            File.Delete(file);
            Assert.Equal(new[] { "V_VchTemplate 3 模板名称(FName)不能为空", "V_VchTemplateEntry 4 科目 9999 不在接口方案的科目表中" },
                new[] { errors.Rows[0][0] + " " + errors.Rows[0][1] + " " + errors.Rows[0][2], errors.Rows[1][0] + " " + errors.Rows[1][1] + " " + errors.Rows[1][2] });
            TreeView tree = (TreeView)Field(form, "tvVchType");
            tree.SelectedNode = tree.Nodes[1];
            tree.SelectedNode = tree.Nodes[1].Nodes[0];
            TreeNode sales = tree.SelectedNode;
            Label label = (Label)Field(form, "lblDefaultTemplate");
            // Only 销售出库 joins the bill type's templates. 销售收款 is absent as a whole because its
            // entry failed.
            Assert.Equal(new[] { "模板", "销售出库" }, Texts(sales.Nodes));
            tree.SelectedNode = sales.Nodes[0];
            // The label is empty for the old template and reads 默认模板 for the imported one, and
            // FDefault in FID order reads 0 then 1.
            Assert.Equal("", label.Text);
            tree.SelectedNode = sales.Nodes[1];
            Assert.Equal("默认模板", label.Text);
            Assert.Equal("0 1", string.Join(" ", Column(Sql("SELECT FDefault FROM V_VchTemplate ORDER BY FID"))));
            DataGridView grid = (DataGridView)Field(form, "dgvMain");
            Assert.Equal(new object[] { "借", "1122 应收账款", "贷", "6001 主营业务收入" },
                new[] { grid.Rows[0].Cells["方向"].Value, grid.Rows[0].Cells["科目"].Value, grid.Rows[1].Cells["方向"].Value, grid.Rows[1].Cells["科目"].Value });
            // The item sheet's row for template 1, entry 1 is stored once, with FAcctID 2.
            Assert.Equal(1, Sql("SELECT * FROM V_VchTemplateItem WHERE FEntryID = 1 AND FAcctID = 2").Rows.Count);
            form.Close();
        }

        [Fact]
        public void EmptyTemplateNameAndEntryWithoutFormulaAreRefused()
        {
            frmMain form = OpenTemplate(NewTemplate(1));
            TreeView tree = (TreeView)Field(form, "tvVchType");
            DataGridView grid = (DataGridView)Field(form, "dgvMain");
            // result starts as OK, so reading None shows that the answer ran and that the dialog
            // refused OK.
            DialogResult result = DialogResult.OK;
            grid.CurrentCell = grid.Rows[0].Cells["方向"];
            WithDialog<frmTemplateSetting>(() => DoubleClick(form), dlg =>
            {
                ((ComboBox)Field(dlg, "cboAccount")).SelectedValue = "KM1002";
                ((Button)Field(dlg, "btnOK")).PerformClick();
                result = dlg.DialogResult;
                dlg.Close();
            });
            Assert.Equal(DialogResult.None, result);
            Assert.Equal(1, grid.RowCount);

            // OpenTemplate left a template selected. Its parent is the bill type, where toolNew
            // adds a template.
            tree.SelectedNode = tree.SelectedNode.Parent;
            WithDialog<frmNewTemplate>(Button(form, "toolNew").PerformClick, dlg =>
            {
                ((Button)Field(dlg, "btnOK")).PerformClick();
                result = dlg.DialogResult;
                dlg.Close();
            });
            Assert.Equal(DialogResult.None, result);
            Assert.Equal(1, Sql("SELECT * FROM V_VchTemplate").Rows.Count);
            form.Close();
        }

        [Fact]
        public void FacadeKeepsOneDefaultPerBillTypeAndDeletesATemplateWhole()
        {
            string first = NewTemplate(1);
            string second = NewTemplate(1);
            string other = NewTemplate(2);
            SaveEntry(second, 1, "KM2202", "金额");
            Call("SetDefaultTemplate", new Hashtable { { "fid", other }, { "fTypeid", "2" } });
            Call("SetDefaultTemplate", new Hashtable { { "fid", first }, { "fTypeid", "1" } });
            Call("SetDefaultTemplate", new Hashtable { { "fid", second }, { "fTypeid", "1" } });
            // FDefault in FID order: first is cleared when second becomes type 1's default, while
            // other keeps type 2's, which gives 0 1 1.
            Assert.Equal("0 1 1", string.Join(" ", Column(Sql("SELECT FDefault FROM V_VchTemplate ORDER BY FID"))));

            Call("DeleteVchTemplate", second);
            // Deleting second leaves no entry or item rows, including its 2202 entry.
            Assert.Equal(0, Sql("SELECT * FROM V_VchTemplateEntry").Rows.Count + Sql("SELECT * FROM V_VchTemplateItem").Rows.Count);
            // A columnName that carries further SQL text is refused: null comes back and HasError
            // is set.
            Assert.Null(net.DoPostBack("Voucher", PublicString.UserGuid, "GetVchTemplateColumnInfo", new Hashtable { { "fid", first }, { "columnName", "FName FROM V_Vch --" } }));
            Assert.True(net.HasError);
            // fid 1 is first, which has no entries, yet the FEntryID column is still marked Hidden
            // through ExtendedProperties.
            DataTable level1 = ((DataSet)Call("GetDsVchTemplateEntry", new Hashtable { { "fid", "1" }, { "type", 1 } })).Tables[0];
            Assert.Equal(0, level1.Rows.Count);
            Assert.Equal("1", level1.Columns["FEntryID"].ExtendedProperties["Hidden"]);
            Assert.Equal("默认方案", ((DataTable)Call("GetVoucherSetting", "")).Rows[0]["NAME"]);
        }

        private frmMain Open()
        {
            frmMain form = (frmMain)Program.CreateForm("凭证模板");
            form.Show();
            return form;
        }

        /// <summary>The form with the template selected (bill type FID = tree position of the sample rows).</summary>
        private frmMain OpenTemplate(string fid)
        {
            frmMain form = Open();
            TreeView tree = (TreeView)Field(form, "tvVchType");
            string type = Sql("SELECT FType FROM V_VchTemplate WHERE FID = " + fid).Rows[0][0].ToString();
            // FType counts from 1 and the groups from 0, so FType 2 selects Nodes[1].
            tree.SelectedNode = tree.Nodes[int.Parse(type) - 1];
            tree.SelectedNode = tree.SelectedNode.Nodes[0];
            foreach (TreeNode node in tree.SelectedNode.Nodes)
            {
                // Template nodes carry their FID in Tag. With no match, the bill type stays
                // selected.
                if (node.Tag.ToString() == fid)
                    tree.SelectedNode = node;
            }
            return form;
        }

        private string NewTemplate(int billType)
        {
            Call("InsertVchTemplate", new Hashtable { { "vchTypeID", billType.ToString() }, { "vchTemplateName", "模板" }, { "vchTemplateMany", "" },
                { "voucherSettingGuid", Scheme }, { "fGroupID", "PZZ01" }, { "IsVisible", "1" }, { "IsOperationDate", "0" } });
            // MAX(FID) is the template just inserted, because the tests make templates one after
            // another.
            return Sql("SELECT MAX(FID) FROM V_VchTemplate").Rows[0][0].ToString();
        }

        private void SaveEntry(string fid, int entry, string account, string formula)
        {
            Hashtable items = new Hashtable { { "FAcctID", 2 }, { "FVchID", 2 }, { "FFixed", "" }, { "FAISID", "1" } };
            // Success is an empty string. AccountCode drops the KM prefix, so KM1122 becomes 1122,
            // and only KM1122 gets an item row (FAcctID 2, FVchID 2).
            Assert.Equal("", Call("SaveVchTemplateEntry", new Hashtable { { "FID", fid }, { "FEntryID", entry }, { "OrderIndex", entry }, { "IsNew", "1" },
                { "Derection", 1 }, { "AccountGuid", account }, { "AccountCode", account.Substring(2) }, { "AmountFormula", formula },
                { "Items", account == "KM1122" ? new ArrayList { items } : new ArrayList() } }));
        }

        /// <summary>New entry through the grid's last row: 贷, the account, the amount formula and the summary.</summary>
        private static void AddEntry(frmMain form, string account, string formula, string summary)
        {
            DataGridView grid = (DataGridView)Field(form, "dgvMain");
            grid.CurrentCell = grid.Rows[grid.RowCount - 1].Cells["方向"];
            WithDialog<frmTemplateSetting>(() => DoubleClick(form), dlg =>
            {
                ((RadioButton)Field(dlg, "rbCredit")).Checked = true;
                ((ComboBox)Field(dlg, "cboAccount")).SelectedValue = account;
                dlg.Controls.Find("txtAmount", true)[0].Text = formula;
                dlg.Controls.Find("txtSummary", true)[0].Text = summary;
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
        }

        private static void DoubleClick(frmMain form)
        {
            // Invokes the private double-click handler, which works on the grid's current cell set
            // by the caller.
            form.GetType().GetMethod("dgvMain_DoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static void Workbook(string file, params string[][] sheets)
        {
            // Sheets are named by position, so at most three can be passed.
            string[] names = { "V_VchTemplate", "V_VchTemplateEntry", "V_VchTemplateItem" };
            IWorkbook workbook = new XSSFWorkbook();
            for (int s = 0; s < sheets.Length; s++)
            {
                ISheet sheet = workbook.CreateSheet(names[s]);
                for (int r = 0; r < sheets[s].Length; r++)
                {
                    // Cells are split on plain commas. Text that parses as a double is stored as a
                    // number, so 1,销售出库,2 becomes 1, 销售出库 and 2, and an empty field becomes a text
                    // cell.
                    string[] cells = sheets[s][r].Split(',');
                    IRow row = sheet.CreateRow(r);
                    for (int c = 0; c < cells.Length; c++)
                    {
                        double number;
                        if (double.TryParse(cells[c], out number))
                            row.CreateCell(c).SetCellValue(number);
                        else
                            row.CreateCell(c).SetCellValue(cells[c]);
                    }
                }
            }
            using (FileStream stream = File.Create(file))
                workbook.Write(stream);
        }

        private object Call(string method, object arg)
        {
            object result = net.DoPostBack("Voucher", PublicString.UserGuid, method, arg);
            // Error is read only when HasError is set, because it is null after a successful call.
            // Its message becomes the assertion's message.
            Assert.False(net.HasError, net.HasError ? net.Error.Message : "");
            return result;
        }

        private DataTable Sql(string sql)
        {
            // Reads through the RCP facade without checking HasError.
            return (DataTable)net.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", sql);
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            string[] texts = new string[nodes.Count];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = nodes[i].Text;
            return texts;
        }

        private static string[] Column(DataTable table)
        {
            string[] values = new string[table.Rows.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = table.Rows[i][0].ToString();
            return values;
        }
    }
}
