/*
 * A Windows Forms dialog that exports master data (suppliers, customers, staff, departments or
 * supplier settlement items) from a chosen business data source into XML files, and can post those
 * files over HTTP. On load it fills two lists from a remote facade: the voucher interface schemes
 * and the data centers with their connection strings. On export it reads the scheme's FTYPE and,
 * only for type "4", asks for confirmation and calls one of five output methods picked by the
 * export-item index. Each output method fetches a stored query by a fixed key, runs it against the
 * selected data source, writes the rows to XML under Path2, and posts the file to Path1 when Path1
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Xml;

using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;

using ERP.Facade.VoucherFacade;
using System.Windows.Forms;

namespace ERP.Win.FinanceCheckTable
{
    /// <summary>
    /// Dialog whose lists are filled on Load and whose export button drives the output methods; the
    /// scheme row selected in cmbJKFA supplies OrgCode, Path1 and Path2 to every export.
    /// </summary>
    public class frmDataOutput1 : FormBase
    {
        private Button btnExport;
        private Label lblJKFA;
        /// <summary>
        /// Bound on Load to the voucher scheme table (display NAME, value GUID); its selected row
        /// must also carry FTYPE, OrgCode, ConnString, Path1 and Path2 columns, because the export
        /// code reads them.
        /// </summary>
        private ComboBox cmbJKFA;
        private Button btnExit;
        private GroupBox groupBox1;
        private Label lblYW;
        /// <summary>
        /// Bound on Load to the DATACENTER rows; the CONNSTRING of the selected row is the
        /// connection string sent with each export query.
        /// </summary>
        private ComboBox cmbYW;
        /// <summary>
        /// The item order set in the designer (supplier, customer, staff, department, supplier
        /// settlement item) is the index order that btnExport_Click uses to dispatch, so reordering
        /// the list changes which export runs.
        /// </summary>
        private ComboBox cboEmportItem;
        private Label lblExportItem;

        /// <summary>
        /// Set on Load to true only when the facade returns the access mode "1"; any other value,
        /// including null, leaves it false.
        /// </summary>
        private bool blLocal = false;

        /// <summary>
        /// Holds the scheme table returned by GetVoucherSetting and stays the data source of
        /// cmbJKFA.
        /// </summary>
        private DataTable voucherSet = new DataTable();
        //取出用户设置的查询业务库
        private DataTable dtDataCenter = new DataTable();
        LocalVoucher local = new LocalVoucher();

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Besides the designer wiring, the handlers are attached here, so a click on btnExport
        /// runs both the designer's btnKH_Click and btnExport_Click, and Load runs both
        /// frmDataOutput1_Load and frmLCImport_Load.
        /// </summary>
        public frmDataOutput1()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            btnExport.Click += new EventHandler(btnExport_Click);
            this.Load += new EventHandler(frmLCImport_Load);
            btnExit.Click += new EventHandler(btnExit_Click);
        }

        void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the selectors in a fixed order: export item first, then the scheme list, then the
        /// access mode, then the data center list. A null result stops the rest, so if the schemes
        /// come back null, blLocal and cmbYW are never set.
        /// </summary>
        void frmLCImport_Load(object sender, EventArgs e)
        {
            if (cboEmportItem.Items.Count > 0)
                cboEmportItem.SelectedIndex = 0;

            NetAccesser net = new NetAccesser(facadeURL, linkType);
            // A facade error is only shown, not returned on; the null check below decides whether
            // loading goes on.
            object result = net.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting", "");

            if (net.HasError)
                this.ShowMessage(net.Error.Message);

            if (result == null || result == DBNull.Value)
                return;

            this.voucherSet = result as DataTable;

            cmbJKFA.DisplayMember = "NAME";
            cmbJKFA.ValueMember = "GUID";
            // DisplayMember and ValueMember are set before DataSource so the binding uses the NAME
            // and GUID columns from the start.
            cmbJKFA.DataSource = voucherSet;

            if (cmbJKFA.Items.Count > 0)
                cmbJKFA.SelectedIndex = 0;

            string accessMode = net.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
            if (accessMode == "1")
                blLocal = true;
            else
                blLocal = false;

            // The data center columns get the aliases 代码 and 名称, and those aliases are what cmbYW
            // binds to below; CONNSTRING keeps its name because the export reads it by that name.
            result = net.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "SELECT CODE 代码,NAME 名称,CONNSTRING,DATATYPE FROM DATACENTER ORDER BY CODE");
            if (net.HasError)
                this.ShowMessage(net.Error.Message);

            if (result == null || result == DBNull.Value)
                return;

            this.dtDataCenter = result as DataTable;

            cmbYW.DisplayMember = "名称";
            cmbYW.ValueMember = "代码";
            cmbYW.DataSource = dtDataCenter;

            if (cmbYW.Items.Count > 0)
                cmbYW.SelectedIndex = 0;
        }
        #region "导出凭证左边NC"
        /// <summary>
        /// Runs the supplier export directly for a type "4" scheme, with no export-item choice, no
        /// confirmation prompt and no exception handling of its own.
        /// </summary>
        private void btnPZZ_Click(object sender, EventArgs e)
        {
            string voucherDataType = "";
            string ConnStr = "";
            if (cmbJKFA.SelectedValue != null)
            {
                DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                voucherDataType = drv["FTYPE"].ToString();
            }
            else
            {
                voucherDataType = "";
                return;
            }

            if (cmbYW.SelectedValue != null)
            {
                DataRowView drv = cmbYW.SelectedItem as DataRowView;
                ConnStr = drv["CONNSTRING"].ToString();
            }
            else
            {
                ConnStr = "";
            }
            // Only FTYPE "4" has a branch; any other scheme type leaves the switch without doing
            // anything.
            switch (voucherDataType)
            {
                case "4":
                    OutputNCSupplier(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                    break;
            }


        }

        /// <summary>
        /// Entry point for exports. It gets the scheme type and connection string, confirms, and
        /// dispatches by export-item index. Any exception from the output methods or the HTTP post
        /// ends in the catch and is shown as a message.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string voucherDataType = "";
                string ConnStr = "";

                if (cmbJKFA.SelectedValue != null)
                {
                    DataRowView drv = cmbJKFA.SelectedItem as DataRowView;
                    voucherDataType = drv["FTYPE"].ToString();
                }
                else
                {
                    voucherDataType = "";
                    // With no scheme selected the method returns at once; the finally block still
                    // resets the cursor.
                    return;
                }

                if (cmbYW.SelectedValue != null)
                {
                    DataRowView drv = cmbYW.SelectedItem as DataRowView;
                    ConnStr = drv["CONNSTRING"].ToString();
                }
                else
                {
                    // With no data source selected the export still runs, using an empty
                    // connection string.
                    ConnStr = "";
                }

                // Load selects index 0 whenever items exist, so the index is normally valid; an
                // index of -1 would make Items[-1] throw, and that ends in the catch below.
                string emportItem = this.cboEmportItem.Items[this.cboEmportItem.SelectedIndex].ToString();
                switch (voucherDataType)
                {
                    case "4":
                        if (ShowMessage(string.Format("确实要导出{0}资料吗?", emportItem), emMessageButton.YesNo, emMessageType.Information) == emMessageResult.Yes)
                        {
                            // Index to method: 0 supplier, 1 customer, 2 staff, 3 department, 4
                            // supplier settlement item. Answering No in the prompt skips all five.
                            if (cboEmportItem.SelectedIndex == 0)
                                OutputNCSupplier(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                            else if (cboEmportItem.SelectedIndex == 1)
                                OutputNCCustomer(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                            else if (cboEmportItem.SelectedIndex == 2)
                                OutputNCEmployee(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                            else if (cboEmportItem.SelectedIndex == 3)
                                OutputNCDepartment(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                            else if (cboEmportItem.SelectedIndex == 4)
                                OutputNCSupBalItem(cmbJKFA.SelectedItem as DataRowView, ConnStr);
                        }
                        break;
                }
            }
            catch (Exception ee)
            {
                this.ShowMessage(ee.Message);
            }
            finally
            {
                // The output methods set the wait cursor and return early on several checks
                // without restoring it, so resetting here is what brings the cursor back on those
                // paths and after exceptions.
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Staff export, keyed YWTOFINYWY. It reads the scheme row, loads the stored SELECTSQL,
        /// runs it remotely against ConnStr as an Oracle query, wraps the rows in a four-table
        /// DataSet, writes XML through CreateEmployeeXML into Path2, and posts the file when Path1
        /// is not blank. The other four output methods follow the same steps and differ only in the
        /// query key and the XML builder they call.
        /// </summary>
        private void OutputNCEmployee(DataRowView drv, string ConnStr)
        {
            //读取配置参数
            string sql = "";

            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = drv["OrgCode"].ToString();
            string DataType = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();
            string Path1 = drv["Path1"].ToString();
            string Path2 = drv["Path2"].ToString();


            NetAccesser net = new NetAccesser(facadeURL, linkType);
            // The export query is stored text keyed by a fixed Guid; a null, DBNull or blank value
            // means no export source is defined, and the method stops with a message.
            object o = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINYWY'");

            if (o == null || o == DBNull.Value)
                o = "";
            if (o.ToString().Trim().Length == 0)
            {
                this.ShowMessage("没有定义导出数据源，不能导出");
                return;
            }

            // The [选择条件] placeholder is removed, so the stored query runs with no added filter.
            sql = o.ToString().Replace("[选择条件]", "");

            Hashtable param = new Hashtable();

            param["ConnStr"] = ConnStr;
            param["QueryInfo"] = sql;
            param["DataBaseType"] = "ORACLE";
            DataTable dtquerysql = net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", param) as DataTable;
            if (net.HasError)
            {
                this.ShowMessage(net.Error.Message);
                return;
            }

            // Zero rows returned means there is nothing to transfer, so no file is created and
            // nothing is posted.
            if (dtquerysql.Rows.Count == 0)
            {
                this.ShowMessage("没有需要传输的数据！");
                return;
            }

            DataSet ds = new DataSet();
            // Copy gives the DataSet its own table; a DataTable can belong to only one DataSet at
            // a time, and adding the returned table itself could fail if it already has one.
            ds.Tables.Add(dtquerysql.Copy());
            // The DataSet passed on always has four tables: the query rows at index 0 followed by
            // three empty tables.
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            ds.Tables.Add(dt1);
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt3);

            DataSetToXML pxml = new DataSetToXML();
            // The builder returns the path of the file it wrote, and that path is what gets posted
            // below.
            string fileName = pxml.CreateEmployeeXML(ds, Path2);
            this.Cursor = Cursors.Default;
            if (Path1.Trim().Length > 0)
            {
                // Every [组织机构] in Path1 is replaced with the scheme's OrgCode. For example, with
                // OrgCode 01, each occurrence of that token in the URL becomes 01.
                string fileUrl = Path1.Replace("[组织机构]", OrgCode);
                XmlDocument xmlDoc = PostXMLFile(fileName, fileUrl);
            }

        }
        /// <summary>
        /// Department export, keyed YWTOFINBM, and written through CreateDepartmentXML; otherwise
        /// the same as the staff export.
        /// </summary>
        private void OutputNCDepartment(DataRowView drv, string ConnStr)
        {
            //读取配置参数
            string sql = "";

            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = drv["OrgCode"].ToString();
            string DataType = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();
            string Path1 = drv["Path1"].ToString();
            string Path2 = drv["Path2"].ToString();


            NetAccesser net = new NetAccesser(facadeURL, linkType);
            object o = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINBM'");

            if (o == null || o == DBNull.Value)
                o = "";
            if (o.ToString().Trim().Length == 0)
            {
                this.ShowMessage("没有定义导出数据源，不能导出");
                return;
            }

            sql = o.ToString().Replace("[选择条件]", "");

            Hashtable param = new Hashtable();

            param["ConnStr"] = ConnStr;
            param["QueryInfo"] = sql;
            param["DataBaseType"] = "ORACLE";
            DataTable dtquerysql = net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", param) as DataTable;
            if (net.HasError)
            {
                this.ShowMessage(net.Error.Message);
                return;
            }

            if (dtquerysql.Rows.Count == 0)
            {
                this.ShowMessage("没有需要传输的数据！");
                return;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dtquerysql.Copy());
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            ds.Tables.Add(dt1);
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt3);

            DataSetToXML pxml = new DataSetToXML();
            string fileName = pxml.CreateDepartmentXML(ds, Path2);
            this.Cursor = Cursors.Default;
            if (Path1.Trim().Length > 0)
            {
                string fileUrl = Path1.Replace("[组织机构]", OrgCode);
                XmlDocument xmlDoc = PostXMLFile(fileName, fileUrl);
            }

        }
        /// <summary>
        /// Supplier settlement item export, keyed YWTOFINGYSJSXM, and written through
        /// CreateSupBalItemXML.
        /// </summary>
        private void OutputNCSupBalItem(DataRowView drv, string ConnStr)
        {
            //读取配置参数
            string sql = "";

            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = drv["OrgCode"].ToString();
            string DataType = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();
            string Path1 = drv["Path1"].ToString();
            string Path2 = drv["Path2"].ToString();


            NetAccesser net = new NetAccesser(facadeURL, linkType);
            object o = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINGYSJSXM'");

            if (o == null || o == DBNull.Value)
                o = "";
            if (o.ToString().Trim().Length == 0)
            {
                this.ShowMessage("没有定义导出数据源，不能导出");
                return;
            }

            sql = o.ToString().Replace("[选择条件]", "");

            Hashtable param = new Hashtable();

            param["ConnStr"] = ConnStr;
            param["QueryInfo"] = sql;
            param["DataBaseType"] = "ORACLE";
            DataTable dtquerysql = net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", param) as DataTable;
            if (net.HasError)
            {
                this.ShowMessage(net.Error.Message);
                return;
            }

            if (dtquerysql.Rows.Count == 0)
            {
                this.ShowMessage("没有需要传输的数据！");
                return;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dtquerysql.Copy());
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            ds.Tables.Add(dt1);
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt3);

            DataSetToXML pxml = new DataSetToXML();
            string fileName = pxml.CreateSupBalItemXML(ds, Path2);
            this.Cursor = Cursors.Default;
            if (Path1.Trim().Length > 0)
            {
                string fileUrl = Path1.Replace("[组织机构]", OrgCode);
                XmlDocument xmlDoc = PostXMLFile(fileName, fileUrl);
            }

        }
        /// <summary>
        /// Customer export, keyed YWTOFINKH, and written through CreateCustomerXML.
        /// </summary>
        private void OutputNCCustomer(DataRowView drv, string ConnStr)
        {
            //读取配置参数
            string sql = "";

            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = drv["OrgCode"].ToString();
            string DataType = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();
            string Path1 = drv["Path1"].ToString();
            string Path2 = drv["Path2"].ToString();


            NetAccesser net = new NetAccesser(facadeURL, linkType);
            object o = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINKH'");

            if (o == null || o == DBNull.Value)
                o = "";
            if (o.ToString().Trim().Length == 0)
            {
                this.ShowMessage("没有定义导出数据源，不能导出");
                return;
            }

            sql = o.ToString().Replace("[选择条件]", "");

            Hashtable param = new Hashtable();

            param["ConnStr"] = ConnStr;
            param["QueryInfo"] = sql;
            param["DataBaseType"] = "ORACLE";
            DataTable dtquerysql = net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", param) as DataTable;
            if (net.HasError)
            {
                this.ShowMessage(net.Error.Message);
                return;
            }

            if (dtquerysql.Rows.Count == 0)
            {
                this.ShowMessage("没有需要传输的数据！");
                return;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dtquerysql.Copy());
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            ds.Tables.Add(dt1);
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt3);

            DataSetToXML pxml = new DataSetToXML();
            string fileName = pxml.CreateCustomerXML(ds, Path2);
            this.Cursor = Cursors.Default;
            if (Path1.Trim().Length > 0)
            {
                string fileUrl = Path1.Replace("[组织机构]", OrgCode);
                XmlDocument xmlDoc = PostXMLFile(fileName, fileUrl);
            }

        }
        /// <summary>
        /// Supplier export, keyed YWTOFINGYS, and written through CreateSupplierXML; both
        /// btnExport_Click (index 0) and btnPZZ_Click call it.
        /// </summary>
        private void OutputNCSupplier(DataRowView drv, string ConnStr)
        {
            //读取配置参数
            string sql = "";

            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            string OrgCode = drv["OrgCode"].ToString();
            string DataType = drv["OrgCode"].ToString();
            string ConnString = drv["ConnString"].ToString();
            string Path1 = drv["Path1"].ToString();
            string Path2 = drv["Path2"].ToString();


            NetAccesser net = new NetAccesser(facadeURL, linkType);
            object o = net.DoPostBack("RCP", PublicString.UserGuid, "GetValue", "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINGYS'");

            if (o == null || o == DBNull.Value)
                o = "";
            if (o.ToString().Trim().Length == 0)
            {
                this.ShowMessage("没有定义导出数据源，不能导出");
                return;
            }

            sql = o.ToString().Replace("[选择条件]", "");

            Hashtable param = new Hashtable();

            param["ConnStr"] = ConnStr;
            param["QueryInfo"] = sql;
            param["DataBaseType"] = "ORACLE";

            DataTable dtquerysql = net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", param) as DataTable;
            if (net.HasError)
            {
                this.ShowMessage(net.Error.Message);
                return;
            }

            if (dtquerysql.Rows.Count == 0)
            {
                this.ShowMessage("没有需要传输的数据！");
                return;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dtquerysql.Copy());
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            ds.Tables.Add(dt1);
            ds.Tables.Add(dt2);
            ds.Tables.Add(dt3);

            DataSetToXML pxml = new DataSetToXML();
            string fileName = pxml.CreateSupplierXML(ds, Path2);
            this.Cursor = Cursors.Default;
            if (Path1.Trim().Length > 0)
            {
                string fileUrl = Path1.Replace("[组织机构]", OrgCode);
                XmlDocument xmlDoc = PostXMLFile(fileName, fileUrl);
            }

        }
        /// <summary>
        /// Sends the whole file as the body of an HTTP POST with content type text/xml. It shows
        /// the raw response text to the user, then returns that text parsed as XML. It returns null
        /// only when reading or parsing the response fails; errors in creating the request, reading
        /// the file or sending it reach the caller.
        /// </summary>
        public XmlDocument PostXMLFile(string fileName, string url)
        {
            System.Net.HttpWebRequest req = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            req.Method = "POST";
            req.ContentType = "text/xml";

            byte[] fileBytes = null;
            using (System.IO.FileStream fsReadXml = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                fileBytes = new byte[fsReadXml.Length];
                // The file is read with one Read call into a buffer sized to the file length.
                fsReadXml.Read(fileBytes, 0, fileBytes.Length);
            }
            using (System.IO.Stream reqStream = req.GetRequestStream())
            {
                reqStream.Write(fileBytes, 0, fileBytes.Length);
            }

            // GetResponse sits outside the try, so an HTTP error status or a network failure
            // throws to the caller; when called from btnExport_Click it is shown by that method's
            // catch.
            System.Net.HttpWebResponse rsp = req.GetResponse() as System.Net.HttpWebResponse;

            try
            {
                string msgTip = string.Empty;
                using (System.IO.Stream stream = rsp.GetResponseStream())
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                    {
                        msgTip = sr.ReadToEnd();
                    }
                }


                // The response is shown before it is parsed, so the user sees the server's reply
                // even when it is not valid XML.
                MessageBox.Show(msgTip, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                XmlDocument XmlDoc = new XmlDocument();
                // Throws on a response that is not well-formed XML; the catch shows the parse
                // message as a second box and returns null.
                XmlDoc.LoadXml(msgTip);

                return XmlDoc;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Attached to Load by the designer with an empty body; the list-filling work is done in
        /// frmLCImport_Load.
        /// </summary>
        private void frmDataOutput1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attached to btnExport.Click by the designer with an empty body; the export itself runs
        /// in btnExport_Click.
        /// </summary>
        private void btnKH_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose and the
            // container exists, then lets the base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnExport = new System.Windows.Forms.Button();
            this.lblJKFA = new System.Windows.Forms.Label();
            this.cmbJKFA = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblYW = new System.Windows.Forms.Label();
            this.cmbYW = new System.Windows.Forms.ComboBox();
            this.cboEmportItem = new System.Windows.Forms.ComboBox();
            this.lblExportItem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(220, 103);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(87, 30);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnKH_Click);
            // 
            // lblJKFA
            // 
            this.lblJKFA.AutoSize = true;
            this.lblJKFA.Location = new System.Drawing.Point(12, 25);
            this.lblJKFA.Name = "lblJKFA";
            this.lblJKFA.Size = new System.Drawing.Size(107, 12);
            this.lblJKFA.TabIndex = 9;
            this.lblJKFA.Text = "凭证接口方案选择:";
            // 
            // cmbJKFA
            // 
            this.cmbJKFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJKFA.FormattingEnabled = true;
            this.cmbJKFA.Location = new System.Drawing.Point(136, 22);
            this.cmbJKFA.Name = "cmbJKFA";
            this.cmbJKFA.Size = new System.Drawing.Size(297, 20);
            this.cmbJKFA.TabIndex = 0;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(312, 103);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(87, 30);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(-1, 83);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(471, 8);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // lblYW
            // 
            this.lblYW.AutoSize = true;
            this.lblYW.Location = new System.Drawing.Point(12, 56);
            this.lblYW.Name = "lblYW";
            this.lblYW.Size = new System.Drawing.Size(95, 12);
            this.lblYW.TabIndex = 14;
            this.lblYW.Text = "业务数据源选择:";
            // 
            // cmbYW
            // 
            this.cmbYW.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYW.FormattingEnabled = true;
            this.cmbYW.Location = new System.Drawing.Point(136, 53);
            this.cmbYW.Name = "cmbYW";
            this.cmbYW.Size = new System.Drawing.Size(297, 20);
            this.cmbYW.TabIndex = 13;
            // 
            // cboEmportItem
            // 
            this.cboEmportItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEmportItem.FormattingEnabled = true;
            this.cboEmportItem.Items.AddRange(new object[] {
            "供应商",
            "客户",
            "人员",
            "部门",
            "供应商结算项目"});
            this.cboEmportItem.Location = new System.Drawing.Point(91, 107);
            this.cboEmportItem.Name = "cboEmportItem";
            this.cboEmportItem.Size = new System.Drawing.Size(121, 20);
            this.cboEmportItem.TabIndex = 15;
            // 
            // lblExportItem
            // 
            this.lblExportItem.AutoSize = true;
            this.lblExportItem.Location = new System.Drawing.Point(21, 111);
            this.lblExportItem.Name = "lblExportItem";
            this.lblExportItem.Size = new System.Drawing.Size(65, 12);
            this.lblExportItem.TabIndex = 16;
            this.lblExportItem.Text = "导出选项：";
            // 
            // frmDataOutput1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 155);
            this.Controls.Add(this.lblExportItem);
            this.Controls.Add(this.cboEmportItem);
            this.Controls.Add(this.lblYW);
            this.Controls.Add(this.cmbYW);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblJKFA);
            this.Controls.Add(this.cmbJKFA);
            this.Controls.Add(this.btnExport);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataOutput1";
            this.Text = "基础数据导出";
            this.Load += new System.EventHandler(this.frmDataOutput1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
