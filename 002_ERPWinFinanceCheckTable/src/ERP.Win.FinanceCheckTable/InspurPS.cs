/*
 * Imports voucher types and the chart of accounts from an external finance database into
 * organisation-scoped local tables, VOUCHERTYPE_org and account_org. Each import reads the source
 * rows either in-process through a LocalVoucher or remotely through a NetAccesser call, as chosen
 * by BlLocal. It then builds one list of SQL statements that first deletes the organisation's
 * existing rows and then inserts the fetched ones, and sends that list to ExecSQLList in a single
 * call. The organisation comes from a DataRowView carrying GUID and ConnString columns, and
 * results are shown in message boxes rather than returned. DBUser and BlLocal are read on every
 * call, so set them before importing.
 */
using System;
using System.Text;
using ERP.Facade.VoucherFacade;
using System.Data;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common.Win;
using System.Collections;

namespace ERP.Win.FinanceCheckTable
{
    class InspurPS
    {
        public ERP.Facade.VoucherFacade.LocalVoucher LocalFacade { get; set; }
        /// <summary>
        /// Concatenated as-is in front of every source table name (ZWPZLX, ZWKMZD), so it must
        /// include any separator the source database needs before the table name; null or empty
        /// leaves the names unqualified, since null concatenates as an empty string in C#.
        /// </summary>
        public string DBUser { get; set; }
        /// <summary>
        /// When true, source queries run in-process through the local LocalVoucher; when false they
        /// go through NetAccesser to the Voucher service.
        /// </summary>
        public bool BlLocal { get; set; }


        /// <summary>
        /// Endpoint and link type for every NetAccesser the import methods create; set once by the
        /// constructor.
        /// </summary>
        public string facadeURL = string.Empty;
        public emLinkType linkType = emLinkType.LocalHost;
        /// <summary>
        /// In-process facade, used only when BlLocal is true.
        /// </summary>
        ERP.Facade.VoucherFacade.LocalVoucher local = new LocalVoucher();
        /// <summary>
        /// Used only to show message boxes; never displayed as a form itself.
        /// </summary>
        FormBase romensForm = new FormBase();//用来弹出消息提示框

        public InspurPS(string facadeURL, emLinkType linkType)
        {
            this.facadeURL = facadeURL;
            this.linkType = linkType;

        }


        #region 导入凭证种类
        /// <summary>
        /// Replaces the voucher types of the organisation in drv with those read from the source
        /// table ZWPZLX. drv must not be null and must have OrgCode, ConnString and GUID columns,
        /// because it is indexed without a check. Always returns an empty string; success or
        /// failure is reported in a message box.
        /// </summary>
        public string ImportPZZ(DataRowView drv)
        {
            // A new accesser per call, so error state from an earlier import is not carried into
            // this one.
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            string theOrgCode = "";
            theOrgCode = drv["OrgCode"].ToString();
            // Connection string of the source finance database; passed on as ConnStr so the query
            // runs there and not against the local database.
            string ConnString = drv["ConnString"].ToString();

            //查询ZY2005 所有凭证
            string theSql = "";
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                theSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                theSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            object dbYear = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", theSql);
            if (dbYear == null || dbYear == DBNull.Value) dbYear = "0";
            // GUID and CODE both alias ZWPZLX_LXBH, so a type numbered 01 ends up locally with
            // GUID '01' and CODE '01'.
            theSql = "SELECT ZWPZLX_LXBH GUID,ZWPZLX_LXBH CODE,ZWPZLX_LXMC NAME,ZWPZLX_PZZ FROM " + DBUser + "ZWPZLX  ORDER BY ZWPZLX_LXBH";

            // Both fetch paths take the same Hashtable: ConnStr names the source database and
            // QueryInfo carries the SQL text.
            Hashtable theSqlParameters = new Hashtable();
            theSqlParameters["ConnStr"] = ConnString;
            theSqlParameters["QueryInfo"] = theSql;
            DataTable dt = new DataTable();
            if (BlLocal)
            {
                dt = local.GetCWTableInfo(theSqlParameters);
            }
            else
                dt = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", theSqlParameters) as DataTable;

            // The local table is touched only after a successful fetch; on failure the existing
            // voucher types stay as they were.
            if (na.HasError == false)
            {
                ArrayList arylstCmd = new ArrayList();
                // The delete goes first in the same list, so re-running the import replaces the
                // organisation's rows instead of adding duplicates.
                arylstCmd.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString() + "'");
                theSql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
                theSql += " values (";
                StringBuilder theSb = new StringBuilder();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    theSb = new StringBuilder();
                    // Values follow the column order GUID, CODE, NAME; the GUID value is written
                    // twice, which is correct for CODE because both come from ZWPZLX_LXBH. Single
                    // quotes are doubled so a name such as O'Neil stays inside the SQL literal.
                    theSb.Append("'" + dt.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["GUID"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["NAME"].ToString().Replace("'", "''") + "'");
                    // The organisation GUID fills orgguid ahead of the three row values, giving
                    // for example values ('ORG','01','01','name').
                    arylstCmd.Add(theSql + "'" + drv["GUID"].ToString() + "'," + theSb.ToString() + ")");
                }
                string err;
                // The code treats an empty result as success and any other text as the error to
                // show; the delete and all inserts travel in this one list.
                err = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
                if (err.Length > 0)
                {
                    romensForm.ShowMessage(err);
                }
                else
                {
                    romensForm.ShowMessage("导入成功！");
                }
            }
            else
            {
                romensForm.ShowMessage(na.Error.Message);
            }
            return string.Empty;
        }
        #endregion

