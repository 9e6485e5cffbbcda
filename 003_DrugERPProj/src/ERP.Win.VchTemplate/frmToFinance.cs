/*
 * Copies master records (trading units, departments, staff, materials) from the business side into
 * a finance database, with business rows shown in the left grid and finance rows in the right
 * grid. The caller sets ConnStr, FinanceType, ItemType and DtYW before the form is shown, because
 * the Load handler calls InitData, which reads them to fetch the finance rows into dtCW and bind
 * both grids. The two export handlers compare each business code against dtCW and build SQL text
 * for codes that are missing, or that exist under another name. They post that SQL through
 * NetAccesser and collect any returned text into one message. FinanceType picks the finance schema
 * (9, 2 or 5) and ItemType picks the record class (0 to 4).
 */
using System;
using System.Data;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.RCP.NET;
using System.Collections;
using Romens.Common;

namespace ERP.Win.VchTemplate
{
    public partial class frmToFinance : FormBase
    {
        /// <summary>
        /// Finance-database connection string. Nothing here opens it: each request puts it into the
        /// Hashtable under "ConnStr", and the server side does the connecting.
        /// </summary>
        public string ConnStr
        {
            get { return this.connStr; }
            set { this.connStr = value; }
        }
        /// <summary>
        /// Chooses the schema branch in InitData and in both export handlers: 9, 2 and 5 have code.
        /// Any other value leaves InitData's query empty, and both export handlers then do no SQL
        /// work and report success.
        /// </summary>
        public int FinanceType
        {
            get { return this.financeType; }
            set { this.financeType = value; }
        }
        /// <summary>
        /// Record class 0 to 4, following the inline comments on the cases. In every branch, 0 and
        /// 1 share one treatment for finance type 9 and type 5, but type 2 writes them to different
        /// item classes (8 and 1).
        /// </summary>
        public int ItemType
        {
            get { return this.itemType; }
            set { this.itemType = value; }
        }

        /// <summary>
        /// Business-side rows bound to the left grid. Every row needs a 财务编码 and a 名称 column, and
        /// also 规格 when FinanceType is 2 and ItemType is 4, because the export handlers read those
        /// columns by name.
        /// </summary>
        public DataTable DtYW
        {
            get { return this.dtYW; }
            set { this.dtYW = value; }
        }

        /// <summary>
        /// Each export request copies this value, so it must be set before Load, when InitData
        /// issues its first request.
        /// </summary>
        string connStr = "";
        /// <summary>
        /// Starts at 0, which matches no branch. Until the caller sets it, InitData sends an empty
        /// query.
        /// </summary>
        int financeType = 0;
        int itemType = 0;
        /// <summary>
        /// The default is an empty table with no columns. It is normally replaced through DtYW
        /// before Load.
        /// </summary>
        DataTable dtYW = new DataTable();
        /// <summary>
        /// Replaced in InitData by the finance query result. The `as DataTable` cast makes it null
        /// when the reply is not a table, and both export handlers test for that before doing
        /// anything.
        /// </summary>
        DataTable dtCW = new DataTable();

        /// <summary>
        /// Load is hooked here rather than run directly, so the designer-created grids exist and
        /// the caller's property values are in place when InitData first runs.
        /// </summary>
        public frmToFinance()
        {
            InitializeComponent();

            btnQuery.Click += new EventHandler(btnQuery_Click);
            btnFinance.Click += new EventHandler(btnFinance_Click);
            btnExit.Click += new EventHandler(btnExit_Click);
            Load += new EventHandler(frmToFinance_Load);
            this.btnSelectTo.Click += new EventHandler(btnSelectTo_Click);
        }

