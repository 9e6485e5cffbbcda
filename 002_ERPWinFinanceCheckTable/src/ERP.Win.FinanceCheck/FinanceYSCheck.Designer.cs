namespace ERP.Win.FinanceCheck
{
    partial class FinanceYSCheck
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdjust = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.txtSP = new Romens.Common.Win.Controls.RmText();
            this.lblToPeriod = new System.Windows.Forms.Label();
            this.txtToPeriod = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFromPeriod = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFromYear = new System.Windows.Forms.NumericUpDown();
            this.lblFromYear = new System.Windows.Forms.Label();
            this.lblJKFA = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtToPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromYear)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblJKFA);
            this.panel1.Controls.Add(this.cmbJKFA);
            this.panel1.Controls.Add(this.btnAdjust);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Controls.Add(this.txtSP);
            this.panel1.Controls.Add(this.lblToPeriod);
            this.panel1.Controls.Add(this.txtToPeriod);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtFromPeriod);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtFromYear);
            this.panel1.Controls.Add(this.lblFromYear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1019, 31);
            this.panel1.TabIndex = 0;
            // 
            // btnAdjust
            // 
            this.btnAdjust.Location = new System.Drawing.Point(501, 3);
            this.btnAdjust.Name = "btnAdjust";
            this.btnAdjust.Size = new System.Drawing.Size(75, 23);
            this.btnAdjust.TabIndex = 9;
            this.btnAdjust.Text = "调整";
            this.btnAdjust.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(420, 3);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.TabIndex = 1;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            // 
            // txtSP
            // 
            this.txtSP.AimField = "";
            this.txtSP.AttachInfo = "";
            this.txtSP.AttachWhere = "";
            this.txtSP.AutoTab = true;
            this.txtSP.Caption = "商品:";
            this.txtSP.CaptionWidth = 40;
            this.txtSP.Code = "";
            this.txtSP.CtrlObject = null;
            this.txtSP.DataSelectType = "";
            this.txtSP.DefaultValue = "";
            this.txtSP.FacadeURL = null;
            this.txtSP.FieldName = "";
            this.txtSP.GUID = "";
            this.txtSP.HelpCodeName = "";
            this.txtSP.HideCols = "";
            this.txtSP.IsMust = false;
            this.txtSP.IsSpaceAllSelect = false;
            this.txtSP.ItemName = "";
            this.txtSP.LinkType = Romens.RCP.NET.emLinkType.None;
            this.txtSP.Location = new System.Drawing.Point(822, 6);
            this.txtSP.MaxLength = 32767;
            this.txtSP.Multiline = false;
            this.txtSP.MultiSelectStyle = 0;
            this.txtSP.Name = "txtSP";
            this.txtSP.NetInfo = "";
            this.txtSP.NextControl = "";
            this.txtSP.OriGuid = "";
            this.txtSP.OriValue = "";
            this.txtSP.QuoteColumns = "";
            this.txtSP.QuoteValues = "";
            this.txtSP.RefreshType = Romens.Common.Win.Controls.emRefreshType.Always;
            this.txtSP.Relation = "";
            this.txtSP.SelectCode = "";
            this.txtSP.SelectGuid = "";
            this.txtSP.SelectName = "";
            this.txtSP.SelectOther = "";
            this.txtSP.SelectSQL = "";
            this.txtSP.SelectValueOther = "";
            this.txtSP.Size = new System.Drawing.Size(172, 20);
            this.txtSP.SysDate = new System.DateTime(((long)(0)));
            this.txtSP.TabIndex = 0;
            this.txtSP.TextBoxEnabled = true;
            this.txtSP.Type = Romens.Common.Win.Controls.emTextBoxType.None;
            this.txtSP.UpdateReadOnly = "";
            this.txtSP.Upperlower = "";
            this.txtSP.Value = "";
            this.txtSP.Visible = false;
            // 
            // lblToPeriod
            // 
            this.lblToPeriod.AutoSize = true;
            this.lblToPeriod.Location = new System.Drawing.Point(379, 8);
            this.lblToPeriod.Name = "lblToPeriod";
            this.lblToPeriod.Size = new System.Drawing.Size(17, 12);
            this.lblToPeriod.TabIndex = 6;
            this.lblToPeriod.Text = "月";
            // 
            // txtToPeriod
            // 
            this.txtToPeriod.Location = new System.Drawing.Point(321, 4);
            this.txtToPeriod.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtToPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtToPeriod.Name = "txtToPeriod";
            this.txtToPeriod.Size = new System.Drawing.Size(50, 21);
            this.txtToPeriod.TabIndex = 2;
            this.txtToPeriod.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(869, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "期到";
            this.label2.Visible = false;
            // 
            // txtFromPeriod
            // 
            this.txtFromPeriod.Location = new System.Drawing.Point(811, 7);
            this.txtFromPeriod.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtFromPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtFromPeriod.Name = "txtFromPeriod";
            this.txtFromPeriod.Size = new System.Drawing.Size(50, 21);
            this.txtFromPeriod.TabIndex = 1;
            this.txtFromPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtFromPeriod.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(782, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "从";
            this.label1.Visible = false;
            // 
            // txtFromYear
            // 
            this.txtFromYear.Location = new System.Drawing.Point(243, 4);
            this.txtFromYear.Maximum = new decimal(new int[] {
            2200,
            0,
            0,
            0});
            this.txtFromYear.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.txtFromYear.Name = "txtFromYear";
            this.txtFromYear.Size = new System.Drawing.Size(52, 21);
            this.txtFromYear.TabIndex = 0;
            this.txtFromYear.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // lblFromYear
            // 
            this.lblFromYear.AutoSize = true;
            this.lblFromYear.Location = new System.Drawing.Point(301, 8);
            this.lblFromYear.Name = "lblFromYear";
            this.lblFromYear.Size = new System.Drawing.Size(17, 12);
            this.lblFromYear.TabIndex = 0;
            this.lblFromYear.Text = "年";
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(10, 9);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(59, 12);
            this.lblJKFA.TabIndex = 13;
            this.lblJKFA.Text = "接口方案:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(75, 5);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(161, 20);
            this.cmbJKFA.TabIndex = 12;
            // 
            // FinanceYSCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "FinanceYSCheck";
            this.Size = new System.Drawing.Size(1019, 32);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtToPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromYear)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnQuery;
        private Romens.Common.Win.Controls.RmText txtSP;
        private System.Windows.Forms.Label lblToPeriod;
        private System.Windows.Forms.NumericUpDown txtToPeriod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown txtFromPeriod;
        private System.Windows.Forms.NumericUpDown txtFromYear;
        private System.Windows.Forms.Label lblFromYear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAdjust;
        private System.Windows.Forms.Label lblJKFA;
        private System.Windows.Forms.ComboBox cmbJKFA;
    }
}
