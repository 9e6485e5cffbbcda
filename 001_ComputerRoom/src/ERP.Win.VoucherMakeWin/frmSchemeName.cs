/*
 * Modal dialog that asks for a filter scheme name. OK closes the dialog with DialogResult.OK only
 * when the trimmed name is not empty, and Cancel or Esc closes it with Cancel. The caller reads
 * SchemeName after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using Romens.Common.Win;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 过滤方案名称: 保存过滤方案时输入方案名
    /// </summary>
    public class frmSchemeName : FormBase
    {
        private TextBox txtSchemeName;
        private Button btnOK;
        private Button btnCancel;

        public frmSchemeName()
        {
            Label label = new Label();
            label.Text = "方案名称:";
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, 18);
            txtSchemeName = new TextBox();
            txtSchemeName.Name = "txtSchemeName";
            txtSchemeName.Location = new System.Drawing.Point(80, 14);
            txtSchemeName.Width = 200;
            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "确定";
            btnOK.Location = new System.Drawing.Point(124, 50);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "取消";
            // A button's DialogResult closes the modal dialog without any handler, and
            // CancelButton makes Esc do the same.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(206, 50);
            this.Controls.AddRange(new Control[] { label, txtSchemeName, btnOK, btnCancel });
            // Enter runs btnOK_Click, so the empty-name check also applies to Enter.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "过滤方案";
        }

        /// <summary>
        /// 输入的方案名称
        /// </summary>
        public string SchemeName
        {
            // Trimmed on each read: "  月结  " gives "月结" and a name of spaces only gives "".
            get { return txtSchemeName.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Returning without setting DialogResult keeps the dialog open for another try.
            if (SchemeName.Length == 0)
            {
                ShowMessage("方案名称不能为空!");
                return;
            }
            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
