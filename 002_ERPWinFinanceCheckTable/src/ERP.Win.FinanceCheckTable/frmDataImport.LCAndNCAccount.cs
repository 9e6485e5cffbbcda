/*
 * Imports one organization's chart of accounts from an external finance system into account_org,
 * with one method per source format. Each method takes the selected settings row, reads the
 * current finance year, and fetches the source accounts through the Voucher facade or, when
 * blLocal is set, the local helper. It then builds a list of SQL statements that is sent to
 * ExecSQLList. Each list starts with a DELETE of the organization's existing rows, so an import
 * replaces the chart rather than merging into it. Auxiliary accounting flags (IsClassN,
 * ClassNameN, ClassCodeN) are then set by UPDATE statements built from the interface settings.
 * Quoted string values are passed through EscapeSqlText.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common.Win;
using Romens.Common;
using ERP.Facade.VoucherFacade;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        #region 从浪潮、NC导入会计科目
        /// <summary>
        /// 导入科目信息
        /// </summary>
        private void ImportLCAccount(DataRowView drv)
        {
            // Works in two batches. The first replaces and inserts the account rows. The second
            // runs only if the first reports no error, and sets the auxiliary flags from the
            // source's assignment table. If the second batch fails, the inserted accounts stay
            // without those flags. Once set, the wait cursor is reset on every later exit.
            NetAccesser objAccesser = new NetAccesser(facadeURL, linkType);
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;
            string strOrgCode = "";
            string strAccountBookGUID = "";
            // OrgCode and the account-book guid are escaped once here because both are spliced
            // repeatedly into quoted literals in the queries below.
            strOrgCode = EscapeSqlText(drv["OrgCode"].ToString());
            strAccountBookGUID = EscapeSqlText(drv["guid"].ToString());
            // The connection string is not escaped because it travels as a hashtable entry, not
            // inside SQL text.
            string strConnStr = drv["ConnString"].ToString();
            string strSQL = "";
            // The finance year is read using the null-coalescing function of the current database
            // type. The returned value is appended directly to the table names ZWKMZD and ZWHSGX.
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                strSQL = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                strSQL = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            object objYear = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "GetValue", strSQL);
            // With no profile value the suffix becomes "0", so the queries target ZWKMZD0 and
            // ZWHSGX0.
            if (objYear == null || objYear == DBNull.Value)
                objYear = "0";
            // Selects accounts that are shared (empty unit code) or belong to this organization. A
            // shared row is dropped when the organization has its own row with the same account
            // code, so the organization's row takes its place. The parent code is cut from the
            // account code by level: level 2 keeps 4 characters, level 3 keeps 7, level 4 keeps
            // 10, and other levels get an empty parent. For example, code 1405003 at level 2 gets
            // parent 1405. Columns with no source counterpart are filled with literals so the
            // result lines up with the insert below.
            strSQL = "select zwkmzd_kmbh guid,zwkmzd_kmbh code,zwkmzd_kmmc name,zwkmzd_kmmc fullname,0 isforbidden,zwkmzd_js flevel,zwkmzd_mx isdetail,zwkmzd_yefx direction,'' accountnatureguid,0 issupplier,zwkmzd_sx accounttypeguid,0 iscustomer,0 isdepartment,0 isemployee,0 ismateriel,0 isclass1,0 isclass2,0 isquantity,'' quantityunit,0 ismultcurrency,0 isallcurrency,0 iscalcexchange,0 iscalcinterest,'' debitaccountguid,'' creditaccountguid,0 isprofitloss,'' profitlossaccountguid,0 lossdirection,null startdate,0 iscash,'' devreserveaccontguid,zwkmzd_zjm helpcode,(case when zwkmzd_js=1 then '' when zwkmzd_js=2 then substring(zwkmzd_kmbh,1,4) when zwkmzd_js=3 then substring(zwkmzd_kmbh,1,7) when zwkmzd_js=4 then substring(zwkmzd_kmbh,1,10) else '' end)  parentguid, 0 isclass3,0 isclass4,0 isclass5,(case when zwkmzd_xjkm=1 then 1 else 0 end) iscashaccount,(case when zwkmzd_xjkm=2 then 1 else 0 end) isbankaccount  from " + DBUser + "ZWKMZD" + objYear + " where (isnull(zwkmzd_dwbh,'')='' or zwkmzd_dwbh='" + strOrgCode + "') and (zwkmzd_dwbh+' '+zwkmzd_kmbh) not in(select zwkmzd_dwbh+' '+zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where isnull(zwkmzd_dwbh,'')='' and zwkmzd_kmbh in(select zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where zwkmzd_dwbh='" + strOrgCode + "'))";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConnStr;
            ht["QueryInfo"] = strSQL;
            // The query and the source connection string go to the Voucher facade in one
            // hashtable. On error the method stops before anything is written.
            DataTable dt = objAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetLCTableInfo", ht) as DataTable;
            if (objAccesser.HasError)
            {
                ShowMessage(objAccesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList lst = new ArrayList();
            // This DELETE comes first in the batch, so rows from an earlier import of the same
            // organization are removed before the fresh rows are inserted.
            lst.Add("DELETE FROM account_org WHERE ORGGUID='" + EscapeSqlText(drv["GUID"].ToString()) + "'");
            // ORGGUID is the first column. Each row's values below follow it in exactly the order
            // of this column list.
            strSQL = "Insert Into account_org (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount) ";
            strSQL += " values (";
            System.Text.StringBuilder strParam = new System.Text.StringBuilder();
            // One INSERT per source row. Text fields are quoted and escaped. Numeric fields are
            // appended unquoted, so each must hold a value in the source row, since DBNull turns
            // into an empty string here.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A new builder per row, so no values carry over from the previous account.
                strParam = new System.Text.StringBuilder();
                strParam.Append("'" + EscapeSqlText(dt.Rows[i]["guid"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["code"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["name"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["fullname"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["isforbidden"].ToString());
                strParam.Append("," + dt.Rows[i]["flevel"].ToString());
                strParam.Append("," + dt.Rows[i]["isdetail"].ToString());
                strParam.Append("," + dt.Rows[i]["direction"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["accountnatureguid"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["issupplier"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["accounttypeguid"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["iscustomer"].ToString());
                strParam.Append("," + dt.Rows[i]["isdepartment"].ToString());
                strParam.Append("," + dt.Rows[i]["isemployee"].ToString());
                strParam.Append("," + dt.Rows[i]["ismateriel"].ToString());
                strParam.Append("," + dt.Rows[i]["isclass1"].ToString());
                strParam.Append("," + dt.Rows[i]["isclass2"].ToString());
                strParam.Append("," + dt.Rows[i]["isquantity"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["quantityunit"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["ismultcurrency"].ToString());
                strParam.Append("," + dt.Rows[i]["isallcurrency"].ToString());
                strParam.Append("," + dt.Rows[i]["iscalcexchange"].ToString());
                strParam.Append("," + dt.Rows[i]["iscalcinterest"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["debitaccountguid"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["creditaccountguid"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["isprofitloss"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["profitlossaccountguid"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["lossdirection"].ToString());
                string strDate = "";
                // A null or empty start date is written as SQL null. Otherwise the text is passed
                // to to_date with the yyyy-MM-dd pattern, so it must already be in that form.
                if (dt.Rows[i]["startdate"] == null || dt.Rows[i]["startdate"] == DBNull.Value)
                    strDate = "";
                else
                    strDate = dt.Rows[i]["startdate"].ToString();
                if (strDate.Length == 0)
                    strParam.Append(",null");
                else
                    strParam.Append(",to_date('" + EscapeSqlText(dt.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");
                strParam.Append("," + dt.Rows[i]["iscash"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["helpcode"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["parentguid"].ToString()) + "'");
                strParam.Append("," + dt.Rows[i]["isclass3"].ToString());
                strParam.Append("," + dt.Rows[i]["isclass4"].ToString());
                strParam.Append("," + dt.Rows[i]["isclass5"].ToString());
                strParam.Append("," + dt.Rows[i]["iscashaccount"].ToString());
                strParam.Append("," + dt.Rows[i]["isbankaccount"].ToString());
                // The escaped GUID of the settings row becomes ORGGUID, followed by the row's
                // values and the closing parenthesis.
                lst.Add(strSQL + "'" + EscapeSqlText(drv["GUID"].ToString()) + "'," + strParam.ToString() + ")");
            }
            // An empty result string is treated as success; any other text is shown as the error
            // and the flag phase is skipped.
            string strError = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", lst).ToString();
            if (strError.Length == 0)
            {
                // Reads the ten external class codes and, for each, a pipe-separated descriptor:
                // the local flag, name and code column names plus the configured name. For slot 2
                // the descriptor is "IsClass2|ClassName2|ClassCode2|" followed by FCLASSNAME2.
                strSQL = "SELECT FCLASS1,FCLASS2,FCLASS3,FCLASS4,FCLASS5,FCLASS6,FCLASS7,FCLASS8,FCLASS9,FCLASS10,'IsClass1|ClassName1|ClassCode1|'+FCLASSNAME1,'IsClass2|ClassName2|ClassCode2|'+FCLASSNAME2,'IsClass3|ClassName3|ClassCode3|'+FCLASSNAME3,'IsClass4|ClassName4|ClassCode4|'+FCLASSNAME4,'IsClass5|ClassName5|ClassCode5|'+FCLASSNAME5,'IsClass6|ClassName6|ClassCode6|'+FCLASSNAME6,'IsClass7|ClassName7|ClassCode7|'+FCLASSNAME7,'IsClass8|ClassName8|ClassCode8|'+FCLASSNAME8,'IsClass9|ClassName9|ClassCode9|'+FCLASSNAME9,'IsClass10|ClassName10|ClassCode10|'+FCLASSNAME10 FROM VOUCHERINTERFACESETTING WHERE GUID='" + strAccountBookGUID + "'";
                DataTable dtSetting = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", strSQL) as DataTable;
                Dictionary<string, string> dicSetting = new Dictionary<string, string>();
                // The catch stops the import after the accounts have already been inserted. It is
                // reached by a missing settings row (Rows[0] fails), a null table, or two slots
                // with the same external code (Dictionary.Add throws on a duplicate key).
                try
                {
                    // The result has ten code columns followed by ten descriptor columns, so
                    // column i pairs with column i + Count/2 (0 with 10, 1 with 11, and so on). A
                    // pair is kept only when the code is set and the descriptor splits into four
                    // non-empty parts, which requires a non-empty name. For example, FCLASS2 = "2"
                    // with name "X" gives dicSetting["2"] = "IsClass2|ClassName2|ClassCode2|X".
                    for (int i = 0; i < dtSetting.Columns.Count / 2; i++)
                    {
                        if (!string.IsNullOrEmpty(dtSetting.Rows[0][i].ToString()) && dtSetting.Rows[0][i + dtSetting.Columns.Count / 2].ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length == 4)
                        {
                            dicSetting.Add(dtSetting.Rows[0][i].ToString(), dtSetting.Rows[0][i + dtSetting.Columns.Count / 2].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage("请维护好核算项目对应关系!错误信息：" + ex.Message);
                    this.Cursor = Cursors.Default;
                    return;
                }

                strSQL = "select T1.ZWHSGX_KMBH,T1.ZWHSGX_BMHS,T1.ZWHSGX_GRHS,T1.ZWHSGX_DWHS,T1.ZWHSGX_CPHS,T1.ZWHSGX_ZXHS,T1.ZWHSGX_YSPZ,T1.ZWHSGX_NBJY,T1.ZWHSGX_YWXZ,T1.ZWHSGX_HSSL,T1.ZWHSGX_HSWB,T1.ZWHSGX_WBBH,T1.ZWHSGX_ZYGS,T1.ZWHSGX_XX01,T1.ZWHSGX_XX02,T1.ZWHSGX_XX03,T1.ZWHSGX_KZFX,T1.ZWHSGX_LRDFDW,T1.ZWHSGX_LRDWLX,T1.ZWHSGX_JZYE,T1.ZWHSGX_CZKZ from " + DBUser + "ZWHSGX" + objYear + " T1 INNER JOIN (SELECT ZWKMZD_KMBH FROM " + DBUser + "ZWKMZD" + objYear + " WHERE (zwkmzd_dwbh='" + strOrgCode + "' OR ZWKMZD_DWBH='') and (zwkmzd_dwbh+' '+zwkmzd_kmbh) not in(select zwkmzd_dwbh+' '+zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where isnull(zwkmzd_dwbh,'')='' and zwkmzd_kmbh in(select zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where zwkmzd_dwbh='" + strOrgCode + "'))) T2  ON T1.ZWHSGX_KMBH=T2.ZWKMZD_KMBH WHERE T1.ZWHSGX_DWBH='" + strOrgCode + "' order by T1.ZWHSGX_KMBH";
                // Reads the source's auxiliary assignment per account for this organization,
                // ordered by account code. It joins the same shared-versus-own account filter as
                // the account query, so only codes that were just imported are returned, together
                // with their balance direction.
                strSQL = "select T2.ZWKMZD_YEFX,T1.ZWHSGX_KMBH,T1.ZWHSGX_BMHS,T1.ZWHSGX_GRHS,T1.ZWHSGX_DWHS,T1.ZWHSGX_CPHS,T1.ZWHSGX_ZXHS,T1.ZWHSGX_YSPZ,T1.ZWHSGX_NBJY,T1.ZWHSGX_YWXZ,T1.ZWHSGX_HSSL,T1.ZWHSGX_HSWB,T1.ZWHSGX_WBBH,T1.ZWHSGX_ZYGS,T1.ZWHSGX_XX01,T1.ZWHSGX_XX02,T1.ZWHSGX_XX03,T1.ZWHSGX_KZFX,T1.ZWHSGX_LRDFDW,T1.ZWHSGX_LRDWLX,T1.ZWHSGX_JZYE,T1.ZWHSGX_CZKZ from " + DBUser + "ZWHSGX" + objYear + " T1 INNER JOIN (SELECT ZWKMZD_KMBH,ZWKMZD_YEFX FROM " + DBUser + "ZWKMZD" + objYear + " WHERE (zwkmzd_dwbh='" + strOrgCode + "' OR ZWKMZD_DWBH='') and (zwkmzd_dwbh+' '+zwkmzd_kmbh) not in(select zwkmzd_dwbh+' '+zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where isnull(zwkmzd_dwbh,'')='' and zwkmzd_kmbh in(select zwkmzd_kmbh from " + DBUser + "ZWKMZD" + objYear + " where zwkmzd_dwbh='" + strOrgCode + "'))) T2  ON T1.ZWHSGX_KMBH=T2.ZWKMZD_KMBH WHERE T1.ZWHSGX_DWBH='" + strOrgCode + "' order by T1.ZWHSGX_KMBH";
                // Only the query changes; the hashtable keeps the same ConnStr.
                ht["QueryInfo"] = strSQL;
                // blLocal selects the in-process helper instead of the remote Voucher facade for
                // this fetch.
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(ht);
                }
                else
                    dt = objAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                if (objAccesser.HasError)
                    ShowMessage(objAccesser.Error.Message);
                else
                {
                    // The first batch has already run, so the list is emptied and reused for
                    // UPDATE statements only.
                    lst.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strSQL = "";
                        // Account 1405003 is special-cased: issupplier and ISCLASS2 are set to 1
                        // regardless of its assignment columns.
                        if (dt.Rows[i]["ZWHSGX_KMBH"].ToString().Trim().Length > 0 && dt.Rows[i]["ZWHSGX_KMBH"].ToString().Trim() == "1405003")
                        {
                            strSQL = "UPDATE ACCOUNT_org SET issupplier=1,ISCLASS2=1 WHERE GUID='" + EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()) + "' and orgguid='" + EscapeSqlText(drv["Guid"].ToString()) + "'";
                            lst.Add(strSQL);
                        }
                        // Each of these four columns maps to a fixed external code: BMHS to "2",
                        // GRHS to "3", DWHS to "1" and CPHS to "4". When the column is "1" and
                        // that code has a descriptor, the parts fill the template: part 0 is set
                        // to 1, part 1 gets the name (part 3), and part 2 gets the code. For
                        // example, dicSetting["2"] = "IsClass2|ClassName2|ClassCode2|X" and
                        // account 660201 give SET IsClass2=1,ClassName2='X',ClassCode2='2' WHERE
                        // GUID='660201'.
                        if (dt.Rows[i]["ZWHSGX_BMHS"].ToString().Trim().Length > 0 && dt.Rows[i]["ZWHSGX_BMHS"].ToString().Trim() == "1" && dicSetting.ContainsKey("2"))
                        {
                            // Parts 0, 1 and 2 are column names and go in unquoted. The name and
                            // the account code are quoted literals. Rows are matched by orgguid =
                            // strAccountBookGUID, the escaped guid of the settings row.
                            strSQL = string.Format("UPDATE ACCOUNT_org SET {0}=1,{1}='{2}',{3}='{4}' WHERE GUID='{5}' and orgguid='{6}'", dicSetting["2"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0], dicSetting["2"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1], EscapeSqlText(dicSetting["2"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[3]), dicSetting["2"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[2], "2", EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()), strAccountBookGUID);
                            lst.Add(strSQL);
                        }
                        if (dt.Rows[i]["ZWHSGX_GRHS"].ToString().Trim().Length > 0 && dt.Rows[i]["ZWHSGX_GRHS"].ToString().Trim() == "1" && dicSetting.ContainsKey("3"))
                        {
                            strSQL = string.Format("UPDATE ACCOUNT_org SET {0}=1,{1}='{2}',{3}='{4}' WHERE GUID='{5}' and orgguid='{6}'", dicSetting["3"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0], dicSetting["3"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1], EscapeSqlText(dicSetting["3"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[3]), dicSetting["3"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[2], "3", EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()), strAccountBookGUID);
                            lst.Add(strSQL);
                        }
                        if (dt.Rows[i]["ZWHSGX_DWHS"].ToString().Trim().Length > 0 && dt.Rows[i]["ZWHSGX_DWHS"].ToString().Trim() == "1" && dicSetting.ContainsKey("1"))
                        {
                            strSQL = string.Format("UPDATE ACCOUNT_org SET {0}=1,{1}='{2}',{3}='{4}' WHERE GUID='{5}' and orgguid='{6}'", dicSetting["1"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0], dicSetting["1"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1], EscapeSqlText(dicSetting["1"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[3]), dicSetting["1"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[2], "1", EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()), strAccountBookGUID);
                            lst.Add(strSQL);
                        }
                        if (dt.Rows[i]["ZWHSGX_CPHS"].ToString().Trim().Length > 0 && dt.Rows[i]["ZWHSGX_CPHS"].ToString().Trim() == "1" && dicSetting.ContainsKey("4"))
                        {
                            strSQL = string.Format("UPDATE ACCOUNT_org SET {0}=1,{1}='{2}',{3}='{4}' WHERE GUID='{5}' and orgguid='{6}'", dicSetting["4"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0], dicSetting["4"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1], EscapeSqlText(dicSetting["4"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[3]), dicSetting["4"].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[2], "4", EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()), strAccountBookGUID);
                            lst.Add(strSQL);
                        }
                        // ZWHSGX_ZXHS holds a comma-separated list of external codes. Each code
                        // found in dicSetting yields its own UPDATE, with that code written as the
                        // ClassCode value; unknown codes are skipped. For example, "5,7" with only
                        // "7" configured gives one UPDATE using the descriptor stored under "7".
                        if (dt.Rows[i]["ZWHSGX_ZXHS"].ToString().Trim().Length > 0)
                        {
                            string strItem = dt.Rows[i]["ZWHSGX_ZXHS"].ToString().Trim();
                            string[] arrItem = strItem.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < arrItem.Length; j++)
                            {
                                if (!dicSetting.ContainsKey(arrItem[j]))
                                    continue;
                                strSQL = string.Format("UPDATE ACCOUNT_org SET {0}=1,{1}='{2}',{3}='{4}' WHERE GUID='{5}' and orgguid='{6}'", dicSetting[arrItem[j]].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0], dicSetting[arrItem[j]].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[1], EscapeSqlText(dicSetting[arrItem[j]].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[3]), dicSetting[arrItem[j]].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[2], EscapeSqlText(arrItem[j]), EscapeSqlText(dt.Rows[i]["ZWHSGX_KMBH"].ToString()), strAccountBookGUID);
                                lst.Add(strSQL);
                            }
                        }
                    }
                    // The flag batch runs as a separate call, and its result alone decides the
                    // final message.
                    strError = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", lst).ToString();
                    if (strError.Length == 0)
                    {
                        ShowMessage("导入成功!");
                    }
                    else
                    {
                        ShowMessage(strError);
                    }
                }

            }
            else
                ShowMessage(strError);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 导入科目信息
        /// </summary>
        private void ImportNCAccount(DataRowView drv)
        {
            // Unlike the first method, this one puts the inserts and the class-flag updates in a
            // single batch. Once the wait cursor is set, it is reset on every return path.
            NetAccesser objAccesser = new NetAccesser(facadeURL, linkType);
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;
            string strOrgCode = "";
            strOrgCode = drv["OrgCode"].ToString();
            string strConnStr = drv["ConnString"].ToString();
            // Without a source connection string the import is refused and account_org is left
            // unchanged.
            if (strConnStr.Trim() == string.Empty || strConnStr.Trim().Length == 0)
            {
                ShowMessage("凭证接口设置的连接字符串未维护，不允许导入，可手动维护科目表!");
                this.Cursor = Cursors.Default;
                return;
            }

            //取得凭证接口中辅助项与我方辅助项之间的对应关系
            string strSQL = "select FCLASS1,FCLASS2,FCLASS3,FCLASS4,FCLASS5,FCLASS6,FCLASS7,FCLASS8,FCLASS9,FCLASS10 FROM  voucherinterfacesetting WHERE GUID='" + EscapeSqlText(drv["GUID"].ToString()) + "'";
            NetAccesser objAccess = new NetAccesser(facadeURL, linkType);
            Hashtable hshMap = objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetList", strSQL) as Hashtable;
            string strClass1 = "";
            string strClass2 = "";
            string strClass3 = "";
            string strClass4 = "";
            string strClass5 = "";
            string strClass6 = "";
            string strClass7 = "";
            string strClass8 = "";
            string strClass9 = "";
            string strClass10 = "";
            if (hshMap.Count > 0)
            {
                strClass1 = hshMap["FCLASS1"].ToString();
                strClass2 = hshMap["FCLASS2"].ToString();
                strClass3 = hshMap["FCLASS3"].ToString();
                strClass4 = hshMap["FCLASS4"].ToString();
                strClass5 = hshMap["FCLASS5"].ToString();
                strClass6 = hshMap["FCLASS6"].ToString();
                strClass7 = hshMap["FCLASS7"].ToString();
                strClass8 = hshMap["FCLASS8"].ToString();
                strClass9 = hshMap["FCLASS9"].ToString();
                strClass10 = hshMap["FCLASS10"].ToString();
            }
            string strError = "";

            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                strSQL = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                strSQL = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            object objYear = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "GetValue", strSQL);
            if (objYear == null || objYear == DBNull.Value) objYear = "0";

            // Besides the query, the request carries OrgCode, Path1 and Path2 from the settings
            // row. DataBaseType is fixed to ORACLE, which matches the substr function used in the
            // query.
            Hashtable ht = new Hashtable();
            ht["OrgCode"] = drv["OrgCode"].ToString();
            ht["Path1"] = drv["Path1"].ToString();
            ht["Path2"] = drv["Path2"].ToString();
            // Reads every row of V_kmb ordered by code. Parent codes follow the same rule by
            // level: 4, 7 or 10 characters. FZCODE and FZNAME carry the account's auxiliary codes
            // and names. ISDETAIL is always 0 and ACCOUNTTYPEGUID always '01' in this result.
            strSQL = "SELECT KMCODE GUID,KMCODE CODE,KMNAME NAME,KMNAME FULLNAME,0 ISFORBIDDEN,ACCLEV FLEVEL,0 ISDETAIL,BALANORIENT DIRECTION,'' ACCOUNTNATUREGUID,'01' ACCOUNTTYPEGUID,0 BITEM,'' CLASS1ITEM,0 ISQUANTITY,'' QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,0 ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN ACCLEV=1 THEN '' WHEN ACCLEV=2 THEN substr(KMCODE,1,4) WHEN ACCLEV=3 THEN substr(KMCODE,1,7) WHEN ACCLEV=4 THEN substr(KMCODE,1,10) ELSE '' END)  PARENTGUID,0 ISCASHACCOUNT,FZCODE,FZNAME,0 ISBANKACCOUNT FROM  V_kmb ORDER BY KMCODE";
            ht["ConnStr"] = strConnStr;
            ht["QueryInfo"] = strSQL;
            ht["DataBaseType"] = "ORACLE";
            DataTable dt = new DataTable();
            if (blLocal)
            {
                dt = local.GetCWTableInfo(ht);
            }
            else
                dt = objAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (objAccesser.HasError)
            {
                ShowMessage(objAccesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList lst = new ArrayList();
            // Same replace behaviour as the other import: all of the organization's rows are
            // deleted ahead of the new inserts in the same batch.
            lst.Add("DELETE FROM account_org WHERE ORGGUID='" + EscapeSqlText(drv["GUID"].ToString()) + "'");
            // This column list also has devreserveaccountguid, classcode and classname. The values
            // appended below must stay in exactly this order.
            strSQL = "Insert Into account_org (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,devreserveaccountguid,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount,classcode,classname) ";
            strSQL += " values (";
            System.Text.StringBuilder strParam = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strParam = new System.Text.StringBuilder();
                // guid and code both take the source CODE, and name and fullname both take NAME.
                // Most flag columns are written as a literal 0 or '' rather than read from the
                // row.
                strParam.Append("'" + EscapeSqlText(dt.Rows[i]["CODE"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["CODE"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["NAME"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["NAME"].ToString()) + "'");
                strParam.Append("," + 0);
                strParam.Append("," + dt.Rows[i]["FLEVEL"].ToString());
                strParam.Append("," + dt.Rows[i]["ISDETAIL"].ToString());
                strParam.Append("," + dt.Rows[i]["DIRECTION"].ToString());
                strParam.Append(",''");
                strParam.Append("," + 0);
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["ACCOUNTTYPEGUID"].ToString()) + "'");
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + dt.Rows[i]["ISQUANTITY"].ToString());
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["QUANTITYUNIT"].ToString()) + "'");
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append(",''");
                strParam.Append(",''");
                strParam.Append("," + 0);
                strParam.Append(",''");
                strParam.Append("," + 0);
                // strDate is never filled, so startdate is always inserted as null.
                string strDate = "";
                strDate = "";
                if (strDate.Length == 0)
                    strParam.Append(",null");
                else
                    strParam.Append(",to_date('" + EscapeSqlText(dt.Rows[i]["startdate"].ToString()) + "','yyyy-MM-dd')");
                strParam.Append("," + dt.Rows[i]["iscash"].ToString());
                strParam.Append(",''");
                strParam.Append(",''");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["PARENTGUID"].ToString()) + "'");
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                strParam.Append("," + 0);
                // iscashaccount and isbankaccount both take the row's iscash value, the same value
                // written to iscash above.
                strParam.Append("," + dt.Rows[i]["iscash"].ToString());
                strParam.Append("," + dt.Rows[i]["iscash"].ToString());
                // classcode and classname receive the raw FZCODE and FZNAME lists.
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["FZCODE"].ToString()) + "'");
                strParam.Append(",'" + EscapeSqlText(dt.Rows[i]["FZNAME"].ToString()) + "'");

                // Each comma-separated code in FZCODE is compared with FClass1 to FClass10 of the
                // settings row. A match produces IsClassN=1, with both ClassNameN and ClassCODEN
                // set to the code itself. If one code equals several FClass values, the last
                // matching slot wins because each if overwrites strFC1. For example, FZCODE "A,B"
                // with FClass1 = "A" and FClass3 = "B" gives
                // IsClass1=1,ClassName1='A',ClassCODE1='A',IsClass3=1,ClassName3='B',ClassCODE3='B'.
                string strFC = dt.Rows[i]["FZCODE"].ToString();
                string strUP = "";
                if (strFC.Trim().Length > 0)
                {
                    string[] arrFC = strFC.Split(new char[] { ',' });
                    for (int k = 0; k < arrFC.Length; k++)
                    {
                        string strFC1 = "";
                        string strFCValue = EscapeSqlText(arrFC[k]);

                        if (drv["FClass1"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass1=1,ClassName1='" + strFCValue + "',ClassCODE1='" + strFCValue + "'";
                        }
                        if (drv["FClass2"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass2=1,ClassName2='" + strFCValue + "',ClassCODE2='" + strFCValue + "'";
                        }
                        if (drv["FClass3"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass3=1,ClassName3='" + strFCValue + "',ClassCODE3='" + strFCValue + "'";
                        }
                        if (drv["FClass4"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass4=1,ClassName4='" + strFCValue + "',ClassCODE4='" + strFCValue + "'";
                        }
                        if (drv["FClass5"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass5=1,ClassName5='" + strFCValue + "',ClassCODE5='" + strFCValue + "'";
                        }
                        if (drv["FClass6"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass6=1,ClassName6='" + strFCValue + "',ClassCODE6='" + strFCValue + "'";
                        }
                        if (drv["FClass7"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass7=1,ClassName7='" + strFCValue + "',ClassCODE7='" + strFCValue + "'";
                        }
                        if (drv["FClass8"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass8=1,ClassName8='" + strFCValue + "',ClassCODE8='" + strFCValue + "'";
                        }
                        if (drv["FClass9"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass9=1,ClassName9='" + strFCValue + "',ClassCODE9='" + strFCValue + "'";
                        }
                        if (drv["FClass10"].ToString() == arrFC[k])
                        {
                            strFC1 = "IsClass10=1,ClassName10='" + strFCValue + "',ClassCODE10='" + strFCValue + "'";
                        }
                        // A code with no match leaves strFC1 empty and adds nothing. A separator
                        // is added only between non-empty parts.
                        if (strUP.Length == 0)
                            strUP = strFC1;
                        else
                        {
                            if (strFC1.Trim().Length > 0)
                                strUP = strUP + "," + strFC1;
                        }
                    }
                    if (strUP.Length > 0)
                    {
                        if (strUP.Substring(strUP.Length - 1) == ",")
                            strUP = strUP.Substring(0, strUP.Length - 1);
                        // When no code matched, strUP stays empty and no UPDATE is generated for
                        // that account.
                        strUP = "Update Account_Org Set " + strUP + " Where OrgGuid='" + EscapeSqlText(drv["GUID"].ToString()) + "' And GUID='" + EscapeSqlText(dt.Rows[i]["CODE"].ToString()) + "'";
                    }
                }
                // The INSERT is queued before its UPDATE, so the update finds the row within the
                // same batch.
                lst.Add(strSQL + "'" + EscapeSqlText(drv["GUID"].ToString()) + "'," + strParam.ToString() + ")");
                if (strUP.Length > 0)
                    lst.Add(strUP);
            }
            // The whole batch (delete, inserts and updates) runs in one call, and an empty result
            // is treated as success.
            strError = objAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", lst).ToString();
            if (strError.Length == 0)
            {
                ShowMessage("导入成功!");
            }
            else
            {
                ShowMessage(strError);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string. For example, a'b becomes a''b and is written as 'a''b'.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
    }
}
