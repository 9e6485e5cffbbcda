/*
 * A dialog that collects a voucher template's name, multi-voucher keyword, interface scheme,
 * voucher type and two flags, and hands them back through public properties. On Load, Init fetches
 * the schemes through NetAccesser and binds them to cmbJKFA. Selecting a scheme fires
 * cmbJKFA_SelectedIndexChanged, which queries that scheme's voucher types and rebinds cboVchKey.
 * In Modify mode the caller sets TemplateName, TemplateMany, the flags and the Old* GUIDs before
 * showing the form, and Init preselects the matching rows. OK validates the input, copies the
 * control values into the properties and sets DialogResult.OK for the caller to read after the
 * dialog closes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.VchTemplate
{
    public partial class frmNewTemplate : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// Chooses Init's branch. New applies defaults and Modify loads the passed-in values. Any
        /// other value, including the default None, only fills the scheme combo.
        /// </summary>
        public ButtonTypeEnum ButtonStatus { get { return buttonStatus; } set { buttonStatus = value; } }
        ButtonTypeEnum buttonStatus = ButtonTypeEnum.None;
        /// <summary>
        /// 凭证关键字集合
        /// </summary>
        DataTable dtPzz = new DataTable();
        public frmNewTemplate()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.frmNewTemplate_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.txtTemplateName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTemplateName_KeyDown);
            // Wired here rather than in Init, so the handler already runs when Init binds cmbJKFA
            // and selects its first row.
            this.cmbJKFA.SelectedIndexChanged += new System.EventHandler(this.cmbJKFA_SelectedIndexChanged); //凭证接口方案选择更换事件
        }

        /// <summary>
        /// 凭证接口选择更换调出凭证字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbJKFA_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbJKFA.SelectedValue != null)
                {
                    DataRowView rv = cmbJKFA.SelectedItem as DataRowView;
                    // This also overwrites the public VoucherSettingGuid on every selection
                    // change, before OK runs.
                    VoucherSettingGuid = rv[cmbJKFA.ValueMember].ToString();
                    dtPzz = GetVoucherTypeByGuid(VoucherSettingGuid);
                }
                else
                {
                    // With no scheme selected, an empty GUID is passed, so the list is rebuilt
                    // rather than left holding the previous scheme's types.
                    VoucherSettingGuid = "";
                    dtPzz = GetVoucherTypeByGuid(VoucherSettingGuid);
                }

                // DisplayMember and ValueMember are set before DataSource, so the new binding uses
                // these columns from the start.
                cboVchKey.DisplayMember = "NAME";
                cboVchKey.ValueMember = "GUID";
                cboVchKey.DataSource = dtPzz;
                // Defaults to the first voucher type. In Modify mode Init later replaces this with
                // the OldGroupGuid row if one matches.
                if (cboVchKey.Items.Count > 0) cboVchKey.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // On a failed query only a message is shown, and cboVchKey keeps whatever binding
                // it had before.
                ShowMessage(ex.Message);
            }
        }

        private void frmNewTemplate_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void txtTemplateName_KeyDown(object sender, KeyEventArgs e)
        {
            SetKey(e);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);

            string sql = @"SELECT GUID,CODE,NAME FROM VOUCHERINTERFACESETTING ORDER BY CODE";
            DataTable dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting", sql) as DataTable;

            this.cmbJKFA.DisplayMember = "NAME";
            this.cmbJKFA.ValueMember = "GUID";
            this.cmbJKFA.DataSource = dt;
            // Selecting index 0 fires the handler and fills cboVchKey. This must happen before the
            // Modify loops below, which search both combos.
            if (cmbJKFA.Items.Count > 0) cmbJKFA.SelectedIndex = 0;
            //状态
            if (ButtonStatus == ButtonTypeEnum.New)
            {
                txtTemplateName.Focus();
                txtTemplateName.Select();
                this.Text = this.Text + "--新增";
                chkIsVisible.Checked = true;
                chkIsYwCreate.Checked = false;
            }
            else if (ButtonStatus == ButtonTypeEnum.Modify)
            {
                txtTemplateName.Text = TemplateName;
                txtMany.Text = TemplateMany;
                chkIsVisible.Checked = IsVisible;
                chkIsYwCreate.Checked = IsOperationDate;
                //设置接口方案选择
                for (int i = 0; i < cmbJKFA.Items.Count; i++)
                {
                    DataRow row = (cmbJKFA.Items[i] as DataRowView).Row;
                    if (row[cmbJKFA.ValueMember].ToString() == OldVoucherSettingGuid)
                    {
                        // Selecting the old scheme fires the handler again and reloads cboVchKey
                        // with that scheme's types, so the next loop searches the right list. With
                        // no match, the first scheme stays selected.
                        this.cmbJKFA.SelectedIndex = i;
                        break;
                    }
                }

                //获取凭证字修改
                for (int i = 0; i < cboVchKey.Items.Count; i++)
                {
                    DataRow row = (cboVchKey.Items[i] as DataRowView).Row;
                    if (row[cboVchKey.ValueMember].ToString() == OldGroupGuid)
                    {
                        // With no match, the first voucher type chosen by the handler stays
                        // selected.
                        this.cboVchKey.SelectedIndex = i;
                        break;
                    }
                }
                txtTemplateName.Focus();
                txtTemplateName.Select();
                this.Text = this.Text + "--修改";
            }
        }

        /// <summary>
        /// 根据接口获取凭证字
        /// </summary>
        /// <param name="settingGuid"></param>
        /// <returns></returns>
        private DataTable GetVoucherTypeByGuid(string settingGuid)
        {
            // Null becomes empty, and each apostrophe is doubled so the value stays inside the SQL
            // literal; for example a'b is sent as 'a''b'.
            string sql = @"SELECT GUID,CODE,NAME FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + (settingGuid ?? "").Replace("'", "''") + "' ORDER BY CODE";
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            DataTable dt = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", sql) as DataTable;
            return dt;
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void OK()
        {
            // The check trims the name, so a name of only spaces is rejected. The value stored on
            // the next line is the untrimmed text, however.
            if (this.txtTemplateName.Text.Trim().Length == 0)
            {
                ShowMessage("凭证模板名称不能为空！");
                return;
            }
            this.TemplateName = txtTemplateName.Text;
            this.TemplateMany = txtMany.Text;
            // A null SelectedValue means no row is selected, and the GUID is then stored as an
            // empty string rather than null.
            if (cmbJKFA.SelectedValue != null)
            {
                DataRowView rvJKFA = cmbJKFA.SelectedItem as DataRowView;
                this.VoucherSettingGuid = rvJKFA[cmbJKFA.ValueMember].ToString();
            }
            else
            {
                this.VoucherSettingGuid = "";
            }

            if (cboVchKey.SelectedValue != null)
            {

                DataRowView rvPZZBH = cboVchKey.SelectedItem as DataRowView;
                this.GroupGuid = rvPZZBH[cboVchKey.ValueMember].ToString();
            }
            else
            {
                this.GroupGuid = "";
            }
            this.IsVisible = chkIsVisible.Checked;
            this.IsOperationDate = chkIsYwCreate.Checked;
            // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to the
            // caller. An empty name returns earlier and leaves the dialog open.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel()
        {
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 键盘
        /// </summary>
        /// <param name="e"></param>
        private void SetKey(KeyEventArgs e)
        {
            // Enter runs the same validation as the OK button. Any other key is ignored.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    OK();
                    break;
                case Keys.Escape:
                    Cancel();
                    break;
            }
        }
        public string TemplateName { get; set; }
        public string TemplateMany { get; set; }
        /// <summary>
        /// 凭证接口方案
        /// </summary>
        public string VoucherSettingGuid { get; set; }
        /// <summary>
        /// 组标识
        /// </summary>
        public string GroupGuid { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// 按业务时间生成
        /// </summary>
        public bool IsOperationDate { get; set; }

        /// <summary>
        /// These are inputs that Init reads only in Modify mode to preselect rows.
        /// VoucherSettingGuid and GroupGuid are the outputs written back by OK.
        /// </summary>
        public string OldVoucherSettingGuid { get; set; }
        public string OldGroupGuid { get; set; }
    }
}
