using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;

namespace ERP.Win.VoucherMakeWin
{
    partial class frmVoucherMake
    {
        private System.ComponentModel.IContainer components = null;

        #region 变量
        private NetAccesser objSystem;
        private Hashtable htVoucher = new Hashtable();
        private Hashtable FixedFieldTable = new Hashtable();
        private Hashtable selectNextAccountTable = new Hashtable();
        private DataSet dsInfo = new DataSet();
        private bool blDetailMX = false;
        private int FENTRYID = 0;
        private int voucherInfo = 0;        //0 未做凭证, 1 已做凭证, 2 全部
        private int attachCount = 0;
        private string dataCenterID = "";
        private string dataCenterType = "";
        private string tmpTable = "";
        private string tmpTableMX = "";
        private string bbTable = "0";
        private string hlTable = "0";
        private string jldwTable = "0";
        private string bbTableMX = "0";
        private string hlTableMX = "0";
        private string jldwTableMX = "0";
        private string dteBill = "";
        private string voucherDate = "";
        private string voucherGuid = "";
        private string voucherNum = "";
        private string voucherGroup = "";
        private string voucherSettingGuid = "";
        private string voucherModeType = "";
        private string voucherType = "";
        private string tableName = "";
        private string fid = "";
        private string dateField = "";
        private string filterString = "";
        private string filterWhere = "";
        private string hiddenFields = "";
        private string mxHiddenFields = "";
        private string strDetailSumFields = "";
        private string detailSQL = "";
        private string parentString = "";
        private string childString = "";
        private string strGuid = "";
        private string strGuidAlias = "";
        private string versionType = "";
        private string strSelect = "";
        private string strGroupBy = "";
        private string strManyGroupBy = "";
        private string strCashFlow = "";
        private string strItemID = "";
        private string strItemID1 = "";
        private string strItemID2 = "";
        private string strItemID3 = "";
        private string strItemID4 = "";
        private string strItemID5 = "";
        private string strSuperID = "";
        private string strCustID = "";
        private string strDeptID = "";
        private string strEmpID = "";
        private string strMaterielID = "";
        private ObjValue AuxItem1;
        private ObjValue AuxItem2;
        private ObjValue AuxItem3;
        private ObjValue AuxItem4;
        private ObjValue AuxItem5;
        private ObjValue AuxItem6;
        private ObjValue AuxItem7;
        private ObjValue AuxItem8;
        private ObjValue AuxItem9;
        private ObjValue AuxItem10;
        private ObjValue AuxItem11;
        #endregion

        public frmVoucherMake()
        {
            InitializeComponent();
            this.Load += new EventHandler(frmVoucherMake_Load);
            this.treeBillType.AfterSelect += new TreeViewEventHandler(treeBillType_AfterSelect);
            this.browGrid.DataGrid.CurrentCellChanged += new EventHandler(browGrid_CurrentCellChanged);
            this.toolFilter.Click += new EventHandler(toolFilter_Click);
            this.toolRefresh.Click += new EventHandler(toolRefresh_Click);
            this.toolCreate.Click += new EventHandler(toolCreate_Click);
            this.toolExit.Click += new EventHandler(toolExit_Click);
        }

