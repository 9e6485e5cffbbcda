/*
 * Imports voucher groups, the chart of accounts and two kinds of lookup data into local tables,
 * reading the source through K3CloudInterFace. The constructor points that interface at the same
 * endpoint and link type used by the NetAccesser instances that write locally. Each import builds
 * a list of SQL statements that first deletes the existing rows and then inserts the fetched ones,
 * and sends it to ExecSQLList in one call. Organisation context comes from a DataRowView with
 * GUID, OrgCode and ConnString columns; outcomes are shown in message boxes and exceptions are
 * rethrown to the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using ERP.Facade.VoucherFacade;
using System.Collections;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common.Win;
using ERP.Win.K3Cloud;

namespace ERP.Win.FinanceCheckTable
{
    public class KINGDEE_CLOUD_IN
    {
        public ERP.Facade.VoucherFacade.LocalVoucher LocalFacade { get; set; }
        public string DBUser { get; set; }
        public bool BlLocal { get; set; }

        public string facadeURL = string.Empty;
        public emLinkType linkType = emLinkType.LocalHost;
        ERP.Facade.VoucherFacade.LocalVoucher local = new LocalVoucher();
        FormBase romensForm = new FormBase();//用来弹出消息提示框

        /// <summary>
        /// Source reader for every import here; configured by the constructor with facadeURL and
        /// linkType.
        /// </summary>
        K3CloudInterFace kci = new K3CloudInterFace();

        public KINGDEE_CLOUD_IN(string facadeURL, emLinkType linkType)
        {
            this.facadeURL = facadeURL;
            this.linkType = linkType;

            kci.FacadeURl = facadeURL;
            kci.LinkType = linkType;
        }

        #region 导入凭证种类
        /// <summary>
        /// Replaces voucher types with the voucher groups returned by VouchergroupQuery. Besides
        /// the organisation's rows in VOUCHERTYPE_org, the shared VOUCHERTYPE table is emptied
        /// completely and refilled, so the last organisation imported defines its contents. FNumber
        /// serves as both GUID and CODE, so a group numbered PRE001 is stored with GUID 'PRE001'
        /// and CODE 'PRE001'.
        /// </summary>
        public string ImportPZZ(DataRowView drv)
        {
            try
            {
                // Fetched before any statement is sent, so if the query throws, the method exits
                // with the local tables unchanged.
                DataTable dt = kci.VouchergroupQuery();
                
                NetAccesser na = new NetAccesser(facadeURL, linkType);

                string theOrgCode = "";
                theOrgCode = drv["OrgCode"].ToString();
                string ConnString = drv["ConnString"].ToString();

                

                string theSql = "";
                string theSql2 = "";
                StringBuilder theSb = new StringBuilder();
                if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                    theSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                else
                    theSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                object dbYear = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", theSql);
                if (dbYear == null || dbYear == DBNull.Value) dbYear = "0";

                ArrayList arylstCmd = new ArrayList();
                arylstCmd.Add("DELETE FROM VOUCHERTYPE_org WHERE ORGGUID='" + drv["GUID"].ToString() + "'");
                // Deletes every row, not only this organisation's, so the global table reflects
                // only the latest import.
                arylstCmd.Add("DELETE FROM VOUCHERTYPE");
                theSql = "Insert Into VOUCHERTYPE_org (orgguid,GUID,CODE,NAME) ";
                theSql += " values (";

                theSql2 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
                theSql2 += " values (";

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    theSb = new StringBuilder();
                    theSb.Append("'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "'");
                    arylstCmd.Add(theSql + "'" + drv["GUID"].ToString() + "'," + theSb.ToString() + ")");
                    // The same three values go into the global table, without the organisation
                    // GUID.
                    arylstCmd.Add(theSql2 + theSb.ToString() + ")");
                }
                string err;
                err = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
                if (err.Length > 0)
                {
                    romensForm.ShowMessage(err);
                }
                else
                {
                    romensForm.ShowMessage("导入成功！");
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 导入科目
        /// <summary>
        /// Rebuilds account_org for the organisation from Accountquery, then refreshes DATAITEM
        /// rows of type 1000 from FlexItemPtyQuery and of type 1001 from BankAcntQuery. The three
        /// batches run one after another, and an error in one does not stop the next. Error text
        /// from the batches and a bank-query exception are collected in err for one final message,
        /// while a flex-item exception is shown at once.
        /// </summary>
        public void ImportAccount(DataRowView drv)
        {
            try
            {
                NetAccesser na = new NetAccesser(facadeURL, linkType);

                if (drv == null) return;

                string theOrgCode = "";
                theOrgCode = drv["OrgCode"].ToString();
                string ConnString = drv["ConnString"].ToString();


                //查询金蝶 所有科目
                string theSql = "";
                if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                    theSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                else
                    theSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                object dbYear = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", theSql);
                if (dbYear == null || dbYear == DBNull.Value) dbYear = "0";

                DataTable dt = kci.Accountquery();

                //开始写入本地
                ArrayList arylstCmd = new ArrayList();
                arylstCmd.Add("DELETE FROM account_org WHERE ORGGUID='" + drv["GUID"].ToString() + "'");

                // Unlike the other importer, this insert also fills CLASSCODE and CLASSNAME, taken
                // from the account's flex item property.
                theSql = "Insert Into account_org (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount,CLASSCODE,CLASSNAME) ";
                theSql += " values (";
                ArrayList arrOther = new ArrayList();
                StringBuilder theSb = new StringBuilder();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    theSb = new StringBuilder();
                    theSb.Append("'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "'");
                    theSb.Append(",'" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "'");
                    // Most columns are constants; only the number, name, level, balance direction,
                    // parent, cash and bank flags and the flex property come from the query.
                    theSb.Append(",0");//isforbidden
                    theSb.Append("," + dt.Rows[i]["FLevel"].ToString() + "");//flevel
                    theSb.Append(",0");//isdetail

                    // Balance direction is inverted: an FDC of 'True' or '1' stores 0, and
                    // anything else, including '0', 'False' or empty, stores 1.
                    theSb.Append("," + ((dt.Rows[i]["FDC"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["FDC"].ToString().ToUpper() == "1") ? "0" : "1"));//direction
                    theSb.Append(",''");//accountnatureguid
                    theSb.Append(",0");//issupplier
                    theSb.Append(",''");//accounttypeguid
                    theSb.Append(",0");//iscustomer
                    theSb.Append(",0");//isdepartment
                    theSb.Append(",0");//isemployee
                    theSb.Append(",0");//ismateriel
                    theSb.Append(",0");//isclass1
                    theSb.Append(",0");//isclass2
                    theSb.Append(",0");//isquantity
                    theSb.Append(",''");//quantityunit
                    theSb.Append(",0");//ismultcurrency
                    theSb.Append(",0");//isallcurrency
                    theSb.Append(",0");//iscalcexchange
                    theSb.Append(",0");//iscalcinterest
                    theSb.Append(",''");//debitaccountguid
                    theSb.Append(",''");//creditaccountguid
                    theSb.Append(",0");//isprofitloss
                    theSb.Append(",''");//profitlossaccountguid
                    theSb.Append(",0");//lossdirection
                    theSb.Append(",null");//startdate
                    theSb.Append(",0");//iscash
                    // By position this empty value fills helpcode, the column that follows iscash
                    // in the insert list.
                    theSb.Append(",''");//devreserveaccontguid
                    theSb.Append(",'" + dt.Rows[i]["FParentID"].ToString().Replace("'", "''") + "'");//parentguid
                    theSb.Append(",0");//isclass3
                    theSb.Append(",0");//isclass4
                    theSb.Append(",0");//isclass5
                    // Cash and bank flags accept 'True' or '1' in any letter case and map every
                    // other value to 0.
                    theSb.Append("," + ((dt.Rows[i]["FISCASH"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["FISCASH"].ToString().ToUpper() == "1") ? "1" : "0"));//iscashaccount
                    theSb.Append("," + ((dt.Rows[i]["FISBANK"].ToString().ToUpper() == "TRUE" || dt.Rows[i]["FISBANK"].ToString().ToUpper() == "1") ? "1" : "0"));//isbankaccount

                    theSb.Append(",'" + dt.Rows[i]["FFlEXITEMPROPERTYNumber"].ToString().Replace("'", "''") + "'");//classcode
                    theSb.Append(",'" + dt.Rows[i]["FFlEXITEMPROPERTYName"].ToString().Replace("'", "''") + "'");//classname

                    arylstCmd.Add(theSql + "'" + drv["GUID"].ToString() + "'," + theSb.ToString() + ")");
                    //改为核算项目统一在此处理
                    arrOther = Account.GetAccountItemUpdateSql(facadeURL, linkType, drv, dt.Rows[i]["FNumber"].ToString(), dt.Rows[i]["FFlEXITEMPROPERTYNumber"].ToString(), dt.Rows[i]["FFlEXITEMPROPERTYName"].ToString());
                    foreach (string strSql in arrOther)
                    {
                        arylstCmd.Add(strSql);
                    }
                }
                string err;
                err = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
                // An error from the account batch is shown here and also kept in err, so the final
                // message repeats it together with any later errors.
                if (err.Length > 0)
                {
                    romensForm.ShowMessage(err);
                }

                //项目类别导入DATAITEM
                try
                {
                    // Clearing the list drops the already-executed account statements before the
                    // next batch is built.
                    theSb.Clear();
                    arylstCmd.Clear();
                    dt = kci.FlexItemPtyQuery();
                    // Type code 1000 marks flex item properties in DATAITEM; only those rows are
                    // deleted and refilled.
                    arylstCmd.Add("DELETE FROM DATAITEM WHERE DATAITEMTYPEGUID='1000'");
                    theSql = "Insert Into DATAITEM (DATAITEMTYPEGUID,CODE,NAME,HELPCODE,NOTES) ";
                    theSql += " values (";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        theSb = new StringBuilder();
                        theSb.Append("'1000'");
                        theSb.Append(",'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                        theSb.Append(",'" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "'");
                        // HELPCODE is computed in the database by dbo.fun_getPY from the name, so
                        // that function must exist in the target database.
                        theSb.Append(",dbo.fun_getPY('" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "')");
                        // NOTES stores FDetailID__ followed by the flex number; for example
                        // FFlexNumber FF100002 becomes 'FDetailID__FF100002'.
                        theSb.Append(",'FDetailID__" + dt.Rows[i]["FFlexNumber"].ToString().Replace("'", "''") + "'");
                        arylstCmd.Add(theSql + theSb.ToString() + ")");
                    }
                    // Appending keeps any earlier error text instead of replacing it.
                    err += na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();
                }
                catch (Exception ex)
                {
                    romensForm.ShowMessage("核算项目获取失败!错误信息：" + ex.Message);
                }

                //银行账户
                try
                {
                    theSb.Clear();
                    arylstCmd.Clear();
                    dt = kci.BankAcntQuery();
                    // Type code 1001 holds bank accounts; other DATAITEM types are left untouched.
                    arylstCmd.Add("DELETE FROM DATAITEM WHERE DATAITEMTYPEGUID='1001'");

                    theSql = "Insert Into DATAITEM (DATAITEMTYPEGUID,CODE,NAME,HELPCODE) ";
                    theSql += " values (";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        theSb = new StringBuilder();
                        theSb.Append("'1001'");
                        theSb.Append(",'" + dt.Rows[i]["FNumber"].ToString().Replace("'", "''") + "'");
                        theSb.Append(",'" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "'");
                        theSb.Append(",dbo.fun_getPY('" + dt.Rows[i]["FNAME"].ToString().Replace("'", "''") + "')");
                        arylstCmd.Add(theSql + theSb.ToString() + ")");
                    }
                    err += na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arylstCmd).ToString();

                }
                catch (Exception ex) { err += "银行账户获取失败!错误信息：" + ex.Message; }

                // A non-empty err here means at least one of the account, flex-item or bank steps
                // reported an error.
                if (err.Length > 0)
                {
                    romensForm.ShowMessage(err);
                }
                else {
                    romensForm.ShowMessage("导入成功！");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 获取核算项目
        /// <summary>
        /// Returns the flex item properties with FNumber and FName renamed to the display headers
        /// 编码 and 名称; exceptions from the query are rethrown.
        /// </summary>
        public DataTable HSXMList(DataRowView drv)
        {
            try
            {
                DataTable dt = kci.FlexItemPtyQuery();
                dt.Columns["FNumber"].ColumnName = "编码";
                dt.Columns["FName"].ColumnName = "名称";
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
