/*
 * Maintains templates in a three-level tree and edits their entry rows in a grid. Roots are types
 * from GetDsVchType, level 1 nodes are loaded on first selection of a root through
 * GetDsVchTypeByType, and level 2 nodes are templates from GetDsVchTemplate. Every server call
 * goes through the one NetAccesser that Init creates. Selecting a node runs AddVchTemplate,
 * ShowTemplateInfo and SetToolButtonStatus in that order, and ShowTemplateInfo rebinds
 * dsVchTemplate to dgvMain. For a level 2 node the grid ends with a blank row that stands for a
 * new entry, and the double-click, RowEnter, Up, Down, SaveSort and GetVchTemplateTranInfo code
 * all treat the last grid index as that row.
 */
using System;
namespace ERP.Win.VchTemplate
{
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Romens.Common;
    using Romens.Common.Win;
    using Romens.RCP.NET;

    /// <summary>
    /// Window for browsing and editing templates. Its state lives in the tree selection, two
    /// DataSets and one NetAccesser, and every toolbar action except exit is checked against a
    /// permission name before it runs.
    /// </summary>
    public class frmMain : Romens.Common.Win.FormBase
    {
        private ToolStrip toolStrip1;
        private ToolStripButton toolRefresh;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolNew;
        private ToolStripButton toolModify;
        private ToolStripButton toolDel;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolDefault;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolExit;
        private ImageList imageList1;
        private StatusStrip statusStrip1;
        private SplitContainer splitContainer1;
        private Panel pnlLeftTop;
        private Panel pnlRightTop;
        private Label label1;
        private Panel pnlLeftBottom;
        /// <summary>
        /// Tree whose node Level decides behaviour: 0 for types, 1 for the groups under a type, and
        /// 2 for templates. Tag holds the key that is sent to the server for that node.
        /// </summary>
        private TreeView tvVchType;
        /// <summary>
        /// Its items are added in the same order as the rows of dsVoucherType, so a row index in
        /// that table can be used directly as SelectedIndex.
        /// </summary>
        private ComboBox cboVchKey;
        private Label label2;
        private Panel pnlRightBottom;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Label lblDefaultTemplate;
        private Panel panel2;
        /// <summary>
        /// Bound to dsVchTemplate.Tables[0]. Sorting is turned off, so a grid row index is also the
        /// DataTable row index.
        /// </summary>
        private DataGridView dgvMain;
        /// <summary>
        /// Holds the up, down and save-order buttons. It is shown only while a level 2 template
        /// node is selected.
        /// </summary>
        private Panel pnlSortSet;
        private Button btnDown;
        private Button btnUp;
        private Button btnSave;
        private ToolStripButton tsbtnImport;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolImportExcel;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// 通讯类
        /// </summary>
        private NetAccesser vchTemplateBll = null;
        /// <summary>
        /// Filled by AddVoucherType with rows that have Name, IsDefault and Guid. The selection
        /// handlers read it again to map a default flag or a Guid to a combo index.
        /// </summary>
        private DataSet dsVoucherType = new DataSet();
        /// <summary>
        /// Replaced on every BoundDataSetToGrid call. For level 2 it ends with one blank row. Up
        /// and Down change its rows in place, and SaveSort reads their positions back.
        /// </summary>
        private DataSet dsVchTemplate = new DataSet();
        private IContainer components = null;

        /// <summary>
        /// Handlers are wired after InitializeComponent because the controls only exist once it has
        /// run. label2.Click is the one handler wired inside the designer code.
        /// </summary>
        public frmMain()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(this.frmMain_Load);
            this.toolNew.Click += new EventHandler(this.toolNew_Click);
            this.toolModify.Click += new EventHandler(this.toolModify_Click);
            this.toolDel.Click += new EventHandler(this.toolDel_Click);
            this.toolDefault.Click += new EventHandler(this.toolDefault_Click);
            this.toolRefresh.Click += new EventHandler(this.toolRefresh_Click);
            this.toolExit.Click += new EventHandler(this.toolExit_Click);
            this.tsbtnImport.Click += new EventHandler(tsbtnImport_Click);
            this.tvVchType.AfterSelect += new TreeViewEventHandler(this.tvVchType_AfterSelect);
            this.tvVchType.AfterExpand += new TreeViewEventHandler(this.tvVchType_AfterExpand);
            this.tvVchType.AfterCollapse += new TreeViewEventHandler(this.tvVchType_AfterCollapse);
            this.dgvMain.DoubleClick += new EventHandler(this.dgvMain_DoubleClick);
            this.dgvMain.RowEnter += new DataGridViewCellEventHandler(this.dgvMain_RowEnter);
            this.tvVchType.Enter += new EventHandler(this.tvVchType_Enter);
            this.KeyDown += new KeyEventHandler(this.frmMain_KeyDown);
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.toolImportExcel.Click += new EventHandler(btnImportExcel_Click);
        }

        /// <summary>
        /// Opens the import dialog for the selected template and reloads the grid when the dialog
        /// returns OK.
        /// </summary>
        private void tsbtnImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Import only applies to a template node. With no node selected this line throws,
                // and the catch below shows the message.
                if (tvVchType.SelectedNode.Level != 2)
                {
                    return;
                }

