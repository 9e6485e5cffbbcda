/*
 * Copies one organisation's chart of accounts from a source database into the account and
 * account_ORG tables. The source database is reached through a connection string stored on the
 * selected row. ImportT3Account reads the source accounts with a query that renames and reshapes
 * their columns. It then builds one batch that deletes the old rows and inserts each account
 * twice, once into each table. If that batch succeeds, a second query lists the auxiliary
 * categories each account carries, and a second batch sets the matching ISCLASSn, classCODEn and
 * classnamen columns; outcomes are shown through ShowMessage or MessageBox.
 */
namespace ERP.Win.FinanceCheckTable
{
    using ERP.Facade.VoucherFacade;
    using Romens.Common;
    using Romens.Common.Win;
    using Romens.RCP.NET;
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;

    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// Takes a row describing one organisation and reads its OrgCode, ConnString, GUID and
        /// FClass1 to FClass10 columns; a null row does nothing. The two write batches run in
        /// sequence. The second starts only when the first returns an empty message, so a failed
        /// first batch leaves the class columns unset.
        /// </summary>
        private void ImportT3Account(DataRowView drv)
        {
            // The accesser is created before the null check. It serves every remote read, both
            // ExecSQLList batches and the HasError checks, including when blLocal routes the reads
            // to local.
            NetAccesser accesser = new NetAccesser(facadeURL, linkType);
            if (drv != null)
            {
                // The wait cursor stays until the reset at the end of the null-check block. The
                // error branch below resets it early, but that final reset still runs.
                this.Cursor = Cursors.WaitCursor;
                string orgCode = "";

                orgCode = drv["OrgCode"].ToString();
                // The connection string travels with each read request under the ConnStr key, so
                // each read targets the database this row names.
                String ConnStr = drv["ConnString"].ToString();
                string strSQL = "";
                // Maps source columns onto the target column names. CCODE fills both GUID and
                // CODE, so an account's key is its code. ACCOUNTTYPEGUID comes from CCLASS_ENGL:
                // ZC gives 01, FZ 02, QY 04, CB 05, SY 06, and anything else 03. PARENTGUID is the
                // code prefix for grades 2 to 4 (first 4, 7 or 10 characters) and empty otherwise;
                // for a grade 3 code 1002001001 the parent is 1002001. ISQUANTITY is 1 only when
                // CMEASURE is neither null nor empty.
                strSQL = "SELECT CCODE GUID,CCODE CODE,CCODE_NAME NAME,CCODE_NAME FULLNAME,0 ISFORBIDDEN,IGRADE FLEVEL,BEND ISDETAIL,BPROPERTY DIRECTION,'' ACCOUNTNATUREGUID,(CASE WHEN CCLASS_ENGL='ZC' THEN '01' WHEN CCLASS_ENGL='FZ' THEN '02' WHEN CCLASS_ENGL='QY' THEN '04' WHEN CCLASS_ENGL='CB' THEN '05'  WHEN CCLASS_ENGL='SY' THEN '06' ELSE '03' END) ACCOUNTTYPEGUID,BITEM BITEM,cass_item CLASS1ITEM,(CASE WHEN ISNULL(CMEASURE,'')='' THEN 0 ELSE 1 END) ISQUANTITY,CMEASURE QUANTITYUNIT,0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE," +
                    "BCASHITEM ISCASH,'' devreserveaccontguid,'' HELPCODE,(CASE WHEN IGRADE=1 THEN '' WHEN IGRADE=2 THEN SUBSTRING(CCODE,1,4) WHEN IGRADE=3 THEN SUBSTRING(CCODE,1,7) WHEN IGRADE=4 THEN SUBSTRING(CCODE,1,10) ELSE '' END)  PARENTGUID,(CASE WHEN BR=1 THEN 1 ELSE 0 END) ISCASHACCOUNT,(CASE WHEN BE=1 THEN 1 ELSE 0 END) ISBANKACCOUNT";
                // All ten ISCLASS flags start at 0 here; the second batch sets them later from the
                // category list.
                strSQL += ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
                // The inner select over dbo.code only narrows the columns. Rows are sorted by
                // CCODE, so a parent code, being a prefix, sorts before its children and is
                // inserted first.
                strSQL += " FROM  (SELECT i_id, cclass, cclass_engl, cclassany, cclassany_engl, ccode, ccode_name, ccode_engl, igrade, bproperty, cbook_type, cbook_type_engl, chelp, cexch_name,  cmeasure, bperson, bcus, bsup, bdept, bitem, cass_item, br, be, cgather, bend, bexchange, " + "bcash, bbank, bused, bd_c, dbegin, dend, itrans, bclose, cother, iotherused, bcDefine1, bcDefine2, bcDefine3, bcDefine4, bcDefine5, bcDefine6, bcDefine7, bcDefine8, bcDefine9, bcDefine10, iViewItem, bGCJS, bCashItem FROM dbo.code) RM_CODE ORDER BY CCODE";

                // The same Hashtable is reused for the later reads. Only QueryInfo is replaced, so
                // ConnStr keeps pointing at the same source database.
                Hashtable ht = new Hashtable();

                ht["ConnStr"] = ConnStr;
                ht["QueryInfo"] = strSQL;

                DataTable dt = new DataTable();
                // blLocal picks the local reader or the remote Voucher facade; both take the same
                // Hashtable. The remote reply is cast with as, so a reply that is not a DataTable
                // leaves dt null.
                if (blLocal)
                {
                    dt = local.GetCWTableInfo(ht);
                }
                else
                    dt = accesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                // On error the message is shown and nothing is written, because no delete or
                // insert has been built yet.
                if (accesser.HasError)
                {
                    ShowMessage(accesser.Error.Message);
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // sqlList holds the whole first batch, sent in one ExecSQLList call. It
                    // contains the two deletes first, then an account insert followed by an
                    // account_ORG insert for each source row.
                    ArrayList sqlList = new ArrayList();

                    // Only this organisation's rows are removed from account_ORG. The next
                    // statement empties account without a filter, so account ends up holding only
                    // the accounts of the organisation imported last.
                    sqlList.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlText(drv["GUID"]) + "'");
                    sqlList.Add("DELETE FROM account");
                    // The two insert prefixes differ only by the leading ORGGUID column. Both end
                    // with an open values list that the loop completes with the same value text.
                    strSQL = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
                    strSQL += " values (";

                    String strSQL1 = "Insert Into account (guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,accounttypeguid,CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
                    strSQL1 += " values (";

                    // s is rebuilt for each row and its text is used twice, so both tables get
                    // identical values in identical order. That order must follow the column lists
                    // above, ending with the ten classname columns.
                    StringBuilder s = new StringBuilder();
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        s = new StringBuilder();
                        s.Append("'" + SqlText(dt.Rows[j]["guid"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["code"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["name"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["fullname"]) + "'");
                        // Flag columns are normalised the same way: the value's upper-cased text
                        // counts as set when it is TRUE or 1. A bit read as True and a numeric 1
                        // both give 1; anything else gives 0, including DBNull, whose text is
                        // empty.
                        s.Append("," + ((dt.Rows[j]["isforbidden"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                        // flevel and the other unquoted fields (iscalcinterest, isprofitloss,
                        // lossdirection, iscashaccount, isbankaccount) are appended as the plain
                        // text of the value, so they must already be numbers in the source result.
                        s.Append("," + dt.Rows[j]["flevel"].ToString());
                        s.Append("," + ((dt.Rows[j]["ISDETAIL"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));

                        // Direction is inverted compared with the other flags: a BPROPERTY of true
                        // or 1 is written as 0, and anything else as 1.
                        s.Append("," + ((dt.Rows[j]["direction"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["direction"].ToString().ToUpper() == "1") ? "0" : "1"));
                        s.Append(",'" + SqlText(dt.Rows[j]["accountnatureguid"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["accounttypeguid"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["CLASS1ITEM"]) + "'");
                        s.Append("," + ((dt.Rows[j]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["ISQUANTITY"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append(",'" + SqlText(dt.Rows[j]["quantityunit"]) + "'");
                        s.Append("," + ((dt.Rows[j]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["ISMULTCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["ISALLCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));

                        s.Append("," + ((dt.Rows[j]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["ISCALCEXCHANGE"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + dt.Rows[j]["iscalcinterest"].ToString());
                        s.Append(",'" + SqlText(dt.Rows[j]["debitaccountguid"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["creditaccountguid"]) + "'");
                        s.Append("," + dt.Rows[j]["isprofitloss"].ToString());
                        s.Append(",'" + SqlText(dt.Rows[j]["profitlossaccountguid"]) + "'");
                        s.Append("," + dt.Rows[j]["lossdirection"].ToString());
                        // startdate becomes the literal null when the value is null, DBNull or has
                        // empty text; otherwise it is wrapped in to_date with a yyyy-MM-dd
                        // pattern. The source query selects NULL STARTDATE, so with it every row
                        // takes the null branch.
                        string strTmp = "";
                        if (dt.Rows[j]["startdate"] == null || dt.Rows[j]["startdate"] == DBNull.Value)
                            strTmp = "";
                        else
                            strTmp = dt.Rows[j]["startdate"].ToString();
                        if (strTmp.Length == 0)
                            s.Append(",null");
                        else
                            s.Append(",to_date('" + SqlText(dt.Rows[j]["startdate"]) + "','yyyy-MM-dd')");

                        // ISCASH comes from BCASHITEM in the source query and goes through the
                        // same TRUE/1 normalisation.
                        s.Append("," + ((dt.Rows[j]["iscash"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["iscash"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append(",'" + SqlText(dt.Rows[j]["devreserveaccontguid"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["helpcode"]) + "'");
                        s.Append(",'" + SqlText(dt.Rows[j]["parentguid"]) + "'");
                        // iscashaccount and isbankaccount are already 0 or 1 from the CASE
                        // expressions on BR and BE, so they are appended without normalisation.
                        s.Append("," + dt.Rows[j]["iscashaccount"].ToString());
                        s.Append("," + dt.Rows[j]["isbankaccount"].ToString());

                        // The source query sets all ten class flags to 0, so these checks write 0
                        // in this first batch.
                        s.Append("," + ((dt.Rows[j]["isclass1"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass1"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass2"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass2"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass3"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass3"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass4"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass4"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass5"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass5"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass6"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass6"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass7"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass7"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass8"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass8"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass9"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass9"].ToString().ToUpper() == "1") ? "1" : "0"));
                        s.Append("," + ((dt.Rows[j]["isclass10"].ToString().ToUpper() == "TRUE" || dt.Rows[j]["isclass10"].ToString().ToUpper() == "1") ? "1" : "0"));

                        // The classname values come from the organisation row, not from the
                        // account. Every account therefore gets the same ten names, trimmed and
                        // upper-cased.
                        s.Append(",'" + SqlText(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                        s.Append(",'" + SqlText(drv["FClass10"].ToString().Trim().ToUpper()) + "'");

                        // Each row adds the account insert before the account_ORG insert; the
                        // latter puts the organisation GUID in front of the shared values.
                        sqlList.Add(strSQL1 + s.ToString() + ")");
                        sqlList.Add(strSQL + "'" + SqlText(drv["GUID"]) + "'," + s.ToString() + ")");
                    }

                    // Writes always go through the remote RCP facade, even when blLocal is set. An
                    // empty returned text means the batch succeeded; any other text is shown as
                    // the message.
                    string msg = (accesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList)).ToString();

                    DataTable dtT3 = new DataTable();
                    // The category phase runs only when the first batch returned no message.
                    if (msg.Length == 0)
                    {
                        // Produces one row per account and auxiliary category: FACCOUNTID is the
                        // account code, ID the category key and NAME its label. Four fixed
                        // categories come from the BSUP, BCUS, BDEPT and BPERSON flags, each using
                        // one literal label as both ID and NAME. Ten user-defined ones come from
                        // bcDefine1 to bcDefine10, with NAME taken from Userdef CITEMNAME, or
                        // CITEM when that is empty. The last part joins FITEM on CASS_ITEM and
                        // uses CITEM_NAME. An account with several flags yields several rows.
                        strSQL = "SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '供应商' AS ID, '供应商' AS NAME FROM CODE WHERE ISNULL(BSUP,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '客户' AS ID, '客户' AS NAME FROM CODE WHERE ISNULL(BCUS,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '部门' AS ID, '部门' AS NAME FROM CODE WHERE ISNULL(BDEPT,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '职员' AS ID, '职员' AS NAME FROM CODE WHERE ISNULL(BPERSON,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项1' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项1') AS NAME FROM CODE WHERE ISNULL(bcDefine1,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项2' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项2') AS NAME FROM CODE WHERE ISNULL(bcDefine2,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项3' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项3') AS NAME FROM CODE WHERE ISNULL(bcDefine3,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项4' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项4') AS NAME FROM CODE WHERE ISNULL(bcDefine4,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项5' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项5') AS NAME FROM CODE WHERE ISNULL(bcDefine5,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项6' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项6') AS NAME FROM CODE WHERE ISNULL(bcDefine6,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项7' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项7') AS NAME FROM CODE WHERE ISNULL(bcDefine7,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项8' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项8') AS NAME FROM CODE WHERE ISNULL(bcDefine8,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项9' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项9') AS NAME FROM CODE WHERE ISNULL(bcDefine9,0)=1 UNION ALL SELECT CCODE AS FACCOUNTID, CCODE_NAME as FAcctName, '自定义项10' AS ID,(select (CASE WHEN ISNULL(CITEMNAME,'')='' THEN CITEM ELSE CITEMNAME END) from Userdef where cclass='单据头' AND CITEM='自定义项10') AS NAME FROM CODE WHERE ISNULL(bcDefine10,0)=1 UNION ALL SELECT T1.CCODE AS FACCOUNTID, T1.CCODE_NAME FAcctName,T1.CASS_ITEM AS ID,T2.CITEM_NAME AS NAME FROM CODE T1 INNER JOIN FITEM T2 ON T2.CITEM_CLASS = T1.CASS_ITEM ";

                        // Replacing only QueryInfo keeps the same ConnStr, so this reads the same
                        // source database as the first query; dt is overwritten with the category
                        // rows.
                        ht["QueryInfo"] = strSQL;

                        if (blLocal)
                        {
                            dt = local.GetCWTableInfo(ht);
                        }
                        else
                            dt = accesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                        strSQL = "select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称 from Userdef where cclass='单据头' order by cid ";
                        ht["QueryInfo"] = strSQL;
                        if (blLocal)
                        {
                            dtT3 = local.GetCWTableInfo(ht);
                        }
                        else
                            dtT3 = accesser.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                        // A read error here stops before the second batch, so the accounts stay
                        // inserted with all class flags at 0.
                        if (accesser.HasError)
                            MessageBox.Show(accesser.Error.Message);
                        else
                        {
                            // Clearing reuses the list; the first batch's statements have already
                            // been sent.
                            sqlList.Clear();
                            // For each category row, ID is compared with each of FClass1 to
                            // FClass10, trimmed but not upper-cased. This differs from the
                            // classname values written earlier, and the comparison is exact and
                            // case-sensitive.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                strSQL = "";
                                strSQL1 = "";
                                // Each match overwrites strSQL and strSQL1, so when one ID equals
                                // several FClass values only the highest-numbered one is kept. For
                                // an ID equal to both FClass2 and FClass5, only ISCLASS5 is set
                                // for that row.
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass1"].ToString().Trim())
                                {
                                    // The account_ORG update is limited to this organisation. It
                                    // matches on GUID, which the insert filled from CCODE, the
                                    // same value FACCOUNTID carries.
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS1=1,classCODE1='" + SqlText(dt.Rows[i]["ID"]) + "',classname1='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS1=1,classCODE1='" + SqlText(dt.Rows[i]["ID"]) + "',classname1='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass2"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS2=1,classCODE2='" + SqlText(dt.Rows[i]["ID"]) + "',classname2='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS2=1,classCODE2='" + SqlText(dt.Rows[i]["ID"]) + "',classname2='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass3"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS3=1,classCODE3='" + SqlText(dt.Rows[i]["ID"]) + "',classname3='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS3=1,classCODE3='" + SqlText(dt.Rows[i]["ID"]) + "',classname3='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass4"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS4=1,classCODE4='" + SqlText(dt.Rows[i]["ID"]) + "',classname4='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS4=1,classCODE4='" + SqlText(dt.Rows[i]["ID"]) + "',classname4='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass5"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS5=1,classCODE5='" + SqlText(dt.Rows[i]["ID"]) + "',classname5='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS5=1,classCODE5='" + SqlText(dt.Rows[i]["ID"]) + "',classname5='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass6"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS6=1,classCODE6='" + SqlText(dt.Rows[i]["ID"]) + "',classname6='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS6=1,classCODE6='" + SqlText(dt.Rows[i]["ID"]) + "',classname6='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass7"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS7=1,classCODE7='" + SqlText(dt.Rows[i]["ID"]) + "',classname7='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS7=1,classCODE7='" + SqlText(dt.Rows[i]["ID"]) + "',classname7='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass8"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS8=1,classCODE8='" + SqlText(dt.Rows[i]["ID"]) + "',classname8='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS8=1,classCODE8='" + SqlText(dt.Rows[i]["ID"]) + "',classname8='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass9"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS9=1,classCODE9='" + SqlText(dt.Rows[i]["ID"]) + "',classname9='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS9=1,classCODE9='" + SqlText(dt.Rows[i]["ID"]) + "',classname9='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }
                                if (dt.Rows[i]["ID"].ToString() == drv["FClass10"].ToString().Trim())
                                {
                                    strSQL = "UPDATE ACCOUNT_org SET ISCLASS10=1,classCODE10='" + SqlText(dt.Rows[i]["ID"]) + "',classname10='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "' and orgguid='" + SqlText(drv["Guid"]) + "'";
                                    strSQL1 = "UPDATE ACCOUNT SET ISCLASS10=1,classCODE10='" + SqlText(dt.Rows[i]["ID"]) + "',classname10='" + SqlText(dt.Rows[i]["NAME"]) + "' WHERE GUID='" + SqlText(dt.Rows[i]["FACCOUNTID"]) + "'";
                                }

                                // Rows matching no FClass value leave strSQL empty and add
                                // nothing; a match always adds the account_ORG and account updates
                                // as a pair.
                                if (strSQL.Trim().Length > 0)
                                {
                                    sqlList.Add(strSQL);
                                    sqlList.Add(strSQL1);
                                }
                            }
                            // If no row matched, the list is empty and is still sent. The outcome
                            // is reported like the first batch: empty text shows the success
                            // message, anything else shows the returned text.
                            msg = (accesser.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqlList)).ToString();
                            if (msg.Length == 0)
                            {
                                ShowMessage("导入成功!");

                            }
                            else
                            {
                                ShowMessage(msg);
                            }
                        }
                    }
                    else
                        ShowMessage(msg);
                }
                // Runs on every path once the row is non-null, so the cursor is reset after
                // success, a read error or a failed batch.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
