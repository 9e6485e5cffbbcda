/*
 * Shows a dialog that lets a user pick a code from a finance system and write it back onto one ERP
 * record. The caller sets InfoType, FinanceType, ConnStr, DWCode and DWName before showing the
 * form. On Load the form displays the record. The "..." button runs a lookup query chosen by those
 * two numbers through NetAccesser and fills the read-only text box from the row picked in
 * frmLookup. OK then builds update statements with UpdateSQLList and posts them to the server for
 * execution, and DialogResult is OK only when the server's reply converts to an empty string.
 */
#region

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Romens.Common.Win;
using Romens.RCP.NET;
using Romens.Common;
using Romens.Common.Win.Controls;

#endregion

namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// Derives from FormBase, from which it inherits the FacadeURL, LinkType and ShowMessage
    /// members that every server call and message below relies on.
    /// </summary>
    public class frmCode : FormBase
    {
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnInput;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// dwCode is the ERP-side key placed in every WHERE clause, dwName is only shown in the
        /// header label, connStr is forwarded to the finance lookup service, and wldwCode holds the
        /// finance code that the update statements write.
        /// </summary>
        string dwbh = "", connStr = "", dwCode = "", dwName = "", wldwCode = "";

        int infoType = 0;//0-单位1-客户2-部门3-人员
        int financeType = 0;
        /// <summary>
        /// Connection string for the finance database, sent as the "ConnStr" entry of each
        /// GetCWTableInfo request; the 20 and 21 lookups do not use it.
        /// </summary>
        public string ConnStr
        {
            set { connStr = value; }
            get { return connStr; }
        }
        public string DWBH
        {
            set { dwbh = value; }
            get { return dwbh; }
        }
        /// <summary>
        /// Key of the ERP record being updated; it must be set before the form is shown, because
        /// Load and UpdateSQLList both read it.
        /// </summary>
        public string DWCode
        {
            set { dwCode = value; }
            get { return dwCode; }
        }
        public string DWName
        {
            set { dwName = value; }
            get { return dwName; }
        }
        /// <summary>
        /// A value set here by the caller is replaced by the text box contents as soon as OK is
        /// clicked, so after the dialog closes it holds the code that was written.
        /// </summary>
        public string WLDWCode
        {
            set { wldwCode = value; }
            get { return wldwCode; }
        }
        /// <summary>
        /// Selects both the lookup query in btnInput_Click and the target table in UpdateSQLList,
        /// so the two switches must stay in step for each value.
        /// </summary>
        public int InfoType
        {
            set { infoType = value; }
            get { return infoType; }
        }
        /// <summary>
        /// Selects which finance system's SQL is sent for lookups; only 1, 2, 3, 5, 7 and 9 have
        /// queries, and a value matching none leaves QueryInfo unset.
        /// </summary>
        public int FinanceType
        {
            set { financeType = value; }
            get { return financeType; }
        }

        /// <summary>
        /// Handlers are attached here instead of in InitializeComponent, so that method must run
        /// first or the buttons would still be null.
        /// </summary>
        public frmCode()
        {
            InitializeComponent();
            this.Load += new EventHandler(frmCode_Load);
            btnInput.Click += new EventHandler(btnInput_Click);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, and turns null
        /// into an empty string; for example A'B becomes A''B, giving TJBH='A''B'.
        /// </summary>
        static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it; the Esc key reaches this handler too,
        /// because the form's CancelButton is btnCancel.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        void btnOK_Click(object sender, EventArgs e)
        {   
            // This copy must happen before UpdateSQLList is called, because that method reads the
            // field and not the text box; if no lookup was made the text is empty, and an empty
            // code is what gets written.
            wldwCode = txtCode.Text;
            ArrayList aList = UpdateSQLList();

            NetAccesser netAccesser = new NetAccesser(this.FacadeURL, this.LinkType);

            // The whole statement list goes to the server in one ExecSQLList call, and the reply
            // is turned into text: an empty reply means success, and any other text counts as
            // failure.
            string strErr = netAccesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", aList).ToString();
            if (strErr.Length > 0)
            {
                ShowMessage("更新失败!");
                // On failure the dialog also returns Cancel, so the caller cannot tell a failed
                // update from the user pressing Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                ShowMessage("更新成功!");
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 把财务编码写回 ERP 项目的语句
        /// </summary>
        protected virtual ArrayList UpdateSQLList()
        {
            // The list is built fresh on every call, so the Clear calls in the cases below operate
            // on an already empty list.
            string strSql = "";
            ArrayList aList = new ArrayList();

            // Each matched case adds exactly one statement, and any infoType not listed returns an
            // empty list. For example, with infoType 1, DWCode "C01" and code "1122" the result
            // is: Update GL_CUSTOM Set DWID='1122',KM2='1122' Where TJBH='C01'.
            switch (infoType)
            {
                // Cases 20 and 21 write only the KM3 column, whereas cases 0 and 1 write the same
                // code into both DWID and KM2 of the same tables.
                case 20:
                    strSql = "UPDATE GL_SUPER SET KM3='" + SqlText(wldwCode) + "' Where TJBH='" + SqlText(dwCode) + "'";
                    aList.Clear();
                    aList.Add(strSql);
                    break;
                case 21:
                    strSql = "UPDATE GL_CUSTOM SET KM3='" + SqlText(wldwCode) + "' Where TJBH='" + SqlText(dwCode) + "'";
                    aList.Clear();
                    aList.Add(strSql);
                    break;
                case 0://供应商
                    aList.Clear();
                    strSql = "Update GL_Super Set DWID='" + SqlText(wldwCode) + "',KM2='" + SqlText(wldwCode) + "' Where TJBH='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 1://客户
                    aList.Clear();
                    strSql = "Update GL_CUSTOM Set DWID='" + SqlText(wldwCode) + "',KM2='" + SqlText(wldwCode) + "' Where TJBH='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 2://部门
                    aList.Clear();
                    // The department statement also overwrites FDEPTID, which is its own WHERE
                    // key, so once it runs the record is found under the finance code and no
                    // longer under DWCode.
                    strSql = "Update GL_DEPT Set fdeptid='" + SqlText(wldwCode) + "', KM2='" + SqlText(wldwCode) + "' Where FDEPTID='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 3://职员
                    aList.Clear();
                    strSql = "Update GL_RYK Set ryid='" + SqlText(wldwCode) + "',KM2='" + SqlText(wldwCode) + "' Where DH='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 4://商品
                    aList.Clear();
                    // For goods only SPID changes, and the row is matched on HH instead of TJBH.
                    strSql = "Update YW_KCK Set SPID='" + SqlText(wldwCode) + "' Where HH='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 10://供应商应付科目
                    // Cases 10 and 11 update the separate SUPPLIERS and CUSTOMERS tables, matched
                    // on CODE, and write the code into a single account column.
                    strSql = "Update SUPPLIERS Set APACCOUNTCODE='" + SqlText(wldwCode) + "' Where CODE='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
                case 11://客户应收科目
                    strSql = "Update CUSTOMERS Set ARACCOUNTCODE='" + SqlText(wldwCode) + "' Where CODE='" + SqlText(DWCode) + "'";
                    aList.Add(strSql);
                    break;
            }
            return aList;
        }

        /// <summary>
        /// Fills txtCode from a lookup dialog. The query is chosen first by infoType and then, for
        /// most cases, by financeType. The rows are fetched through NetAccesser and shown in
        /// frmLookup, and the chosen row's code column goes into Text, while its internal-id
        /// column, where the query has one, goes into Tag.
        /// </summary>
        void btnInput_Click(object sender, EventArgs e)
        {
            NetAccesser na = new NetAccesser(this.FacadeURL, this.LinkType);
            DataTable dt = new DataTable();
            frmLookup fLook = null;
            string strSql = "";

            switch (infoType)
            {

                // Cases 20 and 21 send the same query text straight to the RCP GetDataTable
                // service and do not check na.HasError before showing the lookup.
                case 20:
                    strSql = "Select Code 编号,Name 名称 from dataitem where DataitemTypeGuid='20000508'  order by Code";
                    dt = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", strSql) as DataTable;
                    fLook = new frmLookup();
                    fLook.LinkType = this.LinkType;
                    fLook.FacadeURL = this.FacadeURL;
                    fLook.SelectTableInfo = dt;
                    fLook.ShowDialog();

                    // Closing the lookup without a row clears the text box, so OK would then write
                    // an empty code.
                    if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                    {
                        // These two cases set only Text, so a Tag value left by an earlier lookup
                        // stays in place.
                        txtCode.Text = fLook.Row.Columns["编号"].Value.ToString();
                    }
                    else
                        txtCode.Text = "";

                    fLook.Dispose();
                    break;
                case 21:
                    strSql = "Select Code 编号,Name 名称 from dataitem where DataitemTypeGuid='20000508'  order by Code";
                    dt = na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", strSql) as DataTable;
                    fLook = new frmLookup();
                    fLook.LinkType = this.LinkType;
                    fLook.FacadeURL = this.FacadeURL;
                    fLook.SelectTableInfo = dt;
                    fLook.ShowDialog();

                    if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                    {
                        txtCode.Text = fLook.Row.Columns["编号"].Value.ToString();
                    }
                    else
                        txtCode.Text = "";

                    fLook.Dispose();
                    break;
                case 2:
                    
                    // Other cases send a Hashtable of ConnStr and QueryInfo to Voucher's
                    // GetCWTableInfo; each financeType branch supplies SQL for a different finance
                    // schema, and the ones that match none send no QueryInfo at all.
                    Hashtable hsDept = new Hashtable();
                    hsDept["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsDept["QueryInfo"] ="select FNumber 部门编号,FName_L2 部门名称,'' FHELPCODE,FID 部门内码 from T_ORG_Company WHERE FISLEAF=1 ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsDept["QueryInfo"] = "select FNUMBER 部门编号,FNAME 部门名称,FHELPCODE,FITEMID 部门内码 from t_Department order by FNUMBER";
                    if (financeType == 3)
                        hsDept["QueryInfo"] = "select cdepcode 部门编号,cdepname 部门名称,cdepcode 部门内码 from department order by cdepcode";
                    if (financeType == 7)
                        hsDept["QueryInfo"] = "select fzhswlh_Codeid as 部门编号,name as 部门名称,qydm ,fzhswlh_Codeid as 部门内码 from fzhswlh order by fzhswlh_Codeid";
                    if (financeType == 5)
                    {
                        hsDept["QueryInfo"] = "SELECT STRDEPARTMENTCODE 部门编号,STRDEPARTMENTNAME 部门名称,LNGDEPARTMENTID 部门内码 FROM department order by STRDEPARTMENTCODE";
                        // Only the financeType 5 queries add DataBaseType "ORACLE"; every other
                        // request leaves that key out.
                        hsDept["DataBaseType"] = "ORACLE";
                    }
                    if (financeType == 9)
                        hsDept["QueryInfo"] = "SELECT FOBJID as 部门编号,FOBJNAME as 部门名称,FOBJID AS 部门内码 FROM GLOBJ WHERE FCLSID=2 AND FOBJID<>'*'";

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsDept) as DataTable;
                    // On a service error the message is shown, no lookup opens, and txtCode keeps
                    // whatever it held before.
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            // The column names read here must match the aliases in the queries
                            // above. Text is what OK writes back, while Tag is filled for
                            // completeness and is not read anywhere in this form.
                            txtCode.Text = fLook.Row.Columns["部门编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["部门内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
                case 3:

                    Hashtable hsRY = new Hashtable();
                    hsRY["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsRY["QueryInfo"] = "select FNumber 职员编号,FName_L2 职员姓名,'' FHELPCODE,FID 职员内码 from T_BD_Person  ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsRY["QueryInfo"] = "select FNUMBER 职员编号,FNAME 职员姓名,FHELPCODE,FITEMID 职员内码 from t_Emp order by  FNUMBER";
                    if (financeType == 3)
                        hsRY["QueryInfo"] = "SELECT CPERSONCODE 职员编号,CPERSONNAME 职员姓名,CPERSONCODE 职员内码 FROM PERSON order by CPERSONCODE";
                    if (financeType == 7)
                        hsRY["QueryInfo"] = "select fzhswlh_Codeid as 职员编号,name as 职员姓名,qydm ,fzhswlh_Codeid as 职员内码 from fzhswlh order by fzhswlh_Codeid";
                    if (financeType == 5)
                    {
                        // Only the 编号 and 内码 aliases are read back, so the name column's alias
                        // (职员名称 here, 职员姓名 elsewhere) makes no difference to the result.
                        hsRY["QueryInfo"] = "SELECT STREMPLOYEECODE 职员编号,STREMPLOYEENAME 职员名称,LNGEMPLOYEEID 职员内码 FROM EMPLOYEE ORDER BY STREMPLOYEECODE";
                        hsRY["DataBaseType"] = "ORACLE";
                    }
                    if (financeType == 9)
                        hsRY["QueryInfo"] = "SELECT FOBJID as 职员编号,FOBJNAME as 职员名称,FOBJID AS 职员内码 FROM GLOBJ WHERE FCLSID=3 AND FOBJID<>'*'";

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsRY) as DataTable;
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            txtCode.Text = fLook.Row.Columns["职员编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["职员内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
                case 4://商品

                    Hashtable hsSP = new Hashtable();
                    hsSP["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsSP["QueryInfo"] = "select FNumber 商品编号,FName_L2 商品名称,'' FHELPCODE,FID 商品内码 from T_BD_Material  ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsSP["QueryInfo"] = "select FNUMBER 商品编号,FNAME 商品名称,'' FHELPCODE,FITEMID 商品内码 from t_ICitem order by  FNUMBER";
                    if (financeType == 3)
                        hsSP["QueryInfo"] = "SELECT CINVCODE 商品编号,CINVNAME 商品名称,CINVCODE 商品内码 FROM INVENTORY order by CINVCODE";
                    if (financeType == 7)
                        hsSP["QueryInfo"] = "select fzhswlh_Codeid as 商品编号,name as 商品名称,qydm ,fzhswlh_Codeid as 商品内码 from fzhswlh order by fzhswlh_Codeid";
                    if (financeType == 5)
                    {
                        hsSP["QueryInfo"] = "SELECT STRITEMCODE 商品编号,STRITEMNAME 商品名称,LNGITEMID 商品内码 FROM ITEM ORDER BY STRITEMCODE";
                        hsSP["DataBaseType"] = "ORACLE";
                    }
                    if (financeType == 9)
                        hsSP["QueryInfo"] = "SELECT FOBJID as 商品编号,FOBJNAME as 商品名称,FOBJID AS 商品内码 FROM GLOBJ WHERE FCLSID=4 AND FOBJID<>'*'";

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsSP) as DataTable;
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            txtCode.Text = fLook.Row.Columns["商品编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["商品内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
                case 10:
                // Account lookups for infoType 10 and 11 share one query set, which only defines
                // SQL for financeType 1, 2, 3 and 9.
                case 11://科目

                    Hashtable hsKM = new Hashtable();
                    hsKM["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsKM["QueryInfo"] = "select FNumber 科目编号,FName_L2 科目名称,FID 科目内码 from T_BD_AccountView WHERE FISLEAF=1 ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsKM["QueryInfo"] = "select FNUMBER 科目编号,FNAME 科目名称,FACCOUNTID 科目内码 from t_Account WHERE FDETAIL=1 order by FNUMBER";
                    if (financeType == 3)
                        hsKM["QueryInfo"] = "SELECT CCODE 科目编号,CCODE_NAME 科目名称,CCODE 科目内码 FROM CODE WHERE BEND=1 order by CCODE";
                    if (financeType == 9)
                        hsKM["QueryInfo"] = "SELECT FACCTID as 科目编号,FACCTNAME as 科目名称,FACCTID AS 科目内码 FROM GLACCT WHERE FDETAIL=1 order by FACCTID";

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsKM) as DataTable;
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            txtCode.Text = fLook.Row.Columns["科目编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["科目内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
                case 1:

                    Hashtable hsKH = new Hashtable();
                    hsKH["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsKH["QueryInfo"] = "select FNumber 单位编号,FName_L2 单位名称,'' FHELPCODE,FID 单位内码 from T_BD_Customer  ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsKH["QueryInfo"] = "SELECT FNUMBER 单位编号,FNAME 单位名称,FITEMID 单位内码 FROM t_Organization order by FNUMBER";
                    if (financeType == 3)
                        hsKH["QueryInfo"] = "SELECT CCUSCODE 单位编号,CCUSNAME 单位名称,CCUSCODE 单位内码 FROM CUSTOMER order by CCUSCODE";
                    if (financeType == 5)
                    {
                        hsKH["QueryInfo"] = "SELECT STRCUSTOMERCODE 单位编号,STRCUSTOMERNAME 单位名称,LNGCUSTOMERID 单位内码 FROM CUSTOMER ORDER BY STRCUSTOMERCODE";
                        hsKH["DataBaseType"] = "ORACLE";
                    }
                    if (financeType == 7)
                        hsKH["QueryInfo"] = "select fzhswlh_Codeid as 单位编号,name as 单位名称,qydm ,fzhswlh_Codeid as 单位内码 from fzhswlh order by fzhswlh_Codeid";
                    if (financeType == 9)
                        hsKH["QueryInfo"] = "SELECT FOBJID as 单位编号,FOBJNAME as 单位名称,FOBJID AS 单位内码 FROM GLOBJ WHERE FCLSID=1 AND FOBJID<>'*'";

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsKH) as DataTable;
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            txtCode.Text = fLook.Row.Columns["单位编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["单位内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
                default:

                    // The default branch serves infoType 0 and any value without its own case,
                    // using the 单位 column aliases that case 1 also uses.
                    Hashtable hsGYS = new Hashtable();
                    hsGYS["ConnStr"] = connStr;
                    if (financeType == 1)
                        hsGYS["QueryInfo"] = "select FNumber 单位编号,FName_L2 单位名称,'' FHELPCODE,FID 单位内码 from T_BD_Supplier  ORDER BY FNUMBER";
                    if (financeType == 2)
                        hsGYS["QueryInfo"] = "SELECT FNUMBER 单位编号,FNAME 单位名称,FITEMID 单位内码 FROM t_Supplier order by FNUMBER";
                    if (financeType == 3)
                        hsGYS["QueryInfo"] = "SELECT CVENCODE 单位编号,CVENNAME 单位名称,CVENCODE 单位内码 FROM VENDOR order by CVENCODE";
                    if (financeType == 7)
                        hsGYS["QueryInfo"] = "select fzhswlh_Codeid as 单位编号,name as 单位名称,qydm ,fzhswlh_Codeid as 单位内码 from fzhswlh order by fzhswlh_Codeid";
                    if (financeType == 9)
                        hsGYS["QueryInfo"] = "SELECT FOBJID as 单位编号,FOBJNAME as 单位名称,FOBJID AS 单位内码 FROM GLOBJ WHERE FCLSID=1 AND FOBJID<>'*'";
                    if (financeType == 5)
                    {
                        hsGYS["QueryInfo"] = "SELECT STRCUSTOMERCODE 单位编号,STRCUSTOMERNAME 单位名称,LNGCUSTOMERID 单位内码 FROM CUSTOMER ORDER BY STRCUSTOMERCODE";
                        hsGYS["DataBaseType"] = "ORACLE";
                    }

                    dt = na.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", hsGYS) as DataTable;
                    if (na.HasError)
                    {
                        ShowMessage(na.Error.Message);
                    }
                    else
                    {
                        fLook = new frmLookup();
                        fLook.LinkType = this.LinkType;
                        fLook.FacadeURL = this.FacadeURL;
                        fLook.SelectTableInfo = dt;
                        fLook.ShowDialog();

                        if (fLook.Row != null && fLook.Row.Columns != null && fLook.Row.Columns.Count > 0)
                        {
                            txtCode.Text = fLook.Row.Columns["单位编号"].Value.ToString();
                            txtCode.Tag = fLook.Row.Columns["单位内码"].Value.ToString();
                        }
                        else
                        {
                            txtCode.Text = "";
                            txtCode.Tag = "";
                        }
                        fLook.Dispose();
                    }
                    break;
            }
        }


        /// <summary>
        /// Runs when the form first loads, so the caller must set DWName and DWCode before showing
        /// it; for example, name "A" and code "001" display as A[001].
        /// </summary>
        void frmCode_Load(object sender, EventArgs e)
        {
            lblInfo.Text = dwName+ "["+dwCode+"]";
        }

        /// <summary>
        /// Disposes the designer's component container, then lets FormBase release the form and its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size layout. txtCode is disabled, so its text can only change through
        /// the lookup button; the control box is removed, leaving only the buttons and Esc to close
        /// the form; and btnCancel is set as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnInput = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtCode
            // 
            this.txtCode.Enabled = false;
            this.txtCode.Location = new System.Drawing.Point(78, 37);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(218, 21);
            this.txtCode.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(158, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 29);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "财务编码:";
            // 
            // btnInput
            // 
            this.btnInput.Location = new System.Drawing.Point(302, 34);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(36, 29);
            this.btnInput.TabIndex = 0;
            this.btnInput.Text = "...";
            this.btnInput.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(13, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(53, 12);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "当前信息";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(251, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 29);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(353, 113);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnInput);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmCode";
            this.Text = "编码";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