        #region 导入科目
        /// <summary>
        /// Replaces the organisation's chart of accounts in account_org with the accounts of the
        /// source table ZWKMZD, then marks accounts with the auxiliary accounting classes chosen in
        /// drv's FClass1 to FClass10 columns. Returns at once when drv is null. Each step reports
        /// its outcome in a message box, and if the insert batch fails the class step is skipped.
        /// </summary>
        public void ImportAccount(DataRowView drv)
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            if (drv == null) return;


            string theOrgCode = "";
            theOrgCode = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();

            //查询ZY2005 所有科目
            string theSql = "";
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                theSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            else
                theSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            object dbYear = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", theSql);
            if (dbYear == null || dbYear == DBNull.Value) dbYear = "0";
            // Maps each source account onto the local account_org layout: columns with no source
            // counterpart are filled with constants (0 or empty), and the account number doubles
            // as guid and code. parentguid comes from the level: the prefix lengths 4, 7 and 10
            // for levels 2, 3 and 4 fit a 4-3-3-3 code layout, so level-3 account 1002001001 gets
            // parent 1002001 and level-1 accounts get an empty parent.
            theSql = "select zwkmzd_kmbh guid,zwkmzd_kmbh code,zwkmzd_kmmc name,zwkmzd_kmmc fullname,0 isforbidden,zwkmzd_js flevel,zwkmzd_mx isdetail,zwkmzd_yefx direction,'' accountnatureguid,0 issupplier,zwkmzd_sx accounttypeguid,0 iscustomer,0 isdepartment,0 isemployee,0 ismateriel,0 isclass1,0 isclass2,0 isquantity,'' quantityunit,0 ismultcurrency,0 isallcurrency,0 iscalcexchange,0 iscalcinterest,'' debitaccountguid,'' creditaccountguid,0 isprofitloss,'' profitlossaccountguid,0 lossdirection,null startdate,0 iscash,'' devreserveaccontguid,zwkmzd_zjm helpcode,(case when zwkmzd_js=1 then '' when zwkmzd_js=2 then substring(zwkmzd_kmbh,1,4) when zwkmzd_js=3 then substring(zwkmzd_kmbh,1,7) when zwkmzd_js=4 then substring(zwkmzd_kmbh,1,10) else '' end)  parentguid, 0 isclass3,0 isclass4,0 isclass5,(case when zwkmzd_xjkm=1 then 1 else 0 end) iscashaccount,(case when zwkmzd_xjkm=2 then 1 else 0 end) isbankaccount  from " + DBUser + "ZWKMZD";


