/*
 * Builds a SQL condition string from user choices and keeps named filter schemes for each bill
 * type and operator. On Load, unless IsFirst is true, the DataSource text is parsed to decide
 * whether the time-range and voucher-status controls appear, and their database column names are
 * stored in each combo's Tag. The WinFilter relation grid is configured from FilterString, and the
 * scheme list is filled from the FilterScheme table. Choosing a scheme loads its
 * FilterSchemeDetail rows back into the controls. OK joins the grid condition with the time and
 * voucher clauses into FilterValue, sets AuditingStatus and saves the selected scheme, all through
 * the shared objSystem accesser.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Romens.Common;
using Romens.Common.Win;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmFilter : FormBase
    {
        #region 变量

        /// <summary>
        /// Created in frmFilter_Load from the inherited FacadeURL and LinkType, so every scheme
        /// query and save made before Load has run would meet a null accesser.
        /// </summary>
        private NetAccesser objSystem; //需定义一访问System的Accesser对象
        /// <summary>
        /// When true, frmFilter_Load only creates objSystem and skips all control setup and handler
        /// wiring, so it must be set before the form is shown.
        /// </summary>
        private bool isFirst = false;

        /// <summary>
        /// Compared to "ORACLE" without regard to case in btnOK_Click; that value picks to_date and
        /// NVL, and any other value gives plain string literals and isnull.
        /// </summary>
        private string dataCenterType = "";
        /// <summary>
        /// When not empty, it is put before each column name as "alias.column" in the time and
        /// voucher clauses.
        /// </summary>
        private string baseTableNameAlias = "";
        /// <summary>
        /// Key that ties every FilterScheme row read, saved or deleted here to the current bill
        /// type, together with the operator's userGuid.
        /// </summary>
        private string billGuid = "";
        /// <summary>
        /// Output from btnOK_Click: 0 for "未做凭证", 1 for "已做凭证", 2 for "全部", and -1 when the voucher
        /// combo is hidden.
        /// </summary>
        private int auditingStatus = -1;
        /// <summary>
        /// Bracketed pairs such as "[时间,InputTime]"; the key picks which controls are shown and the
        /// value is the database column used in the clause.
        /// </summary>
        private string dataSource = "";
        /// <summary>
        /// Reset from winFilter1 on every OK and then wrapped with the time and voucher clauses, so
        /// values set by the caller before showing are overwritten.
        /// </summary>
        private string filterValue = "";
        /// <summary>
        /// Converted by winFilter1.convertFormatStrToColumnsType into the filter grid's columns
        /// during Load.
        /// </summary>
        private string filterString = "";
        #endregion

        #region 属性定义
        public string DataCenterType
        {
            set { dataCenterType = value; }
            get { return dataCenterType; }
        }

        public string BaseTableNameAlias
        {
            set { baseTableNameAlias = value; }
            get { return baseTableNameAlias; }
        }

        public string BillGuid
        {
            set { billGuid = value; }
            get { return billGuid; }
        }

        /// <summary>
        /// Set only by btnOK_Click; if the voucher combo shows text that matches none of its three
        /// cases, the previous value is kept.
        /// </summary>
        public int AuditingStatus
        {
            set { auditingStatus = value; }
            get { return auditingStatus; }
        }

        /// <summary>
        /// 是否为第一次打开
        /// </summary>
        public bool IsFirst
        {
            set { isFirst = value; }
            get { return isFirst; }
        }

        /// <summary>
        /// 表格数据定义
        /// </summary>
        public string DataSource
        {
            set { dataSource = value; }
            get { return dataSource; }
        }

        /// <summary>
        /// 输出结果，过滤条件[格式化字符串]
        /// </summary>
        public string FilterValue
        {
            set { filterValue = value; }
            get { return filterValue; }
        }

        /// <summary>
        /// 输入条件，过滤字段，[格式化字符串]
        /// </summary>
        public string FilterString
        {
            set { filterString = value; }
            get { return filterString; }
        }
        #endregion

        #region 过滤方案

        /// <summary>
        /// Replaced as a whole on each LoadFilterScheme call, first by the header query and then by
        /// the FillDataSet result that adds the detail table.
        /// </summary>
        private DataSet dsScheme = new DataSet();

        #endregion

        public frmFilter()
        {
            InitializeComponent();
            // Only Load is wired here; the remaining handlers are attached inside frmFilter_Load,
            // and only when IsFirst is false.
            this.Load += new System.EventHandler(frmFilter_Load);
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFilter_Load(object sender, EventArgs e)
        {
            // Built before the IsFirst check, so it exists even when the rest of the setup is
            // skipped.
            objSystem = new NetAccesser(FacadeURL, LinkType);
            if (!isFirst)
            {
                try
                {
                    // Wired before SelectedIndex is set at 716, so that assignment raises the
                    // event and fills the date boxes for the starting range.
                    cboTime.SelectedIndexChanged += new EventHandler(cboTime_SelectedIndexChanged);

                    //根据DataSource 设置各控件标题每个label,textbox支持多个,用[ ]分开，每个[ ]中使用","分开
                    //其他格式：[时间,InputTime][单号,BillCode]

                    string[][] sSource = null;
                    // A DataSource that is null makes Trim throw, and one whose pairs cannot be
                    // split makes SplitOtherArray return null; both end in the catch below with a
                    // message, and the rest of the setup is skipped.
                    sSource = SplitOtherArray(DataSource.Trim());

                    for (int i = 0; i < sSource.GetLength(0); i++)
                    {
                        string sKey = sSource[i][0];
                        string sValue = sSource[i][1];

                        // Keys other than "时间" and "凭证" are ignored, so their controls stay
                        // hidden.
                        if (sKey.Length > 0)
                        {
                            switch (sKey)
                            {
                                case "时间":
                                    {
                                        cboTime.Visible = true;
                                        lblTime.Visible = true;
                                        txtStartDate.Visible = true;
                                        txtEndDate.Visible = true;
                                        // The column name is kept in Tag and placed straight into
                                        // the Between clause built in btnOK_Click.
                                        cboTime.Tag = sValue;
                                        break;
                                    }
                                case "凭证":
                                    {
                                        cboAuditing.Visible = true;
                                        lblAuditing.Visible = true;
                                        // Used by btnOK_Click as the column tested with NVL or
                                        // isnull against 0 or 1.
                                        cboAuditing.Tag = sValue;
                                        break;
                                    }
                            }
                        }
                    }
                    // Only the condition page stays; the order and grid-setting pages are removed
                    // from the tab control before it is first shown.
                    tabFilter.TabPages.Remove(pageOrder);
                    tabFilter.TabPages.Remove(pageGridSet);
                    winFilter1.FacadeURL = FacadeURL;
                    winFilter1.LinkType = LinkType;
                    winFilter1.IsSQLWhere = true;
                    winFilter1.FilterDescriptionType = FilterType.Relation;


                    // AddRange appends, so the grid columns come only from FilterString as parsed
                    // here; SetColumns then builds the grid from them.
                    winFilter1.FilterColumns.AddRange(winFilter1.convertFormatStrToColumnsType(FilterString));

                    winFilter1.SetColumns();

                    // Index 1 is "当天"; the handler wired at 668 sets both dates to today and
                    // disables them.
                    cboTime.SelectedIndex = 1;
                    // Index 0 is "未做凭证", so by default only rows without a voucher are selected.
                    cboAuditing.SelectedIndex = 0;

                    this.btnOK.Click += new EventHandler(btnOK_Click);
                    this.btnCancel.Click += new EventHandler(btnCancel_Click);

                    this.btnSave.Click += new EventHandler(btnSave_Click);
                    this.btnClear.Click += new EventHandler(btnClear_Click);
                    this.btnDele.Click += new EventHandler(btnDele_Click);

                    // Wired before InitScheme, so the selection InitScheme makes of the first item
                    // already loads the default scheme into the controls.
                    lstScheme.SelectedIndexChanged += new EventHandler(lstScheme_SelectedIndexChanged);

                    InitScheme();


                    // InitScheme has already selected item 0, and the list always holds at least
                    // the default item when InitScheme succeeds, so this repeats that selection.
                    if (lstScheme.Items.Count > 0)
                    {
                        lstScheme.Items[0].Selected = true;
                    }
                }
                catch (Exception err)
                {
                    ShowMessage(err.Message);
                }
            }
        }

        #region 筛选
        /// <summary>
        /// SelectedIndexChanged also fires when the old item is deselected, leaving no selected
        /// item; the count check skips that call.
        /// </summary>
        void lstScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstScheme.SelectedItems.Count > 0)
            {
                LoadFilterScheme(lstScheme.SelectedItems[0].Text);
            }

        }
        void btnDele_Click(object sender, EventArgs e)
        {
            if (lstScheme.SelectedItems.Count > 0)
            {
                // The default scheme cannot be deleted; it is refused before any confirmation is
                // asked.
                if (lstScheme.SelectedItems[0].Text == "默认方案")
                {
                    MessageBox.Show("对不起，[" + lstScheme.SelectedItems[0].Text + "]不能删除!");
                    return;
                }
                if (ShowMessage("确实要删除方案: " + lstScheme.SelectedItems[0].Text + " 吗？", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
                {
                    ArrayList sqlList = new ArrayList();

                    // Detail rows go first because their subquery finds the scheme Guids through
                    // the FilterScheme header rows; deleting the header first would leave the
                    // details with nothing to match.
                    sqlList.Add("Delete From FilterSchemeDetail Where FilterSchemeGuid In (Select Guid From FilterScheme Where FilterSchemeTypeGuid='" + QuoteSql(BillGuid) + "' And Name='" + QuoteSql(lstScheme.SelectedItems[0].Text) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "')");
                    sqlList.Add("Delete From FilterScheme Where FilterSchemeTypeGuid='" + QuoteSql(BillGuid) + "' And Name='" + QuoteSql(lstScheme.SelectedItems[0].Text) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "'");
                    // ExecSQLList returns text; an empty result means success and any other text
                    // is shown as the error message.
                    string ret = objSystem.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();

                    if (ret.Length > 0)
                    {
                        ShowMessage(ret);
                    }
                    else
                    {
                        winFilter1.ClearFilter();
                        // Rebuilds the list and selects the default scheme again, which reloads
                        // its saved settings into the controls.
                        InitScheme();
                    }
                }
            }
        }

        void btnClear_Click(object sender, EventArgs e)
        {
            // Only the relation grid is cleared; the time and voucher combos and the date boxes
            // keep their values.
            winFilter1.ClearFilter();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string sSchemeName = "";
                if (lstScheme.SelectedItems.Count > 0)
                {
                    // Saving while the default scheme is selected asks for a new name and creates
                    // a new scheme instead of overwriting the default.
                    if (lstScheme.SelectedItems[0].Text == "默认方案")
                    {
                        frmSchemeName obj = new frmSchemeName();
                        obj.FacadeURL = FacadeURL;
                        obj.LinkType = LinkType;

                        if (obj.ShowDialog() == DialogResult.OK)
                        {
                            sSchemeName = obj.SchemeName;

                            if (SaveFilterScheme(sSchemeName))
                            {
                                ListViewItem item = new ListViewItem(sSchemeName);
                                // Name is set so that the keyed lookup Items[sSchemeName] two
                                // lines below can find this item.
                                item.Name = sSchemeName;
                                item.ImageIndex = 0;
                                lstScheme.Items.Add(item);

                                // Selecting the new item raises lstScheme_SelectedIndexChanged,
                                // which reloads from the database the scheme just saved.
                                lstScheme.Items[sSchemeName].Selected = true;
                            }
                        }

                        obj.Dispose();
                    }
                    else
                    {
                        // Any other selected scheme is overwritten under its own name after
                        // confirmation; SaveFilterScheme deletes and reinserts its rows.
                        if (ShowMessage("是否覆盖原方案?", emMessageButton.OKCancel, emMessageType.Question) == emMessageResult.OK)
                        {
                            SaveFilterScheme(lstScheme.SelectedItems[0].Text);
                        }
                    }
                }
                else
                {
                    // With nothing selected the flow is the same as for the default scheme: ask
                    // for a name, save, then add and select the item.
                    frmSchemeName obj = new frmSchemeName();
                    obj.FacadeURL = FacadeURL;
                    obj.LinkType = LinkType;

                    if (obj.ShowDialog() == DialogResult.OK)
                    {
                        sSchemeName = obj.SchemeName;

                        if (SaveFilterScheme(sSchemeName))
                        {
                            ListViewItem item = new ListViewItem(sSchemeName);
                            item.Name = sSchemeName;
                            item.ImageIndex = 0;
                            lstScheme.Items.Add(item);

                            lstScheme.Items[sSchemeName].Selected = true;
                        }
                    }

                    obj.Dispose();
                }
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// Non-custom choices fill the dates and lock them; "自定义" only unlocks the boxes and keeps
        /// whatever dates they already hold.
        /// </summary>
        void cboTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            DateTime dtStartTime, dtEndTime;
            switch (cboTime.Text)
            {
                case "自定义":
                    {
                        txtStartDate.Enabled = true;
                        txtEndDate.Enabled = true;
                        break;
                    }
                case "当天":
                    {
                        txtStartDate.Value = DateTime.Today.Date;
                        txtEndDate.Value = DateTime.Today.Date;
                        txtStartDate.Enabled = false;
                        txtEndDate.Enabled = false;
                        break;
                    }
                case "本周":
                    {
                        // The starting values are overwritten inside GetWeeks, which works from
                        // DateTime.Today alone.
                        dtStartTime = DateTime.Today.Date;
                        dtEndTime = DateTime.Today.Date;
                        GetWeeks(ref dtStartTime, ref dtEndTime);
                        txtStartDate.Value = dtStartTime;
                        txtEndDate.Value = dtEndTime;
                        txtStartDate.Enabled = false;
                        txtEndDate.Enabled = false;
                        break;
                    }
                case "上周":
                    {
                        dtStartTime = DateTime.Today.Date;
                        dtEndTime = DateTime.Today.Date;
                        GetPreviousWeeks(ref dtStartTime, ref dtEndTime);
                        txtStartDate.Value = dtStartTime;
                        txtEndDate.Value = dtEndTime;
                        txtStartDate.Enabled = false;
                        txtEndDate.Enabled = false;
                        break;
                    }
                case "本月":
                    {
                        // Goes back Day − 1 days to reach the first of the month; on the 15th that
                        // is AddDays(−15 + 1) = AddDays(−14), giving the 1st.
                        txtStartDate.Value = DateTime.Today.Date.AddDays(-DateTime.Today.Day + 1);
                        txtEndDate.Value = DateTime.Today.Date;
                        txtStartDate.Enabled = false;
                        txtEndDate.Enabled = false;
                        break;
                    }
                case "全部":
                    {
                        // Dates are filled but not used: btnOK_Click adds no time clause when "全部"
                        // is chosen.
                        txtStartDate.Value = DateTime.Today.Date;
                        txtEndDate.Value = DateTime.Today.Date;
                        txtStartDate.Enabled = false;
                        txtEndDate.Enabled = false;
                        break;
                    }
            }
        }
        /// <summary>
        /// 获取本周的第一天和最后一天
        /// </summary>
        /// <param name="stDate"></param> 
        /// <param name="endDate"></param>
        private void GetWeeks(ref DateTime stDate, ref DateTime endDate)
        {
            // dblDays is the number of days from today to the coming Sunday, and the week runs
            // Monday to Sunday.
            double dblDays = 0.0;
            switch (DateTime.Today.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    dblDays = 6.0;
                    break;
                case DayOfWeek.Tuesday:
                    dblDays = 5.0;
                    break;
                case DayOfWeek.Wednesday:
                    dblDays = 4.0;
                    break;
                case DayOfWeek.Thursday:
                    dblDays = 3.0;
                    break;
                case DayOfWeek.Friday:
                    dblDays = 2.0;
                    break;
                case DayOfWeek.Saturday:
                    dblDays = 1.0;
                    break;
                case DayOfWeek.Sunday:
                    dblDays = 0.0;
                    break;
            }
            // On a Wednesday dblDays is 4, so the end is Wednesday + 4 = Sunday and the start is
            // Wednesday + (−6 + 4) = Monday; on a Sunday both offsets give today − 6 and today.
            endDate = DateTime.Today.AddDays(dblDays);
            stDate = DateTime.Today.AddDays(-6.0 + dblDays);

        }
        /// <summary>
        /// 获取上周的第一天和最后一天
        /// </summary>
        /// <param name="stDate"></param> 
        /// <param name="endDate"></param>
        private void GetPreviousWeeks(ref DateTime stDate, ref DateTime endDate)
        {
            // dblDays is minus the number of days since this Monday; both results are taken from
            // it, so last week ends the day before this Monday.
            double dblDays = 0.0;
            switch (DateTime.Today.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    dblDays = 0.0;
                    break;
                case DayOfWeek.Tuesday:
                    dblDays = -1.0;
                    break;
                case DayOfWeek.Wednesday:
                    dblDays = -2.0;
                    break;
                case DayOfWeek.Thursday:
                    dblDays = -3.0;
                    break;
                case DayOfWeek.Friday:
                    dblDays = -4.0;
                    break;
                case DayOfWeek.Saturday:
                    dblDays = -5.0;
                    break;
                case DayOfWeek.Sunday:
                    dblDays = -6.0;
                    break;
            }
            // On a Wednesday dblDays is −2, so the end is today − 3 (last Sunday) and the start is
            // today − 9 (the Monday before it); on a Monday they are today − 1 and today − 7.
            endDate = DateTime.Today.AddDays(dblDays - 1);
            stDate = DateTime.Today.AddDays(-7.0 + dblDays);
        }

        //数据源格式定义，格式：[时间,InputTime][单号,BillCode]
        private string[][] SplitOtherArray(string other)
        {
            // Both bracket characters act as separators, so "[时间,InputTime][单号,BillCode]" splits
            // into "", "时间,InputTime", "", "单号,BillCode", "".
            string split = "[]";
            char[] TDSSprit = split.ToCharArray();
            string[] s = null;
            try
            {
                s = other.Split(TDSSprit);
                // With n well-formed pairs the split yields 2n + 1 parts, so (5 − 1) / 2 = 2 in
                // the example; an empty string yields one part and an empty result.
                int iCount = (s.GetLength(0) - 1) / 2;
                string[][] sOther = new string[iCount][];
                for (int i = 0; i < iCount; i++)
                {
                    sOther[i] = new string[2];
                }
                int j = 0;
                string[] sKeyValue;
                for (int i = 0; i < s.GetLength(0); i++)
                {
                    // Empty parts between brackets are skipped, so j counts only the real pairs
                    // and fills sOther in order.
                    if (s[i].Length > 0)
                    {
                        sKeyValue = null;
                        // Each pair needs a comma; without one, sKeyValue[1] throws and the catch
                        // shows the error and returns null.
                        sKeyValue = s[i].Split(',');
                        sOther[j][0] = sKeyValue[0];
                        sOther[j][1] = sKeyValue[1];
                        j++;
                    }
                }
                return sOther;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统提示");
                return null;
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult.Cancel set on the control; either way the dialog
            // closes and FilterValue keeps its earlier value.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                //获取过滤条件
                FilterValue = winFilter1.GetFilter(FilterType.Relation);
                // Holds the time and voucher clauses; it is opened with "(" here and closed once
                // at the end before being joined to FilterValue.
                string sTmp = "";

                //获取时间过滤条件
                if (cboTime.Visible)
                {
                    switch (cboTime.Text)
                    {
                        // An empty selection is treated like "全部" and adds no time clause.
                        case "":
                        case "全部":
                            {
                                break;
                            }
                        default:
                            {
                                if (DataCenterType.ToUpper() == "ORACLE")
                                {
                                    if (BaseTableNameAlias.Length > 0)
                                    {
                                        // With alias "a" and Tag "InputTime" this yields
                                        // "(a.InputTime Between to_date('start','yyyy-MM-dd') And
                                        // to_date('end 23:59:59','yyyy-MM-dd hh24:mi:ss')", so the
                                        // whole end day is included; the closing parenthesis is
                                        // added later.
                                        sTmp = "(" + BaseTableNameAlias + "." + cboTime.Tag + " Between to_date('" + txtStartDate.Value.ToString("yyyy-MM-dd") + "','yyyy-MM-dd') And to_date('" + txtEndDate.Value.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-MM-dd hh24:mi:ss')";
                                    }
                                    else
                                    {
                                        sTmp = "(" + cboTime.Tag + " Between to_date('" + txtStartDate.Value.ToString("yyyy-MM-dd") + "','yyyy-MM-dd') And to_date('" + txtEndDate.Value.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-MM-dd hh24:mi:ss')";
                                    }
                                }
                                else
                                {
                                    if (BaseTableNameAlias.Length > 0)
                                    {
                                        // Other databases get plain 'yyyy-MM-dd' literals, with "
                                        // 23:59:59" added to the end date so that its whole day
                                        // still falls inside Between.
                                        sTmp = "(" + BaseTableNameAlias + "." + cboTime.Tag + " Between '" + txtStartDate.Value.ToString("yyyy-MM-dd") + "' And '" + txtEndDate.Value.ToString("yyyy-MM-dd") + " 23:59:59' ";
                                    }
                                    else
                                    {
                                        sTmp = "(" + cboTime.Tag + " Between '" + txtStartDate.Value.ToString("yyyy-MM-dd") + "' And '" + txtEndDate.Value.ToString("yyyy-MM-dd") + " 23:59:59' ";
                                    }
                                }
                                break;
                            }
                    }
                }

                if (cboAuditing.Visible)
                {
                    switch (cboAuditing.Text)
                    {
                        case "未做凭证":
                            {
                                if (DataCenterType.ToUpper() == "ORACLE")
                                {
                                    // If a time clause already started the group, the voucher test
                                    // is joined with And; otherwise it opens the group itself with
                                    // " (".
                                    if (sTmp.Length > 0)
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            // A null voucher column counts as 0, so rows with no
                                            // value are treated as having no voucher.
                                            sTmp = sTmp + " And NVL(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                        else
                                        {
                                            sTmp = sTmp + " And NVL(" + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                    }
                                    else
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = " (NVL(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                        else
                                        {
                                            sTmp = " (NVL(" + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                    }
                                }
                                else
                                {
                                    if (sTmp.Length > 0)
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = sTmp + " And isnull(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                        else
                                        {
                                            sTmp = sTmp + " And isnull(" + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                    }
                                    else
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = " (isnull(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                        else
                                        {
                                            sTmp = " (isnull(" + cboAuditing.Tag + ",0) = 0 ";
                                        }
                                    }
                                }
                                // The status is set only after the clause is built, and the caller
                                // reads it from AuditingStatus.
                                AuditingStatus = 0;
                                break;
                            }
                        case "已做凭证":
                            {
                                if (DataCenterType.ToUpper() == "ORACLE")
                                {
                                    if (sTmp.Length > 0)
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            // Same grouping as the "未做凭证" case, testing for 1
                                            // instead of 0 with the null default still 0.
                                            sTmp = sTmp + " And NVL(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                        else
                                        {
                                            sTmp = sTmp + " And NVL(" + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                    }
                                    else
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = " (NVL(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                        else
                                        {
                                            sTmp = " (NVL(" + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                    }
                                }
                                else
                                {
                                    if (sTmp.Length > 0)
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = sTmp + " And isnull(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                        else
                                        {
                                            sTmp = sTmp + " And isnull(" + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                    }
                                    else
                                    {
                                        if (BaseTableNameAlias.Length > 0)
                                        {
                                            sTmp = " (isnull(" + BaseTableNameAlias + "." + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                        else
                                        {
                                            sTmp = " (isnull(" + cboAuditing.Tag + ",0) = 1 ";
                                        }
                                    }
                                }
                                AuditingStatus = 1;
                                break;
                            }
                        // "全部" adds no clause and only reports status 2.
                        case "全部":
                            {
                                AuditingStatus = 2;
                                break;
                            }
                    }
                }
                else
                {
                    AuditingStatus = -1;
                }

                if (sTmp.Length > 0)
                {
                    // Closes the single "(" opened by whichever clause came first.
                    sTmp = sTmp + ")";
                }
                if (FilterValue.Length > 0)
                {
                    if (sTmp.Length > 0)
                    {
                        // Both parts present give " ( (grid) And (time And voucher)) "; with only
                        // the grid part it is " (grid) ", and with only sTmp it is sTmp as built.
                        FilterValue = " ( (" + FilterValue + ") And " + sTmp + ") ";
                    }
                    else
                    {
                        FilterValue = " (" + FilterValue + ") ";
                    }
                }
                else
                {
                    FilterValue = FilterValue + sTmp;
                }

                //当前方案自动保存
                if (lstScheme.SelectedItems.Count > 0)
                {
                    // Whatever scheme is selected, the default one included, is resaved with the
                    // current settings before the dialog closes.
                    SaveFilterScheme(lstScheme.SelectedItems[0].Text);
                }

                // Setting DialogResult closes the modal dialog, and the caller then reads
                // FilterValue and AuditingStatus.
                DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        #endregion

        #region 过滤方案

        /// <summary>
        /// 装入过滤方案
        /// </summary>
        /// <param name="filterSchemeName"></param>
        private void LoadFilterScheme(string filterSchemeName)
        {
            Hashtable ht = new Hashtable();

            try
            {
                //取得方案，FilterScheme
                dsScheme = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataSet", "Select Guid,FilterSchemeTypeGuid,Code,Name,OperatorGuid From FilterScheme Where FilterSchemeTypeGuid = '" + QuoteSql(BillGuid) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "' And Name='" + QuoteSql(filterSchemeName) + "'") as DataSet;

                string schemeGuid = "";

                dsScheme.Tables[0].TableName = "FilterScheme";
                // Marks the table and each column with Saved = "1" and names Guid as the Keyword
                // property.
                dsScheme.Tables[0].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables[0].ExtendedProperties.Add("Keyword", "Guid");
                dsScheme.Tables[0].Columns["Guid"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables[0].Columns["FilterSchemeTypeGuid"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables[0].Columns["Code"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables[0].Columns["Name"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables[0].Columns["OperatorGuid"].ExtendedProperties.Add("Saved", "1");

                if (dsScheme.Tables[0].Rows.Count > 0)
                {
                    schemeGuid = dsScheme.Tables[0].Rows[0]["Guid"].ToString();
                }

                //取得方案明细，FilterSchemeDetail
                ht = new Hashtable();
                ht.Add("ds", dsScheme);
                ht.Add("tableName", "FilterSchemeDetail");
                // The database type here comes from PublicString.OperatorInfo.DBType, not from
                // DataCenterType, which btnOK_Click uses.
                if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")
                {
                    ht.Add("sql", "Select Guid,FilterSchemeGuid,NVL(FKey,'') FKey,FType,FValue From FilterSchemeDetail Where FilterSchemeGuid='" + QuoteSql(schemeGuid) + "' Order By FKey");
                }
                else
                {
                    ht.Add("sql", "Select Guid,FilterSchemeGuid,IsNull(FKey,'') FKey,FType,FValue From FilterSchemeDetail Where FilterSchemeGuid='" + QuoteSql(schemeGuid) + "' Order By FKey");
                }
                //取值
                dsScheme = objSystem.DoPostBack("RCP", PublicString.UserGuid, "FillDataSet", ht) as DataSet;
                dsScheme.Tables["FilterSchemeDetail"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables["FilterSchemeDetail"].ExtendedProperties.Add("Keyword", "Guid");
                dsScheme.Tables["FilterSchemeDetail"].Columns["Guid"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables["FilterSchemeDetail"].Columns["FilterSchemeGuid"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables["FilterSchemeDetail"].Columns["FKey"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables["FilterSchemeDetail"].Columns["FType"].ExtendedProperties.Add("Saved", "1");
                dsScheme.Tables["FilterSchemeDetail"].Columns["FValue"].ExtendedProperties.Add("Saved", "1");

                //显示到界面
                winFilter1.ClearFilter();

                for (int i = 0; i < dsScheme.Tables["FilterSchemeDetail"].Rows.Count; i++)
                {
                    // Rows come sorted by FKey, so cboTime is set after cboStartDate and
                    // cboEndDate; if that change raises cboTime_SelectedIndexChanged, any preset
                    // range replaces the loaded dates with ones computed from today.
                    switch (dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FKey"].ToString())
                    {
                        case "cboTime":
                            {
                                cboTime.Text = dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FValue"].ToString();
                                break;
                            }
                        case "cboAuditing":
                            {
                                cboAuditing.Text = dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FValue"].ToString();
                                break;
                            }
                        case "cboStartDate":
                            {
                                // The value was saved from txtStartDate.Text, so it must parse
                                // with Convert.ToDateTime; a bad value throws and the rows after
                                // it are not applied.
                                txtStartDate.Value = Convert.ToDateTime(dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FValue"]);
                                break;
                            }
                        case "cboEndDate":
                            {
                                txtEndDate.Value = Convert.ToDateTime(dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FValue"]);
                                break;
                            }
                        case "Relation":
                            {
                                string sFilter = dsScheme.Tables["FilterSchemeDetail"].Rows[i]["FValue"].ToString();
                                if (sFilter.Length > 0)
                                {
                                    winFilter1.SetGridString(sFilter);
                                }
                                else
                                {
                                    winFilter1.ClearFilter();
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }

        /// <summary>
        /// 加载方案
        /// </summary>
        private void InitScheme()
        {
            DataSet dsTemp = new DataSet();
            // The list is rebuilt from scratch, with the default scheme always first and the saved
            // names after it in name order.
            lstScheme.Items.Clear();
            lstScheme.Items.Add("默认方案");
            lstScheme.Items[0].ImageIndex = 0;

            try
            {
                // The default name is excluded here because it was already added above, so it
                // never appears twice even when it has a saved row.
                dsTemp = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataSet", "Select Name From FilterScheme Where FilterSchemeTypeGuid='" + QuoteSql(BillGuid) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "' And Name<>'默认方案' Order By Name") as System.Data.DataSet;
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    ListViewItem item = new ListViewItem(dsTemp.Tables[0].Rows[i]["Name"].ToString());
                    item.ImageIndex = 0;
                    lstScheme.Items.Add(item);
                }

                if (lstScheme.Items.Count > 0)
                {
                    // With the handler wired, this selection loads the default scheme into the
                    // controls.
                    lstScheme.Items[0].Selected = true;
                }
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
            }
        }
        /// <summary>
        /// 保存过滤方案
        /// </summary>
        private bool SaveFilterScheme(string filterSchemeName)
        {
            try
            {
                ArrayList sqlList = new ArrayList();
                string sqlCommand = "";
                string schemeGuid = "";
                string tmpStr = "";

                // An existing scheme with the same name, for this bill type and operator, is
                // removed first, so each save replaces it.
                if (filterSchemeName.Length > 0)
                {
                    sqlCommand = "";
                    sqlCommand = "Delete From FilterSchemeDetail Where FilterSchemeGuid In (Select Guid From FilterScheme Where FilterSchemeTypeGuid='" + QuoteSql(BillGuid) + "' And Name='" + QuoteSql(filterSchemeName) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "')";
                    sqlList.Add(sqlCommand);

                    sqlCommand = "";
                    sqlCommand = "Delete From FilterScheme Where FilterSchemeTypeGuid='" + QuoteSql(BillGuid) + "' And Name='" + QuoteSql(filterSchemeName) + "' And OperatorGuid='" + PublicString.OperatorInfo.userGuid + "'";
                    sqlList.Add(sqlCommand);
                }

                // Each save gives the header a new Guid, and every detail row below points to it
                // through FilterSchemeGuid.
                Guid g = Guid.NewGuid();
                schemeGuid = g.ToString();

                //Filter
                sqlCommand = "";
                sqlCommand = "Insert Into FilterScheme (Guid,FilterSchemeTypeGuid,Code,Name,OperatorGuid) ";
                // Code and Name both receive the scheme name.
                sqlCommand = sqlCommand + "Values('" + schemeGuid + "','" + QuoteSql(BillGuid) + "','" + QuoteSql(filterSchemeName) + "','" + QuoteSql(filterSchemeName) + "','" + PublicString.OperatorInfo.userGuid + "')";
                sqlList.Add(sqlCommand);

                //时间
                if (cboTime.Visible)
                {
                    sqlCommand = "";
                    sqlCommand = "Insert Into FilterSchemeDetail (Guid,FilterSchemeGuid,FKey,FValue) ";
                    sqlCommand = sqlCommand + "Values('" + Guid.NewGuid().ToString() + "','" + schemeGuid + "','cboTime','" + QuoteSql(cboTime.Text) + "')";
                    sqlList.Add(sqlCommand);
                }

                if (cboAuditing.Visible)
                {
                    sqlCommand = "";
                    sqlCommand = "Insert Into FilterSchemeDetail (Guid,FilterSchemeGuid,FKey,FValue) ";
                    sqlCommand = sqlCommand + "Values('" + Guid.NewGuid().ToString() + "','" + schemeGuid + "','cboAuditing','" + QuoteSql(cboAuditing.Text) + "')";
                    sqlList.Add(sqlCommand);
                }
                if (txtStartDate.Visible)
                {
                    sqlCommand = "";
                    sqlCommand = "Insert Into FilterSchemeDetail (Guid,FilterSchemeGuid,FKey,FValue) ";
                    // The text form of the date is stored, and LoadFilterScheme reads it back with
                    // Convert.ToDateTime.
                    sqlCommand = sqlCommand + "Values('" + Guid.NewGuid().ToString() + "','" + schemeGuid + "','cboStartDate','" + QuoteSql(txtStartDate.Text) + "')";
                    sqlList.Add(sqlCommand);
                }
                if (txtEndDate.Visible)
                {
                    sqlCommand = "";
                    sqlCommand = "Insert Into FilterSchemeDetail (Guid,FilterSchemeGuid,FKey,FValue) ";
                    sqlCommand = sqlCommand + "Values('" + Guid.NewGuid().ToString() + "','" + schemeGuid + "','cboEndDate','" + QuoteSql(txtEndDate.Text) + "')";
                    sqlList.Add(sqlCommand);
                }

                //过滤的内容
                tmpStr = winFilter1.GetGridString();
                // An empty grid string writes no Relation row, and on load the grid is then simply
                // left cleared.
                if (tmpStr.Length > 0)
                {
                    sqlCommand = "";
                    sqlCommand = "Insert Into FilterSchemeDetail (Guid,FilterSchemeGuid,FKey,FValue) ";
                    sqlCommand = sqlCommand + "Values('" + Guid.NewGuid().ToString() + "','" + schemeGuid + "','Relation','" + QuoteSql(tmpStr) + "')";
                    sqlList.Add(sqlCommand);
                }
                // All deletes and inserts are sent as one ExecSQLList call; empty returned text
                // means success.
                string ret = objSystem.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList).ToString();
                if (ret.Length > 0)
                {
                    ShowMessage(ret);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception err)
            {
                ShowMessage(err.Message);
                return false;
            }
        }

        /// <summary>
        /// SQL字符串值中的单引号转义
        /// </summary>
        private static string QuoteSql(string value)
        {
            // A null value becomes an empty string, so the SQL text gets '' in its place.
            if (value == null)
            {
                return "";
            }
            // Each single quote is doubled so the value stays inside its quoted literal; for
            // example it's becomes it''s.
            return value.Replace("'", "''");
        }
        #endregion

    }
}
