/*
 * Copies the chart of accounts from a source accounting database into the local `account` and
 * `account_ORG` tables, then records which auxiliary dimensions each account uses. The selected
 * organisation row supplies the source connection string, the organisation GUID and up to ten
 * dimension names (`FClass1` to `FClass10`). The method runs one query that maps source account
 * columns onto local column names, replaces the local rows through one SQL batch, and only if that
 * batch succeeds runs a second query and an update batch. Every text value put into generated SQL
 * goes through `SqlEscape`, so quotes inside names cannot end a literal early.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ERP.Facade.VoucherFacade;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;
using Romens.RCP;

#endregion

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        #region 从UFDA导入会计科目

        /// <summary>
        /// Expects the row to expose `OrgCode`, `ConnString`, `GUID` and `FClass1` to `FClass10`.
        /// The shared fields `facadeURL`, `linkType`, `blLocal` and `local` decide where the source
        /// queries run. Results are shown to the user through message boxes rather than returned.
        /// </summary>
        private void ImportUFAccount(DataRowView drv)
        {
            // The accessor is built before the null check because it is needed in every path: for
            // source queries when `blLocal` is false, and always for the `ExecSQLList` batches
            // below.
            NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);

            // A null row returns before the wait cursor is set, so there is no cursor to restore.
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;

            string code = "";
            code = drv["OrgCode"].ToString();

            // The connection string travels with each query request, so the SELECTs run against
            // the source database this row names, not against the local one.
            string strConn = drv["ConnString"].ToString();

            string vsql = "";
            string strjoin = "";

            // Adds ten constant zero flag columns to the source query, so every imported account
            // starts with no dimension flagged; the update phase below sets the matching flags to
            // 1.
            strjoin += ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
          
            // Maps the source `code` table onto local column names. `CCODE` serves as both GUID
            // and CODE. `ACCOUNTTYPEGUID` maps ZC/FZ/QY/CB/SY to 01/02/04/05/06 and any other
            // class to 03. `ISQUANTITY` is 1 only when `CMEASURE` is non-empty. `PARENTGUID` takes
            // a prefix of the code by grade, for example grade 3 code 1122001001 gives 1122001.
            // Grade 1 and grades above 4 get an empty parent. Rows are ordered by code.
            vsql = "SELECT CCODE GUID,CCODE CODE,CCODE_NAME NAME,CCODE_NAME FULLNAME,0 ISFORBIDDEN,IGRADE FLEVEL,BEND ISDETAIL,BPROPERTY DIRECTION,'' ACCOUNTNATUREGUID,(CASE WHEN CCLASS_ENGL='ZC' THEN '01' WHEN CCLASS_ENGL='FZ' THEN '02' WHEN CCLASS_ENGL='QY' THEN '04' WHEN CCLASS_ENGL='CB' THEN '05'  WHEN CCLASS_ENGL='SY' THEN '06' ELSE '03' END) ACCOUNTTYPEGUID,BITEM BITEM,cass_item CLASS1ITEM,(CASE WHEN ISNULL(CMEASURE,'')='' THEN 0 ELSE 1 END) ISQUANTITY,CMEASURE QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,BCASHITEM ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN IGRADE=1 THEN '' WHEN IGRADE=2 THEN SUBSTRING(CCODE,1,4) WHEN IGRADE=3 THEN SUBSTRING(CCODE,1,7) WHEN IGRADE=4 THEN SUBSTRING(CCODE,1,10) ELSE '' END)  PARENTGUID,(CASE WHEN BR=1 THEN 1 ELSE 0 END) ISCASHACCOUNT,(CASE WHEN BE=1 THEN 1 ELSE 0 END) ISBANKACCOUNT" + strjoin+ " "
              + "FROM " //--查询会计科目
              + " (SELECT i_id, cclass, cclass_engl, cclassany, cclassany_engl, ccode, ccode_name, ccode_engl, igrade, bproperty, cbook_type, cbook_type_engl, chelp, cexch_name,  cmeasure, bperson, bcus, bsup, bdept, bitem, cass_item, br, be, cgather, bend, bexchange, bcash, bbank, bused, bd_c, dbegin, dend, itrans, bclose, cother, iotherused, bcDefine1, bcDefine2, bcDefine3, bcDefine4, bcDefine5, bcDefine6, bcDefine7, bcDefine8, bcDefine9, bcDefine10, iViewItem, bGCJS, bCashItem, pubufts,bcDefine11, bcDefine12, bcDefine13, bcDefine14, bcDefine15, bcDefine16 FROM dbo.code) RM_CODE ORDER BY CCODE";

            // Only `QueryInfo` is replaced for the later queries, so all three SELECTs use this
            // same source connection string.
            Hashtable htParam = new Hashtable();
            htParam["ConnStr"] = strConn;
            htParam["QueryInfo"] = vsql;
            DataTable dt = new DataTable();
            // In local mode the query goes through the in-process `local` object; otherwise it is
            // posted to the Voucher facade's `GetCWTableInfo` with the current user's GUID.
            if (blLocal)
            {
                dt = local.GetCWTableInfo(htParam);
            }
            else
                dt = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;
            // On a fetch error the method stops before any DELETE is built or sent, so the local
            // account tables stay as they were.
            if (netAccesser.HasError)
            {
                ShowMessage(netAccesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            // The batch holds both deletes first and then two inserts per source row. For n rows
            // that is 2n+2 statements, sent in one `ExecSQLList` call.
            var sqlList = new System.Collections.ArrayList();
            // Removes only this organisation's rows from `account_ORG`, so other organisations'
            // copies there are kept.
            sqlList.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlEscape(Convert.ToString(drv["GUID"])) + "'");
            // This DELETE has no WHERE clause, so `account` is emptied for every organisation and
            // then holds only the rows inserted by this import.
            sqlList.Add("DELETE FROM account");

            // The column order here must match the order in which `vsqlValues` is built below.
            // `ORGGUID` is the extra first column that only this table receives.
            vsql = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            vsql += " values (";

            // Same column list as the `account_ORG` insert without `ORGGUID`, so one values string
            // can serve both statements.
            string vsql2 = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            vsql2 += " values (";

            System.Text.StringBuilder vsqlValues = new System.Text.StringBuilder();

            // Each source row builds one values string, which is then used in both INSERT
            // statements.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A fresh builder per row keeps the previous row's values from carrying over.
                vsqlValues = new System.Text.StringBuilder();
                vsqlValues.Append("'" + SqlEscape(dt.Rows[i]["guid"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["code"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["name"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["fullname"].ToString()) + "'");
                // Flag columns are normalised by text. "True", "TRUE" or "1" becomes 1 and
                // anything else, including DBNull's empty text, becomes 0. This covers sources
                // that return bit columns as either Boolean or integer.
                vsqlValues.Append("," + ((dt.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                // The level is written unquoted as the raw `IGRADE` value, so it is stored as a
                // number.
                vsqlValues.Append("," + dt.Rows[i]["flevel"].ToString());
                vsqlValues.Append("," + ((dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));
                // Direction is inverted relative to the other flags. A source `BPROPERTY` of true
                // or 1 is stored as 0, and false or 0 is stored as 1.
                vsqlValues.Append("," + ((dt.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["direction"].ToString().ToUpper() == "1") ? "0" : "1"));
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["accountnatureguid"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["accounttypeguid"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["CLASS1ITEM"].ToString()) + "'");
                vsqlValues.Append("," + ((dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["quantityunit"].ToString()) + "'");
                vsqlValues.Append("," + ((dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1") ? "1" : "0"));
                // `iscalcinterest`, `isprofitloss` and `lossdirection` are constant zeros in the
                // source query, so they are appended unquoted as written.
                vsqlValues.Append("," + dt.Rows[i]["iscalcinterest"].ToString());
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["debitaccountguid"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["creditaccountguid"].ToString()) + "'");
                vsqlValues.Append("," + dt.Rows[i]["isprofitloss"].ToString());
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["profitlossaccountguid"].ToString()) + "'");
                vsqlValues.Append("," + dt.Rows[i]["lossdirection"].ToString());
                // DBNull and empty text both become an empty string, and an empty string turns
                // into a SQL null below. The source query selects `NULL` for this column, so
                // imported rows normally take the null branch.
                string startDate = "";
                if (dt.Rows[i]["startdate"] == null || dt.Rows[i]["startdate"] == DBNull.Value)
                    startDate = "";
                else
                    startDate = dt.Rows[i]["startdate"].ToString();
                // A non-empty date would be written as a `to_date` call with a yyyy-MM-dd pattern
                // instead of a quoted literal.
                if (startDate.Length == 0)
                    vsqlValues.Append(",null");
                else
                    vsqlValues.Append(",to_date('" + SqlEscape(dt.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");
                vsqlValues.Append("," + ((dt.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["iscash"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["devreserveaccontguid"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["helpcode"].ToString()) + "'");
                vsqlValues.Append(",'" + SqlEscape(dt.Rows[i]["parentguid"].ToString()) + "'");
                // The cash and bank account columns come from CASE expressions that yield 0 or 1,
                // so they are appended unquoted.
                vsqlValues.Append("," + dt.Rows[i]["iscashaccount"].ToString());
                vsqlValues.Append("," + dt.Rows[i]["isbankaccount"].ToString());
                // These ten flags come from the constant zeros added through `strjoin`, so each
                // insert writes 0 here. The later update batch is what sets them to 1.
                vsqlValues.Append("," + ((dt.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass1"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass2"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass3"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass4"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass5"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass6"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass7"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass8"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass9"].ToString().ToUpper() == "1") ? "1" : "0"));
                vsqlValues.Append("," + ((dt.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass10"].ToString().ToUpper() == "1") ? "1" : "0"));
                // The ten class names come from the organisation row, not the source row, so every
                // account gets the same trimmed, upper-cased names at insert time.
                vsqlValues.Append(",'" + SqlEscape(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                vsqlValues.Append(",'" + SqlEscape(drv["FClass10"].ToString().Trim().ToUpper()) + "'");
                // The `account` insert uses the values string as it stands.
                sqlList.Add(vsql2 + vsqlValues.ToString() + ")");
                // The `account_ORG` insert puts the escaped organisation GUID in front of the same
                // values string, filling the extra first column.
                sqlList.Add(vsql + "'" + SqlEscape(drv["GUID"].ToString()) + "'," + vsqlValues.ToString() + ")");
            }
             
            // The batch always goes through the RCP `ExecSQLList` service, even in local mode. An
            // empty result string is taken as success, and any other text is shown as the error.
            string sqlRes =netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();

            // The dimension phase runs only after the replace batch succeeded, because its updates
            // target the rows just inserted.
            if (sqlRes.Length == 0)
            {

                //----导入核算项目到账套会计科目
                vsql = "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '供应商' AS ID, '供应商' AS NAME FROM CODE WHERE ISNULL(BSUP,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '客户' AS ID, '客户' AS NAME FROM CODE WHERE ISNULL(BCUS,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '部门' AS ID, '部门' AS NAME FROM CODE WHERE ISNULL(BDEPT,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '职员' AS ID, '职员' AS NAME FROM CODE WHERE ISNULL(BPERSON,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项1' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项1') AS NAME FROM CODE WHERE ISNULL(bcDefine1,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项2' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项2') AS NAME FROM CODE WHERE ISNULL(bcDefine2,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项3' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项3') AS NAME FROM CODE WHERE ISNULL(bcDefine3,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项4' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项4') AS NAME FROM CODE WHERE ISNULL(bcDefine4,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项5' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项5') AS NAME FROM CODE WHERE ISNULL(bcDefine5,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项6' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项6') AS NAME FROM CODE WHERE ISNULL(bcDefine6,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项7' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项7') AS NAME FROM CODE WHERE ISNULL(bcDefine7,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项8' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项8') AS NAME FROM CODE WHERE ISNULL(bcDefine8,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项9' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项9') AS NAME FROM CODE WHERE ISNULL(bcDefine9,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项10' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项10') AS NAME FROM CODE WHERE ISNULL(bcDefine10,0)=1 UNION ALL SELECT T1.CCODE AS FACCOUNTID, T1.CCODE_NAME FAcctName,T1.CASS_ITEM AS ID,T2.CITEM_NAME AS NAME FROM CODE T1 INNER JOIN FITEM T2 ON T2.CITEM_CLASS = T1.CASS_ITEM ";

                // The second query lists one row per account and dimension it uses: supplier,
                // customer, department and staff flags, custom items 1 to 10, and items from
                // `FITEM` matched through `CASS_ITEM`. A custom item's name is its `Userdef`
                // header name, or the item code when that name is empty. `FACCOUNTID` is `CCODE`,
                // which matches the GUID written at insert.
                htParam["QueryInfo"] = vsql;
                // The same local-or-remote choice is made as for the first query.
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(htParam);
                }
                else
                    dt = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;

                vsql = "select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称 from Userdef where cclass='单据头' order by cid ";
                htParam["QueryInfo"] = vsql;
                DataTable dtDef1 = new DataTable();
                if (blLocal)
                {
                    dtDef1 = local.GetCWTableInfo(htParam);
                }
                else
                    dtDef1 = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;
                // On an error no update batch is sent. The error shows through `MessageBox`
                // instead of `ShowMessage`, and the cursor is still reset at the end.
                if (netAccesser.HasError)
                    MessageBox.Show(netAccesser.Error.Message);
                else
                {
                    //----更新核算项目
                    sqlList.Clear();
                    // The statement list is cleared and reused. Each dimension row produces at
                    // most one pair of UPDATE statements.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        vsql = "";
                        vsql2 = "";
                        // The row's ID is compared exactly and case-sensitively with each trimmed
                        // `FClass` value. Every later match overwrites `vsql` and `vsql2`, so if
                        // an ID equals both `FClass2` and `FClass5`, only the slot-5 pair is kept.
                        // Example: with `FClass3` set to the customer label, a customer row for
                        // account 1122 flags `ISCLASS3` on 1122.
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                        {
                            // Sets the slot's flag, code and name on this organisation's copy. The
                            // name from the query replaces the upper-cased `FClass` text written
                            // at insert.
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname1='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            // The same change is made to the `account` row, matched by GUID alone
                            // because that table has no organisation column.
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname1='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname2='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname2='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname3='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname3='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname4='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname4='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname5='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname5='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname6='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname6='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname7='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname7='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname8='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname8='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname9='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname9='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        if (dt.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                        {
                            vsql = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname10='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "' and orgguid='" + SqlEscape(drv["Guid"].ToString()) + "'";
                            vsql2 = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + SqlEscape(dt.Rows[i]["ID"].ToString()) + "',classname10='" + SqlEscape(dt.Rows[i]["NAME"].ToString()) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"].ToString()) + "'";
                        }

                        // A row that matched no slot leaves `vsql` empty and adds nothing. A
                        // matched row always adds the `account_ORG` statement before the `account`
                        // statement.
                        if (vsql.Trim().Length > 0)
                        {
                            sqlList.Add(vsql);
                            sqlList.Add(vsql2);
                        }
                    }

                    // The second batch uses the same service and the same empty-string success
                    // rule as the first.
                    sqlRes = netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();

                    if (sqlRes.Length == 0)
                    {
                        // The success message appears only when both batches returned an empty
                        // result.
                        ShowMessage("导入成功!");
                    }
                    else
                    {
                        ShowMessage(sqlRes);
                    }
                }
            }
            else
                ShowMessage(sqlRes);


            // Every path that reaches the end restores the cursor. The early returns above either
            // never set it or reset it themselves.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside one SQL string literal, for example
        /// a'b becomes a''b. A null input gives an empty string. Values appended unquoted do not
        /// pass through here.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
    }
}
