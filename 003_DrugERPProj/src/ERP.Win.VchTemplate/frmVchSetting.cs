/*
 * Lists voucher template records from the remote "Voucher" service in a grid and lets the user
 * add, copy, modify, delete and reorder them. Init fetches the DataSet with "GetDsVch" and binds
 * its first table to browGrid. New, Modify and Copy re-run Init after a successful dialog or
 * server call, so the grid is reloaded from the server. The up and down buttons only swap row
 * values in the local DataSet. Nothing about order reaches the server until Save posts the FIDs in
 * display order with "UpdateVchOrderIndex".
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;

namespace ERP.Win.VchTemplate
{
    public class frmVchSetting : FormBase
    {
        /// <summary>
        /// Replaced on every Init. Its first table backs the grid, and btnUp_Click/btnDown_Click
        /// edit that table's rows in place, which changes what the grid shows.
        /// </summary>
        private DataSet dsVoucher;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolModify;
        private System.Windows.Forms.ToolStripButton toolDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolCopy;
        private System.Windows.Forms.Panel panel1;
        private BrowGrid browGrid;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;

        /// <summary>
        /// Created in Init and reused by Del. It is null until the Load handler has run Init. Save
        /// and Copy build their own NetAccesser instead of using this one.
        /// </summary>
        private NetAccesser vchTemplateBll = null;
        private System.Windows.Forms.Button btnSave;

        private System.ComponentModel.IContainer components = null;

        public frmVchSetting()
        {
            // Controls must exist before their events can be wired, so InitializeComponent has to
            // run first.
            InitializeComponent();
            Load += frmVchSetting_Load;
            browGrid.DataGrid.DoubleClick += DataGrid_DoubleClick;
            toolNew.Click += toolNew_Click;
            toolModify.Click += toolModify_Click;
            toolDelete.Click += toolDelete_Click;
            toolExit.Click += toolExit_Click;
            toolCopy.Click += toolCopy_Click;
            btnUp.Click += btnUp_Click;
            btnDown.Click += btnDown_Click;
            btnSave.Click += btnSave_Click;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A fresh accessor is built here, so saving does not depend on Init having set
                // vchTemplateBll.
                NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);

                ArrayList lists = new ArrayList();

                // FIDs are collected in the grid's current row order, so moves made with the
                // up/down buttons are what the server receives under the "List" key.
                for (int i = 0; i < browGrid.RowCount(); i++)
                {
                    lists.Add(browGrid.GetCellText(i, "FID"));
                }

                Hashtable ht = new Hashtable();
                ht.Add("List", lists);
                string errResult = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "UpdateVchOrderIndex", ht) as string;
                // An empty reply string is treated as success; any other text is shown to the user
                // as the error.
                if (errResult.Length > 0)
                {
                    ShowMessage(errResult);
                }
                else
                {
                    ShowMessage("保存成功！");
                }
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected row moves, even when multi-select lets the user pick
                // several rows.
                int[] selectedRows = browGrid.SelectedRows();

                if (selectedRows.Length == 0)
                {
                    return;
                }

                int rowIndex = selectedRows[0];

                // The last row has nowhere to go, so the click is ignored.
                if (rowIndex == browGrid.RowCount() - 1)
                {
                    return;
                }

                // NewRow gives a detached row with the table's schema that is used only as scratch
                // space for the swap; it is never added to the table. The loop indexes Rows by the
                // grid's row index, so it relies on the grid showing the table's rows in the same
                // order.
                DataRow rowitemTmp = dsVoucher.Tables[0].NewRow();

                // Values are swapped column by column. For example, with rowIndex 2, after the
                // loop Rows[3] holds the record that was in Rows[2] and Rows[2] holds the old
                // Rows[3].
                for (int i = 0; i < dsVoucher.Tables[0].Columns.Count; i++)
                {
                    rowitemTmp[i] = dsVoucher.Tables[0].Rows[rowIndex][i];
                    dsVoucher.Tables[0].Rows[rowIndex][i] = dsVoucher.Tables[0].Rows[rowIndex + 1][i];
                    dsVoucher.Tables[0].Rows[rowIndex + 1][i] = rowitemTmp[i];
                }

                // The selection is reset and then placed on rowIndex + 1, so the highlight follows
                // the moved record and repeated clicks keep moving it down.
                browGrid.ClearAll();
                browGrid.advGridView.SelectRow(rowIndex + 1);
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Mirror of btnDown_Click: row 0 cannot move up, and the first selected row swaps values
        /// with the row above it.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                int[] selectedRows = browGrid.SelectedRows();

                if (selectedRows.Length == 0)
                {
                    return;
                }

                int rowIndex = selectedRows[0];

                if (rowIndex == 0)
                {
                    return;
                }

                DataRow rowitemTmp = dsVoucher.Tables[0].NewRow();

                for (int i = 0; i < dsVoucher.Tables[0].Columns.Count; i++)
                {
                    rowitemTmp[i] = dsVoucher.Tables[0].Rows[rowIndex][i];
                    dsVoucher.Tables[0].Rows[rowIndex][i] = dsVoucher.Tables[0].Rows[rowIndex - 1][i];
                    dsVoucher.Tables[0].Rows[rowIndex - 1][i] = rowitemTmp[i];
                }

                browGrid.ClearAll();
                // The selection moves to rowIndex - 1 to follow the record.
                browGrid.advGridView.SelectRow(rowIndex - 1);
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        private void toolCopy_Click(object sender, EventArgs e)
        {
            Copy();
        }

        private void frmVchSetting_Load(object sender, EventArgs e)
        {
            Init();
        }

        private void toolNew_Click(object sender, EventArgs e)
        {
            New();
        }

        private void toolModify_Click(object sender, EventArgs e)
        {
            Modify();
        }

        private void toolDelete_Click(object sender, EventArgs e)
        {
            Del();
        }

        private void toolExit_Click(object sender, EventArgs e)
        {
            Exit();
        }

        private void DataGrid_DoubleClick(object sender, EventArgs e)
        {
            Modify();
        }

        private void Init()
        {
            vchTemplateBll = new NetAccesser(facadeURL, linkType);
            // The argument is an empty string. The reply is cast with as, so anything other than a
            // DataSet leaves dsVoucher null.
            dsVoucher = vchTemplateBll.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDsVch", "") as DataSet;

            browGrid.BoundToDataSet(dsVoucher, dsVoucher.Tables[0].TableName);

            // Widths are set by the columns' caption names, so the server's DataSet must contain
            // columns with these names.
            browGrid.advGridView.Columns["主表查询部分"].Width = 100;
            browGrid.advGridView.Columns["明细表查询部分"].Width = 100;
            browGrid.advGridView.Columns["主表选择部分"].Width = 100;
            browGrid.advGridView.Columns["明细表选择部分"].Width = 120;
            browGrid.advGridView.Columns["主表选择条件"].Width = 100;
            browGrid.advGridView.Columns["明细表选择条件"].Width = 120;
            browGrid.advGridView.Columns["是否挂附件"].Width = 100;
            browGrid.advGridView.Columns["是否主子表"].Width = 100;

            browGrid.DataGrid.AllowDrop = true;
            // Multi-select matters only to Del, which deletes every selected row; Copy, Modify and
            // the move buttons use just the first selected row.
            browGrid.advGridView.OptionsSelection.MultiSelect = true;
        }

        private void New()
        {
            frmNewVchSetting frmNew = new frmNewVchSetting();
            frmNew.FacadeURL = facadeURL;
            frmNew.LinkType = linkType;
            frmNew.ButtonStatus = ButtonTypeEnum.New;
            // The grid is reloaded only when the dialog returns OK. A modal form is not disposed
            // when it closes, so it is disposed explicitly afterward.
            if (frmNew.ShowDialog() == DialogResult.OK)
            {
                Init();
            }
            frmNew.Dispose();
        }

        private void Copy()
        {
            // Copying needs a selected row with a non-negative index; otherwise it returns without
            // asking.
            if (browGrid.advGridView.GetSelectedRows().Length == 0)
            {
                return;
            }
            if (browGrid.advGridView.GetSelectedRows()[0] < 0)
            {
                return;
            }

            if (ShowMessage("要将当前选中记录复制成新记录吗？", emMessageButton.btnYesNo, emMessageType.mtQuestion) == emMessageResult.IDYES)
            {
                // GetVch can throw here, for example on a non-numeric FID, and Copy does not catch
                // the exception.
                Hashtable htData = GetVch(browGrid.advGridView.GetSelectedRows()[0]);

                NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);
                // The clone is taken before "vch" and "type" are added, so the nested copy holds
                // only the row fields. The outer table carries those same fields plus the two
                // extra keys. The clone is shallow, but every value is a string or an int.
                htData.Add("vch", htData.Clone());
                htData.Add("type", 2);
                // The same call name also serves the edit dialog's saves; this request differs by
                // carrying the type value 2 together with the copied fields.
                string errResult = netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "UpdateVch", htData).ToString();
                if (errResult.Length > 0)
                {
                    ShowMessage(errResult);
                }
                else
                {
                    ShowMessage("复制成功！");
                    Init();
                }
            }
        }

        private void Modify()
        {
            if (browGrid.advGridView.GetSelectedRows().Length == 0)
            {
                return;
            }
            if (browGrid.advGridView.GetSelectedRows()[0] < 0)
            {
                return;
            }

            // The row's fields go to the dialog as Vch in Modify mode. Double-clicking the grid
            // also lands here.
            Hashtable htVch = GetVch(browGrid.advGridView.GetSelectedRows()[0]);

            frmNewVchSetting frmModify = new frmNewVchSetting();
            frmModify.FacadeURL = facadeURL;
            frmModify.LinkType = linkType;
            frmModify.Vch = htVch;
            frmModify.ButtonStatus = ButtonTypeEnum.Modify;
            if (frmModify.ShowDialog() == DialogResult.OK)
            {
                Init();
            }
            frmModify.Dispose();
        }

        /// <summary>
        /// Builds the key/value set for one grid row by reading each cell through its caption name
        /// and storing it under the key the voucher calls use.
        /// </summary>
        private Hashtable GetVch(int rowIndex)
        {
            Hashtable ht = new Hashtable();
            // int.Parse throws a FormatException if the FID cell text is not an integer.
            ht["FID"] = int.Parse(browGrid.GetCellText(rowIndex, "FID").ToString());
            ht["FType"] = browGrid.GetCellText(rowIndex, "类型代码").ToString();
            ht["FTypeName"] = browGrid.GetCellText(rowIndex, "类型名称").ToString();
            ht["FName"] = browGrid.GetCellText(rowIndex, "名称").ToString();
            ht["FSelect"] = browGrid.GetCellText(rowIndex, "主表查询部分").ToString();
            ht["FSelectMX"] = browGrid.GetCellText(rowIndex, "明细表查询部分").ToString();
            ht["FTable"] = browGrid.GetCellText(rowIndex, "主表选择部分").ToString();
            ht["FTableMX"] = browGrid.GetCellText(rowIndex, "明细表选择部分").ToString();
            ht["FWhere"] = browGrid.GetCellText(rowIndex, "主表选择条件").ToString();
            ht["FWhereParent"] = browGrid.GetCellText(rowIndex, "关联字段").ToString();
            ht["FWhereMX"] = browGrid.GetCellText(rowIndex, "明细表选择条件").ToString();
            ht["FOrder"] = browGrid.GetCellText(rowIndex, "排序字段").ToString();
            ht["FFilter"] = browGrid.GetCellText(rowIndex, "过滤条件").ToString();
            ht["FTableName"] = browGrid.GetCellText(rowIndex, "表名称").ToString();
            // Flag cells are compared after ToUpper, so "1", "true" and "True" all give 1, while
            // "0", an empty string or any other text gives 0.
            if (browGrid.GetCellText(rowIndex, "是否挂附件").ToString().ToUpper() == "1" || browGrid.GetCellText(rowIndex, "是否挂附件").ToString().ToUpper() == "TRUE")
                ht["FAttachMX"] = 1;
            else
                ht["FAttachMX"] = 0;
            ht["FAttachField"] = browGrid.GetCellText(rowIndex, "附件字段").ToString();
            ht["FGroup0"] = browGrid.GetCellText(rowIndex, "分组0").ToString();
            ht["FGroup1"] = browGrid.GetCellText(rowIndex, "分组1").ToString();
            ht["FGroup2"] = browGrid.GetCellText(rowIndex, "分组2").ToString();
            ht["FGroup3"] = browGrid.GetCellText(rowIndex, "分组3").ToString();
            ht["FGroup4"] = browGrid.GetCellText(rowIndex, "分组4").ToString();
            ht["FGroup5"] = browGrid.GetCellText(rowIndex, "分组5").ToString();
            ht["FGroup6"] = browGrid.GetCellText(rowIndex, "分组6").ToString();
            ht["FGroup7"] = browGrid.GetCellText(rowIndex, "分组7").ToString();
            ht["FGroup8"] = browGrid.GetCellText(rowIndex, "分组8").ToString();
            ht["FGroup9"] = browGrid.GetCellText(rowIndex, "分组9").ToString();
            ht["FGroup10"] = browGrid.GetCellText(rowIndex, "分组10").ToString();
            ht["FUPDATEWHERE"] = browGrid.GetCellText(rowIndex, "更新条件").ToString();
            ht["FDATEFIELD"] = browGrid.GetCellText(rowIndex, "日期字段名").ToString();
            ht["FGUID"] = browGrid.GetCellText(rowIndex, "内码字段名").ToString();
            ht["FGUIDALIAS"] = browGrid.GetCellText(rowIndex, "内码字段别名").ToString();
            ht["FMXHIDDENFIELDS"] = browGrid.GetCellText(rowIndex, "明细隐藏字段").ToString();
            ht["FHIDDENFIELDS"] = browGrid.GetCellText(rowIndex, "主表隐藏字段").ToString();
            ht["FCHECKFIELDS"] = browGrid.GetCellText(rowIndex, "检测字段名").ToString();
            ht["FSUMFIELDS"] = browGrid.GetCellText(rowIndex, "合计字段名").ToString();
            ht["FDETAILCHECKFIELDS"] = browGrid.GetCellText(rowIndex, "子表检测字段名").ToString();
            ht["FDETAILSUMFIELDS"] = browGrid.GetCellText(rowIndex, "子表合计字段名").ToString();
            if (browGrid.GetCellText(rowIndex, "是否主子表").ToString().ToUpper() == "TRUE" || browGrid.GetCellText(rowIndex, "是否主子表").ToString().ToUpper() == "1")
                ht["FDetailMX"] = 1;
            else
                ht["FDetailMX"] = 0;
            // Only this cell is null-checked. A null cell gives FVch 0; any other value must parse
            // as an int.
            if (browGrid.GetCellText(rowIndex, "凭证类型") == null)
                ht["FVch"] = 0;
            else
                ht["FVch"] = int.Parse(browGrid.GetCellText(rowIndex, "凭证类型").ToString());
            ht["FDataCenterGuid"] = browGrid.GetCellText(rowIndex, "数据中心内码").ToString();
            // Same flag rule as the attachment and master-detail columns: "1" or any casing of
            // "true" gives 1.
            if (browGrid.GetCellText(rowIndex, "是否显示").ToString().ToUpper() == "TRUE" || browGrid.GetCellText(rowIndex, "是否显示").ToString().ToUpper() == "1")
                ht["IsVisible"] = 1;
            else
                ht["IsVisible"] = 0;
            return ht;
        }

        private void Del()
        {
            // Row indices are read once. The grid is not refreshed until Init, so they still point
            // at the same rows while the loop posts each deletion.
            int[] selectedRows = browGrid.advGridView.GetSelectedRows();
            if (selectedRows.Length != 0 && selectedRows[0] >= 0)
            {
                if (ShowMessage("确认要删除选择记录?", emMessageButton.btnYesNo, emMessageType.mtQuestion) == emMessageResult.IDYES)
                {
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        string currRowID = browGrid.GetCellText(selectedRows[i], "FID").ToString();
                        // One "DelVch" request is sent per selected row, using its FID text, and
                        // the reply is not checked.
                        vchTemplateBll.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "DelVch", currRowID);
                    }
                }
            }
            // Init runs even when nothing was selected or the user answered No, so the grid is
            // always reloaded from the server.
            Init();
        }

        private void Exit()
        {
            Close();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components needs releasing here. InitializeComponent never assigns components,
            // so in this form only base.Dispose does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVchSetting));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolModify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolExit = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.browGrid = new Romens.Common.Win.Controls.BrowGrid();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNew,
            this.toolCopy,
            this.toolStripSeparator1,
            this.toolModify,
            this.toolStripSeparator3,
            this.toolDelete,
            this.toolStripSeparator2,
            this.toolExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(955, 35);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolNew
            // 
            this.toolNew.Image = ((System.Drawing.Image)(resources.GetObject("toolNew.Image")));
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(33, 32);
            this.toolNew.Text = "新增";
            this.toolNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolCopy
            // 
            this.toolCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolCopy.Image")));
            this.toolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCopy.Name = "toolCopy";
            this.toolCopy.Size = new System.Drawing.Size(33, 32);
            this.toolCopy.Text = "复制";
            this.toolCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // toolModify
            // 
            this.toolModify.Image = ((System.Drawing.Image)(resources.GetObject("toolModify.Image")));
            this.toolModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolModify.Name = "toolModify";
            this.toolModify.Size = new System.Drawing.Size(33, 32);
            this.toolModify.Text = "修改";
            this.toolModify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // toolDelete
            // 
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(33, 32);
            this.toolDelete.Text = "删除";
            this.toolDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // toolExit
            // 
            this.toolExit.Image = ((System.Drawing.Image)(resources.GetObject("toolExit.Image")));
            this.toolExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExit.Name = "toolExit";
            this.toolExit.Size = new System.Drawing.Size(33, 32);
            this.toolExit.Text = "退出";
            this.toolExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnDown);
            this.panel1.Controls.Add(this.btnUp);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(918, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(37, 580);
            this.panel1.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(5, 144);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 63);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(6, 75);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(26, 63);
            this.btnDown.TabIndex = 3;
            this.btnDown.Text = "下移";
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(6, 6);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(26, 63);
            this.btnUp.TabIndex = 2;
            this.btnUp.Text = "上移";
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // browGrid
            // 
            this.browGrid.CtrlObject = null;
            this.browGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browGrid.FacadeURL = "";
            this.browGrid.GridColor = null;
            this.browGrid.IsAllowSelected = false;
            this.browGrid.IsUseColumnColor = false;
            this.browGrid.KeyField = "";
            this.browGrid.LinkType = Romens.RCP.NET.emLinkType.WebService;
            this.browGrid.Location = new System.Drawing.Point(0, 35);
            this.browGrid.Margin = new System.Windows.Forms.Padding(2);
            this.browGrid.MyProperty = null;
            this.browGrid.Name = "browGrid";
            this.browGrid.NetInfo = "";
            this.browGrid.RemoteDataType = "";
            this.browGrid.RemoteUserGuid = "";
            this.browGrid.ShowCaption = false;
            this.browGrid.Size = new System.Drawing.Size(918, 580);
            this.browGrid.SysDate = new System.DateTime(((long)(0)));
            this.browGrid.TabIndex = 2;
            this.browGrid.TipCaption = "";
            // 
            // frmVchSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(955, 615);
            this.Controls.Add(this.browGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmVchSetting";
            this.Text = "凭证模板定义";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
