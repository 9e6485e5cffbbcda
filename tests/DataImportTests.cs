using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DatabaseServer;
using ERP.Win.FinanceCheckTable;
using Romens.Common;
using Romens.RCP.NET;
using Xunit;

namespace ERP.Finance.Tests
{
    /// <summary>
    /// F1 凭证字导入 (frmDataImport) from the program's start, on fresh copies of the finance packages' stand-ins.
    /// </summary>
    public class DataImportTests : TestDatabase
    {
        [Fact]
        public void VoucherWordsOfEachPackageFillItsScheme()
        {
            StartFinanceServer();
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            Select(form, "SAP");
            Assert.False(Find(form, "btnPZZ").Visible);
            Assert.Equal("基础数据导入", Find(form, "btnKM").Text);
            string[,] expected = {
                { "K3", "1|记,2|收,3|付,4|转" }, { "U8", "1|记,2|收,3|付" }, { "NC", "01|记账凭证,02|现金凭证" },
                { "JSP", "01|记账,02|转账" }, { "BK", "记|记账凭证,银|银行凭证" }, { "LC", "记|记账凭证,收|收款凭证" },
                { "KIS", "付|付,收|收,记|记" }, { "TPLUS", "01|记,02|收" }, { "PS", "01|记账凭证,02|付款凭证" },
                { "K3CLOUD", "PRE001|记,PRE002|收" }, { "T3", "1|记,2|收,3|付" }, { "T6", "1|记,2|收,3|付" },
                { "U8API", "记|记账凭证,收|收款凭证,付|付款凭证" }, { "U8PLUS", "记|记账凭证,收|收款凭证,付|付款凭证" } };
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                Select(form, expected[i, 0]);
                ((Button)Find(form, "btnPZZ")).PerformClick();
                Assert.Equal(expected[i, 1], string.Join(",", Rows(SqlDatabase.Erp.GetDataTable("SELECT v.CODE,v.NAME FROM VOUCHERTYPE_ORG v JOIN VOUCHERINTERFACESETTING s ON s.GUID=v.ORGGUID WHERE s.CODE='" + expected[i, 0] + "' ORDER BY v.rowid"))));
            }
            Assert.Equal(new[] { "记|记账凭证", "收|收款凭证", "付|付款凭证" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,NAME FROM VOUCHERTYPE")));
            Assert.Equal("科目导入", Find(form, "btnKM").Text);
            form.Close();
        }

        [Fact]
        public void EasVoucherWordsAreKeptInFrmEASPZZ()
        {
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            Select(form, "EAS");
            WithDialog<frmEASPZZ>(((Button)Find(form, "btnPZZ")).PerformClick, dialog =>
            {
                DataGridView grid = (DataGridView)Find(dialog, "gridPZZ");
                grid.Rows.Add("记");
                grid.Rows.Add("银");
                ((Button)Find(dialog, "btnOK")).PerformClick();
            });
            WithDialog<frmEASPZZ>(((Button)Find(form, "btnPZZ")).PerformClick, dialog =>
            {
                DataGridView grid = (DataGridView)Find(dialog, "gridPZZ");
                Assert.Equal("银", grid.Rows[1].Cells[0].Value);
                grid.Rows.RemoveAt(0);
                ((Button)Find(dialog, "btnCancel")).PerformClick();
            });
            Assert.Equal(new[] { "记|记|记", "银|银|银" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT GUID,CODE,NAME FROM VOUCHERTYPE_ORG WHERE ORGGUID='F0000000-0000-0000-0000-000000000001'")));
            form.Close();
        }

        [Fact]
        public void UnreachablePackagesShowTheirErrorAndKeepTheVoucherWordsInBothAccessModes()
        {
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING='Data Source=" + Packages + "/none/u8.db' WHERE CODE='U8'");
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING=REPLACE(CONNSTRING,'127.0.0.1:8790','127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "') WHERE CODE='U8API'");
            probe.Stop();
            SqlDatabase.Erp.ExecSQL("INSERT INTO VOUCHERTYPE_ORG VALUES ('F0000000-0000-0000-0000-000000000003','9','9','旧')");
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (bool local in new[] { false, true })
                {
                    form.GetType().GetField("blLocal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, local);
                    Select(form, "U8");
                    ((Button)Find(form, "btnPZZ")).PerformClick();
                    Select(form, "U8API");
                    ((Button)Find(form, "btnPZZ")).PerformClick();
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(4, output.ToString().Split(new[] { "[财务数据导入]" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Unable to open the database file", output.ToString(), StringComparison.OrdinalIgnoreCase);
            Assert.DoesNotContain("导入成功", output.ToString());
            Assert.Equal(new[] { "9|旧" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,NAME FROM VOUCHERTYPE_ORG WHERE ORGGUID IN ('F0000000-0000-0000-0000-000000000003','F0000000-0000-0000-0000-000000000016')")));
            form.Close();
        }

        [Fact]
        public void ServerRunsEachListInOneTransactionAndGivesTheFirstRowAsAHashtable()
        {
            NetAccesser net = new NetAccesser("local", emLinkType.LocalHost);
            Assert.NotEqual("", net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { "DELETE FROM VOUCHERTYPE_ORG", "", "INSERT INTO NoSuchTable VALUES (1)" }));
            Assert.Equal("", net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { "", "INSERT INTO VOUCHERTYPE VALUES ('1','01','记')", " " }));
            Assert.Equal(2, Rows(SqlDatabase.Erp.GetDataTable("SELECT * FROM VOUCHERTYPE_ORG")).Length);

            Hashtable row = (Hashtable)net.DoPostBack("RCP", PublicString.UserGuid, "GetList", "SELECT FCLASS1,FCLASSNAME1 FROM VOUCHERINTERFACESETTING WHERE CODE='01'");
            Assert.Equal("8|供应商", row["FCLASS1"] + "|" + row["fclassname1"]);
            Assert.Empty((Hashtable)net.DoPostBack("RCP", PublicString.UserGuid, "GetList", "SELECT FCLASS1 FROM VOUCHERINTERFACESETTING WHERE CODE='none'"));
        }

        private static void Select(Form form, string scheme)
        {
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = SqlDatabase.Erp.GetValue("SELECT GUID FROM VOUCHERINTERFACESETTING WHERE CODE='" + scheme + "'");
        }
    }
}
