namespace ERP.Win.VchTemplate
{
    partial class frmNewTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTemplateName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtMany;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbJKFA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboVchKey;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkIsVisible;
        private System.Windows.Forms.CheckBox chkIsYwCreate;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtMany = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboVchKey = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkIsVisible = new System.Windows.Forms.CheckBox();
            this.chkIsYwCreate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请输入凭证模板名称:";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Location = new System.Drawing.Point(12, 31);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new System.Drawing.Size(339, 21);
            this.txtTemplateName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(380, 108);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定(&Q)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(380, 137);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtMany
            // 
            this.txtMany.Location = new System.Drawing.Point(11, 79);
            this.txtMany.Name = "txtMany";
            this.txtMany.Size = new System.Drawing.Size(340, 21);
            this.txtMany.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "多张凭证关键字:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(174, 114);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(192, 20);
            this.cmbJKFA.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "凭证接口方案选择:";
            // 
            // cboVchKey
            // 
            this.cboVchKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVchKey.FormattingEnabled = true;
            this.cboVchKey.Location = new System.Drawing.Point(174, 140);
            this.cboVchKey.Name = "cboVchKey";
            this.cboVchKey.Size = new System.Drawing.Size(192, 20);
            this.cboVchKey.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(12, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "凭证字：";
            // 
            // chkIsVisible
            // 
            this.chkIsVisible.AutoSize = true;
            this.chkIsVisible.Location = new System.Drawing.Point(358, 36);
            this.chkIsVisible.Name = "chkIsVisible";
            this.chkIsVisible.Size = new System.Drawing.Size(72, 16);
            this.chkIsVisible.TabIndex = 10;
            this.chkIsVisible.Text = "是否显示";
            this.chkIsVisible.UseVisualStyleBackColor = true;
            // 
            // chkIsYwCreate
            // 
            this.chkIsYwCreate.AutoSize = true;
            this.chkIsYwCreate.Location = new System.Drawing.Point(358, 81);
            this.chkIsYwCreate.Name = "chkIsYwCreate";
            this.chkIsYwCreate.Size = new System.Drawing.Size(108, 16);
            this.chkIsYwCreate.TabIndex = 11;
            this.chkIsYwCreate.Text = "按业务日期生成";
            this.chkIsYwCreate.UseVisualStyleBackColor = true;
            // 
            // frmNewTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 174);
            this.Controls.Add(this.chkIsYwCreate);
            this.Controls.Add(this.chkIsVisible);
            this.Controls.Add(this.cboVchKey);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbJKFA);
            this.Controls.Add(this.txtMany);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtTemplateName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewTemplate";
            this.Text = "模板名称";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
