/*
 * Reads chart-of-accounts rows and voucher-type rows from a source accounting database named by
 * the selected organization row, and rewrites them into the account/account_ORG and
 * VOUCHERTYPE/VOUCHERTYPE_ORG tables. Both importers follow the same path. They build a SELECT and
 * send it with the row's ConnString to GetCWTableInfo, either on the in-process local object or on
 * the remote Voucher facade. They double the single quotes in the returned strings with
 * EscapeSqlText, then concatenate DELETE and INSERT statements into a list that the RCP facade's
 * ExecSQLList runs in one call. An empty string from ExecSQLList is treated as success; any other
 * text is shown to the user. The account import adds a second pass, run only after the first batch
 * succeeds, that reads auxiliary-item assignments and issues UPDATEs switching on the ISCLASS1..10
 * slots named in the organization row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ERP.Facade.VoucherFacade;
using ERP.Win.K3Cloud;

using Romens.Common.Win;
using Romens.RCP;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// Doubles every single quote in the table's string cells so each value can sit between
        /// single quotes in the hand-built SQL below; for example O'Brien becomes O''Brien. A null
        /// table is ignored. Callers run it once per fetched table, before any cell is
        /// concatenated. Running it twice on the same table would double the quotes again, turning
        /// '' into ''''.
        /// </summary>
        private static void EscapeSqlText(DataTable table)
        {
            if (table == null) return;
            foreach (DataColumn column in table.Columns)
            {
                // Columns filled by the data source may arrive read-only, so plain string columns
                // are unlocked here. Computed columns, those with a non-empty Expression, cannot
                // be written and stay read-only, which lets the next loop skip them.
                if (column.DataType == typeof(string) && column.Expression.Length == 0)
                    column.ReadOnly = false;
            }
            foreach (DataRow row in table.Rows)
            {
                foreach (DataColumn column in table.Columns)
                {
                    if (column.DataType != typeof(string) || column.ReadOnly) continue;
                    // The as-cast yields null for DBNull cells, so null values and values without
                    // quotes are left untouched.
                    string text = row[column] as string;
                    if (text != null && text.IndexOf('\'') >= 0)
                        row[column] = text.Replace("'", "''");
                }
            }
        }

        /// <summary>
        /// Replaces the chart of accounts for the organization in drv. It reads the source code
        /// table, deletes the organization's account_ORG rows and every account row, and inserts
        /// each account into both tables with the same value list. It then marks auxiliary class
        /// slots with UPDATEs. drv must carry OrgCode, ConnString, GUID and FClass1..FClass10; a
        /// null drv makes the method return before any query.
        /// </summary>
        private void ImportT6Account(DataRowView drv)
        {
            NetAccesser accesser = new NetAccesser(this.facadeURL, this.linkType);
            if (drv == null) return;
            // The wait cursor stays on until one of the exits below resets it to Default.
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = "";
            OrgCode = drv["OrgCode"].ToString();
            string ConnStr = drv["ConnString"].ToString();

            string strQuery = "";
            string strClass = "";
            // Ten literal zero ISCLASS columns, so every fetched row has isclass1..isclass10 and
            // starts with all slots off; only the second pass below sets them to 1.
            strClass = ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
            // Maps source columns onto the target account layout. ACCOUNTTYPEGUID comes from
            // CCLASS_ENGL: ZC gives 01, FZ 02, QY 04, CB 05, SY 06, anything else 03. PARENTGUID
            // is the code prefix for the grade: grade 2 takes 4 characters, grade 3 takes 7, grade
            // 4 takes 10, and grade 1 or deeper grades get ''. For example CCODE 100201 at grade 2
            // gives parent 1002. ISQUANTITY is 1 only when CMEASURE is non-empty.
            strQuery = "SELECT CCODE GUID,CCODE CODE,CCODE_NAME NAME,CCODE_NAME FULLNAME,0 ISFORBIDDEN,IGRADE FLEVEL,BEND ISDETAIL,BPROPERTY DIRECTION,'' ACCOUNTNATUREGUID,(CASE WHEN CCLASS_ENGL='ZC' THEN '01' WHEN CCLASS_ENGL='FZ' THEN '02' WHEN CCLASS_ENGL='QY' THEN '04' WHEN CCLASS_ENGL='CB' THEN '05'  WHEN CCLASS_ENGL='SY' THEN '06' ELSE '03' END) ACCOUNTTYPEGUID,BITEM BITEM,cass_item CLASS1ITEM,(CASE WHEN ISNULL(CMEASURE,'')='' THEN 0 ELSE 1 END) ISQUANTITY,CMEASURE QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,BCASHITEM ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN IGRADE=1 THEN '' WHEN IGRADE=2 THEN SUBSTRING(CCODE,1,4) WHEN IGRADE=3 THEN SUBSTRING(CCODE,1,7) WHEN IGRADE=4 THEN SUBSTRING(CCODE,1,10) ELSE '' END)  PARENTGUID,(CASE WHEN BR=1 THEN 1 ELSE 0 END) ISCASHACCOUNT,(CASE WHEN BE=1 THEN 1 ELSE 0 END) ISBANKACCOUNT" + strClass + " FROM  (SELECT i_id, cclass, cclass_engl, cclassany, cclassany_engl, ccode, ccode_name, ccode_engl, igrade, bproperty, cbook_type, cbook_type_engl, chelp, cexch_name,  cmeasure, bperson, bcus, bsup, bdept, bitem, cass_item, br, be, cgather, bend, bexchange, bcash, bbank, bused, bd_c, dbegin, dend, itrans, bclose, cother, iotherused, bcDefine1, bcDefine2, bcDefine3, bcDefine4, bcDefine5, bcDefine6, bcDefine7, bcDefine8, bcDefine9, bcDefine10, iViewItem, bGCJS, bCashItem, pubufts FROM dbo.code) RM_CODE " + "" +
                        " ORDER BY CCODE";

            // ht carries the source connection string and the SQL; the later queries reuse the
            // same table and replace only QueryInfo.
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = ConnStr;
            ht["QueryInfo"] = strQuery;

            DataTable DT = new DataTable();
            // blLocal selects the in-process reader over the remote Voucher facade; both take the
            // same Hashtable and return a DataTable.
            if (this.blLocal)
                DT = this.local.GetCWTableInfo(ht);
            else
                DT = accesser.DoPostBack(
                 "Voucher",
                 Romens.Common.PublicString.UserGuid
                , "GetCWTableInfo", ht) as DataTable;
            // On a reported error the import stops before any DELETE has been queued or sent.
            if (accesser.HasError)
            {
                this.ShowMessage(accesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            // Quotes must be doubled before the cell values are concatenated into the INSERTs
            // below.
            EscapeSqlText(DT);
            ArrayList strSqlList = new ArrayList();

            // The deletes come first in the list, so the inserts that follow replace the
            // organization's accounts instead of adding to them. account is emptied with no
            // filter, so afterwards it holds only the accounts of the organization imported last.
            strSqlList.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlText(drv["GUID"].ToString()) + "'");

            strSqlList.Add("DELETE FROM account");
            // strQuery is reused as the account_ORG insert prefix. Its column list is account's
            // with ORGGUID in front, so one value list serves both inserts.
            strQuery = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            strQuery += " values (";
            string strInsertAccount = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            strInsertAccount += " values (";

            StringBuilder sb = new StringBuilder();

            // Each source row yields two statements that share the value list in sb, whose order
            // must match the column lists above column for column.
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                sb = new StringBuilder();
                sb.Append("'" + DT.Rows[i]["guid"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["code"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["name"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["fullname"].ToString() + "'");
                // Flag columns are normalised through their text. A bit read as boolean prints
                // True and an integer prints 1; either becomes 1, and anything else, including the
                // empty text of DBNull, becomes 0.
                sb.Append("," + ((DT.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                // flevel is appended unquoted, exactly as its text.
                sb.Append("," + DT.Rows[i]["flevel"].ToString());
                sb.Append("," + ((DT.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));
                // Direction is inverted: a true or 1 BPROPERTY is written as 0 and any other value
                // as 1.
                sb.Append("," + ((DT.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["direction"].ToString().ToUpper() == "1") ? "0" : "1"));
                sb.Append(",'" + DT.Rows[i]["accountnatureguid"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["accounttypeguid"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["CLASS1ITEM"].ToString() + "'");

                sb.Append("," + ((DT.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append(",'" + DT.Rows[i]["quantityunit"].ToString() + "'");
                sb.Append("," + ((DT.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1") ? "1" : "0"));
                // iscalcinterest, isprofitloss and lossdirection are literal 0 columns in the
                // query and are appended unquoted without normalising.
                sb.Append("," + DT.Rows[i]["iscalcinterest"].ToString());
                sb.Append(",'" + DT.Rows[i]["debitaccountguid"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["creditaccountguid"].ToString() + "'");
                sb.Append("," + DT.Rows[i]["isprofitloss"].ToString());
                sb.Append(",'" + DT.Rows[i]["profitlossaccountguid"].ToString() + "'");
                sb.Append("," + DT.Rows[i]["lossdirection"].ToString());
                string strstartdate = "";
                // A null or DBNull start date becomes SQL null; any other value is wrapped in
                // to_date with a yyyy-MM-dd mask.
                if (DT.Rows[i]["startdate"] == null || DT.Rows[i]["startdate"] == DBNull.Value)
                    strstartdate = "";
                else
                    strstartdate = DT.Rows[i]["startdate"].ToString();
                if (strstartdate.Length == 0) sb.Append(",null");
                else
                    sb.Append(",to_date('" + DT.Rows[i]["startdate"].ToString() + "','yyyy-MM-dd')");

                sb.Append("," + ((DT.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["iscash"].ToString().ToUpper() == "1") ? "1" : "0"));
                // The value is read under the column alias devreserveaccontguid as selected and
                // stored in DEVRESERVEACCOUNTGUID.
                sb.Append(",'" + DT.Rows[i]["devreserveaccontguid"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["helpcode"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["parentguid"].ToString() + "'");
                // iscashaccount and isbankaccount already come out of the query's CASE expressions
                // as 0 or 1, so they are appended as they are.
                sb.Append("," + DT.Rows[i]["iscashaccount"].ToString());
                sb.Append("," + DT.Rows[i]["isbankaccount"].ToString());
                sb.Append("," + ((DT.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass1"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass2"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass3"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass4"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass5"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass6"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass7"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass8"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass9"].ToString().ToUpper() == "1") ? "1" : "0"));
                sb.Append("," + ((DT.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || DT.Rows[i]["isclass10"].ToString().ToUpper() == "1") ? "1" : "0"));

                // classname1..10 come from the organization row, not the source, so every account
                // gets the same trimmed, upper-cased slot names. SqlText is applied here because
                // drv values never pass through EscapeSqlText.
                sb.Append(",'" + SqlText(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlText(drv["FClass10"].ToString().Trim().ToUpper()) + "'");
                // The account insert uses sb alone; the account_ORG insert puts the organization
                // GUID first to match its extra leading column.
                strSqlList.Add(strInsertAccount + sb.ToString() + ")");
                strSqlList.Add(strQuery + "'" + SqlText(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            // The whole list goes to ExecSQLList in one call. The returned text is empty on
            // success; otherwise it holds the message shown below.
            string strResult = accesser.DoPostBack(
                 "RCP",
                 Romens.Common.PublicString.UserGuid
                , "ExecSQLList", strSqlList).ToString();

            DataTable dtInfo = new DataTable();
            // The auxiliary-item pass runs only when the first batch reported success.
            if (strResult.Length == 0)
            {
                //获取辅助项
                strQuery = "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '供应商' AS ID, '供应商' AS NAME " +
                    "FROM CODE WHERE ISNULL(BSUP,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '客户' AS ID, '客户' AS NAME " +
                    "FROM CODE WHERE ISNULL(BCUS,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '部门' AS ID, '部门' AS NAME " +
                    "FROM CODE WHERE ISNULL(BDEPT,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '职员' AS ID, '职员' AS NAME " +
                    "FROM CODE WHERE ISNULL(BPERSON,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项1' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项1') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine1,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项2' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项2') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine2,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项3' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项3') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine3,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项4' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项4') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine4,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项5' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项5') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine5,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项6' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项6') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine6,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项7' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项7') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine7,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项8' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项8') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine8,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项9' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项9') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine9,0)=1 " +
                    "UNION ALL " +
                    "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项10' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项10') AS NAME " +
                    "FROM CODE WHERE ISNULL(bcDefine10,0)=1 " +
                    "UNION ALL " +
                    "SELECT T1.CCODE AS FACCOUNTID, T1.CCODE_NAME FAcctName,T1.CASS_ITEM AS ID,T2.CITEM_NAME AS NAME " +
                    "FROM CODE T1 INNER JOIN FITEM T2 ON T2.CITEM_CLASS = T1.CASS_ITEM ";
                // The query just built returns one row per account and auxiliary item. It covers
                // the fixed supplier, customer, department and staff labels where BSUP, BCUS,
                // BDEPT or BPERSON is 1, and custom items 1..10 where bcDefineN is 1. Custom items
                // take their names from Userdef header entries and fall back to the item code when
                // the name is blank. It also covers the CASS_ITEM class joined to FITEM names. ID
                // is the value matched against the FClass slots.
                ht["QueryInfo"] = strQuery;
                if (this.blLocal)
                    DT = this.local.GetCWTableInfo(ht);
                else
                    DT = accesser.DoPostBack(
                    "Voucher",
                    Romens.Common.PublicString.UserGuid
                    , "GetCWTableInfo", ht) as DataTable;

                //获取报表自定义名称
                strQuery = "select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称 from Userdef where cclass='单据头' order by cid ";
                ht["QueryInfo"] = strQuery;
                // dtInfo receives the header custom-item codes and names from Userdef in cid
                // order.
                if (this.blLocal)
                    dtInfo = this.local.GetCWTableInfo(ht);
                else
                    dtInfo = accesser.DoPostBack(
                        "Voucher",
                        Romens.Common.PublicString.UserGuid
                        , "GetCWTableInfo", ht) as DataTable;
                // On error the method leaves with the first batch's inserts already applied and no
                // slot UPDATEs sent.
                if (accesser.HasError)
                {
                    MessageBox.Show(accesser.Error.Message);
                    this.Cursor = Cursors.Default;
                    return;
                }
                EscapeSqlText(DT);
                // The list is emptied so the deletes and inserts already executed are not sent
                // again.
                strSqlList.Clear();
                // The organization GUID is quoted once here and reused in the filter of every
                // account_ORG UPDATE.
                string orgGuid = SqlText(drv["Guid"].ToString());

                for (int i = 0; i < DT.Rows.Count; i++)
                {
                    strQuery = "";
                    strInsertAccount = "";
                    // Each ID is compared, case-sensitively, with the trimmed value of slots
                    // 1..10. A match sets ISCLASSn to 1 and writes the ID and NAME into classCODEn
                    // and classnamen, overwriting the slot name inserted earlier. Every branch
                    // assigns both strings, so when one ID matches several slots only the last
                    // matching slot's pair remains. For example, an ID equal to both FClass2 and
                    // FClass5 updates slot 5 only.
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                    {
                        // The account_ORG update is limited to this organization, while the paired
                        // account update filters by GUID alone.
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + DT.Rows[i]["ID"].ToString() + "',classname1='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + DT.Rows[i]["ID"].ToString() + "',classname1='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + DT.Rows[i]["ID"].ToString() + "',classname2='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + DT.Rows[i]["ID"].ToString() + "',classname2='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + DT.Rows[i]["ID"].ToString() + "',classname3='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + DT.Rows[i]["ID"].ToString() + "',classname3='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + DT.Rows[i]["ID"].ToString() + "',classname4='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + DT.Rows[i]["ID"].ToString() + "',classname4='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + DT.Rows[i]["ID"].ToString() + "',classname5='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + DT.Rows[i]["ID"].ToString() + "',classname5='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + DT.Rows[i]["ID"].ToString() + "',classname6='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + DT.Rows[i]["ID"].ToString() + "',classname6='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + DT.Rows[i]["ID"].ToString() + "',classname7='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + DT.Rows[i]["ID"].ToString() + "',classname7='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + DT.Rows[i]["ID"].ToString() + "',classname8='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + DT.Rows[i]["ID"].ToString() + "',classname8='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + DT.Rows[i]["ID"].ToString() + "',classname9='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + DT.Rows[i]["ID"].ToString() + "',classname9='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    if (DT.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                    {
                        strQuery = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + DT.Rows[i]["ID"].ToString() + "',classname10='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "' and orgguid='" + orgGuid + "'";
                        strInsertAccount = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + DT.Rows[i]["ID"].ToString() + "',classname10='" + DT.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + DT.Rows[i]["FACCOUNTID"].ToString() + "'";
                    }
                    // Rows whose ID matches no slot produce no statements; a match always adds the
                    // account_ORG and account UPDATEs together.
                    if (strQuery.Trim().Length > 0)
                    {
                        strSqlList.Add(strQuery);

                        strSqlList.Add(strInsertAccount);
                    }
                }
                // The UPDATEs run as a second batch; if no row matched, an empty list is still
                // sent.
                strResult = accesser.DoPostBack(
                     "RCP",
                     Romens.Common.PublicString.UserGuid
                    , "ExecSQLList", strSqlList).ToString();
                if (strResult.Length == 0)
                {
                    // The success message appears only when both batches returned empty result
                    // text.
                    this.ShowMessage("导入成功!");
                }
                else
                {
                    this.ShowMessage(strResult);
                }
            }
            else
                this.ShowMessage(strResult);
            // Reached on both result paths; the earlier returns reset the cursor themselves.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Replaces the organization's voucher types with the rows of the source PZLB table in one
        /// batch. It follows the same read, escape, delete and insert sequence as the account
        /// import. drv is read at once, so callers must pass a row carrying OrgCode, ConnString and
        /// GUID.
        /// </summary>
        private void ImportBKPZZ(DataRowView drv)
        {
            NetAccesser accesser = new NetAccesser(this.facadeURL, this.linkType);
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = "";
            OrgCode = drv["OrgCode"].ToString();
            string ConnStr = drv["ConnString"].ToString();

            string strQuery = "";

            // PZLBJC_ID is aliased NM and later serves as both the GUID and the CODE of the
            // voucher type.
            strQuery = "SELECT PZLBJC_ID as NM,NAME FROM PZLB ORDER BY PZLBJC_ID";

            Hashtable ht = new Hashtable();
            ht["ConnStr"] = ConnStr;
            ht["QueryInfo"] = strQuery;

            DataTable DT = new DataTable();
            if (this.blLocal)
                DT = this.local.GetCWTableInfo(ht);
            else
                DT = accesser.DoPostBack(
                    "Voucher",
                    Romens.Common.PublicString.UserGuid
                    , "GetCWTableInfo", ht) as DataTable;
            // An error stops the import before any delete is queued.
            if (accesser.HasError)
            {
                this.ShowMessage(accesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            EscapeSqlText(DT);

            ArrayList strSqlList = new ArrayList();

            // The deletes precede the inserts. VOUCHERTYPE is cleared for all organizations, while
            // VOUCHERTYPE_ORG loses only this organization's rows.
            strSqlList.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + SqlText(drv["GUID"].ToString()) + "'");
            strSqlList.Add("DELETE FROM VOUCHERTYPE");
            strQuery = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            strQuery += " values (";
            string strInsertVouchertype = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            strInsertVouchertype += " values (";

            StringBuilder sb = new StringBuilder();

            // For each source row, VOUCHERTYPE gets (NM, NM, NAME) and VOUCHERTYPE_ORG gets the
            // same list after the organization GUID. For example, NM 3 with name X yields values
            // ('3','3','X').
            for (int i = 0; i < DT.Rows.Count; i++)
            {
                sb = new StringBuilder();
                sb.Append("'" + DT.Rows[i]["NM"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["NM"].ToString() + "'");
                sb.Append(",'" + DT.Rows[i]["name"].ToString() + "'");

                strSqlList.Add(strInsertVouchertype + sb.ToString() + ")");
                strSqlList.Add(strQuery + "'" + SqlText(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            string strResult = accesser.DoPostBack(
                 "RCP",
                 Romens.Common.PublicString.UserGuid
                , "ExecSQLList", strSqlList).ToString();
            // Empty result text from ExecSQLList means the batch succeeded.
            if (strResult.Length == 0)
                this.ShowMessage("导入成功!");
            else
                this.ShowMessage(strResult);
            this.Cursor = Cursors.Default;
        }
    }
}
