namespace ERP.Win.FinanceCheckTable
{
    partial class frmDataImport
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPZZ = new System.Windows.Forms.Button();
            this.btnKM = new System.Windows.Forms.Button();
            this.lblJKFA = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.grpSeparator = new System.Windows.Forms.GroupBox();
            this.btnHSXM = new System.Windows.Forms.Button();
            this.btnCurrenty = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnPZZ
            // 
            this.btnPZZ.Location = new System.Drawing.Point(240, 117);
            this.btnPZZ.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnPZZ.Name = "btnPZZ";
            this.btnPZZ.Size = new System.Drawing.Size(130, 45);
            this.btnPZZ.TabIndex = 2;
            this.btnPZZ.Text = "凭证字导入";
            this.btnPZZ.UseVisualStyleBackColor = true;
            // 
            // btnKM
            // 
            this.btnKM.Location = new System.Drawing.Point(380, 117);
            this.btnKM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnKM.Name = "btnKM";
            this.btnKM.Size = new System.Drawing.Size(130, 45);
            this.btnKM.TabIndex = 3;
            this.btnKM.Text = "科目导入";
            this.btnKM.UseVisualStyleBackColor = true;
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(18, 38);
            this.lblJKFA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(161, 18);
            this.lblJKFA.TabIndex = 9;
            this.lblJKFA.Text = "凭证接口方案选择:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(204, 33);
            this.cmbJKFA.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(444, 26);
            this.cmbJKFA.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(518, 117);
            this.btnExit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(130, 45);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // grpSeparator
            // 
            this.grpSeparator.Location = new System.Drawing.Point(-2, 84);
            this.grpSeparator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpSeparator.Name = "grpSeparator";
            this.grpSeparator.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpSeparator.Size = new System.Drawing.Size(706, 12);
            this.grpSeparator.TabIndex = 11;
            this.grpSeparator.TabStop = false;
            // 
            // btnHSXM
            // 
            this.btnHSXM.Location = new System.Drawing.Point(18, 111);
            this.btnHSXM.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnHSXM.Name = "btnHSXM";
            this.btnHSXM.Size = new System.Drawing.Size(160, 57);
            this.btnHSXM.TabIndex = 1;
            this.btnHSXM.Text = "核算项目对应";
            this.btnHSXM.UseVisualStyleBackColor = true;
            // 
            // btnCurrenty
            // 
            this.btnCurrenty.Location = new System.Drawing.Point(294, 193);
            this.btnCurrenty.Margin = new System.Windows.Forms.Padding(4);
            this.btnCurrenty.Name = "btnCurrenty";
            this.btnCurrenty.Size = new System.Drawing.Size(130, 45);
            this.btnCurrenty.TabIndex = 12;
            this.btnCurrenty.Text = "币别导入";
            this.btnCurrenty.UseVisualStyleBackColor = true;
            this.btnCurrenty.Visible = false;
            // 
            // frmDataImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 184);
            this.Controls.Add(this.btnCurrenty);
            this.Controls.Add(this.btnHSXM);
            this.Controls.Add(this.grpSeparator);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblJKFA);
            this.Controls.Add(this.cmbJKFA);
            this.Controls.Add(this.btnKM);
            this.Controls.Add(this.btnPZZ);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataImport";
            this.Text = "财务数据导入";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
     
    }
}