                // The template's Tag is passed as VoucherModelCode, so the dialog works on that
                // one template.
                frmImport frm = new frmImport();
                frm.FacadeURL = this.facadeURL;
                frm.LinkType = this.linkType;
                frm.VoucherModelCode = tvVchType.SelectedNode.Tag.ToString();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.BoundDataSetToGrid();
                }

                // Dispose runs only when no exception happened above.
                frm.Dispose();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(ex.Message);
            }
        }
        #region 窗口事件

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // The first server calls happen here, not in the constructor, so facadeURL and
            // linkType must be set before the form is shown.
            this.Init();
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolNew_Click(object sender, System.EventArgs e)
        {
            // RightCheck looks up the named permission. The action runs only when that permission
            // is granted, and a denied check does nothing.
            if (this.RightCheck("新增"))
            {
                this.New();
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolModify_Click(object sender, System.EventArgs e)
        {
            if (this.RightCheck("修改"))
            {
                this.Modify();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolDel_Click(object sender, System.EventArgs e)
        {
            if (this.RightCheck("删除"))
            {
                this.Del();
            }
        }

        /// <summary>
        /// 设为默认模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolDefault_Click(object sender, System.EventArgs e)
        {
            // Uses its own permission name, so setting the default can be granted apart from
            // modifying.
            if (this.RightCheck("默认"))
            {
                this.SetDefault();
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolRefresh_Click(object sender, System.EventArgs e)
        {
            // RefreshVch rebuilds the whole tree, so the current selection is lost and the first
            // root is selected.
            if (this.RightCheck("刷新"))
            {
                this.RefreshVch();
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolExit_Click(object sender, System.EventArgs e)
        {
            // Exit is the only toolbar action with no permission check.
            this.Exit();
        }

        /// <summary>
        /// 树控件节点点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvVchType_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // When a level 1 node is selected, the combo is reset to the first voucher-word row
            // whose IsDefault is "1" or "true". If no row matches, it stays at index 0.
            // AddVoucherType keeps the last match instead, so with IsDefault 0,1,1 this picks 1
            // and AddVoucherType picks 2.
            if ((this.tvVchType.SelectedNode != null) && (this.tvVchType.SelectedNode.Level == 1))
            {
                int i = 0;
                // This checks that dsVoucherType is not null, because the cast in AddVoucherType
                // yields null when the server returns something other than a DataSet.
                if ((this.dsVoucherType != null) && (this.dsVoucherType.Tables[0].Rows.Count > 0))
                {
                    for (int j = 0; j < this.dsVoucherType.Tables[0].Rows.Count; j++)
                    {
                        if ((this.dsVoucherType.Tables[0].Rows[j]["IsDefault"].ToString() == "1") || (this.dsVoucherType.Tables[0].Rows[j]["IsDefault"].ToString().ToUpper() == "TRUE"))
                        {
                            i = j;
                            break;
                        }
                    }

                    // The row index i can be used directly because the combo items were added row
                    // by row from the same table.
                    if (this.cboVchKey.Items.Count > 0)
                    {
                        this.cboVchKey.SelectedIndex = i;
                    }
                }
            }

            // Children are loaded first. ShowTemplateInfo then rebinds the grid, and the
            // level-based button states are set last, after the grid binding has run.
            this.AddVchTemplate(e);

            this.ShowTemplateInfo(e);

            this.SetToolButtonStatus(e);
        }

        private void tvVchType_AfterExpand(object sender,TreeViewEventArgs e)
        {
            // Index 1 is the open-folder image and index 0 the closed one in imageList1. Expand
            // and collapse switch between them.
            e.Node.SelectedImageIndex = 1;
            e.Node.ImageIndex = 1;
        }

        private void tvVchType_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
        }

        /// <summary>
        /// GridView双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvMain_DoubleClick(object sender, System.EventArgs e)
        {
            // The last row needs the add permission and any other row needs the modify permission.
            // ShowVchTemplateEntry uses the same last-row test to choose between New and View
            // mode.
            if (this.dgvMain.CurrentRow != null)
            {
                if (this.dgvMain.CurrentRow.Index == (this.dgvMain.RowCount - 1))
                {
                    if (this.RightCheck("新增"))
                    {
                        this.ShowVchTemplateEntry();
                    }
                }
                else
                {
                    if (this.RightCheck("修改"))
                    {
                        this.ShowVchTemplateEntry();
                    }
                }
            }
        }

        /// <summary>
        /// DataGridView选中行变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvMain_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The last row is the blank placeholder on a template grid, so delete and modify are
            // disabled while it is current.
            if (e.RowIndex == (this.dgvMain.RowCount - 1))
            {
                this.toolDel.Enabled = false;
                this.toolModify.Enabled = false;
            }
            else
            {
                this.toolDel.Enabled = true;
                this.toolModify.Enabled = true;
            }
        }

        /// <summary>
        /// 树控件获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvVchType_Enter(object sender, System.EventArgs e)
        {
            // Turns delete and modify back on when focus returns to a template node, since
            // RowEnter may have turned them off while the grid had focus.
            if ((this.tvVchType.SelectedNode != null) && (this.tvVchType.SelectedNode.Level == 2))
            {
                this.toolDel.Enabled = true;
                this.toolModify.Enabled = true;
            }
        }

        /// <summary>
        /// 快捷调出凭证模板常规定义窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+F12 opens the settings dialog. The tree is then rebuilt whatever the dialog
            // returned.
            if (e.Control & (e.KeyCode == System.Windows.Forms.Keys.F12))
            {
                if (this.RightCheck("凭证模板定义"))
                {
                    this.ShowFrmVchSetting();
                    this.RefreshVch();
                }
            }
        }

        /// <summary>
        /// 上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            this.Up();
        }

        /// <summary>
        /// 下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            this.Down();
        }

        /// <summary>
        /// 保存排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            this.SaveSort();
        }
        #endregion

        #region 事件处理相关业务

        /// <summary>
        /// 窗口初始化
        /// </summary>
        private void Init()
        {
            // The sort panel stays hidden until a template node is selected.
            this.pnlSortSet.Visible = false;
            // Init also runs on every refresh, so each refresh creates a new NetAccesser from
            // facadeURL and linkType.
            this.vchTemplateBll = new NetAccesser(this.facadeURL, this.linkType);
            DataSet ds = this.vchTemplateBll.DoPostBack(
                "Voucher",
                 PublicString.UserGuid,
                 "GetDsVchType",
                 "") as System.Data.DataSet;
            // Each row becomes a root node with FTypeName as its text and FType as its Tag. The
            // roots are appended, which is why RefreshVch clears the tree first.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = ds.Tables[0].Rows[i]["FTypeName"].ToString();
                    tn.Tag = ds.Tables[0].Rows[i]["FType"].ToString();
                    this.tvVchType.Nodes.Add(tn);
                }
            }
            else
            {
                // With no types at all, the editing buttons are turned off. Exit and both import
                // buttons stay as they are.
                this.toolNew.Enabled = false;
                this.toolModify.Enabled = false;
                this.toolDefault.Enabled = false;
                this.toolDel.Enabled = false;
                this.toolRefresh.Enabled = false;
            }

            // Clears the designer's placeholder text, so the label only shows the default marker
            // after ShowTemplateInfo finds the FDefault flag set.
            lblDefaultTemplate.Text = "";

            this.AddVoucherType();

            // On the first load nothing is selected, so this binds nothing. RefreshVch then
            // selects the first root.
            this.BoundDataSetToGrid();
        }

        /// <summary>
        /// 加载数据至GridView
        /// </summary> 
        private void BoundDataSetToGrid()
        {
            // Asks GetDsVchTemplateEntry for rows keyed by the node's Tag and Level, so the same
            // grid can show rows for a type, a group or a template.
            if (this.tvVchType.SelectedNode != null)
            {
                Hashtable ht = new Hashtable();
                ht.Add("fid",this.tvVchType.SelectedNode.Tag.ToString());
                ht.Add("type", this.tvVchType.SelectedNode.Level);
                dsVchTemplate = this.vchTemplateBll.DoPostBack(
                 "Voucher",
                  PublicString.UserGuid,
                  "GetDsVchTemplateEntry",
                  ht)as DataSet;

                // Only a template grid gets the trailing blank row. With three entries the grid
                // has four rows, and index 3 means a new entry everywhere else in this form.
                if (this.tvVchType.SelectedNode.Level == 2)
                {
                    DataRow dr = this.dsVchTemplate.Tables[0].NewRow();
                    dsVchTemplate.Tables[0].Rows.Add(dr);
                }

                this.dgvMain.DataSource = dsVchTemplate.Tables[0];
                // Column j of the DataTable is used as column j of the grid, which relies on the
                // grid's columns being generated in table order. A column is hidden when its
                // ExtendedProperties["Hidden"] is "1".
                for (int j = 0; j < dsVchTemplate.Tables[0].Columns.Count; j++)
                {
                    if (dsVchTemplate.Tables[0].Columns[j].ExtendedProperties["Hidden"] != null &&
                        dsVchTemplate.Tables[0].Columns[j].ExtendedProperties["Hidden"].ToString() == "1")
                    {
                        dgvMain.Columns[j].Visible = false;
                    }

                    if (dsVchTemplate.Tables[0].Columns[j].ColumnName == "方向")
                    {
                        dgvMain.Columns[j].Width = 60;
                    }

                    if (dsVchTemplate.Tables[0].Columns[j].ColumnName == "科目")
                    {
                        dgvMain.Columns[j].Width = 300;
                    }
                    if (dsVchTemplate.Tables[0].Columns[j].ColumnName == "取单据公式")
                    {
                        dgvMain.Columns[j].Width = 150;
                    }
                    if (dsVchTemplate.Tables[0].Columns[j].ColumnName == "原币取单据公式")
                    {
                        dgvMain.Columns[j].Width = 150;
                    }

                    // Sorting is turned off so that grid order stays equal to DataTable order.
                    // GetVchTemplateTranInfo, Up, Down and SaveSort all index the table by the
                    // grid row.
                    dgvMain.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                // Every row gets height 40, the placeholder row included.
                for (int k = 0; k < dsVchTemplate.Tables[0].Rows.Count; k++)
                {
                    dgvMain.Rows[k].Height = 40;
                }
            }
        }

        /// <summary>
        /// addVoucherType
        /// </summary>
        private void AddVoucherType()
        {
            // Items are cleared first because this also runs on every refresh through Init.
            cboVchKey.Items.Clear();
            int defaultIndex = 0;
            dsVoucherType = this.vchTemplateBll.DoPostBack(
                    "Voucher",
                     PublicString.UserGuid,
                     "GetDsVoucherType",
                     "") as DataSet;

            if (dsVoucherType != null && dsVoucherType.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsVoucherType.Tables[0].Rows.Count; i++)
                {
                    this.cboVchKey.Items.Add(dsVoucherType.Tables[0].Rows[i]["Name"].ToString());
                    // Both "1" and "true" (any case) count as default, since the flag may arrive
                    // as a number or a boolean. A later match overwrites an earlier one, so with
                    // flags 0,1,1 the index is 2. With no match it stays 0.
                    if ((dsVoucherType.Tables[0].Rows[i]["IsDefault"].ToString() == "1"
                      || dsVoucherType.Tables[0].Rows[i]["IsDefault"].ToString().ToUpper() == "TRUE"))
                    {
                        defaultIndex = i;
                    }
                }

                if (this.cboVchKey.Items.Count > 0)
                {
                    this.cboVchKey.SelectedIndex = defaultIndex;
                }
            }
        }

        /// <summary>
        /// 新增
        /// </summary> 
        private void New()
        {
            // Only reachable when a level 1 node is selected, because SetToolButtonStatus enables
            // New only at that level. That node's Tag becomes vchTypeID.
            frmNewTemplate frm = new frmNewTemplate();
            frm.FacadeURL = this.facadeURL;
            frm.LinkType = this.linkType;
            frm.ButtonStatus = ButtonTypeEnum.New;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Hashtable ht = new Hashtable();
                ht.Add("vchTypeID", this.tvVchType.SelectedNode.Tag.ToString());
                ht.Add("fGroupID", frm.GroupGuid); //凭证字Guid
                ht.Add("vchTemplateName", frm.TemplateName);//凭证模板名称
                ht.Add("vchTemplateMany", frm.TemplateMany);//多张凭证关键字
                ht.Add("voucherSettingGuid", frm.VoucherSettingGuid);                   //凭证对应的类型
                // Boolean flags from the dialog are sent as "1"/"0" strings.
                ht.Add("IsVisible", frm.IsVisible ? "1" : "0");                   //是否隐藏
                ht.Add("IsOperationDate", frm.IsOperationDate ? "1" : "0");//是否经营日期
                this.vchTemplateBll.DoPostBack(
                   "Voucher",
                   PublicString.UserGuid,
                   "InsertVchTemplate",
                   ht);


                // After the insert, the node's children are reloaded from the server rather than
                // adding one node locally, so names and hidden flags match what was stored.
                DataSet ds = this.vchTemplateBll.DoPostBack(
                    "Voucher",
                     PublicString.UserGuid,
                     "GetDsVchTemplate",
                     this.tvVchType.SelectedNode.Tag.ToString()) as DataSet;

                this.tvVchType.SelectedNode.Nodes.Clear();
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = ds.Tables[0].Rows[j]["FName"].ToString();
                    // A row with isVisible "0" or "false" shows its name with the hidden suffix.
                    // Modify strips that suffix again before editing.
                    if (ds.Tables[0].Rows[j]["isVisible"].ToString() == "0" || ds.Tables[0].Rows[j]["isVisible"].ToString().ToLower() == "false")
                    {
                        tn.Text = ds.Tables[0].Rows[j]["FName"].ToString() + "(隐藏)";
                    }
                    tn.Tag = ds.Tables[0].Rows[j]["FID"];
                    this.tvVchType.SelectedNode.Nodes.Add(tn);
                    // The last returned row is selected. Assigning SelectedNode fires AfterSelect,
                    // which loads that template's grid and sets the buttons.
                    if (j == ds.Tables[0].Rows.Count - 1) this.tvVchType.SelectedNode = tn;
                }
            }

            frm.Dispose();
        }

        /// <summary>
        /// 修改
        /// </summary> 
        private void Modify()
        {
            try
            {
                // Focus decides the path. With the tree focused on a template node, the template
                // header is edited. Otherwise the current grid row is opened through
                // ShowVchTemplateEntry.
                if (this.tvVchType.Focused)
                {
                    if ((this.tvVchType.SelectedNode != null) && (this.tvVchType.SelectedNode.Level == 2))
                    {
                        frmNewTemplate frm = new frmNewTemplate();
                        frm.FacadeURL = this.facadeURL;
                        frm.LinkType = this.linkType;
                        // The hidden suffix is only display text and must not be sent back as part
                        // of the name.
                        if (this.tvVchType.SelectedNode.Text.Contains("(隐藏)"))
                        {
                            frm.TemplateName = this.tvVchType.SelectedNode.Text.Replace("(隐藏)", "");
                        }
                        else
                        {
                            frm.TemplateName = this.tvVchType.SelectedNode.Text;
                        }
                        frm.ButtonStatus = ButtonTypeEnum.Modify;


                        //重新赋值
                        string strSql = string.Empty;
                        // NVL or ISNULL is picked by database type, so nulls come back as '' or 0
                        // on either database. Single quotes in the Tag are doubled inside the
                        // literal.
                        if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                        {
                            strSql = "Select NVL(FGroupID,'') FGroupID,NVL(FVoucherSettingGuid,'') FVOUCHERSETTINGGUID,NVL(FBodyTable,'') FBodyTable,NVL(IsVisible,0)IsVisible,NVL(IsOperationDate,0)IsOperationDate From V_VchTemplate Where FID='" + this.tvVchType.SelectedNode.Tag.ToString().Replace("'", "''") + "'";

                        }
                        else
                        {
                            strSql = "Select ISNULL(FGroupID,'') FGroupID,ISNULL(FVoucherSettingGuid,'') FVOUCHERSETTINGGUID,ISNULL(FBodyTable,'') FBodyTable,ISNULL(IsVisible,0)IsVisible,ISNULL(IsOperationDate,0)IsOperationDate From V_VchTemplate Where FID='" + this.tvVchType.SelectedNode.Tag.ToString().Replace("'", "''") + "'";


                        }

                        // Goes through the "RCP" service's GetDataTable rather than the "Voucher"
                        // service. If no row is found, the dialog keeps its own defaults.
                        DataTable dtinfo = this.vchTemplateBll.DoPostBack(
                        "RCP",
                        PublicString.UserGuid,
                        "GetDataTable",
                        strSql) as DataTable;
                        if (dtinfo != null && dtinfo.Rows.Count > 0)
                        {
                            frm.TemplateMany = dtinfo.Rows[0]["FBodyTable"].ToString();
                            frm.VoucherSettingGuid = dtinfo.Rows[0]["FVOUCHERSETTINGGUID"].ToString();
                            frm.GroupGuid = dtinfo.Rows[0]["FGroupID"].ToString();
                            // Accepts "1" or "true" (any case), so both numeric and boolean
                            // columns map to the checkbox.
                            frm.IsVisible = (dtinfo.Rows[0]["IsVisible"].ToString() == "1" || dtinfo.Rows[0]["IsVisible"].ToString().ToLower() == "true");
                            frm.IsOperationDate = (dtinfo.Rows[0]["IsOperationDate"].ToString() == "1" || dtinfo.Rows[0]["IsOperationDate"].ToString().ToLower() == "true");
                        }
                        //旧的
                        frm.OldVoucherSettingGuid = frm.VoucherSettingGuid;
                        // Both Old values equal the loaded values when the dialog opens, so the
                        // dialog holds the before and after values side by side.
                        frm.OldGroupGuid = frm.GroupGuid;

                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            Hashtable ht = new Hashtable();
                            ht.Add("vchTemplateGuid", this.tvVchType.SelectedNode.Tag.ToString());
                            ht.Add("vchTemplateName", frm.TemplateName);
                            ht.Add("vchTemplateMany", frm.TemplateMany);
                            ht.Add("voucherSettingGuid", frm.VoucherSettingGuid);
                            ht.Add("IsVisible", frm.IsVisible ? "1" : "0");
                            ht.Add("IsOperationDate", frm.IsOperationDate ? "1" : "0");
                            ht.Add("voucherKey", frm.GroupGuid);

                            this.vchTemplateBll.DoPostBack(
                             "Voucher",
                              PublicString.UserGuid,
                             "UpdateVchTemplateName",
                              ht);
                            // The node text is updated locally, and the hidden suffix is added
                            // back when the template is now hidden, which keeps the tree in step
                            // without a reload.
                            this.tvVchType.SelectedNode.Text = frm.TemplateName;
                            if (!frm.IsVisible)
                            {
                                this.tvVchType.SelectedNode.Text = frm.TemplateName + "(隐藏)";
                            }
                        }

                        frm.Dispose();
                    }
                }
                else
                {
                    if (this.dgvMain.CurrentRow != null)
                    {
                        ShowVchTemplateEntry();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure in either path, server calls included, is shown with this prefix
                // instead of being thrown.
                this.ShowMessage("修改时发生异常！" + e.Message);
            }
        }

        /// <summary>
        /// 删除
        /// </summary> 
        private void Del()
        {
            // Both delete paths need a template node to be selected. The tree or grid focus then
            // picks between deleting the whole template and deleting one entry.
            if ((this.tvVchType.SelectedNode != null) && (this.tvVchType.SelectedNode.Level == 2))
            {
                if (this.tvVchType.Focused)
                {
                    if (this.ShowMessage("您确实要删除凭证模板'" + this.tvVchType.SelectedNode.Text + "'吗?", emMessageButton.YesNo, emMessageType.Information) == emMessageResult.Yes)
                    {
                        this.vchTemplateBll.DoPostBack(
                            "Voucher",
                             PublicString.UserGuid,
                            "DeleteVchTemplate",
                             this.tvVchType.SelectedNode.Tag.ToString()
                             );
                        // The tree is rebuilt after deleting a template, so the selection moves to
                        // the first root.
                        this.RefreshVch();
                    }
                }
                else
                {
                    if (this.dgvMain.Focused && this.dgvMain.CurrentRow != null)
                    {
                        if (this.ShowMessage("您确实删除选择的凭证模板明细记录吗?", emMessageButton.YesNo, emMessageType.Information) == emMessageResult.Yes)
                        {
                            Hashtable ht = new Hashtable();
                            ht.Add("fid", this.tvVchType.SelectedNode.Tag.ToString());
                            // The entry is named by the grid's FEntryID cell together with the
                            // template's Tag.
                            ht.Add("fEntryID", this.dgvMain.Rows[this.dgvMain.CurrentRow.Index].Cells["FEntryID"].Value.ToString());

                            this.vchTemplateBll.DoPostBack("Voucher", PublicString.UserGuid,
                            "DeleteVchTemplateEntry", ht);

                            // AfterSelect is called by hand to reload the grid, the combo and the
                            // buttons for the same node, because SelectedNode did not change.
                            TreeViewEventArgs e = new TreeViewEventArgs(this.tvVchType.SelectedNode);
                            this.tvVchType_AfterSelect(this.tvVchType, e);

                            // One remaining row means only the placeholder is left, so there is
                            // nothing to modify or delete.
                            if (this.dgvMain.RowCount == 1)
                            {
                                this.toolDel.Enabled = false;
                                this.toolModify.Enabled = false;
                            }
                        }
                    }
                }

            }
        }

        private void SetDefault()
        {
            // Sends the template Tag and its parent's Tag. The label is set locally without
            // reading the flag back.
            if ((this.tvVchType.SelectedNode != null) && (this.tvVchType.SelectedNode.Level == 2))
            {
                Hashtable ht = new Hashtable();
                ht.Add("fid", this.tvVchType.SelectedNode.Tag.ToString());
                ht.Add("fTypeid", this.tvVchType.SelectedNode.Parent.Tag.ToString());

                this.vchTemplateBll.DoPostBack(
                            "Voucher",
                            PublicString.UserGuid,
                            "SetDefaultTemplate",
                            ht);

                this.lblDefaultTemplate.Text = "默认模板";
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshVch()
        {
            // Clearing first is needed because Init appends roots. Selecting the first root
            // afterwards fires AfterSelect, which lazily loads its children.
            this.tvVchType.Nodes.Clear();
            this.Init();

            if (this.tvVchType.Nodes.Count > 0) this.tvVchType.SelectedNode = this.tvVchType.Nodes[0];
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void Exit()
        {
            this.Close();
        }

        /// <summary>
        /// add vchTemplateName
        /// </summary>
        private void AddVchTemplate(TreeViewEventArgs e)
        {
            // Children are fetched only while a node has none. A node whose query returned no rows
            // is queried again each time it is selected. Level 2 nodes never get children.
            if (e.Node.Nodes.Count == 0)
            {
                if (e.Node.Level == 0)
                {
                    // A root loads its groups through GetDsVchTypeByType, using the root's Tag.
                    DataSet ds = this.vchTemplateBll.DoPostBack(
                        "Voucher",
                        PublicString.UserGuid,
                        "GetDsVchTypeByType",
                        e.Node.Tag.ToString()) as DataSet;

                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            TreeNode tn = new TreeNode();
                            if (ds.Tables[0].Rows[i]["isVisible"].ToString() == "0" || ds.Tables[0].Rows[i]["isVisible"].ToString().ToLower() == "false")
                            {
                                tn.Text = ds.Tables[0].Rows[i]["FName"].ToString() + "(隐藏)";
                            }
                            else
                            {
                                tn.Text = ds.Tables[0].Rows[i]["FName"].ToString();
                            }
                            // Tag holds the raw cell object. Later code calls ToString on it
                            // before sending it.
                            tn.Tag = ds.Tables[0].Rows[i]["Fid"];
                            e.Node.Nodes.Add(tn);
                        }
                    }
                }
                else if (e.Node.Level == 1)
                {
                    // A level 1 node loads its templates through GetDsVchTemplate, the same call
                    // New uses to rebuild a node's children.
                    DataSet ds = this.vchTemplateBll.DoPostBack(
                        "Voucher",
                        PublicString.UserGuid,
                        "GetDsVchTemplate",
                        e.Node.Tag.ToString()) as DataSet;
                  
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            TreeNode tn = new TreeNode();
                            if (ds.Tables[0].Rows[i]["isVisible"].ToString() == "0" || ds.Tables[0].Rows[i]["isVisible"].ToString().ToLower() == "false")
                            {
                                tn.Text = ds.Tables[0].Rows[i]["FName"].ToString() + "(隐藏)";
                            }
                            else
                            {
                                tn.Text = ds.Tables[0].Rows[i]["FName"].ToString();
                            }
                            tn.Tag = ds.Tables[0].Rows[i]["Fid"];
                            e.Node.Nodes.Add(tn);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Show TemplateInfo
        /// </summary>
        private void ShowTemplateInfo(TreeViewEventArgs e)
        {
            if (e.Node.Level == 2)
            {
                // For a template node the stored voucher word and default flag are read one column
                // at a time through GetVchTemplateColumnInfo.
                this.pnlSortSet.Visible = true;

                //CWKey
                Hashtable ht = new Hashtable();
                ht.Add("fid", e.Node.Tag.ToString());
                ht.Add("columnName", "FGroupID");

                object objCWKey = this.vchTemplateBll.DoPostBack(
                            "Voucher",
                            PublicString.UserGuid,
                            "GetVchTemplateColumnInfo",
                            ht);

                // The stored FGroupID is matched against the Guid column of dsVoucherType. With no
                // match the index stays -1, which clears the combo selection.
                int defaultIndex = -1;
                if ((objCWKey != null) && (objCWKey != DBNull.Value))
                {
                    for (int i = 0; i < this.dsVoucherType.Tables[0].Rows.Count; i++)
                    {
                        if (this.dsVoucherType.Tables[0].Rows[i]["Guid"].ToString() == objCWKey.ToString())
                        {
                            defaultIndex = i;
                            break;
                        }
                    }

                    if (this.cboVchKey.Items.Count > 0) this.cboVchKey.SelectedIndex = defaultIndex;
                }

                //Default
                ht.Clear();
                ht.Add("fid", e.Node.Tag.ToString());
                ht.Add("columnName", "FDefault");

                object objDefault = this.vchTemplateBll.DoPostBack(
                            "Voucher",
                            PublicString.UserGuid,
                            "GetVchTemplateColumnInfo",
                            ht);

                if ((objDefault != null) && (objDefault != DBNull.Value))
                {
                    // The default label shows only for "true" (any case) or "1". Null, DBNull and
                    // any other value clear it.
                    if ((objDefault.ToString().ToUpper() == "TRUE") || (objDefault.ToString() == "1"))
                    {
                        this.lblDefaultTemplate.Text = "默认模板";
                    }
                    else
                    {
                        this.lblDefaultTemplate.Text = "";
                    }
                }
                else
                {
                    this.lblDefaultTemplate.Text = "";
                }
            }
            else
            {
                this.lblDefaultTemplate.Text = "";
                this.pnlSortSet.Visible = false;
            }

            // This is the call that reloads the grid on every node selection, whatever the level.
            this.BoundDataSetToGrid();
        }

        /// <summary>
        /// show frmTemplateSetting
        /// </summary>
        private void ShowVchTemplateEntry()
        {
            if (this.dgvMain.Rows.Count > 0 && this.dgvMain.CurrentRow != null)
            {
                // The index is taken before the dialog because rebinding replaces the rows, and
                // the same position is selected again afterwards.
                int rowIndex = this.dgvMain.CurrentRow.Index;//selectIndex

                frmTemplateSetting frm = new frmTemplateSetting();
                frm.FacadeURL = this.facadeURL;
                frm.LinkType = this.linkType;
                frm.VCHGUID = this.tvVchType.SelectedNode.Tag.ToString();

                // FVOUCHERSETTINGGUID comes from a one-value query through the "RCP" service. When
                // it is null or DBNull, the dialog's VoucherSettingGuid is left unset.
                object objSelectGUID = this.vchTemplateBll.DoPostBack(
                        "RCP",
                        PublicString.UserGuid,
                        "GetValue",
                        "select FVOUCHERSETTINGGUID from V_VchTemplate where fid='" + this.tvVchType.SelectedNode.Tag.ToString().Replace("'", "''") + "'");
                if (objSelectGUID != null && objSelectGUID != DBNull.Value)
                    frm.VoucherSettingGuid = objSelectGUID.ToString();

                frm.TranInfo = this.GetVchTemplateTranInfo();

                // Existing rows open in View mode and the trailing placeholder opens in New mode.
                // GetVchTemplateTranInfo uses the same test.
                if (this.dgvMain.CurrentRow.Index != (this.dgvMain.RowCount - 1))
                {
                    frm.ButtonStatus = ButtonTypeEnum.View;
                }
                else
                {
                    frm.ButtonStatus = ButtonTypeEnum.New;
                }

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.BoundDataSetToGrid();
                    if (this.dgvMain.RowCount > 0)
                    {
                        this.dgvMain.Rows[rowIndex].Selected = true;
                        // The current cell is placed on the direction column of the restored row.
                        this.dgvMain.CurrentCell = this.dgvMain.Rows[rowIndex].Cells["方向"];
                    }
                }

                frm.Dispose();
            }
        }

        /// <summary>
        /// 获得Trainfo
        /// </summary>
        /// <returns></returns>
        private Hashtable GetVchTemplateTranInfo()
        {
            // For an existing row, the grid index is used as the DataTable row index, and that
            // row's columns are copied under the keys the entry dialog reads.
            Hashtable tranInfo = new Hashtable();
            if (this.dgvMain.CurrentRow.Index != (this.dgvMain.RowCount - 1))
            {
                // FDC must be integer text, or int.Parse throws here.
                tranInfo["Derection"] = int.Parse(dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FDC"].ToString());
                tranInfo["FID"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FID"].ToString();
                tranInfo["FEntryID"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FEntryID"].ToString();

                tranInfo["AccountGuid"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAcctID"].ToString();
                tranInfo["AccountCode"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAcctNumber"].ToString();
                tranInfo["AccountName"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAcctName"].ToString();

                tranInfo["AmountFormula"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["取单据公式"].ToString();
                tranInfo["ForAmountFormula"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["原币取单据公式"].ToString();

                tranInfo["QuantityFormula"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FBodyExpDesc"].ToString();

                // "1" or "true" (any case) becomes 1 and everything else becomes 0, so the dialog
                // always gets an integer.
                if (dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAuto"].ToString() == "1"
                    || dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAuto"].ToString().ToUpper() == "TRUE")
                    tranInfo["FAuto"] = 1;
                else
                    tranInfo["FAuto"] = 0;

                if (dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FBillBody"].ToString() == "1"
                    || dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FBillBody"].ToString().ToUpper() == "TRUE")
                    tranInfo["FBillBody"] = 1;
                else
                    tranInfo["FBillBody"] = 0;

                tranInfo["FHeadExpDesc"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FHeadExpDesc"].ToString();

                tranInfo["FAcctSrc"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FAcctSrc"].ToString();
                tranInfo["ManyEntryKey"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["FManyEntryKey"].ToString();
                tranInfo["IsSelectNextAccount"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["IsSelectNextAccount"].ToString();
                tranInfo["HasNextAccount"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["HasNextAccount"].ToString();
                tranInfo["ISMULTIITEM"] = dsVchTemplate.Tables[0].Rows[this.dgvMain.CurrentRow.Index]["ISMULTIITEM"].ToString();//是否多方核算
            }
            else
            {
                // For the placeholder row, only a template node yields data. At other levels an
                // empty table is returned.
                if (this.tvVchType.SelectedNode != null && this.tvVchType.SelectedNode.Level == 2)
                {
                    tranInfo["FID"] = this.tvVchType.SelectedNode.Tag.ToString();
                    // Max ignores the placeholder's null FEntryID. With entries 3 and 7 the new ID
                    // is "8". With no entries Max gives DBNull and the ID is "1".
                    object maxEntryID = dsVchTemplate.Tables[0].Compute("Max(FEntryID)", "");
                    tranInfo["FEntryID"] = (maxEntryID is DBNull ? 1 : Convert.ToInt32(maxEntryID) + 1).ToString();
                    // RowCount includes the placeholder. With two entries it is 3, which is the
                    // new entry's 1-based position at the end.
                    tranInfo["OrderIndex"] = dgvMain.RowCount;
                }
            }

            return tranInfo;
        }

        /// <summary>
        /// SetToolButtonStatus
        /// </summary>
        /// <param name="e"></param>
        private void SetToolButtonStatus(TreeViewEventArgs e)
        {
            // Level 1 allows only New. Level 2 allows modify, delete, default and import. Any
            // other level turns them all off. Refresh, Excel import and Exit are never changed
            // here.
            if (e.Node.Level == 1)
            {
                this.toolNew.Enabled = true;
                this.toolModify.Enabled = false;
                this.toolDel.Enabled = false;
                this.toolDefault.Enabled = false;
                this.cboVchKey.Enabled = true;
                tsbtnImport.Enabled = false;
            }
            else if (e.Node.Level == 2)
            {
                this.toolNew.Enabled = false;
                this.toolModify.Enabled = true;
                this.tsbtnImport.Enabled = true;
                this.toolDel.Enabled = true;
                this.toolDefault.Enabled = true;
                this.cboVchKey.Enabled = true;
            }
            else
            {
                this.toolNew.Enabled = false;
                this.toolModify.Enabled = false;
                this.toolDel.Enabled = false;
                this.toolDefault.Enabled = false;
                this.cboVchKey.Enabled = false;
                tsbtnImport.Enabled = false;
            }
        }

        /// <summary>
        /// 权限检查
        /// </summary>
        /// <returns></returns>
        private bool RightCheck(string rightText)
        {
            // rightModelGuid together with the permission name decides the result.
            return this.GetRightValue(this.rightModelGuid, rightText);
        }

        private void ShowFrmVchSetting()
        {
            frmVchSetting frm = new frmVchSetting();
            frm.FacadeURL = this.facadeURL;

            frm.LinkType = this.linkType;

            // The result is ignored because the caller refreshes the tree either way.
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }

            frm.Dispose();
        }

        //上移
        private void Up()
        {
            // The row must not be the first and must be below the last index. With three entries
            // plus the placeholder (four rows) only rows 1 and 2 can move up, so the placeholder
            // never moves.
            if (this.dgvMain.CurrentCell != null && this.dgvMain.CurrentCell.RowIndex > 0
                && this.dgvMain.CurrentCell.RowIndex < (this.dsVchTemplate.Tables[0].Rows.Count - 1))
            {
                int rowIndex = this.dgvMain.CurrentCell.RowIndex;
                for (int j = 0; j < this.dsVchTemplate.Tables[0].Columns.Count; j++)
                {
                    // Every column except OrderIndex is swapped, so OrderIndex stays with the
                    // position while the content moves. Nothing is stored until SaveSort.
                    if (this.dsVchTemplate.Tables[0].Columns[j].ColumnName != "OrderIndex")
                    {
                        object drRowValue = this.dsVchTemplate.Tables[0].Rows[rowIndex][j];
                        this.dsVchTemplate.Tables[0].Rows[rowIndex][j] = this.dsVchTemplate.Tables[0].Rows[rowIndex - 1][j];
                        this.dsVchTemplate.Tables[0].Rows[rowIndex - 1][j] = drRowValue;
                    }
                }

                this.dgvMain.CurrentCell = this.dgvMain.Rows[rowIndex - 1].Cells["方向"];
                this.dgvMain.Rows[rowIndex - 1].Selected = true;
            }
        }

        //下移
        private void Down()
        {
            // The row must be below Count-2. With four rows only rows 0 and 1 can move down, so
            // neither the last entry nor the placeholder moves below the other.
            if (this.dgvMain.CurrentCell != null && this.dgvMain.CurrentCell.RowIndex >= 0
                && this.dgvMain.CurrentCell.RowIndex < (this.dsVchTemplate.Tables[0].Rows.Count - 2))
            {
                int rowIndex = this.dgvMain.CurrentCell.RowIndex;

                for (int j = 0; j < this.dsVchTemplate.Tables[0].Columns.Count; j++)
                {
                    if (this.dsVchTemplate.Tables[0].Columns[j].ColumnName != "OrderIndex")
                    {
                        object drRowValue = this.dsVchTemplate.Tables[0].Rows[rowIndex][j];
                        this.dsVchTemplate.Tables[0].Rows[rowIndex][j] = this.dsVchTemplate.Tables[0].Rows[rowIndex + 1][j];
                        this.dsVchTemplate.Tables[0].Rows[rowIndex + 1][j] = drRowValue;
                    }
                }

                this.dgvMain.CurrentCell = this.dgvMain.Rows[rowIndex + 1].Cells["方向"];
                this.dgvMain.Rows[rowIndex + 1].Selected = true;
            }
        }

        /// <summary>
        /// 保存排序
        /// </summary>
        private void SaveSort()
        {
            try
            {
                // More than one row is required. On a template grid that means at least one real
                // entry besides the placeholder.
                if (this.dsVchTemplate.Tables[0].Rows.Count > 1)
                {
                    System.Collections.ArrayList array = new System.Collections.ArrayList();
                    for (int i = 0; i < this.dsVchTemplate.Tables[0].Rows.Count; i++)
                    {
                        // Rows with both keys empty are skipped, which leaves out the trailing
                        // placeholder.
                        if (this.dsVchTemplate.Tables[0].Rows[i]["FID"].ToString().Length == 0
                            && this.dsVchTemplate.Tables[0].Rows[i]["FEntryID"].ToString().Length == 0)
                        {
                            continue;
                        }
                        else
                        {
                            Hashtable entry = new Hashtable();
                            entry.Add("fid", this.dsVchTemplate.Tables[0].Rows[i]["FID"]);
                            entry.Add("fEntryID", this.dsVchTemplate.Tables[0].Rows[i]["FEntryID"]);
                            // The order comes from the row's position, not from OrderIndex. Rows
                            // A, B and the placeholder send A=1 and B=2.
                            entry.Add("orderIndex", i + 1);
                            array.Add(entry);
                        }
                    }

                    this.vchTemplateBll.DoPostBack(
                        "Voucher",
                         PublicString.UserGuid,
                         "SaveSort",
                         array);

                    // The message appears once the call returns. Any exception from the call is
                    // shown in the catch instead.
                    this.ShowMessage("保存成功！");
                }
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(ex.Message);
            }
        }

        #region Excel批量引入

        private void btnImportExcel_Click(object sender, EventArgs e)
        {
            if (RightCheck("导入模板"))
            {
                ImportTemplateExcel();
            }
        }

        /// <summary>
        /// The dialog result is ignored, and the tree is rebuilt after the dialog closes either
        /// way.
        /// </summary>
        private void ImportTemplateExcel()
        {
            try
            {
                frmImportExcel frm = new frmImportExcel();
                frm.FacadeURL = this.facadeURL;
                frm.LinkType = this.linkType;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                }

                frm.Dispose();
                this.RefreshVch();
            }
            catch (Exception ex)
            {
                this.ShowMessage("导入模板时发生异常！" + ex.Message);
            }
        }

        #endregion

        #endregion

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// imageList1 is created with this.components, so disposing the container also releases the
        /// image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only and cannot add rows, so the placeholder row comes only from
        /// BoundDataSetToGrid. cboVchKey and label2 start hidden, although the code still sets the
        /// combo's index and enabled state.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolModify = new System.Windows.Forms.ToolStripButton();
            this.toolDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolDefault = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolImportExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolExit = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlLeftBottom = new System.Windows.Forms.Panel();
            this.tvVchType = new System.Windows.Forms.TreeView();
            this.pnlLeftTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlRightBottom = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgvMain = new System.Windows.Forms.DataGridView();
            this.pnlSortSet = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.pnlRightTop = new System.Windows.Forms.Panel();
            this.lblDefaultTemplate = new System.Windows.Forms.Label();
            this.cboVchKey = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pnlLeftBottom.SuspendLayout();
            this.pnlLeftTop.SuspendLayout();
            this.pnlRightBottom.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.pnlSortSet.SuspendLayout();
            this.pnlRightTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolModify,
            this.toolDel,
            this.toolStripSeparator2,
            this.tsbtnImport,
            this.toolStripSeparator4,
            this.toolDefault,
            this.toolStripSeparator3,
            this.toolRefresh,
            this.toolStripSeparator1,
            this.toolImportExcel,
            this.toolStripSeparator5,
            this.toolExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(827, 35);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolNew
            // 
            this.toolNew.Image = ((System.Drawing.Image)(resources.GetObject("toolNew.Image")));
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(33, 32);
            this.toolNew.Text = "新增";
            this.toolNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolModify
            // 
            this.toolModify.Image = ((System.Drawing.Image)(resources.GetObject("toolModify.Image")));
            this.toolModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolModify.Name = "toolModify";
            this.toolModify.Size = new System.Drawing.Size(33, 32);
            this.toolModify.Text = "修改";
            this.toolModify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolDel
            // 
            this.toolDel.Image = ((System.Drawing.Image)(resources.GetObject("toolDel.Image")));
            this.toolDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDel.Name = "toolDel";
            this.toolDel.Size = new System.Drawing.Size(33, 32);
            this.toolDel.Text = "删除";
            this.toolDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // tsbtnImport
            // 
            this.tsbtnImport.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnImport.Image")));
            this.tsbtnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnImport.Name = "tsbtnImport";
            this.tsbtnImport.Size = new System.Drawing.Size(33, 32);
            this.tsbtnImport.Text = "引入";
            this.tsbtnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 35);
            // 
            // toolDefault
            // 
            this.toolDefault.Image = ((System.Drawing.Image)(resources.GetObject("toolDefault.Image")));
            this.toolDefault.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDefault.Name = "toolDefault";
            this.toolDefault.Size = new System.Drawing.Size(33, 32);
            this.toolDefault.Text = "默认";
            this.toolDefault.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // toolRefresh
            // 
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(33, 32);
            this.toolRefresh.Text = "刷新";
            this.toolRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // toolImportExcel
            // 
            this.toolImportExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolImportExcel.Image")));
            this.toolImportExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolImportExcel.Name = "toolImportExcel";
            this.toolImportExcel.Size = new System.Drawing.Size(57, 32);
            this.toolImportExcel.Text = "导入模板";
            this.toolImportExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolImportExcel.ToolTipText = "导入模板";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 35);
            // 
            // toolExit
            // 
            this.toolExit.Image = ((System.Drawing.Image)(resources.GetObject("toolExit.Image")));
            this.toolExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExit.Name = "toolExit";
            this.toolExit.Size = new System.Drawing.Size(33, 32);
            this.toolExit.Text = "退出";
            this.toolExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CLSDFOLD.ICO");
            this.imageList1.Images.SetKeyName(1, "OPENFOLD.ICO");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 507);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(827, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(29, 17);
            this.toolStripStatusLabel1.Text = "就绪";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlLeftBottom);
            this.splitContainer1.Panel1.Controls.Add(this.pnlLeftTop);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pnlRightBottom);
            this.splitContainer1.Panel2.Controls.Add(this.pnlRightTop);
            this.splitContainer1.Size = new System.Drawing.Size(827, 472);
            this.splitContainer1.SplitterDistance = 148;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 2;
            // 
            // pnlLeftBottom
            // 
            this.pnlLeftBottom.Controls.Add(this.tvVchType);
            this.pnlLeftBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeftBottom.Location = new System.Drawing.Point(0, 26);
            this.pnlLeftBottom.Name = "pnlLeftBottom";
            this.pnlLeftBottom.Size = new System.Drawing.Size(148, 446);
            this.pnlLeftBottom.TabIndex = 4;
            // 
            // tvVchType
            // 
            this.tvVchType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvVchType.HideSelection = false;
            this.tvVchType.ImageIndex = 0;
            this.tvVchType.ImageList = this.imageList1;
            this.tvVchType.Indent = 30;
            this.tvVchType.Location = new System.Drawing.Point(0, 0);
            this.tvVchType.Name = "tvVchType";
            this.tvVchType.SelectedImageIndex = 0;
            this.tvVchType.ShowRootLines = false;
            this.tvVchType.Size = new System.Drawing.Size(148, 446);
            this.tvVchType.TabIndex = 7;
            // 
            // pnlLeftTop
            // 
            this.pnlLeftTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlLeftTop.Controls.Add(this.label1);
            this.pnlLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeftTop.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftTop.Name = "pnlLeftTop";
            this.pnlLeftTop.Size = new System.Drawing.Size(148, 26);
            this.pnlLeftTop.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(1, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "单据模板类型：";
            // 
            // pnlRightBottom
            // 
            this.pnlRightBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRightBottom.Controls.Add(this.panel2);
            this.pnlRightBottom.Controls.Add(this.pnlSortSet);
            this.pnlRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightBottom.Location = new System.Drawing.Point(0, 26);
            this.pnlRightBottom.Name = "pnlRightBottom";
            this.pnlRightBottom.Size = new System.Drawing.Size(678, 446);
            this.pnlRightBottom.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvMain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(627, 442);
            this.panel2.TabIndex = 1;
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.ColumnHeadersHeight = 40;
            this.dgvMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMain.Location = new System.Drawing.Point(0, 0);
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvMain.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMain.RowTemplate.Height = 23;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMain.Size = new System.Drawing.Size(627, 442);
            this.dgvMain.TabIndex = 8;
            // 
            // pnlSortSet
            // 
            this.pnlSortSet.Controls.Add(this.btnSave);
            this.pnlSortSet.Controls.Add(this.btnDown);
            this.pnlSortSet.Controls.Add(this.btnUp);
            this.pnlSortSet.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlSortSet.Location = new System.Drawing.Point(627, 0);
            this.pnlSortSet.Name = "pnlSortSet";
            this.pnlSortSet.Size = new System.Drawing.Size(47, 442);
            this.pnlSortSet.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(11, 152);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 63);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(11, 83);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(26, 63);
            this.btnDown.TabIndex = 1;
            this.btnDown.Text = "下移";
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(11, 14);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(26, 63);
            this.btnUp.TabIndex = 0;
            this.btnUp.Text = "上移";
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // pnlRightTop
            // 
            this.pnlRightTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRightTop.Controls.Add(this.lblDefaultTemplate);
            this.pnlRightTop.Controls.Add(this.cboVchKey);
            this.pnlRightTop.Controls.Add(this.label2);
            this.pnlRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightTop.Location = new System.Drawing.Point(0, 0);
            this.pnlRightTop.Name = "pnlRightTop";
            this.pnlRightTop.Size = new System.Drawing.Size(678, 26);
            this.pnlRightTop.TabIndex = 2;
            // 
            // lblDefaultTemplate
            // 
            this.lblDefaultTemplate.AutoSize = true;
            this.lblDefaultTemplate.ForeColor = System.Drawing.Color.Blue;
            this.lblDefaultTemplate.Location = new System.Drawing.Point(3, 4);
            this.lblDefaultTemplate.Name = "lblDefaultTemplate";
            this.lblDefaultTemplate.Size = new System.Drawing.Size(53, 12);
            this.lblDefaultTemplate.TabIndex = 3;
            this.lblDefaultTemplate.Text = "默认模板";
            // 
            // cboVchKey
            // 
            this.cboVchKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVchKey.FormattingEnabled = true;
            this.cboVchKey.Location = new System.Drawing.Point(503, 1);
            this.cboVchKey.Name = "cboVchKey";
            this.cboVchKey.Size = new System.Drawing.Size(111, 20);
            this.cboVchKey.TabIndex = 2;
            this.cboVchKey.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(433, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "凭证字：";
            this.label2.Visible = false;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(827, 529);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.Text = "凭证模板";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pnlLeftBottom.ResumeLayout(false);
            this.pnlLeftTop.ResumeLayout(false);
            this.pnlLeftTop.PerformLayout();
            this.pnlRightBottom.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.pnlSortSet.ResumeLayout(false);
            this.pnlRightTop.ResumeLayout(false);
            this.pnlRightTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
