/*
 * Lets a user pick a voucher interface scheme and a business data center, shows base data rows
 * (suppliers, customers, goods and the like) from a configured query in the grid, and sends the
 * selected rows to a BaseData export. On load, LoadData fills the scheme and data-center lists
 * from the server through NetAccesser. Choosing a scheme rebuilds the BaseData object, sets the
 * finance type and the list of export items, and resets the not-exported/exported filter. Choosing
 * an export item sets the base data type and the DataQueryDefine code, and each of these selection
 * changes reloads the grid through BoundGridData. The fields bd, ft, bdt, dataCenterID and
 * dataQueryDefineCode are the shared state that the export button reads.
 */
using Romens.Common.Win;
using Romens.RCP.NET;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Romens.Common;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataOutput : FormBase
    {
        /// <summary>
        /// Created in LoadData, and every server query below goes through it, so the handlers that
        /// query depend on LoadData having run first.
        /// </summary>
        private NetAccesser objAccess;
        bool blLocal = false;
        /// <summary>
        /// Voucher interface schemes from GetVoucherSetting, bound to cmbJKFA; each row supplies
        /// the FType, CONNSTRING, OrgCode, Path1 and Path2 values that are read when the scheme
        /// changes.
        /// </summary>
        DataTable voucherSet = new DataTable();
        /// <summary>
        /// Rows of DATACENTER with columns aliased 代码 (code) and 名称 (name), bound to cmbYW; its
        /// GUID column becomes dataCenterID.
        /// </summary>
        DataTable dtDataCenter = new DataTable();
        ERP.Facade.VoucherFacade.LocalVoucher local = new Facade.VoucherFacade.LocalVoucher();
        string connStr = string.Empty;
        string dataBaseType = string.Empty;
        /// <summary>
        /// Kept apart from bd so that a data center picked before any BaseData exists is still
        /// applied when SetBaseData builds a new one.
        /// </summary>
        string dataCenterID = string.Empty;       
        BaseData.FinanceType ft = BaseData.FinanceType.UFIDA_U8;
        BaseData.BaseDataType bdt = BaseData.BaseDataType.Supplier;
        /// <summary>
        /// Rebuilt by SetBaseData each time a scheme is chosen and null until then, so exporting
        /// needs a scheme to have been loaded.
        /// </summary>
        BaseData bd = null;
        /// <summary>
        /// Code of the DataQueryDefine row whose SelectSql fills the grid; set when an export item
        /// is selected.
        /// </summary>
        string dataQueryDefineCode = string.Empty;
        /// <summary>
        /// Comma-separated list that SetExportItem splits into cboEmportItem; SetFinanceType
        /// replaces it for each finance type.
        /// </summary>
        string exportItem = "供应商,客户,商品";
        /// <summary>
        /// Value of the GL ExportItem system profile key; when it is non-empty it overrides every
        /// per-type list in SetFinanceType.
        /// </summary>
        string sysExportItem = string.Empty;
        /// <summary>
        /// TJBH codes already recorded as exported for the current item, refilled on each
        /// FilterDataTable call.
        /// </summary>
        DataTable exportData=new DataTable();

        public frmDataOutput()
        {
            InitializeComponent();
            // With the combos wired here, the later SelectedIndex assignments in LoadData and the
            // Set methods also trigger these handlers and so reload the grid.
            this.Load += new EventHandler(frmDataOutput_Load);
            this.btnExport.Click += new EventHandler(btnExport_Click);
            this.cboEmportItem.SelectedIndexChanged += new EventHandler(cboEmportItem_SelectedIndexChanged);
            this.cmbJKFA.SelectedIndexChanged += new EventHandler(cmbJKFA_SelectedIndexChanged);
            this.cmbYW.SelectedIndexChanged += new EventHandler(cmbYW_SelectedIndexChanged);
            this.btnExit.Click += new EventHandler(btnExit_Click);
            this.KeyDown += new KeyEventHandler(frmDataOutput_KeyDown);
            cmbDataSelect.SelectedIndexChanged += new EventHandler(cmbDataSelect_SelectedIndexChanged);
        }

        private void frmDataOutput_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F9)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        void cmbYW_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataRowView drv = cmbYW.SelectedItem as DataRowView;
                // Passed on to the current BaseData; the grid query itself reads the GUID straight
                // from cmbYW in BoundGridData.
                dataCenterID =drv["GUID"].ToString();
                if (bd != null) bd.DataCenterID = dataCenterID;
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void cmbJKFA_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                int fType = Convert.ToInt32(drv["FType"]);
                // Order matters: SetBaseData fills connStr, which case 16 of SetFinanceType reads.
                // SetFinanceType then fixes exportItem before SetExportItem splits it.
                // SetExportItem and SetDataSelect each select a first entry, so their change
                // handlers reload the grid.
                SetBaseData(drv);
                SetFinanceType(fType, drv);
                SetExportItem();
                SetDataSelect();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        void cboEmportItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Maps the item text to the base data type used by the export and to the
                // DataQueryDefine code for the grid; text that matches no case leaves both as they
                // were, so the grid reloads the previous query.
                string itemExport = cboEmportItem.Items[cboEmportItem.SelectedIndex].ToString();
                switch (itemExport)
                {
                    case "供应商":
                        bdt = BaseData.BaseDataType.Supplier;
                        dataQueryDefineCode = "Common_Import_Supplier";
                        break;
                    case "客户":
                        bdt = BaseData.BaseDataType.Customer;
                        dataQueryDefineCode = "Common_Import_Customer";
                        break;
                    case "商品":
                        bdt = BaseData.BaseDataType.Materiel;
                        dataQueryDefineCode = "Common_Import_Materiel";
                        break;
                    case "职员":
                        bdt = BaseData.BaseDataType.Employee;
                        dataQueryDefineCode = "Common_Import_Employee";
                        break;
                    case "部门":
                        bdt = BaseData.BaseDataType.Department;
                        dataQueryDefineCode = "Common_Import_Department";
                        break;
                    case "供应商结算项目":
                        bdt = BaseData.BaseDataType.SupBalItem;
                        dataQueryDefineCode = "Common_Import_SupBalItem";
                        break;
                }

                BoundGridData(dataQueryDefineCode);

            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 数据选择是否变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmbDataSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching between not exported and exported re-runs the same query so that
                // FilterDataTable applies the new choice.
                BoundGridData(dataQueryDefineCode);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 绑定网格
        /// </summary>
        /// <param name="dataQueryDefineCode"></param>
        private void BoundGridData(string dataQueryDefineCode)
        {
            // Two lookups against DataQueryDefine for the given code: SelectSql is required, and
            // if it is missing an error is raised for the caller to show; HiddenCols is optional.
            string dataQuerySql = string.Format("Select SelectSql From DataQueryDefine Where Code = '{0}'", dataQueryDefineCode);
            object result = objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetValue", dataQuerySql);
            if (result == null)
            {
                throw new Exception("未设置数据源[" + dataQueryDefineCode + "]");
            }
            dataQuerySql = result.ToString();

            // 显示隐藏列，不显示GUID          
            string dataQueryHiddenCols = string.Empty;
            string dataQueryHiddenCols_Sql = string.Format("Select HiddenCols From DataQueryDefine Where Code = '{0}'", dataQueryDefineCode);
            result = objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetValue", dataQueryHiddenCols_Sql);
            if (result != null)
            {
                dataQueryHiddenCols = result.ToString();
            }
                // Without a selected data center the grid keeps its previous contents.
                DataRowView drv = cmbYW.SelectedItem as DataRowView;
                if (drv != null)
                {
                    Hashtable ht = new Hashtable();
                    // The stored query runs through the Voucher service against the chosen data
                    // center, identified by its GUID.
                    ht[@"DataCenterID"] = drv["GUID"];
                    ht[@"SQL"] = dataQuerySql;
                    DataTable dt = objAccess.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", ht) as DataTable;

                    dt = FilterDataTable(dt);

                    if (!string.IsNullOrEmpty(dataQueryHiddenCols))
                    {
                        // HiddenCols is comma-separated, for example "GUID,TJBH"; names absent
                        // from the result are skipped, and matching columns are tagged with the
                        // ExtendedProperties value Hidden = "1".
                        string[] cols = dataQueryHiddenCols.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string colField in cols)
                        {
                            if (dt.Columns.Contains(colField))
                            {
                                dt.Columns[colField].ExtendedProperties["Hidden"] = "1";
                            }
                        }
                    }
                    // Columns are cleared before binding so that columns from the previous item's
                    // query do not remain.
                    browGrid1.advGridView.Columns.Clear();
                    browGrid1.BoundToDataTable(dt);
                    browGrid1.advGridView.BestFitColumns();
                }
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // bd.Out receives the finance type, the base data type and the selected rows. An
                // empty message counts as success, after which the grid is queried again.
                string msg = bd.Out(ft, bdt, GetDataRowList());
                if (msg.Length > 0)
                {
                    this.ShowMessage(msg);
                }
                else
                {
                    this.ShowMessage("导出成功！");
                    BoundGridData(dataQueryDefineCode);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 得到选择的行
        /// </summary>
        /// <returns></returns>
        private List<DataRow> GetDataRowList()
        {
            List<DataRow> list = new List<DataRow>();
            // Clone copies only the schema, so each row built here matches the grid's columns but
            // is never added to dtTemp.
            DataTable dtTemp = (browGrid1.DataGrid.DataSource as DataTable).Clone();
            int[] indexs = browGrid1.SelectedRows();
            for (int i = 0; i < indexs.Length; i++)
            {
                DataRow row = dtTemp.NewRow();
                for (int j = 0; j < dtTemp.Columns.Count; j++)
                {
                    // Values come from the grid's cell text by column name rather than from the
                    // source rows, so each row holds what the grid displays.
                    row[j] = browGrid1.GetCellText(indexs[i], dtTemp.Columns[j].ColumnName);
                }
                list.Add(row);
            }
            return list;
        }

        private void frmDataOutput_Load(object sender, EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        private void LoadData()
        {
            objAccess = new NetAccesser(facadeURL, linkType);
            #region 表头选择追加导出选项检测
            // A non-empty GL ExportItem profile value replaces the default export item list here
            // and again after every SetFinanceType.
            string strSql = @"Select FValue From t_SystemProfile Where FCategory = 'GL' And FKey = 'ExportItem'";
            object obj=objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetValue", strSql);
            if (obj!=null)
            {
                sysExportItem = obj.ToString();
                if (!string.IsNullOrEmpty(sysExportItem))
                {
                     exportItem = sysExportItem;
                }   
            }          
            #endregion
            // Server errors are shown but loading continues; a null result stops loading and
            // leaves the later combos unfilled.
            object result = objAccess.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting", "");
            if (objAccess.HasError)
                ShowMessage(objAccess.Error.Message);
            if (result == null || result == DBNull.Value)
                return;
            voucherSet = result as DataTable;
            cmbJKFA.DisplayMember = "NAME";
            cmbJKFA.ValueMember = "GUID";
            cmbJKFA.DataSource = voucherSet;

            string mode = objAccess.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
            if (mode == "1") blLocal = true; else blLocal = false;

            // The aliased columns 代码 and 名称 serve as the value and display members of cmbYW.
            result = objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", @"SELECT CODE 代码,NAME 名称,CONNSTRING,DATATYPE,GUID FROM DATACENTER ORDER BY CODE");
            if (objAccess.HasError)
                ShowMessage(objAccess.Error.Message);
            if (result == null || result == DBNull.Value)
                return;
            dtDataCenter = result as DataTable;
            cmbYW.DisplayMember = "名称";
            cmbYW.ValueMember = "代码";
            cmbYW.DataSource = dtDataCenter;
            if (cmbYW.Items.Count > 0)
                cmbYW.SelectedIndex = 0;

            // drv is taken right after cmbJKFA is bound and before SelectedIndex is set. With an
            // empty scheme table drv is null, SetBaseData throws, and the Load handler shows the
            // message.
            DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
            SetBaseData(drv);
            if (cmbJKFA.Items.Count > 0)
            {
                cmbJKFA.SelectedIndex = 0;
                // FType is read from the first scheme row, matching SelectedIndex 0.
                SetFinanceType(Convert.ToInt32(voucherSet.Rows[0]["FType"]), drv);
            }
            BoundGridData(dataQueryDefineCode);
        }

        private void SetBaseData(DataRowView drv)
        {
            // connStr is kept in the field for case 16 of SetFinanceType.
            connStr = drv["CONNSTRING"].ToString();
            Hashtable ht = new Hashtable();
            ht.Add(@"OrgCode", drv["OrgCode"].ToString());
            ht.Add(@"Path1", drv["Path1"].ToString());
            ht.Add(@"Path2", drv["Path2"].ToString());
            bd = new BaseData(facadeURL, linkType, connStr);
            bd.ParaTable = ht;
            bd.DataCenterID = dataCenterID;
            // DBUSER is optional in the scheme table, so it is copied only when that column
            // exists.
            if (drv.DataView.ToTable().Columns.Contains("DBUSER"))
            {
                bd.dbUser = drv["DBUSER"].ToString();
            }
        }

        private void SetFinanceType(int fType, DataRowView drv)
        {
            // Defaults are reset first so that nothing from a previously chosen scheme carries
            // over; only the cases that set the two Visible flags show the not-exported/exported
            // filter.
            ft = BaseData.FinanceType.UFIDA_U8;
            exportItem = "供应商,客户,商品";
            lab_dataSelect.Visible = false;
            cmbDataSelect.Visible = false;
            switch (fType)
            {
                case 1:
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    ft = BaseData.FinanceType.KINGDEE_EAS;
                    exportItem = "供应商,客户";
                    break;
                case 2:
                    ft = BaseData.FinanceType.KINGDEE_K3;
                    exportItem = "供应商,客户,商品";
                    break;
                case 3://以U8的标准版用友财务接口为例。
                    ft = BaseData.FinanceType.UFIDA_U8;
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    break;
                case 4:
                    ft = BaseData.FinanceType.UFIDA_NC;
                    exportItem = "供应商,客户,职员,部门,供应商结算项目";
                    break;
                case 5:
                    ft = BaseData.FinanceType.JSP;
                    exportItem = "供应商,客户";
                    break;
                case 8:
                    ft = BaseData.FinanceType.INSPUR_GS;//参考：浪潮GS标准版
                    break;
                case 9:
                    ft = BaseData.FinanceType.KINGDEE_KIS;//参考：金蝶KIS标准版
                    break;
                case 10:
                    ft = BaseData.FinanceType.UFIDA_TT;//以U8的天津第三方接口为例。
                    exportItem = "供应商,客户";
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    break;
                case 11:
                    ft = BaseData.FinanceType.INSPUR_PS;//浪潮PS财务
                    break;
                case 12:
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    ft = BaseData.FinanceType.KINGDEE_CLOUD;
                    break;
                case 14:
                    ft = BaseData.FinanceType.UFIDA_T3;
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    break;
                case 15:
                    ft = BaseData.FinanceType.UFIDA_T6;
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    break;
                case 16:
                    //U8Plus的标准版接口
                    var tempConnStr = string.IsNullOrEmpty(connStr) ? drv["CONNSTRING"].ToString() : connStr;
                    // The check ignores case. Example: a string containing AppKey, AppSecret,
                    // FromAccount, ToAccount and Url picks the first member below; if any one of
                    // the five is missing, the database member is picked.
                    if (tempConnStr.ToUpper().Contains("APPKEY")
                        && tempConnStr.ToUpper().Contains("APPSECRET")
                        && tempConnStr.ToUpper().Contains("FROMACCOUNT")
                        && tempConnStr.ToUpper().Contains("TOACCOUNT")
                        && tempConnStr.ToUpper().Contains("URL"))
                    {
                        ft = BaseData.FinanceType.UFIDA_U8_PLUS;
                    }
                    else
                    {
                        ft = BaseData.FinanceType.UFIDA_U8_PLUS_DB;
                    }
                    lab_dataSelect.Visible = true;
                    cmbDataSelect.Visible = true;
                    break;
                default:
                    exportItem = "供应商,客户,商品";
                    break; 
            }
            #region 表头选择追加导出选项添加
            // Runs after the switch so the profile value wins over every per-type list.
            if (!string.IsNullOrEmpty(sysExportItem))
            {
                exportItem = sysExportItem;
            }
            #endregion
        }

        private void SetExportItem()
        {
            // Empty entries are not removed, so "供应商,,客户" would add an empty item.
            string[] items = exportItem.Split(new char[] {','});
            cboEmportItem.Items.Clear();
            foreach (string item in items)
            {
                cboEmportItem.Items.Add(item);
            }
            if (cboEmportItem.Items.Count > 0)
                cboEmportItem.SelectedIndex = 0;
        }

        /// <summary>
        /// 过滤数据是否已经导出
        /// </summary>
        /// <param name="dt">源数据表</param>
        /// <returns>已经处理完的数据集</returns>
        private DataTable FilterDataTable(DataTable dt)
        {
            DataTable newDt;
            try
            {
                // The filter is applied only while the data-select combo is shown, which
                // SetFinanceType controls for each finance type.
                if (cmbDataSelect.Visible == true)
                {
                    newDt = new DataTable();
                    string itemExport = cboEmportItem.Items[cboEmportItem.SelectedIndex].ToString();
                    string selectsql = string.Empty;
                    // Each export item has its own table of exported TJBH codes, and every table
                    // is matched against the TJBH column of the grid query.
                    switch (itemExport)
                    {
                        case "供应商":
                            selectsql = @"SELECT TJBH FROM ExportSupplier";
                            break;
                        case "客户":
                            selectsql = @"SELECT TJBH FROM ExportCustomer";
                            break;
                        case "部门":
                            selectsql = @"SELECT TJBH FROM ExportDepartment";
                            break;
                        case "职员":
                            selectsql = @"SELECT TJBH FROM ExportEmployee";
                            break;
                        case "供应商结算项目":
                            selectsql = @"SELECT TJBH FROM ExportSupBalItem";
                            break;
                        case "商品":
                            selectsql = @"SELECT TJBH FROM ExportMateriel";
                            break;
                    }
                    exportData = objAccess.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", selectsql) as DataTable;
                    string dataSelect = cmbDataSelect.Items[cmbDataSelect.SelectedIndex].ToString();
                    // "未导出" (not exported) keeps the rows whose TJBH is absent from exportData,
                    // and with nothing exported all rows pass unchanged. Example: TJBH values A, B
                    // and C with B exported yield A and C.
                    if (dataSelect == "未导出")
                    {
                        if (exportData.Rows.Count <= 0)
                        {
                            return dt;
                        }
                        newDt = dt.AsEnumerable().Where(a => !exportData.AsEnumerable().Select(b => b.Field<string>("TJBH")).Contains(a.Field<string>("TJBH"))).CopyToDataTable();
                    }
                    else
                    {
                        // "已导出" (exported) keeps only the rows whose TJBH is listed; with nothing
                        // exported the result is an empty table with the same columns.
                        if (exportData.Rows.Count <= 0)
                        {
                            newDt = dt.Clone();
                            return newDt;
                        }
                        newDt = dt.AsEnumerable().Where(a => exportData.AsEnumerable().Select(b => b.Field<string>("TJBH")).Contains(a.Field<string>("TJBH"))).CopyToDataTable();
                    }
                    return newDt;
                }
                else
                {
                    return dt;
                }
            }
            catch (Exception)
            {
                 // CopyToDataTable throws when no row matches. Unless the server call reported an
                 // error, which is rethrown, that case yields an empty copy of the schema.
                 if (objAccess.HasError)
                     throw objAccess.Error;
                 newDt = dt.Clone();
            }
            return newDt;
        }

        private void SetDataSelect()
        {
            cmbDataSelect.Items.Clear();
            // Selecting the first entry fires the cmbDataSelect handler, so the grid reloads with
            // the not-exported filter.
            cmbDataSelect.Items.Add("未导出");
            cmbDataSelect.Items.Add("已导出");
            if (cmbDataSelect.Items.Count > 0)
                cmbDataSelect.SelectedIndex = 0;
        }

    }
}
