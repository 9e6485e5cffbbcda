/*
 * Imports a chart of accounts from a KIS Jet database into the account and account_ORG tables for
 * the organisation in the chosen row, then flags which accounts carry each configured auxiliary
 * class. ImportKISAccount reads the GLACCT table, either through the local object or through the
 * "Voucher" service. It links each code to its parent by comparing codes of neighbouring lengths.
 * It then sends one SQL list of deletes and inserts to the "RCP" service, queries the auxiliary
 * assignments, and sends a second list of UPDATEs. SqlEscape quotes every string value placed in
 * that SQL. The two remaining helpers build ISCLASS select fragments for other source formats.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common;
using Romens.Common.Win;
using ERP.Facade.VoucherFacade;
namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        #region 从KIS导入会计科目
        /// <summary>
        /// Runs the whole import for one organisation row: query, parent linking, replace rows,
        /// then class updates. Each step reports its error through ShowMessage or MessageBox and
        /// stops before the next step. The drv row must supply OrgCode, PATH1, PATH2, GUID and
        /// FClass1 through FClass10.
        /// </summary>
        private void ImportKISAccount(DataRowView drv)
        {
            NetAccesser netAccesser = new NetAccesser(this.facadeURL, this.linkType);
            // A null row returns before the cursor changes, so there is no wait cursor to restore.
            if (drv == null) return;
            // Every later exit that is not an exception, whether the error return or the normal
            // end, sets the cursor back to Default.
            this.Cursor = Cursors.WaitCursor;
            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();//单位代码
            // The {0} placeholder takes the data file path and {1} takes the Jet system database
            // path; both are filled in just below.
            string strConn ="Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False;User ID=<user>;Password=<password>;Jet OLEDB:System database={1}";
            // PATH1 becomes the Data Source and PATH2 becomes the Jet OLEDB:System database entry.
            strConn = string.Format(strConn,
                                            drv["PATH1"].ToString(),
                                            drv["PATH2"].ToString());

            string queryCmd ="";
            string addStr = "";
            // Adds ISCLASS1 to ISCLASS10 as constant 0 columns. The insert loop reads isclass1 to
            // isclass10 from every row, so those columns must exist even though this query never
            // sets them to 1.
            addStr = ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
            queryCmd = "SELECT FACCTID AS NM,FACCTID AS CODE,FACCTNAME AS NAME,FACCTNAME AS FULLNAME,0 AS ISFORBIDDEN,FLEVEL,IIF(FDETAIL,1,0) AS ISDETAIL,IIF(FDC='D',0,1) AS DIRECTION,''  AS ACCOUNTNATUREGUID,IIF(FCUSTOMER,IIF(FDC='D',0,1),0) AS ISSUPPLIER,IIF(FCUSTOMER,IIF(FDC='D','客户','供应商'),'') AS CLASS1ITEM,'0' + FSUBGROUP AS ACCOUNTTYPEGUID,IIF(FCUSTOMER,IIF(FDC='D',0,1),0) AS ISCUSTOMER,IIF(FDEPARTMENT,1,0) AS ISDEPARTMENT,IIF(FEMPLOYEE,1,0) AS ISEMPLOYEE,0 AS ISMATERIEL,IIF(FQTYAUX,1,0) AS ISQUANTITY,FUNIT AS QUANTITYUNIT,0 AS ISMULTCURRENCY,0 AS ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION,NULL as STARTDATE,IIF(FISCASH,1,0) as ISCASH,'' as devreserveaccontguid,FHELPERCODE as HELPCODE,LEN(FACCTID) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + addStr + " FROM GLACCT ORDER BY FACCTID";
            queryCmd = "SELECT FACCTID AS NM,FACCTID AS CODE,FACCTNAME AS NAME,FACCTNAME AS FULLNAME,0 AS ISFORBIDDEN,FLEVEL,IIF(FDETAIL,1,0) AS ISDETAIL,IIF(FDC='D',0,1) AS DIRECTION,''  AS ACCOUNTNATUREGUID,0 AS ISSUPPLIER,'' AS CLASS1ITEM,'0' + FSUBGROUP AS ACCOUNTTYPEGUID,0 AS ISCUSTOMER,0 AS ISDEPARTMENT,0 AS ISEMPLOYEE,0 AS ISMATERIEL,IIF(FQTYAUX,1,0) AS ISQUANTITY,FUNIT AS QUANTITYUNIT,0 AS ISMULTCURRENCY,0 AS ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION,NULL as STARTDATE,IIF(FISCASH,1,0) as ISCASH,'' as devreserveaccontguid,FHELPERCODE as HELPCODE,LEN(FACCTID) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + addStr + " FROM GLACCT ORDER BY FACCTID";
            // This is the query that actually runs first. Both NM and CODE take FACCTID. FLEVEL
            // and ISDETAIL are fixed at 0. DIRECTION is 0 when FDC is 'D' and 1 otherwise.
            // ACCOUNTTYPEGUID is '0' joined to FSUBGROUP. KMLEN is the code length used for parent
            // linking. PARENTGUID starts empty and is filled in later.
            queryCmd = "SELECT FACCTID AS NM,FACCTID AS CODE,FACCTNAME AS NAME,FACCTNAME AS FULLNAME,0 AS ISFORBIDDEN,0 as FLEVEL,0 AS ISDETAIL,IIF(FDC='D',0,1) AS DIRECTION,''  AS ACCOUNTNATUREGUID,0 AS ISSUPPLIER,'' AS CLASS1ITEM,'0' + FSUBGROUP AS ACCOUNTTYPEGUID,0 AS ISCUSTOMER,0 AS ISDEPARTMENT,0 AS ISEMPLOYEE,0 AS ISMATERIEL,IIF(FQTYAUX,1,0) AS ISQUANTITY,FUNIT AS QUANTITYUNIT,0 AS ISMULTCURRENCY,0 AS ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION,NULL as STARTDATE,IIF(FISCASH,1,0) as ISCASH,'' as devreserveaccontguid,FHELPERCODE as HELPCODE,LEN(FACCTID) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + addStr + " FROM GLACCT ORDER BY FACCTID";
            // The same htParam, which still holds ConnStr, is reused later for the auxiliary-item
            // query.
            Hashtable htParam = new Hashtable();
            htParam["ConnStr"] = strConn;
            htParam["QueryInfo"] = queryCmd;
            DataTable dt = new DataTable();
            // When blLocal is set the query goes through local.GetCWTableInfo; otherwise it is
            // posted to the "Voucher" service method GetCWTableInfo as the current user.
            if (blLocal)
            {
                dt = local.GetCWTableInfo(htParam);
            }
            else
                dt = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;

            // If no table came back, or it lacks KMLEN, the query runs again in a form that does
            // not read FSUBGROUP. The parent linking below sorts and filters on KMLEN and cannot
            // work without it.
            if (dt == null || !dt.Columns.Contains("KMLEN"))
            {
                // This query is the same as the first except that ACCOUNTTYPEGUID is the constant
                // '00'.
                queryCmd = "SELECT FACCTID AS NM,FACCTID AS CODE,FACCTNAME AS NAME,FACCTNAME AS FULLNAME,0 AS ISFORBIDDEN,0 as FLEVEL,0 AS ISDETAIL,IIF(FDC='D',0,1) AS DIRECTION,''  AS ACCOUNTNATUREGUID,0 AS ISSUPPLIER,'' AS CLASS1ITEM,'00' AS ACCOUNTTYPEGUID,0 AS ISCUSTOMER,0 AS ISDEPARTMENT,0 AS ISEMPLOYEE,0 AS ISMATERIEL,IIF(FQTYAUX,1,0) AS ISQUANTITY,FUNIT AS QUANTITYUNIT,0 AS ISMULTCURRENCY,0 AS ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION,NULL as STARTDATE,IIF(FISCASH,1,0) as ISCASH,'' as devreserveaccontguid,FHELPERCODE as HELPCODE,LEN(FACCTID) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + addStr + " FROM GLACCT ORDER BY FACCTID";
                htParam = new Hashtable();
                htParam["ConnStr"] = strConn;
                htParam["QueryInfo"] = queryCmd;
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(htParam);
                }
                else
                    dt = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;
            }
            // Only the network accessor's error state is checked here, and the method stops before
            // any database change is sent.
            if (netAccesser.HasError)
            {
                ShowMessage(netAccesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }

            // Two views over one table: dvCode walks the candidate parents, and dvCodeDetail finds
            // their children. Edits made through either view change the shared rows of dt.
            DataView dvCode = new DataView(dt);
            DataView dvCodeDetail = new DataView(dt);
            ArrayList rows = new ArrayList();
            int kmLen = 0;
            // Sorting by length in descending order lets the loop below collect each distinct code
            // length once, from longest to shortest.
            dvCode.Sort = "KMLEN desc";
            // A length is recorded only when it differs from the previous row's length. Because
            // the rows are sorted, this gives the distinct lengths. Example: codes 1001, 100101
            // and 10010101 give rows = [8, 6, 4].
            for (int i = 0; i < dvCode.Count; i++)
            {
                if (kmLen != Convert.ToInt16(dvCode[i]["CODE"].ToString().Length))
                {
                    kmLen = Convert.ToInt16(dvCode[i]["CODE"].ToString().Length);
                    rows.Add(kmLen);
                }
            }

            // curKmLen holds the next longer length, whose codes are the children of the current
            // length. Each code is linked only to the nearest shorter length, so a code whose
            // prefix sits two lengths up gets no parent.
            int curKmLen = 0;
            for (int j = 0; j < rows.Count; j++)
            {
                // The longest length has no longer children, so the first pass only records it.
                if (j == 0)
                {
                    curKmLen = Convert.ToInt16(rows[j]);
                    continue;
                }
                // Selects every code of the current, shorter length as a candidate parent.
                dvCode.RowFilter = "KMLEN=" + rows[j].ToString();
                dvCode.Sort = "CODE";
                for (int m = 0; m < dvCode.Count; m++)
                {
                    // Children are codes of the next longer length that start with the parent
                    // code. Example with rows [8, 6, 4]: at length 6, parent 100101 matches
                    // 10010101. At length 4, parent 1001 matches 100101.
                    dvCodeDetail.RowFilter = "CODE LIKE '" + dvCode[m]["CODE"].ToString() + "%' AND KMLEN=" + curKmLen.ToString();
                    for (int k = 0; k < dvCodeDetail.Count; k++)
                    {
                        // The parent is stored as its CODE, which is also the value written to
                        // guid below, so the parentguid column points at another imported row's
                        // guid.
                        dvCodeDetail[k]["ParentGuid"] = dvCode[m]["CODE"];
                        // EndEdit commits the change so it is visible when dt.Rows is read to
                        // build the inserts.
                        dvCodeDetail[k].EndEdit();
                    }
                }
                // The current length becomes the child length for the next, shorter pass.
                curKmLen = Convert.ToInt16(rows[j]);
            }

            // The list runs in order: both deletes come first, then one account insert and one
            // account_ORG insert for each source row.
            ArrayList sqlist = new ArrayList();
            // Removes only this organisation's rows from account_ORG, keyed by the row's GUID.
            sqlist.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlEscape(drv["GUID"]) + "'");
            // The account table is emptied with no filter, so after the import it holds only the
            // accounts from this import.
            sqlist.Add("DELETE FROM account");
            // The account_ORG insert has ORGGUID as its first column. Its values line starts with
            // the organisation GUID, followed by the same values used for account.
            queryCmd = "Insert Into account_ORG (ORGGUID,guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            queryCmd += " values (";
            string accountSql = "Insert Into account (guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            accountSql += " values (";
            // One values string is built per row and shared by both inserts, so the two tables get
            // the same values in the same column order.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb = new StringBuilder();
                // The guid value comes from nm, which is FACCTID, so the guid equals the account
                // code.
                sb.Append("'" + SqlEscape(dt.Rows[i]["nm"]) + "'");//GUID
                sb.Append(",'" + SqlEscape(dt.Rows[i]["CLASS1ITEM"]) + "'");//CLASS1ITEM
                sb.Append(",'" + SqlEscape(dt.Rows[i]["code"]) + "'");//CODE
                sb.Append(",'" + SqlEscape(dt.Rows[i]["name"]) + "'");//NAME
                sb.Append(",'" + SqlEscape(dt.Rows[i]["fullname"]) + "'");//FULLNAME
                // Flag columns are written as 1 only when the text is "TRUE" or "1", ignoring
                // case; anything else becomes 0. Example: "True" gives 1, "0" gives 0, and "-1"
                // gives 0.
                sb.Append("," + (dt.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isforbidden"].ToString().ToUpper() == "1" ? "1" : "0"));//ISFORBIDDEN
                // Numeric columns such as flevel are written as their text, without quotes.
                sb.Append("," + dt.Rows[i]["flevel"].ToString());//FLEVEL
                sb.Append("," + (dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1" ? "1" : "0"));//ISDETAIL
                sb.Append("," + (dt.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["direction"].ToString().ToUpper() == "1" ? "1" : "0"));//DIRECTION
                sb.Append(",'" + SqlEscape(dt.Rows[i]["accountnatureguid"]) + "'");//ACCOUNTNATUREGUID
                sb.Append("," + (dt.Rows[i]["ISSUPPLIER"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISSUPPLIER"].ToString().ToUpper() == "1" ? "1" : "0"));//ISSUPPLIER
                sb.Append(",'" + SqlEscape(dt.Rows[i]["accounttypeguid"]) + "'");//ACCOUNTTYPEGUID
                sb.Append("," + (dt.Rows[i]["ISCUSTOMER"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISCUSTOMER"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCUSTOMER
                sb.Append("," + (dt.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() == "1" ? "1" : "0"));//ISDEPARTMENT
                sb.Append("," + (dt.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() == "1" ? "1" : "0"));//ISEMPLOYEE
                sb.Append("," + (dt.Rows[i]["ISMATERIEL"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISMATERIEL"].ToString().ToUpper() == "1" ? "1" : "0"));//ISMATERIEL
                sb.Append("," + (dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1" ? "1" : "0"));//ISQUANTITY
                sb.Append(",'" + SqlEscape(dt.Rows[i]["quantityunit"]) + "'");//QUANTITYUNIT
                sb.Append("," + (dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1" ? "1" : "0"));//ISMULTCURRENCY
                sb.Append("," + (dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1" ? "1" : "0"));//ISALLCURRENCY
                sb.Append("," + (dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCALCEXCHANGE
                sb.Append("," + dt.Rows[i]["iscalcinterest"].ToString());//ISCALCINTEREST
                sb.Append(",'" + SqlEscape(dt.Rows[i]["debitaccountguid"]) + "'");//DEBITACCOUNTGUID
                sb.Append(",'" + SqlEscape(dt.Rows[i]["creditaccountguid"]) + "'");//CREDITACCOUNTGUID
                sb.Append("," + dt.Rows[i]["isprofitloss"].ToString());//ISPROFITLOSS
                sb.Append(",'" + SqlEscape(dt.Rows[i]["profitlossaccountguid"]) + "'");//PROFITLOSSACCOUNTGUID
                sb.Append("," + dt.Rows[i]["lossdirection"].ToString());//LOSSDIRECTION
                string requireDate = "";
                // The source query always returns NULL for STARTDATE, so these rows take the null
                // branch. A DBNull value counts the same as a missing one.
                if (dt.Rows[i]["startdate"] == null || dt.Rows[i]["startdate"] == DBNull.Value)
                    requireDate = "";
                else
                    requireDate = dt.Rows[i]["startdate"].ToString();
                // An empty date is written as the SQL keyword null instead of an empty string.
                if (requireDate.Length == 0)
                    sb.Append(",null");//STARTDATE
                else
                    sb.Append(",to_date('" + SqlEscape(dt.Rows[i]["startdate"]) + "','yyyy-MM-dd')");//STARTDATE

                sb.Append("," + (dt.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["iscash"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCASH
                sb.Append(",'" + SqlEscape(dt.Rows[i]["devreserveaccontguid"]) + "'");//DEVRESERVEACCOUNTGUID
                sb.Append(",'" + SqlEscape(dt.Rows[i]["helpcode"]) + "'");//HELPCODE
                sb.Append(",'" + SqlEscape(dt.Rows[i]["parentguid"]) + "'");//PARENTGUID
                sb.Append("," + dt.Rows[i]["iscashaccount"].ToString());//ISCASHACCOUNT
                sb.Append("," + dt.Rows[i]["isbankaccount"].ToString());//ISBANKACCOUNT
                sb.Append("," + (dt.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass1"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS1
                sb.Append("," + (dt.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass2"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS2
                sb.Append("," + (dt.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass3"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS3
                sb.Append("," + (dt.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass4"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS4
                sb.Append("," + (dt.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass5"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS5
                sb.Append("," + (dt.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass6"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS6
                sb.Append("," + (dt.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass7"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS7
                sb.Append("," + (dt.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass8"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS8
                sb.Append("," + (dt.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass9"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS9
                sb.Append("," + (dt.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["isclass10"].ToString().ToUpper() == "1" ? "1" : "0"));//ISCLASS10
                // The class names come from the organisation row, trimmed and upper-cased, and are
                // identical for every account. Only the ISCLASS flags and codes are set per
                // account, in the later UPDATE pass.
                sb.Append(",'" + SqlEscape(drv["FClass1"].ToString().Trim().ToUpper()) + "'");//CLASSNAME1
                sb.Append(",'" + SqlEscape(drv["FClass2"].ToString().Trim().ToUpper()) + "'");//CLASSNAME2
                sb.Append(",'" + SqlEscape(drv["FClass3"].ToString().Trim().ToUpper()) + "'");//CLASSNAME3
                sb.Append(",'" + SqlEscape(drv["FClass4"].ToString().Trim().ToUpper()) + "'");//CLASSNAME4
                sb.Append(",'" + SqlEscape(drv["FClass5"].ToString().Trim().ToUpper()) + "'");//CLASSNAME5
                sb.Append(",'" + SqlEscape(drv["FClass6"].ToString().Trim().ToUpper()) + "'");//CLASSNAME6
                sb.Append(",'" + SqlEscape(drv["FClass7"].ToString().Trim().ToUpper()) + "'");//CLASSNAME7
                sb.Append(",'" + SqlEscape(drv["FClass8"].ToString().Trim().ToUpper()) + "'");//CLASSNAME8
                sb.Append(",'" + SqlEscape(drv["FClass9"].ToString().Trim().ToUpper()) + "'");//CLASSNAME9
                sb.Append(",'" + SqlEscape(drv["FClass10"].ToString().Trim().ToUpper()) + "'");//CLASSNAME10
                // The account insert adds only the shared values plus the closing parenthesis.
                sqlist.Add(accountSql + sb.ToString() + ")");
                // The account_ORG insert puts the escaped organisation GUID in front of the shared
                // values, matching the ORGGUID column listed first.
                sqlist.Add(queryCmd + "'" + SqlEscape(drv["GUID"]) + "'," + sb.ToString() + ")");

            }
            // This list always goes through the network accessor, even in local mode. When the
            // call returns null, the accessor's error message is used instead, and an empty string
            // means the list ran.
            string Msg = netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlist)?.ToString() ?? netAccesser.Error.Message;
            // The auxiliary-class pass runs only after the deletes and inserts succeed. Otherwise
            // the message is shown and the method ends.
            if (Msg.Length == 0)
            {
                queryCmd = "Select T.FACCOUNTID,T.FNUMBER,T.FNAME,A.FDetailID,B.FNUMBER ID,B.FName AS NAME From t_ItemDetailV A INNER JOIN t_ItemClass B ON A.FItemClassID=B.FItemClassID  INNER JOIN T_ACCOUNT T ON A.FDETAILID=T.FDETAILID WHERE A.FDETAILID<>0 ORDER BY A.FITEMCLASSID";
                // This query returns one row for each pair of account and auxiliary item. Customer
                // accounts get ID 1, department accounts get ID 2 and employee accounts get ID 3,
                // each with a fixed name. Accounts linked to a GLCls entry get that entry's FClsID
                // and FClsName.
                queryCmd = "SELECT FAcctID AS FACCOUNTID, FAcctName, 1 AS ID, '往来单位' AS NAME FROM GLAcct WHERE FCUSTOMER UNION ALL SELECT FAcctID AS FACCOUNTID, FAcctName, 2 AS ID, '部门' AS NAME FROM GLAcct WHERE FDepartment UNION ALL SELECT FAcctID AS FACCOUNTID, FAcctName, 3 AS ID, '职员' AS NAME FROM GLAcct WHERE FEmployee UNION ALL SELECT T1.FAcctID AS FACCOUNTID, T1.FAcctName,T1.FClsID AS ID,T2.FClsName AS NAME FROM GLAcct AS T1 INNER JOIN GLCls AS T2 ON T2.FClsID = T1.FClsID ";
                // ConnStr is still in htParam from the earlier query, so only the query text is
                // replaced.
                htParam["QueryInfo"] = queryCmd;
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(htParam);
                }
                else
                    dt = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;
                if (netAccesser.HasError)
                    MessageBox.Show(netAccesser.Error.Message);
                else
                {
                    // The insert statements have already run, so the same list is reused for the
                    // UPDATE statements.
                    sqlist.Clear();
                    // Each source row adds exactly one account_ORG statement and one account
                    // statement to the list.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        queryCmd = "";
                        accountSql = "";
                        // A row's ID is compared with each configured FClass value, trimmed. When
                        // it matches more than one slot, the statements from the last matching
                        // slot replace the earlier ones.
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                        {
                            // WHERE GUID uses FACCOUNTID because guid was inserted as FACCTID. The
                            // orgguid condition limits the change to this organisation's rows.
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname1='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname1='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname2='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname2='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname3='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname3='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname4='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname4='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname5='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname5='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname6='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname6='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname7='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname7='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname8='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname8='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname9='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname9='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                        {
                            queryCmd = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname10='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlEscape(drv["Guid"]) + "'";
                            accountSql = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + SqlEscape(dt.Rows[i]["ID"]) + "',classname10='" + SqlEscape(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlEscape(dt.Rows[i]["FACCOUNTID"]) + "'";
                        }
                        // The account_ORG statement goes in before the account statement for the
                        // same row.
                        sqlist.Add(queryCmd);
                        sqlist.Add(accountSql);
                    }

                    // The result is read the same way as the first list: an empty message means
                    // success, and anything else is shown to the user.
                    Msg = netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlist)?.ToString() ?? netAccesser.Error.Message;
                    if (Msg.Length == 0)
                    {
                        ShowMessage("导入成功!");
                    }
                    else
                    {
                        ShowMessage(Msg);
                    }
                }
            }
            else ShowMessage(Msg);
            // Restores the normal cursor after all three outcomes: success, a failed insert list
            // or a failed update list.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Turns any value into text for a single-quoted SQL literal by doubling each single quote,
        /// for example a'b becomes a''b. Convert.ToString gives an empty string for null and for
        /// DBNull, so missing values are written as ''.
        /// </summary>
        private static string SqlEscape(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
        #endregion
        #region 从UFDA导入会计科目
        /// <summary>
        /// Builds one select-list fragment that fills the ISCLASS column for the given slot.
        /// Example: "部门" with index 3 gives ",BDEPT AS ISCLASS3".
        /// </summary>
        private string GetUFClassFieldString(string className, int index)
        {
            string ClassField = "";

            // Only the four listed names map to a source column. Any other name gives a constant 0
            // for that slot.
            switch (className)
            {
                case "供应商":
                    ClassField = ",BSUP AS ISCLASS" + index.ToString();
                    break;
                case "客户":
                    ClassField = ",BCUS AS ISCLASS" + index.ToString();
                    break;
                case "部门":
                    ClassField = ",BDEPT AS ISCLASS" + index.ToString();
                    break;
                case "职员":
                    ClassField = ",BPERSON AS ISCLASS" + index.ToString();
                    break;
                default:
                    ClassField = ",0 AS ISCLASS" + index.ToString();
                    break;
            }


            return ClassField;
        }
        #endregion
        #region 导入财智会计科目
        /// <summary>
        /// Builds the ISCLASS fragment for the slot in the same way, but uses IIF expressions over
        /// WLFZZ and YEFX.
        /// </summary>
        private string GetBKClassFieldString(string className, int index)
        {
            string ClassField = "";

            switch (className)
            {
                case "供应商":
                    // The supplier flag is 1 only when WLFZZ is true and YEFX is not '借'. The
                    // customer case below is 1 only when WLFZZ is true and YEFX is not '贷'.
                    // Departments, employees and any other name always give 0.
                    ClassField = ",IIF(WLFZZ,IIF(YEFX='借',0,1),0) AS ISCLASS" + index.ToString();
                    break;
                case "客户":
                    ClassField = ",IIF(WLFZZ,IIF(YEFX='贷',0,1),0) AS ISCLASS" + index.ToString();
                    break;
                case "部门":
                    ClassField = ",0 AS ISCLASS" + index.ToString();
                    break;
                case "职员":
                    ClassField = ",0 AS ISCLASS" + index.ToString();
                    break;
                default:
                    ClassField = ",0 AS ISCLASS" + index.ToString();
                    break;
            }


            return ClassField;
        }
        #endregion
    }
}
