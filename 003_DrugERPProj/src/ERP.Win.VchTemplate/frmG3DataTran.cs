/*
 * Lists supplier, customer, department or employee records from the server and lets the user
 * assign codes to the selected grid row. On load, a combo box is filled with interface-scheme
 * rows. Choosing a record type clears the grid, and the query button reloads it with columns named
 * for that type. Each code button passes the current row's code and name to a dialog, plus the
 * scheme's settings where it uses them, and on OK writes the returned code into one column of that
 * row.
 */
using Romens.Common.Win;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common;

namespace ERP.Win.VchTemplate
{
    public class frmG3DataTran : FormBase
    {
        private Panel pnlTitle;
        private RadioButton rbKH;
        private RadioButton rbGYS;
        private Button btnExit;
        private Button btnCode;
        private Button btnQuery;
        /// <summary>
        /// Holds the rows of the last query; its current row feeds the code dialogs and receives
        /// the codes they return.
        /// </summary>
        private Romens.Common.Win.Controls.BrowGrid browGrid1;
        private Button btnLBBM;
        private Button btnKMBM;
        private RadioButton rbEmp;
        private RadioButton rbDep;
        /// <summary>
        /// Bound to interface-scheme rows. Its selected DataRowView supplies CONNSTRING, FTYPE and
        /// ORGCODE to the code dialogs.
        /// </summary>
        private ComboBox cmbJKFA;
        private System.ComponentModel.IContainer components = null;

        public frmG3DataTran()
        {
            this.InitializeComponent();
            this.Load += frmG3DataTran_Load;
            btnCode.Click += btnCode_Click;
            btnQuery.Click += btnQuery_Click;
            btnExit.Click += btnExit_Click;
            btnKMBM.Click += btnKMBM_Click;
            btnLBBM.Click += btnLBBM_Click;
            // All four radio buttons share one handler, so a type switch raises it for the
            // unchecked button and again for the checked one.
            rbGYS.CheckedChanged += rb_CheckedChanged;
            rbKH.CheckedChanged += rb_CheckedChanged;
            rbDep.CheckedChanged += rb_CheckedChanged;
            rbEmp.CheckedChanged += rb_CheckedChanged;
        }

        /// <summary>
        /// 换了项目类型: 清空表格, 直到检索出该类型的项目
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            // The code buttons look up columns by names that differ per type, so rows from the
            // previous type must not stay on screen.
            browGrid1.BoundToDataTable(new DataTable());
        }

        private void frmG3DataTran_Load(object sender, EventArgs e)
        {
            NetAccesser accesser = new NetAccesser(facadeURL, linkType);
            string sql = "SELECT GUID,CODE,NAME,FTYPE,CONNSTRING,ORGCODE FROM VOUCHERINTERFACESETTING ORDER BY CODE";
            DataTable dtComboSource = accesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherSetting", sql) as DataTable;
            // DisplayMember and ValueMember are set before DataSource, so the combo is populated
            // under the right fields.
            this.cmbJKFA.DisplayMember = "NAME";
            this.cmbJKFA.ValueMember = "GUID";
            this.cmbJKFA.DataSource = dtComboSource;
            // With no scheme rows the combo stays empty, and btnCode_Click will then refuse to
            // run.
            if (cmbJKFA.Items.Count > 0)
                cmbJKFA.SelectedIndex = 0;
        }

        private void btnLBBM_Click(object sender, EventArgs e)
        {
            // Needs at least one row and the supplier or customer type, because only their queries
            // produce 单位编码, 单位名称 and 类别编码 columns.
            if (this.browGrid1.RowCount() > 0 && (rbGYS.Checked || rbKH.Checked))
            {
                frmCode f7 = new frmCode();
                f7.LinkType = linkType;
                f7.FacadeURL = facadeURL;
                if (rbGYS.Checked)
                    f7.InfoType = 20;
                else
                    f7.InfoType = 21;
                // GetCellText reads the grid's current row, so the dialog works on whichever row
                // is focused.
                f7.DWCode = browGrid1.GetCellText("单位编码").ToString();
                f7.DWName = browGrid1.GetCellText("单位名称").ToString();
                if (f7.ShowDialog() == DialogResult.OK)
                {
                    browGrid1.SetCellText("类别编码", f7.WLDWCode);
                }
                // Disposed by hand because a form shown with ShowDialog is not disposed when it
                // closes.
                f7.Dispose();
            }
        }

