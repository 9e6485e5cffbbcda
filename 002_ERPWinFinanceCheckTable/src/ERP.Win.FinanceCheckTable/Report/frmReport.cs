/*
 * Shows a financial reconciliation report. When the form loads, it first creates the server
 * accessor and fetches the operator's permission string. It then uses formParas to choose one of
 * three query controls (tax, payables or receivables), docks that control in the top panel and
 * preconfigures the report control. When the chosen query control raises OnFinanceCheckQuery,
 * FillReport copies the event's code, name and data source into winReport1 and binds it. Toolbar
 * actions do nothing until a data source is bound, and preview and export are further gated by
 * single characters of accString.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.RCP.NET;
using ERP.Win.FinanceCheck;
namespace ERP.Win.FinanceCheckTable
{
    public partial class frmReport : FormBase
    {
        public frmReport()
        {
            InitializeComponent();

            this.Load += new EventHandler(frmReport_Load);
            // The designer file attaches no event handlers, so every button and form event is
            // wired here, after InitializeComponent has created the controls.
            this.btnExit.Click += new EventHandler(btnExit_Click);
            this.btnFilter.Click += new EventHandler(btnFilter_Click);
            this.btnOption.Click += new EventHandler(btnOption_Click);
            this.btnOutPut.Click += new EventHandler(btnOutPut_Click);
            this.btnPage.Click += new EventHandler(btnPage_Click);
            this.btnPreview.Click += new EventHandler(btnPreview_Click);
            this.btnProp.Click += new EventHandler(btnProp_Click);
            this.btnRefresh.Click += new EventHandler(btnRefresh_Click);
            this.btnReset.Click += new EventHandler(btnReset_Click);
            this.btnSelect.Click += new EventHandler(btnSelect_Click);
            this.Activated += new EventHandler(frmReport_Activated);
        }

        private Hashtable propTable = new Hashtable();
        /// <summary>
        /// 打印相关属性
        /// </summary>
        public Hashtable PropTable
        {
            get { return propTable; }
            set { propTable = value; }
        }

        /// <summary>
        /// A '0' at index 9 blocks preview and a '0' at index 10 blocks export; any other character
        /// allows the action. ShowReport overwrites this default with the server result.
        /// </summary>
        private string accString = "11111111111111111111111111111111111111111111";
        /// <summary>
        /// 权限
        /// </summary>
        public string AccString
        {
            get { return accString; }
            set { accString = value; }
        }

        string reportCode = "";
        string reportName = "";
        /// <summary>
        /// All three query controls are created up front, but ShowReport adds only the one matching
        /// formParas to panel1.
        /// </summary>
        private ERP.Win.FinanceCheck.FinanceCheck financeCheck1 = new ERP.Win.FinanceCheck.FinanceCheck();
        private ERP.Win.FinanceCheck.FinanceYFCheck financeYFCheck1 = new ERP.Win.FinanceCheck.FinanceYFCheck();
        private ERP.Win.FinanceCheck.FinanceYSCheck financeYSCheck1 = new ERP.Win.FinanceCheck.FinanceYSCheck();

        /// <summary>
        /// Created in ShowReport before GetRightValueString runs, because that method posts through
        /// it whenever the guid is non-empty.
        /// </summary>
        private NetAccesser access = null;

        private void winReport1_OnMenuClicked(string itemName)
        {

        }
        /// <summary>
        /// 关闭mdi window中的子窗口
        /// </summary>
        /// <param name="frmName">窗口Name</param>
        private void CloseMDIItem(string frmName)
        {
            // If the form has no MdiParent, the NullReferenceException is caught and shown as a
            // message. Only the first child whose Name matches is closed, because of the break.
            try
            {
                foreach (Form childForm in this.MdiParent.MdiChildren)
                {
                    if (childForm.Name == frmName)
                    {
                        childForm.Close();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        private void frmReport_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so focus returns to the active query control. The match
            // ignores case, so "yfcheck" behaves like "YFCHECK"; an unrecognised value leaves
            // focus unchanged.
            switch (formParas.ToUpper())
            {
                //核算_财务核对_税金核对
                case "TAXCHECK":
                    financeCheck1.Focus();
                    break;
                //核算_财务核对_应付账款财务对账
                case "YFCHECK":
                    financeYFCheck1.Focus();
                    break;
                //核算_财务核对_应收账款财务对账
                case "YSCHECK":
                    financeYSCheck1.Focus();
                    break;
                default:
                    break;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            // The form closes only when ReSetOption returns true.
            if (winReport1.ReSetOption())
            {
                this.Close();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // btnRefresh and its separator are hidden in the designer, so this handler is
            // reachable only if code makes the button visible.
            if (winReport1.DataSource == null)
                return;

            winReport1.RefreshReport();
        }
        private void btnProp_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            winReport1.ShowPageSetup();
        }
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            // The length test stops Substring from throwing on a short permission string. For
            // example, with "1111111110" the character at index 9 is '0', so preview is refused; a
            // string of nine characters or fewer always allows it.
            if (accString.Length > 9 && accString.Substring(9, 1) == "0")
            {
                ShowMessage("对不起，你无此权限！");
                return;
            }
            winReport1.PrintPreview();
        }
        private void btnPage_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            winReport1.ShowColumnSetup();
        }
        private void btnOutPut_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            // Same scheme one position further on: index 10 gates export, and a string of ten
            // characters or fewer always allows it.
            if (accString.Length > 10 && accString.Substring(10, 1) == "0")
            {
                ShowMessage("对不起，你无此权限！");
                return;
            }

            winReport1.ExportToApp();
        }
        private void btnOption_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
            { 
            }
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            if (winReport1.DataSource == null)
                return;

            winReport1.ShowFilter();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmReport_Load(object sender, EventArgs e)
        {
            try
            {
                // Select and Option are hidden before the report is set up. Any exception from
                // ShowReport is shown as a message, so the form still opens.
                btnSelect.Visible = false;
                btnOption.Visible = false;
                ShowReport();
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }


        /// <summary>
        /// Called once for each query the control raises. ReportCode and ReportName come from the
        /// event arguments and may differ from the values ShowReport set, while ReportGuid keeps
        /// the value ShowReport set. BoundToDataSource runs after all properties are assigned.
        /// </summary>
        private void FillReport(FinanceCheckQueryEventArgs e)
        {
            winReport1.FacadeURL = facadeURL;
            winReport1.LinkType = linkType;
            winReport1.ReportCode = e.reportCode;
            winReport1.ReportName = e.reportName;
            winReport1.DataSource = e.dataSource;
            winReport1.AccString = accString;

            winReport1.BoundToDataSource();
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        private void ShowReport()
        {
            access = new NetAccesser(facadeURL, linkType);

            // Must follow the creation of access above, because GetRightValueString posts through
            // it.
            accString = GetRightValueString(rightModelGuid);
            //报表参数窗口
            switch (formParas.ToUpper())
            {
                //核算_财务核对_税金核对
                case "TAXCHECK":
                    reportCode = "RptFinanceCheckTax";
                    reportName = "代扣税金财务业务对账";
                    this.Text = reportName;

                    panel1.Controls.Add(financeCheck1);
                    financeCheck1.Dock = DockStyle.Fill;
                    financeCheck1.Visible = true;
                    financeCheck1.FacadeURL = facadeURL;
                    financeCheck1.LinkType = linkType;
                    financeCheck1.InitValue();

                    // The handler is attached only here. ShowReport runs once from Load, so each
                    // query triggers FillReport a single time.
                    financeCheck1.OnFinanceCheckQuery += new FinanceCheck.FinanceCheck.FinanceCheckQueryHandler(financeCheck1_OnFinanceCheckQuery);
                    break;
                //核算_财务核对_应付账款财务对账
                case "YFCHECK":
                    reportCode = "RptFinanceYFCheck";
                    reportName = "应付账款财务业务对账";
                    this.Text = reportName;

                    panel1.Controls.Add(financeYFCheck1);
                    financeYFCheck1.Dock = DockStyle.Fill;
                    financeYFCheck1.Visible = true;
                    financeYFCheck1.FacadeURL = facadeURL;
                    financeYFCheck1.LinkType = linkType;
                    financeYFCheck1.InitValue();

                    financeYFCheck1.OnFinanceCheckQuery += new ERP.Win.FinanceCheck.FinanceYFCheck.FinanceCheckQueryHandler(financeYFCheck1_OnFinanceCheckQuery);
                    break;
                //核算_财务核对_应收账款财务对账
                case "YSCHECK":
                    reportCode = "RptFinanceYSCheck";
                    reportName = "应收账款财务业务对账";
                    this.Text = reportName;

                    panel1.Controls.Add(financeYSCheck1);
                    financeYSCheck1.Dock = DockStyle.Fill;
                    financeYSCheck1.Visible = true;
                    financeYSCheck1.FacadeURL = facadeURL;
                    financeYSCheck1.LinkType = linkType;
                    financeYSCheck1.InitValue();

                    financeYSCheck1.OnFinanceCheckQuery += new ERP.Win.FinanceCheck.FinanceYSCheck.FinanceCheckQueryHandler(financeYSCheck1_OnFinanceCheckQuery);
                    break;
                default:
                    break;
            }

            //报表窗口
            winReport1.FacadeURL = facadeURL;
            // For an unrecognised formParas, reportCode and reportName stay empty and no query
            // control is added, so DataSource stays null and every data-dependent toolbar button
            // returns early.
            winReport1.LinkType = linkType;
            winReport1.ReportGuid = reportCode;
            winReport1.ReportCode = reportCode;
            winReport1.ReportName = reportName;
            winReport1.AccString = accString;
        }

        /// <summary>
        /// All three query events route to FillReport, so the report binding is the same whichever
        /// control raised the query.
        /// </summary>
        void financeYSCheck1_OnFinanceCheckQuery(FinanceCheckQueryEventArgs e)
        {
            FillReport(e);
        }

        void financeYFCheck1_OnFinanceCheckQuery(FinanceCheckQueryEventArgs e)
        {
            FillReport(e);
        }

        void financeCheck1_OnFinanceCheckQuery(FinanceCheckQueryEventArgs e)
        {
            FillReport(e);
        }

        /// <summary>
        /// 取操作员权限 04-04-21
        /// </summary>
        /// <param name="RightModelGuid">RightModelGuid</param>
        private string GetRightValueString(string RightModelGuid)
        {
            // An empty guid grants every permission without contacting the server. A server error,
            // a null or DBNull result, or an exception also returns the all-ones string.
            if (RightModelGuid.Length == 0)
            {
                return "1111111111111111111111111111111111111111111111111111111111111111111111111111";
            }
            try
            {
                Hashtable HsInfo = new Hashtable();
                HsInfo.Add("RightModelGuid", RightModelGuid);
                HsInfo.Add("IsOperatorCode", false);
                // Asks the "Right" service's GetOperatorRightString for the current user, passing
                // the guid with IsOperatorCode set to false.
                object o = access.DoPostBack("Right", Romens.Common.PublicString.UserGuid, "GetOperatorRightString", HsInfo);
                if (access.HasError)
                {
                    this.ShowMessage(access.Error.Message);
                    return "1111111111111111111111111111111111111111111111111111111111111111111111111111";
                }
                if (o == null || o is DBNull) o = "1111111111111111111111111111111111111111111111111111111111111111111111111111";
                // Any non-null result is used as returned, so its length sets how far the index 9
                // and 10 checks can apply.
                return o.ToString();
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                return "1111111111111111111111111111111111111111111111111111111111111111111111111111";
            }
        }
    }
}
