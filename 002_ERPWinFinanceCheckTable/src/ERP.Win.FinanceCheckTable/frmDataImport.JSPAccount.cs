/*
 * Copies the chart of accounts from an Oracle ACCOUNT table into the local account and account_ORG
 * tables for one organisation. ImportJSPAccount reads the source rows with a SELECT that maps the
 * source columns onto the local names. It then links each account to a parent by code prefix and
 * turns every row into INSERT statements. The deletes and inserts go into one list, which is sent
 * as a single ExecSQLList call. The organisation's settings come from the selected DataRowView:
 * connection string, GUID and the ten FClass names.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common;
using System.Collections;
using Romens.Common.Win;
using ERP.Win.K3Cloud;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {

        #region 私有方法
        /// <summary>
        /// Does nothing when drv is null. The deletes are queued ahead of every insert, so the
        /// local tables end up holding only what this read returned.
        /// </summary>
        private void ImportJSPAccount(DataRowView drv)
        {
            // This accesser is also used for the final ExecSQLList call, so that write always goes
            // remote even when the read below runs locally.
            NetAccesser access_Net = new NetAccesser(facadeURL, linkType);
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;
            string strOGUID = "";
            strOGUID = drv["OrgCode"].ToString();
            string strconn = drv["ConnString"].ToString();
            string strSql = "";
            string strCols = "";
            // Each of the ten FClass slots adds a column fragment to the SELECT through
            // GetJSPClassFieldString. The isclass1 to isclass10 columns read later are not in the
            // fixed list below, so they must come from these fragments, or the row indexer throws.
            strCols += GetJSPClassFieldString(drv["FClass1"].ToString().Trim(), 1);
            strCols += GetJSPClassFieldString(drv["FClass2"].ToString().Trim(), 2);
            strCols += GetJSPClassFieldString(drv["FClass3"].ToString().Trim(), 3);
            strCols += GetJSPClassFieldString(drv["FClass4"].ToString().Trim(), 4);
            strCols += GetJSPClassFieldString(drv["FClass5"].ToString().Trim(), 5);
            strCols += GetJSPClassFieldString(drv["FClass6"].ToString().Trim(), 6);
            strCols += GetJSPClassFieldString(drv["FClass7"].ToString().Trim(), 7);
            strCols += GetJSPClassFieldString(drv["FClass8"].ToString().Trim(), 8);
            strCols += GetJSPClassFieldString(drv["FClass9"].ToString().Trim(), 9);
            strCols += GetJSPClassFieldString(drv["FClass10"].ToString().Trim(), 10);
            // A customer-flagged account with INTDIRECTION=1 gets ISCUSTOMER=1, ISSUPPLIER=0 and
            // CLASS1ITEM '客户'. Any other direction on a customer-flagged account makes it a
            // supplier ('供应商'). Accounts without the flag get 0, 0 and ''. KMLEN is the code
            // length that the parent pass uses. PARENTGUID starts empty and is filled in below.
            // STARTDATE is always NULL.
            strSql = "SELECT LNGACCOUNTID GUID,STRACCOUNTCODE CODE,STRACCOUNTNAME NAME,STRFULLNAME fullNAME,BLNISINACTIVE AS ISFORBIDDEN,INTLEVEL AS FLEVEL,BLNISDETAIL AS ISDETAIL,INTDIRECTION as DIRECTION,LNGACCOUNTNATUREID as ACCOUNTNATUREGUID,CASE WHEN BLNISCUSTOMER=1 THEN (CASE WHEN INTDIRECTION=1 THEN 0 ELSE 1 END) ELSE 0 END as ISSUPPLIER,CASE WHEN BLNISCUSTOMER=1 THEN (CASE WHEN INTDIRECTION=1 THEN '客户' ELSE '供应商' END) ELSE '' END AS CLASS1ITEM,   LNGACCOUNTTYPEID AS ACCOUNTTYPEGUID,CASE WHEN BLNISCUSTOMER=1 THEN (CASE WHEN INTDIRECTION=-1 THEN 0 ELSE 1 END) ELSE 0 END as ISCUSTOMER,0 as ISDEPARTMENT,0 as ISEMPLOYEE,0 as ISMATERIEL,0 as ISQUANTITY,0 as QUANTITYUNIT,0 as ISMULTCURRENCY,0 as ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION, NULL as STARTDATE,0 as ISCASH,'' as devreserveaccontguid,'' as HELPCODE,LENGTH(STRACCOUNTCODE) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + strCols + "  FROM ACCOUNT ORDER BY STRACCOUNTCODE";
            Hashtable htbParm = new Hashtable();
            htbParm["ConnStr"] = strconn;
            htbParm["QueryInfo"] = strSql;
            htbParm["DataBaseType"] = "ORACLE";
            DataTable dtJSP = new DataTable();
            // blLocal picks an in-process call or a remote "Voucher" call. Both take the same
            // ConnStr, QueryInfo and DataBaseType parameters.
            if (blLocal)
            {
                dtJSP = local.GetCWTableInfo(htbParm);
            }
            else
                dtJSP = access_Net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", htbParm) as DataTable;
            // Both views sit over the same dtJSP. dv walks the candidate parents and dvUpdate
            // picks out their children, so edits made through dvUpdate land straight in the rows
            // inserted later.
            DataView dv = new DataView(dtJSP);
            DataView dvUpdate = new DataView(dtJSP);
            ArrayList alLen = new ArrayList();//存储科目编码长度
            int intLen = 0;
            // Sorting longest first groups rows of equal length. A length is added only when it
            // differs from the previous one, so alLen holds each distinct code length once, in
            // descending order. intLen starts at 0, so the first row's length is always recorded.
            dv.Sort = "KMLEN DESC";
            for (int i = 0; i < dv.Count; i++)
            {
                if (intLen != dv[i]["CODE"].ToString().Length)
                {
                    intLen = dv[i]["CODE"].ToString().Length;
                    alLen.Add(intLen);
                }
            }

            int intMinLen = 0;
            // Each level is the parent of the level just longer than it. For lengths [8,6,4]: at
            // i=0 the 8 is remembered. At i=1 each 6-character code such as 100101 becomes the
            // parent of 8-character codes such as 10010101. At i=2 the 4-character codes become
            // parents of the 6-character ones. Codes of the shortest length, and codes with no
            // matching prefix one level up, keep an empty parent.
            for (int i = 0; i < alLen.Count; i++)
            {
                if (i == 0)
                {
                    intMinLen = Convert.ToInt16(alLen[i]);
                }
                else
                {
                    // Narrows dv to the current, shorter level and orders it by code. This
                    // replaces the KMLEN DESC sort used to collect the lengths.
                    dv.RowFilter = "KMLEN=" + alLen[i].ToString();
                    dv.Sort = "CODE";

                    for (int j = 0; j < dv.Count; j++)
                    {
                        // Children are rows whose code starts with this parent's code and whose
                        // length equals the previous, longer level. Only the adjacent level is
                        // linked, never deeper descendants.
                        dvUpdate.RowFilter = "CODE LIKE '" + dv[j]["CODE"].ToString() + "%' AND KMLEN=" + intMinLen.ToString();
                        for (int h = 0; h < dvUpdate.Count; h++)
                        {
                            dvUpdate[h]["ParentGuid"] = dv[j]["GUID"];
                            // EndEdit commits the change to the underlying row in dtJSP, so the
                            // INSERT loop reads the new parentguid.
                            dvUpdate[h].EndEdit();
                        }
                    }
                    // The current length becomes the child length for the next, shorter level.
                    intMinLen = Convert.ToInt16(alLen[i]);
                }
            }

            ArrayList lstEx = new ArrayList();
            // Removes only this organisation's rows from account_ORG, but clears account entirely,
            // because account has no organisation column.
            lstEx.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlEscape(drv["GUID"]?.ToString()) + "'");
            lstEx.Add("DELETE FROM account");
            // The values string built per row must follow this column order exactly. The same
            // string is reused for account, whose list is identical apart from the leading
            // ORGGUID.
            strSql = "Insert Into account_ORG (ORGGUID,guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            strSql += " values (";
            string stSqlEx = "Insert Into account (guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            stSqlEx += " values (";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtJSP.Rows.Count; i++)
            {
                // A fresh builder per row. It holds only the shared values, so each row yields one
                // statement for each table.
                sb = new StringBuilder();
                sb.Append("'" + SqlEscape(dtJSP.Rows[i]["GUID"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["CLASS1ITEM"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["code"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["name"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["fullname"].ToString()) + "'");
                // Flag columns are normalised: "TRUE" or "1" in any case becomes 1, and anything
                // else, including empty or DBNull, becomes 0.
                sb.Append("," + ((dtJSP.Rows[i]["isforbidden"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isforbidden"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                // flevel and the other numeric columns appended without quotes or conversion go
                // into the SQL exactly as their text reads.
                sb.Append("," + dtJSP.Rows[i]["flevel"].ToString());
                sb.Append("," + ((dtJSP.Rows[i]["ISDETAIL"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISDETAIL"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                // Direction is stored inverted: "1" or "TRUE" becomes 0, and any other value, such
                // as -1, becomes 1.
                sb.Append("," + ((dtJSP.Rows[i]["direction"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["direction"].ToString().ToUpper() != "1") ? ("1") : ("0")));
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["accountnatureguid"].ToString()) + "'");
                sb.Append("," + ((dtJSP.Rows[i]["ISSUPPLIER"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISSUPPLIER"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["accounttypeguid"].ToString()) + "'");
                sb.Append("," + ((dtJSP.Rows[i]["ISCUSTOMER"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISCUSTOMER"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISMATERIEL"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISMATERIEL"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISQUANTITY"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISQUANTITY"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["quantityunit"].ToString()) + "'");
                sb.Append("," + ((dtJSP.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + ((dtJSP.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append("," + dtJSP.Rows[i]["iscalcinterest"].ToString());
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["debitaccountguid"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["creditaccountguid"].ToString()) + "'");
                sb.Append("," + dtJSP.Rows[i]["isprofitloss"].ToString());
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["profitlossaccountguid"].ToString()) + "'");
                sb.Append("," + dtJSP.Rows[i]["lossdirection"].ToString());
                string startDate = "";
                // The SELECT supplies NULL here, which arrives as DBNull, so a SQL null is
                // written. The to_date branch runs only if the source gives a value in yyyy-MM-dd
                // form.
                if (dtJSP.Rows[i]["startdate"] == null || dtJSP.Rows[i]["startdate"] == System.DBNull.Value)
                    startDate = "";
                else
                    startDate = dtJSP.Rows[i]["startdate"].ToString();
                if (startDate.Length == 0)
                    sb.Append(",null");
                else
                    sb.Append(",to_date('" + SqlEscape(dtJSP.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");

                sb.Append("," + ((dtJSP.Rows[i]["iscash"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["iscash"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["devreserveaccontguid"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["helpcode"].ToString()) + "'");
                sb.Append(",'" + SqlEscape(dtJSP.Rows[i]["parentguid"].ToString()) + "'");
                sb.Append("," + dtJSP.Rows[i]["iscashaccount"].ToString());
                sb.Append("," + dtJSP.Rows[i]["isbankaccount"].ToString());

                //插入相应核算项
                int intMark = -1;
                // When CLASS1ITEM is non-empty, it is compared case-insensitively with each
                // trimmed FClass name. The checks run from 1 to 10 without stopping, so if two
                // slots share the name, the higher slot number wins.
                if (dtJSP.Rows[i]["CLASS1ITEM"].ToString().Trim().Length > 0)
                {
                    if (drv["FClass1"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 1;
                    }
                    if (drv["FClass2"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 2;
                    }
                    if (drv["FClass3"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 3;
                    }
                    if (drv["FClass4"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 4;
                    }
                    if (drv["FClass5"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 5;
                    }
                    if (drv["FClass6"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 6;
                    }
                    if (drv["FClass7"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 7;
                    }
                    if (drv["FClass8"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 8;
                    }
                    if (drv["FClass9"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 9;
                    }
                    if (drv["FClass10"].ToString().Trim().ToUpper() == dtJSP.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        intMark = 10;
                    }
                }
                // The matched slot is forced to 1. Every other slot keeps the normalised isclassN
                // value read from the row.
                if (intMark == 1)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass1"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass1"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 2)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass2"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass2"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 3)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass3"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass3"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 4)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass4"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass4"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 5)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass5"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass5"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 6)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass6"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass6"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 7)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass7"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass7"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 8)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass8"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass8"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 9)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass9"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass9"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                if (intMark == 10)
                    sb.Append(",1");
                else
                    sb.Append("," + ((dtJSP.Rows[i]["isclass10"].ToString().ToUpper() != "TRUE" && dtJSP.Rows[i]["isclass10"].ToString().ToUpper() != "1") ? ("0") : ("1")));
                // The class names are the organisation's trimmed, upper-cased FClass settings, the
                // same for every account row.
                sb.Append(",'" + SqlEscape(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                sb.Append(",'" + SqlEscape(drv["FClass10"].ToString().Trim().ToUpper()) + "'");
                // Each source row adds two statements: an account insert, then an account_ORG
                // insert that puts the organisation GUID ahead of the same values.
                lstEx.Add(stSqlEx + sb.ToString() + ")");
                lstEx.Add(strSql + "'" + SqlEscape(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");

            }
            // The whole list goes to the server in one call, after both deletes and all inserts
            // have been queued.
            string strmsg = access_Net.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", lstEx).ToString();

            // An empty reply counts as success. Any other text is shown to the user as it stands.
            if (strmsg.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(strmsg);
            this.Cursor = Cursors.Default;
        }
        #endregion

      
    }
}