        /// <summary>
        /// Exports only the rows selected in the left grid, reading cells through GetCellText
        /// instead of dtYW. After the messages it reloads both grids instead of closing. For
        /// finance type 2 it also renames existing items for ItemType 0, 1 and 4, where
        /// btnFinance_Click renames only for 4.
        /// </summary>
        private void btnSelectTo_Click(object sender, EventArgs e)
        {
            // dtCW is null when InitData's reply was not a DataTable. Without a finance list the
            // new-versus-existing test below could not run.
            if (dtCW == null)
            {
                ShowMessage("没有取到财务软件的项目, 不能导出!");
                return;
            }
            // Cancelling returns before anything is queued or posted.
            if (ShowMessage("确实要将选中数据导入至财务软件吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.Cancel) return;

            // Collects errors, each preceded by CRLF. At the end, an empty value (after Trim) is
            // shown as success.
            string strMsg = "";
            string strsql = "";
            // One accessor serves every request in this click. The code checks HasError directly
            // after the calls whose failure it handles.
            NetAccesser na = new NetAccesser(this.facadeURL, this.linkType);
            // Reused for every request in this click. Each call overwrites the "ConnStr" and
            // "QueryInfo" entries, and a "DataBaseType" entry, once set, stays for the later
            // calls.
            Hashtable ht = new Hashtable();
            object objReturn = 0;

            // An empty selection skips every loop. Finance types 9 and 5 still post their lists,
            // which are then empty.
            int[] RowsIndex = browGrid1.SelectedRows();

            switch (financeType)
            {
                // Queues one GLOBJ insert for each new code and sends the whole batch in a single
                // post after the loop. The new rows therefore do not reach the finance side until
                // every selected row has been examined.
                case 9://神州
                    ArrayList list = new ArrayList();
                    // Holds codes already queued in this run. dtCW lists only codes that existed
                    // when it was loaded, so without this check a code selected twice would be
                    // queued twice.
                    ArrayList factresult = new ArrayList();

                    for (int i = 0; i < RowsIndex.Length; i++)
                    {//往来单位
                        // After this filter, dtCW.DefaultView holds only finance rows with the
                        // same code. A count of 0 means the code is new to the finance side.
                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                        // A blank code never counts as new, so a row with no 财务编码 produces no
                        // insert.
                        if ((dtCW.DefaultView.Count == 0) && browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString().Trim().Length > 0)
                        {
                            if (factresult.Contains(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString()))
                                continue;
                            try
                            {
                                switch (itemType)
                                {
                                    // Types 0 and 1 both go into GLOBJ class 1, the class InitData
                                    // reads back for either type. Every insert uses FParentID '*',
                                    // FLevel 1 and FDetail 1, and puts the name in FFullPath.
                                    // Single quotes in the name are doubled so the SQL literal
                                    // stays intact.
                                    case 0://往来单位
                                    case 1://业务部门
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                        browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',1,'*',1,1,'" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        break;
                                    // Class 2 matches InitData's FCLSID=2 query for ItemType 2.
                                    // The code is recorded in factresult only after its statement
                                    // is queued.
                                    case 2://部门
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                        browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',2,'*',1,1,'" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        break;
                                    // Class 3 matches InitData's FCLSID=3 query for ItemType 3.
                                    case 3://职员
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                        browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',3,'*',1,1,'" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        break;
                                    // Class 4 matches InitData's FCLSID=4 query for ItemType 4.
                                    case 4://物料
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                        browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',4,'*',1,1,'" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while building one row's statement is recorded, and
                                // the loop goes on with the next selected row.
                                strMsg = strMsg + "\r\n" + ex.Message;
                            }
                        }
                        else
                        {
                        }
                    }
                    // The whole list goes in one ExecCWSQLList post. Any non-empty text that comes
                    // back is added to strMsg as an error.
                    ht["ConnStr"] = this.connStr;
                    ht["QueryInfo"] = list;
                    string ssReturn = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                    if (ssReturn.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn;
                    }
                    break;
                // Handles each new code on its own: it reads the current Max(fitemid), finds the
                // parent item, builds that row's statements and executes them before moving to the
                // next row.
                case 2://用友通
                    for (int i = 0; i < RowsIndex.Length; i++)
                    {//往来单位
                        // Same test as the type 9 branch, but without a factresult list, because
                        // each row's inserts are posted before the next row is examined.
                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                        if ((dtCW.DefaultView.Count == 0) && browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString().Trim().Length > 0)
                        {
                            try
                            {
                                // The new item takes max + 1. For example, a maximum of 120 gives
                                // 121, and 121 is used both in t_item and in the detail-table row
                                // that the branch below adds. Posting each row before the next Max
                                // query lets the next row see the id just used.
                                strsql = "Select Max(fitemid) as maxid from t_item";
                                ht["ConnStr"] = this.connStr;
                                ht["QueryInfo"] = strsql;
                                objReturn = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWValueInfo", ht);
                                // A failed Max query is recorded and only this row is skipped. The
                                // continue jumps out of the try block to the next loop pass.
                                if (na.HasError)
                                {
                                    strMsg = strMsg + "\r\n" + na.Error.Message;
                                    continue;
                                }
                                // When the value comes back null or DBNull, this row is skipped
                                // without any message.
                                if (objReturn != null && objReturn != DBNull.Value)
                                {
                                    int currentlevel = 0;
                                    string fullnumber = "";
                                    string shortnumber = "";

                                    // Example: code "01.02.03" gives currentlevel 2 (two dots),
                                    // parent code "01.02" and short number "03". A code without
                                    // dots gives 0, "" and the whole code.
                                    currentlevel = GetStringCount(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString(), ".");
                                    fullnumber = GetParentCode(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                    shortnumber = GetLastCode(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());

                                    // Statements for this one row only, posted together after the
                                    // switch.
                                    ArrayList list1 = new ArrayList();
                                    switch (itemType)
                                    {
                                        case 0://往来单位
                                            // Looks up the parent by the code with its last
                                            // segment removed, within item class 8. For a
                                            // top-level code the lookup runs with fnumber '', and
                                            // its result is not used because currentlevel is 0.
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=8 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            // If no parent row is found, the defaults apply:
                                            // fparentid 0 and an empty parent full name.
                                            int fparentid = 0;
                                            string fparentfullname = "";
                                            DataTable dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt.Rows.Count > 0)
                                            {
                                                fparentid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                                                // The parent's full name is spliced into the insert
                                                // below, so its quotes are doubled here.
                                                fparentfullname = dt.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }

                                            // A nested code gets flevel = dots + 1, the parent's
                                            // fitemid, and ffullname = parent full name + "_" +
                                            // name. Example: code "01.02", name N, parent "01"
                                            // with full name A gives flevel 2 and ffullname "A_N".
                                            // A top-level code gets fparentid 0, flevel 1 and
                                            // ffullname = name.
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",8,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                fparentfullname + "_" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",8,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "',0,1,1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            // The t_supplier detail row shares the new fitemid.
                                            // Address, bank, tax number and phone are blank,
                                            // ftypeid is 1, and FParentID is the same parent found
                                            // above.
                                            strsql = "insert into t_supplier (fitemid,faddress,fbank,ftaxnum,fphone,ftypeid,FName,FNumber,FParentID,FShortNumber) values (" + (Convert.ToInt32(objReturn) + 1).ToString()
                                                + ",'','','','',1,'" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid.ToString() + ",'" + shortnumber + "')";
                                            list1.Add(strsql);
                                            break;
                                        case 1://业务部门
                                            // Same pattern as class 8, but ItemType 1 uses item
                                            // class 1 and writes its detail row to t_Organization.
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=1 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fparentid1 = 0;
                                            string fparentfullname1 = "";
                                            DataTable dt1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt1.Rows.Count > 0)
                                            {
                                                fparentid1 = Convert.ToInt32(dt1.Rows[0]["fitemid"]);
                                                fparentfullname1 = dt1.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }
                                            // The level and full-name rules are the same as in the
                                            // class 8 branch, using the class 1 parent found just
                                            // above.
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",1,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid1.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                fparentfullname1 + "_" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",1,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "',0,1,1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            // Unlike t_supplier, t_Organization gets no ftypeid
                                            // column.
                                            strsql = "insert into t_Organization (fitemid,faddress,fbank,ftaxnum,fphone,FName,FNumber,FParentID,FShortNumber)  values (" + (Convert.ToInt32(objReturn) + 1).ToString()
                                                + ",'','','','','" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid1.ToString() + ",'" + shortnumber + "')";
                                            list1.Add(strsql);
                                            break;
                                        case 2://部门
                                            // Departments and staff share AddK3Item, which does
                                            // its own parent lookup. Quotes in the name are
                                            // doubled here because AddK3Item splices the name
                                            // without escaping it.
                                            AddK3Item(na, list1, Convert.ToInt32(objReturn) + 1, 2, "t_Department", browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString(), browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''"));
                                            break;
                                        case 3://职员
                                            // Class 3 pairs with the t_Emp detail table.
                                            AddK3Item(na, list1, Convert.ToInt32(objReturn) + 1, 3, "t_Emp", browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString(), browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''"));
                                            break;
                                        case 4://物料
                                            // Materials use item class 4. The parent lookup and
                                            // level rules are the same as in the other classes.
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fparentid2 = 0;
                                            string fparentfullname2 = "";
                                            DataTable dt2 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt2.Rows.Count > 0)
                                            {
                                                fparentid2 = Convert.ToInt32(dt2.Rows[0]["fitemid"]);
                                                fparentfullname2 = dt2.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",4,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid2.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                fparentfullname2 + "_" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",4,-1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "',0,1,1,'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" + shortnumber + "','" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            // The t_ICitem row takes fmodel from the 规格 column, so
                                            // dtYW must carry that column for this item type.
                                            strsql = "insert into t_ICitem (fitemid,fname,fmodel,FNumber,FParentID,FShortNumber)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",'" +
                                                browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "规格").ToString().Replace("'", "''") + "','" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'," + fparentid2.ToString() + ",'"
                                                + shortnumber.ToString() + "')";
                                            list1.Add(strsql);
                                            break;
                                    }
                                    // Posts this row's statements before the next row's
                                    // Max(fitemid) query. Text that comes back is added to strMsg.
                                    ht["ConnStr"] = this.connStr;
                                    ht["QueryInfo"] = list1;
                                    string ssReturn1 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                                    if (ssReturn1.Length > 0)
                                    {
                                        strMsg = strMsg + "\r\n" + ssReturn1;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                strMsg = strMsg + "\r\n" + ex1.Message;
                            }
                        }
                        else
                        {
                            // Runs when the code already exists in dtCW or is blank. Only ItemType
                            // 0, 1 and 4 take any action here.
                            try
                            {
                                ArrayList list1 = new ArrayList();

                                switch (itemType)
                                {
                                    case 0://往来单位
                                        // Filters again on both code and name, using the 单位名称
                                        // alias that InitData gives. No match means that this code
                                        // has a different name on the finance side.
                                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "' And 单位名称='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "'";
                                        if (dtCW.DefaultView.Count == 0)
                                        {
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=8 and fnumber='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            // -100 marks "no t_item row with this code in class
                                            // 8". When that happens, nothing is queued.
                                            int fitemid = -100;
                                            DataTable dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt.Rows.Count > 0)
                                            {
                                                fitemid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                                            }
                                            if (fitemid != -100)
                                            {
                                                // Only fname is rewritten. ffullname and the
                                                // t_supplier row keep their old values.
                                                strsql = "update t_item set fname='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "' where fitemid=" + fitemid.ToString();
                                                list1.Add(strsql);
                                            }
                                        }
                                        break;
                                    case 1://业务部门
                                        // Same rename check for class 1 items, again matched on
                                        // the 单位名称 alias.
                                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "' And 单位名称='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "'";
                                        if (dtCW.DefaultView.Count == 0)
                                        {
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=1 and fnumber='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fitemid1 = -100;
                                            DataTable dt1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt1.Rows.Count > 0)
                                            {
                                                fitemid1 = Convert.ToInt32(dt1.Rows[0]["fitemid"]);
                                            }
                                            if (fitemid1 != -100)
                                            {
                                                strsql = "update t_item set fname='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "' where fitemid=" + fitemid1.ToString();
                                                list1.Add(strsql);
                                            }
                                        }
                                        break;
                                    case 4://物料
                                        // Materials are matched on the 品名 alias, which InitData
                                        // uses for ItemType 4 instead of 单位名称.
                                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "' And 品名='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "'";

                                        if (dtCW.DefaultView.Count == 0)
                                        {
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fitemid4 = -100;
                                            DataTable dt2 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt2.Rows.Count > 0)
                                            {
                                                fitemid4 = Convert.ToInt32(dt2.Rows[0]["fitemid"]);
                                            }
                                            if (fitemid4 != -100)
                                            {
                                                // For materials the name is changed both in t_item
                                                // and in t_ICitem, matched by the same fitemid.
                                                strsql = "update t_item set fname='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "' where fitemid=" + fitemid4.ToString();
                                                list1.Add(strsql);
                                                strsql = "update t_ICitem set fname='" + browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "' where fitemid=" + fitemid4.ToString();
                                                list1.Add(strsql);
                                            }
                                        }
                                        break;
                                }
                                // Posts only when a rename was queued, so unchanged rows send no
                                // request.
                                if (list1.Count > 0)
                                {
                                    ht["ConnStr"] = this.connStr;
                                    ht["QueryInfo"] = list1;
                                    string ssReturn1 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                                    if (ssReturn1.Length > 0)
                                    {
                                        strMsg = strMsg + "\r\n" + ssReturn1;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                strMsg = strMsg + "\r\n" + ex1.Message;
                            }
                        }
                    }
                    break;
                // This branch uses the "ORACLE" DataBaseType. Finance-side inserts go into list2,
                // and business-side link updates go into list3. Both lists are posted after the
                // loop.
                case 5:
                    ArrayList list2 = new ArrayList();
                    ArrayList list3 = new ArrayList();
                    // Holds the codes already queued in this run, as factresult does in the type 9
                    // branch.
                    ArrayList factresult1 = new ArrayList();
                    for (int i = 0; i < RowsIndex.Length; i++)
                    {//往来单位
                        dtCW.DefaultView.RowFilter = "财务编码='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                        if ((dtCW.DefaultView.Count == 0) && browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString().Trim().Length > 0)
                        {
                            if (factresult1.Contains(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString()))
                                continue;
                            try
                            {
                                switch (itemType)
                                {
                                    case 0://往来单位
                                        ht["ConnStr"] = this.connStr;
                                        // Reads every customer type in id order and uses the
                                        // first, which is the smallest lngCustomerTypeID, for each
                                        // new customer. The query is repeated for every new code.
                                        ht["QueryInfo"] = "Select lngCustomerTypeID From CustomerType Order By lngCustomerTypeID";
                                        ht["DataBaseType"] = "ORACLE";
                                        DataTable tb = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                        // A failed lookup ends the whole click. Nothing queued so
                                        // far is posted, and the grids are not reloaded.
                                        if (na.HasError)
                                        {
                                            ShowMessage(na.Error.Message);
                                            return;
                                        }


                                        // With no customer type on the finance side, the click is
                                        // abandoned the same way before any insert is posted.
                                        if (tb.Rows.Count == 0)
                                        {
                                            ShowMessage("请先增加一个往来单位类别再导入!");
                                            return;
                                        }

                                        int lngCustomerTypeId = Convert.ToInt32(tb.Rows[0]["lngCustomerTypeID"]);

                                        // lngCustomerID comes from Customer_seq.nextval.
                                        // strCategory is 1, tax number and address are a single
                                        // space each, and strstartdate is today's date as
                                        // "yyyy-MM-dd" text from sysdate.
                                        strsql = "Insert Into Customer(lngCustomerID,lngCustomerTypeID,strCustomerCode,strCustomerName,strCategory,strTaxNO,strBillToAddress,strstartdate)  values (Customer_seq.nextval," +
                                            lngCustomerTypeId.ToString() + ",'" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                            browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',1,' ',' ',to_char(sysdate,'yyyy-MM-dd'))";
                                        list2.Add(strsql);
                                        factresult1.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        //销售系统
                                        strsql = "UPDATE GL_SUPER SET KM2='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "' WHERE DWID='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                                        list3.Add(strsql);
                                        break;
                                    case 1://业务部门
                                        ht["ConnStr"] = this.connStr;
                                        ht["QueryInfo"] = "Select lngCustomerTypeID From CustomerType Order By lngCustomerTypeID";
                                        ht["DataBaseType"] = "ORACLE";
                                        DataTable tb1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                        if (na.HasError)
                                        {
                                            ShowMessage(na.Error.Message);
                                            return;
                                        }


                                        if (tb1.Rows.Count == 0)
                                        {
                                            ShowMessage("请先增加一个往来单位类别再导入!");
                                            return;
                                        }

                                        // The same first-type rule applies to ItemType 1.
                                        int lngCustomerTypeId1 = Convert.ToInt32(tb1.Rows[0]["lngCustomerTypeID"]);

                                        strsql = "Insert Into Customer(lngCustomerID,lngCustomerTypeID,strCustomerCode,strCustomerName,strCategory,strTaxNO,strBillToAddress,strstartdate)  values (Customer_seq.nextval," +
                                            lngCustomerTypeId1.ToString() + ",'" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "','" +
                                            browGrid1.GetCellText(RowsIndex[i], "名称").ToString().Replace("'", "''") + "',1,' ',' ',to_char(sysdate,'yyyy-MM-dd'))";
                                        list2.Add(strsql);
                                        factresult1.Add(browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString());
                                        //销售系统
                                        strsql = "UPDATE GL_CUSTOM SET KM2='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "' WHERE DWID='" + browGrid1.GetCellText(RowsIndex[i], "财务编码").ToString() + "'";
                                        list3.Add(strsql);

                                        break;
                                    // Types 2, 3 and 4 queue nothing in this branch. Their codes
                                    // still pass the new-code test but produce no SQL.
                                    case 2://部门

                                        break;
                                    case 3://职员

                                        break;
                                    case 4://物料

                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                strMsg = strMsg + "\r\n" + ex.Message;
                            }
                        }
                        else
                        {
                        }
                    }
                    // Posted even when list2 is empty. DataBaseType is set again here, since it is
                    // set inside the loop only when a type 0 or 1 row was handled.
                    ht["ConnStr"] = this.connStr;
                    ht["QueryInfo"] = list2;
                    ht["DataBaseType"] = "ORACLE";
                    string ssReturn2 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                    if (ssReturn2.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn2;
                    }

                    // list3 is sent as the whole payload of an "RCP" ExecSQLList call, with no
                    // connection string. It runs after the finance inserts, whatever those
                    // returned.
                    string ssReturn11 = na.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", list3).ToString();

                    if (ssReturn11.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn11;
                    }

                    break;
            }

            // Collected errors are shown together. Otherwise a single completion message appears.
            if (strMsg.Trim().Length > 0)
                ShowMessage(strMsg);
            else
            {
                ShowMessage("导出完毕!");
            }
            // Clears the last filter set by the loop before the tables are reloaded.
            dtCW.DefaultView.RowFilter = "";
            // Reloads both grids so that codes created by this export appear on the finance side.
            // Because of that, a repeated click does not queue them again.
            InitData();
        }

        /// <summary>
        /// The only place InitData first runs, so the caller's property values must already be in
        /// place by now.
        /// </summary>
        private void frmToFinance_Load(object sender, EventArgs e)
        {
            InitData();
        }

        /// <summary>
        /// Picks the finance query for FinanceType and ItemType, stores the result in dtCW, and
        /// binds dtYW to the left grid and dtCW to the right grid. Each query aliases the code
        /// column as 财务编码, which is the name the export filters use.
        /// </summary>
        private void InitData()
        {
            string strsql = "";
            NetAccesser na = new NetAccesser(this.facadeURL, this.linkType);
            switch (financeType)
            {
                case 9:
                    switch (itemType)
                    {
                        case 0://往来单位
                            // Excludes the row whose FOBJID is '*', the same value the inserts use
                            // as FParentID.
                            strsql = "SELECT FOBJID as 财务编码,FOBJNAME as 单位名称 FROM GLOBJ WHERE FCLSID=1 AND FOBJID<>'*' order by fobjid";
                            break;
                        case 1://业务部门
                            // ItemType 1 reads class 1 with the same 单位名称 alias as type 0,
                            // matching the class the exports write for either type.
                            strsql = "SELECT FOBJID as 财务编码,FOBJNAME as 单位名称 FROM GLOBJ WHERE FCLSID=1 AND FOBJID<>'*' order by fobjid";
                            break;
                        case 2://部门
                            strsql = "SELECT FOBJID as 财务编码,FOBJNAME as 部门名称 FROM GLOBJ WHERE FCLSID=2 AND FOBJID<>'*' order by fobjid";
                            break;
                        case 3://职员
                            strsql = "SELECT FOBJID as 财务编码,FOBJNAME as 职员名称 FROM GLOBJ WHERE FCLSID=3 AND FOBJID<>'*' order by fobjid";
                            break;
                        case 4://物料
                            strsql = "SELECT FOBJID as 财务编码,FOBJNAME as 品名 FROM GLOBJ WHERE FCLSID=4 AND FOBJID<>'*' order by fobjid";
                            break;
                    }
                    break;
                case 2:
                    switch (itemType)
                    {
                        case 0://往来单位
                            // The left join keeps an item that has no t_supplier row, with null
                            // detail columns. Ordering by fnumber lists parents before their
                            // children.
                            strsql = "select a.fnumber as 财务编码,a.fname as 单位名称,b.faddress as 地址,b.fbank as 银行账号,b.ftaxnum as 税号,b.fphone as 电话号码 from  t_item a left join t_supplier b on a.fitemid=b.fitemid where a.fitemclassid=8 order by a.fnumber";
                            break;
                        case 1://业务部门
                            // The same shape as type 0, joined to t_Organization for item class 1.
                            strsql = "select a.fnumber as 财务编码,a.fname as 单位名称,b.faddress as 地址,b.fbank as 银行账号,b.ftaxnum as 税号,b.fphone as 电话号码 from  t_item a left join t_Organization b on a.fitemid=b.fitemid where a.fitemclassid=1 order by a.fnumber";
                            break;
                        case 2://部门
                            strsql = "select a.fnumber as 财务编码,a.fname as 部门名称 from t_item a left join t_Department b on a.fitemid=b.fitemid where a.fitemclassid=2 order by a.fnumber";
                            break;
                        case 3://职员
                            strsql = "select a.fnumber as 财务编码,a.fname as 职员名称 from t_item a left join t_Emp b on a.fitemid=b.fitemid where a.fitemclassid=3 order by a.fnumber";
                            break;
                        case 4://物料
                            // The constant empty 助记码 column only fills a slot in the displayed
                            // table. The export code reads the name from this query only through
                            // the 品名 alias.
                            strsql = "select a.fnumber as 财务编码,a.fname as 品名, '' as 助记码,b.fmodel as 规格 from  t_item a left join t_ICitem b on a.fitemid=b.fitemid where a.fitemclassid=4 order by a.fnumber";
                            break;
                    }
                    break;
                case 5://领先
                    switch (itemType)
                    {
                        // Only types 0 and 1 have a query here, both against Customer. Types 2 to
                        // 4 leave strsql empty.
                        case 0://往来单位
                        case 1:
                            strsql = "select strCustomerCode as 财务编码,strCustomerName as 单位名称,strTaxNO as 税号,strBillToAddress as 地址 from Customer order by strCustomerCode";
                            break;
                    }
                    break;
            }
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = this.connStr;
            ht["QueryInfo"] = strsql;
            // This entry is added only for finance type 5, matching the export branch that uses
            // the same setting.
            if (financeType == 5)
            {
                ht["DataBaseType"] = "ORACLE";
            }
            // The `as` cast yields null for a reply that is not a table. The export handlers check
            // for that null.
            dtCW = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On error the grids keep their earlier bindings. dtCW keeps whatever this call
            // assigned.
            if (na.HasError)
            {
                ShowMessage(na.Error.Message);
                return;
            }

            // Columns are cleared before each bind, so a reload after an export starts from the
            // current table's columns.
            browGrid1.advGridView.Columns.Clear();
            browGrid1.BoundToDataTable(this.dtYW);
            browGrid1.advGridView.BestFitColumns();

            // The right grid shows dtCW, including rows inserted by the previous export once this
            // method reloads it.
            browGrid2.advGridView.Columns.Clear();
            browGrid2.BoundToDataTable(this.dtCW);
            browGrid2.advGridView.BestFitColumns();
        }

        /// <summary>
        /// Returns OK whether or not anything was exported. Setting DialogResult closes the form
        /// when it was opened with ShowDialog.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Exports every row of dtYW instead of the grid selection. In finance type 2 it renames
        /// existing codes only for ItemType 4. On a clean run it closes the form instead of
        /// reloading.
        /// </summary>
        private void btnFinance_Click(object sender, EventArgs e)
        {
            // Same guard as in the selection export: dtCW is null when InitData did not get a
            // table back.
            if (dtCW == null)
            {
                ShowMessage("没有取到财务软件的项目, 不能导出!");
                return;
            }
            if (ShowMessage("确实要将数据导入至财务软件吗?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.Cancel) return;

            string strMsg = "";
            string strsql = "";
            NetAccesser na = new NetAccesser(this.facadeURL, this.linkType);
            Hashtable ht = new Hashtable();
            object objReturn = 0;


            // The branch structure matches btnSelectTo_Click, with dtYW.Rows[i] in place of
            // GetCellText on selected rows.
            switch (financeType)
            {
                case 9://神州
                    ArrayList list = new ArrayList();
                    ArrayList factresult = new ArrayList();

                    // Walks every business row in dtYW order. Duplicate codes are caught by
                    // factresult before a second insert is queued.
                    for (int i = 0; i < dtYW.Rows.Count; i++)
                    {//往来单位
                        dtCW.DefaultView.RowFilter = "财务编码='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                        if ((dtCW.DefaultView.Count == 0) && dtYW.Rows[i]["财务编码"].ToString().Trim().Length > 0)
                        {
                            if (factresult.Contains(dtYW.Rows[i]["财务编码"].ToString()))
                                continue;
                            try
                            {
                                switch (itemType)
                                {
                                    // The GLOBJ class numbering is the same as in the selection
                                    // export: types 0 and 1 share class 1, and types 2, 3 and 4
                                    // use classes 2, 3 and 4.
                                    case 0://往来单位
                                    case 1://业务部门
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                        dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',1,'*',1,1,'" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        break;
                                    case 2://部门
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                        dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',2,'*',1,1,'" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        break;
                                    case 3://职员
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                        dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',3,'*',1,1,'" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        break;
                                    case 4://物料
                                        strsql = "insert into GLOBJ (fobjid,fobjname,fclsid,FParentID,FLevel,FDetail,FFullPath)  values ('" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                        dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',4,'*',1,1,'" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                        list.Add(strsql);
                                        factresult.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                strMsg = strMsg + "\r\n" + ex.Message;
                            }
                        }
                        else
                        {
                        }
                    }
                    // A single post carries every queued GLOBJ insert. Any error text that comes
                    // back is added to strMsg.
                    ht["ConnStr"] = this.connStr;
                    ht["QueryInfo"] = list;
                    string ssReturn = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                    if (ssReturn.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn;
                    }
                    break;
                case 2://用友通
                    // Each new code gets its own Max(fitemid) query and its own post, in dtYW row
                    // order.
                    for (int i = 0; i < dtYW.Rows.Count; i++)
                    {//往来单位
                        dtCW.DefaultView.RowFilter = "财务编码='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                        if ((dtCW.DefaultView.Count == 0) && dtYW.Rows[i]["财务编码"].ToString().Trim().Length > 0)
                        {
                            try
                            {
                                strsql = "Select Max(fitemid) as maxid from t_item";
                                ht["ConnStr"] = this.connStr;
                                ht["QueryInfo"] = strsql;
                                // The id read here, plus one, becomes the fitemid of every
                                // statement queued for this row.
                                objReturn = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWValueInfo", ht);
                                if (na.HasError)
                                {
                                    strMsg = strMsg + "\r\n" + na.Error.Message;
                                    continue;
                                }
                                if (objReturn != null && objReturn != DBNull.Value)
                                {
                                    int currentlevel = 0;
                                    string fullnumber = "";
                                    string shortnumber = "";

                                    // The level, parent code and short number come from the
                                    // dot-separated code, as in the selection export.
                                    currentlevel = GetStringCount(dtYW.Rows[i]["财务编码"].ToString(), ".");
                                    fullnumber = GetParentCode(dtYW.Rows[i]["财务编码"].ToString());
                                    shortnumber = GetLastCode(dtYW.Rows[i]["财务编码"].ToString());

                                    ArrayList list1 = new ArrayList();
                                    switch (itemType)
                                    {
                                        case 0://往来单位
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=8 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fparentid = 0;
                                            string fparentfullname = "";
                                            DataTable dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt.Rows.Count > 0)
                                            {
                                                fparentid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                                                fparentfullname = dt.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }

                                            // For a nested code, flevel is the dot count plus one,
                                            // and ffullname is the parent's full name joined to
                                            // the name with "_".
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",8,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                fparentfullname + "_" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",8,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "',0,1,1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            strsql = "insert into t_supplier (fitemid,faddress,fbank,ftaxnum,fphone,ftypeid,FName,FNumber,FParentID,FShortNumber) values (" + (Convert.ToInt32(objReturn) + 1).ToString()
                                                + ",'','','','',1,'" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid.ToString() + ",'" + shortnumber + "')";
                                            list1.Add(strsql);
                                            break;
                                        case 1://业务部门
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=1 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fparentid1 = 0;
                                            string fparentfullname1 = "";
                                            DataTable dt1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt1.Rows.Count > 0)
                                            {
                                                fparentid1 = Convert.ToInt32(dt1.Rows[0]["fitemid"]);
                                                fparentfullname1 = dt1.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",1,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid1.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                fparentfullname1 + "_" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",1,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "',0,1,1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            strsql = "insert into t_Organization (fitemid,faddress,fbank,ftaxnum,fphone,FName,FNumber,FParentID,FShortNumber)  values (" + (Convert.ToInt32(objReturn) + 1).ToString()
                                                + ",'','','','','" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid1.ToString() + ",'" + shortnumber + "')";
                                            list1.Add(strsql);
                                            break;
                                        case 2://部门
                                            // The name is passed with quotes already doubled,
                                            // because AddK3Item puts it into its SQL as given.
                                            AddK3Item(na, list1, Convert.ToInt32(objReturn) + 1, 2, "t_Department", dtYW.Rows[i]["财务编码"].ToString(), dtYW.Rows[i]["名称"].ToString().Replace("'", "''"));
                                            break;
                                        case 3://职员
                                            AddK3Item(na, list1, Convert.ToInt32(objReturn) + 1, 3, "t_Emp", dtYW.Rows[i]["财务编码"].ToString(), dtYW.Rows[i]["名称"].ToString().Replace("'", "''"));
                                            break;
                                        case 4://物料
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + fullnumber + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fparentid2 = 0;
                                            string fparentfullname2 = "";
                                            DataTable dt2 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt2.Rows.Count > 0)
                                            {
                                                fparentid2 = Convert.ToInt32(dt2.Rows[0]["fitemid"]);
                                                fparentfullname2 = dt2.Rows[0]["ffullname"].ToString().Replace("'", "''");
                                            }
                                            if (currentlevel > 0)
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",4,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid2.ToString() + "," + (currentlevel + 1).ToString() + ",1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                fparentfullname2 + "_" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            else
                                                strsql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",4,-1,'" +
                                                dtYW.Rows[i]["财务编码"].ToString() + "',0,1,1,'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "','" + shortnumber + "','" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "')";
                                            list1.Add(strsql);
                                            // fmodel comes from dtYW's 规格 column, which must exist
                                            // for this item type.
                                            strsql = "insert into t_ICitem (fitemid,fname,fmodel,FNumber,FParentID,FShortNumber)  values (" + (Convert.ToInt32(objReturn) + 1).ToString() + ",'" +
                                                dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["规格"].ToString().Replace("'", "''") + "','" + dtYW.Rows[i]["财务编码"].ToString() + "'," + fparentid2.ToString() + ",'"
                                                + shortnumber.ToString() + "')";
                                            list1.Add(strsql);
                                            break;
                                    }
                                    // Posting here, before the next row is examined, lets the next
                                    // Max(fitemid) query see the id just used.
                                    ht["ConnStr"] = this.connStr;
                                    ht["QueryInfo"] = list1;
                                    string ssReturn1 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                                    if (ssReturn1.Length > 0)
                                    {
                                        strMsg = strMsg + "\r\n" + ssReturn1;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                strMsg = strMsg + "\r\n" + ex1.Message;
                            }
                        }
                        else
                        {
                            // In this handler the existing-code branch acts only for ItemType 4.
                            // The other types fall through with an empty list1 and send nothing.
                            try
                            {
                                ArrayList list1 = new ArrayList();

                                switch (itemType)
                                {
                                    case 4://物料
                                        // A missing match on code plus 品名 means the finance name
                                        // differs from the business name.
                                        dtCW.DefaultView.RowFilter = "财务编码='" + dtYW.Rows[i]["财务编码"].ToString() + "' And 品名='" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "'";

                                        if (dtCW.DefaultView.Count == 0)
                                        {
                                            strsql = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                                            ht["ConnStr"] = this.connStr;
                                            ht["QueryInfo"] = strsql;
                                            int fitemid4 = -100;
                                            DataTable dt2 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                            if (dt2.Rows.Count > 0)
                                            {
                                                fitemid4 = Convert.ToInt32(dt2.Rows[0]["fitemid"]);
                                            }
                                            // Both t_item and t_ICitem are renamed, matched by the
                                            // same fitemid. ffullname is left unchanged.
                                            if (fitemid4 != -100)
                                            {
                                                strsql = "update t_item set fname='" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "' where fitemid=" + fitemid4.ToString();
                                                list1.Add(strsql);
                                                strsql = "update t_ICitem set fname='" + dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "' where fitemid=" + fitemid4.ToString();
                                                list1.Add(strsql);
                                            }
                                        }
                                        break;
                                }
                                if (list1.Count > 0)
                                {
                                    ht["ConnStr"] = this.connStr;
                                    ht["QueryInfo"] = list1;
                                    string ssReturn1 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                                    if (ssReturn1.Length > 0)
                                    {
                                        strMsg = strMsg + "\r\n" + ssReturn1;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                strMsg = strMsg + "\r\n" + ex1.Message;
                            }
                        }
                    }
                    break;
                case 5:
                    ArrayList list2 = new ArrayList();
                    ArrayList list3 = new ArrayList();
                    ArrayList factresult1 = new ArrayList();
                    for (int i = 0; i < dtYW.Rows.Count; i++)
                    {//往来单位
                        // Unlike the selection export, null, DBNull and blank codes are skipped
                        // before any filter is applied.
                        if ((dtYW.Rows[i]["财务编码"] == null || dtYW.Rows[i]["财务编码"] == DBNull.Value) || (dtYW.Rows[i]["财务编码"].ToString().Trim().Length == 0))
                            continue;
                        dtCW.DefaultView.RowFilter = "财务编码='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                        if ((dtCW.DefaultView.Count == 0) && dtYW.Rows[i]["财务编码"].ToString().Trim().Length > 0)
                        {
                            if (factresult1.Contains(dtYW.Rows[i]["财务编码"].ToString()))
                                continue;
                            try
                            {
                                switch (itemType)
                                {
                                    case 0://往来单位
                                        ht["ConnStr"] = this.connStr;
                                        ht["QueryInfo"] = "Select lngCustomerTypeID From CustomerType Order By lngCustomerTypeID";
                                        ht["DataBaseType"] = "ORACLE";
                                        // The customer type list is read again for each new code.
                                        // Its first row supplies lngCustomerTypeID.
                                        DataTable tb = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                        // Any failure here returns from the whole handler.
                                        // Statements queued in list2 and list3 are then never
                                        // posted, and the form stays open.
                                        if (na.HasError)
                                        {
                                            ShowMessage(na.Error.Message);
                                            return;
                                        }


                                        if (tb.Rows.Count == 0)
                                        {
                                            ShowMessage("请先增加一个往来单位类别再导入!");
                                            return;
                                        }

                                        int lngCustomerTypeId = Convert.ToInt32(tb.Rows[0]["lngCustomerTypeID"]);

                                        // The new customer gets an id from Customer_seq.nextval
                                        // and today's date as "yyyy-MM-dd" text. strCategory is 1,
                                        // and the tax number and address are single spaces.
                                        strsql = "Insert Into Customer(lngCustomerID,lngCustomerTypeID,strCustomerCode,strCustomerName,strCategory,strTaxNO,strBillToAddress,strstartdate)  values (Customer_seq.nextval," +
                                            lngCustomerTypeId.ToString() + ",'" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                            dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',1,' ',' ',to_char(sysdate,'yyyy-MM-dd'))";
                                        list2.Add(strsql);
                                        factresult1.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        //销售系统
                                        strsql = "UPDATE GL_SUPER SET KM2='" + dtYW.Rows[i]["财务编码"].ToString() + "' WHERE DWID='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                                        list3.Add(strsql);
                                        break;
                                    case 1://业务部门
                                        ht["ConnStr"] = this.connStr;
                                        ht["QueryInfo"] = "Select lngCustomerTypeID From CustomerType Order By lngCustomerTypeID";
                                        ht["DataBaseType"] = "ORACLE";
                                        DataTable tb1 = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                                        if (na.HasError)
                                        {
                                            ShowMessage(na.Error.Message);
                                            return;
                                        }


                                        if (tb1.Rows.Count == 0)
                                        {
                                            ShowMessage("请先增加一个往来单位类别再导入!");
                                            return;
                                        }

                                        int lngCustomerTypeId1 = Convert.ToInt32(tb1.Rows[0]["lngCustomerTypeID"]);

                                        strsql = "Insert Into Customer(lngCustomerID,lngCustomerTypeID,strCustomerCode,strCustomerName,strCategory,strTaxNO,strBillToAddress,strstartdate)  values (Customer_seq.nextval," +
                                            lngCustomerTypeId1.ToString() + ",'" + dtYW.Rows[i]["财务编码"].ToString() + "','" +
                                            dtYW.Rows[i]["名称"].ToString().Replace("'", "''") + "',1,' ',' ',to_char(sysdate,'yyyy-MM-dd'))";
                                        list2.Add(strsql);
                                        factresult1.Add(dtYW.Rows[i]["财务编码"].ToString());
                                        //销售系统
                                        strsql = "UPDATE GL_CUSTOM SET KM2='" + dtYW.Rows[i]["财务编码"].ToString() + "' WHERE DWID='" + dtYW.Rows[i]["财务编码"].ToString() + "'";
                                        list3.Add(strsql);

                                        break;
                                    // ItemType 2 queues nothing, and types 3 and 4 have no case in
                                    // this handler, so their codes produce no SQL.
                                    case 2://部门

                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                strMsg = strMsg + "\r\n" + ex.Message;
                            }
                        }
                        else
                        {
                        }
                    }
                    // The finance-side batch is sent even when it is empty, with the "ORACLE"
                    // setting.
                    ht["ConnStr"] = this.connStr;
                    ht["QueryInfo"] = list2;
                    ht["DataBaseType"] = "ORACLE";
                    string ssReturn2 = na.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht).ToString();

                    if (ssReturn2.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn2;
                    }

                    // The business-side updates go through the "RCP" ExecSQLList call as a bare
                    // list.
                    string ssReturn11 = na.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", list3).ToString();

                    if (ssReturn11.Length > 0)
                    {
                        strMsg = strMsg + "\r\n" + ssReturn11;
                    }

                    break;
            }

            // With errors the form stays open so the list can be read. A clean run shows the
            // completion message and closes the form.
            if (strMsg.Trim().Length > 0)
                ShowMessage(strMsg);
            else
            {
                ShowMessage("导出完毕!");
                Close();
            }
            // Runs after Close as well, clearing the filter the last loop pass left on
            // dtCW.DefaultView.
            dtCW.DefaultView.RowFilter = "";
        }

        /// <summary>
        /// K3 部门(2)、职员(3): t_item 及其明细表(t_Department / t_Emp)的插入语句; 上级按编码的上级段找
        /// </summary>
        private void AddK3Item(NetAccesser na, ArrayList list1, int fitemid, int fitemclassid, string detailTable, string code, string name)
        {
            // A fresh Hashtable keeps this lookup from changing the caller's request table.
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = this.connStr;
            // The parent is found by the code minus its last segment, within the same item class.
            // For "01.02" the lookup uses fnumber '01'.
            ht["QueryInfo"] = "Select fitemid,ffullname from t_item where fitemclassid=" + fitemclassid.ToString() + " and fnumber='" + GetParentCode(code) + "'";
            int fparentid = 0;
            // Without a parent row, ffullname is the bare name and fparentid stays 0.
            string ffullname = name;
            DataTable dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (dt.Rows.Count > 0)
            {
                fparentid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                // The parent's full name is escaped here. name arrives already escaped from the
                // callers, so the result can be spliced into SQL directly.
                ffullname = dt.Rows[0]["ffullname"].ToString().Replace("'", "''") + "_" + name;
            }
            // flevel is the dot count plus one. For example, "01.02.03" gives 3 and short number
            // "03", and "05" gives 1. fitemid is the caller's Max(fitemid) + 1, so this row and
            // the detail row share one id.
            list1.Add("insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values (" + fitemid.ToString() + "," + fitemclassid.ToString() + ",-1,'" +
                code + "'," + fparentid.ToString() + "," + (GetStringCount(code, ".") + 1).ToString() + ",1,'" + name + "','" + code + "','" + GetLastCode(code) + "','" + ffullname + "')");
            // The detail table is t_Department or t_Emp, as passed by the caller. FHELPCODE is
            // always written as an empty string.
            list1.Add("insert into " + detailTable + " (fitemid,FNUMBER,FNAME,FHELPCODE) values (" + fitemid.ToString() + ",'" + code + "','" + name + "','')");
        }

        /// <summary>
        /// Counts separators: each match moves the search to just after that position. For
        /// "01.02.03" the matches are at 2 and then at 2 of "02.03", and "03" ends the loop, giving
        /// 2.
        /// </summary>
        private int GetStringCount(string strField, string strFind)
        {
            int i = 0;
            int LeaveCount = 0;
            string strLeave = "";
            strLeave = strField;
            // The loop needs a match after position 0, so a code starting with the separator
            // yields 0. The Substring(i + 1) step skips exactly one character, so strFind is
            // treated as a single-character separator; every call here passes ".".
            while ((i = strLeave.IndexOf(strFind)) > 0)
            {
                LeaveCount++;
                strLeave = strLeave.Substring(i + 1);
            }

            return LeaveCount;
        }

        /// <summary>
        /// Drops the last dot-separated segment and rejoins the rest with dots. "01.02.03" gives
        /// "01.02", and "01" gives "", the value the parent lookups then search for.
        /// </summary>
        private string GetParentCode(string strCode)
        {
            string strreturn = "";
            string[] arrayStr = strCode.Split('.');
            if (arrayStr.Length == 0) return "";
            // The loop stops one short of the last element, which is the segment this method
            // removes.
            for (int i = 0; i < arrayStr.Length - 1; i++)
            {
                if (strreturn.Length == 0)
                    strreturn = arrayStr[i];
                else
                    strreturn = strreturn + "." + arrayStr[i];
            }

            return strreturn;
        }

        /// <summary>
        /// Returns the text after the last dot. "01.02.03" gives "03", and a code without a dot is
        /// returned whole.
        /// </summary>
        private string GetLastCode(string strCode)
        {
            string strreturn = "";
            string[] arrayStr = strCode.Split('.');
            if (arrayStr.Length == 0) return strCode;

            return arrayStr[arrayStr.Length - 1];
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {

        }
    }
}
