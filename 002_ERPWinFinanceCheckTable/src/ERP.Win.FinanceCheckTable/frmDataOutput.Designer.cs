namespace ERP.Win.FinanceCheckTable
{
    partial class frmDataOutput
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.browGrid1 = new Romens.Common.Win.Controls.BrowGrid();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lab_dataSelect = new System.Windows.Forms.Label();
            this.cmbDataSelect = new System.Windows.Forms.ComboBox();
            this.cmbYW = new System.Windows.Forms.ComboBox();
            this.lblYW = new System.Windows.Forms.Label();
            this.lblJKFA = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.lblExportItem = new System.Windows.Forms.Label();
            this.cboEmportItem = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlGrid);
            this.pnlMain.Controls.Add(this.pnlTitle);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1034, 630);
            this.pnlMain.TabIndex = 0;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.browGrid1);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 66);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(1034, 564);
            this.pnlGrid.TabIndex = 10;
            // 
            // browGrid1
            // 
            this.browGrid1.CtrlObject = null;
            this.browGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browGrid1.FacadeURL = "";
            this.browGrid1.GridColor = null;
            this.browGrid1.IsAllowSelected = false;
            this.browGrid1.IsUseColumnColor = false;
            this.browGrid1.KeyField = "";
            this.browGrid1.LinkType = default(Romens.RCP.NET.emLinkType);
            this.browGrid1.Location = new System.Drawing.Point(0, 0);
            this.browGrid1.MyProperty = null;
            this.browGrid1.Name = "browGrid1";
            this.browGrid1.NetInfo = "";
            this.browGrid1.RemoteDataType = "";
            this.browGrid1.RemoteUserGuid = "";
            this.browGrid1.ShowCaption = false;
            this.browGrid1.Size = new System.Drawing.Size(1034, 564);
            this.browGrid1.SysDate = new System.DateTime(0L);
            this.browGrid1.TabIndex = 12;
            this.browGrid1.TipCaption = "";
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lab_dataSelect);
            this.pnlTitle.Controls.Add(this.cmbDataSelect);
            this.pnlTitle.Controls.Add(this.cmbYW);
            this.pnlTitle.Controls.Add(this.lblYW);
            this.pnlTitle.Controls.Add(this.lblJKFA);
            this.pnlTitle.Controls.Add(this.cmbJKFA);
            this.pnlTitle.Controls.Add(this.lblExportItem);
            this.pnlTitle.Controls.Add(this.cboEmportItem);
            this.pnlTitle.Controls.Add(this.btnExit);
            this.pnlTitle.Controls.Add(this.btnExport);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(1034, 66);
            this.pnlTitle.TabIndex = 9;
            // 
            // lab_dataSelect
            // 
            this.lab_dataSelect.AutoSize = true;
            this.lab_dataSelect.Location = new System.Drawing.Point(290, 36);
            this.lab_dataSelect.Name = "lab_dataSelect";
            this.lab_dataSelect.Size = new System.Drawing.Size(65, 12);
            this.lab_dataSelect.TabIndex = 26;
            this.lab_dataSelect.Text = "数据选择：";
            this.lab_dataSelect.Visible = false;
            // 
            // cmbDataSelect
            // 
            this.cmbDataSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataSelect.FormattingEnabled = true;
            this.cmbDataSelect.Location = new System.Drawing.Point(361, 32);
            this.cmbDataSelect.Name = "cmbDataSelect";
            this.cmbDataSelect.Size = new System.Drawing.Size(147, 20);
            this.cmbDataSelect.TabIndex = 25;
            this.cmbDataSelect.Visible = false;
            // 
            // cmbYW
            // 
            this.cmbYW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYW.FormattingEnabled = true;
            this.cmbYW.Location = new System.Drawing.Point(131, 32);
            this.cmbYW.Name = "cmbYW";
            this.cmbYW.Size = new System.Drawing.Size(147, 20);
            this.cmbYW.TabIndex = 23;
            // 
            // lblYW
            // 
            this.lblYW.AutoSize = true;
            this.lblYW.Location = new System.Drawing.Point(17, 36);
            this.lblYW.Name = "lblYW";
            this.lblYW.Size = new System.Drawing.Size(101, 12);
            this.lblYW.TabIndex = 24;
            this.lblYW.Text = "业务数据源选择：";
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(17, 10);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(113, 12);
            this.lblJKFA.TabIndex = 22;
            this.lblJKFA.Text = "凭证接口方案选择：";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(131, 7);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(147, 20);
            this.cmbJKFA.TabIndex = 21;
            // 
            // lblExportItem
            // 
            this.lblExportItem.AutoSize = true;
            this.lblExportItem.Location = new System.Drawing.Point(290, 10);
            this.lblExportItem.Name = "lblExportItem";
            this.lblExportItem.Size = new System.Drawing.Size(65, 12);
            this.lblExportItem.TabIndex = 20;
            this.lblExportItem.Text = "导出选项：";
            // 
            // cboEmportItem
            // 
            this.cboEmportItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEmportItem.FormattingEnabled = true;
            this.cboEmportItem.Items.AddRange(new object[] {
            "供应商",
            "客户",
            "人员",
            "部门",
            "供应商结算项目",
            "商品"});
            this.cboEmportItem.Location = new System.Drawing.Point(361, 7);
            this.cboEmportItem.Name = "cboEmportItem";
            this.cboEmportItem.Size = new System.Drawing.Size(147, 20);
            this.cboEmportItem.TabIndex = 19;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(628, 15);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(87, 30);
            this.btnExit.TabIndex = 18;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(536, 15);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(87, 30);
            this.btnExport.TabIndex = 17;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            // 
            // frmDataOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1034, 630);
            this.Controls.Add(this.pnlMain);
            this.Name = "frmDataOutput";
            this.Text = "";
            this.pnlMain.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblExportItem;
        private System.Windows.Forms.ComboBox cboEmportItem;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label lblYW;
        private System.Windows.Forms.ComboBox cmbYW;
        private System.Windows.Forms.Label lblJKFA;
        private System.Windows.Forms.ComboBox cmbJKFA;
        private Romens.Common.Win.Controls.BrowGrid browGrid1;
        private System.Windows.Forms.Label lab_dataSelect;
        private System.Windows.Forms.ComboBox cmbDataSelect;
    }
}
