/*
 * Dialog that maps the finance software's accounting items onto the ten item slots of one
 * interface scheme. The caller must set kdHsxm and kdSetting before showing it. On Load the left
 * grid binds kdHsxm and the right grid gets ten rows filled from FCLASSn and FCLASSNAMEn. Set
 * copies the selected left row's code and name into the selected slot, and Clear empties that
 * slot. Save writes all ten slots back in one UPDATE through the RCP service and closes with OK
 * only when the service returns no text.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheckTable
{
    /// <summary>
    /// 核算项目对应: 财务软件的核算项目(kdHsxm: 编码, 名称)对应到接口方案(kdSetting)的第1..10个核算项目,
    /// 保存到 VOUCHERINTERFACESETTING 的 FCLASSn(编码)、FCLASSNAMEn(名称)
    /// </summary>
    public class FrmHSXM : FormBase
    {
        private DataGridView gridHsxm;
        private DataGridView gridSetting;
        private Button btnSet;
        private Button btnClear;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 财务软件的核算项目
        /// </summary>
        public DataTable kdHsxm;

        /// <summary>
        /// 接口方案
        /// </summary>
        public DataRowView kdSetting;

        /// <summary>
        /// All controls are built in code. The left grid spans x 12 to 320, the buttons sit between
        /// them at x 322 to 390, and the right grid starts at x 392.
        /// </summary>
        public FrmHSXM()
        {
            this.gridHsxm = NewGrid("gridHsxm", 12);
            this.gridSetting = NewGrid("gridSetting", 392);
            // The column order 序号, 编码, 名称 matters: the Set, Clear and Save handlers address cells
            // by index 1 and 2.
            this.gridSetting.Columns.Add("序号", "序号");
            this.gridSetting.Columns.Add("编码", "编码");
            this.gridSetting.Columns.Add("名称", "名称");
            this.gridSetting.Columns[0].Width = 50;
            this.btnSet = NewButton("btnSet", "对应 >>", 60);
            this.btnClear = NewButton("btnClear", "清除", 100);
            this.btnOK = NewButton("btnOK", "保存", 200);
            this.btnCancel = NewButton("btnCancel", "取消", 240);
            // Cancel closes the dialog through its DialogResult without saving, so it needs no
            // click handler.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new System.Drawing.Size(712, 330);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "核算项目对应";
            this.CancelButton = this.btnCancel;
            this.Load += new EventHandler(this.FrmHSXM_Load);
            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
        }

        /// <summary>
        /// The grid is read-only with single full-row selection, so CurrentRow is the one row the
        /// buttons act on.
        /// </summary>
        private DataGridView NewGrid(string name, int left)
        {
            DataGridView grid = new DataGridView();
            grid.Name = name;
            grid.Location = new System.Drawing.Point(left, 12);
            grid.Size = new System.Drawing.Size(308, 306);
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            this.Controls.Add(grid);
            return grid;
        }

        private Button NewButton(string name, string text, int top)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new System.Drawing.Point(322, top);
            button.Size = new System.Drawing.Size(68, 30);
            this.Controls.Add(button);
            return button;
        }

        private void FrmHSXM_Load(object sender, EventArgs e)
        {
            // kdHsxm must have columns 编码 and 名称, because btnSet_Click reads them by name.
            this.gridHsxm.DataSource = this.kdHsxm;
            // kdSetting must expose FCLASS1..10 and FCLASSNAME1..10; a DBNull value shows as empty
            // text. Grid row i-1 holds slot i.
            for (int i = 1; i <= 10; i++)
                this.gridSetting.Rows.Add(i, this.kdSetting["FCLASS" + i].ToString(), this.kdSetting["FCLASSNAME" + i].ToString());
        }

        private void btnSet_Click(object sender, EventArgs e)
        {
            // Nothing changes unless both grids have a current row.
            if (this.gridHsxm.CurrentRow == null || this.gridSetting.CurrentRow == null)
                return;
            this.gridSetting.CurrentRow.Cells[1].Value = Convert.ToString(this.gridHsxm.CurrentRow.Cells["编码"].Value);
            this.gridSetting.CurrentRow.Cells[2].Value = Convert.ToString(this.gridHsxm.CurrentRow.Cells["名称"].Value);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            if (this.gridSetting.CurrentRow == null)
                return;
            this.gridSetting.CurrentRow.Cells[1].Value = "";
            this.gridSetting.CurrentRow.Cells[2].Value = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sql = "UPDATE VOUCHERINTERFACESETTING SET ";
            // Rows[i] is slot i+1 and relies on the ten rows added in order on Load. For i=0 the
            // loop emits FCLASS1='..',FCLASSNAME1='..', and each later pair starts with a comma.
            // Cleared or empty cells are saved as ''.
            for (int i = 0; i < 10; i++)
            {
                sql += (i == 0 ? "" : ",") + "FCLASS" + (i + 1) + "='" + Convert.ToString(this.gridSetting.Rows[i].Cells[1].Value).Replace("'", "''") + "'";
                sql += ",FCLASSNAME" + (i + 1) + "='" + Convert.ToString(this.gridSetting.Rows[i].Cells[2].Value).Replace("'", "''") + "'";
            }
            // The WHERE clause on the scheme's GUID limits the update to this one scheme row.
            sql += " WHERE GUID='" + this.kdSetting["GUID"].ToString().Replace("'", "''") + "'";
            NetAccesser netAccesser = new NetAccesser(this.facadeURL, this.linkType);
            // An empty reply means success. Reply text or a transport error is shown, and the
            // dialog stays open so the user can retry.
            string result = Convert.ToString(netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", new ArrayList { sql }));
            if (netAccesser.HasError)
                result = netAccesser.Error.Message;
            if (result.Length > 0)
            {
                this.ShowMessage(result);
                return;
            }
            // Setting DialogResult closes the modal dialog and reports the save to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