        /// <summary>
        /// 选中单据类型: 显示其单据
        /// </summary>
        private void treeBillType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Parent != null)
            {
                filterWhere = "";
                SetGridData(e.Node, filterWhere, false);
            }
        }

        /// <summary>
        /// 主表换行: 显示该单据的明细
        /// </summary>
        private void browGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (blDetailMX && browGrid.DataGrid.CurrentRow != null)
            {
                ArrayList aryParent = new ArrayList();
                foreach (string field in parentString.Split(','))
                {
                    aryParent.Add(Convert.ToString(browGrid.advGridView.GetRowCellValue(browGrid.DataGrid.CurrentRow.Index, field)));
                }
                DetailMX(detailSQL, childString, aryParent, false, strDetailSumFields);
            }
        }

        /// <summary>
        /// 过滤: 按条件、日期、凭证标志取单据
        /// </summary>
        private void toolFilter_Click(object sender, EventArgs e)
        {
            if (treeBillType.SelectedNode == null || treeBillType.SelectedNode.Parent == null)
            {
                return;
            }
            frmFilter frm = new frmFilter();
            frm.FacadeURL = facadeURL;
            frm.LinkType = linkType;
            frm.DataCenterType = dataCenterType;
            frm.BaseTableNameAlias = tableName;
            frm.BillGuid = fid;
            frm.DataSource = (dateField.Length > 0 ? "[时间," + dateField + "]" : "") + "[凭证,FVch]";
            frm.FilterString = filterString;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                filterWhere = frm.FilterValue;
                voucherInfo = frm.AuditingStatus;
                SetGridData(treeBillType.SelectedNode, filterWhere, false);
            }
            frm.Dispose();
        }

        private void toolRefresh_Click(object sender, EventArgs e)
        {
            if (treeBillType.SelectedNode != null && treeBillType.SelectedNode.Parent != null)
            {
                SetGridData(treeBillType.SelectedNode, filterWhere, false);
            }
        }

        private void toolCreate_Click(object sender, EventArgs e)
        {
            SubCreate();
        }

        private void toolExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip = new ToolStrip();
            this.toolFilter = new ToolStripButton();
            this.toolRefresh = new ToolStripButton();
            this.toolCreate = new ToolStripButton();
            this.toolExit = new ToolStripButton();
            this.pnlModel = new Panel();
            this.lblModel = new Label();
            this.cmbModel = new ComboBox();
            this.splitMain = new SplitContainer();
            this.treeBillType = new TreeView();
            this.splitBill = new SplitContainer();
            this.browGrid = new BrowGrid();
            this.browGridDetail = new BrowGrid();
            this.statusStrip = new StatusStrip();
            this.toolStatus = new ToolStripStatusLabel();
            this.toolProcess = new ToolStripProgressBar();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.toolFilter, this.toolRefresh, this.toolCreate, this.toolExit });
            this.toolFilter.Name = "toolFilter";
            this.toolFilter.Text = "过滤";
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Text = "刷新";
            this.toolCreate.Name = "toolCreate";
            this.toolCreate.Text = "生成凭证";
            this.toolExit.Name = "toolExit";
            this.toolExit.Text = "退出";
            // 
            // pnlModel: 凭证模板
            // 
            this.pnlModel.Dock = DockStyle.Top;
            this.pnlModel.Height = 30;
            this.pnlModel.Controls.Add(this.cmbModel);
            this.pnlModel.Controls.Add(this.lblModel);
            this.lblModel.Location = new System.Drawing.Point(8, 8);
            this.lblModel.AutoSize = true;
            this.lblModel.Text = "凭证模板:";
            this.cmbModel.Name = "cmbModel";
            this.cmbModel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbModel.Location = new System.Drawing.Point(80, 4);
            this.cmbModel.Width = 260;
            // 
            // splitMain: 单据类型 | 单据
            // 
            this.splitMain.Dock = DockStyle.Fill;
            this.splitMain.Size = new System.Drawing.Size(900, 520);
            this.splitMain.FixedPanel = FixedPanel.Panel1;
            this.splitMain.SplitterDistance = 180;
            this.splitMain.Panel1.Controls.Add(this.treeBillType);
            this.splitMain.Panel2.Controls.Add(this.splitBill);
            this.treeBillType.Name = "treeBillType";
            this.treeBillType.Dock = DockStyle.Fill;
            this.treeBillType.HideSelection = false;
            // 
            // splitBill: 主表 / 明细
            // 
            this.splitBill.Dock = DockStyle.Fill;
            this.splitBill.Orientation = Orientation.Horizontal;
            this.splitBill.Panel1.Controls.Add(this.browGrid);
            this.splitBill.Panel2.Controls.Add(this.browGridDetail);
            this.browGrid.Name = "browGrid";
            this.browGrid.Dock = DockStyle.Fill;
            this.browGridDetail.Name = "browGridDetail";
            this.browGridDetail.Dock = DockStyle.Fill;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.toolStatus, this.toolProcess });
            this.toolStatus.Name = "toolStatus";
            this.toolStatus.Text = "";
            this.toolProcess.Name = "toolProcess";
            this.toolProcess.Visible = false;
            // 
            // frmVoucherMake
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.pnlModel);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Name = "frmVoucherMake";
            this.Text = "凭证生成";
        }

        private ToolStrip toolStrip;
        private ToolStripButton toolFilter;
        private ToolStripButton toolRefresh;
        private ToolStripButton toolCreate;
        private ToolStripButton toolExit;
        private Panel pnlModel;
        private Label lblModel;
        private ComboBox cmbModel;
        private SplitContainer splitMain;
        private TreeView treeBillType;
        private SplitContainer splitBill;
        private BrowGrid browGrid;
        private BrowGrid browGridDetail;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStatus;
        private ToolStripProgressBar toolProcess;
    }
}
