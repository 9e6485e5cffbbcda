/*
 * Edits one entry of voucher template VCHGUID: its direction, account, amount, foreign-amount and
 * quantity formulas, options, and the accounting items the chosen account carries. Init loads the
 * interface setting's accounts, the setting's up to ten value columns, and the entry's saved
 * items, and fills the controls from TranInfo when ButtonStatus is View. ShowItems rebuilds the
 * item grid each time the account changes. OK validates the input, copies TranInfo with the edited
 * values and item list, and posts it to SaveVchTemplateEntry. The caller sets VCHGUID,
 * VoucherSettingGuid, TranInfo and ButtonStatus before showing the form.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// 凭证模板--新增/修改一条模板分录(V_VchTemplateEntry)及其核算项目(V_VchTemplateItem)
    /// </summary>
    public partial class frmTemplateSetting : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// Init fills the fields from TranInfo only for View, and OK sends IsNew "1" only for New.
        /// </summary>
        public ButtonTypeEnum ButtonStatus { get { return buttonStatus; } set { buttonStatus = value; } }
        ButtonTypeEnum buttonStatus = ButtonTypeEnum.None;
        /// <summary>
        /// 凭证模板(V_VchTemplate.FID)
        /// </summary>
        public string VCHGUID { get; set; }
        /// <summary>
        /// 模板的凭证接口方案: 科目表与核算项目取自它
        /// </summary>
        public string VoucherSettingGuid { get; set; }
        /// <summary>
        /// 分录(键见 frmMain.GetVchTemplateTranInfo)
        /// </summary>
        public Hashtable TranInfo { get { return tranInfo; } set { tranInfo = value; } }
        /// <summary>
        /// OK copies this table before changing any keys, so the caller's TranInfo keeps its old
        /// values after a save.
        /// </summary>
        Hashtable tranInfo = new Hashtable();

        /// <summary>
        /// 方案的科目表
        /// </summary>
        DataTable dtAccount = new DataTable();
        /// <summary>
        /// 分录已存的核算项目
        /// </summary>
        DataTable dtSavedItem = new DataTable();
        /// <summary>
        /// 所选科目的核算项目: FAcctID 科目的第n个项目, FAISID 项目类别, 核算项目, 取值项目(方案核算项目的取值列), 固定值
        /// </summary>
        DataTable dtItem = new DataTable();
        /// <summary>
        /// 方案的核算项目: No 序号, Name 单据上的取值列
        /// </summary>
        DataTable dtClass = new DataTable();

        public frmTemplateSetting()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.frmTemplateSetting_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        private void frmTemplateSetting_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OK();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void cboAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowItems();
        }

        /// <summary>
        /// 初始化: 方案的科目与核算项目, 分录的值
        /// </summary>
        private void Init()
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            string setting = (VoucherSettingGuid ?? "").Replace("'", "''");
            // Ten numbered groups of flag, code and name describe which of an account's item slots
            // are used; ShowItems reads them by slot number 1 to 10.
            string classes = "ISCLASS1,ISCLASS2,ISCLASS3,ISCLASS4,ISCLASS5,ISCLASS6,ISCLASS7,ISCLASS8,ISCLASS9,ISCLASS10,"
                + "CLASSCODE1,CLASSCODE2,CLASSCODE3,CLASSCODE4,CLASSCODE5,CLASSCODE6,CLASSCODE7,CLASSCODE8,CLASSCODE9,CLASSCODE10,"
                + "CLASSNAME1,CLASSNAME2,CLASSNAME3,CLASSNAME4,CLASSNAME5,CLASSNAME6,CLASSNAME7,CLASSNAME8,CLASSNAME9,CLASSNAME10";
            // Only accounts whose ORGGUID equals the setting are loaded; the extra "科目" column
            // shows "CODE NAME" in the combo.
            dtAccount = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable",
                "SELECT GUID,CODE,NAME," + classes + " FROM Account_ORG WHERE ORGGUID='" + setting + "' ORDER BY CODE") as DataTable ?? new DataTable();
            dtAccount.Columns.Add("科目", typeof(string));
            foreach (DataRow row in dtAccount.Rows)
                row["科目"] = row["CODE"] + " " + row["NAME"];

            DataTable dtSetting = na.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting",
                "SELECT * FROM VOUCHERINTERFACESETTING WHERE GUID='" + setting + "'") as DataTable;
            // dtClass keeps only the non-empty FCLASSNAMEn values from the setting's first row,
            // with n as No, so the numbers can have gaps. For example, names in slots 1 and 3 give
            // rows (1, a) and (3, c). The value-column combo gets an empty first choice followed
            // by these names.
            dtClass.Columns.Add("No", typeof(int));
            dtClass.Columns.Add("Name", typeof(string));
            colVchID.Items.Add("");
            // If the setting returns no row, dtClass stays empty and the only choice is blank, so
            // every item then needs a fixed value to pass OK.
            for (int i = 1; dtSetting != null && dtSetting.Rows.Count > 0 && i <= 10; i++)
            {
                if (dtSetting.Rows[0]["FCLASSNAME" + i].ToString().Length > 0)
                {
                    dtClass.Rows.Add(i, dtSetting.Rows[0]["FCLASSNAME" + i].ToString());
                    colVchID.Items.Add(dtSetting.Rows[0]["FCLASSNAME" + i].ToString());
                }
            }

            dtItem.Columns.Add("FAcctID", typeof(int));
            dtItem.Columns.Add("FAISID", typeof(string));
            dtItem.Columns.Add("核算项目", typeof(string));
            dtItem.Columns.Add("取值项目", typeof(string));
            dtItem.Columns.Add("固定值", typeof(string));
            // With AutoGenerateColumns off, the grid shows only the three designer columns bound
            // by DataPropertyName, and FAcctID and FAISID stay hidden in the table.
            dgvItem.AutoGenerateColumns = false;
            dgvItem.DataSource = dtItem;

            // These are the entry's saved items: FAcctID is the account's slot number matched in
            // ShowItems, and FVchID is a dtClass No. When TranInfo has no FEntryID, the key
            // becomes an empty string.
            dtSavedItem = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable",
                "SELECT FAcctID,FVchID,FFixed FROM V_VchTemplateItem WHERE FID='" + (VCHGUID ?? "").Replace("'", "''")
                + "' AND FEntryID='" + Convert.ToString(TranInfo["FEntryID"]).Replace("'", "''") + "'") as DataTable ?? new DataTable();

            cboAccount.DisplayMember = "科目";
            cboAccount.ValueMember = "GUID";
            cboAccount.DataSource = dtAccount;
            // A new entry starts with no account selected; for an existing entry, SelectedValue is
            // set below from TranInfo.
            cboAccount.SelectedIndex = -1;
            if (ButtonStatus == ButtonTypeEnum.View)
            {
                this.Text = this.Text + "--修改";
                // A "Derection" of "1" means credit; any other value selects debit.
                rbCredit.Checked = Convert.ToString(TranInfo["Derection"]) == "1";
                rbDebit.Checked = !rbCredit.Checked;
                cboAccount.SelectedValue = Convert.ToString(TranInfo["AccountGuid"]);
                txtAmount.Text = Convert.ToString(TranInfo["AmountFormula"]);
                txtForAmount.Text = Convert.ToString(TranInfo["ForAmountFormula"]);
                txtQuantity.Text = Convert.ToString(TranInfo["QuantityFormula"]);
                txtSummary.Text = Convert.ToString(TranInfo["FHeadExpDesc"]);
                txtAcctSrc.Text = Convert.ToString(TranInfo["FAcctSrc"]);
                txtManyEntryKey.Text = Convert.ToString(TranInfo["ManyEntryKey"]);
                chkAuto.Checked = IsTrue(TranInfo["FAuto"]);
                chkBillBody.Checked = IsTrue(TranInfo["FBillBody"]);
                chkSelectNext.Checked = IsTrue(TranInfo["IsSelectNextAccount"]);
                chkHasNext.Checked = IsTrue(TranInfo["HasNextAccount"]);
                chkMultiItem.Checked = IsTrue(TranInfo["ISMULTIITEM"]);
            }
            else
            {
                this.Text = this.Text + "--新增";
                rbDebit.Checked = true;
            }
            // The handler is attached only after the initial account is set, so the selection
            // changes made above do not rebuild the grid; ShowItems is then called once
            // explicitly.
            this.cboAccount.SelectedIndexChanged += new System.EventHandler(this.cboAccount_SelectedIndexChanged);
            ShowItems();
        }

        /// <summary>
        /// 所选科目挂的核算项目; 已存的取值项目与固定值带出, 其余默认取方案的同序号项目
        /// </summary>
        private void ShowItems()
        {
            // The grid is rebuilt from scratch on every account change, so values typed for the
            // previous account are discarded.
            dtItem.Rows.Clear();
            DataRowView account = cboAccount.SelectedItem as DataRowView;
            // With no account selected, the loop does not run and the grid stays empty.
            for (int i = 1; account != null && i <= 10; i++)
            {
                if (!IsTrue(account["ISCLASS" + i]))
                    continue;
                // By default, the value column is the setting's item with the same slot number, or
                // blank when the setting has no name in that slot.
                DataRow row = dtItem.Rows.Add(i, account["CLASSCODE" + i].ToString(), account["CLASSNAME" + i].ToString(), ClassName(i), "");
                // Saved values for the same slot override the defaults; the filter reads, for
                // example, "FAcctID=3".
                foreach (DataRow saved in dtSavedItem.Select("FAcctID=" + i))
                {
                    // A saved FVchID can point to a different slot than FAcctID, and a DBNull
                    // FVchID shows as blank.
                    row["取值项目"] = ClassName(saved["FVchID"]);
                    row["固定值"] = saved["FFixed"].ToString();
                }
            }
        }

        /// <summary>
        /// 确定: 校验后经服务器保存分录
        /// </summary>
        private void OK()
        {
            // EndEdit commits a grid cell that is still being edited, so dtItem holds the typed
            // value.
            dgvItem.EndEdit();
            DataRowView account = cboAccount.SelectedItem as DataRowView;
            if (account == null)
            {
                ShowMessage("科目不能为空！");
                return;
            }
            if (txtAmount.Text.Trim().Length == 0)
            {
                ShowMessage("取单据公式不能为空！");
                return;
            }
            ArrayList items = new ArrayList();
            foreach (DataRow row in dtItem.Rows)
            {
                // Maps the chosen value-column name back to its No in dtClass; quotes are doubled
                // for the filter expression.
                DataRow[] source = dtClass.Select("Name='" + row["取值项目"].ToString().Replace("'", "''") + "'");
                // Each item needs either a value column or a fixed value; the first item that has
                // neither stops the save.
                if (source.Length == 0 && row["固定值"].ToString().Trim().Length == 0)
                {
                    ShowMessage("核算项目'" + row["核算项目"] + "'没有取值项目或固定值！");
                    return;
                }
                Hashtable item = new Hashtable();
                item["FAcctID"] = row["FAcctID"];
                // With no matching value column, FVchID falls back to the item's own slot. For
                // example, slot 2 with fixed value "X" saves FAcctID 2, FVchID 2 and FFixed "X",
                // while a column found at No 3 saves FVchID 3.
                item["FVchID"] = source.Length == 0 ? row["FAcctID"] : source[0]["No"];
                item["FFixed"] = row["固定值"].ToString().Trim();
                item["FAISID"] = row["FAISID"];
                items.Add(item);
            }

            Hashtable ht = new Hashtable(TranInfo);
            ht["FID"] = VCHGUID;
            ht["IsNew"] = ButtonStatus == ButtonTypeEnum.New ? "1" : "0";
            // The direction is stored as 1 for credit and 0 for debit, matching how Init reads
            // "Derection".
            ht["Derection"] = rbCredit.Checked ? 1 : 0;
            ht["AccountGuid"] = account["GUID"].ToString();
            ht["AccountCode"] = account["CODE"].ToString();
            ht["AmountFormula"] = txtAmount.Text.Trim();
            ht["ForAmountFormula"] = txtForAmount.Text.Trim();
            ht["QuantityFormula"] = txtQuantity.Text.Trim();
            ht["FHeadExpDesc"] = txtSummary.Text.Trim();
            ht["FAcctSrc"] = txtAcctSrc.Text.Trim();
            ht["ManyEntryKey"] = txtManyEntryKey.Text.Trim();
            // FAuto and FBillBody are sent as integers and the other flags as the strings "1" or
            // "0"; IsTrue in Init reads both forms.
            ht["FAuto"] = chkAuto.Checked ? 1 : 0;
            ht["FBillBody"] = chkBillBody.Checked ? 1 : 0;
            ht["IsSelectNextAccount"] = chkSelectNext.Checked ? "1" : "0";
            ht["HasNextAccount"] = chkHasNext.Checked ? "1" : "0";
            ht["ISMULTIITEM"] = chkMultiItem.Checked ? "1" : "0";
            ht["Items"] = items;

            NetAccesser na = new NetAccesser(facadeURL, linkType);
            object result = na.DoPostBack("Voucher", PublicString.UserGuid, "SaveVchTemplateEntry", ht);
            // As in the other dialogs, a transport error comes first, a non-empty reply is an
            // error message, and only an empty reply closes the form with OK.
            string errResult = na.HasError ? na.Error.Message : result.ToString();
            if (errResult.Length > 0)
            {
                ShowMessage("保存分录失败！" + errResult);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 方案第n个核算项目的取值列; 没有时为""
        /// </summary>
        private string ClassName(object no)
        {
            // DBNull gives ""; otherwise the value is converted to an int and looked up by No, and
            // a number with no name also gives "".
            DataRow[] rows = no is DBNull ? new DataRow[0] : dtClass.Select("No=" + Convert.ToInt32(no));
            return rows.Length == 0 ? "" : rows[0]["Name"].ToString();
        }

        private static bool IsTrue(object value)
        {
            // Accepts "1" or "true" in any case; null and DBNull convert to "" and count as false.
            string text = Convert.ToString(value).ToUpper();
            return text == "1" || text == "TRUE";
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel pnlFields;
        private System.Windows.Forms.Panel pnlDirection;
        private System.Windows.Forms.RadioButton rbDebit;
        private System.Windows.Forms.RadioButton rbCredit;
        private System.Windows.Forms.ComboBox cboAccount;
        private System.Windows.Forms.TextBox txtAmount;
        private System.Windows.Forms.TextBox txtForAmount;
        private System.Windows.Forms.TextBox txtQuantity;
        private System.Windows.Forms.TextBox txtSummary;
        private System.Windows.Forms.TextBox txtAcctSrc;
        private System.Windows.Forms.TextBox txtManyEntryKey;
        private System.Windows.Forms.FlowLayoutPanel pnlOptions;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.CheckBox chkBillBody;
        private System.Windows.Forms.CheckBox chkSelectNext;
        private System.Windows.Forms.CheckBox chkHasNext;
        private System.Windows.Forms.CheckBox chkMultiItem;
        private System.Windows.Forms.DataGridView dgvItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItemName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colVchID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFixed;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the fields as a two-column table: the loop puts caption i in column 0 and input
        /// i in column 1 of row i and gives input i TabIndex i, so btnOK and btnCancel, at 100 and
        /// 101, follow every field.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFields = new System.Windows.Forms.TableLayoutPanel();
            this.pnlDirection = new System.Windows.Forms.Panel();
            this.rbDebit = new System.Windows.Forms.RadioButton();
            this.rbCredit = new System.Windows.Forms.RadioButton();
            this.cboAccount = new System.Windows.Forms.ComboBox();
            this.txtAmount = new System.Windows.Forms.TextBox();
            this.txtForAmount = new System.Windows.Forms.TextBox();
            this.txtQuantity = new System.Windows.Forms.TextBox();
            this.txtSummary = new System.Windows.Forms.TextBox();
            this.txtAcctSrc = new System.Windows.Forms.TextBox();
            this.txtManyEntryKey = new System.Windows.Forms.TextBox();
            this.pnlOptions = new System.Windows.Forms.FlowLayoutPanel();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.chkBillBody = new System.Windows.Forms.CheckBox();
            this.chkSelectNext = new System.Windows.Forms.CheckBox();
            this.chkHasNext = new System.Windows.Forms.CheckBox();
            this.chkMultiItem = new System.Windows.Forms.CheckBox();
            this.dgvItem = new System.Windows.Forms.DataGridView();
            this.colItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVchID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFixed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // 方向
            // 
            this.rbDebit.Location = new System.Drawing.Point(0, 2);
            this.rbDebit.Name = "rbDebit";
            this.rbDebit.Size = new System.Drawing.Size(70, 20);
            this.rbDebit.Text = "借方";
            this.rbCredit.Location = new System.Drawing.Point(80, 2);
            this.rbCredit.Size = new System.Drawing.Size(70, 20);
            this.rbCredit.Name = "rbCredit";
            this.rbCredit.Text = "贷方";
            this.pnlDirection.Controls.Add(this.rbDebit);
            this.pnlDirection.Controls.Add(this.rbCredit);
            this.pnlDirection.Name = "pnlDirection";
            this.pnlDirection.Size = new System.Drawing.Size(200, 24);
            // 
            // 科目
            // 
            this.cboAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccount.Name = "cboAccount";
            // 
            // 选项
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Text = "自动计算";
            this.chkBillBody.AutoSize = true;
            this.chkBillBody.Name = "chkBillBody";
            this.chkBillBody.Text = "取明细";
            this.chkSelectNext.AutoSize = true;
            this.chkSelectNext.Name = "chkSelectNext";
            this.chkSelectNext.Text = "选择下级科目";
            this.chkHasNext.AutoSize = true;
            this.chkHasNext.Name = "chkHasNext";
            this.chkHasNext.Text = "有下级科目";
            this.chkMultiItem.AutoSize = true;
            this.chkMultiItem.Name = "chkMultiItem";
            this.chkMultiItem.Text = "多方核算";
            this.pnlOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkAuto, this.chkBillBody, this.chkSelectNext, this.chkHasNext, this.chkMultiItem});
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(420, 26);
            // 
            // dgvItem: 科目的核算项目
            // 
            this.colItemName.DataPropertyName = "核算项目";
            this.colItemName.HeaderText = "核算项目";
            this.colItemName.Name = "colItemName";
            this.colItemName.ReadOnly = true;
            this.colVchID.DataPropertyName = "取值项目";
            this.colVchID.HeaderText = "取值项目";
            this.colVchID.Name = "colVchID";
            this.colFixed.DataPropertyName = "固定值";
            this.colFixed.HeaderText = "固定值";
            this.colFixed.Name = "colFixed";
            this.dgvItem.AllowUserToAddRows = false;
            this.dgvItem.AllowUserToDeleteRows = false;
            this.dgvItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItemName, this.colVchID, this.colFixed});
            this.dgvItem.Name = "dgvItem";
            this.dgvItem.Size = new System.Drawing.Size(420, 110);
            // 
            // pnlFields: 每行一个标题与输入框
            // 
            this.pnlFields.ColumnCount = 2;
            this.pnlFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.pnlFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFields.Name = "pnlFields";
            string[] captions = { "方向", "科目", "取单据公式", "原币取单据公式", "数量公式", "摘要", "科目来源", "多分录关键字", "选项", "核算项目" };
            System.Windows.Forms.Control[] inputs = { this.pnlDirection, this.cboAccount, this.txtAmount, this.txtForAmount, this.txtQuantity,
                this.txtSummary, this.txtAcctSrc, this.txtManyEntryKey, this.pnlOptions, this.dgvItem };
            string[] names = { "", "", "txtAmount", "txtForAmount", "txtQuantity", "txtSummary", "txtAcctSrc", "txtManyEntryKey", "", "" };
            this.pnlFields.RowCount = captions.Length;
            for (int i = 0; i < captions.Length; i++)
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.AutoSize = true;
                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.Text = captions[i];
                if (names[i].Length > 0)
                    inputs[i].Name = names[i];
                inputs[i].Dock = System.Windows.Forms.DockStyle.Fill;
                inputs[i].TabIndex = i;
                this.pnlFields.Controls.Add(label, 0, i);
                this.pnlFields.Controls.Add(inputs[i], 1, i);
            }
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(540, 40);
            this.btnOK.Location = new System.Drawing.Point(350, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "确定";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(440, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "取消";
            // 
            // frmTemplateSetting
            // 
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 440);
            this.Controls.Add(this.pnlFields);
            this.Controls.Add(this.pnlButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "模板分录";
            this.pnlFields.ResumeLayout(false);
            this.pnlFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
