/*
 * Copies one organization's chart of accounts from an external accounting database into the
 * account and account_ORG tables, in two batches. ImportTTAccount reads the source rows through
 * GetCWTableInfo, either in process via local or posted to the Voucher facade through NetAccesser,
 * as blLocal selects. It turns each row into one VALUES list that both insert statements share,
 * then posts deletes and inserts to the RCP ExecSQLList service. Only when that batch returns an
 * empty string does it read the accounts' auxiliary categories and post a second batch of UPDATEs
 * that set the ISCLASSn columns. Every quoted literal spliced into the SQL passes through SqlText,
 * which doubles single quotes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Data;
using System.Collections;
using System.Text;
using Romens.Common.Win;
using Romens.RCP.NET;
using Romens.Common;
using ERP;
using System.Drawing.Imaging;
using ERP.Facade.VoucherFacade;


namespace ERP.Win.FinanceCheckTable
{
	/// <summary>
	/// frmDataImport 的摘要说明
	/// </summary>
	public partial class frmDataImport : Romens.Common.Win.FormBase
	{
        /// <summary>
        /// 户通账套资料导入  区分本地  网络
        /// </summary>
        private void ImportTTAccount(System.Data.DataRowView drv)
        {
            // The accesser is created before the null check because both branches use it: remote
            // reads go through it, and both ExecSQLList batches are posted through it even when
            // blLocal is true.
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            // A null row returns before the cursor changes, so there is nothing to restore.
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;

            string orgguid = "";
            orgguid = drv["OrgCode"].ToString();

            // ConnString goes into the request hashtable with each query, so every read below runs
            // against the database this row describes.
            string ConnString = drv["ConnString"].ToString();
            string QueryInfo = "";

            string fieldisclass = "";
            // The ten ISCLASSn columns are selected as constant 0, so the first insert writes 0 to
            // every isclass column. Only the second batch sets any of them to 1.
            fieldisclass = ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
           
            // The query maps AA_Account rows for the current year onto the column names the insert
            // loop reads. PARENTGUID is a prefix of the account's own code, cut by depth: depth 2
            // keeps 4 characters, depth 3 keeps 7 and depth 4 keeps 10. Depth 1 and any depth
            // above 4 get ''. For example, a depth-3 code of 1001.01.01 gives 1001.01. DIRECTION
            // is 1 only where DCDIRECTION equals the compared literal.
            QueryInfo = "SELECT T1.ID GUID,T1.CODE,T1.NAME,T1.NAME FULLNAME,T1.DISABLED ISFORBIDDEN,T1.depth FLEVEL,T1.ISENDNODE  ISDETAIL,(CASE WHEN T1.DCDIRECTION='652' THEN 1 ELSE 0 END) DIRECTION,'' ACCOUNTNATUREGUID,'0' + T2.CODE ACCOUNTTYPEGUID,'' BITEM,'' CLASS1ITEM,T1.isquantity ISQUANTITY,T1.IDUNIT QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,T1.ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN T1.depth=1 THEN '' WHEN T1.depth=2 THEN SUBSTRING(T1.CODE,1,4) WHEN T1.depth=3 THEN SUBSTRING(T1.CODE,1,7) WHEN T1.depth=4 THEN SUBSTRING(T1.CODE,1,10) ELSE '' END)  PARENTGUID,T1.iscash ISCASHACCOUNT,T1.isbank ISBANKACCOUNT" + fieldisclass + "  FROM  AA_Account T1 LEFT JOIN AA_ACCOUNTTYPE T2 ON T1.idaccountTypeDTO=T2.ID WHERE t1.AccountingYear=Year(GetDate()) ORDER BY T1.CODE";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = ConnString;
            ht["QueryInfo"] = QueryInfo;
            DataTable dt = new DataTable();
            // The hashtable carries ConnStr and QueryInfo under the same keys for both paths. The
            // result is expected to be a DataTable, and the remote result is cast with as.
            if (blLocal)
            {
                dt = local.GetCWTableInfo(ht);
            }
            else
                dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On error the method shows the message, restores the cursor and returns before
            // building any SQL, so the target tables stay untouched.
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            // blist is an ordered batch for ExecSQLList. Both deletes come first so that the
            // inserts that follow do not meet the old rows.
            ArrayList blist = new ArrayList();
            // Only this organization's rows are cleared from account_ORG, so other organizations'
            // copies survive the import.
            blist.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlText(drv["GUID"].ToString()) + "'");
            // The account table is emptied with no filter, so after the batch it holds only the
            // accounts imported for this organization.
            blist.Add("DELETE FROM account");
            // The account_ORG column list is the account list with ORGGUID in front. The loop
            // therefore prepends the organization GUID to the shared values for this statement
            // only.
            QueryInfo = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            QueryInfo += " values (";

            // The values appended in the loop must follow this column order exactly: 29 account
            // columns, then isclass1 to 10, then classname1 to 10, which is 49 values in all.
            string QueryInfo1 = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            QueryInfo1 += " values (";


            StringBuilder ssql = new StringBuilder();
            string res;
            // Each source row adds two statements to blist: the account insert first, then the
            // account_ORG insert. An empty result table leaves only the two deletes.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A fresh builder for each row keeps one row's values from running into the next.
                ssql = new StringBuilder();
                ssql.Append("'" + SqlText(dt.Rows[i]["guid"].ToString()) + "'");//guid
                ssql.Append(",'" + SqlText(dt.Rows[i]["code"].ToString()) + "'");//编码
                ssql.Append(",'" + SqlText(dt.Rows[i]["name"].ToString()) + "'");//名称
                ssql.Append(",'" + SqlText(dt.Rows[i]["fullname"].ToString()) + "'");//全名
                // The flag columns are normalized the same way: "TRUE" or "1", in any letter case,
                // becomes 1 and anything else becomes 0. A DBNull converts to an empty string and
                // so becomes 0.
                ssql.Append("," + (dt.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isforbidden"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isforbidden
                // flevel, iscalcinterest, isprofitloss and lossdirection are appended without
                // quotes, so the source must supply them as numbers.
                ssql.Append("," + dt.Rows[i]["flevel"].ToString() + "");//FLEVEL
                ssql.Append("," + (dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1" ? "1" : "0") + "");//ISDETAIL
                // direction is the only flag that is inverted: a source 1 or TRUE is written as 0,
                // and anything else as 1. Rows whose DCDIRECTION matched the literal in the query
                // therefore end up with 0.
                ssql.Append("," + (dt.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["direction"].ToString().ToUpper() == "1" ? "0" : "1") + "");//direction
                ssql.Append(",'" + SqlText(dt.Rows[i]["accountnatureguid"].ToString()) + "'");//ACC_TYPE_GUID
                ssql.Append(",'" + SqlText(dt.Rows[i]["accounttypeguid"].ToString()) + "'");//ACC_FLAG_GUID
                ssql.Append(",'" + SqlText(dt.Rows[i]["CLASS1ITEM"].ToString()) + "'");//CLASS1ITEM
                ssql.Append("," + (dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1" ? "1" : "0") + "");//ISQUANTITY
                ssql.Append(",'" + SqlText(dt.Rows[i]["quantityunit"].ToString()) + "'");//quantityunit
                ssql.Append("," + (dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1" ? "1" : "0") + "");//ISMULTCURRENCY
                ssql.Append("," + (dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1" ? "1" : "0") + "");//ISALLCURRENCY
                ssql.Append("," + (dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1" ? "1" : "0") + "");//ISCALCEXCHANGE
                ssql.Append("," + dt.Rows[i]["iscalcinterest"].ToString() + "");//iscalcinterest
                ssql.Append(",'" + SqlText(dt.Rows[i]["debitaccountguid"].ToString()) + "'");//debitaccountguid
                ssql.Append(",'" + SqlText(dt.Rows[i]["creditaccountguid"].ToString()) + "'");//creditaccountguid
                ssql.Append("," + dt.Rows[i]["isprofitloss"].ToString() + "");//isprofitloss
                ssql.Append(",'" + SqlText(dt.Rows[i]["profitlossaccountguid"].ToString()) + "'");//profitlossaccountguid
                ssql.Append("," + dt.Rows[i]["lossdirection"].ToString() + "");//lossdirection
                string startDate = "";
                // A null or DBNull start date becomes an empty string, and an empty string writes
                // SQL null. Otherwise the date text is wrapped in to_date with a yyyy-MM-dd
                // pattern, so the text must already be in that form.
                if (dt.Rows[i]["startdate"]==null || dt.Rows[i]["startdate"]== DBNull.Value)
                    startDate = "";
                else startDate = dt.Rows[i]["startdate"].ToString(); 
                if (startDate.Length == 0)
                    ssql.Append(",null");
                else 
                    ssql.Append(",to_date('" + SqlText(dt.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");//startdate
                ssql.Append("," + (dt.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["iscash"].ToString().ToUpper() == "1" ? "1" : "0") + "");//iscash
                ssql.Append(",'" + SqlText(dt.Rows[i]["devreserveaccontguid"].ToString()) + "'");//devreserveaccontguid
                ssql.Append(",'" + SqlText(dt.Rows[i]["helpcode"].ToString()) + "'");//helpcode
                ssql.Append(",'" + SqlText(dt.Rows[i]["parentguid"].ToString()) + "'");//parentguid
                ssql.Append("," + (dt.Rows[i]["iscashaccount"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["iscashaccount"].ToString().ToUpper() == "1" ? "1" : "0") + "");//iscashaccount
                ssql.Append("," + (dt.Rows[i]["isbankaccount"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isbankaccount"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isbankaccount
                ssql.Append("," + (dt.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass1"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass1
                ssql.Append("," + (dt.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass2"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass2
                ssql.Append("," + (dt.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass3"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass3
                ssql.Append("," + (dt.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass4"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass4
                ssql.Append("," + (dt.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass5"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass5
                ssql.Append("," + (dt.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass6"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass6
                ssql.Append("," + (dt.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass7"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass7
                ssql.Append("," + (dt.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass8"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass8
                ssql.Append("," + (dt.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass9"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass9
                ssql.Append("," + (dt.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass10"].ToString().ToUpper() == "1" ? "1" : "0") + "");//isclass10
                // The ten classname values come from the selected organization row, trimmed and
                // upper-cased. They are identical for every account, not read from the source
                // account.
                ssql.Append(",'" + SqlText(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                ssql.Append(",'" + SqlText(drv["FClass10"].ToString().Trim().ToUpper()) + "'");

                // The same values string feeds both inserts, so each account has the same field
                // values in both tables.
                blist.Add(QueryInfo1 + ssql.ToString() + ")");

                // The organization GUID comes from drv["GUID"], the same key used by the
                // account_ORG delete above. That keeps the delete and these inserts scoped to the
                // same organization.
                blist.Add(QueryInfo + "'" + SqlText(drv["GUID"].ToString()) + "'," + ssql.ToString() + ")");
            }
            // ExecSQLList gets the whole list in one call. An empty string is taken as success,
            // and any other text is shown to the user as the error.
            res = na.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", blist).ToString();
            DataTable DTclass1 = new DataTable();
            // The category step runs only after the inserts succeed, because its updates need the
            // freshly inserted rows to exist.
            if (res.Length == 0)
            {
                // The union returns one row per account and category the account is flagged for.
                // ID and NAME hold the same category label. Accounts with isauxacccustomer are
                // split into the supplier and customer labels by the same DCDIRECTION literal as
                // above. An account with several flags yields several rows.
                QueryInfo = "SELECT id AS FACCOUNTID, NAME as FAcctName, '供应商' AS ID, '供应商' AS NAME FROM AA_Account WHERE ISNULL(isauxacccustomer,0)=1 AND dcdirection<>'652' ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '客户' AS ID, '客户' AS NAME FROM AA_Account WHERE ISNULL(isauxacccustomer,0)=1  AND dcdirection='652'  ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '部门' AS ID, '部门' AS NAME FROM AA_Account WHERE ISNULL(isauxaccdepartment,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '职员' AS ID, '职员' AS NAME FROM AA_Account WHERE ISNULL(isauxaccperson,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项1' AS ID, '自定义项1' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc1,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项2' AS ID, '自定义项2' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc2,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项3' AS ID, '自定义项3' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc3,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项4' AS ID, '自定义项4' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc4,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项5' AS ID, '自定义项5' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc5,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项6' AS ID, '自定义项6' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc6,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项7' AS ID, '自定义项7' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc7,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项8' AS ID, '自定义项8' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc8,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项9' AS ID, '自定义项9' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc9,0)=1 ";
                QueryInfo += "UNION ALL SELECT id AS FACCOUNTID, NAME as FAcctName, '自定义项10' AS ID, '自定义项10' AS NAME FROM AA_Account WHERE ISNULL(isexauxacc10,0)=1  ";
                // The hashtable still carries the same ConnStr, so only QueryInfo changes for this
                // read. The result overwrites dt, and the loop below reads the category rows from
                // it.
                ht["QueryInfo"] = QueryInfo;
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(ht);
                }
                else
                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                QueryInfo = "select id 编码,name 名称 from AA_Project order by code";
                ht["QueryInfo"] = QueryInfo;
                if (blLocal)
                {
                    DTclass1 = local.GetCWTableInfo(ht);
                }
                else
                    DTclass1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                // A single check follows both reads, so an error from either read stops the method
                // before the second batch is built.
                if (na.HasError)
                {
                    MessageBox.Show(na.Error.Message);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // The insert statements were already executed, so the list is reused for the
                // update batch.
                blist.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    QueryInfo = "";//rcp account_ORG
                    QueryInfo1 = "";//rcp account
                    // Each category row is compared with all ten FClass slots of the organization,
                    // trimmed but not upper-cased. A blank slot cannot match a non-empty label.
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                    {
                        // Each match overwrites QueryInfo and QueryInfo1, so when one label sits
                        // in several slots only the last matching slot is queued. For example, if
                        // FClass2 and FClass5 both hold it, only the ISCLASS5 update is kept. The
                        // update also writes the label into classCODEn and classnamen for the
                        // account whose GUID equals FACCOUNTID.
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname1='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname1='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname2='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname2='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname3='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname3='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname4='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname4='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname5='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname5='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname6='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname6='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname7='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname7='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname8='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname8='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname9='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname9='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    if (dt.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                    {
                        QueryInfo = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname10='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlText(drv["Guid"].ToString()) + "'";
                        QueryInfo1 = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + SqlText(dt.Rows[i]["ID"].ToString()) + "',classname10='" + SqlText(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                    }
                    // A row whose label matched no slot leaves both strings empty and adds
                    // nothing. A matching row always adds the account_org update followed by the
                    // account update.
                    if (QueryInfo.Trim().Length > 0)
                    {
                        blist.Add(QueryInfo);//account_org
                        blist.Add(QueryInfo1);//account
                    }
                    
                }

                // The second batch uses the same convention: an empty string means success and
                // shows the success message, and any other text is shown as it stands. If the
                // first batch fails, the method skips this step and shows that batch's text
                // instead.
                res = na.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", blist).ToString();
                if (res.Length == 0)
                {                    
                    ShowMessage("导入成功!");
                }
                else
                {
                    ShowMessage(res);
                }
            }
            else
                ShowMessage(res);
            // Each path that returns normally passes through here or through one of the early
            // returns, and both restore the default cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // A null value becomes an empty string, so the caller's surrounding quotes produce ''.
            if (value == null) return "";
            // Doubling each quote keeps it inside the SQL string literal. For example, a'b becomes
            // a''b.
            return value.Replace("'", "''");
        }

	}



}
