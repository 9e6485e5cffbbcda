/*
 * Imports lookup data from external accounting databases into local tables. Five methods copy
 * voucher-type lists into VOUCHERTYPE and VOUCHERTYPE_ORG, and ImportK3Account copies a chart of
 * accounts into ACCOUNT and ACCOUNT_ORG and then flags item-class assignments. Each method takes
 * the selected interface-setting row and either reads a connection string from it or builds one
 * from two file paths. It runs a source query through the in-process local reader when blLocal is
 * set, or through the remote "Voucher" facade's GetCWTableInfo otherwise. The rows become literal
 * SQL statements, led by deletes that clear the targets, and are sent in one "ExecSQLList" call to
 * the "RCP" facade, where an empty result string means success.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Romens.RCP.NET;
using Romens.Common.Win;
using ERP.Facade.VoucherFacade;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each apostrophe, and
        /// turns null into an empty string. It does not add the surrounding quotes, so callers wrap
        /// the result themselves; for example A'B becomes A''B, and the caller writes it as 'A''B'.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Copies voucher types from the source database named by the row's ConnString into the two
        /// local voucher-type tables, replacing what was there.
        /// </summary>
        private void ImportJSPPZZ(DataRowView drv)
        {
            // The same accesser carries the remote source query, the error check and the final
            // ExecSQLList batch.
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            string connstr = drv["ConnString"].ToString();
            string sql = "";
            //财务系统单据类型
            sql = "SELECT PZLBJC_ID as NM,NAME FROM PZLB ORDER BY PZLBJC_ID";
            //单据类型
            sql = "SELECT LNGVOUCHERTYPEID GUID,STRVOUCHERTYPECODE CODE,STRVOUCHERTYPENAME NAME FROM VOUCHERTYPE";


            // Only the last value assigned to sql is sent: the VOUCHERTYPE query, whose GUID, CODE
            // and NAME aliases are the column names the insert loop reads.
            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            parms["QueryInfo"] = sql;
            // The ORACLE database type is passed only here and in ImportNCPZZ; the KIS, TT and UF
            // imports leave the key unset.
            parms["DataBaseType"] = "ORACLE";
            DataTable dtsource = new DataTable();
            // With blLocal the query runs in-process; otherwise it goes to the remote facade, and
            // the "as" cast yields null if the reply is not a DataTable.
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;
            // On a reported error the cursor is restored and the method stops before any delete is
            // queued, so existing rows stay as they were.
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList list = new ArrayList();
            // The deletes lead the list so they run before the inserts. VOUCHERTYPE_ORG loses only
            // this organisation's rows, but the VOUCHERTYPE delete has no WHERE clause, so that
            // table ends up holding only the latest import.
            list.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'");
            list.Add("DELETE FROM VOUCHERTYPE");
            // The prefixes stop at "values (" and each row's quoted tuple plus a closing
            // parenthesis completes them; the leading space only yields a doubled space in the
            // SQL.
            sql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            sql += " values (";
            string sql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            sql2 += " values (";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                // A fresh builder per row holds the quoted GUID, CODE and NAME tuple that both
                // insert statements share.
                sb = new StringBuilder();
                sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["GUID"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["CODE"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["NAME"].ToString()) + "'");
                // Each source row yields two statements: the global insert, then the organisation
                // insert with the org GUID prepended. Example: org G1 and row 7, 01, A'B give
                // values ('7','01','A''B') and values ('G1','7','01','A''B'). With no source rows
                // only the deletes run.
                list.Add(sql2 + sb.ToString() + ")");
                list.Add(sql + "'" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            // ExecSQLList returns text; an empty string means the batch ran, and any other text is
            // shown to the user as the error.
            string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
            if (resultstr.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(resultstr);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 金蝶精斗士
        /// </summary>
        /// <param name="drv"></param>
        private void ImportKISPZZ(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            // Jet OLEDB template whose {0} is the data source file and {1} the system database;
            // the string.Format below fills them from PATH1 and PATH2.
            string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False;User ID=<USER_ID>;Password=<PASSWORD>;Jet OLEDB:System database={1}";
            connstr = string.Format(connstr, drv["PATH1"].ToString(), drv["PATH2"].ToString());

            string sql = "";
            // FGROUP is selected twice, as NM and as NAME, so each voucher group's code becomes
            // its GUID, CODE and NAME in the local tables.
            sql = "SELECT FGROUP as NM,FGROUP As NAME FROM GLVchGroup ORDER BY FGROUP";

            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            // No DataBaseType is set for this source.
            parms["QueryInfo"] = sql;
            DataTable dtsource = new DataTable();
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList list = new ArrayList();
            list.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'");
            list.Add("DELETE FROM VOUCHERTYPE");
            sql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            sql += " values (";
            string sql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            sql2 += " values (";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                sb = new StringBuilder();
                // NM fills both GUID and CODE; for example group X gives values ('X','X','X').
                sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["NM"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["NM"].ToString()) + "'");
                // "name" finds the NAME column because DataRow lookup by name falls back to a
                // case-insensitive match.
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["name"].ToString()) + "'");
                list.Add(sql2 + sb.ToString() + ")");
                list.Add(sql + "'" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
            if (resultstr.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(resultstr);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies document types from the source's AA_DOCTYPE table into the two local voucher-type
        /// tables, replacing existing rows.
        /// </summary>
        private void ImportTTPZZ(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            string connstr = drv["ConnString"].ToString();
            string sql = "";
            //财务系统单据类型
            sql = "SELECT I_ID GUID,CSIGN NAME,ISIGNSEQ,CTEXT FROM dsign ORDER BY isignseq";
            //单据类型
            sql = "SELECT ID GUID,CODE,NAME FROM AA_DOCTYPE order by CODE";


            // The query actually sent is the AA_DOCTYPE one, with ID aliased as GUID and ordered
            // by CODE; no DataBaseType is passed.
            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            parms["QueryInfo"] = sql;
            DataTable dtsource = new DataTable();
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList list = new ArrayList();
            list.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'");
            list.Add("DELETE FROM VOUCHERTYPE");
            sql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            sql += " values (";
            string sql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            sql2 += " values (";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                sb = new StringBuilder();
                // "guid" and "name" resolve to the GUID and NAME aliases through case-insensitive
                // column lookup.
                sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["guid"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["CODE"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["name"].ToString()) + "'");
                list.Add(sql2 + sb.ToString() + ")");
                list.Add(sql + "'" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
            if (resultstr.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(resultstr);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies voucher signs from the source's dsign table into the two local voucher-type
        /// tables, replacing existing rows.
        /// </summary>
        private void ImportUFPZZ(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            string connstr = drv["ConnString"].ToString();
            string sql = "";
            //财务系统单据类型
            sql = "SELECT ISIGNSEQ GUID,CSIGN NAME,ISIGNSEQ,CTEXT FROM dsign ORDER BY isignseq";
            // The dsign query aliases ISIGNSEQ as GUID and CSIGN as NAME; no DataBaseType is
            // passed.
            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            parms["QueryInfo"] = sql;
            DataTable dtsource = new DataTable();
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList list = new ArrayList();
            list.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'");
            list.Add("DELETE FROM VOUCHERTYPE");
            sql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            sql += " values (";
            string sql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            sql2 += " values (";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                sb = new StringBuilder();
                // "guid" and "GUID" resolve to the same column, so the sequence number fills both
                // GUID and CODE; ISIGNSEQ 3 with CSIGN X gives values ('3','3','X').
                sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["guid"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["GUID"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["name"].ToString()) + "'");
                list.Add(sql2 + sb.ToString() + ")");
                list.Add(sql + "'" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
            if (resultstr.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(resultstr);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Copies voucher categories from the source's v_pzlb view into the two local voucher-type
        /// tables, replacing existing rows.
        /// </summary>
        private void ImportNCPZZ(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            string connstr = drv["ConnString"].ToString();
            // A blank or whitespace-only connection string stops the import with a message before
            // any query runs or any delete is queued.
            if (connstr.Trim() == string.Empty || connstr.Trim().Length == 0)
            {
                ShowMessage("凭证接口设置的连接字符串未维护，不允许导入!");
                this.Cursor = Cursors.Default;
                return;
            }
            string sql = "";
            //财务系统单据类型
            sql = "SELECT CODE GUID,NAME NAME FROM v_pzlb ORDER BY code";

            // v_pzlb CODE is aliased as GUID, and the query runs with the ORACLE database type.
            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            parms["QueryInfo"] = sql;
            parms["DataBaseType"] = "ORACLE";
            DataTable dtsource = new DataTable();
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList list = new ArrayList();
            list.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'");
            list.Add("DELETE FROM VOUCHERTYPE");
            sql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            sql += " values (";
            string sql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            sql2 += " values (";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dtsource.Rows.Count; i++)
            {
                sb = new StringBuilder();
                // The GUID alias is read twice, so the source code fills both GUID and CODE.
                sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["guid"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["GUID"].ToString()) + "'");
                sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["name"].ToString()) + "'");
                list.Add(sql2 + sb.ToString() + ")");
                list.Add(sql + "'" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'," + sb.ToString() + ")");
            }
            string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
            if (resultstr.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(resultstr);
            this.Cursor = Cursors.Default;
        }

        private void ImportK3Account(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            this.Cursor = Cursors.WaitCursor;
            string code = "";
            code = drv["OrgCode"].ToString();
            string connstr = drv["ConnString"].ToString();

            // Reads FCLASS1 to FCLASS5 of this interface setting through "GetList", which returns
            // a Hashtable keyed by column name. A separate accesser is used so its error state is
            // kept apart from the source queries.
            string sql = "select FCLASS1,FCLASS2,FCLASS3,FCLASS4,FCLASS5 FROM  voucherinterfacesetting WHERE GUID='" + EscapeSqlLiteral(drv["GUID"].ToString()) + "'";
            NetAccesser naa = new NetAccesser(facadeURL, linkType);
            Hashtable dtt = naa.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetList", sql) as Hashtable;
            // If the settings read fails, the import stops before the account query and the cursor
            // is restored.
            if (naa.HasError)
            {
                ShowMessage(naa.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            string FClass1 = "";
            string FClass2 = "";
            string FClass3 = "";
            string FClass4 = "";
            string FClass5 = "";
            // An empty Hashtable leaves all five values as empty strings.
            if (dtt.Count > 0)
            {
                FClass1 = dtt["FCLASS1"].ToString();
                FClass2 = dtt["FCLASS2"].ToString();
                FClass3 = dtt["FCLASS3"].ToString();
                FClass4 = dtt["FCLASS4"].ToString();
                FClass5 = dtt["FCLASS5"].ToString();
            }

            string sql2 = "";

            // Aliases t_Account columns to the local column names and selects constants for the
            // flags the source does not supply, so the loop can read every row by the target
            // names.
            sql = "Select FACCOUNTID GUID,FNUMBER CODE,FNAME NAME,FFULLNAME FULLNAME,FDELETE ISFORBIDDEN,FLEVEL,FDETAIL ISDETAIL,FDC DIRECTION,'' ACCOUNTNATUREGUID,0 ISSUPPLIER,";
            // FGROUPID sets ACCOUNTTYPEGUID: 101 or 102 give '01', 201 or 202 give '02', 300 gives
            // '04', 400 gives '05', 501 to 507 give '06', and anything else gives '03'. For
            // example 503 gives '06' and 203 gives '03'.
            sql += "(CASE WHEN (FGROUPID='101' OR FGROUPID='102') THEN '01' WHEN (FGROUPID='201' OR FGROUPID='202') THEN '02' WHEN FGROUPID='300' THEN '04' ";
            sql += "WHEN FGROUPID='400' THEN '05'  WHEN FGROUPID>='501' AND FGROUPID<='507' THEN '06' ELSE '03' END)  ACCOUNTTYPEGUID,0 ISCUSTOMER,0 ISDEPARTMENT,";
            sql += "0 ISEMPLOYEE,0 ISMATERIEL,0 ISCLASS1,0 ISCLASS2,0 ISQUANTITY,'' QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,";
            sql += "'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, ";
            // A top-level account (FPARENTID 0) gets an empty PARENTGUID; otherwise the parent id
            // is written as text, so 1002 becomes '1002'. STARTDATE is always selected as NULL.
            sql += "NULL STARTDATE,'' ISCASH,'' devreserveaccontguid,FHELPERCODE HELPCODE,(CASE WHEN FPARENTID=0 THEN '' ELSE CAST(FPARENTID AS VARCHAR) END) PARENTGUID,";
            sql += "0 ISCLASS3,0 ISCLASS4,0 ISCLASS5,FISCASH ISCASHACCOUNT,FISBANK ISBANKACCOUNT From t_Account ORDER BY FNUMBER";

            Hashtable parms = new Hashtable();
            parms["ConnStr"] = connstr;
            parms["QueryInfo"] = sql;
            DataTable dtsource = new DataTable();
            if (blLocal)
            {
                dtsource = this.local.GetCWTableInfo(parms);
            }
            else
                dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;

            // A failed read shows the error and skips both phases, then falls through to the
            // cursor reset.
            if (na.HasError)
                MessageBox.Show(na.Error.Message);
            else
            {
                ArrayList list = new ArrayList();
                // Only this organisation's account_org rows are removed, while account is cleared
                // in full before the reload.
                list.Add("DELETE FROM account_org WHERE ORGGUID='" + EscapeSqlLiteral(drv["guid"].ToString()) + "'");
                list.Add("DELETE FROM account");
                // The 38 target columns must stay in the same order as the values appended in the
                // loop; adding or moving a column means changing both insert prefixes and the
                // appends together.
                sql = "Insert Into account_org (orgguid,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,";
                sql += "iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,";
                sql += "iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,";
                sql += "startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount) ";
                sql += " values (";
                sql2 = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,";
                sql2 += "iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,";
                sql2 += "iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,";
                sql2 += "startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount) ";
                sql2 += " values (";

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dtsource.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    // The values follow the column list: guid, code, name, fullname, then the
                    // flags.
                    sb.Append("'" + EscapeSqlLiteral(dtsource.Rows[i]["guid"].ToString()) + "'");
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["code"].ToString()) + "'");
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["name"].ToString()) + "'");
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["fullname"].ToString()) + "'");
                    // A flag counts as set when its text is TRUE or 1 in any case; empty, 0, False
                    // and any other text give 0.
                    sb.Append("," + ((dtsource.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" ||
                                     dtsource.Rows[i]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                    // flevel is appended raw, without quotes or escaping, so it has to be a
                    // numeric literal.
                    sb.Append("," + dtsource.Rows[i]["flevel"].ToString());
                    sb.Append("," + ((dtsource.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" ||
                                     dtsource.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));
                    // direction is inverted: an FDC of 1 (or TRUE) writes 0, and any other value,
                    // such as -1, writes 1.
                    sb.Append("," + ((dtsource.Rows[i]["direction"].ToString().ToUpper() == "TRUE" ||
                                      dtsource.Rows[i]["direction"].ToString().ToUpper() == "1") ? "0" : "1"));
                    // These fixed values fill, in order, accountnatureguid, issupplier, then
                    // accounttypeguid from the CASE mapping, then iscustomer, isdepartment,
                    // isemployee, ismateriel, isclass1, isclass2 and isquantity. The second phase
                    // may later set isclass1 and isclass2.
                    sb.Append(",''");
                    sb.Append(",0");
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["accounttypeguid"].ToString()) + "'");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    // These fill quantityunit, the four currency and interest flags, the debit and
                    // credit account GUIDs, isprofitloss, profitlossaccountguid and lossdirection.
                    sb.Append(",''");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",''");
                    sb.Append(",''");
                    sb.Append(",0");
                    sb.Append(",''");
                    sb.Append(",0");
                    // Because the query selects NULL, every row takes the null branch here. A
                    // non-empty date would be written as to_date('value','yyyy-MM-dd') and so
                    // would have to be in that format.
                    string startDate = "";
                    if (dtsource.Rows[i]["startdate"] == null || dtsource.Rows[i]["startdate"] == DBNull.Value)
                        startDate = "";
                    else
                        startDate = dtsource.Rows[i]["startdate"].ToString();
                    if (startDate.Length == 0)
                        sb.Append(",null");
                    else
                        sb.Append(",to_date('" + EscapeSqlLiteral(dtsource.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");
                    // These fill iscash with 0 and DEVRESERVEACCOUNTGUID with an empty string.
                    sb.Append(",0");
                    sb.Append(",''");
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["helpcode"].ToString()) + "'");
                    // The parent id is quoted as text, so top-level accounts get an empty string
                    // rather than NULL.
                    sb.Append(",'" + EscapeSqlLiteral(dtsource.Rows[i]["parentguid"].ToString()) + "'");
                    // isclass3 to isclass5 start at 0; the class pass below may set one of them.
                    sb.Append(",0");
                    sb.Append(",0");
                    sb.Append(",0");
                    // The cash and bank account flags are normalised with the same TRUE/1 rule as
                    // the other flags.
                    sb.Append("," + ((dtsource.Rows[i]["iscashaccount"].ToString().ToUpper() == "TRUE" ||
                                     dtsource.Rows[i]["iscashaccount"].ToString().ToUpper() == "1") ? "1" : "0"));
                    sb.Append("," + ((dtsource.Rows[i]["isbankaccount"].ToString().ToUpper() == "TRUE" ||
                                      dtsource.Rows[i]["isbankaccount"].ToString().ToUpper() == "1") ? "1" : "0"));
                    list.Add(sql2 + sb.ToString() + ")");
                    // As with voucher types, each account yields a global insert followed by an
                    // organisation insert that starts with the org GUID.
                    list.Add(sql + "'" + EscapeSqlLiteral(drv["guid"].ToString()) + "'," + sb.ToString() + ")");
                }
                // The class pass runs only if every insert succeeded, because its updates need the
                // account rows to exist.
                string resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
                if (resultstr.Length == 0)
                {
                    // Lists accounts linked to item details (FDetailID not 0) with their item
                    // class number as ID and class name as NAME; parms still carries the same
                    // ConnStr.
                    sql = "Select T.FACCOUNTID,T.FNUMBER,T.FNAME,A.FDetailID,B.FNUMBER ID,B.FName AS NAME From t_ItemDetailV A INNER JOIN t_ItemClass B ON A.FItemClassID=B.FItemClassID  INNER JOIN T_ACCOUNT T ON A.FDETAILID=T.FDETAILID WHERE A.FDETAILID<>0 ORDER BY A.FITEMCLASSID";
                    parms["QueryInfo"] = sql;
                    if (blLocal)
                    {
                        dtsource = this.local.GetCWTableInfo(parms);
                    }
                    else
                        dtsource = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", parms) as DataTable;

                    if (na.HasError)
                        MessageBox.Show(na.Error.Message);
                    else
                    {
                        // The list is cleared and reused, so this second batch holds only updates;
                        // the inserts have already been executed.
                        list.Clear();
                        for (int i = 0; i < dtsource.Rows.Count; i++)
                        {
                            sql = "";
                            sql2 = "";
                            string classId = EscapeSqlLiteral(dtsource.Rows[i]["ID"].ToString());
                            string className = EscapeSqlLiteral(dtsource.Rows[i]["NAME"].ToString());
                            string accountId = EscapeSqlLiteral(dtsource.Rows[i]["FACCOUNTID"].ToString());
                            string orgGuid = EscapeSqlLiteral(drv["Guid"].ToString());
                            // The class number is compared with FClass1 to FClass10 on the
                            // selected row, and only the setting side is trimmed, so drv must
                            // carry all ten columns. Each match overwrites sql and sql2, so an ID
                            // that fills several slots keeps only its highest-numbered slot.
                            // Example: FClass2 is 3002 and the row has ID 3002 with FACCOUNTID
                            // 1001, so account 1001 gets ISCLASS2=1 and classCODE2='3002'.
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + classId + "',classname1='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + classId + "',classname1='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + classId + "',classname2='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + classId + "',classname2='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + classId + "',classname3='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + classId + "',classname3='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + classId + "',classname4='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + classId + "',classname4='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + classId + "',classname5='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + classId + "',classname5='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + classId + "',classname6='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + classId + "',classname6='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + classId + "',classname7='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + classId + "',classname7='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + classId + "',classname8='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + classId + "',classname8='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + classId + "',classname9='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + classId + "',classname9='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            if (dtsource.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                            {
                                sql = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + classId + "',classname10='" + className + "' WHERE GUID='" + accountId + "' and orgguid='" + orgGuid + "'";
                                sql2 = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + classId + "',classname10='" + className + "' WHERE GUID='" + accountId + "'";
                            }
                            // Rows that match no slot add nothing; a match always adds the
                            // organisation update and the global update together.
                            if (sql.Trim().Length > 0)
                            {
                                list.Add(sql);
                                list.Add(sql2);
                            }
                        }
                        // The update batch's result decides between the success message and the
                        // returned error text.
                        resultstr = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", list).ToString();
                        if (resultstr.Length == 0)
                        {
                            ShowMessage("导入成功!");
                        }
                        else
                        {
                            ShowMessage(resultstr);
                        }
                    }

                }
                else
                {
                    // When the insert batch fails, a fixed marker message appears and then the
                    // returned text, and the class pass is skipped.
                    ShowMessage("aa3");
                    ShowMessage(resultstr);
                }
            }
            // The cursor is restored whenever execution reaches the end, whether or not the
            // earlier steps failed.
            this.Cursor = Cursors.Default;
        }
    }
}
