/*
 * Builds a voucher-making screen: a tree of voucher definitions read from V_Vch, a master grid and
 * an optional detail grid of business rows, and a template picker. Loading the form creates the
 * service accessor and fills the tree. Choosing a definition runs SetGridData, which reads its
 * configuration row, rewrites the stored SQL fragments, assembles and runs the master query
 * against a data source, then DetailMX runs the detail query keyed on the first master row. Form
 * fields filled by SetGridData, such as dataCenterID, htVoucher and mxHiddenFields, are later read
 * by DetailMX and SubCreate, so SetGridData must run first.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;
using Romens.FinanceInterface;
using ERP.Common.VoucherAddNew;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmVoucherMake : FormBase
    {
        /// <summary>
        /// Loads one voucher definition (the node's Name is its FID) and fills both grids. The
        /// configuration query runs against the operator's database through the "RCP" service,
        /// while the business queries go through the "Voucher" service to the data source named by
        /// FDATACENTERGUID. When blTest is true, only column layouts are fetched (zero-row
        /// queries); otherwise whereSQL, when non-empty, replaces the voucherInfo filter. Any
        /// exception from the service calls or from indexing missing tables or columns is caught at
        /// the end and shown as a message.
        /// </summary>
        private void SetGridData(TreeNode node, string whereSQL, bool blTest)
        {
            DataSet ds = new DataSet();
            DataSet dsModel = new DataSet();
            string strSQL = "";
            // Form-level state is reset here so a definition without a detail part does not keep
            // the previous node's detail query or flag.
            detailSQL = "";
            string strDetailMXKey = "";
            string strChild = "";
            string columnWidth = "";
            string summaryFields = "";
            voucherType = node.Name;
            blDetailMX = false;
            // Single quotes are doubled because the FID is spliced into a quoted SQL literal; a
            // null Name becomes an empty key, which matches no row.
            string nodeKey = (node.Name ?? "").Replace("'", "''");
            // NVL and IsNull are chosen by the operator's database type, so every text column
            // comes back as '' instead of NULL and the later ToString/Length checks need no null
            // handling.
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                strSQL = "Select FID,FName,NVL(FHiddenFields,'') FHiddenFields,NVL(FMXHiddenFields,'') FMXHiddenFields,NVL(FDateField,'') FDateField,NVL(FSelect,'') FSelect,NVL(FSelectMX,'') FSelectMX,NVL(FTable,'') FTable,NVL(FTableMX,'') FTableMX,NVL(FWhere,'') FWhere,NVL(FWhereParent,'') FWhereParent,NVL(FWhere,'') FWhere,NVL(FWhereParent,'') FWhereParent,NVL(FWhereMX,'') FWhereMX,NVL(FOrder,'') FOrder,NVL(FOrderMX,'') FOrderMX,NVL(FFilter,'') FFilter,NVL(FTableName,'') FTableName,NVL(FAttachMX,0) FAttachMX,NVL(FAttachField,'') FAttachField,NVL(FDetailMX,0) FDetailMX,NVL(FVch,'') FVch,NVL(FGuid,'') FGuid,NVL(FGuidAlias,'') FGuidAlias,NVL(FCOLUMNWIDTH,'') FCOLUMNWIDTH,NVL(FSUMFIELDS,'') FSUMFIELDS,NVL(FDETAILSUMFIELDS,'') FDETAILSUMFIELDS,FDATACENTERGUID From V_Vch Where FID='" + nodeKey + "'";
            }
            else
            {
                strSQL = "Select FID,FName,IsNull(FHiddenFields,'') FHiddenFields,IsNull(FMXHiddenFields,'') FMXHiddenFields,IsNull(FDateField,'') FDateField,IsNull(FSelect,'') FSelect,IsNull(FSelectMX,'') FSelectMX,IsNull(FTable,'') FTable,IsNull(FTableMX,'') FTableMX,IsNull(FWhere,'') FWhere,IsNull(FWhereParent,'') FWhereParent,IsNull(FWhere,'') FWhere,IsNull(FWhereParent,'') FWhereParent,IsNull(FWhereMX,'') FWhereMX,IsNull(FOrder,'') FOrder,IsNull(FOrderMX,'') FOrderMX,IsNull(FFilter,'') FFilter,IsNull(FTableName,'') FTableName,IsNull(FAttachMX,0) FAttachMX,IsNull(FAttachField,'') FAttachField,IsNull(FDetailMX,0) FDetailMX,IsNull(FVch,'') FVch,IsNull(FGuid,'') FGuid,IsNull(FGuidAlias,'') FGuidAlias,ISNULL(FCOLUMNWIDTH,'') FCOLUMNWIDTH,ISNULL(FSUMFIELDS,'') FSUMFIELDS,ISNULL(FDETAILSUMFIELDS,'') FDETAILSUMFIELDS,FDATACENTERGUID From V_Vch Where FID='" + nodeKey + "'";
            }
            try
            {
                // strSQL is cleared at once so that, if no definition row comes back, the check
                // before the master query finds it empty and no query runs.
                ds =objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataSet", strSQL) as DataSet;
                strSQL = "";
                
                // Must run before any FSelect, FTable, FWhere or detail fragment is read, because
                // the SQL below is assembled from the rewritten values.
                ReplaceDataSourceByKey(ds);

                // With no matching row nothing below is set; the grids keep their old contents and
                // the detail step runs with the cleared flag, so it does nothing.
                if (ds.Tables[0].Rows.Count > 0)
                {

                    strGuid = ds.Tables[0].Rows[0]["FGuid"].ToString();
                    strGuidAlias = ds.Tables[0].Rows[0]["FGuidAlias"].ToString();
                    hiddenFields = ds.Tables[0].Rows[0]["FHiddenFields"].ToString();
                    mxHiddenFields = ds.Tables[0].Rows[0]["FMXHiddenFields"].ToString();
                    summaryFields = ds.Tables[0].Rows[0]["FSUMFIELDS"].ToString();
                    strDetailSumFields = ds.Tables[0].Rows[0]["FDETAILSUMFIELDS"].ToString();
                    filterString = ds.Tables[0].Rows[0]["FFilter"].ToString();
                    tableName = ds.Tables[0].Rows[0]["FTableName"].ToString();
                    fid = ds.Tables[0].Rows[0]["FID"].ToString();
                    dateField = ds.Tables[0].Rows[0]["FDateField"].ToString();
                    columnWidth = ds.Tables[0].Rows[0]["FCOLUMNWIDTH"].ToString();
                    dataCenterID = ds.Tables[0].Rows[0]["FDATACENTERGUID"].ToString();
                    strSQL = ""; detailSQL = "";
                    // FDetailMX is read with NVL/IsNull default 0, so a NULL in the table means no
                    // detail grid.
                    blDetailMX = Convert.ToBoolean(ds.Tables[0].Rows[0]["FDetailMX"]);
                    if (blDetailMX)
                    {
                        strDetailMXKey = ds.Tables[0].Rows[0]["FWhereParent"].ToString();
                        parentString = strDetailMXKey;
                        strChild = ds.Tables[0].Rows[0]["FWhereMX"].ToString();
                        childString = strChild;
                        // Detail mode splits the form height evenly between master and detail
                        // grids; FWhereParent lists master columns and FWhereMX the matching
                        // detail columns, paired by position.
                        splitBill.SplitterDistance = this.Height / 2;
                        browGrid.Visible = true;
                        browGridDetail.Visible = true;
                    }
                    else
                    {
                        // Putting the splitter at the full form height leaves no room for the
                        // detail panel, which is also hidden.
                        splitBill.SplitterDistance = this.Height;
                        browGrid.Visible = true;
                        browGridDetail.Visible = false;
                    }

                    // Templates are ordered by FDefault descending, so a template flagged as
                    // default comes first and selecting index 0 picks it.
                    detailSQL = "Select a.FID,a.FName,B.OrgCode From V_VchTemplate A left join VOUCHERINTERFACESETTING B on a.FVOUCHERSETTINGGUID = B.Guid Where A.FType='" + ds.Tables[0].Rows[0]["FID"].ToString().Replace("'", "''") + "' And A.IsVisible = 1 Order By a.FDefault Desc";
                    dsModel = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataSet", detailSQL) as DataSet;
                    this.cmbModel.DataSource = dsModel.Tables[0];
                    this.cmbModel.DisplayMember = "FName";
                    this.cmbModel.ValueMember = "FID";
                    // An empty template list leaves nothing selected, which SubCreate later
                    // reports when SelectedValue is null.
                    if (this.cmbModel.Items.Count > 0)
                    {
                        this.cmbModel.SelectedIndex = 0;
                    }
                    
                    // Without a data source the business query cannot be routed, so the method
                    // stops here after the template list is filled but before any grid is rebuilt.
                    if (string.IsNullOrEmpty(dataCenterID))
                    {
                        ShowMessage("未关联业务数据源设置！");
                        return;
                    }
                    else
                    {
                        // The data source's DATATYPE, not the operator's database type, decides
                        // the SQL dialect for the business queries below.
                        string strSqlTemp = "SELECT DATATYPE FROM DATACENTER WHERE GUID='" + dataCenterID.Replace("'", "''") + "'";
                        dataCenterType = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSqlTemp).ToString();
                        // Test mode asks for zero rows: "rownum<0" on Oracle and "Top 0" elsewhere
                        // both return an empty result that still carries the column schema, so the
                        // grids get their columns without data.
                        if (blTest)
                        {

                            if (dataCenterType.ToUpper() == "ORACLE")
                            {
                                strSQL = "Select " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString() + " Where rownum<0";
                                if (blDetailMX)
                                {
                                    detailSQL = "Select " + ds.Tables[0].Rows[0]["FSelectMX"].ToString() + " From " + ds.Tables[0].Rows[0]["FTableMX"].ToString() + " where rownum<0";
                                }
                            }
                            else
                            {
                                strSQL = "Select Top 0 " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString();
                                if (blDetailMX)
                                {
                                    detailSQL = "Select Top 0 " + ds.Tables[0].Rows[0]["FSelectMX"].ToString() + " From " + ds.Tables[0].Rows[0]["FTableMX"].ToString();
                                }
                            }
                        }
                        else
                        {
                            // A caller-supplied filter is wrapped in parentheses and ANDed with
                            // FWhere, so an OR inside whereSQL cannot escape the stored condition;
                            // voucherInfo is then ignored.
                            if (whereSQL.Length > 0)
                            {
                                strSQL = "Select " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString();
                                if (ds.Tables[0].Rows[0]["FWhere"].ToString().Length > 0)
                                {
                                    strSQL = strSQL + " Where (" + whereSQL + ") and " + ds.Tables[0].Rows[0]["FWhere"].ToString();
                                }
                                else
                                {
                                    strSQL = strSQL + " Where (" + whereSQL + ") ";
                                }
                            }
                            else
                            {
                                // voucherInfo picks the rows by the FVch column of the table named
                                // in FTableName: 0 keeps rows with FVch = 0, 1 keeps rows with
                                // FVch = 1, 2 adds no FVch condition and applies FWhere alone.
                                switch (voucherInfo)
                                {
                                    // For example, with FWhere "a.Amt>0" and FTableName "t" this
                                    // yields "... Where a.Amt>0 And t.FVch=0"; with FWhere empty
                                    // it yields "... Where t.FVch = 0 ".
                                    case 0:
                                        strSQL = "Select " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString();
                                        if (ds.Tables[0].Rows[0]["FWhere"].ToString().Length > 0)
                                        {
                                            strSQL = strSQL + " Where " + ds.Tables[0].Rows[0]["FWhere"].ToString() +
                                                     " And " + ds.Tables[0].Rows[0]["FTableName"].ToString() +
                                                     ".FVch=0";
                                        }
                                        else
                                        {
                                            strSQL = strSQL + " Where " + ds.Tables[0].Rows[0]["FTableName"].ToString() +
                                                     ".FVch = 0 ";
                                        }
                                        break;
                                    case 1:
                                        strSQL = "Select " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString();
                                        if (ds.Tables[0].Rows[0]["FWhere"].ToString().Length > 0)
                                        {
                                            strSQL = strSQL + " Where " + ds.Tables[0].Rows[0]["FWhere"].ToString() + " And " + ds.Tables[0].Rows[0]["FTableName"].ToString() + ".FVch=1";
                                        }
                                        else
                                        {
                                            strSQL = strSQL + " Where " + ds.Tables[0].Rows[0]["FTableName"].ToString() + ".FVch = 1 ";
                                        }
                                        break;
                                    // With FWhere empty, case 2 leaves the query with no Where
                                    // clause, so every row of FTable is returned.
                                    case 2:
                                        strSQL = "Select " + ds.Tables[0].Rows[0]["FSelect"].ToString() + " From " + ds.Tables[0].Rows[0]["FTable"].ToString();
                                        if (ds.Tables[0].Rows[0]["FWhere"].ToString().Length > 0)
                                        {
                                            strSQL = strSQL + " Where " + ds.Tables[0].Rows[0]["FWhere"].ToString();
                                        }

                                        break;
                                }
                            }
                            // The detail query is built here without a Where clause; DetailMX
                            // appends the key condition taken from the first master row.
                            if (blDetailMX)
                            {
                                detailSQL = "Select " + ds.Tables[0].Rows[0]["FSelectMX"].ToString() + " From " + ds.Tables[0].Rows[0]["FTableMX"].ToString();
                            }
                        }
                        // FOrder beginning with GROUP is appended as written, so it can carry a
                        // whole GROUP BY clause, for example "Group By a.Code"; any other text,
                        // for example "a.BillDate", becomes " Order By a.BillDate".
                        if (ds.Tables[0].Rows[0]["FOrder"].ToString().Trim().Length > 0)
                        {
                            if (ds.Tables[0].Rows[0]["FOrder"].ToString().Trim().ToUpper().StartsWith("GROUP", StringComparison.Ordinal))
                            {
                                strSQL = strSQL + " " + ds.Tables[0].Rows[0]["FOrder"].ToString();
                            }
                            else
                            {
                                strSQL = strSQL + " Order By " + ds.Tables[0].Rows[0]["FOrder"].ToString();
                            }
                        }
                    }

                }
                // Only a non-blank master query rebuilds the master grid; with no definition row
                // or no data source the previous grid stays as it was.
                if (strSQL.Trim().Length > 0)
                {
                    htVoucher = new Hashtable();
                    htVoucher["DataCenterID"] = dataCenterID;
                    htVoucher["SQL"] = strSQL;
                    // The data source ID and SQL are passed together in a Hashtable, which is kept
                    // in the form field htVoucher.
                    dsInfo = objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", htVoucher) as DataSet;
                    dsInfo.Tables[0].TableName = "dsInfo";
                    // Each name is wrapped in commas before matching, so with hiddenFields
                    // "FGuid,FVch" the column "FVch" matches ",FVch," but a column named "FVc"
                    // does not; names in the list are not trimmed, so a space after a comma
                    // prevents a match.
                    if (hiddenFields.Length > 0)
                    {
                        if (hiddenFields.Length > 0)
                        {
                            foreach (DataColumn itemColumn in dsInfo.Tables[0].Columns)
                            {
                                if (("," + hiddenFields + ",").IndexOf("," + itemColumn.ColumnName + ",") >= 0)
                                {
                                    itemColumn.ExtendedProperties["Hidden"] = "1";
                                }
                            }
                        }
                    }
                    this.browGrid.advGridView.Columns.Clear();
                    browGrid.IsAllowSelected = true;
                    // The three fixed column names always get a SUM summary when present, and the
                    // configured FSUMFIELDS list adds more; names not found in the result are
                    // skipped.
                    string[] strSummary = summaryFields.Split(new char[] { ',' });
                    if (dsInfo.Tables[0].Columns.Contains("价税合计"))
                    {
                        dsInfo.Tables[0].Columns["价税合计"].ExtendedProperties["Summary"] = "SUM";
                    }
                    if (dsInfo.Tables[0].Columns.Contains("金额"))
                    {
                        dsInfo.Tables[0].Columns["金额"].ExtendedProperties["Summary"] = "SUM";
                    }
                    if (dsInfo.Tables[0].Columns.Contains("税额"))
                    {
                        dsInfo.Tables[0].Columns["税额"].ExtendedProperties["Summary"] = "SUM";
                    }
                    for (int i = 0; i < strSummary.Length; i++)
                    {
                        if (dsInfo.Tables[0].Columns.Contains(strSummary[i]))
                        {
                            dsInfo.Tables[0].Columns[strSummary[i]].ExtendedProperties["Summary"] = "SUM";
                        }
                    }
                    try
                    {
                        // A binding failure is reported but not rethrown, so the column settings
                        // below still run on whatever columns the grid holds.
                        browGrid.BoundToDataSet(dsInfo, "dsInfo");
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }

                    // FCOLUMNWIDTH is a comma list read by column position: "80,120,60" gives
                    // columns 0, 1 and 2 widths of 80, 120 and 60, and later columns keep their
                    // default width.
                    string[] strCW = columnWidth.Split(new char[] { ',' });
                    for (int i = 0; i < this.browGrid.advGridView.Columns.Count; i++)
                    {
                        // Only the column named "选择" stays editable, so users can tick rows while
                        // all business data stays read-only.
                        if (this.browGrid.advGridView.Columns[i].FieldName != "选择")
                        {
                            this.browGrid.advGridView.Columns[i].OptionsColumn.AllowEdit = false;
                        }
                        // A list with a single entry is ignored, because Length must exceed 1; an
                        // entry that is not a number throws and ends the method through the outer
                        // catch.
                        if (strCW.Length > 1 && strCW.Length > i)
                        {
                            this.browGrid.advGridView.Columns[i].Width = Convert.ToInt32(strCW[i]);
                        }
                    }

                }
                // Test mode passes an empty key list, so the detail grid only receives the
                // zero-row schema built above.
                if (blDetailMX)
                {
                    ArrayList aryParent = new ArrayList();
                    if (blTest)
                    {
                        DetailMX(detailSQL, strChild, aryParent, blTest, strDetailSumFields);
                    }
                    else
                    {
                        // The detail grid follows the first master row: each FWhereParent column's
                        // value in row 0 is collected in order and matched by DetailMX to the
                        // FWhereMX column at the same position.
                        if (dsInfo.Tables.Count > 0 && dsInfo.Tables[0].Rows.Count > 0)
                        {
                            ArrayList aryChild = new ArrayList();
                            string[] strField = strDetailMXKey.Split(new char[] { ',' });
                            for (int i = 0; i < strField.Length; i++)
                            {
                                aryChild.Add(dsInfo.Tables[0].Rows[0][strField[i]].ToString());
                            }
                            DetailMX(detailSQL, strChild, aryChild, blTest, strDetailSumFields);
                        }
                        else
                        {
                            // With no master rows the empty key list makes DetailMX compare every
                            // key column with ''.
                            DetailMX(detailSQL, strChild, aryParent, blTest, strDetailSumFields);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Rewrites the six SQL fragments of the definition row in place through SystemKeyDeal's
        /// ReplaceKeyString, using the key table it returns; FWhereParent and FOrder are left
        /// unchanged.
        /// </summary>
        private void ReplaceDataSourceByKey(DataSet ds)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The key table is fetched once and reused for all six replacements.
                SystemKeyDeal keyDeal = new SystemKeyDeal(facadeURL, linkType);
                DataTable dtKey = keyDeal.GetKeyTable();
                ds.Tables[0].Rows[0]["FSelect"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FSelect"].ToString(), dtKey);
                ds.Tables[0].Rows[0]["FTable"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FTable"].ToString(), dtKey);
                ds.Tables[0].Rows[0]["FWhere"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FWhere"].ToString(), dtKey);
                ds.Tables[0].Rows[0]["FSelectMX"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FSelectMX"].ToString(), dtKey);
                ds.Tables[0].Rows[0]["FTableMX"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FTableMX"].ToString(), dtKey);
                ds.Tables[0].Rows[0]["FWhereMX"] = keyDeal.ReplaceKeyString(ds.Tables[0].Rows[0]["FWhereMX"].ToString(), dtKey);
            }
        }

        /// <summary>
        /// Builds and runs the detail query and binds it to the detail grid with the detail hidden
        /// and summary settings. strChild lists detail key columns and aryParent their values in
        /// the same order; nothing happens when strDetailSQL is blank.
        /// </summary>
        private void DetailMX(string strDetailSQL, string strChild, ArrayList aryParent, bool blTest, string strDetailSumFields)
        {
            string strSQL = "";
            string strWhere = "";
            DataSet dsDeatil = new DataSet();
            if (strDetailSQL.Trim().Length > 0)
            {
                // Values pair with columns by index: strChild "FBillNo,FOrg" with values
                // "B001","01" gives "FBillNo = 'B001' And FOrg = '01'"; quotes in a value are
                // doubled.
                if (aryParent.Count > 0)
                {

                    string[] strField = strChild.Split(new char[] { ',' });
                    for (int i = 0; i < strField.Length; i++)
                    {
                        if (i == 0)
                        {
                            strWhere = strField[i] + " = '" + aryParent[i].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            strWhere = strWhere + " And " + strField[i] + " = '" + aryParent[i].ToString().Replace("'", "''") + "'";
                        }
                    }
                }
                else
                {

                    // With no parent values each key column is compared with an empty string, so
                    // only detail rows whose keys are '' can come back.
                    string[] strField = strChild.Split(new char[] { ',' });
                    for (int i = 0; i < strField.Length; i++)
                    {
                        if (i == 0)
                        {
                            strWhere = strField[i] + " = ''";
                        }
                        else
                        {
                            strWhere = strWhere + " And " + strField[i] + " = ''";
                        }
                    }
                }
                // In test mode the key condition is dropped because the detail SQL already returns
                // zero rows.
                if (blTest)
                {
                    strSQL = strDetailSQL;
                }
                else
                {
                    if (strWhere.Length > 0)
                    {
                        strSQL = strDetailSQL + " Where (" + strWhere + ")";
                    }
                    else
                    {
                        strSQL = strDetailSQL;
                    }
                }
                htVoucher = new Hashtable();
                htVoucher["DataCenterID"] = dataCenterID;
                htVoucher["SQL"] = strSQL;
                dsDeatil = objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", htVoucher) as DataSet;
                // The table name must match the one passed to BoundToDataSet below.
                dsDeatil.Tables[0].TableName = "dsInfoDetail";
                // Uses the same comma-wrapped exact-name match as the master grid, against
                // FMXHiddenFields.
                if (mxHiddenFields.Length > 0)
                {
                    if (mxHiddenFields.Length > 0)
                    {
                        foreach (DataColumn itemColumn in dsDeatil.Tables[0].Columns)
                        {
                            if (("," + mxHiddenFields + ",").IndexOf("," + itemColumn.ColumnName + ",") >= 0)
                            {
                                itemColumn.ExtendedProperties["Hidden"] = "1";
                            }
                        }
                    }
                }
                this.browGridDetail.advGridView.Columns.Clear();
                // The detail grid has no row selection, unlike the master grid, whose selected
                // rows drive voucher creation.
                browGridDetail.IsAllowSelected = false;
                string[] strSummary = strDetailSumFields.Split(new char[] { ',' });
                if (dsDeatil.Tables[0].Columns.Contains("价税合计"))
                {
                    dsDeatil.Tables[0].Columns["价税合计"].ExtendedProperties["Summary"] = "SUM";
                }
                if (dsDeatil.Tables[0].Columns.Contains("金额"))
                {
                    dsDeatil.Tables[0].Columns["金额"].ExtendedProperties["Summary"] = "SUM";
                }
                if (dsDeatil.Tables[0].Columns.Contains("税额"))
                {
                    dsDeatil.Tables[0].Columns["税额"].ExtendedProperties["Summary"] = "SUM";
                }

                // FDETAILSUMFIELDS adds summary columns on top of the three fixed names; a blank
                // list splits to one empty name, which no column matches.
                for (int i = 0; i < strSummary.Length; i++)
                {
                    if (dsDeatil.Tables[0].Columns.Contains(strSummary[i]))
                    {
                        dsDeatil.Tables[0].Columns[strSummary[i]].ExtendedProperties["Summary"] = "SUM";
                    }
                }
                browGridDetail.BoundToDataSet(dsDeatil, "dsInfoDetail");
            }
 
        }



        /// <summary>
        /// The accessor must be created before initTree, because every query in this form goes
        /// through objSystem.
        /// </summary>
        private void frmVoucherMake_Load(object sender, EventArgs e)
        {

            objSystem = new Romens.RCP.NET.NetAccesser(facadeURL, linkType);
            initTree();
            
        }



        /// <summary>
        /// Fills a two-level tree: one node per visible FType, named by the type code, with its
        /// visible definitions as children, then reads the VersionType setting.
        /// </summary>
        private void initTree()
        {

            string strSQL = "Select Distinct FType,FTypeName From V_Vch Where IsVisible = 1 Order By FType";
            DataSet dsTemp = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid,
                                                  "GetDataSet", strSQL) as DataSet;
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    TreeNode myNode = new TreeNode();
                    myNode.Name = dsTemp.Tables[0].Rows[i]["FType"].ToString();
                    myNode.Text = dsTemp.Tables[0].Rows[i]["FTypeName"].ToString();
                    AddChildNodes(myNode);
                    treeBillType.Nodes.Add(myNode);
                }
            }
            
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                strSQL = "SELECT nvl(KeyValue,'') KeyValue  FROM SYSTEMPROFILE WHERE KeyName ='VersionType'";
            }
            else
            {
                strSQL = "SELECT IsNull(KeyValue,'') KeyValue  FROM SYSTEMPROFILE WHERE KeyName ='VersionType'";
            }
            object v = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid,
                                                  "GetValue", strSQL);
            // A missing, NULL or empty setting falls back to "Medicine", so versionType becomes
            // "MEDICINE" after upper-casing.
            if (v == null || v == DBNull.Value || v.ToString().Length == 0)
            {
                v = "Medicine";
            }
            
            versionType = v.ToString().ToUpper();


        }

        /// <summary>
        /// Adds one child per visible definition of the parent's type, ordered by OrderIndex then
        /// FID; the child's Name holds the FID that SetGridData later looks up.
        /// </summary>
        private void AddChildNodes(TreeNode treeNode)
        {
            string strSQL = "Select FID,FName From V_Vch Where FType='" + (treeNode.Name ?? "").Replace("'", "''") + "' And IsVisible = 1 Order By OrderIndex,FID";
            DataSet dsTemp = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid,
                                                  "GetDataSet", strSQL) as DataSet;
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    TreeNode myNode = new TreeNode();
                    myNode.Name = dsTemp.Tables[0].Rows[i]["FID"].ToString();
                    myNode.Text = dsTemp.Tables[0].Rows[i]["FName"].ToString();
                    treeNode.Nodes.Add(myNode);
                }
            }
        }

        /// <summary>
        /// Creates vouchers for the selected master rows: it needs at least one selected row and a
        /// chosen template, collects dates, attachment count and fixed fields from a dialog, then
        /// calls CreateVoucher.
        /// </summary>
        private void SubCreate()
        {
            if (browGrid.SelectedRowsCount() > 0)
            {
                // A null SelectedValue means the template list loaded by SetGridData was empty.
                if (this.cmbModel.SelectedValue == null)
                {
                    this.ShowMessage("没有定义凭证模板，不能生成凭证!");
                    return;
                }
                voucherModeType = this.cmbModel.SelectedValue.ToString();
              
                // The dialog receives the system date, the template ID and the setting GUID, and
                // its results are copied to form fields only when it closes with OK; a cancel
                // leaves them unchanged.
                frmCreateSelect frm = new frmCreateSelect();
                frm.SysDate = sysDate;
                frm.VoucherTempleteId = voucherModeType;//模板ID
                frm.VoucherSettingGuid = GetVoucherSettingGuid();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    attachCount = frm.AttachCount;
                    dteBill = frm.BillDate;
                    voucherDate = frm.VoucherDate;
                    int[] rows = browGrid.SelectedRows();
                    if (rows.Length > 0)
                    {
                        bool result = true;
                        // The GL setting ShowVoucherForm equal to "0" turns result false; a
                        // missing or NULL value keeps it true.
                        string strSql = "Select FValue From t_SystemProfile Where FCategory='GL' And FKey = 'ShowVoucherForm'";
                        object obj = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSql);
                        if (obj != null && obj != DBNull.Value && obj.ToString().Trim() == "0")
                        {
                            result = false;
                        }
                        if (cmbModel.SelectedValue == null)
                        {
                            ShowMessage("没有定义凭证模板，不能生成凭证!");
                        }
                        else
                        {
                            FixedFieldTable = frm.FixedFieldTable;
                            // The status text is cleared first so a success text left from an
                            // earlier run cannot trigger the message below.
                            toolStatus.Text = "";
                            CreateVoucher();
                        }
                        // The success message box appears only when the status text equals the
                        // fixed success string and ShowVoucherForm is "0".
                        if (toolStatus.Text == "凭证生成成功!" && !result)
                        {
                            ShowMessage("生成凭证成功!");
                        }
                      
                        
                    }
                }

            }
        }
    }
}
