/*
 * Imports voucher templates from a workbook. ReadWorkbook turns each of the three named sheets
 * into a text-only table, using the first row for column names and tagging every non-blank row
 * with its Excel row number. The DataSet is then posted to the Voucher service's
 * ImportVchTemplate, and the returned error rows are shown in the grid. imported adds up the
 * templates saved across repeated imports in one session, and closing returns OK when it is above
 * zero.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// 凭证模板--导入模板: 从Excel工作簿(工作表 V_VchTemplate, V_VchTemplateEntry, V_VchTemplateItem, 首行为列名)导入凭证模板
    /// </summary>
    public partial class frmImportExcel : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// 工作簿中读取的工作表
        /// </summary>
        private static readonly string[] Sheets = { "V_VchTemplate", "V_VchTemplateEntry", "V_VchTemplateItem" };

        /// <summary>
        /// 已导入的模板数
        /// </summary>
        int imported = 0;

        public frmImportExcel()
        {
            InitializeComponent();
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Excel 工作簿(*.xlsx;*.xls)|*.xlsx;*.xls";
                if (dlg.ShowDialog() == DialogResult.OK)
                    txtFile.Text = dlg.FileName;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            Import();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Returns OK if any earlier import in this session saved at least one template, even
            // when the last attempt failed, so the caller knows whether to reload.
            this.DialogResult = imported > 0 ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// 导入: 读工作簿, 交服务器校验并保存, 列出有错的行
        /// </summary>
        private void Import()
        {
            // The trimmed path must name an existing file; otherwise nothing is read.
            if (txtFile.Text.Trim().Length == 0 || !File.Exists(txtFile.Text.Trim()))
            {
                ShowMessage("请选择要导入的Excel文件！");
                return;
            }
            DataSet ds;
            try
            {
                // Any exception from opening or parsing the workbook is shown, and the import
                // stops before the server is contacted.
                ds = ReadWorkbook(txtFile.Text.Trim());
            }
            catch (Exception ex)
            {
                ShowMessage("读取Excel文件失败！" + ex.Message);
                return;
            }
            NetAccesser na = new NetAccesser(facadeURL, linkType);
            // The reply is read as a Hashtable whose "Errors" entry is a DataTable of bad rows and
            // whose "Imported" entry is the number of templates saved.
            Hashtable result = na.DoPostBack("Voucher", PublicString.UserGuid, "ImportVchTemplate", ds) as Hashtable;
            if (na.HasError)
            {
                ShowMessage("导入模板失败！" + na.Error.Message);
                return;
            }
            DataTable errors = (DataTable)result["Errors"];
            dgvResult.DataSource = errors;
            imported += Convert.ToInt32(result["Imported"]);
            // For example, Imported 2 and three error rows shows "导入了 2 个模板, 3 行有错, 见列表。"; with no
            // error rows the message ends with "。".
            ShowMessage("导入了 " + result["Imported"] + " 个模板" + (errors.Rows.Count > 0 ? ", " + errors.Rows.Count + " 行有错, 见列表。" : "。"));
        }

        /// <summary>
        /// 工作簿 -> 每个工作表一张表(列为首行的列名, 全为文本), 另加"行号"
        /// </summary>
        private static DataSet ReadWorkbook(string file)
        {
            IWorkbook workbook;
            // The workbook is built from the stream before the stream is closed by the using
            // block.
            using (FileStream stream = File.OpenRead(file))
                workbook = WorkbookFactory.Create(stream);
            DataFormatter formatter = new DataFormatter();
            DataSet ds = new DataSet();
            foreach (string name in Sheets)
            {
                // A missing sheet, or one with no header row, is skipped, so the DataSet can hold
                // fewer than three tables.
                ISheet sheet = workbook.GetSheet(name);
                IRow head = sheet == null ? null : sheet.GetRow(sheet.FirstRowNum);
                if (head == null)
                    continue;
                DataTable table = ds.Tables.Add(name);
                table.Columns.Add("行号", typeof(int));
                ArrayList columns = new ArrayList();
                // LastCellNum is one past the last cell index, so the loop covers every header
                // cell.
                for (int c = 0; c < head.LastCellNum; c++)
                {
                    string column = head.GetCell(c) == null ? "" : formatter.FormatCellValue(head.GetCell(c)).Trim();
                    // The list keeps one slot per sheet column so data cells stay aligned with
                    // their headers. Blank or repeated headers get null, so their cells are read
                    // but not stored; for example, headers FID, "", FID give [FID column, null,
                    // null].
                    columns.Add(column.Length == 0 || table.Columns.Contains(column) ? null : table.Columns.Add(column, typeof(string)));
                }
                // LastRowNum is the zero-based index of the last row and is inclusive, so the loop
                // reads every row after the header.
                for (int r = head.RowNum + 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                        continue;
                    DataRow data = table.NewRow();
                    bool blank = true;
                    for (int c = 0; c < columns.Count; c++)
                    {
                        // Every cell is read as its displayed text through DataFormatter and
                        // trimmed, so numbers and dates reach the server as strings.
                        string value = row.GetCell(c) == null ? "" : formatter.FormatCellValue(row.GetCell(c)).Trim();
                        if (columns[c] != null)
                            data[(DataColumn)columns[c]] = value;
                        // A row counts as blank only if every cell in the header's range is empty,
                        // including cells under ignored columns; blank rows are dropped.
                        blank = blank && value.Length == 0;
                    }
                    if (blank)
                        continue;
                    // r is zero-based, so adding 1 gives the row number Excel shows; with the
                    // header on the first row, the first data row is numbered 2.
                    data["行号"] = r + 1;
                    table.Rows.Add(data);
                }
            }
            return ds;
        }

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the file path and browse button at the top, the read-only error grid filling
        /// the middle, and the import and close buttons at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.txtFile);
            this.pnlTop.Controls.Add(this.btnBrowse);
            this.pnlTop.Controls.Add(this.label2);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(600, 60);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Text = "Excel文件:";
            this.txtFile.Location = new System.Drawing.Point(80, 7);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(450, 21);
            this.txtFile.TabIndex = 0;
            this.btnBrowse.Location = new System.Drawing.Point(536, 6);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(40, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Text = "工作表 V_VchTemplate、V_VchTemplateEntry、V_VchTemplateItem, 首行为列名, FID 把模板与其分录、核算项目连起来";
            // 
            // dgvResult: 有错的行
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.TabIndex = 2;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnImport);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(600, 40);
            this.btnImport.Location = new System.Drawing.Point(410, 8);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "导入";
            this.btnClose.Location = new System.Drawing.Point(500, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "关闭";
            // 
            // frmImportExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 360);
            this.Controls.Add(this.dgvResult);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmImportExcel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导入模板";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
