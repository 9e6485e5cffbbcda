/*
 * Runs the 财务对账 reports from Program.CreateForm: Query sets the scheme and clicks 查询. Each row is
 * flattened into '|'-separated fields and compared with the ERP-versus-finance figures. btnAdjust
 * narrows the grid to a subset of rows, which Codes checks by their first field. Other tests drive
 * the toolbar dialogs through WithDialog, add a DeniedRights app setting, or delete a query
 * definition to check the printed errors. Shown reads the grid's DataView through ToTable, so view
 * filters are reflected in every comparison.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseServer;
using Romens.Common.Win.Controls;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// F7 财务对账 (frmReport with FinanceCheck, FinanceYFCheck, FinanceYSCheck) from the program's start: the ERP's
    /// balances of the sample period (2026-03) against the Inspur LC scheme's package, and the report's toolbar.
    /// </summary>
    public class ReportTests : TestDatabase
    {
        [Fact]
        public void TaxBalancesLessThePeriodsInvoicesAreComparedWithInspur()
        {
            Form form = Query("代扣税金财务业务对账");
            // ERP balance less the period's invoices is compared with finance. For example, S001
            // gives 1300 − 300 = 1000, which equals finance's 1000. The last field is 1 on rows
            // with a finance code and empty on S003, which has none.
            Assert.Equal(new[] { "S001|01.001|华北医药公司|1300|300|1000|1000|1", "S002|02|康泰药业|680|80|600|600|1", "S003||新供应商(未编码)|104|0|104|0|",
                "S004|01.002|同仁药材|195.07|0|195.07|200|1", "|03|||||50|1" }, Shown(form));
            ((Button)Find(form, "btnAdjust")).PerformClick();
            // btnAdjust keeps only the rows whose two amounts differ: S003 (104 vs 0), S004
            // (195.07 vs 200) and the finance-only 03. S001 and S002 match and drop out.
            Assert.Equal(new[] { "S003", "S004", "" }, Codes(form));
            form.Close();
        }

        [Fact]
        public void PayablesAreMatchedByFinanceCodeWithTheFinanceOpeningWorkedOut()
        {
            Form form = Query("应付账款财务业务对账");
            // Closing = opening − debit + credit on both sides. For S002 the ERP gives 8000 − 2000
            // + 4000 = 10000, while finance gives 8000 − 2000 + 4500 = 10500.
            Assert.Equal(new[] { "S001|01.001|华北医药公司|10000|10000|3000|3000|5000|5000|12000|12000|1", "S002|02|康泰药业|8000|8000|2000|2000|4000|4500|10000|10500|1",
                "S003||新供应商(未编码)|0|0|0|0|800|0|800|0|", "S004|01.002|同仁药材|5000|5000.00|250.25|250.25|1500.5|1500.5|6250.25|6250.25|1",
                "|03|||0||0||300||300|1" }, Shown(form));
            ((Button)Find(form, "btnAdjust")).PerformClick();
            // S004's 5000.00 against 5000 counts as equal and drops out, so the comparison is
            // numeric rather than textual. S002 and S003 differ, and the finance-only 03 row
            // stays.
            Assert.Equal(new[] { "S002", "S003", "" }, Codes(form));
            form.Close();
        }

        [Fact]
        public void ReceivablesShowFinanceOnlyCustomersAsRowsOfTheirOwn()
        {
            Form form = Query("应收账款财务业务对账");
            // Receivables close as opening + debit − credit. For example, K03 gives −50 + 500 − 0
            // = 450. Finance-only K01 and K03 get rows with an empty ERP code.
            Assert.Equal(new[] { "C001||仁和医院|3000|0|1000|0|0|0|4000|0|", "C002|K02|人民药房|20000|20000|6000|6000|5000|5000|21000|21000|1",
                "C003||第三医院|0|0|500|0|0|0|500|0|", "|K01|||3000||1000||0||4000|1", "|K03|||-50||500||0||450|1" }, Shown(form));
            ((Button)Find(form, "btnAdjust")).PerformClick();
            // C002 matches on every pair and drops out. Both finance-only rows stay, which is why
            // Codes expects two empty codes.
            Assert.Equal(new[] { "C001", "C003", "", "" }, Codes(form));
            form.Close();
        }

        [Fact]
        public void DecemberInvoicesRunFromNovember26AndAQuoteInACodeIsMatched()
        {
            // With the current period set to 12, the invoice range is expected to run from
            // 2026-11-26 to 2026-12-25.
            SqlDatabase.Erp.ExecSQL("UPDATE t_SystemProfile SET FValue='12' WHERE FKey='FCurrPeriod'");
            // The doubled quote stores the code 0'2, which the finance row inserted below also
            // uses, so matching must cope with a quote inside the code.
            SqlDatabase.Erp.ExecSQL("UPDATE GL_SUPER SET KM2='0''2' WHERE TJBH='S002'");
            SqlDatabase.Erp.ExecSQL("INSERT INTO CWYFYE VALUES ('S002', 2026, 12, 0, 0, 70, 70, 0)");
            SqlDatabase.Package("Data Source=" + Packages + "/inspur.db").ExecSQL("INSERT INTO ZWFZYS VALUES ('2026', '12', '0101', '2202', '0''2', 0, 70, 70)");
            Form form = Program.CreateForm("代扣税金财务业务对账");
            form.Show();
            Assert.Equal("2026-11-26 2026-12-25", Find(form, "txtStart").Text + " " + Find(form, "txtEnd").Text);
            form.Close();

            form = Query("应付账款财务业务对账");
            // For period 12 only the S002 row is expected, with the inserted 70 on both credit
            // sides and both closing sides.
            Assert.Equal(new[] { "S002|0'2|康泰药业|0|0|0|0|70|70|70|70|1" }, Shown(form));
            form.Close();
        }

        [Fact]
        public void ToolbarSetsColumnsAndFilterPreviewsExportsAndResets()
        {
            Form form = Query("应付账款财务业务对账");
            DataGridView grid = (DataGridView)Find(form, "grid");
            WithDialog<ReportDialog>(Button(form, "btnPage").PerformClick, d =>
            {
                ((CheckedListBox)Find(d, "lstColumns")).SetItemChecked(11, false);
                ((Button)Find(d, "btnOK")).PerformClick();
            });
            Assert.False(grid.Columns["标志"].Visible);
            WithDialog<ReportDialog>(Button(form, "btnFilter").PerformClick, d =>
            {
                ((ComboBox)Find(d, "cmbColumn")).SelectedItem = "财务贷方金额";
                ((ComboBox)Find(d, "cmbOperator")).SelectedItem = ">=";
                Find(d, "txtValue").Text = "1500.5";
                ((Button)Find(d, "btnOK")).PerformClick();
            });
            // Keeps rows whose 财务贷方金额 is at least 1500.5: S001 (5000), S002 (4500) and S004
            // (exactly 1500.5). S003 (0) and 03 (300) drop out.
            Assert.Equal(new[] { "S001", "S002", "S004" }, Codes(form));

            WithDialog<ReportDialog>(Button(form, "btnProp").PerformClick, d =>
            {
                ((CheckBox)Find(d, "chkLandscape")).Checked = true;
                ((Button)Find(d, "btnOK")).PerformClick();
            });
            int width = 0;
            WithDialog<ReportDialog>(Button(form, "btnPreview").PerformClick, d =>
            {
                width = Find(d, "pnlPages").Controls[0].Width;
                d.Close();
            });
            // The preview is checked through the width of its first page control after landscape
            // is set.
            Assert.Equal(1169, width);

            string file = Path.Combine(Packages, "应付.csv");
            WithDialog<ReportDialog>(Button(form, "btnOutPut").PerformClick, d =>
            {
                Find(d, "txtFile").Text = file;
                ((Button)Find(d, "btnOK")).PerformClick();
            });
            string[] lines = File.ReadAllLines(file);
            // The export follows the shown view: 标志 is hidden and so absent from the header, and
            // the rows are the filtered ones.
            Assert.Equal(new[] { "供应商代码,财务代码,供应商名称,期初余额,财务期初余额,借方金额,财务借方金额,贷方金额,财务贷方金额,期末余额,财务期末余额", "S001,01.001,华北医药公司,10000,10000,3000,3000,5000,5000,12000,12000" },
                new[] { lines[0], lines[1] });
            // Four lines: the header plus the three filtered rows.
            Assert.Equal(4, lines.Length);

            Button(form, "btnReset").PerformClick();
            // Reset restores all five rows and the hidden 标志 column.
            Assert.Equal(5, Codes(form).Length);
            Assert.True(grid.Columns["标志"].Visible);
            form.Close();
        }

        [Fact]
        public void DeniedPreviewAndExportAreRefusedAlsoByTheReport()
        {
            // The program's settings as Mono's configuration holds them (ConfigurationManager hands out copies)
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Editing this Configuration's AppSettings changes what the running program reads.
            // Adding DeniedRights here lets the refusal checks see it, and the finally block
            // removes it again.
            KeyValueConfigurationCollection settings = ((Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system)).AppSettings.Settings;
            settings.Add("DeniedRights", "预览,导出");
            bool opened = false;
            string output;
            try
            {
                output = Printed(() =>
                {
                    Form form = Query("应付账款财务业务对账");
                    WithDialog<ReportDialog>(Button(form, "btnPreview").PerformClick, d => { opened = true; d.Close(); });
                    WithDialog<ReportDialog>(Button(form, "btnOutPut").PerformClick, d => { opened = true; d.Close(); });
                    // ExportToApp is called on the report control directly, so the refusal is
                    // checked there as well as through the two buttons.
                    WithDialog<ReportDialog>(((WinReport)Find(form, "winReport1")).ExportToApp, d => { opened = true; d.Close(); });
                    form.Close();
                });
            }
            finally
            {
                settings.Remove("DeniedRights");
            }
            Assert.False(opened);
            // Three refusals split the output into four pieces, giving one per action. opened
            // staying false means no dialog appeared.
            Assert.Equal(3, output.Split(new[] { "对不起，你无此权限！" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void MissingQueryDefinitionAndPackageTablesAreReported()
        {
            // Deleting the LCZWYSYE definition makes the receivables query print that it has no
            // such definition.
            SqlDatabase.Erp.ExecSQL("DELETE FROM DataQueryDefine WHERE GUID='LCZWYSYE'");
            string output = Printed(() =>
            {
                Query("应收账款财务业务对账").Close();
                Query("应付账款财务业务对账", "F0000000-0000-0000-0000-000000000002").Close();
            });
            Assert.Contains("[应收账款财务业务对账] 没有定义查询 LCZWYSYE", output);
            // The payables query under the …0002 scheme is expected to print SQLite's
            // missing-table message for ZWFZYS.
            Assert.Contains("no such table: ZWFZYS", output);
        }

        /// <summary>
        /// The form as the launcher opens it, its query run for the scheme (the Inspur LC one unless named).
        /// </summary>
        private static Form Query(string title, string scheme = "F0000000-0000-0000-0000-000000000008")
        {
            // The form is shown before the scheme is set and 查询 is clicked. It is returned still
            // open, and callers close it.
            Form form = Program.CreateForm(title);
            form.Show();
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = scheme;
            ((Button)Find(form, "btnQuery")).PerformClick();
            return form;
        }

        /// <summary>What the action's messages print (ERP_UNATTENDED).</summary>
        /// <summary>The report's rows as shown (filters applied).</summary>
        private static string[] Shown(Form form)
        {
            // DataView.ToTable copies only the rows that pass the view's filter, in view order, so
            // Shown reflects btnAdjust and the filter dialog.
            return Rows(((DataView)((DataGridView)Find(form, "grid")).DataSource).ToTable());
        }

        private static string[] Codes(Form form)
        {
            // Takes the text before the first '|', which is empty for finance-only rows. A row
            // with no '|' would make Substring throw.
            return Array.ConvertAll(Shown(form), row => row.Substring(0, row.IndexOf('|')));
        }
    }
}