        private void btnKMBM_Click(object sender, EventArgs e)
        {
            if (this.browGrid1.RowCount() > 0 && (rbGYS.Checked || rbKH.Checked))
            {
                frmCode f7 = new frmCode();
                f7.LinkType = linkType;
                f7.FacadeURL = facadeURL;
                DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                // If no scheme is selected, ConnStr and FinanceType keep whatever defaults frmCode
                // has.
                if (drv != null)
                {
                    f7.ConnStr = drv["CONNSTRING"].ToString();
                    f7.FinanceType = Convert.ToInt32(drv["FTYPE"]);
                }
                if (rbGYS.Checked)  //供应商+科目编码
                    f7.InfoType = 10;
                else
                    f7.InfoType = 11;
                f7.DWCode = browGrid1.GetCellText("单位编码").ToString();
                f7.DWName = browGrid1.GetCellText("单位名称").ToString();
                if (f7.ShowDialog() == DialogResult.OK)
                {
                    browGrid1.SetCellText("科目编码", f7.WLDWCode);
                }
                f7.Dispose();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Radio buttons in one panel are mutually exclusive, so exactly one branch below sets
            // sql.
            string sql = "";
            if (rbGYS.Checked)
            {
                // The Chinese column aliases are the names the code buttons read and write later.
                sql = "Select CODE 单位编码,FINANCECODE 财务编码,HELPCODE 助记码,NAME 单位名称,APACCOUNTCODE 科目编码,(SELECT KM3 FROM GL_SUPER WHERE TJBH=SUPPLIERS.CODE) 类别编码 FROM SUPPLIERS ORDER BY CODE";
            }
            if (rbKH.Checked)
            {
                sql = "Select CODE 单位编码,FINANCECODE 财务编码,HELPCODE 助记码,NAME 单位名称,ARACCOUNTCODE 科目编码,(SELECT KM3 FROM GL_CUSTOM WHERE TJBH=CUSTOMERS.CODE) 类别编码 FROM CUSTOMERS ORDER BY CODE";
            }
            if (rbDep.Checked)
            {
                sql = "Select CODE 部门编码,FINANCECODE 财务编码,NAME 部门名称 FROM DEPARTMENTS ORDER BY CODE";
            }
            if (rbEmp.Checked)
            {
                sql = "Select CODE 职员编码,FINANCECODE 财务编码,NAME 职员名称 FROM EMPLOYEES ORDER BY CODE";
            }
            NetAccesser na = new NetAccesser(this.facadeURL, linkType);
            DataTable dt = na.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataTable", sql) as DataTable;
            // Columns are cleared first so columns from the previous type are not kept when a
            // table of a different shape is bound.
            browGrid1.advGridView.Columns.Clear();
            this.browGrid1.BoundToDataTable(dt);
            // Column widths are fitted after binding because they depend on the loaded data.
            browGrid1.advGridView.BestFitColumns();
        }

        private void btnCode_Click(object sender, EventArgs e)
        {
            if (browGrid1.RowCount() > 0)
            {
                string jkfa = "";
                string connstr = "";
                string bbzdw = "";
                int ftype = 0;
                // The selected row's GUID, taken through ValueMember, becomes jkfa; it is used
                // only to check that a scheme is selected.
                if (cmbJKFA.SelectedValue != null)
                {
                    DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                    jkfa = drv[cmbJKFA.ValueMember].ToString();
                    connstr = drv["CONNSTRING"].ToString();
                    bbzdw = drv["ORGCODE"].ToString();
                    // FTYPE is converted via its string form, so a null or non-numeric value
                    // throws here.
                    ftype = Convert.ToInt16(drv["FTYPE"].ToString());
                }

                if (jkfa.Length == 0)
                {
                    this.ShowMessage("必须选择接口方案!");
                    return;
                }
                frmG3Code f7 = new frmG3Code();
                f7.LinkType = linkType;
                f7.FacadeURL = facadeURL;
                f7.ConnStr = connstr;
                f7.FinanceType = ftype;
                f7.DWBH = bbzdw;
                // Each record type maps to its own InfoType: supplier 0, customer 1, department 2,
                // employee 3.
                if (rbGYS.Checked)
                    f7.InfoType = 0;
                if (rbKH.Checked)
                    f7.InfoType = 1;
                if (rbDep.Checked)
                    f7.InfoType = 2;
                if (rbEmp.Checked)
                    f7.InfoType = 3;
                // Each type's query names its code and name columns differently, so the column
                // pair is chosen to match.
                if (rbGYS.Checked || rbKH.Checked)
                {
                    f7.DWCode = browGrid1.GetCellText("单位编码").ToString();
                    f7.DWName = browGrid1.GetCellText("单位名称").ToString();
                }
                if (rbDep.Checked)
                {
                    f7.DWCode = browGrid1.GetCellText("部门编码").ToString();
                    f7.DWName = browGrid1.GetCellText("部门名称").ToString();
                }
                if (rbEmp.Checked)
                {
                    f7.DWCode = browGrid1.GetCellText("职员编码").ToString();
                    f7.DWName = browGrid1.GetCellText("职员名称").ToString();
                }
                if (f7.ShowDialog() == DialogResult.OK)
                {
                    // The returned code goes into 财务编码, which every one of the four queries
                    // produces.
                    browGrid1.SetCellText("财务编码", f7.WLDWCode);
                }
                f7.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region  控件

        /// <summary>
        /// The supplier option starts checked, so a first query without any selection lists
        /// suppliers.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.rbEmp = new System.Windows.Forms.RadioButton();
            this.rbDep = new System.Windows.Forms.RadioButton();
            this.btnLBBM = new System.Windows.Forms.Button();
            this.btnKMBM = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCode = new System.Windows.Forms.Button();
            this.rbKH = new System.Windows.Forms.RadioButton();
            this.rbGYS = new System.Windows.Forms.RadioButton();
            this.browGrid1 = new Romens.Common.Win.Controls.BrowGrid();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.cmbJKFA);
            this.pnlTitle.Controls.Add(this.rbEmp);
            this.pnlTitle.Controls.Add(this.rbDep);
            this.pnlTitle.Controls.Add(this.btnLBBM);
            this.pnlTitle.Controls.Add(this.btnKMBM);
            this.pnlTitle.Controls.Add(this.btnQuery);
            this.pnlTitle.Controls.Add(this.btnExit);
            this.pnlTitle.Controls.Add(this.btnCode);
            this.pnlTitle.Controls.Add(this.rbKH);
            this.pnlTitle.Controls.Add(this.rbGYS);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(1139, 44);
            this.pnlTitle.TabIndex = 0;
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(12, 9);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(192, 20);
            this.cmbJKFA.TabIndex = 9;
            // 
            // rbEmp
            // 
            this.rbEmp.AutoSize = true;
            this.rbEmp.Location = new System.Drawing.Point(432, 14);
            this.rbEmp.Name = "rbEmp";
            this.rbEmp.Size = new System.Drawing.Size(47, 16);
            this.rbEmp.TabIndex = 8;
            this.rbEmp.Text = "职员";
            this.rbEmp.UseVisualStyleBackColor = true;
            // 
            // rbDep
            // 
            this.rbDep.AutoSize = true;
            this.rbDep.Location = new System.Drawing.Point(358, 14);
            this.rbDep.Name = "rbDep";
            this.rbDep.Size = new System.Drawing.Size(47, 16);
            this.rbDep.TabIndex = 7;
            this.rbDep.Text = "部门";
            this.rbDep.UseVisualStyleBackColor = true;
            // 
            // btnLBBM
            // 
            this.btnLBBM.Location = new System.Drawing.Point(826, 14);
            this.btnLBBM.Name = "btnLBBM";
            this.btnLBBM.Size = new System.Drawing.Size(79, 27);
            this.btnLBBM.TabIndex = 6;
            this.btnLBBM.Text = "类别编码";
            this.btnLBBM.UseVisualStyleBackColor = true;
            // 
            // btnKMBM
            // 
            this.btnKMBM.Location = new System.Drawing.Point(655, 9);
            this.btnKMBM.Name = "btnKMBM";
            this.btnKMBM.Size = new System.Drawing.Size(79, 27);
            this.btnKMBM.TabIndex = 5;
            this.btnKMBM.Text = "科目编码";
            this.btnKMBM.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(485, 9);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(79, 27);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "检索";
            this.btnQuery.UseVisualStyleBackColor = true;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(741, 9);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(79, 27);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // btnCode
            // 
            this.btnCode.Location = new System.Drawing.Point(570, 9);
            this.btnCode.Name = "btnCode";
            this.btnCode.Size = new System.Drawing.Size(79, 27);
            this.btnCode.TabIndex = 2;
            this.btnCode.Text = "财务编码";
            this.btnCode.UseVisualStyleBackColor = true;
            // 
            // rbKH
            // 
            this.rbKH.AutoSize = true;
            this.rbKH.Location = new System.Drawing.Point(289, 14);
            this.rbKH.Name = "rbKH";
            this.rbKH.Size = new System.Drawing.Size(47, 16);
            this.rbKH.TabIndex = 1;
            this.rbKH.Text = "客户";
            this.rbKH.UseVisualStyleBackColor = true;
            // 
            // rbGYS
            // 
            this.rbGYS.AutoSize = true;
            this.rbGYS.Checked = true;
            this.rbGYS.Location = new System.Drawing.Point(217, 14);
            this.rbGYS.Name = "rbGYS";
            this.rbGYS.Size = new System.Drawing.Size(59, 16);
            this.rbGYS.TabIndex = 0;
            this.rbGYS.TabStop = true;
            this.rbGYS.Text = "供应商";
            this.rbGYS.UseVisualStyleBackColor = true;
            // 
            // browGrid1
            // 
            this.browGrid1.CtrlObject = null;
            this.browGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browGrid1.FacadeURL = "";
            this.browGrid1.IsAllowSelected = false;
            this.browGrid1.KeyField = "";
            this.browGrid1.LinkType = Romens.RCP.NET.emLinkType.Tcp;
            this.browGrid1.Location = new System.Drawing.Point(0, 44);
            this.browGrid1.Name = "browGrid1";
            this.browGrid1.NetInfo = "";
            this.browGrid1.RemoteDataType = "";
            this.browGrid1.RemoteUserGuid = "";
            this.browGrid1.ShowCaption = false;
            this.browGrid1.Size = new System.Drawing.Size(1139, 500);
            this.browGrid1.SysDate = new System.DateTime(((long)(0)));
            this.browGrid1.TabIndex = 1;
            this.browGrid1.TipCaption = "";
            // 
            // frmG3DataTran
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1139, 544);
            this.Controls.Add(this.browGrid1);
            this.Controls.Add(this.pnlTitle);
            this.Name = "frmG3DataTran";
            this.Text = "数据同步";
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        }
}
