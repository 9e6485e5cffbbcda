/*
 * Collects the settings for generating a voucher: business date, attachment count, voucher date,
 * fiscal year and period, and one value for each fixed field of the voucher template. On load it
 * asks the server for the finance current year and period and the server date. It then finds the
 * current period's date range in GLEndDate rows with FTYPE=6, keeps the voucher date inside that
 * range and adds a picker for each fixed template field. Leaving the voucher date box works out
 * the year and period again from the date. OK checks the input and copies it into properties the
 * caller reads, and VoucherTempleteId and VoucherSettingGuid must be set before the form loads
 * because the load handler uses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Romens.Common.Win.Controls;
using Romens.RCP.NET;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmCreateSelect : FormBase
    {
        
        /// <summary>
        /// Template id used by the load handler to find template items whose FFixed text starts
        /// with a brace; quotes are doubled before it goes into the SQL.
        /// </summary>
        public string VoucherTempleteId { get; set; }
        /// <summary>
        /// Selects the voucherinterfacesetting row whose FCLASSNAME1..FCLASSNAME10 columns give the
        /// captions of the generated pickers.
        /// </summary>
        public string VoucherSettingGuid { get; set; }
        /// <summary>
        /// Filled by OK: key is the picker's control name (the FFixed text without braces), value
        /// is the GUID chosen in it; a repeated key is overwritten.
        /// </summary>
        public Hashtable FixedFieldTable { get; set; }

        #region " 自动生成程序 "

        public frmCreateSelect()
        {
            InitializeComponent();
            this.FixedFieldTable = new Hashtable();
            this.txtVoucherDate.Leave += new EventHandler(txtVoucherDate_Leave);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Load += new EventHandler(frmCreateSelect_Load);

        }

        /// <summary>
        /// Sets year and period from the voucher date. A period starting on exactly that date is
        /// taken directly. Otherwise the earliest later period is found and the code steps back
        /// one: a later year Y period 5 gives Y period 4, and a later year Y period 1 gives year
        /// Y-1 period 12. If no period starts on or after the date, year and period are left
        /// unchanged.
        /// </summary>
        void txtVoucherDate_Leave(object sender, EventArgs e)
        {
            try
            {
                Romens.RCP.NET.NetAccesser netclient = new Romens.RCP.NET.NetAccesser(Romens.Common.PublicString.OperatorInfo.facadeURL,
                    Romens.Common.PublicString.OperatorInfo.linkType);
                DataTable endDateTable = netclient.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select * From GLEndDate WHERE FTYPE=6 ORDER BY FYEAR,FPERIOD") as DataTable;
                // The filter compares FStartDate with a yyyy-MM-dd string, so the match is on the
                // date's text form.
                endDateTable.DefaultView.RowFilter = "FStartDate ='" + txtVoucherDate.Value.ToString("yyyy-MM-dd") + "'";
                if (endDateTable.DefaultView.Count > 0)
                {
                    var FYear = endDateTable.DefaultView[0]["FYear"].ToString();
                    var FPeriod = endDateTable.DefaultView[0]["FPeriod"].ToString();
                    txtYear.Value = FYear;
                    txtPeriod.Value = FPeriod;
                }
                else
                {
                    // Picks the earliest later period by relying on the query's ORDER BY
                    // FYEAR,FPERIOD, because the view has no Sort of its own.
                    endDateTable.DefaultView.RowFilter = "FStartDate >'" + txtVoucherDate.Value.ToString("yyyy-MM-dd") + "'";
                    if (endDateTable.DefaultView.Count > 0)
                    {
                        var FYear = endDateTable.DefaultView[0]["FYear"].ToString();
                        var FPeriod = endDateTable.DefaultView[0]["FPeriod"].ToString();
                        if (FPeriod != "1")
                        {
                            txtYear.Value = FYear;
                            txtPeriod.Value = Convert.ToInt16(FPeriod) - 1;
                        }
                        else
                        {
                            // Wrapping to period 12 treats each year as having twelve periods.
                            txtYear.Value = Convert.ToInt16(FYear) - 1;
                            txtPeriod.Value = "12";
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Becomes true in the load handler only when GLEndDate holds a row for the current year
        /// and period; OK refuses to continue while it is false.
        /// </summary>
        bool isPeriod = false;
        /// <summary>
        /// Start date of the current period, used by OK as the earliest allowed voucher date.
        /// </summary>
        DateTime startDate = DateTime.Today;
        /// <summary>
        /// Last day of the current period; the load handler pulls later voucher dates back to it.
        /// </summary>
        DateTime endDate = DateTime.Today;
        private void frmCreateSelect_Load(object sender, EventArgs e)
        {
            // Both stay 0 when the profile value is missing, and OK then rejects the dialog.
            var CurrYear = 0;
            var CurrPeriod = 0;
            string sql = "";
            var netClient = new NetAccesser(PublicString.OperatorInfo.facadeURL, PublicString.OperatorInfo.linkType);
            // NVL on Oracle and ISNULL elsewhere turn a null FValue into '0'.
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                sql = "Select NVL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            }
            else
            {
                sql = "Select ISNULL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            }
            object obj= netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue",sql);
            if (obj == null || obj == DBNull.Value)
            {
                CurrYear = 0;
            }
            else
            {
                // Runs the same query a second time and converts that result rather than obj.
                CurrYear = Convert.ToInt16(netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sql));
            }
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                sql = "Select NVL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrPeriod'";
            }
            else
            {
                sql = "Select ISNULL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrPeriod'";
            }
            object obj1= netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sql);
            if (obj1 == null || obj1 == DBNull.Value)
            {
                CurrPeriod = 0;
            }
            else
            {
                CurrPeriod = Convert.ToInt16(netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sql));
            }
            if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                sql = "Select sysdate FDate from dual";
            }
            else
            {
                sql = "Select getdate() FDate";
            }
            // Server date, with the time removed by formatting to yyyy-MM-dd and parsing back; the
            // local date is used if the server returns nothing.
            object obj2= netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue", sql);
            if (obj2 == null || obj2 == DBNull.Value)
            {
                obj2 = DateTime.Today;
            }
            txtVoucherDate.Value = Convert.ToDateTime(Convert.ToDateTime(obj2).ToString("yyyy-MM-dd"));
            txtDate.Value = this.txtVoucherDate.Value;
            txtYear.Value = CurrYear;
            txtPeriod.Value = CurrPeriod;

            DataTable endDateTable = netClient.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select Fyear,fperiod,fstartdate From GLEndDate WHERE FTYPE=6") as DataTable;
            endDateTable.DefaultView.RowFilter = "fyear=" + txtYear.Value + " and fperiod=" + txtPeriod.Value;
            // With no row for the current year and period, isPeriod stays false, no pickers are
            // built and OK will refuse.
            if (endDateTable.DefaultView.Count > 0)
            {
                startDate = Convert.ToDateTime(endDateTable.DefaultView[0]["fstartdate"]);
                endDate = DateTime.Today;
                // The period ends the day before the next period starts, and for period 12 the
                // next one is period 1 of the following year. Example: if the next period starts
                // on day D, endDate is D minus one day. If the next period is missing, endDate
                // falls back to today.
                if (txtPeriod.Value.ToString() == "12")
                {
                    endDateTable.DefaultView.RowFilter = "fyear=" + (Convert.ToInt16(txtYear.Value.ToString()) + 1).ToString() + " and fperiod=1";
                    if (endDateTable.DefaultView.Count > 0)
                    {
                        endDate = Convert.ToDateTime(endDateTable.DefaultView[0]["fstartdate"]).AddDays(-1);
                    }
                    else
                    {
                        endDate = DateTime.Today;
                    }
                }
                else
                {
                    endDateTable.DefaultView.RowFilter = "fyear=" + txtYear.Value + " and fperiod=" + (Convert.ToInt16(txtPeriod.Value.ToString()) + 1).ToString();
                    if (endDateTable.DefaultView.Count > 0)
                    {
                        endDate = Convert.ToDateTime(endDateTable.DefaultView[0]["fstartdate"]).AddDays(-1);
                    }
                    else
                    {
                        endDate = DateTime.Today;
                    }
                }
                // A voucher date after the period end moves both the voucher date and the business
                // date to that end date.
                if (DateTime.Compare(txtVoucherDate.Value, endDate) > 0)
                {
                    txtVoucherDate.Value = endDate;
                    txtDate.Value = endDate;
                }
                isPeriod = true;
                // Takes template items whose FFixed, after leading spaces are trimmed, starts with
                // '{', in entry order. On Oracle the ISNULL test is swapped for IS NOT NULL before
                // the query runs.
                string strSql = @"select A.FVchID,a.FFixed from V_VchTemplateItem a inner join V_VchTemplateEntry B on a.fid = b.fid and a.FEntryID = b.FEntryID "
                    + "where A.FID = '" + (VoucherTempleteId ?? "").Replace("'", "''") + "' and IsNull(a.FFixed,'')<>'' and ltrim(a.FFixed) like '{%' order by B.OrderIndex,A.FEntryID,a.FID ";
                if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                {
                    strSql = strSql.Replace("IsNull(a.FFixed,'')<>''", "a.FFixed is not null");
                }
                DataTable dtVchFixedDefine = netClient.DoPostBack("RCP", PublicString.UserGuid,
                    "GetDataTable", strSql) as DataTable;
                string dataSelectType = string.Empty;
                if (dtVchFixedDefine.Rows.Count > 0)
                {
                    int intVchID = 0;
                    int intCtrlMarginTop = 0;
                    // Captions come from one voucherinterfacesetting row, and Rows[0] assumes that
                    // row exists for the given GUID.
                    strSql = string.Format("select FCLASSNAME1,FCLASSNAME2,FCLASSNAME3,FCLASSNAME4,FCLASSNAME5,FCLASSNAME6,FCLASSNAME7,FCLASSNAME8,FCLASSNAME9,FCLASSNAME10 from voucherinterfacesetting where Guid = '{0}'", (this.VoucherSettingGuid ?? "").Replace("'", "''"));
                    DataTable dtVoucherSetting = netClient.DoPostBack("RCP", PublicString.UserGuid,
                        "GetDataTable", strSql) as DataTable;
                    foreach (DataRow drVchFixedDefine in dtVchFixedDefine.Rows)
                    {
                        dataSelectType = drVchFixedDefine["FFixed"].ToString();

                        // Removing braces turns "{X}" into "X", which becomes both the control
                        // name and its DataSelectType.
                        dataSelectType = dataSelectType.Replace("{", "");
                        dataSelectType = dataSelectType.Replace("}", "");

                        // Only names registered in DataSelectDefine get a picker; this costs one
                        // server query per template item.
                        if (IsDataSelectDefine(dataSelectType))
                        {
                            intVchID = Convert.ToInt32(drVchFixedDefine["FVchID"]);

                            var ctrl = new RmText();
                            ctrl.Name = dataSelectType;
                            ctrl.FacadeURL = facadeURL;
                            ctrl.LinkType = linkType;
                            ctrl.DataSelectType = dataSelectType;
                            ctrl.SelectGuid = "GUID";
                            ctrl.Type = emTextBoxType.Form;
                            ctrl.IsSpaceAllSelect = true;
                            ctrl.RefreshType = emRefreshType.None;
                            // FVchID is a 1-based column number: FVchID 3 reads index 2, which is
                            // FCLASSNAME3.
                            ctrl.Caption = dtVoucherSetting.Rows[0][intVchID - 1].ToString();
                            ctrl.CaptionWidth = 80;
                            ctrl.Left = 11;
                            ctrl.Width = 260;
                            ctrl.Top = intCtrlMarginTop;
                            // Pickers are stacked 23 pixels apart from the top. Three pickers sit
                            // at 0, 23 and 46, and the panel and form then grow by 69.
                            pnlControl.Controls.Add(ctrl);

                            intCtrlMarginTop += 23;
                        }
                    }
                    pnlControl.Visible = true;
                    pnlControl.Height = intCtrlMarginTop;
                    this.Height += intCtrlMarginTop;
                }
                else
                {
                    // Without fixed items the panel is hidden and takes no height.
                    pnlControl.Height = 0;
                    pnlControl.Visible = false;
                }

            }
            else
            {
                isPeriod = false;
            }
        }

        /// <summary>
        /// Counts DataSelectDefine rows for the type and returns true when the count is above zero;
        /// each call opens its own NetAccesser.
        /// </summary>
        private bool IsDataSelectDefine(string dataSelectType)
        {
            var netClient = new NetAccesser(PublicString.OperatorInfo.facadeURL, PublicString.OperatorInfo.linkType);

            string strSql = string.Format("select count(*) from DataSelectDefine Where DataSelectType = '{0}'", (dataSelectType ?? "").Replace("'", "''"));

            object count = netClient.DoPostBack("RCP", PublicString.UserGuid, "GetValue", strSql);
            if (Convert.ToInt32(count) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Business date as a yyyy-MM-dd string, written by OK; it stays empty until OK gets past
        /// its first checks.
        /// </summary>
        public string BillDate
        {
            set
            {
                dteBill = value;
            }
            get
            {
                return dteBill;
            }
        }

        #region " Windows Form 设计器生成的代码 "

        // Form 重写处置方法，以清理组件列表。
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Windows 窗体设计器所必需的
        private System.ComponentModel.IContainer components;

        // 注意: 以下过程是 Windows 窗体设计器所必需的
        // 可以使用 Windows 窗体设计器修改它。  
        // 不要使用代码编辑器修改它。
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private Romens.Common.Win.Controls.RmInteger txtPeriod;
        private Romens.Common.Win.Controls.RmInteger txtYear;
        private Romens.Common.Win.Controls.RmDateTime txtVoucherDate;
        private Romens.Common.Win.Controls.RmInteger txtAttach;
        private Romens.Common.Win.Controls.RmDateTime txtDate;
        private Panel pnlControl;
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtPeriod = new Romens.Common.Win.Controls.RmInteger();
            this.txtYear = new Romens.Common.Win.Controls.RmInteger();
            this.txtVoucherDate = new Romens.Common.Win.Controls.RmDateTime();
            this.txtAttach = new Romens.Common.Win.Controls.RmInteger();
            this.txtDate = new Romens.Common.Win.Controls.RmDateTime();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtPeriod);
            this.panel1.Controls.Add(this.txtYear);
            this.panel1.Controls.Add(this.txtVoucherDate);
            this.panel1.Controls.Add(this.txtAttach);
            this.panel1.Controls.Add(this.txtDate);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 116);
            this.panel1.TabIndex = 4;
            // 
            // txtPeriod
            // 
            this.txtPeriod.AimField = "";
            this.txtPeriod.Caption = "期间:";
            this.txtPeriod.CaptionWidth = 80;
            this.txtPeriod.CtrlObject = null;
            this.txtPeriod.DefaultValue = "";
            this.txtPeriod.Enabled = false;
            this.txtPeriod.FacadeURL = "";
            this.txtPeriod.FieldName = "";
            this.txtPeriod.IsMust = false;
            this.txtPeriod.LinkType = Romens.RCP.NET.emLinkType.IIS;
            this.txtPeriod.Location = new System.Drawing.Point(147, 89);
            this.txtPeriod.MaxValue = 2147483647;
            this.txtPeriod.MinValue = -2147483647;
            this.txtPeriod.Name = "txtPeriod";
            this.txtPeriod.NetInfo = "";
            this.txtPeriod.NextControl = "";
            this.txtPeriod.Relation = "";
            this.txtPeriod.RemoteDataType = "";
            this.txtPeriod.RemoteUserGuid = "";
            this.txtPeriod.Size = new System.Drawing.Size(124, 20);
            this.txtPeriod.SysDate = new System.DateTime(((long)(0)));
            this.txtPeriod.TabIndex = 11;
            this.txtPeriod.TextBoxEnabled = true;
            this.txtPeriod.UpdateReadOnly = "";
            this.txtPeriod.Value = 0;
            // 
            // txtYear
            // 
            this.txtYear.AimField = "";
            this.txtYear.Caption = "年度:";
            this.txtYear.CaptionWidth = 80;
            this.txtYear.CtrlObject = null;
            this.txtYear.DefaultValue = "";
            this.txtYear.Enabled = false;
            this.txtYear.FacadeURL = "";
            this.txtYear.FieldName = "";
            this.txtYear.IsMust = false;
            this.txtYear.LinkType = Romens.RCP.NET.emLinkType.IIS;
            this.txtYear.Location = new System.Drawing.Point(11, 89);
            this.txtYear.MaxValue = 2147483647;
            this.txtYear.MinValue = -2147483647;
            this.txtYear.Name = "txtYear";
            this.txtYear.NetInfo = "";
            this.txtYear.NextControl = "";
            this.txtYear.Relation = "";
            this.txtYear.RemoteDataType = "";
            this.txtYear.RemoteUserGuid = "";
            this.txtYear.Size = new System.Drawing.Size(124, 20);
            this.txtYear.SysDate = new System.DateTime(((long)(0)));
            this.txtYear.TabIndex = 10;
            this.txtYear.TextBoxEnabled = true;
            this.txtYear.UpdateReadOnly = "";
            this.txtYear.Value = 0;
            // 
            // txtVoucherDate
            // 
            this.txtVoucherDate.AimField = "";
            this.txtVoucherDate.Caption = "凭证日期:";
            this.txtVoucherDate.CaptionWidth = 80;
            this.txtVoucherDate.CtrlObject = null;
            this.txtVoucherDate.DefaultValue = "";
            this.txtVoucherDate.FacadeURL = "";
            this.txtVoucherDate.FieldName = "";
            this.txtVoucherDate.IsMust = false;
            this.txtVoucherDate.LinkType = Romens.RCP.NET.emLinkType.IIS;
            this.txtVoucherDate.Location = new System.Drawing.Point(11, 62);
            this.txtVoucherDate.MaxValue = "0001/1/1 0:00:00";
            this.txtVoucherDate.MinValue = "0001/1/1 0:00:00";
            this.txtVoucherDate.Name = "txtVoucherDate";
            this.txtVoucherDate.NetInfo = "";
            this.txtVoucherDate.Relation = "";
            this.txtVoucherDate.RemoteDataType = "";
            this.txtVoucherDate.RemoteUserGuid = "";
            this.txtVoucherDate.Size = new System.Drawing.Size(260, 21);
            this.txtVoucherDate.SysDate = new System.DateTime(((long)(0)));
            this.txtVoucherDate.TabIndex = 9;
            this.txtVoucherDate.TextBoxEnabled = true;
            this.txtVoucherDate.UpdateReadOnly = "";
            this.txtVoucherDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // txtAttach
            // 
            this.txtAttach.AimField = "";
            this.txtAttach.Caption = "附件数:";
            this.txtAttach.CaptionWidth = 80;
            this.txtAttach.CtrlObject = null;
            this.txtAttach.DefaultValue = "";
            this.txtAttach.FacadeURL = "";
            this.txtAttach.FieldName = "";
            this.txtAttach.IsMust = false;
            this.txtAttach.LinkType = Romens.RCP.NET.emLinkType.IIS;
            this.txtAttach.Location = new System.Drawing.Point(12, 36);
            this.txtAttach.MaxValue = 2147483647;
            this.txtAttach.MinValue = -2147483647;
            this.txtAttach.Name = "txtAttach";
            this.txtAttach.NetInfo = "";
            this.txtAttach.NextControl = "";
            this.txtAttach.Relation = "";
            this.txtAttach.RemoteDataType = "";
            this.txtAttach.RemoteUserGuid = "";
            this.txtAttach.Size = new System.Drawing.Size(260, 20);
            this.txtAttach.SysDate = new System.DateTime(((long)(0)));
            this.txtAttach.TabIndex = 8;
            this.txtAttach.TextBoxEnabled = true;
            this.txtAttach.UpdateReadOnly = "";
            this.txtAttach.Value = 0;
            // 
            // txtDate
            // 
            this.txtDate.AimField = "";
            this.txtDate.Caption = "业务日期:";
            this.txtDate.CaptionWidth = 80;
            this.txtDate.CtrlObject = null;
            this.txtDate.DefaultValue = "";
            this.txtDate.FacadeURL = "";
            this.txtDate.FieldName = "";
            this.txtDate.IsMust = false;
            this.txtDate.LinkType = Romens.RCP.NET.emLinkType.IIS;
            this.txtDate.Location = new System.Drawing.Point(11, 6);
            this.txtDate.MaxValue = "0001/1/1 0:00:00";
            this.txtDate.MinValue = "0001/1/1 0:00:00";
            this.txtDate.Name = "txtDate";
            this.txtDate.NetInfo = "";
            this.txtDate.Relation = "";
            this.txtDate.RemoteDataType = "";
            this.txtDate.RemoteUserGuid = "";
            this.txtDate.Size = new System.Drawing.Size(260, 21);
            this.txtDate.SysDate = new System.DateTime(((long)(0)));
            this.txtDate.TabIndex = 7;
            this.txtDate.TextBoxEnabled = true;
            this.txtDate.UpdateReadOnly = "";
            this.txtDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 116);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(282, 39);
            this.pnlBottom.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(204, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(126, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // pnlControl
            // 
            this.pnlControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlControl.Location = new System.Drawing.Point(0, 116);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(282, 0);
            this.pnlControl.TabIndex = 6;
            // 
            // frmCreateSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(282, 155);
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateSelect";
            this.Text = "凭证生成";
            this.panel1.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Voucher date as a yyyy-MM-dd string, written by OK in the same way as BillDate.
        /// </summary>
        public string VoucherDate
        {
            set
            {
                voucherDate = value;
            }
            get
            {
                return voucherDate;
            }
        }

        /// <summary>
        /// Attachment count, copied from txtAttach by OK.
        /// </summary>
        int intAttach = 0;

        public int AttachCount
        {
            set
            {
                intAttach = value;
            }
            get
            {
                return intAttach;
            }
        }

        string dteBill = "";
        string voucherDate = "";

        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Checks run in order. A zero year or period, or no period data, shows a message and
        /// closes with Cancel. A voucher date before the period start only shows a message and
        /// keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.txtYear.Value.ToString() == "0" || this.txtPeriod.Value.ToString() == "0")
            {
                ShowMessage("当前年度，当前期间不能为0，请进行账期设置!");
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            if (isPeriod == false)
            {
                ShowMessage("会计期间信息没有设置，请进行账期设置!");
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            if (DateTime.Compare(this.txtVoucherDate.Value, startDate) < 0)
            {
                ShowMessage("凭证日期小于当前账期，不允许生成凭证!");
                return;
            }
            // The count goes through Int16, so a value outside that range throws, even though the
            // control allows the full int range.
            intAttach = Convert.ToInt16(this.txtAttach.Value);
            dteBill = this.txtDate.Value.ToString("yyyy-MM-dd");
            voucherDate = this.txtVoucherDate.Value.ToString("yyyy-MM-dd");
            // The output fields above are already set, so an empty picker that stops OK leaves
            // them set, and FixedFieldTable may already hold earlier pickers' values.
            if (pnlControl.Controls.Count > 0)
            {
                RmText ctrlRmText = null;
                foreach (Control ctrl in pnlControl.Controls)
                {
                    ctrlRmText = ctrl as RmText;
                    if (ctrlRmText != null && ctrlRmText.Visible)
                    {
                        // Each visible picker must have a selected GUID; the message names it by
                        // its caption without the colon.
                        if (string.IsNullOrEmpty(ctrlRmText.GUID))
                        {
                            this.ShowMessage(string.Format("{0}不允许为空！", ctrlRmText.Caption.Replace(":", "")));
                            return;
                        }

                        this.FixedFieldTable[ctrlRmText.Name] = ctrlRmText.GUID;
                    }
                }
            }
            // OK is set only after every visible picker has a value.
            this.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 凭证科目辅助项
    /// </summary>
    public class AccountItem
    {
        /// <summary>
        /// 科目编码
        /// </summary>
        public string ItemCode
        {
            set;
            get;
        }

        /// <summary>
        /// 科目名称
        /// </summary>
        public string ItemName
        {
            set;
            get;
        }

        /// <summary>
        /// 科目值
        /// </summary>
        public string ItemValue
        {
            set;
            get;
        }

        /// <summary>
        /// 辅助项核算属性值
        /// </summary>
        public string FaisidValue
        {
            set;
            get;
        }

        /// <summary>
        /// 科目核算属性值。如现金，银行，银行账号等。
        /// 对应表: U9.CB.GL.ItemProperty
        /// </summary>
        public string AccountClassValue
        {
            set;
            get;
        }
    }

    /// <summary>
    /// 核算项目
    /// </summary>
    public class HSXM
    {
        string facadeUrl;
        Romens.RCP.NET.emLinkType linkType;

        /// <summary>
        /// Stores the server address and link type given by the caller, in the same form that
        /// NetAccesser takes.
        /// </summary>
        public HSXM(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            this.facadeUrl = facadeUrl;
            this.linkType = linkType;
        }

        public List<string> GetHSXMByTemplate(string vchTmpleteID)
        {
            return null;
        }

        public class HSXMEntity
        {
            /// <summary>
            /// 核算项目ID
            /// </summary>
            public string ID { set; get; }

            /// <summary>
            /// Has no description, unlike the other members of this entity.
            /// </summary>
            public string cwID { get; set; }

            /// <summary>
            /// 核算项目财务编码
            /// </summary>
            public string cwName { set; get; }

            /// <summary>
            /// 核算项目名称
            /// </summary>
            public string Name { set; get; }
        }
    }
}
