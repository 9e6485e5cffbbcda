using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseServer;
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
            PublicString.OperatorInfo.orgCode = "01";
        }

        [Fact]
        public void BillTypeShowsItsBillsDetailLinesAndTemplates()
        {
            frmVoucherMake form = Open("采购入库单");
            Assert.Equal(new[] { "采购", "销售", "资金" }, ((TreeView)Field(form, "treeView1")).Nodes.Cast<TreeNode>().Select(node => node.Text));
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG002|同仁药材|565|0" }, Bills(grid));
            Assert.Equal(new[] { "CG001|H001|100", "CG001|H003|50" }, Lines((BrowGrid)Field(form, "browGridDetail")));
            grid.advGridView.SelectRow(1);
            Assert.Equal(new[] { "CG002|H001|50" }, Lines((BrowGrid)Field(form, "browGridDetail")));
            ComboBox templates = (ComboBox)Field(form, "cmbModel");
            Assert.Equal("采购入库凭证", templates.Text);
            Assert.Equal(2, templates.Items.Count);
            form.Close();
        }

        [Fact]
        public void FilterByConditionDatePresetAndVoucherFlagChangesTheBills()
        {
            Yw("INSERT INTO YW_CGRK VALUES ('CG004', '" + DateTime.Today.ToString("yyyy-MM-dd") + " 23:30:00', '01', '01.002', '同仁药材', '01', '张三', 10, 1.3, 11.3, 0)");
            frmVoucherMake form = Open("采购入库单");
            BrowGrid grid = (BrowGrid)Field(form, "browGrid");
            Filter(form, "当天", "未做凭证", null);
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG004|同仁药材|11.3|0" }, Bills(grid));
            Filter(form, "全部", "已做凭证", null);
            Assert.Equal(new[] { "CG003|同仁药材|226|1" }, Bills(grid));
            Filter(form, "全部", "全部", new object[] { "并且", "单据编号", "<>", "CG001" });
            Assert.Equal(new[] { "CG002|同仁药材|565|0", "CG003|同仁药材|226|1", "CG004|同仁药材|11.3|0" }, Bills(grid));
            ((ToolStripButton)Field(form, "toolRefresh")).PerformClick();
            Assert.Equal(3, grid.RowCount());
            form.Close();
        }

        [Fact]
        public void DatePresetsSetTheWeekAndMonth()
        {
            frmVoucherMake form = Open("采购入库单");
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ComboBox time = (ComboBox)Field(dlg, "txtTime");
                RmDateTime start = (RmDateTime)Field(dlg, "txtStartDate");
                RmDateTime end = (RmDateTime)Field(dlg, "txtEndDate");
                time.SelectedItem = "本周";
                Assert.Equal(new[] { monday, monday.AddDays(6) }, new[] { start.Value, end.Value });
                time.SelectedItem = "上周";
                Assert.Equal(new[] { monday.AddDays(-7), monday.AddDays(-1) }, new[] { start.Value, end.Value });
                time.SelectedItem = "本月";
                Assert.Equal(new[] { new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), DateTime.Today }, new[] { start.Value, end.Value });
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
                ((ComboBox)Field(dlg, "txtTime")).SelectedItem = "全部";
                WithDialog<frmSchemeName>(((ToolStripButton)Field(dlg, "btnSave")).PerformClick, name =>
                {
                    Find(name, "txtSchemeName").Text = "全部单据";
                    ((Button)Find(name, "btnOK")).PerformClick();
                });
                Assert.Equal(new[] { "默认方案", "全部单据" }, Schemes(dlg));
                dlg.Close();
            });
            form.Close();
            Assert.Equal(new[] { "1|cboTime|当天", "1|cboTime|全部" }, Rows(SqlDatabase.Erp.GetDataTable(
                "SELECT s.FilterSchemeTypeGuid, d.FKey, d.FValue FROM FilterScheme s JOIN FilterSchemeDetail d ON d.FilterSchemeGuid=s.Guid WHERE d.FKey='cboTime' ORDER BY s.Name DESC")));

            form = Open("采购入库单");
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ListView schemes = (ListView)Field(dlg, "lstScheme");
                Assert.Equal(new[] { "默认方案", "全部单据" }, Schemes(dlg));
                Assert.Equal("当天", ((ComboBox)Field(dlg, "txtTime")).Text);
                schemes.Items[1].Selected = true;
                Assert.Equal("全部", ((ComboBox)Field(dlg, "txtTime")).Text);
                ((ComboBox)Field(dlg, "txtAuditing")).SelectedItem = "已做凭证";
                ((ToolStripButton)Field(dlg, "btnSave")).PerformClick();
                schemes.Items[0].Selected = true;
                schemes.Items[1].Selected = true;
                Assert.Equal("已做凭证", ((ComboBox)Field(dlg, "txtAuditing")).Text);
                ((ToolStripButton)Field(dlg, "btnDele")).PerformClick();
                Assert.Equal(new[] { "默认方案" }, Schemes(dlg));
                dlg.Close();
            });
            form.Close();
            Assert.Equal(new[] { "默认方案" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT Name FROM FilterScheme")));
        }

        [Fact]
        public void SystemKeysAreReplacedInTheBillTypesSqlAndInTexts()
        {
            SqlDatabase.Erp.ExecSQL("UPDATE V_Vch SET FTable='(Select * From YW_CGRK Where ORGCODE=''$OrgCode$'') YW_CGRK', FWhere='' WHERE FID=1");
            frmVoucherMake form = Open("采购入库单");
            Assert.Equal(new[] { "CG001|同仁药材|1130|0", "CG002|同仁药材|565|0" }, Bills((BrowGrid)Field(form, "browGrid")));
            form.Close();
            PublicString.OperatorInfo.userCode = "admin";
            Assert.Equal("admin 2026年12期 " + DateTime.Today.ToString("yyyy-MM-dd"),
                new SystemKeyDeal("local", Romens.RCP.NET.emLinkType.LocalHost).DealString("$UserCode$ $FinanceCurrYear$年$FinanceCurrPeriod$期 $SysDate$"));
        }

        /// <summary>过滤 with the date preset, the voucher flag and a condition row (关系, 字段, 比较, 值) or none, then 确定.</summary>
        private static void Filter(frmVoucherMake form, string time, string auditing, object[] condition)
        {
            WithDialog<frmFilter>(((ToolStripButton)Field(form, "toolFilter")).PerformClick, dlg =>
            {
                ((ComboBox)Field(dlg, "txtTime")).SelectedItem = time;
                ((ComboBox)Field(dlg, "txtAuditing")).SelectedItem = auditing;
                DataGridView conditions = (DataGridView)((WinFilter)Field(dlg, "winFilter1")).Controls[0];
                conditions.Rows.Clear();
                if (condition != null)
                    conditions.Rows.Add(condition);
                ((Button)Field(dlg, "btnOK")).PerformClick();
            });
        }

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
            SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM DATACENTER").ToString()).ExecSQL(sql);
        }

        private static frmVoucherMake Open(string billType)
        {
            frmVoucherMake form = (frmVoucherMake)Program.CreateForm("凭证生成");
            form.Show();
            TreeView tree = (TreeView)Field(form, "treeView1");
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
