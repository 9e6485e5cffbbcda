/*
 * Lets the user pick another voucher template, shows its entries with a tick column, and asks the
 * Voucher service to copy the ticked entries into VoucherModelCode. Load runs Init, which fills
 * the source list with every template except the target and then shows the selected template's
 * entries. OK collects the ticked FEntryID values and closes with OK only when the service answers
 * with an empty string. VoucherModelCode must be set before the form loads, because Init filters
 * on it and OK sends it as the target fid.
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
    /// 凭证模板--引入: 把另一模板的分录引入到模板 VoucherModelCode
    /// </summary>
    public partial class frmImport : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// 引入到的凭证模板(V_VchTemplate.FID)
        /// </summary>
        public string VoucherModelCode { get; set; }

        /// <summary>
        /// 来源模板的分录, 加"引入"列
        /// </summary>
        DataTable dtEntry = new DataTable();

        public frmImport()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.frmImport_Load);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        }

        private void frmImport_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void cboTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowEntry();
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
        /// 初始化: 其余模板(单据类型 / 模板名称)
        /// </summary>
        private void Init()
        {
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            // The target template is left out so it cannot be its own source. Quotes are doubled
            // before concatenation, and a null VoucherModelCode becomes an empty string.
            DataTable dt = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable",
                "SELECT t.FID, t.FName, v.FName AS VchName FROM V_VchTemplate t LEFT JOIN V_Vch v ON v.FID = t.FType WHERE t.FID <> '"
                + (VoucherModelCode ?? "").Replace("'", "''") + "' ORDER BY v.OrderIndex, t.FID") as DataTable ?? new DataTable();
            // Display text is "type name / template name"; with the left join, a template whose
            // FType has no V_Vch row shows nothing before the slash.
            dt.Columns.Add("模板", typeof(string));
            foreach (DataRow row in dt.Rows)
                row["模板"] = row["VchName"] + " / " + row["FName"];
            cboTemplate.DisplayMember = "模板";
            cboTemplate.ValueMember = "FID";
            cboTemplate.DataSource = dt;
            // The handler is attached only after the list is bound, so binding does not trigger
            // ShowEntry; the explicit call below then shows the first template.
            this.cboTemplate.SelectedIndexChanged += new System.EventHandler(this.cboTemplate_SelectedIndexChanged);
            ShowEntry();
        }

        /// <summary>
        /// 来源模板的分录, 默认全部引入
        /// </summary>
        private void ShowEntry()
        {
            // Clearing first means an empty selection or a null reply leaves an empty grid rather
            // than the previous template's entries.
            dgvEntry.DataSource = null;
            DataRowView template = cboTemplate.SelectedItem as DataRowView;
            if (template == null)
                return;
            Hashtable ht = new Hashtable();
            ht.Add("fid", template["FID"].ToString());
            ht.Add("type", 2);
            DataSet ds = new NetAccesser(facadeURL, linkType).DoPostBack("Voucher", PublicString.UserGuid, "GetDsVchTemplateEntry", ht) as DataSet;
            if (ds == null)
                return;
            // OK reads ticks from dtEntry, so this field always holds the entries of the template
            // shown last.
            dtEntry = ds.Tables[0];
            // DefaultValue only applies to rows added later, so the loop below ticks the rows that
            // already exist; SetOrdinal(0) makes the tick column the first column.
            DataColumn import = dtEntry.Columns.Add("引入", typeof(bool));
            import.DefaultValue = true;
            import.SetOrdinal(0);
            foreach (DataRow row in dtEntry.Rows)
                row[import] = true;
            dgvEntry.DataSource = dtEntry;
            foreach (DataColumn column in dtEntry.Columns)
            {
                // Columns whose "Hidden" extended property is "1" are hidden, and every column
                // except the tick column is read-only, so the user can only choose which entries
                // to copy.
                dgvEntry.Columns[column.ColumnName].Visible = Convert.ToString(column.ExtendedProperties["Hidden"]) != "1";
                dgvEntry.Columns[column.ColumnName].ReadOnly = column != import;
            }
        }

        /// <summary>
        /// 确定: 引入勾选的分录
        /// </summary>
        private void OK()
        {
            // EndEdit commits a tick that is still being edited, so dtEntry holds it before the
            // rows are read.
            dgvEntry.EndEdit();
            DataRowView template = cboTemplate.SelectedItem as DataRowView;
            ArrayList entries = new ArrayList();
            foreach (DataRow row in dtEntry.Rows)
            {
                // Only rows whose tick holds a real true are sent; false or DBNull values are
                // skipped.
                if (dtEntry.Columns.Contains("引入") && row["引入"] is bool && (bool)row["引入"])
                    entries.Add(row["FEntryID"].ToString());
            }
            // If no source is selected or nothing is ticked, a message is shown and the dialog
            // stays open.
            if (template == null || entries.Count == 0)
            {
                ShowMessage("请选择要引入的分录！");
                return;
            }
            Hashtable ht = new Hashtable();
            ht.Add("fid", VoucherModelCode);
            ht.Add("sourceFid", template["FID"].ToString());
            ht.Add("entries", entries);
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            object result = na.DoPostBack("Voucher", PublicString.UserGuid, "ImportVchTemplateEntry", ht);
            // A transport error takes precedence; otherwise the service's reply text is the error
            // message, and an empty string means success.
            string errResult = na.HasError ? na.Error.Message : result.ToString();
            if (errResult.Length > 0)
            {
                ShowMessage("引入失败！" + errResult);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboTemplate;
        private System.Windows.Forms.DataGridView dgvEntry;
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
        /// Lays out a source combo at the top, the entry grid filling the middle, and the import
        /// and cancel buttons at the bottom. Esc triggers btnCancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cboTemplate = new System.Windows.Forms.ComboBox();
            this.dgvEntry = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntry)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.cboTemplate);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(640, 32);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "来源模板:";
            this.cboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTemplate.Location = new System.Drawing.Point(90, 5);
            this.cboTemplate.Name = "cboTemplate";
            this.cboTemplate.Size = new System.Drawing.Size(300, 20);
            this.cboTemplate.TabIndex = 0;
            // 
            // dgvEntry
            // 
            this.dgvEntry.AllowUserToAddRows = false;
            this.dgvEntry.AllowUserToDeleteRows = false;
            this.dgvEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvEntry.Name = "dgvEntry";
            this.dgvEntry.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(640, 40);
            this.btnOK.Location = new System.Drawing.Point(450, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "引入";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(540, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // frmImport
            // 
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.dgvEntry);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "引入模板分录";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvEntry)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
