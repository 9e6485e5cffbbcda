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
    /// F1 凭证字导入, F2 科目导入 and F3 核算项目对应 (frmDataImport, FrmHSXM) from the program's start, on fresh copies of
    /// the finance packages' stand-ins.
    /// </summary>
    public class DataImportTests : TestDatabase
    {
        [Fact]
        public void VoucherWordsOfEachPackageFillItsScheme()
        {
            // SAP hides the voucher-word button and labels the account button 基础数据导入. The check
            // after the loop shows the label goes back to 科目导入 once another scheme (U8PLUS, the
            // last one) is picked.
            StartFinanceServer();
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            Select(form, "SAP");
            Assert.False(Find(form, "btnPZZ").Visible);
            Assert.Equal("基础数据导入", Find(form, "btnKM").Text);
            // Each entry pairs a scheme CODE with its expected VOUCHERTYPE_ORG rows as CODE|NAME.
            // Codes keep each package's own form: K3 gives "1", NC gives "01", K3CLOUD gives
            // "PRE001", and BK and LC use the word itself.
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
                // ORDER BY v.rowid compares the rows in the order the import wrote them, so
                // reordering the writes breaks this check.
                Assert.Equal(expected[i, 1], string.Join(",", Rows(SqlDatabase.Erp.GetDataTable("SELECT v.CODE,v.NAME FROM VOUCHERTYPE_ORG v JOIN VOUCHERINTERFACESETTING s ON s.GUID=v.ORGGUID WHERE s.CODE='" + expected[i, 0] + "' ORDER BY v.rowid"))));
            }
            // After all fourteen imports, VOUCHERTYPE itself holds exactly these three rows.
            Assert.Equal(new[] { "记|记账凭证", "收|收款凭证", "付|付款凭证" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,NAME FROM VOUCHERTYPE")));
            Assert.Equal("科目导入", Find(form, "btnKM").Text);
            form.Close();
        }

        [Fact]
        public void EasVoucherWordsAreKeptInFrmEASPZZ()
        {
            // For EAS the words are typed in frmEASPZZ. The first dialog adds 记 and 银 and
            // confirms. The second sees them again (银 in row 1), removes row 0 and cancels. The
            // final check shows the cancel wrote nothing, and that GUID, CODE and NAME all take
            // the typed word.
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
            // U8 is pointed at a file under a none folder, so opening its database fails with
            // "Unable to open the database file".
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING='Data Source=" + Packages + "/none/u8.db' WHERE CODE='U8'");
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING=REPLACE(CONNSTRING,'127.0.0.1:8790','127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "') WHERE CODE='U8API'");
            probe.Stop();
            // This row sits under ORGGUID ...0003. The final check expects it unchanged and
            // nothing under ...0016, so a failed import must not clear the old words first.
            SqlDatabase.Erp.ExecSQL("INSERT INTO VOUCHERTYPE_ORG VALUES ('F0000000-0000-0000-0000-000000000003','9','9','旧')");
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            // Errors are printed with the prefix [财务数据导入]. Four of them are expected: two schemes
            // times two access modes. Console is restored in finally so a failed assertion does
            // not leave it redirected for later tests.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (bool local in new[] { false, true })
                {
                    // blLocal is a private field of the form. Setting it by reflection runs the
                    // same clicks once with false and once with true.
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
            // The list holds a DELETE, an empty string and an INSERT into a missing table. The
            // call must return a non-empty error, and the count below shows the DELETE was rolled
            // back with it.
            Assert.NotEqual("", net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { "DELETE FROM VOUCHERTYPE_ORG", "", "INSERT INTO NoSuchTable VALUES (1)" }));
            // Empty and blank entries do not make the list fail: the call gives "".
            Assert.Equal("", net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { "", "INSERT INTO VOUCHERTYPE VALUES ('1','01','记')", " " }));
            Assert.Equal(2, Rows(SqlDatabase.Erp.GetDataTable("SELECT * FROM VOUCHERTYPE_ORG")).Length);

            // The keys of GetList match in any case, so "fclassname1" finds FCLASSNAME1.
            Hashtable row = (Hashtable)net.DoPostBack("RCP", PublicString.UserGuid, "GetList", "SELECT FCLASS1,FCLASSNAME1 FROM VOUCHERINTERFACESETTING WHERE CODE='01'");
            Assert.Equal("8|供应商", row["FCLASS1"] + "|" + row["fclassname1"]);
            // A query with no row gives an empty Hashtable, not null.
            Assert.Empty((Hashtable)net.DoPostBack("RCP", PublicString.UserGuid, "GetList", "SELECT FCLASS1 FROM VOUCHERINTERFACESETTING WHERE CODE='none'"));
        }

        [Fact]
        public void MappedClassesAreFlaggedOnTheImportedAccounts()
        {
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            Select(form, "K3");
            WithDialog<FrmHSXM>(((Button)Find(form, "btnHSXM")).PerformClick, dialog =>
            {
                DataGridView classes = (DataGridView)Find(dialog, "gridHsxm");
                DataGridView setting = (DataGridView)Find(dialog, "gridSetting");
                Assert.Equal(new[] { "001|客户", "002|部门", "008|供应商" }, Rows((System.Data.DataTable)classes.DataSource));
                // Row 2 (008 供应商) goes to setting row 0 and row 1 (002 部门) to setting row 1, since
                // the setting row is 2 - row. This yields FCLASS1=008, FCLASS2=002 and an empty
                // FCLASS3.
                foreach (int row in new[] { 2, 1 })
                {
                    classes.CurrentCell = classes.Rows[row].Cells[0];
                    setting.CurrentCell = setting.Rows[2 - row].Cells[0];
                    ((Button)Find(dialog, "btnSet")).PerformClick();
                }
                ((Button)Find(dialog, "btnOK")).PerformClick();
            });
            // The scheme chosen in cmbJKFA is still K3 after the dialog closes.
            Assert.Equal("K3", SqlDatabase.Erp.GetValue("SELECT CODE FROM VOUCHERINTERFACESETTING WHERE GUID='" + ((ComboBox)Find(form, "cmbJKFA")).SelectedValue + "'"));
            Assert.Equal(new[] { "008|供应商|002|部门|" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT FCLASS1,FCLASSNAME1,FCLASS2,FCLASSNAME2,FCLASS3 FROM VOUCHERINTERFACESETTING WHERE CODE='K3'")));

            ((Button)Find(form, "btnKM")).PerformClick();
            // 100201 has PARENTGUID 3, the GUID of 1002, and FLEVEL 2. Only 2202 carries both
            // class flags, with the mapped codes and names joined by "," in slot order: "008,002"
            // and "供应商,部门".
            Assert.Equal(new[] { "1002|3||1|0|0|01|0|0||", "100201|4|3|2|1|0|01|0|0||", "1122|2||1|1|0|01|0|0||", "2202|1||1|1|1|02|1|1|008,002|供应商,部门" },
                Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,GUID,PARENTGUID,FLEVEL,ISDETAIL,DIRECTION,ACCOUNTTYPEGUID,ISCLASS1,ISCLASS2,CLASSCODE,CLASSNAME FROM Account_ORG WHERE ORGGUID='F0000000-0000-0000-0000-000000000002' AND CODE IN ('1002','100201','1122','2202') ORDER BY CODE")));
            // In account, the same mapping is split into CLASSCODE1/CLASSNAME1 and
            // CLASSCODE2/CLASSNAME2.
            Assert.Equal(new[] { "2202|008|供应商|002|部门" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE,CLASSCODE1,CLASSNAME1,CLASSCODE2,CLASSNAME2 FROM account WHERE ISCLASS1=1")));
            form.Close();
        }

        [Fact]
        public void AccountsOfEachPackageGetTheClassesTheSchemeMaps()
        {
            StartFinanceServer();
            // Each row holds the scheme, the class for slot 1, the class for slot 2, and the
            // expected Account_ORG rows. The columns are
            // CODE|PARENTGUID|ISDETAIL|DIRECTION|ACCOUNTTYPEGUID|ISCLASS1|ISCLASS2|CLASSCODE, rows
            // joined by ", ".
            string[,] schemes = {
                { "EAS", "供应商", "客户", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|1|客户, 2202||1|1|02|1|0|供应商" },
                { "U8", "供应商", "00", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|0|, 2202||1|1|02|1|0|供应商, 6602||1|0|06|0|1|00" },
                { "NC", "02", "03", "1002||0|0|01|0|0|, 100201|1002|0|0|01|0|0|, 1122||0|0|01|0|0|, 2202||0|1|01|1|1|02,03" },
                { "JSP", "供应商", "职员", "1002||0|0|1|0|0|, 100201|1|1|0|1|0|0|, 1122||1|0|1|0|0|, 2202||1|1|2|1|0|, 6602||1|0|6|0|1|" },
                { "BK", "供应商", "客户", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|1|, 2202||1|1|02|1|0|" },
                { "LC", "1", "01", "1002||0|0|01|0|0|, 1002001|1002|1|0|01|0|0|, 1122||1|0|01|1|0|1, 2202||1|1|02|1|1|1,01" },
                { "KIS", "1", "5", "1002||0|0|01|0|0|, 100201|1002|0|0|01|0|0|, 1131||0|0|01|1|0|1, 2121||0|1|02|1|0|1, 5501||0|0|05|0|1|5" },
                { "TPLUS", "供应商", "部门", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|0|, 2202||1|1|02|1|1|供应商,部门" },
                { "PS", "1", "2", "1002||0|0|01|0|0|, 1002001|1002|1|0|01|0|0|, 1122||1|0|01|1|0|1, 2202||1|1|02|1|1|1,2" },
                { "K3CLOUD", "FLX01", "FLX06", "1002||0|0||0|0|, 100201|1002|0|0||0|0|, 1122||0|0||0|0|, 2202||0|1||1|0|FLX01, 6602||0|0||0|1|FLX06" },
                { "SAP", "", "", "1002||1|||0|0|, 2202||1|||0|0|" },
                { "T3", "", "", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|0|, 2202||1|1|02|0|0|, 6602||1|0|06|0|0|" },
                { "T6", "部门", "自定义项1", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|0|, 2202||1|1|02|1|0|部门, 6602||1|0|06|0|1|自定义项1" },
                { "U8API", "供应商", "00", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|0|0|, 2202||1|1|02|1|0|供应商, 6602||1|0|06|0|1|00" },
                { "U8PLUS", "客户", "供应商", "1002||0|0|01|0|0|, 100201|1002|1|0|01|0|0|, 1122||1|0|01|1|0|客户, 2202||1|1|02|0|1|供应商, 6602||1|0|06|0|0|" } };
            // The same text goes into FCLASSn and FCLASSNAMEn.
            for (int i = 0; i < schemes.GetLength(0); i++)
                SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET FCLASS1='" + schemes[i, 1] + "',FCLASSNAME1='" + schemes[i, 1] + "',FCLASS2='" + schemes[i, 2] + "',FCLASSNAME2='" + schemes[i, 2] + "' WHERE CODE='" + schemes[i, 0] + "'");
            string config = File.ReadAllText(SqlDatabase.InBaseDirectory("SAP.xml"));
            File.WriteAllText(SqlDatabase.InBaseDirectory("SAP.xml"), config.Replace("127.0.0.1:8790", new Uri(SqlDatabase.Erp.GetValue("SELECT PATH1 FROM VOUCHERINTERFACESETTING WHERE CODE='EAS'").ToString()).Authority));
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            try
            {
                for (int i = 0; i < schemes.GetLength(0); i++)
                {
                    Select(form, schemes[i, 0]);
                    MessageBoxText(((Button)Find(form, "btnKM")).PerformClick);
                    // The scheme is prefixed on both sides so a failing comparison names the
                    // scheme.
                    Assert.Equal(schemes[i, 0] + ": " + schemes[i, 3], schemes[i, 0] + ": " + string.Join(", ", Rows(SqlDatabase.Erp.GetDataTable("SELECT a.CODE,a.PARENTGUID,a.ISDETAIL,a.DIRECTION,a.ACCOUNTTYPEGUID,a.ISCLASS1,a.ISCLASS2,a.CLASSCODE FROM Account_ORG a JOIN VOUCHERINTERFACESETTING s ON s.GUID=a.ORGGUID WHERE s.CODE='" + schemes[i, 0] + "' ORDER BY a.CODE"))));
                }
            }
            finally
            {
                File.WriteAllText(SqlDatabase.InBaseDirectory("SAP.xml"), config);
            }
            // After the loop, the SAP package's cost-centre and profit-centre rows end with DATBI
            // 9999-12-31.
            Assert.Equal(new[] { "C100|9999-12-31", "P100|9999-12-31" }, Rows(SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT PATH1 FROM VOUCHERINTERFACESETTING WHERE CODE='SAP'").ToString())
                .GetDataTable("SELECT KOSTL,date(DATBI) FROM COSTCENTER UNION ALL SELECT PRCTR,date(DATBI) FROM PROFITCENTER")));
            Assert.Equal(new[] { "1000|FLX01|供应商|GYS|FDetailID__FF100001", "1000|FLX04|银行账号|YXZH|FDetailID__FF100004", "1001|001|工行基本户|GXJBH|" },
                Rows(SqlDatabase.Erp.GetDataTable("SELECT DataitemTypeGuid,Code,Name,HELPCODE,NOTES FROM dataitem WHERE Code IN ('FLX01','FLX04','001') ORDER BY DataitemTypeGuid,Code")));
            form.Close();
        }

        [Fact]
        public void ItemClassesOfEachPackageAreListedForTheMapping()
        {
            StartFinanceServer();
            // With LC's DBUSER emptied, LC's classes are still expected to list (1,2,3,4,01).
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET DBUSER='' WHERE CODE='LC'");
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            string[,] lists = {
                { "EAS", "供应商,部门,客户" }, { "U8", "供应商,客户,部门,职员,00,自定义项1,自定义项2" }, { "NC", "01,02,03" },
                { "JSP", "供应商,客户,部门,职员,统计,项目" }, { "BK", "供应商,客户,部门,职员" }, { "LC", "1,2,3,4,01" }, { "KIS", "1,2,3,5" },
                { "TPLUS", "供应商,客户,部门,职员,P01" }, { "PS", "1,2,3,4,5,6,7,8,9" }, { "K3CLOUD", "FLX01,FLX02,FLX03,FLX04,FLX05,FLX06" }, { "SAP", "01,02,03" },
                { "T3", "供应商,客户,部门,职员,00,自定义项1,自定义项2" }, { "T6", "供应商,客户,部门,职员,00,自定义项1,自定义项2" },
                { "U8API", "供应商,客户,部门,职员,00,自定义项1,自定义项2" }, { "U8PLUS", "供应商,客户,部门,职员,00,自定义项1,自定义项2" } };
            for (int i = 0; i < lists.GetLength(0); i++)
            {
                Select(form, lists[i, 0]);
                WithDialog<FrmHSXM>(() => MessageBoxText(((Button)Find(form, "btnHSXM")).PerformClick), dialog =>
                {
                    // Only the first field of each row, the class code, is compared.
                    Assert.Equal(lists[i, 0] + ": " + lists[i, 1], lists[i, 0] + ": " + string.Join(",", Array.ConvertAll(Rows((System.Data.DataTable)((DataGridView)Find(dialog, "gridHsxm")).DataSource), row => row.Split('|')[0])));
                    ((Button)Find(dialog, "btnCancel")).PerformClick();
                });
            }
            // Class 00 is also stored in dataitem under type 1000 as 项目管理 with help code XMGL.
            Assert.Equal("00|项目管理|XMGL", string.Join(",", Rows(SqlDatabase.Erp.GetDataTable("SELECT Code,Name,HELPCODE FROM dataitem WHERE DataitemTypeGuid='1000' AND Code='00'"))));
            form.Close();
        }

        [Fact]
        public void NamesWithAnApostropheAndEmptyBankFlagsAreImported()
        {
            // '' writes a single apostrophe into the package. The names must reach the ERP tables
            // with one apostrophe and without a "SQLite error" being printed.
            Exec("K3CLOUD", "UPDATE T_BD_VoucherGroup SET FName='Owner''s' WHERE FNumber='PRE002'", "UPDATE T_BD_Account SET FName='O''Hare工行' WHERE FNumber='100201'",
                "UPDATE T_BD_FlexItemProperty SET FName='Owner''s项目' WHERE FNumber='FLX05'", "UPDATE T_CN_BankAcnt SET FName='O''Hare基本户'");
            Exec("PS", "UPDATE ZWPZLX SET ZWPZLX_LXMC='Owner''s付款' WHERE ZWPZLX_LXBH='02'", "UPDATE ZWKMZD SET zwkmzd_kmmc='O''Hare工行' WHERE zwkmzd_kmbh='1002001'");
            // A NULL isbank on TPLUS must import as ISBANKACCOUNT 0. The other two bank accounts
            // give 1.
            Exec("TPLUS", "UPDATE AA_Account SET isbank=NULL WHERE CODE='100201'");
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            string printed = Printed(() =>
            {
                foreach (string scheme in new[] { "K3CLOUD", "PS", "TPLUS" })
                {
                    Select(form, scheme);
                    ((Button)Find(form, "btnPZZ")).PerformClick();
                    ((Button)Find(form, "btnKM")).PerformClick();
                }
            });
            Assert.DoesNotContain("SQLite error", printed);
            Assert.Equal(new[] { "K3CLOUD|PRE002|Owner's", "PS|02|Owner's付款" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT s.CODE,v.CODE,v.NAME FROM VOUCHERTYPE_ORG v JOIN VOUCHERINTERFACESETTING s ON s.GUID=v.ORGGUID WHERE v.NAME LIKE 'Owner%' ORDER BY s.CODE")));
            Assert.Equal(new[] { "K3CLOUD|100201|O'Hare工行|1", "PS|1002001|O'Hare工行|1", "TPLUS|100201|工商银行|0" },
                Rows(SqlDatabase.Erp.GetDataTable("SELECT s.CODE,a.CODE,a.NAME,a.ISBANKACCOUNT FROM Account_ORG a JOIN VOUCHERINTERFACESETTING s ON s.GUID=a.ORGGUID WHERE a.CODE IN ('100201','1002001') ORDER BY s.CODE")));
            Assert.Equal(new[] { "1000|FLX05|Owner's项目", "1001|001|O'Hare基本户" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT DataitemTypeGuid,Code,Name FROM dataitem WHERE Code IN ('FLX05','001') ORDER BY DataitemTypeGuid")));
            form.Close();
        }

        [Fact]
        public void FailingPackagesAreReportedAndKeepTheAccounts()
        {
            // BK and PS connection strings and KIS's PATH1 are moved under none/. Four open
            // failures are expected: accounts for BK, KIS and PS, and voucher words for BK.
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING=REPLACE(CONNSTRING,'" + Packages + "/','" + Packages + "/none/') WHERE CODE IN ('BK','PS')");
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET PATH1='" + Packages + "/none/kis.db' WHERE CODE='KIS'");
            // The 9999 accounts in each scheme's Account_ORG and in account must survive every
            // failing import.
            SqlDatabase.Erp.ExecSQL("INSERT INTO Account_ORG (ORGGUID,GUID,CODE,NAME) SELECT GUID,'9999','9999','旧科目' FROM VOUCHERINTERFACESETTING WHERE CODE IN ('BK','KIS','PS','LC','U8PLUS')");
            SqlDatabase.Erp.ExecSQL("INSERT INTO account (GUID,CODE,NAME) VALUES ('9999','9999','旧科目')");
            Exec("LC", "UPDATE ZWKMZD2026 SET zwkmzd_mx=NULL WHERE zwkmzd_kmbh='2202'");
            Form form = Program.CreateForm("财务数据导入");
            form.Show();
            string printed = Printed(() =>
            {
                // The empty entry deletes FinanceCurrYear from t_SystemProfile, so the second LC
                // import runs with no current year.
                foreach (string scheme in new[] { "BK", "KIS", "PS", "LC", "", "LC", "U8PLUS" })
                {
                    if (scheme == "")
                        SqlDatabase.Erp.ExecSQL("DELETE FROM t_SystemProfile WHERE FKey='FinanceCurrYear'");
                    else
                        Select(form, scheme);
                    ((Button)Find(form, "btnKM")).PerformClick();
                }
                Select(form, "BK");
                ((Button)Find(form, "btnPZZ")).PerformClick();
            });
            // The wait cursor must be reset even when an import fails.
            Assert.Equal(Cursors.Default, form.Cursor);
            Assert.Equal(4, printed.Split(new[] { "Unable to open the database file" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("syntax error", printed);
            Assert.Contains("no such table: ZWKMZD0", printed);
            Assert.Contains("当前年度不能为空", printed);
            Assert.DoesNotContain("导入成功", printed);
            Assert.Equal(new[] { "BK", "KIS", "LC", "PS", "U8PLUS" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT s.CODE FROM Account_ORG a JOIN VOUCHERINTERFACESETTING s ON s.GUID=a.ORGGUID WHERE a.CODE='9999' ORDER BY s.CODE")));
            Assert.Equal(new[] { "9999" }, Rows(SqlDatabase.Erp.GetDataTable("SELECT CODE FROM account")));
            form.Close();
        }

        /// <summary>
        /// Runs the statements on the package database of the scheme with that CODE.
        /// </summary>
        private static void Exec(string scheme, params string[] sqls)
        {
            // CONNSTRING is looked up again for each statement.
            foreach (string sql in sqls)
                SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM VOUCHERINTERFACESETTING WHERE CODE='" + scheme + "'").ToString()).ExecSQL(sql);
        }

        /// <summary>
        /// Runs the action, closing the message boxes (MessageBox.Show) it opens.
        /// </summary>
        private static void Select(Form form, string scheme)
        {
            ((ComboBox)Find(form, "cmbJKFA")).SelectedValue = SqlDatabase.Erp.GetValue("SELECT GUID FROM VOUCHERINTERFACESETTING WHERE CODE='" + scheme + "'");
        }
    }
}
