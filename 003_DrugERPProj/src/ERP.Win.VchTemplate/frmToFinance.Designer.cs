namespace ERP.Win.VchTemplate
{
    partial class frmToFinance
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.btnFinance = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCode = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.browGrid1 = new Romens.Common.Win.Controls.BrowGrid();
            this.browGrid2 = new Romens.Common.Win.Controls.BrowGrid();
            this.btnSelectTo = new System.Windows.Forms.Button();
            this.pnlTitle.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.btnSelectTo);
            this.pnlTitle.Controls.Add(this.btnFinance);
            this.pnlTitle.Controls.Add(this.btnQuery);
            this.pnlTitle.Controls.Add(this.btnExit);
            this.pnlTitle.Controls.Add(this.btnCode);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(886, 44);
            this.pnlTitle.TabIndex = 6;
            // 
            // btnFinance
            // 
            this.btnFinance.Location = new System.Drawing.Point(14, 7);
            this.btnFinance.Name = "btnFinance";
            this.btnFinance.Size = new System.Drawing.Size(79, 27);
            this.btnFinance.TabIndex = 10;
            this.btnFinance.Text = "导至财务";
            this.btnFinance.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(368, 7);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(79, 27);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "检索";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(229, 7);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(79, 27);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // btnCode
            // 
            this.btnCode.Location = new System.Drawing.Point(453, 7);
            this.btnCode.Name = "btnCode";
            this.btnCode.Size = new System.Drawing.Size(79, 27);
            this.btnCode.TabIndex = 2;
            this.btnCode.Text = "反选项目";
            this.btnCode.UseVisualStyleBackColor = true;
            this.btnCode.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 44);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.browGrid1);
            this.splitContainer1.Panel2.Controls.Add(this.browGrid2);
            this.splitContainer1.Size = new System.Drawing.Size(886, 428);
            this.splitContainer1.SplitterDistance = 440;
            this.splitContainer1.TabIndex = 8;
            // 
            // browGrid1
            // 
            this.browGrid1.CtrlObject = null;
            this.browGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browGrid1.FacadeURL = "";
            this.browGrid1.IsAllowSelected = false;
            this.browGrid1.KeyField = "";
            this.browGrid1.LinkType = default(Romens.RCP.NET.emLinkType);
            this.browGrid1.Location = new System.Drawing.Point(0, 0);
            this.browGrid1.Name = "browGrid1";
            this.browGrid1.NetInfo = "";
            this.browGrid1.RemoteDataType = "";
            this.browGrid1.RemoteUserGuid = "";
            this.browGrid1.ShowCaption = false;
            this.browGrid1.Size = new System.Drawing.Size(440, 428);
            this.browGrid1.SysDate = new System.DateTime(0L);
            this.browGrid1.TabIndex = 8;
            this.browGrid1.TipCaption = "";
            // 
            // browGrid2
            // 
            this.browGrid2.CtrlObject = null;
            this.browGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browGrid2.FacadeURL = "";
            this.browGrid2.IsAllowSelected = false;
            this.browGrid2.KeyField = "";
            this.browGrid2.LinkType = default(Romens.RCP.NET.emLinkType);
            this.browGrid2.Location = new System.Drawing.Point(0, 0);
            this.browGrid2.Name = "browGrid2";
            this.browGrid2.NetInfo = "";
            this.browGrid2.RemoteDataType = "";
            this.browGrid2.RemoteUserGuid = "";
            this.browGrid2.ShowCaption = false;
            this.browGrid2.Size = new System.Drawing.Size(442, 428);
            this.browGrid2.SysDate = new System.DateTime(0L);
            this.browGrid2.TabIndex = 9;
            this.browGrid2.TipCaption = "";
            // 
            // btnSelectTo
            // 
            this.btnSelectTo.Location = new System.Drawing.Point(99, 7);
            this.btnSelectTo.Name = "btnSelectTo";
            this.btnSelectTo.Size = new System.Drawing.Size(124, 27);
            this.btnSelectTo.TabIndex = 11;
            this.btnSelectTo.Text = "选中记录导至财务";
            this.btnSelectTo.UseVisualStyleBackColor = true;
            // 
            // frmToFinance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 472);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlTitle);
            this.Name = "frmToFinance";
            this.Text = "业务项目导出";
            this.pnlTitle.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Button btnFinance;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnCode;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Romens.Common.Win.Controls.BrowGrid browGrid1;
        private Romens.Common.Win.Controls.BrowGrid browGrid2;
        private System.Windows.Forms.Button btnSelectTo;
    }
}
