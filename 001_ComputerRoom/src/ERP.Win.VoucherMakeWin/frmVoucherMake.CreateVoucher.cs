/*
 * Builds accounting vouchers from the rows selected in the browse grid of the voucher-making form.
 * CreateVoucher first checks that the voucher template has a finance account set. It then has the
 * user pick a lower-level account for each template entry flagged for it, and calls
 * CreateTempTable, which rebuilds per-user temporary tables in the data center database and fills
 * them, in batches, with the source rows matching the selected grid rows. CreateVoucher then
 * rejects rows already marked as vouchered and splits the temporary rows by the template's body
 * field into one voucher per distinct value, or one voucher when no field is set. Each voucher
 * goes through CreateVoucherBill and then a server-side ExecVoucherDeal step. Both methods share
 * form fields such as tmpTable, dataCenterID, dataCenterType and htVoucher, so CreateTempTable
 * must return true before any voucher query runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using ERP.Common.VoucherAddNew;
using Romens.Common;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.FinanceInterface;
using Romens.RCP.NET;
using System.Resources;
using FarPoint.Win.Spread;
namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 由财务帐、业务账制作凭证界面
    /// </summary>
    public partial class frmVoucherMake : FormBase
    {
        /// <summary>
        /// 生成凭证
        /// </summary>
        private void CreateVoucher()
        {
            // Exceptions that escape the inner voucher block end up here and are shown as a
            // message box, so the method never throws to its caller.
            try
            {
                //生成凭证前生成临时表，传递到凭证的内部独立流水
                //检查凭证模版是否设置了帐套属性，再选择下级科目，再生成临时表（如果出错，退回了，不用再生成临时表了）
                //先检查一下是否有设置帐套属性
                voucherSettingGuid = GetVoucherSettingGuid();
                // An empty value covers both a template with no finance account and a missing
                // template row, because GetVoucherSettingGuid maps null and DBNull to an empty
                // string. The child-account query below filters Account_org by this value, so
                // nothing can proceed without it.
                if (voucherSettingGuid.Length == 0)
                {
                    ShowMessage("凭证模版没有设置财务帐套，不能生成凭证!");
                    return;
                }

                //是否显示凭证窗体
                bool isShowVoucher = true;
                // The voucher window stays on unless the GL profile key ShowVoucherForm holds
                // exactly "0"; a missing row, DBNull or any other value keeps display enabled.
                String sqlStr = "Select FValue From t_SystemProfile Where FCategory='GL' And FKey = 'ShowVoucherForm'";
                Object valueIsShowVoucher = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sqlStr);
                if (valueIsShowVoucher != null && valueIsShowVoucher != DBNull.Value && (valueIsShowVoucher.ToString() == "0"))
                {
                    isShowVoucher = false;
                }

                //选择模板中的下级科目 
                selectNextAccountTable.Clear();
                // Template entries flagged isselectnextaccount need the user to choose a child
                // account before generation. selectNextAccountTable is cleared just above so that
                // choices from an earlier run are not carried into this one.
                sqlStr = "Select * From V_VchTemplateEntry Where FID='" + voucherModeType + "' And nvl(isselectnextaccount,0)=1 Order By ORDERINDEX,FEntryID";//item字段在oracle中无法识别!
                // Queries on the template views branch on PublicString.OperatorInfo.DBType.
                // Queries on the temporary tables branch on dataCenterType, which CreateTempTable
                // reads for the data center.
                if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "SQLSERVER")
                {
                    sqlStr = "Select * From V_VchTemplateEntry Where FID='" + voucherModeType + "' And isnull(isselectnextaccount,0)=1 Order By ORDERINDEX,FEntryID";
                }
                DataTable tableNextAccountSetting = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", sqlStr) as DataTable;
                // One picker dialog opens per flagged entry, in ORDERINDEX then FEntryID order.
                // The chosen account GUID is stored under the entry's FAcctID.
                for (Int32 i = 0; i < tableNextAccountSetting.Rows.Count; i++)
                {
                    DataTable accountTable = new DataTable();
                    if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "SQLSERVER")
                    {
                        // Lists accounts of the chosen finance account whose code starts with the
                        // entry's FAcctNUMBER and which have a non-blank parent, ordered by code.
                        // For FAcctNUMBER 1122, codes such as 112201 and 11220102 match. The
                        // aliases 内码, 编号 and 名称 are the columns the picker receives.
                        accountTable = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select GUID 内码,Code 编号,Name 名称 From Account_org Where orgguid='" + voucherSettingGuid + "' and  CODE LIKE '" + tableNextAccountSetting.Rows[i]["FAcctNUMBER"].ToString() + "%' AND isnull(PARENTGUID,' ') <>' ' ORDER BY CODE") as DataTable;
                    }
                    else//oracle中长整数运算需要用nvl函数，而且用'+'号进行长整数运算时会将串进行转换，结果变成了科学计数法
                    {
                        accountTable = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select GUID 内码,Code 编号,Name 名称 From Account_org Where orgguid='" + voucherSettingGuid + "' and  CODE LIKE '" + tableNextAccountSetting.Rows[i]["FAcctNUMBER"].ToString() + "%' AND NVL(PARENTGUID,' ') <>' ' ORDER BY CODE") as DataTable;
                    }

                    frmNextAccountSelect frm = new frmNextAccountSelect();
                    frm.table = accountTable;
                    // Cancelling any picker aborts the whole run before the temporary tables are
                    // touched. The dialog is disposed on both the OK and the cancel path.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        selectNextAccountTable.Add(tableNextAccountSetting.Rows[i]["FAcctID"].ToString(), frm.accountGuid);
                    }
                    else
                    {
                        frm.Dispose();
                        return;
                    }
                    frm.Dispose();
                }
                //2013.1.8 增加了帐套选择（就是上面的下一科目选择）  
                if (!CreateTempTable(blDetailMX, parentString))
                {
                    toolStatus.Text = "临时表生成失败...";
                    // Most failure paths inside CreateTempTable have already shown their own
                    // message, so only the status bar changes here.
                    return;
                }

                // The condition is constant, so the automatic voucher path below runs whenever the
                // temporary tables were built.
                if (true)//自动制单
                {
                    //生成的需要注意下有没有已经制单的，有的话提示 
                    Object bs = 0;
                    String sql = "";
                    // These queries read the temporary table in the data center, so they branch on
                    // dataCenterType set by CreateTempTable rather than on the operator's database
                    // type.
                    if (dataCenterType.ToUpper() == "ORACLE")
                    {
                        sql = "Select count(*) BS From " + tmpTable + " where nvl(是否已作凭证,0)=1";
                    }
                    else
                    {
                        sql = "Select count(*) BS From " + tmpTable + " where isnull(是否已作凭证,0)=1";
                    }
                    htVoucher = new Hashtable();
                    htVoucher["DataCenterID"] = dataCenterID;
                    htVoucher["SQL"] = sql;
                    // The Voucher channel takes a Hashtable carrying DataCenterID and SQL so that
                    // the statement runs in that data center. A null or DBNull count is treated as
                    // zero.
                    bs = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetValue", htVoucher);
                    if (bs == null || bs == DBNull.Value)
                        bs = 0;
                    // A single already-vouchered row in the selection blocks the whole run, so the
                    // user must re-filter before any voucher is made.
                    if (Convert.ToInt32(bs) > 0)
                    {
                        ShowMessage("你选择的记录中有已经制作凭证的明细，请重新过滤!");
                        return;
                    }

                    toolStatus.Text = "正在生成凭证...";
                    try
                    {
                        //1.取出中凭证模版中的表体
                        string strBody = "";
                        // FBodyTable names the column whose distinct values split the temporary
                        // rows into separate vouchers. An empty or whitespace-only value means one
                        // voucher covers everything.
                        if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                        {
                            strBody = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "Select NVL(FBodyTable,'') FBodyTable From V_VchTemplate Where FID='" + voucherModeType + "'").ToString();
                        }
                        else
                        {
                            strBody = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "Select IsNull(FBodyTable,'') FBodyTable From V_VchTemplate Where FID='" + voucherModeType + "'").ToString();
                        }

                        if (strBody.Trim().Length == 0)
                            strBody = "";
                        if (strBody.Length > 0)
                        {
                            // Only one trailing semicolon is stripped. With FBodyTable "DeptCode;"
                            // the grouped query becomes Select DeptCode From tmpTable Group By
                            // DeptCode Order By DeptCode, giving one row, and therefore one
                            // voucher, per department in ascending order.
                            if (strBody.Substring(strBody.Length - 1) == ";")
                                strBody = strBody.Substring(0, strBody.Length - 1);
                            DataSet tableDate = new DataSet();
                            sql = "Select " + strBody + " From " + tmpTable + " Group By " + strBody + " Order By " + strBody;
                            htVoucher = new Hashtable();
                            htVoucher["DataCenterID"] = dataCenterID;
                            htVoucher["SQL"] = sql;
                            // Tables[0] of the returned DataSet holds the distinct values. Only
                            // column 0 of each row is used as the group value passed to
                            // CreateVoucherBill.
                            bs = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataSet", htVoucher);
                            tableDate = bs as DataSet;

                            // When the grouped query yields no rows, nothing is generated, and
                            // both the loop and FillClassVoucherBill are skipped.
                            if (tableDate.Tables[0].Rows.Count > 0)
                            {
                                //循环生成各个凭证
                                for (Int32 i = 0; i < tableDate.Tables[0].Rows.Count; i++)
                                {
                                    string strMakeUserName = "";
                                    //找到经办人
                                    try
                                    {
                                        // Takes 经办人 from the first temporary row with this group
                                        // value, doubling single quotes in the value. Any failure
                                        // is swallowed and leaves the name empty.
                                        sql = "Select 经办人 From " + tmpTable + " WHERE " + strBody + "='" + tableDate.Tables[0].Rows[i][0].ToString().Replace("'", "''") + "'";
                                        Hashtable htMakeUser = new Hashtable();
                                        htMakeUser["DataCenterID"] = dataCenterID;
                                        htMakeUser["SQL"] = sql;
                                        object objMakeUser = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", htMakeUser);
                                        if (objMakeUser != null)
                                        {
                                            DataTable tbTmpTable = objMakeUser as DataTable;
                                            if (tbTmpTable.Rows.Count > 0)
                                            {
                                                strMakeUserName = tbTmpTable.Rows[0]["经办人"].ToString();
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    //凭证关键字如果在不存在临时表里，会出现错误
                                    DataTable tableFilter = this.browGrid.DataGrid.DataSource as DataTable;
                                    // The grouping field must also be a column of the grid's data
                                    // source. The same test repeats for every group, so it can
                                    // only stop the run before the first voucher is created.
                                    if (string.IsNullOrEmpty(strBody) == false && tableFilter.Columns.Contains(strBody) == false)
                                    {
                                        ShowMessage("凭证模版内的多张凭证字关键字设置字段[" + strBody + "]在当前表内不存在！");
                                        return;
                                    }

                                    //调用公用类来生成凭证
                                    string strRetValue = CreateVoucherBill(strBody, tableDate.Tables[0].Rows[i][0].ToString(),strMakeUserName);
                                    // CreateVoucherBill reports success with an empty string and
                                    // failure with error text. On success the form's voucherGuid
                                    // field is passed to ExecVoucherDeal and to the viewer.
                                    if (strRetValue.Length == 0)
                                    {
                                        // htVoucher is cleared of its DataCenterID and SQL
                                        // entries, so ExecVoucherDeal receives only the voucher
                                        // and template ids.
                                        htVoucher.Clear();
                                        htVoucher.Add("VoucherGuid", voucherGuid);
                                        htVoucher.Add("TemplateGuid", voucherModeType);
                                        object objRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecVoucherDeal", htVoucher);
                                        // Text returned by ExecVoucherDeal is shown to the user,
                                        // but it neither stops the loop nor marks the voucher as
                                        // failed.
                                        if (objRetValue != null && objRetValue.ToString().Length > 0)
                                        {
                                            ShowMessage(objRetValue.ToString());
                                        }

                                        toolStatus.Text = "凭证生成成功!";
                                        if (isShowVoucher)
                                        {
                                            // The OpenK3Voucher profile value is read again for
                                            // every group. "1" sends the voucher to
                                            // K3Voucher.Export; any other value opens frmMain
                                            // modally in 查看 mode, so the next group waits until
                                            // that window is closed.
                                            string openStr = "Select IsNull(FValue,'') From t_SystemProfile Where FKey = 'OpenK3Voucher'";
                                            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                                            {
                                                openStr = "Select NVL(FValue,'') From t_SystemProfile Where FKey = 'OpenK3Voucher'";
                                            }
                                            Object openK3Voucher = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", openStr);
                                            if (openK3Voucher != null && openK3Voucher.ToString() == "1")
                                            {
                                                K3Voucher.Export(facadeURL, linkType, voucherGuid);
                                            }
                                            else if (isShowVoucher)
                                            {
                                                frmMain frm = new frmMain();
                                                frm.FacadeURL = this.facadeURL;
                                                frm.LinkType = this.linkType;
                                                frm.status = "查看";
                                                frm.BillGuid = voucherGuid;
                                                frm.ShowDialog();
                                                frm.Dispose();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A failed group returns at once. Vouchers made for
                                        // earlier groups remain, later groups are not attempted,
                                        // and FillClassVoucherBill and SetGridData are skipped.
                                        toolStatus.Text = "生成凭证失败!";
                                        ShowMessage("生成凭证失败!" + strRetValue);
                                        return;
                                    }
                                }

                                // Runs once, after every group has been generated without a
                                // CreateVoucherBill failure.
                                FillClassVoucherBill("", "");
                            }
                        }
                        else
                        {
                            //找到经办人
                            string strMakeUserName = "";
                            // Without a grouping field, the maker name comes from the first row of
                            // the whole temporary table, and only when that table has a 经办人
                            // column. Errors are swallowed and leave the name empty.
                            try
                            {
                                sql = "Select * From " + tmpTable;
                                Hashtable htMakeUser = new Hashtable();
                                htMakeUser["DataCenterID"] = dataCenterID;
                                htMakeUser["SQL"] = sql;
                                object objMakeUser = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", htMakeUser);
                                if (objMakeUser != null)
                                {
                                    DataTable tbTmpTable = objMakeUser as DataTable;
                                    if (tbTmpTable.Columns.Contains("经办人") && tbTmpTable.Rows.Count > 0)
                                    {
                                        strMakeUserName = tbTmpTable.Rows[0]["经办人"].ToString();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            //调用公用类来生成凭证
                            string strRetValue = CreateVoucherBill(strBody, "", strMakeUserName);
                            // An empty group value makes CreateVoucherBill build a single voucher
                            // from all temporary rows.
                            if (strRetValue.Length == 0)
                            {
                                // On this path FillClassVoucherBill runs before ExecVoucherDeal,
                                // the reverse of the grouped path's order.
                                FillClassVoucherBill("", "");
                                toolStatus.Text = "凭证生成成功!";
                                htVoucher.Clear();
                                htVoucher.Add("VoucherGuid", voucherGuid);
                                htVoucher.Add("TemplateGuid", voucherModeType);
                                object objRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecVoucherDeal", htVoucher);
                                if (objRetValue != null && objRetValue.ToString().Length > 0)
                                {
                                    ShowMessage(objRetValue.ToString());
                                }

                                // Same display rule as the grouped path: export when OpenK3Voucher
                                // is "1", otherwise a modal 查看 window for voucherGuid.
                                if (isShowVoucher)
                                {
                                    string openStr = "Select IsNull(FValue,'') From t_SystemProfile Where FKey = 'OpenK3Voucher'";
                                    if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                                    {
                                        openStr = "Select NVL(FValue,'') From t_SystemProfile Where FKey = 'OpenK3Voucher'";
                                    }
                                    Object openK3Voucher = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", openStr);
                                    if (openK3Voucher != null && openK3Voucher.ToString() == "1")
                                    {
                                        K3Voucher.Export(facadeURL, linkType, voucherGuid);
                                    }
                                    else
                                    {
                                        frmMain frm = new frmMain();
                                        frm.FacadeURL = this.facadeURL;
                                        frm.LinkType = this.linkType;
                                        frm.status = "查看";
                                        frm.BillGuid = voucherGuid;
                                        frm.ShowDialog();
                                        frm.Dispose();
                                    }
                                }
                            }
                            else
                            {
                                toolStatus.Text = "生成凭证失败!";
                                ShowMessage("生成凭证失败!" + strRetValue);
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }

                    // Reloads the grid for the selected bill-type node and filterWhere once the
                    // voucher block finishes, including after an exception the inner catch has
                    // already shown. The early returns above skip this reload.
                    SetGridData(treeBillType.SelectedNode, filterWhere, false);
                }
            }
            catch (Exception ex)
            {
                // Shows failures from the settings checks, the account pickers, the
                // temporary-table build and the vouchered-row count.
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 获取凭证设置中的财务帐套Guid
        /// </summary>
        private string GetVoucherSettingGuid()
        {
            // Reads FVOUCHERSETTINGGUID of template voucherModeType, replacing null or DBNull with
            // an empty string so that the caller only needs a length test.
            Object voucherSettingGuid = "";
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                voucherSettingGuid = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "Select NVL(FVOUCHERSETTINGGUID,'') FVOUCHERSETTINGGUID From V_VchTemplate Where FID='" + voucherModeType + "'");
            }
            else
            {
                voucherSettingGuid = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "Select IsNull(FVOUCHERSETTINGGUID,'') FVOUCHERSETTINGGUID From V_VchTemplate Where FID='" + voucherModeType + "'");
            }
            if (voucherSettingGuid == null || voucherSettingGuid == DBNull.Value)
                voucherSettingGuid = "";
            return voucherSettingGuid.ToString();
        }

        /// <summary>
        /// 生成临时表含子表
        /// </summary>
        /// <param name="blChild">是否含明细</param>
        /// <param name="strChildField">子表的过滤字段</param>
        /// <returns>成功,失败</returns>
        private bool CreateTempTable(bool blChild, string strChildField)
        {
            //整理选项
            string strFilter = "";
            string strFilterMX = "";

            string strSelect = "";
            string strTable = "";
            string strSelectMX = "";
            string strTableMX = "";
            string strWhereMX = "";
            string strOrder = "";
            Hashtable tb = new Hashtable();
            string sql;
            // V_Vch holds, per voucherType, the select list, source tables, detail select and
            // tables, detail join fields, ordering or grouping clause, the fields that must not be
            // empty, and the data center. Both variants alias columns in upper case, as unquoted
            // Oracle aliases are, because the Hashtable is read below with upper-case keys.
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                sql = "Select NVL(FSelect,'') FSelect,NVL(FTable,'') FTable,NVL(FSelectMX,'') FSelectMX,NVL(FTableMX,'') FTableMX,NVL(FWhereMX,'') FWhereMX,NVL(FOrder,'') FOrder,NVL(FOrderMX,'') FOrderMX,NVL(FCHECKFIELDS,'') FCHECKFIELDS,NVL(FDETAILCHECKFIELDS,'') FDETAILCHECKFIELDS,FDATACENTERGUID From V_Vch Where FID='" + voucherType + "'";
            }
            else
            {
                sql = "Select IsNull(FSelect,'') FSELECT,IsNull(FTable,'') FTABLE,IsNull(FSelectMX,'') FSELECTMX,IsNull(FTableMX,'') FTABLEMX,IsNull(FWhereMX,'') FWHEREMX,IsNull(FOrder,'') FORDER,IsNull(FOrderMX,'') FORDERMX,isnull(FCHECKFIELDS,'') FCHECKFIELDS,isnull(FDETAILCHECKFIELDS,'') FDETAILCHECKFIELDS,FDATACENTERGUID From V_Vch Where FID='" + voucherType + "'";
            }
            // Status text is set before the work starts; it is replaced by the completion text
            // only on success.
            toolStatus.Text = "正在生成临时表...";
            try
            {
                // GetList returns the row as a Hashtable keyed by column name. An empty Hashtable
                // means no V_Vch row exists for voucherType, and the method then returns false
                // without a message.
                tb = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetList", sql) as Hashtable;
                if (tb.Count > 0)
                {
                    // SystemKeyDeal substitutes the placeholders, like those in the sample below,
                    // in the select, table and detail strings using its key table. FORDER,
                    // FORDERMX and the check-field lists are used exactly as stored.
                    SystemKeyDeal keyDeal = new SystemKeyDeal(facadeURL, linkType);
                    DataTable tbKeyTable = keyDeal.GetKeyTable();
                    //这里要替换的是具体前置窗体的过滤字段的值!

                    dataCenterID = tb["FDATACENTERGUID"].ToString();

                    //{1:isFilter;}(or) AccountBook.FormID='$FormID$$'(and) and {2:isCancel;} {3:isAuditor;} {4:isMaker;}
                    tb["FSELECT"] = keyDeal.ReplaceKeyString(tb["FSELECT"].ToString(), tbKeyTable);
                    // dataCenterID, read just above, is a form field that CreateVoucher reuses for
                    // every later temporary-table query.
                    tb["FTABLE"] = keyDeal.ReplaceKeyString(tb["FTABLE"].ToString(), tbKeyTable);
                    tb["FSELECTMX"] = keyDeal.ReplaceKeyString(tb["FSELECTMX"].ToString(), tbKeyTable);
                    tb["FTABLEMX"] = keyDeal.ReplaceKeyString(tb["FTABLEMX"].ToString(), tbKeyTable);
                    tb["FWHEREMX"] = keyDeal.ReplaceKeyString(tb["FWHEREMX"].ToString(), tbKeyTable);

                    strSelect = tb["FSELECT"].ToString();
                    strTable = tb["FTABLE"].ToString();
                    strSelectMX = tb["FSELECTMX"].ToString();
                    strTableMX = tb["FTABLEMX"].ToString();
                    strWhereMX = tb["FWHEREMX"].ToString();
                    strOrder = tb["FORDER"].ToString();
                    string strOrderMX = tb["FORDERMX"].ToString();
                    string strCheckField = tb["FCHECKFIELDS"].ToString();
                    string strDetailCheckField = tb["FDETAILCHECKFIELDS"].ToString();

                    //生成临时表名称 
                    tmpTable = "Tmp" + voucherType + PublicString.OperatorInfo.userCode;

                    //查找数据库链接类型
                    string sqlDataBaseType = "SELECT DATATYPE FROM DATACENTER WHERE GUID='" + dataCenterID + "'";
                    // DATATYPE of the data center decides the SQL dialect for that database. Only
                    // "ORACLE", in any case, selects Oracle syntax; any other value is handled as
                    // SQL Server. The temporary table name above joins voucherType and userCode;
                    // for example, type 12 and user 001 give Tmp12001. The table is dropped and
                    // rebuilt on every run.
                    dataCenterType = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sqlDataBaseType).ToString();
                    if (dataCenterType.ToUpper() == "ORACLE")
                    {
                        // Both forms copy only the column structure: ROWNUM<0 matches no Oracle
                        // row, and TOP 0 returns none in SQL Server. The statement is built here
                        // but executed only after any old table has been dropped.
                        sql = "CREATE TABLE " + tmpTable + " AS SELECT " + strSelect + "  FROM " + strTable + " WHERE ROWNUM<0 ";
                    }
                    else//select into方式不存数据,这里是生成表结构
                    {
                        sql = "SELECT TOP 0 " + strSelect + " Into " + tmpTable + " FROM " + strTable;
                    }
                    // A GROUP clause stored in FORDER is appended so that the empty table's
                    // columns match the grouped rows the batch inserts produce.
                    if (strOrder.Trim().ToUpper().StartsWith("GROUP"))
                        sql = sql + " " + strOrder;

                    //删除临时表
                    string sqlStr = "";
                    if (dataCenterType.ToUpper() == "ORACLE")
                    {
                        // On Oracle the table's existence is counted in user_tables first, using
                        // the upper-cased name because unquoted Oracle names are stored that way.
                        // When the table is absent, sqlStr becomes empty and no drop runs.
                        sqlStr = "Select count(*) From user_tables where table_name='" + tmpTable.ToUpper() + "'";
                        htVoucher = new Hashtable();
                        htVoucher["DataCenterID"] = dataCenterID;
                        htVoucher["SQL"] = sqlStr;
                        Int16 intExits = Convert.ToInt16(objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetValue", htVoucher));
                        if (intExits > 0)
                            sqlStr = "Drop Table " + tmpTable;
                        else
                            sqlStr = "";
                    }
                    else
                    {
                        // SQL Server checks sysobjects and drops the table within one statement,
                        // so no separate existence query is needed.
                        sqlStr = "if exists(Select id as bs From sysobjects Where name='" + tmpTable + "') Drop Table " + tmpTable;
                    }
                    string strRetValue = "";
                    if (sqlStr.Length > 0)
                    {
                        htVoucher = new Hashtable();
                        htVoucher["DataCenterID"] = dataCenterID;
                        htVoucher["SQL"] = sqlStr;
                        // ExecSQL returns error text, which is empty on success; any text stops
                        // the build with a message.
                        strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                        if (strRetValue.Length > 0)
                        {
                            ShowMessage(strRetValue);
                            return false;
                        }
                    }

                    //制作临时表
                    htVoucher = new Hashtable();
                    htVoucher["DataCenterID"] = dataCenterID;
                    htVoucher["SQL"] = sql;
                    strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                    if (strRetValue.Length > 0)
                    {
                        ShowMessage(strRetValue);
                        return false;
                    }

                    //明细
                    if (blChild)
                    {
                        //删除明细临时表
                        //支持oracle
                        tmpTableMX = "TmpMX" + voucherType + PublicString.OperatorInfo.userName;

                        //生成明细表
                        if (dataCenterType.ToUpper() == "ORACLE")
                        {
                            // The detail table name uses userName where the main table uses
                            // userCode, for example TmpMX12 followed by the user name. It is
                            // rebuilt the same way: drop if present, then copy the structure with
                            // no rows.
                            sql = "CREATE TABLE " + tmpTableMX + " AS SELECT " + strSelectMX + " FROM " + strTableMX + " Where rownum<0 ";
                        }
                        else//select into方式不存数据,这里是生成表结构
                        {
                            sql = "SELECT TOP 0 " + strSelectMX + " Into " + tmpTableMX + " FROM " + strTableMX;
                        }
                        if (dataCenterType.ToUpper() == "ORACLE")
                        {
                            sqlStr = "Select count(*) From user_tables where table_name='" + tmpTableMX.ToUpper() + "'";
                            htVoucher = new Hashtable();
                            htVoucher["DataCenterID"] = dataCenterID;
                            htVoucher["SQL"] = sqlStr;
                            Int16 intExits = Convert.ToInt16(objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetValue", htVoucher));
                            if (intExits > 0)
                                sqlStr = "Drop Table " + tmpTableMX;
                            else
                                sqlStr = "";
                        }
                        else
                        {
                            sqlStr = "if exists(Select id as bs From sysobjects Where name='" + tmpTableMX + "') Drop Table " + tmpTableMX;
                        }
                        if (sqlStr.Length > 0)
                        {
                            htVoucher = new Hashtable();
                            htVoucher["DataCenterID"] = dataCenterID;
                            htVoucher["SQL"] = sqlStr;
                            strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                            if (strRetValue != null && strRetValue.Length > 0)
                            {
                                ShowMessage(strRetValue);
                                return false;
                            }
                        }

                        //生成临时表
                        htVoucher = new Hashtable();
                        htVoucher["DataCenterID"] = dataCenterID;
                        htVoucher["SQL"] = sql;
                        strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                        if (strRetValue != null && strRetValue.Length > 0)
                        {
                            ShowMessage(strRetValue);
                            return false;
                        }
                    }

                    // bbTable, hlTable and jldwTable become "1" when the main select list contains
                    // 币别, 汇率 or 计量单位 respectively. The test is a plain substring match anywhere in
                    // the select text.
                    if (strSelect.Contains("币别"))
                        bbTable = "1";
                    else
                        bbTable = "0";
                    if (strSelect.Contains("汇率"))
                        hlTable = "1";
                    else
                        hlTable = "0";
                    if (strSelect.Contains("计量单位"))
                        jldwTable = "1";
                    else
                        jldwTable = "0";

                    //主表明细
                    if (strSelectMX.Contains("币别"))
                        bbTableMX = "1";
                    else
                        bbTableMX = "0";
                    // The MX flags apply the same substring tests to the detail select list, even
                    // when blChild is false.
                    if (strSelectMX.Contains("汇率"))
                        hlTableMX = "1";
                    else
                        hlTableMX = "0";
                    if (strSelectMX.Contains("计量单位"))
                        jldwTableMX = "1";
                    else
                        jldwTableMX = "0";

                    //需要过滤并将字段值封装在法
                    //记录问题的行
                    int[] gridRow = this.browGrid.SelectedRows();
                    //如果多条记录，条数要降到两位数，否则可能sql语句长度不够！！

                    string strWhere = "";
                    // Each selected browGrid row adds one key condition. The conditions are ORed
                    // into batches stored in arrWhere and arrWhereMX, and arrSql collects every
                    // insert statement that is executed.
                    string strWhereDetail = "";
                    ArrayList arrSql = new ArrayList();
                    ArrayList arrWhere = new ArrayList();
                    ArrayList arrWhereMX = new ArrayList();
                    //主表SQL语句
                    strFilter = "Insert Into " + tmpTable + " Select " + strSelect + " From " + strTable + " Where 1=1 [选择条件] ";
                    // The [选择条件] marker in strFilter is replaced per batch with an And clause. A
                    // GROUP clause from FORDER follows it, so the grouping applies within each
                    // batch.
                    if (strOrder.Trim().ToUpper().StartsWith("GROUP"))
                        strFilter = strFilter + " " + strOrder;

                    //子表SQL语句
                    if (blChild)
                    {
                        // The detail insert template exists only when blChild is true; otherwise
                        // strFilterMX stays empty and no detail batch runs.
                        strFilterMX = "Insert Into " + tmpTableMX + " Select " + strSelectMX + " From " + strTableMX + " Where 1=1 [选择条件] ";
                    }
                    //过滤条数
                    int fitMax = 100;
                    // filIndex is compared with fitMax after a row's condition is appended, so a
                    // batch is flushed by the row that finds it above 100. Rows 0 to 101 form the
                    // first batch of 102, and every later full batch also holds 102 rows.
                    int filIndex = 0;
                    string strTmpFilter = "";
                    string strTmpFilterMX = "";
                    for (int i = 0; i < gridRow.Length; i++)
                    {
                        //检查凭证关键字是否在这几个字段里
                        string[] strCheckArr = strCheckField.Split(',');
                        // Every non-blank FCHECKFIELDS name that is a grid column must have a
                        // non-blank value in this row. Names with no matching grid column are
                        // ignored, and the first empty cell stops the build with the field named
                        // in the status bar.
                        for (int m = 0; m < strCheckArr.Length; m++)
                        {
                            //不为空，而且又没有值！
                            if (strCheckArr[m].Trim().Length > 0 && browGrid.advGridView.Columns.ColumnByFieldName(strCheckArr[m]) != null
                                && browGrid.advGridView.GetRowCellValue(gridRow[i], strCheckArr[m]).ToString().Trim().Length == 0)
                            {
                                toolStatus.Text = "临时表生成失败...[有" + strCheckArr[m] + "]没有对应记录，不能生成凭证!";
                                ShowMessage(toolStatus.Text);
                                return false;
                            }
                        }
                        //子表的关键字检测

                        if (blChild)
                        {
                            string[] arrDetailField = strDetailCheckField.Split(',');
                            // The detail check scans every row of browGridDetail rather than rows
                            // tied to the current selection, so it gives the same answer for each
                            // selected row.
                            for (int j = 0; j < arrDetailField.Length; j++)
                            {
                                if (arrDetailField[j].Trim().Length > 0)
                                {
                                    for (int k = 0; k < browGridDetail.RowCount(); k++)
                                    {
                                        if (browGridDetail.advGridView.Columns.ColumnByFieldName(arrDetailField[j]) != null
                                            && browGridDetail.advGridView.GetRowCellValue(k, arrDetailField[j]).ToString().Trim().Length == 0)
                                        {
                                            toolStatus.Text = "临时表生成失败...[子表有" + arrDetailField[j] + "]没有对应记录，不能生成凭证!";
                                            ShowMessage(toolStatus.Text);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        //主表关键字过滤
                        string[] strGuidArr = strGuid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // strGuid lists the source key columns and strGuidAlias the grid columns
                        // holding their values, paired by position. Empty entries are dropped, so
                        // "A.GUID,,B.ID" counts as two keys.
                        if (strGuidArr.Length == 0)
                        {
                            ShowMessage("未设置主表关键字！");
                            return false;
                        }
                        string[] strGuidAlias2 = strGuidAlias.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strGuidAlias2.Length == 0)
                        {
                            ShowMessage("未设置主表关键字别名！");
                            return false;
                        }
                        //子表关键字过滤
                        string[] arrFilterMX = strWhereMX.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // FWHEREMX supplies the detail-table columns, and strChildField, the
                        // parentString passed by CreateVoucher, supplies the grid columns holding
                        // their values. The two lists are paired by position.
                        string[] arrFilterChildMX = strChildField.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        strWhere = "";
                        strWhereDetail = "";
                        for (int k = 0; k < strGuidArr.Length; k++)
                        {
                            if (strWhere.Length == 0)
                            {
                                // Builds this row's key test with single quotes doubled. For keys
                                // A.GUID and B.LINE with aliases 内码 and 行号 and values x and 2, the
                                // result is A.GUID = 'x'  And B.LINE = '2' .
                                strWhere = strGuidArr[k] + " = '" + browGrid.advGridView.GetRowCellValue(gridRow[i], strGuidAlias2[k]).ToString().Replace("'", "''") + "' ";
                            }
                            else
                            {
                                strWhere = strWhere + " And " + strGuidArr[k] + " = '" + browGrid.advGridView.GetRowCellValue(gridRow[i], strGuidAlias2[k]).ToString().Replace("'", "''") + "' ";
                            }
                        }

                        // Detail conditions read the same selected row, so each master row selects
                        // the detail rows that share its join values.
                        if (blChild)
                        {
                            for (int j = 0; j < arrFilterMX.Length; j++)
                            {
                                if (strWhereDetail.Length == 0)
                                {
                                    strWhereDetail = arrFilterMX[j] + " = '" + browGrid.advGridView.GetRowCellValue(gridRow[i], arrFilterChildMX[j]).ToString().Replace("'", "''") + "' ";
                                }
                                else
                                {
                                    strWhereDetail = strWhereDetail + " And " + arrFilterMX[j] + " = '" + browGrid.advGridView.GetRowCellValue(gridRow[i], arrFilterChildMX[j]).ToString().Replace("'", "''") + "' ";
                                }
                            }
                        }

                        //生成SQL操作
                        if (strTmpFilter.Length == 0)
                        {
                            // Row conditions in a batch are joined with OR. The detail string
                            // grows in step, so arrWhere and arrWhereMX receive their entries
                            // together.
                            strTmpFilter = strWhere;
                        }
                        else
                        {
                            strTmpFilter = strTmpFilter + " OR " + strWhere;
                        }

                        if (strTmpFilterMX.Length == 0)
                        {
                            strTmpFilterMX = strWhereDetail;
                        }
                        else
                        {
                            strTmpFilterMX = strTmpFilterMX + " OR " + strWhereDetail;
                        }


                        //过滤记录少的时候
                        if (filIndex > fitMax)
                        {
                            arrWhere.Add(strTmpFilter);
                            arrWhereMX.Add(strTmpFilterMX);

                            filIndex = 0;
                            strTmpFilter = "";
                            strTmpFilterMX = "";
                        }
                        else
                        {
                            // The last selected row closes the final partial batch. When that row
                            // is also the one that triggers a flush, the branch above has already
                            // stored the batch, so nothing is added twice.
                            if (i == gridRow.Length - 1)
                            {
                                arrWhere.Add(strTmpFilter);
                                arrWhereMX.Add(strTmpFilterMX);
                            }
                            filIndex++;
                        }
                    }

                    //分批执行，避免记录过多导致语句超长
                    if (arrWhere.Count == 0)
                        return false;

                    // The empty-batch exit just above happens only when no grid row is selected,
                    // and it leaves the freshly emptied temporary tables in place. From here
                    // DataCenterID is fixed in htVoucher and only the SQL entry changes per batch.
                    htVoucher = new Hashtable();
                    htVoucher["DataCenterID"] = dataCenterID;

                    string strSql = "";
                    //显示等待页面提示
                    this.Cursor = Cursors.WaitCursor;
                    // The finally block restores the wait cursor on every exit, but the progress
                    // bar is hidden only at the successful end.
                    toolProcess.Visible = true;
                    if (arrWhere.Count > 0)
                    {
                        toolProcess.Value = 0;
                        toolProcess.Minimum = 0;
                        toolProcess.Maximum = arrWhere.Count;
                        for (int i = 0; i < arrWhere.Count; i++)
                        {
                            // Application.DoEvents lets the form repaint and update the progress
                            // bar between the blocking ExecSQL calls.
                            Application.DoEvents();
                            // For the batch A.GUID = 'x' OR A.GUID = 'y' the marker becomes And
                            // (A.GUID = 'x' OR A.GUID = 'y' ), which keeps the ORs inside the 1=1
                            // filter and ahead of any GROUP clause.
                            strSql = strFilter.Replace("[选择条件]", " And (" + arrWhere[i].ToString() + ")");
                            arrSql.Add(strSql);
                            htVoucher["SQL"] = strSql;
                            strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                            if (strRetValue.Length > 0)
                            {
                                this.Cursor = Cursors.Default;
                                // Main-table insert errors carry the 0909: prefix, while detail
                                // insert errors are shown bare. Rows inserted by earlier batches
                                // stay in the temporary table when a later batch fails.
                                ShowMessage("0909:" + strRetValue);
                                return false;
                            }
                            toolProcess.Value = i;
                        }
                    }

                    // Detail batches run only after every main batch has succeeded, and only when
                    // blChild built strFilterMX.
                    if (strFilterMX.Length > 0 && arrWhereMX.Count > 0)
                    {
                        toolProcess.Value = 0;
                        toolProcess.Minimum = 0;
                        toolProcess.Maximum = arrWhereMX.Count;
                        for (int i = 0; i < arrWhereMX.Count; i++)
                        {
                            Application.DoEvents();
                            strSql = strFilterMX.Replace("[选择条件]", " And (" + arrWhereMX[i].ToString() + ")");
                            arrSql.Add(strSql);
                            htVoucher["SQL"] = strSql;
                            strRetValue = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQL", htVoucher).ToString();
                            if (strRetValue != null && strRetValue.Length > 0)
                            {
                                this.Cursor = Cursors.Default;
                                ShowMessage(strRetValue);
                                return false;
                            }
                            toolProcess.Value = i;
                        }
                    }

                }
                else
                {
                    // No V_Vch row exists for voucherType, so there is nothing to build the
                    // temporary tables from.
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the build is shown and reported as false, and the finally
                // block still resets the cursor.
                ShowMessage(ex.Message);
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // Only this success path resets the status text and hides the progress bar;
            // CreateVoucher queries tmpTable only after this true result.
            toolStatus.Text = "临时表生成完毕...";
            toolProcess.Visible = false;
            return true;
        }

    }


}
