namespace ERP.Win.FinanceCheckTable
{
    partial class frmReport
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnPreview = new System.Windows.Forms.ToolStripButton();
            this.btnLine1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOutPut = new System.Windows.Forms.ToolStripButton();
            this.btnLine2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnProp = new System.Windows.Forms.ToolStripButton();
            this.btnLine3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOption = new System.Windows.Forms.ToolStripButton();
            this.btnFilter = new System.Windows.Forms.ToolStripButton();
            this.btnPage = new System.Windows.Forms.ToolStripButton();
            this.btnLine4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnLine5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnReset = new System.Windows.Forms.ToolStripButton();
            this.btnLine6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnLine7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStatusLeft = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStatusMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.winReport1 = new Romens.Common.Win.Controls.WinReport();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPreview,
            this.btnLine1,
            this.btnOutPut,
            this.btnLine2,
            this.btnProp,
            this.btnLine3,
            this.btnOption,
            this.btnFilter,
            this.btnPage,
            this.btnLine4,
            this.btnSelect,
            this.btnLine5,
            this.btnReset,
            this.btnLine6,
            this.btnRefresh,
            this.btnLine7,
            this.btnExit});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(879, 35);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnPreview
            // 
            this.btnPreview.Image = ((System.Drawing.Image)(resources.GetObject("btnPreview.Image")));
            this.btnPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(33, 32);
            this.btnPreview.Text = "预览";
            this.btnPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine1
            // 
            this.btnLine1.Name = "btnLine1";
            this.btnLine1.Size = new System.Drawing.Size(6, 35);
            // 
            // btnOutPut
            // 
            this.btnOutPut.Image = ((System.Drawing.Image)(resources.GetObject("btnOutPut.Image")));
            this.btnOutPut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOutPut.Name = "btnOutPut";
            this.btnOutPut.Size = new System.Drawing.Size(33, 32);
            this.btnOutPut.Text = "导出";
            this.btnOutPut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine2
            // 
            this.btnLine2.Name = "btnLine2";
            this.btnLine2.Size = new System.Drawing.Size(6, 35);
            // 
            // btnProp
            // 
            this.btnProp.Image = ((System.Drawing.Image)(resources.GetObject("btnProp.Image")));
            this.btnProp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnProp.Name = "btnProp";
            this.btnProp.Size = new System.Drawing.Size(33, 32);
            this.btnProp.Text = "属性";
            this.btnProp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine3
            // 
            this.btnLine3.Name = "btnLine3";
            this.btnLine3.Size = new System.Drawing.Size(6, 35);
            // 
            // btnOption
            // 
            this.btnOption.Image = ((System.Drawing.Image)(resources.GetObject("btnOption.Image")));
            this.btnOption.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(33, 32);
            this.btnOption.Text = "选项";
            this.btnOption.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnFilter
            // 
            this.btnFilter.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.Image")));
            this.btnFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(33, 32);
            this.btnFilter.Text = "过滤";
            this.btnFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnPage
            // 
            this.btnPage.Image = ((System.Drawing.Image)(resources.GetObject("btnPage.Image")));
            this.btnPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPage.Name = "btnPage";
            this.btnPage.Size = new System.Drawing.Size(33, 32);
            this.btnPage.Text = "页面";
            this.btnPage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine4
            // 
            this.btnLine4.Name = "btnLine4";
            this.btnLine4.Size = new System.Drawing.Size(6, 35);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(33, 32);
            this.btnSelect.Text = "参数";
            this.btnSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine5
            // 
            this.btnLine5.Name = "btnLine5";
            this.btnLine5.Size = new System.Drawing.Size(6, 35);
            // 
            // btnReset
            // 
            this.btnReset.Image = ((System.Drawing.Image)(resources.GetObject("btnReset.Image")));
            this.btnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(33, 32);
            this.btnReset.Text = "重置";
            this.btnReset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnLine6
            // 
            this.btnLine6.Name = "btnLine6";
            this.btnLine6.Size = new System.Drawing.Size(6, 40);
            this.btnLine6.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(33, 32);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRefresh.Visible = false;
            // 
            // btnLine7
            // 
            this.btnLine7.Name = "btnLine7";
            this.btnLine7.Size = new System.Drawing.Size(6, 35);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(33, 32);
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStatusLeft,
            this.toolStatusMain,
            this.lblTime});
            this.statusStrip.Location = new System.Drawing.Point(0, 337);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(879, 22);
            this.statusStrip.TabIndex = 3;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStatusLeft
            // 
            this.toolStatusLeft.Name = "toolStatusLeft";
            this.toolStatusLeft.Size = new System.Drawing.Size(29, 17);
            this.toolStatusLeft.Text = "就绪";
            // 
            // toolStatusMain
            // 
            this.toolStatusMain.Name = "toolStatusMain";
            this.toolStatusMain.Size = new System.Drawing.Size(0, 17);
            this.toolStatusMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTime
            // 
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(835, 17);
            this.lblTime.Spring = true;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(879, 43);
            this.panel1.TabIndex = 4;
            // 
            // winReport1
            // 
            this.winReport1.AccString = "1111111111111111111111111111";
            this.winReport1.CtrlObject = null;
            this.winReport1.DataMember = "";
            this.winReport1.DataSource = null;
            this.winReport1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.winReport1.DsSet = null;
            this.winReport1.FacadeURL = "";
            this.winReport1.IsSaveDataBase = true;
            this.winReport1.LinkType = Romens.RCP.NET.emLinkType.Unknown;
            this.winReport1.Location = new System.Drawing.Point(0, 78);
            this.winReport1.Name = "winReport1";
            this.winReport1.NetInfo = "";
            this.winReport1.ReportCode = null;
            this.winReport1.ReportGuid = "";
            this.winReport1.ReportName = null;
            this.winReport1.ShowButtonFilter = true;
            this.winReport1.ShowCaption = false;
            this.winReport1.ShowRowFilter = true;
            this.winReport1.Size = new System.Drawing.Size(879, 259);
            this.winReport1.SqlString = "";
            this.winReport1.SysDate = new System.DateTime(((long)(0)));
            this.winReport1.TabIndex = 5;
            this.winReport1.ToPage = "";
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 359);
            this.Controls.Add(this.winReport1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip);
            this.Name = "frmReport";
            this.Text = "报表查看";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnPreview;
        private System.Windows.Forms.ToolStripSeparator btnLine1;
        private System.Windows.Forms.ToolStripButton btnOutPut;
        private System.Windows.Forms.ToolStripSeparator btnLine2;
        private System.Windows.Forms.ToolStripButton btnProp;
        private System.Windows.Forms.ToolStripSeparator btnLine3;
        private System.Windows.Forms.ToolStripButton btnOption;
        private System.Windows.Forms.ToolStripButton btnFilter;
        private System.Windows.Forms.ToolStripButton btnPage;
        private System.Windows.Forms.ToolStripSeparator btnLine4;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripSeparator btnLine5;
        private System.Windows.Forms.ToolStripButton btnReset;
        private System.Windows.Forms.ToolStripSeparator btnLine6;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripSeparator btnLine7;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStatusLeft;
        private System.Windows.Forms.ToolStripStatusLabel toolStatusMain;
        private System.Windows.Forms.ToolStripStatusLabel lblTime;
        private System.Windows.Forms.Panel panel1;
        private Romens.Common.Win.Controls.WinReport winReport1;

    }
}
