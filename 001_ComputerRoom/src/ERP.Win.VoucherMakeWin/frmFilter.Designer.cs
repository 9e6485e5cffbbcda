namespace ERP.Win.VoucherMakeWin
{
    partial class frmFilter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFilter));
            this.tabFilter = new System.Windows.Forms.TabControl();
            this.pageCondition = new System.Windows.Forms.TabPage();
            this.txtEndDate = new Romens.Common.Win.Controls.RmDateTime();
            this.txtStartDate = new Romens.Common.Win.Controls.RmDateTime();
            this.cboAuditing = new System.Windows.Forms.ComboBox();
            this.lblAuditing = new System.Windows.Forms.Label();
            this.cboTime = new System.Windows.Forms.ComboBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.winFilter1 = new Romens.Common.Win.Controls.WinFilter();
            this.pageOrder = new System.Windows.Forms.TabPage();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDownMove = new System.Windows.Forms.Button();
            this.btnUpMove = new System.Windows.Forms.Button();
            this.spreadOrder = new FarPoint.Win.Spread.FpSpread();
            this.spreadOrder_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstOrder = new System.Windows.Forms.ListBox();
            this.pageGridSet = new System.Windows.Forms.TabPage();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnClear3 = new System.Windows.Forms.Button();
            this.btnAll3 = new System.Windows.Forms.Button();
            this.btnDownMove3 = new System.Windows.Forms.Button();
            this.btnUpMove2 = new System.Windows.Forms.Button();
            this.gridShowHidden = new FarPoint.Win.Spread.FpSpread();
            this.gridShowHidden_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblScheme = new System.Windows.Forms.Label();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnDele = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.lstScheme = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabFilter.SuspendLayout();
            this.pageCondition.SuspendLayout();
            this.pageOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spreadOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spreadOrder_Sheet1)).BeginInit();
            this.pageGridSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridShowHidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridShowHidden_Sheet1)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabFilter
            // 
            this.tabFilter.Controls.Add(this.pageCondition);
            this.tabFilter.Controls.Add(this.pageOrder);
            this.tabFilter.Controls.Add(this.pageGridSet);
            this.tabFilter.Location = new System.Drawing.Point(108, 12);
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.SelectedIndex = 0;
            this.tabFilter.Size = new System.Drawing.Size(524, 377);
            this.tabFilter.TabIndex = 0;
            // 
            // pageCondition
            // 
            this.pageCondition.Controls.Add(this.txtEndDate);
            this.pageCondition.Controls.Add(this.txtStartDate);
            this.pageCondition.Controls.Add(this.cboAuditing);
            this.pageCondition.Controls.Add(this.lblAuditing);
            this.pageCondition.Controls.Add(this.cboTime);
            this.pageCondition.Controls.Add(this.lblTime);
            this.pageCondition.Controls.Add(this.winFilter1);
            this.pageCondition.Location = new System.Drawing.Point(4, 21);
            this.pageCondition.Name = "pageCondition";
            this.pageCondition.Padding = new System.Windows.Forms.Padding(3);
            this.pageCondition.Size = new System.Drawing.Size(516, 352);
            this.pageCondition.TabIndex = 0;
            this.pageCondition.Text = "条件";
            this.pageCondition.UseVisualStyleBackColor = true;
            // 
            // txtEndDate
            // 
            this.txtEndDate.AimField = "";
            this.txtEndDate.Caption = "结束日期:";
            this.txtEndDate.CaptionWidth = 70;
            this.txtEndDate.DefaultValue = "";
            this.txtEndDate.FieldName = "";
            this.txtEndDate.Location = new System.Drawing.Point(303, 314);
            this.txtEndDate.MaxValue = "";
            this.txtEndDate.MinValue = "";
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Relation = "";
            this.txtEndDate.Size = new System.Drawing.Size(198, 21);
            this.txtEndDate.SysDate = new System.DateTime(((long)(0)));
            this.txtEndDate.TabIndex = 6;
            this.txtEndDate.TextBoxEnabled = true;
            this.txtEndDate.Value = new System.DateTime(2007, 6, 22, 22, 39, 33, 312);
            this.txtEndDate.Visible = false;
            // 
            // txtStartDate
            // 
            this.txtStartDate.AimField = "";
            this.txtStartDate.Caption = "起始日期:";
            this.txtStartDate.CaptionWidth = 70;
            this.txtStartDate.DefaultValue = "";
            this.txtStartDate.FieldName = "";
            this.txtStartDate.Location = new System.Drawing.Point(18, 314);
            this.txtStartDate.MaxValue = "";
            this.txtStartDate.MinValue = "";
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.Relation = "";
            this.txtStartDate.Size = new System.Drawing.Size(198, 21);
            this.txtStartDate.SysDate = new System.DateTime(((long)(0)));
            this.txtStartDate.TabIndex = 5;
            this.txtStartDate.TextBoxEnabled = true;
            this.txtStartDate.Value = new System.DateTime(2007, 6, 22, 22, 39, 33, 312);
            this.txtStartDate.Visible = false;
            // 
            // cboAuditing
            // 
            this.cboAuditing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAuditing.FormattingEnabled = true;
            this.cboAuditing.Items.AddRange(new object[] {
            "未做凭证",
            "已做凭证",
            "全部"});
            this.cboAuditing.Location = new System.Drawing.Point(374, 288);
            this.cboAuditing.Name = "cboAuditing";
            this.cboAuditing.Size = new System.Drawing.Size(127, 20);
            this.cboAuditing.TabIndex = 4;
            this.cboAuditing.Visible = false;
            // 
            // lblAuditing
            // 
            this.lblAuditing.AutoSize = true;
            this.lblAuditing.Location = new System.Drawing.Point(304, 291);
            this.lblAuditing.Name = "lblAuditing";
            this.lblAuditing.Size = new System.Drawing.Size(59, 12);
            this.lblAuditing.TabIndex = 3;
            this.lblAuditing.Text = "凭证标志:";
            this.lblAuditing.Visible = false;
            // 
            // cboTime
            // 
            this.cboTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTime.FormattingEnabled = true;
            this.cboTime.Items.AddRange(new object[] {
            "自定义",
            "当天",
            "本周",
            "上周",
            "本月",
            "全部"});
            this.cboTime.Location = new System.Drawing.Point(89, 288);
            this.cboTime.Name = "cboTime";
            this.cboTime.Size = new System.Drawing.Size(127, 20);
            this.cboTime.TabIndex = 2;
            this.cboTime.Visible = false;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(20, 291);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(35, 12);
            this.lblTime.TabIndex = 1;
            this.lblTime.Text = "时间:";
            this.lblTime.Visible = false;
            // 
            // winFilter1
            // 
            this.winFilter1.Edition = "Other";
            this.winFilter1.FilterDescription = "";
            this.winFilter1.FilterDescriptionType = Romens.Common.Win.Controls.FilterType.Relation;
            this.winFilter1.ForUltraGrid = false;
            this.winFilter1.Location = new System.Drawing.Point(6, 6);
            this.winFilter1.Name = "winFilter1";
            this.winFilter1.Size = new System.Drawing.Size(504, 276);
            this.winFilter1.SysDate = new System.DateTime(((long)(0)));
            this.winFilter1.TabIndex = 0;
            this.winFilter1.UseOperator = false;
            // 
            // pageOrder
            // 
            this.pageOrder.Controls.Add(this.btnDelete);
            this.pageOrder.Controls.Add(this.btnDownMove);
            this.pageOrder.Controls.Add(this.btnUpMove);
            this.pageOrder.Controls.Add(this.spreadOrder);
            this.pageOrder.Controls.Add(this.btnAdd);
            this.pageOrder.Controls.Add(this.lstOrder);
            this.pageOrder.Location = new System.Drawing.Point(4, 21);
            this.pageOrder.Name = "pageOrder";
            this.pageOrder.Padding = new System.Windows.Forms.Padding(3);
            this.pageOrder.Size = new System.Drawing.Size(516, 352);
            this.pageOrder.TabIndex = 1;
            this.pageOrder.Text = "排序";
            this.pageOrder.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(423, 307);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(87, 28);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnDownMove
            // 
            this.btnDownMove.Location = new System.Drawing.Point(423, 206);
            this.btnDownMove.Name = "btnDownMove";
            this.btnDownMove.Size = new System.Drawing.Size(87, 28);
            this.btnDownMove.TabIndex = 4;
            this.btnDownMove.Text = "下移";
            this.btnDownMove.UseVisualStyleBackColor = true;
            // 
            // btnUpMove
            // 
            this.btnUpMove.Location = new System.Drawing.Point(423, 172);
            this.btnUpMove.Name = "btnUpMove";
            this.btnUpMove.Size = new System.Drawing.Size(87, 28);
            this.btnUpMove.TabIndex = 3;
            this.btnUpMove.Text = "上移";
            this.btnUpMove.UseVisualStyleBackColor = true;
            // 
            // spreadOrder
            // 
            this.spreadOrder.AccessibleDescription = "spreadOrder, Sheet1, Row 0, Column 0, ";
            this.spreadOrder.BackColor = System.Drawing.Color.Transparent;
            this.spreadOrder.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.spreadOrder.Location = new System.Drawing.Point(6, 172);
            this.spreadOrder.Name = "spreadOrder";
            this.spreadOrder.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.spreadOrder_Sheet1});
            this.spreadOrder.Size = new System.Drawing.Size(411, 163);
            this.spreadOrder.TabIndex = 2;
            this.spreadOrder.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            // 
            // spreadOrder_Sheet1
            // 
            this.spreadOrder_Sheet1.Reset();
            this.spreadOrder_Sheet1.SheetName = "Sheet1";
            this.spreadOrder_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.spreadOrder_Sheet1.ColumnCount = 3;
            this.spreadOrder_Sheet1.RowCount = 20;
            this.spreadOrder_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "排序字段";
            this.spreadOrder_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "升序";
            this.spreadOrder_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "降序";
            this.spreadOrder_Sheet1.Columns.Get(0).Label = "排序字段";
            this.spreadOrder_Sheet1.Columns.Get(0).Locked = true;
            this.spreadOrder_Sheet1.Columns.Get(0).Width = 150F;
            this.spreadOrder_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.spreadOrder_Sheet1.Columns.Get(1).Label = "升序";
            this.spreadOrder_Sheet1.Columns.Get(1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.spreadOrder_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.spreadOrder_Sheet1.Columns.Get(2).Label = "降序";
            this.spreadOrder_Sheet1.Columns.Get(2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.spreadOrder_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.spreadOrder_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnAdd
            // 
            this.btnAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAdd.Location = new System.Drawing.Point(423, 6);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 28);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // lstOrder
            // 
            this.lstOrder.FormattingEnabled = true;
            this.lstOrder.ItemHeight = 12;
            this.lstOrder.Location = new System.Drawing.Point(6, 6);
            this.lstOrder.Name = "lstOrder";
            this.lstOrder.Size = new System.Drawing.Size(411, 160);
            this.lstOrder.TabIndex = 0;
            // 
            // pageGridSet
            // 
            this.pageGridSet.Controls.Add(this.btnDefault);
            this.pageGridSet.Controls.Add(this.btnClear3);
            this.pageGridSet.Controls.Add(this.btnAll3);
            this.pageGridSet.Controls.Add(this.btnDownMove3);
            this.pageGridSet.Controls.Add(this.btnUpMove2);
            this.pageGridSet.Controls.Add(this.gridShowHidden);
            this.pageGridSet.Location = new System.Drawing.Point(4, 21);
            this.pageGridSet.Name = "pageGridSet";
            this.pageGridSet.Padding = new System.Windows.Forms.Padding(3);
            this.pageGridSet.Size = new System.Drawing.Size(516, 352);
            this.pageGridSet.TabIndex = 2;
            this.pageGridSet.Text = "表格设置";
            this.pageGridSet.UseVisualStyleBackColor = true;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(423, 307);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(87, 28);
            this.btnDefault.TabIndex = 9;
            this.btnDefault.Text = "默认值";
            this.btnDefault.UseVisualStyleBackColor = true;
            // 
            // btnClear3
            // 
            this.btnClear3.Location = new System.Drawing.Point(423, 199);
            this.btnClear3.Name = "btnClear3";
            this.btnClear3.Size = new System.Drawing.Size(87, 28);
            this.btnClear3.TabIndex = 8;
            this.btnClear3.Text = "全清";
            this.btnClear3.UseVisualStyleBackColor = true;
            // 
            // btnAll3
            // 
            this.btnAll3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnAll3.Location = new System.Drawing.Point(423, 165);
            this.btnAll3.Name = "btnAll3";
            this.btnAll3.Size = new System.Drawing.Size(87, 28);
            this.btnAll3.TabIndex = 7;
            this.btnAll3.Text = "全选";
            this.btnAll3.UseVisualStyleBackColor = true;
            // 
            // btnDownMove3
            // 
            this.btnDownMove3.Location = new System.Drawing.Point(423, 40);
            this.btnDownMove3.Name = "btnDownMove3";
            this.btnDownMove3.Size = new System.Drawing.Size(87, 28);
            this.btnDownMove3.TabIndex = 6;
            this.btnDownMove3.Text = "下移";
            this.btnDownMove3.UseVisualStyleBackColor = true;
            // 
            // btnUpMove2
            // 
            this.btnUpMove2.Location = new System.Drawing.Point(423, 6);
            this.btnUpMove2.Name = "btnUpMove2";
            this.btnUpMove2.Size = new System.Drawing.Size(87, 28);
            this.btnUpMove2.TabIndex = 5;
            this.btnUpMove2.Text = "上移";
            this.btnUpMove2.UseVisualStyleBackColor = true;
            // 
            // gridShowHidden
            // 
            this.gridShowHidden.AccessibleDescription = "gridShowHidden, Sheet1, Row 0, Column 0, ";
            this.gridShowHidden.BackColor = System.Drawing.Color.Transparent;
            this.gridShowHidden.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.gridShowHidden.Location = new System.Drawing.Point(3, 3);
            this.gridShowHidden.Name = "gridShowHidden";
            this.gridShowHidden.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.gridShowHidden.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.gridShowHidden_Sheet1});
            this.gridShowHidden.Size = new System.Drawing.Size(414, 335);
            this.gridShowHidden.TabIndex = 3;
            this.gridShowHidden.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            // 
            // gridShowHidden_Sheet1
            // 
            this.gridShowHidden_Sheet1.Reset();
            this.gridShowHidden_Sheet1.SheetName = "Sheet1";
            this.gridShowHidden_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.gridShowHidden_Sheet1.ColumnCount = 3;
            this.gridShowHidden_Sheet1.RowCount = 20;
            this.gridShowHidden_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "标题";
            this.gridShowHidden_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "显示";
            this.gridShowHidden_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "宽度";
            this.gridShowHidden_Sheet1.Columns.Get(0).Label = "标题";
            this.gridShowHidden_Sheet1.Columns.Get(0).Locked = true;
            this.gridShowHidden_Sheet1.Columns.Get(0).Width = 150F;
            this.gridShowHidden_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.gridShowHidden_Sheet1.Columns.Get(1).Label = "显示";
            this.gridShowHidden_Sheet1.Columns.Get(1).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.gridShowHidden_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.gridShowHidden_Sheet1.Columns.Get(2).Label = "宽度";
            this.gridShowHidden_Sheet1.Columns.Get(2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.gridShowHidden_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.gridShowHidden_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(441, 394);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(91, 29);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(538, 394);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblScheme
            // 
            this.lblScheme.AutoSize = true;
            this.lblScheme.Location = new System.Drawing.Point(8, 11);
            this.lblScheme.Name = "lblScheme";
            this.lblScheme.Size = new System.Drawing.Size(35, 12);
            this.lblScheme.TabIndex = 3;
            this.lblScheme.Text = "方案:";
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnDele,
            this.btnClear});
            this.toolStrip.Location = new System.Drawing.Point(6, 28);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(79, 25);
            this.toolStrip.TabIndex = 4;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(23, 22);
            this.btnSave.Text = "保存";
            // 
            // btnDele
            // 
            this.btnDele.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDele.Image = ((System.Drawing.Image)(resources.GetObject("btnDele.Image")));
            this.btnDele.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDele.Name = "btnDele";
            this.btnDele.Size = new System.Drawing.Size(23, 22);
            this.btnDele.Text = "删除";
            // 
            // btnClear
            // 
            this.btnClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(23, 22);
            this.btnClear.Text = "清除";
            // 
            // lstScheme
            // 
            this.lstScheme.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lstScheme.LargeImageList = this.imageList1;
            this.lstScheme.Location = new System.Drawing.Point(6, 57);
            this.lstScheme.MultiSelect = false;
            this.lstScheme.Name = "lstScheme";
            this.lstScheme.ShowItemToolTips = true;
            this.lstScheme.Size = new System.Drawing.Size(99, 367);
            this.lstScheme.SmallImageList = this.imageList1;
            this.lstScheme.StateImageList = this.imageList1;
            this.lstScheme.TabIndex = 5;
            this.lstScheme.UseCompatibleStateImageBehavior = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "管理.png");
            // 
            // frmFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(632, 430);
            this.Controls.Add(this.lstScheme);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.lblScheme);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabFilter);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.Text = "条件过滤";
            this.Controls.SetChildIndex(this.tabFilter, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblScheme, 0);
            this.Controls.SetChildIndex(this.toolStrip, 0);
            this.Controls.SetChildIndex(this.lstScheme, 0);
            this.tabFilter.ResumeLayout(false);
            this.pageCondition.ResumeLayout(false);
            this.pageCondition.PerformLayout();
            this.pageOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spreadOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spreadOrder_Sheet1)).EndInit();
            this.pageGridSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridShowHidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridShowHidden_Sheet1)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabFilter;
        private System.Windows.Forms.TabPage pageCondition;
        private System.Windows.Forms.TabPage pageOrder;
        private System.Windows.Forms.TabPage pageGridSet;
        private Romens.Common.Win.Controls.WinFilter winFilter1;
        private System.Windows.Forms.ComboBox cboTime;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.ComboBox cboAuditing;
        private System.Windows.Forms.Label lblAuditing;
        private FarPoint.Win.Spread.FpSpread spreadOrder;
        private FarPoint.Win.Spread.SheetView spreadOrder_Sheet1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstOrder;
        private System.Windows.Forms.Button btnUpMove;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnDownMove;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.Button btnClear3;
        private System.Windows.Forms.Button btnAll3;
        private System.Windows.Forms.Button btnDownMove3;
        private System.Windows.Forms.Button btnUpMove2;
        private FarPoint.Win.Spread.FpSpread gridShowHidden;
        private FarPoint.Win.Spread.SheetView gridShowHidden_Sheet1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Romens.Common.Win.Controls.RmDateTime txtEndDate;
        private Romens.Common.Win.Controls.RmDateTime txtStartDate;
        private System.Windows.Forms.Label lblScheme;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnDele;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ListView lstScheme;
        private System.Windows.Forms.ImageList imageList1;
    }
}