            Hashtable theSqlParameters = new Hashtable();
            theSqlParameters["ConnStr"] = ConnString;
            theSqlParameters["QueryInfo"] = theSql;
            DataTable dt = null;
            if (BlLocal)
            {
                dt = local.GetCWTableInfo(theSqlParameters);
            }
            else
            {
                dt = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetLCTableInfo", theSqlParameters) as DataTable;

            }
            // A failed fetch returns before any delete is built, leaving the existing accounts
            // untouched.
            if (na.HasError)
            {
                romensForm.ShowMessage(na.Error.Message);
                return;
            }
            //开始写入本地
            ArrayList arylstCmd = new ArrayList();
            // Deleting first within the same batch makes the import a replacement for this
            // organisation rather than an append.
            arylstCmd.Add("DELETE FROM account_org WHERE ORGGUID='" + drv["GUID"].ToString() + "'");

            // The column order must match the order of the values appended below one for one;
            // adding a column means adding its value at the same position.
            theSql = "Insert Into account_org (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount) ";
            theSql += " values (";
            StringBuilder theSb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                theSb = new StringBuilder();
                // Text columns are quoted with single quotes doubled; flag and number columns are
                // appended bare, so they must hold numeric text such as flevel 2 or isdetail 1.
                theSb.Append("'" + dt.Rows[i]["guid"].ToString().Replace("'", "''") + "'");
                theSb.Append(",'" + dt.Rows[i]["code"].ToString().Replace("'", "''") + "'");
                theSb.Append(",'" + dt.Rows[i]["name"].ToString().Replace("'", "''") + "'");
                theSb.Append(",'" + dt.Rows[i]["fullname"].ToString().Replace("'", "''") + "'");
                theSb.Append("," + dt.Rows[i]["isforbidden"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["flevel"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isdetail"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["direction"].ToString() + "");
                // accountnatureguid, quantityunit and the other guid columns quoted without
                // doubling come from constant empty strings in the query.
                theSb.Append(",'" + dt.Rows[i]["accountnatureguid"].ToString() + "'");
                theSb.Append("," + dt.Rows[i]["issupplier"].ToString() + "");
                theSb.Append(",'" + dt.Rows[i]["accounttypeguid"].ToString().Replace("'", "''") + "'");
                theSb.Append("," + dt.Rows[i]["iscustomer"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isdepartment"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isemployee"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["ismateriel"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isclass1"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isclass2"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isquantity"].ToString() + "");
                theSb.Append(",'" + dt.Rows[i]["quantityunit"].ToString() + "'");
                theSb.Append("," + dt.Rows[i]["ismultcurrency"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isallcurrency"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["iscalcexchange"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["iscalcinterest"].ToString() + "");
                theSb.Append(",'" + dt.Rows[i]["debitaccountguid"].ToString() + "'");
                theSb.Append(",'" + dt.Rows[i]["creditaccountguid"].ToString() + "'");
                theSb.Append("," + dt.Rows[i]["isprofitloss"].ToString() + "");
                theSb.Append(",'" + dt.Rows[i]["profitlossaccountguid"].ToString() + "'");
                theSb.Append("," + dt.Rows[i]["lossdirection"].ToString() + "");
                // The query selects startdate as null for every account, so this always appends
                // null; the to_date branch is reached only if a date is returned.
                string startDate = "";
                if (dt.Rows[i]["startdate"] == null || dt.Rows[i]["startdate"] == DBNull.Value) startDate = ""; else startDate = dt.Rows[i]["startdate"].ToString();
                if (startDate.Length == 0) theSb.Append(",null"); else theSb.Append(",to_date('" + dt.Rows[i]["startdate"].ToString() + "','yyyy-MM-dd')");

                theSb.Append("," + dt.Rows[i]["iscash"].ToString() + "");
                theSb.Append(",'" + dt.Rows[i]["helpcode"].ToString().Replace("'", "''") + "'");
                theSb.Append(",'" + dt.Rows[i]["parentguid"].ToString().Replace("'", "''") + "'");
                theSb.Append("," + dt.Rows[i]["isclass3"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isclass4"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isclass5"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["iscashaccount"].ToString() + "");
                theSb.Append("," + dt.Rows[i]["isbankaccount"].ToString() + "");
                // Each insert starts with the organisation GUID for ORGGUID, the first column in
                // the list.
                arylstCmd.Add(theSql + "'" + drv["GUID"].ToString() + "'," + theSb.ToString() + ")");
            }
            string err;
            err = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
            if (err.Length == 0)
            {
                #region 更新核算类型设置科目

                // Lists the source account-class flags as one row per flag: ID 1 for ZWKMZD_DWWL,
                // 2 for ZWKMZD_BMHS, 3 for ZWKMZD_GRWL and 4 for ZWKMZD_ZXHS, each with a fixed
                // display name. An account with two flags set yields two rows.
                theSql = "SELECT zwkmzd_kmbh AS FACCOUNTID,zwkmzd_kmmc FAcctName, 1 AS ID, '往来单位' AS NAME FROM " + DBUser + "ZWKMZD WHERE ZWKMZD_DWWL = '1' " +
                         "UNION ALL " +
                         "SELECT zwkmzd_kmbh AS FACCOUNTID,zwkmzd_kmmc FAcctName, 2 AS ID, '部门' AS NAME FROM " + DBUser + "ZWKMZD WHERE ZWKMZD_BMHS = '1' " +
                         "UNION ALL " +
                         "SELECT zwkmzd_kmbh AS FACCOUNTID,zwkmzd_kmmc FAcctName, 3 AS ID, '职员' AS NAME FROM " + DBUser + "ZWKMZD WHERE ZWKMZD_GRWL = '1' " +
                         "UNION ALL " +
                         "SELECT zwkmzd_kmbh AS FACCOUNTID,zwkmzd_kmmc FAcctName, 4 AS ID, '专项' AS NAME FROM " + DBUser + "ZWKMZD WHERE ZWKMZD_ZXHS = '1' ";
                // Reuses the earlier parameters, so ConnStr still points at the same source
                // database and only the SQL text changes.
                theSqlParameters["QueryInfo"] = theSql;
                if (BlLocal)
                {
                    dt = local.GetCWTableInfo(theSqlParameters);
                }
                else
                    dt = na.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", theSqlParameters) as DataTable;

                if (na.HasError)
                    romensForm.ShowMessage(na.Error.Message);
                else
                {
                    // The list still holds the delete and inserts that already ran; clearing it
                    // keeps them from being executed a second time.
                    arylstCmd.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        theSql = "";
                        // FClass1 to FClass10 in drv hold the class ID assigned to each slot. When
                        // a row's ID equals slot n's ID, the account gets ISCLASSn=1 plus that
                        // class's code and name; for example FClass2 = 3 and an account with
                        // ZWKMZD_GRWL = '1' gives SET ISCLASS2=1, classCODE2='3', classname2='职员'.
                        // Each later match overwrites theSql, so when one ID sits in several
                        // slots, only the highest-numbered matching slot is written for that row.
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                        {
                            // The WHERE limits the update to this organisation's copy of the
                            // account, matched on the account number stored as GUID.
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + dt.Rows[i]["ID"].ToString() + "',classname1='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + dt.Rows[i]["ID"].ToString() + "',classname2='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + dt.Rows[i]["ID"].ToString() + "',classname3='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + dt.Rows[i]["ID"].ToString() + "',classname4='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + dt.Rows[i]["ID"].ToString() + "',classname5='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + dt.Rows[i]["ID"].ToString() + "',classname6='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + dt.Rows[i]["ID"].ToString() + "',classname7='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + dt.Rows[i]["ID"].ToString() + "',classname8='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + dt.Rows[i]["ID"].ToString() + "',classname9='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        if (dt.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                        {
                            theSql = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + dt.Rows[i]["ID"].ToString() + "',classname10='" + dt.Rows[i]["NAME"].ToString() + "' WHERE GUID='" + dt.Rows[i]["FACCOUNTID"].ToString().Replace("'", "''") + "' and orgguid='" + drv["Guid"].ToString() + "'";
                        }
                        arylstCmd.Add(theSql);
                    }
                    // All class updates run as one list; the message covers only this batch, since
                    // reaching here means the inserts succeeded.
                    err = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
                    if (err.Length == 0)
                    {
                        romensForm.ShowMessage("导入成功!");
                    }
                    else {
                        romensForm.ShowMessage(err);
                    }
                }
                #endregion
            }
            else
                romensForm.ShowMessage(err);
        }
        #endregion
    }
}
