/*
 * Imports one organisation's chart of accounts from an external accounting database into the local
 * account and account_ORG tables. The selected row supplies the source connection string, the
 * organisation GUID and ten class-slot codes FClass1..FClass10. ImportU8PlusDBAccount first reads
 * the current finance year. It then pulls that year's accounts through GetCWTableInfo, either
 * in-process or through the "Voucher" service, and sends one batch that deletes the old rows and
 * inserts the new ones. A second read finds the assist dimensions on each account, and a second
 * batch sets the matching class columns. Both batches go through the "RCP" ExecSQLList call, where
 * an empty result string means success.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Linq;
using System.Resources;
using ERP.Facade.VoucherFacade;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;
namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// Makes a value safe to place inside a single-quoted SQL literal by doubling each embedded
        /// quote, so O'Neil becomes O''Neil. Convert.ToString turns null and DBNull into an empty
        /// string, so a missing value becomes '' in the statement rather than an exception.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Runs the whole import for the organisation row drv and reports the outcome with
        /// ShowMessage. It stops early, with a message and the cursor reset, if the finance year is
        /// blank or a fetch reports an error.
        /// </summary>
        private void ImportU8PlusDBAccount(System.Data.DataRowView drv)
        {
            // The one accessor is reused for every remote call below, so its HasError and Error
            // describe the most recent call.
            NetAccesser netAssessor = new NetAccesser(facadeURL, linkType);
            // A null row returns before the wait cursor is set, so there is no cursor to restore.
            if (drv == null)
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            String StrSql = "";
            String OrgCode = "";
            OrgCode = drv["OrgCode"].ToString();
            // The connection string names the source database. It travels with each query as the
            // "ConnStr" entry and is not used locally.
            String ConnString = drv["ConnString"].ToString();

            StrSql = string.Empty;
            // Only the null-replacement function differs between Oracle (NVL) and other databases
            // (ISNULL); both read the FinanceCurrYear setting.
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                StrSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                StrSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            Object value = netAssessor.DoPostBack("RCP", PublicString.UserGuid, "GetValue", StrSql);
            // A null, DBNull or whitespace-only year stops the import. The year is used later to
            // filter the source code table with iyear='<year>', so without it no rows would be
            // selected.
            if (value == null || value == System.DBNull.Value || value.ToString().Trim().Length == 0)
            {
                // A transport error takes priority over the generic message, which asks the user
                // to set up the accounting period.
                this.ShowMessage(netAssessor.HasError ? netAssessor.Error.Message : "当前年度不能为空，请进行账期设置!");
                this.Cursor = Cursors.Default;
                return;
            }
            String cls1 = "";
            // Selects constant zero for all ten class flags. Every inserted account therefore
            // starts with isclass1..isclass10 = 0, and the second phase sets a flag to 1 only
            // where a dimension matches.
            cls1 = ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
            // Maps source code columns to the target account shape. The account code serves as
            // both GUID and CODE. The type code comes from CCLASS_ENGL (ZC→01, FZ→02, QY→04,
            // CB→05, SY→06, anything else→03). ISQUANTITY is 1 only when CMEASURE is non-empty.
            // The parent is the code prefix of length 4, 7 or 10 for grades 2, 3 and 4; for
            // example, grade-3 code 1002001001 gets parent 1002001. Grade 1 and grades above 4 get
            // an empty parent.
            StrSql = "SELECT CCODE GUID,CCODE CODE,CCODE_NAME NAME,CCODE_NAME FULLNAME,0 ISFORBIDDEN,IGRADE FLEVEL,BEND ISDETAIL,BPROPERTY DIRECTION,'' ACCOUNTNATUREGUID,(CASE WHEN CCLASS_ENGL='ZC' THEN '01' WHEN CCLASS_ENGL='FZ' THEN '02' WHEN CCLASS_ENGL='QY' THEN '04' WHEN CCLASS_ENGL='CB' THEN '05'  WHEN CCLASS_ENGL='SY' THEN '06' ELSE '03' END) ACCOUNTTYPEGUID,BITEM BITEM,cass_item CLASS1ITEM,(CASE WHEN ISNULL(CMEASURE,'')='' THEN 0 ELSE 1 END) ISQUANTITY,CMEASURE QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,BCASHITEM ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN IGRADE=1 THEN '' WHEN IGRADE=2 THEN SUBSTRING(CCODE,1,4) WHEN IGRADE=3 THEN SUBSTRING(CCODE,1,7) WHEN IGRADE=4 THEN SUBSTRING(CCODE,1,10) ELSE '' END)  PARENTGUID,(CASE WHEN BR=1 THEN 1 ELSE 0 END) ISCASHACCOUNT,(CASE WHEN BE=1 THEN 1 ELSE 0 END) ISBANKACCOUNT" + cls1 + " FROM "
              + " (SELECT i_id, cclass, cclass_engl, cclassany, cclassany_engl, ccode, ccode_name, ccode_engl, igrade, bproperty, cbook_type, cbook_type_engl, chelp, cexch_name, "
                    + " cmeasure, bperson, bcus, bsup, bdept, bitem, cass_item, br, be, cgather, bend, bexchange, bcash, bbank, bused, bd_c, dbegin, dend, itrans, bclose, cother, iotherused, bcDefine1, bcDefine2, bcDefine3, bcDefine4, bcDefine5, bcDefine6, bcDefine7, bcDefine8, bcDefine9, bcDefine10, iViewItem, bGCJS, bCashItem, pubufts, "
                    + " bcDefine11, bcDefine12, bcDefine13, bcDefine14, bcDefine15, bcDefine16, bReport, cUserDefineType FROM dbo.code WHERE iyear='" + EscapeSqlText(value) + "') RM_CODE ORDER BY CCODE";

            // Carries the request for GetCWTableInfo: "ConnStr" selects the source database and
            // "QueryInfo" holds the SQL. The same table is reused for the later queries by
            // replacing only "QueryInfo".
            Hashtable ht_Orgs = new Hashtable();

            ht_Orgs["ConnStr"] = ConnString;
            ht_Orgs["QueryInfo"] = StrSql;

            DataTable val_Table = new DataTable();
            // blLocal picks an in-process call or a remote call to the "Voucher" service for the
            // same GetCWTableInfo operation. The request and the expected DataTable are the same
            // either way.
            if (blLocal)
            {
                val_Table = local.GetCWTableInfo(ht_Orgs);
            }
            else
            {
                val_Table = netAssessor.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht_Orgs) as DataTable;
            }
            // Only the remote accessor's error state is checked here.
            if (netAssessor.HasError)
            {
                this.ShowMessage(netAssessor.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }

            // Statements are collected in order and sent as one list. The deletes must come before
            // the inserts so the reload replaces the rows instead of adding duplicates.
            ArrayList sqlList = new ArrayList();
            sqlList.Add("DELETE FROM account_ORG WHERE ORGGUID='" + EscapeSqlText(drv["GUID"]) + "'");
            // The account table is cleared without an organisation filter, while account_ORG is
            // cleared only for this organisation.
            sqlList.Add("DELETE FROM account");

            // The account_ORG column list equals the account column list with ORGGUID in front.
            // The shared value string built below must therefore follow this exact column order,
            // and the organisation GUID is prepended only for this table.
            StrSql = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            StrSql += " values (";

            String strAccountSql = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            strAccountSql += " values (";

            // One value string is built per source row and used in both inserts.
            StringBuilder sbSql = new StringBuilder();
            for (int i = 0; i < val_Table.Rows.Count; i++)
            {
                sbSql = new StringBuilder();
                sbSql.Append("'" + EscapeSqlText(val_Table.Rows[i]["guid"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["code"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["name"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["fullname"]) + "'");
                // Boolean source columns may come back as a bool, which prints as "True", or as a
                // number. Both "TRUE" and "1" (after ToUpper) are written as 1; any other value,
                // including an empty string from DBNull, is written as 0.
                sbSql.Append("," + ((val_Table.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                // Numeric columns such as flevel, iscalcinterest, isprofitloss, lossdirection,
                // iscashaccount and isbankaccount are appended unquoted, exactly as ToString
                // prints them. A DBNull here leaves an empty slot between two commas.
                sbSql.Append("," + val_Table.Rows[i]["flevel"].ToString());
                sbSql.Append("," + ((val_Table.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));
                // The direction flag is inverted: a source BPROPERTY of true or 1 is stored as 0,
                // and every other value is stored as 1.
                sbSql.Append("," + ((val_Table.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["direction"].ToString().ToUpper() == "1") ? "0" : "1"));
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["accountnatureguid"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["accounttypeguid"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["CLASS1ITEM"]) + "'");
                sbSql.Append("," + ((val_Table.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["quantityunit"]) + "'");
                sbSql.Append("," + ((val_Table.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + val_Table.Rows[i]["iscalcinterest"].ToString());
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["debitaccountguid"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["creditaccountguid"]) + "'");
                sbSql.Append("," + val_Table.Rows[i]["isprofitloss"].ToString());
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["profitlossaccountguid"]) + "'");
                sbSql.Append("," + val_Table.Rows[i]["lossdirection"].ToString());
                // The source query selects NULL as STARTDATE, so rows from that query always take
                // the null branch. The to_date branch runs only when a date string is actually
                // present.
                string startDate = "";
                if (val_Table.Rows[i]["startdate"] == null || val_Table.Rows[i]["startdate"] == System.DBNull.Value)
                    startDate = "";
                else
                    startDate = val_Table.Rows[i]["startdate"].ToString();
                if (startDate.Length == 0)
                    sbSql.Append(",null");
                else
                    sbSql.Append(",to_date('" + EscapeSqlText(val_Table.Rows[i]["startdate"]) + "','yyyy-MM-dd')");
                sbSql.Append("," + ((val_Table.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["iscash"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["devreserveaccontguid"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["helpcode"]) + "'");
                sbSql.Append(",'" + EscapeSqlText(val_Table.Rows[i]["parentguid"]) + "'");
                sbSql.Append("," + val_Table.Rows[i]["iscashaccount"].ToString());
                sbSql.Append("," + val_Table.Rows[i]["isbankaccount"].ToString());
                sbSql.Append("," + ((val_Table.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass1"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass2"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass3"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass4"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass5"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass6"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass7"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass8"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass9"].ToString().ToUpper() == "1") ? "1" : "0"));
                sbSql.Append("," + ((val_Table.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || val_Table.Rows[i]["isclass10"].ToString().ToUpper() == "1") ? "1" : "0"));

                // The ten class names are filled from the organisation row's FClass slots, trimmed
                // and upper-cased. Every account row therefore gets the same ten names at this
                // stage.
                sbSql.Append(",'" + EscapeSqlText(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                sbSql.Append(",'" + EscapeSqlText(drv["FClass10"].ToString().Trim().ToUpper()) + "'");

                // Each source row produces two statements: the account insert first, then the
                // account_ORG insert with the organisation GUID as its first value.
                sqlList.Add(strAccountSql + sbSql.ToString() + ")");
                sqlList.Add(StrSql + "'" + EscapeSqlText(drv["GUID"]) + "'," + sbSql.ToString() + ")");
            }

            // Runs all deletes and inserts in one call. An empty result string is treated as
            // success, and any other string is shown as the error text.
            String ret = netAssessor.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();

            DataTable val_Table2 = new DataTable();
            if (ret.Length == 0)
            {
                // Lists each account code (FACCOUNTID) together with one dimension it carries.
                // Supplier, customer, department and staff come from the BSUP, BCUS, BDEPT and
                // BPERSON flags. Custom items 1–10 come from bcDefine1..10, and their display name
                // is taken from Userdef, falling back to the item code when the item name is
                // empty. The last branch joins FITEM to attach the item class and its name. An
                // account with several dimensions appears once per dimension.
                StrSql = "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '供应商' AS ID, '供应商' AS NAME FROM CODE WHERE ISNULL(BSUP,0)=1 "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '客户' AS ID, '客户' AS NAME FROM CODE WHERE ISNULL(BCUS,0)=1  "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '部门' AS ID, '部门' AS NAME FROM CODE WHERE ISNULL(BDEPT,0)=1  "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '职员' AS ID, '职员' AS NAME FROM CODE WHERE ISNULL(BPERSON,0)=1  "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项1' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项1') AS NAME FROM CODE WHERE ISNULL(bcDefine1,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项2' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项2') AS NAME FROM CODE WHERE ISNULL(bcDefine2,0)=1              "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项3' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项3') AS NAME FROM CODE WHERE ISNULL(bcDefine3,0)=1              "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项4' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项4') AS NAME FROM CODE WHERE ISNULL(bcDefine4,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项5' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项5') AS NAME FROM CODE WHERE ISNULL(bcDefine5,0)=1 "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项6' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项6') AS NAME FROM CODE WHERE ISNULL(bcDefine6,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项7' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项7') AS NAME FROM CODE WHERE ISNULL(bcDefine7,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项8' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项8') AS NAME FROM CODE WHERE ISNULL(bcDefine8,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项9' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项9') AS NAME FROM CODE WHERE ISNULL(bcDefine9,0)=1               "
                + "UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项10' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项10') AS NAME FROM CODE WHERE ISNULL(bcDefine10,0)=1                "

                + "UNION ALL SELECT T1.CCODE AS FACCOUNTID, T1.CCODE_NAME FAcctName,T1.CASS_ITEM AS ID,T2.CITEM_NAME AS NAME FROM CODE T1 INNER JOIN FITEM T2 ON T2.CITEM_CLASS = T1.CASS_ITEM ";
                // Adds the year filter after the SQL text is built. Each exact "FROM CODE WHERE "
                // becomes "FROM CODE WHERE iyear='<year>' AND ", and the FITEM join gains "WHERE
                // T1.iyear='<year>'". Replace is case-sensitive, so the lowercase "from Userdef
                // where" subqueries and "FROM CODE T1" are not touched.
                StrSql = StrSql.Replace("FROM CODE WHERE ", "FROM CODE WHERE iyear='" + EscapeSqlText(value) + "' AND ").Replace("= T1.CASS_ITEM ", "= T1.CASS_ITEM WHERE T1.iyear='" + EscapeSqlText(value) + "' ");

                // Only the query changes; "ConnStr" still points at the same source database.
                ht_Orgs["QueryInfo"] = StrSql;

                // The result overwrites val_Table, which from here on holds dimension rows rather
                // than account rows.
                if (blLocal)
                {
                    val_Table = local.GetCWTableInfo(ht_Orgs);
                }
                else
                {
                    val_Table = netAssessor.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht_Orgs) as DataTable;
                }


                // Reads the header custom items (cclass '单据头'), using the same name fallback,
                // ordered by cid, into val_Table2.
                StrSql = "select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称 from Userdef where cclass='单据头' order by cid ";

                ht_Orgs["QueryInfo"] = StrSql;

                if (blLocal)
                {
                    val_Table2 = local.GetCWTableInfo(ht_Orgs);
                }
                else
                {
                    val_Table2 = netAssessor.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht_Orgs) as DataTable;
                }
                // This error branch uses MessageBox.Show, while every other message in this method
                // goes through ShowMessage.
                if (netAssessor.HasError)
                    MessageBox.Show(netAssessor.Error.Message);
                else
                {
                    // The insert statements have already run, so the list is cleared and reused
                    // for the update batch.
                    sqlList.Clear();
                    for (int i = 0; i < val_Table.Rows.Count; i++)
                    {
                        StrSql = "";
                        strAccountSql = "";
                        // A dimension row's ID is compared with each trimmed FClass slot. The
                        // comparison is case-sensitive and does not upper-case, unlike the stored
                        // class names. Each later match overwrites the earlier statements, so if
                        // one ID sits in two slots, for example both FClass2 and FClass5, only the
                        // ISCLASS5 update is kept. A row that matches no slot produces nothing.
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                        {
                            // FACCOUNTID is CCODE, the same value inserted as guid, so this update
                            // reaches the account_ORG row for that code within this organisation
                            // only.
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname1='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            // The account table holds a single copy of each account, so the update
                            // filters by GUID alone.
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname1='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname2='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname2='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname3='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname3='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname4='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname4='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }

                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname5='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname5='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname6='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname6='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname7='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname7='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname8='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname8='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname9='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname9='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (val_Table.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                        {
                            StrSql = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname10='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + EscapeSqlText(drv["Guid"]) + "'";
                            strAccountSql = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + EscapeSqlText(val_Table.Rows[i]["ID"]) + "',classname10='" + EscapeSqlText(val_Table.Rows[i]["NAME"]) + "' WHERE GUID='" + EscapeSqlText(val_Table.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        // A pair is queued only when some slot matched. The account_ORG update
                        // always goes first, followed by its account update.
                        if (StrSql.Trim().Length > 0)
                        {
                            sqlList.Add(StrSql);
                            sqlList.Add(strAccountSql);
                        }
                    }

                    // Sends the class-flag updates in one call, using the same convention: an
                    // empty result string means success.
                    ret = netAssessor.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();

                    // The success message appears only when both batches return an empty result.
                    if (ret.Length == 0)
                    {
                        this.ShowMessage("导入成功!");
                    }
                    else
                    {
                        this.ShowMessage(ret);
                    }
                }
            }
            else
                this.ShowMessage(ret);
            // Every path that sets the wait cursor puts it back before leaving: the early returns
            // do it themselves, and the normal and error paths reach this line.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Standard form disposal: the components container, which holds designer-created
        /// components, is released only on an explicit dispose, and then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
