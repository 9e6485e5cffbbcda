/*
 * Reconciles receivable balances per customer between the business ledger and the finance side,
 * which is reached through an interface scheme. InitValue must run first: it fills the scheme
 * combo and sets the year and period spinners from system profile values. The Query button pulls
 * finance figures through the chosen scheme, then pulls business balances and merges both into one
 * table keyed by finance code. It keeps that table in ds and hands it to the OnFinanceCheckQuery
 * subscriber. The Adjust button only narrows the stored table's default view to rows whose two
 * sides disagree.
 */
using Romens.Common;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace ERP.Win.FinanceCheck
{
    public partial class FinanceYSCheck : ControlBase
    {
        public delegate void FinanceCheckQueryHandler(FinanceCheckQueryEventArgs e);
        /// <summary>
        /// Raised once per successful query with the report code, report name and merged DataSet;
        /// without a subscriber the result is still kept in ds for the Adjust button.
        /// </summary>
        public event FinanceCheckQueryHandler OnFinanceCheckQuery;
        /// <summary>
        /// Result of the last query that got its business data back; it stays null until then, so
        /// Adjust does nothing before a query.
        /// </summary>
        DataSet ds = null;
        DataTable voucherSet = new DataTable();
        Romens.RCP.NET.NetAccesser access = null;

        public FinanceYSCheck()
        {
            InitializeComponent();
            this.btnQuery.Click += btnQuery_Click;
            this.btnAdjust.Click += new EventHandler(btnAdjust_Click);
        }


        void btnAdjust_Click(object sender, EventArgs e)
        {
            if (ds == null)
                return;
            // Keeps rows where any of the four pairs (opening, debit, credit, closing) differ,
            // counting nulls as 0. Rows appended for finance codes with no business match have
            // null business columns, so they show whenever a finance figure is non-zero.
            ds.Tables[0].DefaultView.RowFilter = "isnull(期初余额,0)<>isnull(财务期初余额,0) or isnull(借方金额,0)<>isnull(财务借方金额,0) or isnull(贷方金额,0)<>isnull(财务贷方金额,0) or isnull(期末余额,0) <> isnull(财务期末余额,0)";
        }

        private void txtSP_KeyDown(object sender, KeyEventArgs e)
        {

        }
        bool blExec = false;

        void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // Re-entry guard: a click while a query is running is ignored. Every exit path,
                // including the catch and the no-scheme return, resets blExec and the cursor.
                if (!blExec)
                {
                    this.Cursor = Cursors.WaitCursor;
                    blExec = true;
                    //获取接口方案信息
                    string strOrgCode = "";
                    string strConnString = "";
                    Romens.RCP.NET.NetAccesser access;
                    access = new Romens.RCP.NET.NetAccesser(facadeURL, linkType);
                    DataRowView drv;
                    // The scheme row must carry OrgCode and ConnString columns. With no scheme
                    // selected, for example when InitValue found none, the query ends silently.
                    if (cmbJKFA.SelectedValue != null)
                    {
                        drv = cmbJKFA.SelectedItem as DataRowView;
                        strOrgCode = drv["OrgCode"].ToString();
                        strConnString = drv["ConnString"].ToString();
                    }
                    else
                    {
                        strOrgCode = "";
                        strConnString = "";
                        this.Cursor = Cursors.Default;
                        blExec = false;
                        return;
                    }

                    // The year spinner gives the fiscal year and the To-period spinner the month;
                    // the hidden From-period controls are not read.
                    string yyear = txtFromYear.Value.ToString();
                    string yMonth = txtToPeriod.Value.ToString();
                    // Fetches the stored SQL text of query definition LCZWYSYE; a missing
                    // definition aborts with the accesser's error or a not-defined message.
                    object define = access.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "Select SELECTSQL From DATAQUERYDEFINE Where GUID='LCZWYSYE'");
                    if (define == null) throw new Exception(access.HasError ? access.Error.Message : "没有定义查询 LCZWYSYE");
                    string psql = define.ToString();
                    // Fills the operator and organization placeholders with the logged-in user's
                    // values before the text goes to the finance call.
                    psql = psql.Replace("{操作人员内码}", PublicString.OperatorInfo.userGuid);
                    psql = psql.Replace("{用户内码}", PublicString.OperatorInfo.userGuid);
                    psql = psql.Replace("{组织机构内码}", PublicString.OperatorInfo.orgGuid);
                    psql = psql.Replace("{组织机构代码}", PublicString.OperatorInfo.orgCode);
                    psql = psql.Replace("{组织机构名称}", PublicString.OperatorInfo.orgName);
                    psql = psql.Replace("{操作人员编号}", PublicString.OperatorInfo.userCode);
                    psql = psql.Replace("{用户编号}", PublicString.OperatorInfo.userCode);
                    psql = psql.Replace("{用户代码}", PublicString.OperatorInfo.userCode);
                    psql = psql.Replace("{操作人员名称}", PublicString.OperatorInfo.userName);
                    psql = psql.Replace("{用户名称}", PublicString.OperatorInfo.userName);

                    //获取接口中间表系统正式数据
                    Hashtable hsAssParam = new Hashtable();
                    hsAssParam["ConnStr"] = strConnString;
                    hsAssParam["FYear"] = yyear;
                    // The finance call gets the period zero-padded to two digits, e.g. 3 becomes
                    // "03" and 12 stays "12"; the business query below uses the unpadded month.
                    hsAssParam["FPeriod"] =yMonth.Length==2?yMonth: "0" + yMonth;
                    hsAssParam["DWBH"] = strOrgCode;
                    hsAssParam["QueryInfo"] = psql;
                    // Finance rows are read below through their DWBH (finance code), JFJE (debit),
                    // DFJE (credit) and YE (closing) columns.
                    DataTable dtSY = access.DoPostBack("Voucher", PublicString.UserGuid, "GetLCTaxInfo", hsAssParam) as DataTable;
                    if (dtSY == null) throw new Exception(access.Error.Message);
                        // Business side: sums CWYSYE per FDWBH for the chosen year and period,
                        // then joins GL_custom on TJBH to get finance code KM2 and the name.
                        // Finance columns start at 0.00 and are filled by the merge. Customers
                        // absent from GL_custom drop out of the inner join.
                        psql = "SELECT "
    +" T1.FDWBH 客户代码"
    +",T2.KM2 财务代码"
    +",T2.MC 客户名称"

    +",NVL(T1.FQCJE,0) 期初余额"
    +",0.00 财务期初余额"

    +",NVL(T1.FJFJE,0) 借方金额"
    +",0.00 财务借方金额"

    +",NVL(T1.FDFJE,0) 贷方金额"
    +",0.00 财务贷方金额"

    +",NVL(T1.FYE,0) 期末余额"
    +",0.00 财务期末余额 "

    +" FROM (SELECT FDWBH,SUM(FYE) FYE,SUM(FQCJE) FQCJE,SUM(FJFJE) FJFJE,SUM(FDFJE) FDFJE FROM CWYSYE WHERE FYEAR=" + yyear + " AND FPERIOD=" + yMonth + " GROUP BY FDWBH) T1 "
    +" INNER JOIN GL_custom T2 ON T1.FDWBH=T2.TJBH ";
                    DataSet result = access.DoPostBack("RCP", PublicString.UserGuid, "GetDataSet",psql) as DataSet;
                    if (result == null) throw new Exception(access.Error.Message);
                    ds = result;

                    DataTable dt1 = ds.Tables[0];
                    // 标志 marks business rows that have already been given finance values during
                    // this merge.
                    dt1.Columns.Add("标志");
                    for (int i = 0; i < dtSY.Rows.Count; i++)
                    {
                        // Narrows the view to business rows sharing this finance code, with quotes
                        // doubled for the filter expression.
                        dt1.DefaultView.RowFilter = "财务代码='" + dtSY.Rows[i]["DWBH"].ToString().Replace("'", "''") + "'";
                        if (dt1.DefaultView.Count > 0)
                        {
                            for (int j = 0; j < dt1.DefaultView.Count; j++)
                            {
                                // Only the first matching row receives the finance figures, and
                                // only if it is not yet flagged. Later matching rows get zeros. So
                                // does a first row already flagged by an earlier finance row with
                                // the same DWBH. This way each finance amount lands on one
                                // customer row.
                                if (j == 0 && (!(dt1.DefaultView[j]["标志"] !=null && dt1.DefaultView[j]["标志"] != System.DBNull.Value ) || dt1.DefaultView[j]["标志"].ToString() != "1"))
                                {
                                    // Opening balance is derived back from closing as YE + DFJE −
                                    // JFJE; e.g. closing 500, credit 200 and debit 300 give 400,
                                    // and 400 + 300 − 200 = 500.
                                    dt1.DefaultView[j]["财务期初余额"] = Convert.ToDecimal(dtSY.Rows[i]["YE"]) + Convert.ToDecimal(dtSY.Rows[i]["DFJE"]) - Convert.ToDecimal(dtSY.Rows[i]["JFJE"]);
                                    dt1.DefaultView[j]["财务借方金额"] = dtSY.Rows[i]["JFJE"];
                                    dt1.DefaultView[j]["财务贷方金额"] = dtSY.Rows[i]["DFJE"];
                                    dt1.DefaultView[j]["财务期末余额"] = dtSY.Rows[i]["YE"];
                                    dt1.DefaultView[j]["标志"] = "1";
                                    dt1.DefaultView[j].EndEdit();
                                }
                                else
                                {
                                    dt1.DefaultView[j]["财务期初余额"] = 0;
                                    dt1.DefaultView[j]["财务借方金额"] = 0;
                                    dt1.DefaultView[j]["财务贷方金额"] = 0;
                                    dt1.DefaultView[j]["财务期末余额"] = 0;
                                    dt1.DefaultView[j]["标志"] = "1";
                                    dt1.DefaultView[j].EndEdit();
                                }
                            }
                        }
                        else
                        {
                            // A finance code with no business row is appended with empty customer
                            // code and name and null business columns, so it still appears in the
                            // comparison.
                            DataRow drNew = dt1.NewRow();
                            drNew["客户代码"] = "";
                            drNew["财务代码"] = dtSY.Rows[i]["DWBH"].ToString();
                            drNew["客户名称"] = "";
                            drNew["财务期初余额"] = Convert.ToDecimal(dtSY.Rows[i]["YE"]) + Convert.ToDecimal(dtSY.Rows[i]["DFJE"]) - Convert.ToDecimal(dtSY.Rows[i]["JFJE"]);
                            drNew["财务借方金额"] = dtSY.Rows[i]["JFJE"];
                            drNew["财务贷方金额"] = dtSY.Rows[i]["DFJE"];
                            drNew["财务期末余额"] = dtSY.Rows[i]["YE"];
                            drNew["标志"] = "1";
                            drNew.EndEdit();
                            dt1.Rows.Add(drNew);
                        }
                    }
                    // Clears the working filter so the subscriber receives every row.
                    dt1.DefaultView.RowFilter = "";

                    string ReportQueryCode = "RptFinanceYSCheck";
                    string ReportQueryName = "应收账款财务业务对账";
                    if (OnFinanceCheckQuery != null)
                    {
                        FinanceCheckQueryEventArgs args = new FinanceCheckQueryEventArgs();
                        args.reportCode = ReportQueryCode;
                        args.reportName = ReportQueryName;
                        args.dataSource = ds;
                        this.OnFinanceCheckQuery(args);
                    }
                    this.Cursor = Cursors.Default;
                    blExec = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null finance or business result, is shown as a message.
                // The guard and cursor are reset so the user can query again.
                ShowMessage(ex.Message);
                blExec = false;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Binds the interface schemes with NAME shown and GUID as value and preselects the first,
        /// which gives the query a non-null SelectedValue. Then sets year and period from system
        /// profile keys.
        /// </summary>
        public void InitValue()
        {
            try
            {
                access = new Romens.RCP.NET.NetAccesser(facadeURL, linkType);
                object obj = access.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting", "");
                // A service error is shown but does not stop the method. A null or DBNull result
                // stops here and leaves the combo empty, so later queries return silently.
                if (access.HasError) ShowMessage(access.Error.Message);
                if (obj == null || obj == DBNull.Value) return;
                voucherSet = obj as DataTable;
                cmbJKFA.DisplayMember = "NAME";
                cmbJKFA.ValueMember = "GUID";
                cmbJKFA.DataSource = voucherSet;
                if (cmbJKFA.Items.Count > 0) cmbJKFA.SelectedIndex = 0;
                string sql = "";
                sql = "SELECT FKEY,FVALUE FROM T_SYSTEMPROFILE WHERE FKEY='FCurrYear' OR FKEY='FStartYear' OR FKEY='FCurrPeriod' OR FKEY='FStartPeriod'";
                DataTable dtYear = new DataTable();
                dtYear = access.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", sql) as DataTable;
                if (dtYear == null) throw new Exception(access.Error.Message);
                if (dtYear.Rows.Count > 0)
                {
                    dtYear.DefaultView.RowFilter = "FKEY='FCurrYear'";
                    if (dtYear.DefaultView.Count > 0)
                    {
                        // Value is set while the designer range 2000–2200 still applies, so a
                        // current year outside it throws and ends in the catch. The maximum is
                        // then pinned to the current year.
                        txtFromYear.Value = int.Parse(dtYear.DefaultView[0]["FVALUE"].ToString());
                        txtFromYear.Maximum = int.Parse(dtYear.DefaultView[0]["FVALUE"].ToString());
                    }
                    dtYear.DefaultView.RowFilter = "FKEY='FStartYear'";
                    if (dtYear.DefaultView.Count > 0)
                    {
                        // FStartYear becomes the earliest selectable year.
                        txtFromYear.Minimum = int.Parse(dtYear.DefaultView[0]["FVALUE"].ToString());
                    }
                    dtYear.DefaultView.RowFilter = "FKEY='FCurrPeriod'";
                    if (dtYear.DefaultView.Count > 0)
                    {
                        // FCurrPeriod must parse to 1–12, the spinner's range, or the setter
                        // throws into the catch; values set before that stay.
                        txtToPeriod.Value = int.Parse(dtYear.DefaultView[0]["FVALUE"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
    }
}
