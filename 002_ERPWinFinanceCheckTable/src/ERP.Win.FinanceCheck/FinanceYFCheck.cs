/*
 * A WinForms control that compares payable balances per supplier between business tables and a
 * financial system, for a chosen interface scheme, year and period. InitValue fills the scheme
 * combo and the default year and period. Before that the combo has no data source, so a query
 * returns at once. The query button loads business balances, merges the financial figures into
 * them by financial code and stores the merged DataSet in ds. It hands that DataSet to
 * OnFinanceCheckQuery subscribers; the adjust button then filters ds to rows whose business and
 * financial figures differ.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheck
{
    public class FinanceYFCheck : ControlBase
    {
        /// <summary>
        /// Result of the last successful query; while it is null the adjust button does nothing.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Replaced in InitValue by the scheme table that is bound to cmbJKFA; the query reads
        /// OrgCode and ConnString from the selected row.
        /// </summary>
        private DataTable voucherSet = new DataTable();
        /// <summary>
        /// Created only in InitValue; the query click builds its own NetAccesser.
        /// </summary>
        private NetAccesser access = null; 

        public FinanceYFCheck()
        {
            InitializeComponent();
            btnQuery.Click += new EventHandler(btnQuery_Click);
            btnAdjust.Click += new EventHandler(btnAdjust_Click);
        }

        private void btnAdjust_Click(object sender, EventArgs e)
        {
            if (ds == null) return;
            // Each business figure is compared with its financial twin, and isnull turns a missing
            // value into zero on both sides. A business 100 against a financial null therefore
            // shows, while two nulls do not. The filter stays on the table view until the next
            // query clears it.
            ds.Tables[0].DefaultView.RowFilter = "isnull(期初余额,0)<>isnull(财务期初余额,0) or isnull(借方金额,0)<>isnull(财务借方金额,0) or isnull(贷方金额,0)<>isnull(财务贷方金额,0) or isnull(期末余额,0) <> isnull(财务期末余额,0)";
        }

        private void txtSP_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #region 查询

        /// <summary>
        /// Re-entry guard for the query click, cleared on every exit path including the catch.
        /// </summary>
        private bool blExec = false;
        public event FinanceCheckQueryHandler OnFinanceCheckQuery;
        public delegate void FinanceCheckQueryHandler(FinanceCheckQueryEventArgs e);
        /// <summary>
        /// The business query runs first, then each financial row is matched to business rows
        /// through the 财务代码 filter. The filter is reset afterwards, so subscribers get the full
        /// table.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                if (!blExec)
                {
                    this.Cursor = Cursors.WaitCursor;
                    blExec = true;
                    string orgCode = "";
                    string connstr = "";
                    NetAccesser ws = new NetAccesser(facadeURL, linkType);
                    // With no scheme selected the cursor and the guard are restored and the method
                    // returns without any message.
                    if (cmbJKFA.SelectedValue != null)
                    {
                        DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                        orgCode = drv["OrgCode"].ToString();
                        connstr = drv["ConnString"].ToString();
                    }
                    else
                    {
                        orgCode = "";
                        connstr = "";
                        this.Cursor = Cursors.Default;
                        blExec = false;
                        return;
                    }
                    string fromyear = txtFromYear.Value.ToString();
                    string toperiod = txtToPeriod.Value.ToString();

                    // Reads the stored query text for the fixed key; a null result means either a
                    // call error or no definition, and the message shows which.
                    object define = ws.DoPostBack("RCP", PublicString.UserGuid, "GetValue","Select SELECTSQL From DATAQUERYDEFINE Where GUID='LCZWYFYE'");
                    if (define == null) throw new Exception(ws.HasError ? ws.Error.Message : "没有定义查询 LCZWYFYE");
                    string sql = define.ToString();

                    // Each known placeholder is replaced with the current operator's data; any
                    // other braces pass through unchanged.
                    sql = sql.Replace("{操作人员内码}", PublicString.OperatorInfo.userGuid);
                    sql = sql.Replace("{用户内码}", PublicString.OperatorInfo.userGuid);
                    sql = sql.Replace("{组织机构内码}", PublicString.OperatorInfo.orgGuid);
                    sql = sql.Replace("{组织机构代码}", PublicString.OperatorInfo.orgCode);
                    sql = sql.Replace("{组织机构名称}", PublicString.OperatorInfo.orgName);
                    sql = sql.Replace("{操作人员编号}", PublicString.OperatorInfo.userCode);
                    sql = sql.Replace("{用户编号}", PublicString.OperatorInfo.userCode);
                    sql = sql.Replace("{用户代码}", PublicString.OperatorInfo.userCode);
                    sql = sql.Replace("{操作人员名称}", PublicString.OperatorInfo.userName);
                    sql = sql.Replace("{用户名称}", PublicString.OperatorInfo.userName);

                    Hashtable hash = new Hashtable();
                    hash["ConnStr"] = connstr;
                    hash["FYear"] = fromyear;
                    // The financial call gets the period padded to two digits (3 becomes "03", 12
                    // stays "12"), while the business SQL below uses the unpadded value.
                    hash["FPeriod"] = toperiod.Length == 2 ? toperiod : "0" + toperiod;
                    hash["DWBH"] = orgCode;
                    hash["QueryInfo"] = sql;

                    // The rows are read below by their DWBH, YE, JFJE and DFJE columns.
                    DataTable dtFY = ws.DoPostBack("Voucher", PublicString.UserGuid, "GetLCTaxInfo", hash) as DataTable;
                    if (dtFY == null) throw new Exception(ws.Error.Message);

                    // Business side: CWYFYE summed per FDWBH for the year and period, inner-joined
                    // to GL_SUPER, so suppliers without a GL_SUPER row are dropped. The financial
                    // columns start at 0.00 and are filled by the merge.
                    sql = "SELECT T1.FDWBH 供应商代码,T2.KM2 财务代码,T2.MC 供应商名称,NVL(T1.FQCJE,0) 期初余额,0.00 财务期初余额,NVL(T1.FJFJE,0) 借方金额,0.00 财务借方金额,NVL(T1.FDFJE,0) 贷方金额,0.00 财务贷方金额,NVL(T1.FYE,0) 期末余额,0.00 财务期末余额 "
                        + " FROM (SELECT FDWBH,SUM(FYE) FYE,SUM(FQCJE) FQCJE,SUM(FJFJE) FJFJE,SUM(FDFJE) FDFJE FROM CWYFYE WHERE FYEAR=" + fromyear + " AND FPERIOD=" + toperiod+ " GROUP BY FDWBH) T1 "
                        + " INNER JOIN GL_SUPER T2 ON T1.FDWBH=T2.TJBH ";
                    DataSet result = ws.DoPostBack("RCP", PublicString.UserGuid, "GetDataSet", sql) as DataSet;
                    if (result == null) throw new Exception(ws.Error.Message);
                    ds = result;

                    DataTable dtTB = ds.Tables[0];
                    // 标志 is set to "1" on each row that the merge has touched.
                    dtTB.Columns.Add("标志");
                    for (int i = 0; i < dtFY.Rows.Count; i++)
                    {
                        // Single quotes in the code are doubled so that they cannot end the filter
                        // literal.
                        dtTB.DefaultView.RowFilter = "财务代码='"+dtFY.Rows[i]["DWBH"].ToString().Replace("'", "''")+"'";
                        if (dtTB.DefaultView.Count > 0)
                        {
                            for (int j = 0; j < dtTB.DefaultView.Count; j++)
                            {
                                // Only the first matching row takes the figures, and only when it
                                // is not yet marked; every later match is set to zero. A second
                                // financial row with the same DWBH finds the first row marked and
                                // sets it to zero as well.
                                if (j == 0 && (dtTB.DefaultView[j]["标志"] == null || dtTB.DefaultView[j]["标志"] == DBNull.Value || dtTB.DefaultView[j]["标志"].ToString() != "1"))
                                {
                                    // Opening balance is derived as closing minus credit plus
                                    // debit: YE 500, DFJE 200 and JFJE 50 give 350.
                                    dtTB.DefaultView[j]["财务期初余额"] = Convert.ToDecimal(dtFY.Rows[i]["YE"]) - Convert.ToDecimal(dtFY.Rows[i]["DFJE"]) + Convert.ToDecimal(dtFY.Rows[i]["JFJE"]);
                                    dtTB.DefaultView[j]["财务借方金额"] = dtFY.Rows[i]["JFJE"];
                                    dtTB.DefaultView[j]["财务贷方金额"] = dtFY.Rows[i]["DFJE"];
                                    dtTB.DefaultView[j]["财务期末余额"] = dtFY.Rows[i]["YE"];
                                    dtTB.DefaultView[j]["标志"] = "1";
                                    dtTB.DefaultView[j].EndEdit();
                                }
                                else
                                {
                                    dtTB.DefaultView[j]["财务期初余额"] = 0;
                                    dtTB.DefaultView[j]["财务借方金额"] = 0;
                                    dtTB.DefaultView[j]["财务贷方金额"] = 0;
                                    dtTB.DefaultView[j]["财务期末余额"] = 0;
                                    dtTB.DefaultView[j]["标志"] = "1";
                                    dtTB.DefaultView[j].EndEdit();
                                }
                            }
                        }
                        else
                        {
                            // A financial code with no business row is appended with empty
                            // supplier fields. Its business amounts stay DBNull, which the adjust
                            // filter reads as zero.
                            DataRow dr = dtTB.NewRow();
                            dr["供应商代码"] = "";
                            dr["财务代码"] = dtFY.Rows[i]["DWBH"].ToString();
                            dr["供应商名称"] = "";
                            dr["财务期初余额"] = Convert.ToDecimal(dtFY.Rows[i]["YE"]) - Convert.ToDecimal(dtFY.Rows[i]["DFJE"]) + Convert.ToDecimal(dtFY.Rows[i]["JFJE"]);
                            dr["财务借方金额"] = dtFY.Rows[i]["JFJE"];
                            dr["财务贷方金额"] = dtFY.Rows[i]["DFJE"];
                            dr["财务期末余额"] = dtFY.Rows[i]["YE"];
                            dr["标志"] = "1";
                            dr.EndEdit();
                            dtTB.Rows.Add(dr);
                        }
                    }
                    dtTB.DefaultView.RowFilter = "";                    
                    
                    string reportCode = "RptFinanceYFCheck";
                    string reportName = "应付账款财务业务对账";
                    // The report code and name are fixed; nothing is raised when no handler is
                    // attached, though ds is still kept.
                    if (OnFinanceCheckQuery != null)
                    {
                        FinanceCheckQueryEventArgs queryArgs = new FinanceCheckQueryEventArgs();
                        queryArgs.reportCode = reportCode;
                        queryArgs.reportName = reportName;
                        queryArgs.dataSource = ds;
                        OnFinanceCheckQuery(queryArgs);
                    }                   

                    this.Cursor = Cursors.Default;
                    blExec = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null reply or a failed conversion in the merge, ends
                // here with a message. A failure after ds was assigned leaves the partly merged
                // set in ds.
                ShowMessage(ex.Message);
                blExec = false;
                this.Cursor =  Cursors.Default;
            }
        }

       
        #endregion

        #region 初始化默认值
        /// <summary>
        /// When GetVoucherSetting returns null or DBNull, the method leaves the combo unbound and
        /// the year and period at their designer values.
        /// </summary>
        public void InitValue()
        {
            try
            {
                access = new NetAccesser(facadeURL, linkType);

                object val = access.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting", "");
                // A call error is shown but does not stop the method; the null check below
                // decides.
                if (access.HasError) ShowMessage(access.Error.Message);
                if (val == null || val == DBNull.Value) return;
                voucherSet = val as DataTable;

                cmbJKFA.DisplayMember = "NAME";
                cmbJKFA.ValueMember = "GUID";

                cmbJKFA.DataSource = voucherSet;
                // Selects the first scheme so that a query can run without user choice.
                if (cmbJKFA.Items.Count > 0) cmbJKFA.SelectedIndex = 0;

                string sql = "";
                // The profile table is fetched once and then filtered per key.
                sql = "SELECT FKEY,FVALUE FROM T_SYSTEMPROFILE WHERE FKEY='FCurrYear' OR FKEY='FStartYear' OR FKEY='FCurrPeriod' OR FKEY='FStartPeriod'";
                DataTable dtTmp = new DataTable();
                dtTmp = access.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", sql) as DataTable;
                if (dtTmp == null) throw new Exception(access.Error.Message);
                if (dtTmp.Rows.Count > 0)
                {
                    dtTmp.DefaultView.RowFilter = "FKEY='FCurrYear'";
                    if (dtTmp.DefaultView.Count > 0)
                    {
                        // The current year becomes both the value and the upper bound, so later
                        // years cannot be chosen.
                        txtFromYear.Value = int.Parse(dtTmp.DefaultView[0]["FVALUE"].ToString());
                        txtFromYear.Maximum = int.Parse(dtTmp.DefaultView[0]["FVALUE"].ToString());
                    }
                    dtTmp.DefaultView.RowFilter = "FKEY='FStartYear'";
                    if (dtTmp.DefaultView.Count > 0)
                    {
                        // Start year becomes the lower bound; a non-numeric value throws and lands
                        // in the catch.
                        txtFromYear.Minimum = int.Parse(dtTmp.DefaultView[0]["FVALUE"].ToString());
                    }
                    dtTmp.DefaultView.RowFilter = "FKEY='FCurrPeriod'";
                    if (dtTmp.DefaultView.Count > 0)
                    {
                        // Current period is the default; the designer range is 1 to 12, so a value
                        // outside it throws into the catch.
                        txtToPeriod.Value = int.Parse(dtTmp.DefaultView[0]["FVALUE"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        #endregion

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnQuery;
        private Romens.Common.Win.Controls.RmText txtSP;
        private System.Windows.Forms.Label lblToPeriod;
        private System.Windows.Forms.NumericUpDown txtToPeriod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown txtFromPeriod;
        private System.Windows.Forms.NumericUpDown txtFromYear;
        private System.Windows.Forms.Label lblFromYear;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAdjust;
        private System.Windows.Forms.Label lblJKFA;
        private System.Windows.Forms.ComboBox cmbJKFA;

        /// <summary>
        /// Releases the designer container's components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one top-docked panel holds every control. txtSP, txtFromPeriod, label1
        /// and label2 are hidden, so only scheme, year and period inputs and the two buttons are
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdjust = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.txtSP = new Romens.Common.Win.Controls.RmText();
            this.lblToPeriod = new System.Windows.Forms.Label();
            this.txtToPeriod = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFromPeriod = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFromYear = new System.Windows.Forms.NumericUpDown();
            this.lblFromYear = new System.Windows.Forms.Label();
            this.lblJKFA = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtToPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromYear)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblJKFA);
            this.panel1.Controls.Add(this.cmbJKFA);
            this.panel1.Controls.Add(this.btnAdjust);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Controls.Add(this.txtSP);
            this.panel1.Controls.Add(this.lblToPeriod);
            this.panel1.Controls.Add(this.txtToPeriod);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtFromPeriod);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtFromYear);
            this.panel1.Controls.Add(this.lblFromYear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1019, 31);
            this.panel1.TabIndex = 0;
            // 
            // btnAdjust
            // 
            this.btnAdjust.Location = new System.Drawing.Point(495, 4);
            this.btnAdjust.Name = "btnAdjust";
            this.btnAdjust.Size = new System.Drawing.Size(75, 23);
            this.btnAdjust.TabIndex = 9;
            this.btnAdjust.Text = "调整";
            this.btnAdjust.UseVisualStyleBackColor = true;
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(414, 4);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.TabIndex = 1;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            // 
            // txtSP
            // 
            this.txtSP.AimField = "";
            this.txtSP.AttachInfo = "";
            this.txtSP.AttachWhere = "";
            this.txtSP.AutoTab = true;
            this.txtSP.Caption = "商品:";
            this.txtSP.CaptionWidth = 40;
            this.txtSP.Code = "";
            ((Romens.Common.Win.ControlBase)(this.txtSP)).CtrlObject = null;
            this.txtSP.DataSelectType = "";
            this.txtSP.DefaultValue = "";
            ((Romens.Common.Win.ControlBase)(this.txtSP)).FacadeURL = null;
            this.txtSP.FieldName = "";
            this.txtSP.GUID = "";
            this.txtSP.HelpCodeName = "";
            this.txtSP.HideCols = "";
            this.txtSP.IsMust = false;
            this.txtSP.IsSpaceAllSelect = false;
            this.txtSP.ItemName = "";
            ((Romens.Common.Win.ControlBase)(this.txtSP)).LinkType = default(Romens.RCP.NET.emLinkType);
            ((System.Windows.Forms.Control)(this.txtSP)).Location = new System.Drawing.Point(822, 6);
            this.txtSP.MaxLength = 32767;
            this.txtSP.Multiline = false;
            this.txtSP.MultiSelectStyle = 0;
            ((System.Windows.Forms.Control)(this.txtSP)).Name = "txtSP";
            ((Romens.Common.Win.ControlBase)(this.txtSP)).NetInfo = "";
            this.txtSP.NextControl = "";
            this.txtSP.OriGuid = "";
            this.txtSP.OriValue = "";
            this.txtSP.QuoteColumns = "";
            this.txtSP.QuoteValues = "";
            this.txtSP.RefreshType = Romens.Common.Win.Controls.emRefreshType.Auto;
            this.txtSP.Relation = "";
            this.txtSP.SelectCode = "";
            this.txtSP.SelectGuid = "";
            this.txtSP.SelectName = "";
            this.txtSP.SelectOther = "";
            this.txtSP.SelectSQL = "";
            this.txtSP.SelectValueOther = "";
            ((System.Windows.Forms.Control)(this.txtSP)).Size = new System.Drawing.Size(172, 20);
            ((Romens.Common.Win.ControlBase)(this.txtSP)).SysDate = new System.DateTime(((long)(0)));
            ((System.Windows.Forms.Control)(this.txtSP)).TabIndex = 0;
            this.txtSP.TextBoxEnabled = true;
            this.txtSP.Type = default(Romens.Common.Win.Controls.emTextBoxType);
            this.txtSP.UpdateReadOnly = "";
            this.txtSP.Upperlower = "";
            this.txtSP.Value = "";
            ((System.Windows.Forms.Control)(this.txtSP)).Visible = false;
            // 
            // lblToPeriod
            // 
            this.lblToPeriod.AutoSize = true;
            this.lblToPeriod.Location = new System.Drawing.Point(373, 9);
            this.lblToPeriod.Name = "lblToPeriod";
            this.lblToPeriod.Size = new System.Drawing.Size(17, 12);
            this.lblToPeriod.TabIndex = 6;
            this.lblToPeriod.Text = "月";
            // 
            // txtToPeriod
            // 
            this.txtToPeriod.Location = new System.Drawing.Point(315, 5);
            this.txtToPeriod.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtToPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtToPeriod.Name = "txtToPeriod";
            this.txtToPeriod.Size = new System.Drawing.Size(50, 21);
            this.txtToPeriod.TabIndex = 2;
            this.txtToPeriod.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(869, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "期到";
            this.label2.Visible = false;
            // 
            // txtFromPeriod
            // 
            this.txtFromPeriod.Location = new System.Drawing.Point(811, 7);
            this.txtFromPeriod.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtFromPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtFromPeriod.Name = "txtFromPeriod";
            this.txtFromPeriod.Size = new System.Drawing.Size(50, 21);
            this.txtFromPeriod.TabIndex = 1;
            this.txtFromPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtFromPeriod.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(782, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "从";
            this.label1.Visible = false;
            // 
            // txtFromYear
            // 
            this.txtFromYear.Location = new System.Drawing.Point(237, 5);
            this.txtFromYear.Maximum = new decimal(new int[] {
            2200,
            0,
            0,
            0});
            this.txtFromYear.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.txtFromYear.Name = "txtFromYear";
            this.txtFromYear.Size = new System.Drawing.Size(52, 21);
            this.txtFromYear.TabIndex = 0;
            this.txtFromYear.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // lblFromYear
            // 
            this.lblFromYear.AutoSize = true;
            this.lblFromYear.Location = new System.Drawing.Point(295, 9);
            this.lblFromYear.Name = "lblFromYear";
            this.lblFromYear.Size = new System.Drawing.Size(17, 12);
            this.lblFromYear.TabIndex = 0;
            this.lblFromYear.Text = "年";
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(5, 10);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(59, 12);
            this.lblJKFA.TabIndex = 11;
            this.lblJKFA.Text = "接口方案:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(70, 6);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(161, 20);
            this.cmbJKFA.TabIndex = 10;
            // 
            // FinanceYFCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "FinanceYFCheck";
            this.Size = new System.Drawing.Size(1019, 32);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtToPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromYear)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
