/*
 * A WinForms user control that checks per-supplier tax balances from the business database against
 * balances returned by a finance service, then hands the merged DataSet to whoever handles
 * OnFinanceCheckQuery. InitValue fills the interface-scheme combo box and seeds the year and
 * period spinners. Until the combo box has a selection, the query button returns without doing
 * anything. Changing year or period recomputes an invoice date window. The query merges finance
 * balances into the business rows by finance code and stores the result in ds, which the adjust
 * button then filters to rows whose balances differ.
 */
using Romens.Common.Win;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheck
{
    public class FinanceCheck : Romens.Common.Win.ControlBase
    {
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
        private Romens.Common.Win.Controls.RmDateTime txtEnd;
        private Romens.Common.Win.Controls.RmDateTime txtStart;
        private System.Windows.Forms.Button btnAdjust;
        private System.Windows.Forms.Label lblJKFA;
        private System.Windows.Forms.ComboBox cmbJKFA;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Result of the last successful query; stays null until then, which btnAdjust_Click
        /// checks.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Replaced by the voucher-setting table from InitValue and bound to cmbJKFA; its OrgCode
        /// and ConnString columns are read when querying.
        /// </summary>
        private DataTable voucherSet = new DataTable();

        public delegate void FinanceCheckQueryHandler(FinanceCheckQueryEventArgs e);
        public event FinanceCheckQueryHandler OnFinanceCheckQuery;
        /// <summary>
        /// Set by InitValue; btnQuery_Click builds its own local NetAccesser instead.
        /// </summary>
        private NetAccesser access = null;
        /// <summary>
        /// Re-entry guard for the query; every exit path of btnQuery_Click resets it, including the
        /// catch.
        /// </summary>
        private bool blExec = false;
        public FinanceCheck()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent, so the designer defaults do not
            // trigger a date recompute and both date controls keep 1900-01-01 until year or period
            // changes.
            btnQuery.Click += new EventHandler(btnQuery_Click);
            btnAdjust.Click += new EventHandler(btnAdjust_Click);
            txtToPeriod.ValueChanged += new EventHandler(txtToPeriod_ValueChanged);
            // Year and period changes share one handler, so the date window follows both.
            txtFromYear.ValueChanged += new EventHandler(txtToPeriod_ValueChanged);
        }

        void txtToPeriod_ValueChanged(object sender, EventArgs e)
        {
            // The window runs from the 26th of the previous month to the 25th of the chosen one:
            // year 2023, period 3 gives 2023-02-26 to 2023-03-25, and period 1 gives 2022-12-26 to
            // 2023-01-25.
            txtStart.Value = Convert.ToDateTime(txtFromYear.Value.ToString() + "-" + this.txtToPeriod.Value.ToString() + "-26").AddMonths(-1);
            txtEnd.Value = Convert.ToDateTime(txtFromYear.Value.ToString() + "-" + this.txtToPeriod.Value.ToString() + "-25");
        }

        void btnAdjust_Click(object sender, EventArgs e)
        {
            if (ds == null) return;
            // Shows only rows whose closing balance differs from the finance balance, with nulls
            // counted as 0. The filter stays on ds until a new query replaces it.
            ds.Tables[0].DefaultView.RowFilter = "isnull(期末余额,0) <> isnull(财务余额,0)";
        }

        private void txtSP_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                if (!blExec)
                {
                    blExec = true;
                    this.Cursor = Cursors.WaitCursor;

                    string strDWBH = "";
                    string sConn = "";

                    NetAccesser access = new NetAccesser(this.facadeURL, this.linkType);

                    // With no scheme selected, the cursor and guard are reset and the click
                    // returns without any message.
                    if (this.cmbJKFA.SelectedValue != null)
                    {
                        DataRowView r = this.cmbJKFA.SelectedItem as DataRowView;
                        strDWBH = r["OrgCode"].ToString();
                        sConn = r["ConnString"].ToString();
                    }
                    else
                    {
                        strDWBH = "";
                        sConn = "";
                        this.Cursor = Cursors.Default;
                        blExec = false;
                        return;
                    }

                    string strYear = txtFromYear.Value.ToString();
                    string strPeriod = txtToPeriod.Value.ToString();

                    // Loads a stored SQL text by its GUID; a null result becomes an error carrying
                    // the service message when there is one.
                    object define = access.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "Select SELECTSQL From DATAQUERYDEFINE Where GUID='LCZWFZYS1TAX'");
                    if (define == null) throw new Exception(access.HasError ? access.Error.Message : "没有定义查询 LCZWFZYS1TAX");
                    string ls_sql = define.ToString();
                    // Fills operator and organisation placeholders from the logged-in user;
                    // several placeholder spellings map to the same value.
                    ls_sql = ls_sql.Replace("{操作人员内码}", Romens.Common.PublicString.OperatorInfo.userGuid);
                    ls_sql = ls_sql.Replace("{用户内码}", Romens.Common.PublicString.OperatorInfo.userGuid);
                    ls_sql = ls_sql.Replace("{组织机构内码}", Romens.Common.PublicString.OperatorInfo.orgGuid);
                    ls_sql = ls_sql.Replace("{组织机构代码}", Romens.Common.PublicString.OperatorInfo.orgCode);
                    ls_sql = ls_sql.Replace("{组织机构名称}", Romens.Common.PublicString.OperatorInfo.orgName);
                    ls_sql = ls_sql.Replace("{操作人员编号}", Romens.Common.PublicString.OperatorInfo.userCode);
                    ls_sql = ls_sql.Replace("{用户编号}", Romens.Common.PublicString.OperatorInfo.userCode);
                    ls_sql = ls_sql.Replace("{用户代码}", Romens.Common.PublicString.OperatorInfo.userCode);
                    ls_sql = ls_sql.Replace("{操作人员名称}", Romens.Common.PublicString.OperatorInfo.userName);
                    ls_sql = ls_sql.Replace("{用户名称}", Romens.Common.PublicString.OperatorInfo.userName);

                    Hashtable param = new Hashtable();
                    param["ConnStr"] = sConn;
                    param["FYear"] = strYear;
                    // The finance call gets a two-digit period (3 becomes "03", 12 stays "12"),
                    // while the business SQL below uses the unpadded value.
                    param["FPeriod"] = strPeriod.Length == 2 ? strPeriod : "0" + strPeriod;
                    param["DWBH"] = strDWBH;
                    param["QueryInfo"] = ls_sql;

                    // Finance balances per unit; the merge below reads their DWBH and FTAXYE
                    // columns.
                    DataTable dtFinance = access.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetLCTaxInfo", param) as DataTable;
                    if (dtFinance == null) throw new Exception(access.Error.Message);
                    // Oracle SQL: per supplier, it sums FTAXYE from CWYFYE for the year and period
                    // and maps each supplier to its finance code KM2 through GL_SUPER. It then
                    // subtracts the invoice tax SE from YFFP dated within txtStart..txtEnd. For
                    // example, business 1000 minus invoices 200 gives a closing balance of 800.
                    // The finance balance starts at 0.00 and is filled in by the merge.
                    ls_sql = "SELECT T1.FDWBH 供应商代码,T2.KM2 财务代码,T2.MC 供应商名称,NVL(T1.FTAXYE,0) 业务余额,NVL(T3.SE,0) 变动发票额,NVL(T1.FTAXYE,0)-NVL(T3.SE,0) 期末余额,0.00 财务余额 " +
                               " FROM (SELECT FDWBH,SUM(FTAXYE) FTAXYE FROM CWYFYE WHERE FYEAR=" + strYear + "" +
                               " AND FPERIOD=" + strPeriod + " " +
                               " GROUP BY FDWBH) T1 " +
                               " INNER JOIN GL_SUPER T2 ON T1.FDWBH=T2.TJBH" +
                               " LEFT JOIN (SELECT TJBH,SUM(SE) SE FROM YFFP WHERE  TO_DATE(to_char(CHALKDATE,'yyyy-MM-dd'),'yyyy-MM-dd') BETWEEN TO_DATE('" + txtStart.Value.ToString("yyyy-MM-dd") + "','yyyy-MM-dd') AND TO_DATE('" + txtEnd.Value.ToString("yyyy-MM-dd") + "','yyyy-MM-dd') GROUP BY TJBH)  " +
                               " T3 ON T1.FDWBH=T3.TJBH ";

                    DataSet result = access.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataSet", ls_sql) as DataSet;
                    if (result == null) throw new Exception(access.Error.Message);
                    ds = result;

                    DataTable dt = ds.Tables[0];
                    // Marks rows that have already received a finance balance.
                    dt.Columns.Add("标志");
                    for (int i = 0; i < dtFinance.Rows.Count; i++)
                    {
                        // Narrows the view to rows with this finance code; single quotes are
                        // doubled so the filter expression parses.
                        dt.DefaultView.RowFilter = "财务代码='" + dtFinance.Rows[i]["DWBH"].ToString().Replace("'", "''") + "'";
                        if (dt.DefaultView.Count > 0)
                        {
                            for (int j = 0; j < dt.DefaultView.Count; j++)
                            {
                                // Only the first matching row gets the finance amount, so a code
                                // shared by several suppliers is counted once. If finance sends
                                // code A with 500 and two rows match, they get 500 and 0. If that
                                // first row is already flagged from an earlier finance row with
                                // the same code, it is set to 0.
                                if (j == 0 && (dt.DefaultView[j]["标志"] == null || dt.DefaultView[j]["标志"] == DBNull.Value || dt.DefaultView[j]["标志"].ToString() != "1"))
                                {
                                    dt.DefaultView[j]["财务余额"] = dtFinance.Rows[i]["FTAXYE"];
                                    dt.DefaultView[j]["标志"] = "1";
                                    dt.DefaultView[j].EndEdit();
                                }
                                else
                                {
                                    dt.DefaultView[j]["财务余额"] = 0;
                                    dt.DefaultView[j]["标志"] = "1";
                                    dt.DefaultView[j].EndEdit();
                                }
                            }
                        }
                        else
                        {
                            // A finance code with no business row is added with blank supplier
                            // fields; its business columns stay null, which the adjust filter
                            // treats as 0.
                            DataRow r = dt.NewRow();
                            r["供应商代码"] = "";
                            r["财务代码"] = dtFinance.Rows[i]["DWBH"].ToString();
                            r["供应商名称"] = "";
                            r["财务余额"] = dtFinance.Rows[i]["FTAXYE"];
                            r["标志"] = "1";
                            r.EndEdit();
                            dt.Rows.Add(r);
                        }
                    }
                    // Clears the merge filter so the full table is what gets reported.
                    dt.DefaultView.RowFilter = "";

                    string reportCode = "RptFinanceCheckTax";
                    string reportName = "代扣税金财务业务对账";

                    // Raised only when a handler is attached; it receives the report code, name
                    // and the whole ds.
                    if (OnFinanceCheckQuery != null)
                    {
                        FinanceCheckQueryEventArgs eArgs = new FinanceCheckQueryEventArgs();
                        eArgs.reportCode = reportCode;
                        eArgs.reportName = reportName;
                        eArgs.dataSource = ds;
                        OnFinanceCheckQuery(eArgs);
                    }
                    this.Cursor = Cursors.Default;
                    blExec = false;
                }
            }
            catch (Exception er)
            {
                // Any failure in the steps above is shown as a message, and the guard and cursor
                // are restored so the user can retry.
                this.ShowMessage(er.Message);
                blExec = false;
                this.Cursor = Cursors.Default;
            }
        }

        public void InitValue()
        {
            try
            {
                // Stores the accessor in the field, unlike the query, which makes its own.
                this.access = new NetAccesser(this.facadeURL, this.linkType);

                object o = this.access.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherSetting","");

                // A service error is shown but does not stop the method; a null or DBNull result
                // then returns, leaving the combo box empty.
                if (this.access.HasError) this.ShowMessage(this.access.Error.Message);

                if (o == null || o == DBNull.Value) return;

                this.voucherSet = o as DataTable;

                // Display and value members are set before DataSource so the binding uses them
                // straight away.
                this.cmbJKFA.DisplayMember = "NAME";
                this.cmbJKFA.ValueMember = "GUID";
                this.cmbJKFA.DataSource = this.voucherSet;

                if (this.cmbJKFA.Items.Count > 0) this.cmbJKFA.SelectedIndex = 0;

                string ls_sql = "";
                ls_sql = "SELECT FKEY,FVALUE FROM T_SYSTEMPROFILE WHERE FKEY='FCurrYear' OR FKEY='FStartYear' OR FKEY='FCurrPeriod' OR FKEY='FStartPeriod'";
                DataTable dataTable = new DataTable();
                dataTable = this.access.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataTable", ls_sql) as DataTable;
                if (dataTable == null) throw new Exception(this.access.Error.Message);
                if (dataTable.Rows.Count > 0)
                {
                    dataTable.DefaultView.RowFilter = "FKEY='FCurrYear'";
                    if (dataTable.DefaultView.Count > 0)
                    {
                        // Value is set before Maximum, so the current year must fall within the
                        // designer range 2000–2200 or NumericUpDown throws and the catch shows the
                        // message. Setting Value also fires the date handler.
                        this.txtFromYear.Value = int.Parse(dataTable.DefaultView[0]["FVALUE"].ToString());
                        this.txtFromYear.Maximum = int.Parse(dataTable.DefaultView[0]["FVALUE"].ToString());
                    }
                    dataTable.DefaultView.RowFilter = "FKEY='FStartYear'";
                    if (dataTable.DefaultView.Count > 0)
                    {
                        // The lower year limit comes from the profile start year.
                        this.txtFromYear.Minimum = int.Parse(dataTable.DefaultView[0]["FVALUE"].ToString());
                    }

                    dataTable.DefaultView.RowFilter = "FKEY='FCurrPeriod'";
                    if (dataTable.DefaultView.Count > 0)
                    {
                        // Setting the period also refreshes the date window through the
                        // ValueChanged handler.
                        this.txtToPeriod.Value = int.Parse(dataTable.DefaultView[0]["FVALUE"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Period allows 1–12 with a default of 12, and year allows 2000–2200 with
        /// a default of 2000. txtSP, txtFromPeriod, label1 and label2 are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdjust = new System.Windows.Forms.Button();
            this.txtEnd = new Romens.Common.Win.Controls.RmDateTime();
            this.txtStart = new Romens.Common.Win.Controls.RmDateTime();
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
            this.panel1.Controls.Add(this.txtEnd);
            this.panel1.Controls.Add(this.txtStart);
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
            this.btnAdjust.Location = new System.Drawing.Point(934, 5);
            this.btnAdjust.Name = "btnAdjust";
            this.btnAdjust.Size = new System.Drawing.Size(75, 23);
            this.btnAdjust.TabIndex = 9;
            this.btnAdjust.Text = "调整";
            this.btnAdjust.UseVisualStyleBackColor = true;
            // 
            // txtEnd
            // 
            this.txtEnd.AimField = "";
            this.txtEnd.Caption = "结束日期:";
            this.txtEnd.CaptionWidth = 60;
            this.txtEnd.CtrlObject = null;
            this.txtEnd.DefaultValue = "";
            this.txtEnd.FacadeURL = "";
            this.txtEnd.FieldName = "";
            this.txtEnd.IsMust = false;
            this.txtEnd.LinkType = default(Romens.RCP.NET.emLinkType);
            this.txtEnd.Location = new System.Drawing.Point(634, 6);
            this.txtEnd.MaxValue = "0001/1/1 0:00:00";
            this.txtEnd.MinValue = "0001/1/1 0:00:00";
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.NetInfo = "";
            this.txtEnd.Relation = "";
            this.txtEnd.Size = new System.Drawing.Size(206, 20);
            this.txtEnd.SysDate = new System.DateTime(((long)(0)));
            this.txtEnd.TabIndex = 8;
            this.txtEnd.TextBoxEnabled = true;
            this.txtEnd.UpdateReadOnly = "";
            this.txtEnd.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // txtStart
            // 
            this.txtStart.AimField = "";
            this.txtStart.Caption = "发票起始日期:";
            this.txtStart.CaptionWidth = 90;
            this.txtStart.CtrlObject = null;
            this.txtStart.DefaultValue = "";
            this.txtStart.FacadeURL = "";
            this.txtStart.FieldName = "";
            this.txtStart.IsMust = false;
            this.txtStart.LinkType = default(Romens.RCP.NET.emLinkType);
            this.txtStart.Location = new System.Drawing.Point(400, 6);
            this.txtStart.MaxValue = "0001/1/1 0:00:00";
            this.txtStart.MinValue = "0001/1/1 0:00:00";
            this.txtStart.Name = "txtStart";
            this.txtStart.NetInfo = "";
            this.txtStart.Relation = "";
            this.txtStart.Size = new System.Drawing.Size(228, 20);
            this.txtStart.SysDate = new System.DateTime(((long)(0)));
            this.txtStart.TabIndex = 7;
            this.txtStart.TextBoxEnabled = true;
            this.txtStart.UpdateReadOnly = "";
            this.txtStart.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(853, 5);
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
            this.txtSP.CtrlObject = null;
            this.txtSP.DataSelectType = "";
            this.txtSP.DefaultValue = "";
            this.txtSP.FacadeURL = null;
            this.txtSP.FieldName = "";
            this.txtSP.GUID = "";
            this.txtSP.HelpCodeName = "";
            this.txtSP.HideCols = "";
            this.txtSP.IsMust = false;
            this.txtSP.IsSpaceAllSelect = false;
            this.txtSP.ItemName = "";
            this.txtSP.LinkType = default(Romens.RCP.NET.emLinkType);
            this.txtSP.Location = new System.Drawing.Point(822, 6);
            this.txtSP.MaxLength = 32767;
            this.txtSP.Multiline = false;
            this.txtSP.MultiSelectStyle = 0;
            this.txtSP.Name = "txtSP";
            this.txtSP.NetInfo = "";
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
            this.txtSP.Size = new System.Drawing.Size(172, 20);
            this.txtSP.SysDate = new System.DateTime(((long)(0)));
            this.txtSP.TabIndex = 0;
            this.txtSP.TextBoxEnabled = true;
            this.txtSP.Type = default(Romens.Common.Win.Controls.emTextBoxType);
            this.txtSP.UpdateReadOnly = "";
            this.txtSP.Upperlower = "";
            this.txtSP.Value = "";
            this.txtSP.Visible = false;
            // 
            // lblToPeriod
            // 
            this.lblToPeriod.AutoSize = true;
            this.lblToPeriod.Location = new System.Drawing.Point(376, 11);
            this.lblToPeriod.Name = "lblToPeriod";
            this.lblToPeriod.Size = new System.Drawing.Size(17, 12);
            this.lblToPeriod.TabIndex = 6;
            this.lblToPeriod.Text = "月";
            // 
            // txtToPeriod
            // 
            this.txtToPeriod.Location = new System.Drawing.Point(318, 7);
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
            this.txtFromYear.Location = new System.Drawing.Point(240, 7);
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
            this.lblFromYear.Location = new System.Drawing.Point(298, 11);
            this.lblFromYear.Name = "lblFromYear";
            this.lblFromYear.Size = new System.Drawing.Size(17, 12);
            this.lblFromYear.TabIndex = 0;
            this.lblFromYear.Text = "年";
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(8, 10);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(59, 12);
            this.lblJKFA.TabIndex = 15;
            this.lblJKFA.Text = "接口方案:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(73, 6);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(161, 20);
            this.cmbJKFA.TabIndex = 14;
            // 
            // FinanceCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "FinanceCheck";
            this.Size = new System.Drawing.Size(1019, 32);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtToPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromYear)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Payload of OnFinanceCheckQuery: which report to open and the merged data set to feed it.
    /// </summary>
    public class FinanceCheckQueryEventArgs : EventArgs
    {
        public string reportCode = "";
        public string reportName = "";
        public DataSet dataSource = null;
        public FinanceCheckQueryEventArgs() { }
    }
}
