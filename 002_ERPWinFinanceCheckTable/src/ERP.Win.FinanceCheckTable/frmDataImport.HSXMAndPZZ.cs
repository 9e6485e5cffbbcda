/*
 * Reads voucher-type lists and code/name lists from external finance databases for the import
 * form, and turns the voucher-type lists into rows of the local VOUCHERTYPE and VOUCHERTYPE_ORG
 * tables. Each method takes the selected organization row (OrgCode, ConnString, GUID and, for some
 * sources, PATH1 and PATH2) and builds a query or request shaped for that source's schema. It
 * fetches the result either through local when blLocal is set or by posting to the Voucher service
 * through a NetAccesser built from facadeURL and linkType. The Import methods then queue two
 * DELETE statements and two INSERT statements per fetched row, and send the list to the RCP
 * service's ExecSQLList; an empty returned string counts as success. The List methods hand the
 * fetched DataTable straight back to the caller. The methods set the wait cursor on entry and
 * restore the default cursor when they finish normally.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.Common;
using ERP.Facade.VoucherFacade;

using Romens.RCP.NET;
using Romens.RCP;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// Replaces the voucher types with the groups read from t_VoucherGroup through the row's
        /// ConnString. FGroupID becomes both GUID and CODE, and FName becomes NAME.
        /// </summary>
        private void ImportK3PZZ(DataRowView drv)
        {
            // The accesser is created before the branch because its HasError is checked after the
            // fetch, and it also sends the final statement batch.
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // The aliases GUID and NAME give the fetched table the column names that the insert
            // loop reads.
            strSql = "Select FGroupID GUID,FName NAME From t_VoucherGroup Order By FGroupID";
            // The fetch request carries the connection string under ConnStr and the query text
            // under QueryInfo. Most of the GetCWTableInfo calls below fill the same two keys.
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On error only a message box is shown. Nothing is deleted or inserted, so the
            // existing voucher types stay as they were.
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            else
            {
                ArrayList newsql = new ArrayList();
                // The deletes are queued ahead of every insert, so a repeated import for the same
                // organization does not stack duplicates. Single quotes in the GUID are doubled to
                // keep the literal closed; for example, a'b is written as 'a''b'.
                newsql.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
                // This delete has no filter, so every VOUCHERTYPE row is dropped and replaced with
                // this organization's list, not only rows tied to drv.
                newsql.Add("DELETE FROM VOUCHERTYPE");
                // Both insert prefixes end with an open parenthesis. Each row's values and the
                // closing parenthesis are appended inside the loop.
                strSql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
                strSql += " values (";
                string strVoucherTypeSql = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                strVoucherTypeSql += " values (";
                StringBuilder sb = new StringBuilder();
                // Each source row adds two statements, so n rows give 2 + 2n entries. With zero
                // rows, the batch still clears VOUCHERTYPE and this organization's VOUCHERTYPE_org
                // rows.
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    // The same GUID value fills both GUID and CODE. A row with GUID 3 and NAME
                    // Cash yields '3','3','Cash'.
                    sb.Append("'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["NAME"].ToString().Replace("'", "''") + "'");
                    // For that row, VOUCHERTYPE gets values ('3','3','Cash'). The org insert below
                    // puts the organization GUID first: (org GUID,'3','3','Cash').
                    newsql.Add(strVoucherTypeSql + sb.ToString() + ")");
                    newsql.Add(strSql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + sb.ToString() + ")");
                }
                // The whole list is sent to the RCP service in one call, even when blLocal is set.
                // The reply is turned into a string; empty means success, and any other text is
                // shown as the error.
                string sErr = netHandle.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", newsql).ToString();
                if (sErr.Length == 0)
                    ShowMessage("导入成功!");
                else
                    ShowMessage(sErr);
            }
            // Placed after the if/else, so the cursor is reset after both the error message and
            // the success or failure message.
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Rewrites the voucher types from the dsign sign table through the row's ConnString, with
        /// the same delete-then-insert batch as ImportK3PZZ.
        /// </summary>
        private void ImportUFT3PZZ(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // ISIGNSEQ is aliased to GUID and later serves as both GUID and CODE, while CSIGN
            // becomes NAME. The extra ISIGNSEQ and CTEXT columns are fetched but not read below.
            strSql = "SELECT ISIGNSEQ GUID,CSIGN NAME,ISIGNSEQ,CTEXT FROM dsign ORDER BY isignseq";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // This method resets the cursor inside each branch rather than after them, so the
            // error branch needs its own reset.
            if (netHandle.HasError)
            {
                this.ShowMessage(netHandle.Error.Message);
                this.Cursor = Cursors.Default;
            }
            else
            {
                ArrayList newsql = new ArrayList();
                // Queued before the inserts so a re-import for this organization replaces its
                // rows; quotes in the GUID are doubled.
                newsql.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
                // Clears every VOUCHERTYPE row, whatever organization it came from.
                newsql.Add("DELETE FROM VOUCHERTYPE");
                strSql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
                strSql += " values (";
                string strVoucherTypeSql = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                strVoucherTypeSql += " values (";
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    // The lower-case keys "guid" and "name" still find the GUID and NAME columns,
                    // because DataTable column lookup falls back to a case-insensitive match.
                    sb.Append("'" + dtResult.Rows[i]["guid"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["name"].ToString().Replace("'", "''") + "'");
                    newsql.Add(strVoucherTypeSql + sb.ToString() + ")");
                    newsql.Add(strSql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + sb.ToString() + ")");
                }
                // Sent as one batch to ExecSQLList; an empty reply means success, and anything
                // else is shown as the error.
                string sErr = netHandle.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", newsql).ToString();
                if (sErr.Length == 0)
                    ShowMessage("导入成功!");
                else
                    ShowMessage(sErr);
                // Resets the cursor for the success path; the error path resets it in its own
                // branch.
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Runs the same dsign query and builds the same delete-then-insert batch as ImportUFT3PZZ.
        /// The code is repeated rather than shared, so a change to either method has to be made in
        /// both.
        /// </summary>
        private void ImportUFT6PZZ(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            strSql = "SELECT ISIGNSEQ GUID,CSIGN NAME,ISIGNSEQ,CTEXT FROM dsign ORDER BY isignseq";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // Shows the error and resets the cursor here, because the success branch resets its
            // own cursor.
            if (netHandle.HasError)
            {
                this.ShowMessage(netHandle.Error.Message);
                this.Cursor = Cursors.Default;
            }
            else
            {
                ArrayList newsql = new ArrayList();
                newsql.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
                // Empties VOUCHERTYPE completely, while the previous statement clears only this
                // organization's VOUCHERTYPE_ORG rows.
                newsql.Add("DELETE FROM VOUCHERTYPE");
                strSql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
                strSql += " values (";
                string strVoucherTypeSql = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                strVoucherTypeSql += " values (";
                StringBuilder sb = new StringBuilder();
                // Adds two statements per dsign row, giving 2 + 2n in total. The dsign sequence
                // number fills both GUID and CODE.
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    sb.Append("'" + dtResult.Rows[i]["guid"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["name"].ToString().Replace("'", "''") + "'");
                    newsql.Add(strVoucherTypeSql + sb.ToString() + ")");
                    newsql.Add(strSql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + sb.ToString() + ")");
                }
                // Sends one ExecSQLList call; an empty reply string is treated as success.
                string sErr = netHandle.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", newsql).ToString();
                if (sErr.Length == 0)
                    ShowMessage("导入成功!");
                else
                    ShowMessage(sErr);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Queries t_VoucherGroup and rewrites VOUCHERTYPE and VOUCHERTYPE_org the same way
        /// ImportK3PZZ does. None of the statements built here reads or writes a currency table.
        /// </summary>
        private void ImportK3Currency(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // Uses the same t_VoucherGroup query as ImportK3PZZ, with GUID and NAME aliases for
            // the loop.
            strSql = "Select FGroupID GUID,FName NAME From t_VoucherGroup Order By FGroupID";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On error, only the message box is shown and no statements are sent.
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            else
            {
                ArrayList newsql = new ArrayList();
                // Removes this organization's rows first, so the inserts below do not duplicate
                // them.
                newsql.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
                // Clears the whole VOUCHERTYPE table before the new rows are inserted.
                newsql.Add("DELETE FROM VOUCHERTYPE");
                strSql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
                strSql += " values (";
                string strVoucherTypeSql = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                strVoucherTypeSql += " values (";
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    // The group ID is written twice, as GUID and as CODE, followed by the group
                    // name.
                    sb.Append("'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["NAME"].ToString().Replace("'", "''") + "'");
                    newsql.Add(strVoucherTypeSql + sb.ToString() + ")");
                    newsql.Add(strSql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + sb.ToString() + ")");
                }
                // Runs the whole list through the RCP service; an empty reply means every
                // statement succeeded.
                string sErr = netHandle.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", newsql).ToString();
                if (sErr.Length == 0)
                    ShowMessage("导入成功!");
                else
                    ShowMessage(sErr);
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Returns a table with columns 编码, 名称 and cid. It holds four fixed rows, whose code and
        /// name are the same literal, followed by AA_Project rows read through the row's
        /// ConnString.
        /// </summary>
        private DataTable TTHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // The fixed rows carry cid 1 to 4; they use no table, so they appear even if
            // AA_Project is empty.
            strSql = "SELECT '供应商' 编码,'供应商' 名称,1 cid UNION ALL SELECT '客户' 编码,'客户' 名称,2 cid UNION ALL SELECT '部门' 编码,'部门' 名称,3 cid UNION ALL SELECT '职员' 编码,'职员' 名称,4 cid ";
            // Every project row gets cid 10. The ORDER BY sorts the whole UNION ALL, so the four
            // fixed rows always come first.
            strSql += " UNION ALL select code 编码, name 名称,10 cid from AA_Project  order by cid";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On error a message box is shown, and the table is still returned, so callers receive
            // whatever the fetch produced.
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Returns 编码/名称/cid rows: four fixed rows, then FITEM class rows, then Userdef header
        /// fields.
        /// </summary>
        private DataTable UFHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // FITEM rows all get cid 5, so they sort after the fixed rows 1 to 4.
            strSql = "SELECT '供应商' 编码,'供应商' 名称,1 cid UNION ALL SELECT '客户' 编码,'客户' 名称,2 cid UNION ALL SELECT '部门' 编码,'部门' 名称,3 cid UNION ALL SELECT '职员' 编码,'职员' 名称,4 cid UNION ALL SELECT CITEM_CLASS 编码,CITEM_NAME 名称,5 cid FROM FITEM ";
            // Userdef rows are offset by 10, so a field with cid 3 sorts as 13, after every FITEM
            // row. When citemname is null or empty, the code is reused as the name; for example,
            // citem A1 with an empty name yields 名称 A1.
            strSql += " UNION ALL select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称,cid+10 cid from Userdef where cclass='单据头' order by cid";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Returns four fixed 编码/名称 rows, with no cid column and no ORDER BY.
        /// </summary>
        private DataTable BKHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // Each part takes top 1 from baseinf, so each yields one row only if baseinf has at
            // least one row. If baseinf is empty, the result is an empty table.
            strSql = "SELECT top 1 '供应商' as 编码,'供应商' as 名称  from baseinf UNION ALL SELECT top 1 '客户' as 编码,'客户' as 名称  from baseinf UNION ALL SELECT top 1 '部门' as 编码,'部门' as 名称  from baseinf  UNION ALL SELECT top 1 '职员' as 编码,'职员' as 名称 from baseinf ";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Returns six fixed 编码/名称 rows built from Oracle's single-row dual table; no source table
        /// is read.
        /// </summary>
        private DataTable JSPHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // All six parts select from dual, which always holds one row, so the result always has
            // six rows on success.
            strSql = "SELECT '供应商' as 编码,'供应商' as 名称  from dual UNION ALL SELECT '客户' as 编码,'客户' as 名称  from dual UNION ALL SELECT '部门' as 编码,'部门' as 名称  from dual  UNION ALL SELECT '职员' as 编码,'职员' as 名称 from dual UNION ALL select '统计' AS 编码,'统计' AS 名称 from dual UNION ALL select '项目' AS 编码,'项目' AS 名称 from dual";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            // Only this method, NCHSXMList, and nothing else in this file marks the request with
            // DataBaseType ORACLE, matching their Oracle-syntax queries.
            ht["DataBaseType"] = "ORACLE";
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Reads the GLCLS class list from a Jet OLE DB file source. It builds its own connection
        /// string from PATH1 and PATH2 instead of using ConnString.
        /// </summary>
        private DataTable KISHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            // The pattern has two placeholders: {0} is the Data Source and {1} is the Jet system
            // database.
            string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False;User ID=kis_user;Password=YOUR_PASSWORD;Jet OLEDB:System database={1}";
            // PATH1 fills {0} and PATH2 fills {1}, so both fields must hold file paths for the
            // connection to open.
            strConn = string.Format(strConn, drv["PATH1"].ToString(), drv["PATH2"].ToString());
            string strSql = "";
            // Class 0 is excluded; the remaining classes come back in FCLSID order, with columns
            // 编码 and 名称.
            strSql = "SELECT FCLSID as 编码,FCLSNAME as 名称 From GLCLS WHERE FCLSID<>0 ORDER BY FCLSID";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Works in two steps. First it reads the FinanceCurrYear profile value, then it queries
        /// the class table for that year, together with four fixed rows.
        /// </summary>
        private DataTable InspurGSHSXMList(DataRowView drv)
        {
            string strSql = "";
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            // Picks NVL for an Oracle operator database and ISNULL otherwise. The comparison uses
            // ToUpper, so "oracle" in any case matches.
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                strSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                strSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            // This lookup goes to the RCP GetValue call without drv's connection string, and it is
            // always sent over the network, even when blLocal is set.
            Object objCurrYear = netHandle.DoPostBack("RCP", PublicString.UserGuid, "GetValue", strSql);
            // A missing value becomes "0", so a table name is still formed; the source table then
            // ends in LSXMLB0.
            if (objCurrYear == null || objCurrYear == DBNull.Value)
                objCurrYear = "0";
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            // ConnString is used as a format pattern: PATH1 fills {0} and PATH2 fills {1}.
            strConn = string.Format(strConn, drv["PATH1"].ToString(), drv["PATH2"].ToString());
            // In a UNION the column names come from the first SELECT, so the ID and NAME aliases
            // in later parts do not rename anything; the result columns are 编码 and 名称. The table
            // name is DBUser followed by LSXMLB and the year value.
            strSql = "SELECT '1' AS 编码, '往来单位' AS 名称 "
                   + " UNION ALL SELECT '2' AS ID, '部门' AS NAME "
                   + " UNION ALL SELECT '3' AS ID, '职员' AS NAME "
                   + " UNION ALL SELECT '4' AS ID, '产品' AS NAME "
                   + " UNION ALL SELECT LSXMLB_LBBH AS ID,LSXMLB_LBMC AS NAME" + " FROM " + this.DBUser + "LSXMLB" + objCurrYear.ToString();
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
            {
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            }
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Returns nine fixed 编码/名称 rows with integer codes 1 to 9. No table is read, but the query
        /// still runs over ConnString formatted with PATH1 and PATH2.
        /// </summary>
        private DataTable InspurPSHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            strConn = string.Format(strConn, drv["PATH1"].ToString(), drv["PATH2"].ToString());
            string strSql = "";
            // The first SELECT's aliases name the columns, and every later part must supply an
            // integer and a text value, in that order.
            strSql = "SELECT 1 AS 编码, '往来单位' AS 名称 "
                   + " UNION ALL SELECT 2 AS ID, '部门' AS NAME "
                   + " UNION ALL SELECT 3 AS ID, '职员' AS NAME "
                   + " UNION ALL SELECT 4 AS ID, '专项1' AS NAME "
                   + " UNION ALL SELECT 5 AS ID, '专项2' AS NAME "
                   + " UNION ALL SELECT 6 AS ID, '专项3' AS NAME "
                   + " UNION ALL SELECT 7 AS ID, '专项4' AS NAME "
                   + " UNION ALL SELECT 8 AS ID, '专项5' AS NAME "
                   + " UNION ALL SELECT 9 AS ID, '现金流量票据号' AS NAME ";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
            {
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            }
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Takes its list from one of two sources, chosen by whether the organization row has a
        /// connection string.
        /// </summary>
        private DataTable NCHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            DataTable dtResult = new DataTable();
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = string.Empty;
            // An empty or whitespace-only ConnString sends the request to the Voucher service's
            // GetCWInfo with "1000". This path always uses the network, even when blLocal is set.
            if (strConn.Trim() == string.Empty || strConn.Trim().Length == 0)
            {
                // Any other ConnString is queried directly instead, through the branch below.
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWInfo", "1000") as DataTable;
            }
            else
            {
                // Reads the v_fzhs view, ordered by code, and marks the request as Oracle.
                strSql = "select code 编码,name 名称 from v_fzhs order by code";
                Hashtable ht = new Hashtable();
                ht["ConnStr"] = strConn;
                ht["QueryInfo"] = strSql;
                // Sets DataBaseType to ORACLE for this request.
                ht["DataBaseType"] = "ORACLE";
                if (blLocal)
                {
                    dtResult = local.GetCWTableInfo(ht);
                }
                else
                    dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            }
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Ignores the row's connection details. The list always comes from the Voucher service's
        /// GetCWInfo with "1000", over the network.
        /// </summary>
        private DataTable HSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            DataTable dtResult = new DataTable();
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = string.Empty;
            // Uses the same remote call that NCHSXMList falls back to when its ConnString is
            // empty.
            dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWInfo", "1000") as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Returns the distinct item classes, as 编码/名称, that have detail entries used by t_account.
        /// </summary>
        private DataTable K3HSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            // The join keeps only classes that have a detail row whose fdetailid appears in
            // t_account. Class 0 is excluded, and rows are sorted by the class number.
            strSql = "select distinct t2.fnumber 编码,t2.fname 名称 from t_itemdetailv t1 inner join t_itemclass t2  on t1.fitemclassid=t2.fitemclassid where t1.fdetailid in (select distinct fdetailid from t_account) and t1.fitemclassid<>0  order by t2.fnumber";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Builds no SQL here. It passes OrgCode, Path1 and Path2 to GetEASHSXM, either through
        /// local or through the Voucher service.
        /// </summary>
        private DataTable EASHSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            Hashtable ht = new Hashtable();
            // These keys replace ConnStr and QueryInfo, because the EAS request is shaped by the
            // service, not by a query text.
            ht["OrgCode"] = drv["OrgCode"].ToString();
            ht["Path1"] = drv["PATH1"].ToString();
            ht["Path2"] = drv["PATH2"].ToString();
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetEASHSXM(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetEASHSXM", ht) as DataTable;
            // Errors go through ShowMessage rather than a message box; the table is still
            // returned.
            if (netHandle.HasError) this.ShowMessage(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Sends the same query text as UFHSXMList, so the result has 编码, 名称 and cid, sorted with
        /// fixed rows 1 to 4 first, then FITEM rows (5), then Userdef rows (cid + 10).
        /// </summary>
        private DataTable UFT3HSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            strSql = "SELECT '供应商' 编码,'供应商' 名称,1 cid UNION ALL SELECT '客户' 编码,'客户' 名称,2 cid UNION ALL SELECT '部门' 编码,'部门' 名称,3 cid UNION ALL SELECT '职员' 编码,'职员' 名称,4 cid UNION ALL SELECT CITEM_CLASS 编码,CITEM_NAME 名称,5 cid FROM FITEM ";
            // Userdef names fall back to the code when empty, and the cid + 10 offset keeps these
            // fields after the FITEM rows.
            strSql += " UNION ALL select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称,cid+10 cid from Userdef where cclass='单据头' order by cid";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Sends the same query text as UFHSXMList and UFT3HSXMList, so all three return
        /// identically shaped 编码/名称/cid tables.
        /// </summary>
        private DataTable UFT6HSXMList(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = "";
            strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            string strSql = "";
            strSql = "SELECT '供应商' 编码,'供应商' 名称,1 cid UNION ALL SELECT '客户' 编码,'客户' 名称,2 cid UNION ALL SELECT '部门' 编码,'部门' 名称,3 cid UNION ALL SELECT '职员' 编码,'职员' 名称,4 cid UNION ALL SELECT CITEM_CLASS 编码,CITEM_NAME 名称,5 cid FROM FITEM ";
            strSql += " UNION ALL select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称,cid+10 cid from Userdef where cclass='单据头' order by cid";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConn;
            ht["QueryInfo"] = strSql;
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                dtResult = local.GetCWTableInfo(ht);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (netHandle.HasError) MessageBox.Show(netHandle.Error.Message);
            this.Cursor = Cursors.Default;
            return dtResult;
        }
        /// <summary>
        /// Rewrites the voucher types from a list that GetU8PlusPZZ builds from the connection
        /// string alone. Unlike the other imports, CODE comes from its own column rather than
        /// repeating the GUID.
        /// </summary>
        private void ImportU8PlusPZZ(DataRowView drv)
        {
            NetAccesser netHandle = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string strOrg = drv["OrgCode"].ToString();
            string strConn = drv["ConnString"].ToString();
            DataTable dtResult = new DataTable();
            if (blLocal)
            {
                // The fetched table must carry guid, code and name columns, because the loop reads
                // them by those names.
                dtResult = local.GetU8PlusPZZ(strConn);
            }
            else
                dtResult = netHandle.DoPostBack("Voucher", PublicString.UserGuid, "GetU8PlusPZZ", strConn) as DataTable;
            // On error, no statements are sent and the cursor is reset in this branch.
            if (netHandle.HasError)
            {
                this.ShowMessage(netHandle.Error.Message);
                this.Cursor = Cursors.Default;
            }
            else
            {
                ArrayList newsql = new ArrayList();
                // Deletes this organization's rows first, then clears all of VOUCHERTYPE, before
                // any inserts run.
                newsql.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + drv["GUID"].ToString().Replace("'", "''") + "'");
                newsql.Add("DELETE FROM VOUCHERTYPE");
                string strSql = string.Empty;
                strSql = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
                strSql += " values (";
                string strVoucherTypeSql = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                strVoucherTypeSql += " values (";
                StringBuilder sb = new StringBuilder();
                // Adds two statements per fetched row, 2 + 2n in total.
                for (int i = 0; i < dtResult.Rows.Count; i++)
                {
                    sb = new StringBuilder();
                    sb.Append("'" + dtResult.Rows[i]["guid"].ToString().Replace("'", "''") + "'");
                    // A row with guid g1, code 01 and name Cash gives values ('g1','01','Cash'),
                    // plus the organization-prefixed insert built from the same three values.
                    sb.Append(",'" + dtResult.Rows[i]["code"].ToString().Replace("'", "''") + "'");
                    sb.Append(",'" + dtResult.Rows[i]["name"].ToString().Replace("'", "''") + "'");
                    newsql.Add(strVoucherTypeSql + sb.ToString() + ")");
                    newsql.Add(strSql + "'" + drv["GUID"].ToString().Replace("'", "''") + "'," + sb.ToString() + ")");
                }
                // Sends one RCP batch; an empty reply is reported as success, and anything else is
                // shown as the error text.
                string sErr = netHandle.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", newsql).ToString();
                if (sErr.Length == 0)
                    ShowMessage("导入成功!");
                else
                    ShowMessage(sErr);
                this.Cursor = Cursors.Default;
            }
        }
    }
}
