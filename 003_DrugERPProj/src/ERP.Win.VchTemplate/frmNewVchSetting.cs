/*
 * Dialog that edits one voucher template definition held in the Vch hashtable. The Fields table
 * drives the whole form. InitializeComponent builds one label and one input per entry, named "ctl"
 * plus the key. Init and OK walk the same table to copy values between Vch and the controls. The
 * caller sets ButtonStatus and, for Modify, Vch before showing the dialog. OK validates the input,
 * writes the control values back into Vch and posts it to the Voucher service's UpdateVch, closing
 * with OK only when the reply is empty.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// 凭证模板定义--新增/修改一个单据类型定义(V_Vch)
    /// </summary>
    public partial class frmNewVchSetting : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// With the default None, Init neither fills the inputs nor sets defaults, and OK sends
        /// type 0.
        /// </summary>
        public ButtonTypeEnum ButtonStatus { get { return buttonStatus; } set { buttonStatus = value; } }
        ButtonTypeEnum buttonStatus = ButtonTypeEnum.None;
        /// <summary>
        /// 单据类型定义(键同frmVchSetting.GetVch)
        /// </summary>
        public Hashtable Vch { get { return vch; } set { vch = value; } }
        /// <summary>
        /// OK writes into this same table, so the caller's Vch holds the edited values even when
        /// the save then fails.
        /// </summary>
        Hashtable vch = new Hashtable();

        /// <summary>
        /// 字段: 键, 标题, 类型(T 文本, M 多行, C 复选, N 整数)
        /// </summary>
        private static readonly string[,] Fields = {
            { "FType", "类型代码", "T" }, { "FTypeName", "类型名称", "T" }, { "FName", "名称", "T" },
            { "FSelect", "主表查询部分", "M" }, { "FSelectMX", "明细表查询部分", "M" },
            { "FTable", "主表选择部分", "M" }, { "FTableMX", "明细表选择部分", "M" },
            { "FWhere", "主表选择条件", "M" }, { "FWhereParent", "关联字段", "T" }, { "FWhereMX", "明细表选择条件", "M" },
            { "FOrder", "排序字段", "T" }, { "FFilter", "过滤条件", "M" }, { "FTableName", "表名称", "T" },
            { "FAttachMX", "是否挂附件", "C" }, { "FAttachField", "附件字段", "T" },
            { "FGroup0", "分组0", "T" }, { "FGroup1", "分组1", "T" }, { "FGroup2", "分组2", "T" }, { "FGroup3", "分组3", "T" },
            { "FGroup4", "分组4", "T" }, { "FGroup5", "分组5", "T" }, { "FGroup6", "分组6", "T" }, { "FGroup7", "分组7", "T" },
            { "FGroup8", "分组8", "T" }, { "FGroup9", "分组9", "T" }, { "FGroup10", "分组10", "T" },
            { "FUPDATEWHERE", "更新条件", "M" }, { "FDATEFIELD", "日期字段名", "T" },
            { "FGUID", "内码字段名", "T" }, { "FGUIDALIAS", "内码字段别名", "T" },
            { "FMXHIDDENFIELDS", "明细隐藏字段", "T" }, { "FHIDDENFIELDS", "主表隐藏字段", "T" },
            { "FCHECKFIELDS", "检测字段名", "T" }, { "FSUMFIELDS", "合计字段名", "T" },
            { "FDETAILCHECKFIELDS", "子表检测字段名", "T" }, { "FDETAILSUMFIELDS", "子表合计字段名", "T" },
            { "FDetailMX", "是否主子表", "C" }, { "FVch", "凭证类型", "N" }, { "FDataCenterGuid", "数据中心内码", "T" },
            { "IsVisible", "是否显示", "C" } };

        /// <summary>
        /// Load and the two button handlers are attached here rather than in InitializeComponent.
        /// </summary>
        public frmNewVchSetting()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.frmNewVchSetting_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        private void frmNewVchSetting_Load(object sender, EventArgs e)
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

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // For New, only IsVisible starts checked; all other inputs start empty.
            if (ButtonStatus == ButtonTypeEnum.New)
            {
                this.Text = this.Text + "--新增";
                ((CheckBox)FieldControl("IsVisible")).Checked = true;
            }
            else if (ButtonStatus == ButtonTypeEnum.Modify)
            {
                this.Text = this.Text + "--修改";
                // For Modify, a checkbox is checked only when its value's string form is "1", so 1
                // and "1" check it and 0 or null leave it clear. A null value in a text field
                // gives empty text.
                for (int i = 0; i < Fields.GetLength(0); i++)
                {
                    Control ctl = FieldControl(Fields[i, 0]);
                    object value = Vch[Fields[i, 0]];
                    if (ctl is CheckBox)
                        ((CheckBox)ctl).Checked = Convert.ToString(value) == "1";
                    else
                        ctl.Text = Convert.ToString(value);
                }
            }
            // Puts the focus on the type-code input when the dialog opens.
            FieldControl("FType").Select();
        }

        /// <summary>
        /// 确定: 保存到服务器(type 0 新增, 1 修改)
        /// </summary>
        private void OK()
        {
            // Only the name is required; every other field may be left empty.
            if (FieldControl("FName").Text.Trim().Length == 0)
            {
                ShowMessage("名称不能为空！");
                return;
            }
            int fvch;
            // An empty FVch counts as 0. "12" gives 12, while "1.5" or "abc" is rejected before
            // Vch is touched.
            if (!int.TryParse(FieldControl("FVch").Text.Trim().Length == 0 ? "0" : FieldControl("FVch").Text.Trim(), out fvch))
            {
                ShowMessage("凭证类型必须是整数！");
                return;
            }
            // Checkboxes store the ints 1 or 0, the one "N" field (FVch) stores the parsed int,
            // and every other field stores its raw, untrimmed text.
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                Control ctl = FieldControl(Fields[i, 0]);
                if (ctl is CheckBox)
                    Vch[Fields[i, 0]] = ((CheckBox)ctl).Checked ? 1 : 0;
                else if (Fields[i, 2] == "N")
                    Vch[Fields[i, 0]] = fvch;
                else
                    Vch[Fields[i, 0]] = ctl.Text;
            }

            Hashtable htData = new Hashtable();
            htData.Add("vch", Vch);
            // type is 1 only for Modify; New and None both send 0.
            htData.Add("type", ButtonStatus == ButtonTypeEnum.Modify ? 1 : 0);
            NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);
            object result = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "UpdateVch", htData);
            // A transport error takes precedence over the reply, and an empty reply means the save
            // succeeded.
            string errResult = netAccesser.HasError ? netAccesser.Error.Message : result.ToString();
            if (errResult.Length > 0)
            {
                ShowMessage(errResult);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Looks up the input by the name given in InitializeComponent; ControlCollection's string
        /// indexer returns null when no control has that key.
        /// </summary>
        private Control FieldControl(string key)
        {
            return pnlFields.Controls["ctl" + key];
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel pnlFields;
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
        /// Builds one table row per Fields entry: a 110-pixel label column and a stretching input
        /// column. "C" entries become checkboxes, "M" entries multiline text boxes 44 high, and the
        /// rest single-line boxes 21 high. Field inputs take TabIndex in Fields order, and the
        /// buttons at 100 and 101 come after all of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFields = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlFields.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFields: 每个字段一行(标题, 输入框)
            // 
            this.pnlFields.AutoScroll = true;
            this.pnlFields.ColumnCount = 2;
            this.pnlFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.pnlFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFields.Name = "pnlFields";
            this.pnlFields.RowCount = Fields.GetLength(0);
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.AutoSize = true;
                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.Text = Fields[i, 1];
                System.Windows.Forms.Control input;
                if (Fields[i, 2] == "C")
                {
                    input = new System.Windows.Forms.CheckBox();
                }
                else
                {
                    System.Windows.Forms.TextBox text = new System.Windows.Forms.TextBox();
                    text.Multiline = Fields[i, 2] == "M";
                    text.Height = Fields[i, 2] == "M" ? 44 : 21;
                    text.Dock = System.Windows.Forms.DockStyle.Fill;
                    input = text;
                }
                input.Name = "ctl" + Fields[i, 0];
                input.TabIndex = i;
                this.pnlFields.Controls.Add(label, 0, i);
                this.pnlFields.Controls.Add(input, 1, i);
            }
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(560, 40);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(370, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(460, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "取消";
            // 
            // frmNewVchSetting
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 600);
            this.Controls.Add(this.pnlFields);
            this.Controls.Add(this.pnlButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewVchSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "凭证模板定义";
            this.pnlFields.ResumeLayout(false);
            this.pnlFields.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
