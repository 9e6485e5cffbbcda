/*
 * Copies reference data from an external ledger database into this system's tables: voucher types,
 * auxiliary items under type '1000', and the chart of accounts. It also lists the ledger's
 * accounting item categories. Each routine takes the source connection string from the selected
 * organization row. It reads the source rows either through the in-process local object or by
 * posting to the remote Voucher facade, depending on blLocal. The importers then build an
 * ArrayList of SQL statements, deletes first and then inserts for each source row, and send it in
 * one ExecSQLList call to the RCP service. An empty reply counts as success. Every source or
 * organization value placed inside quotes in those statements passes through EscapeSql first.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;
using ERP.Facade.VoucherFacade;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        #region 账套同步

        /// <summary>
        /// 数据导入(公共档案)
        /// </summary>
        private void ImportU8PlusDBPZZ(DataRowView drv)
        {
            // Voucher types: reads dsign from the source ledger and replaces this organization's
            // voucher types. drv must expose the OrgCode, ConnString and GUID columns. GUID
            // becomes ORGGUID in the organization-scoped table.
            NetAccesser client = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();
            string strConnstr = drv["ConnString"].ToString();
          
            string strQueryinfo = "";
            // ISIGNSEQ is selected twice, once aliased as GUID, so each voucher type's sequence
            // number also serves as its key. CSIGN becomes CODE, CTEXT becomes NAME, and rows come
            // back in sequence order.
            strQueryinfo = "SELECT ISIGNSEQ GUID,CSIGN CODE,ISIGNSEQ,CTEXT NAME FROM dsign ORDER BY isignseq";
            // GetCWTableInfo receives the same two-key Hashtable, ConnStr and QueryInfo, on both
            // the local and the remote path.
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConnstr;
            ht["QueryInfo"] = strQueryinfo;
            DataTable VTable = new DataTable();
            if (blLocal == true)
            {
                VTable = local.GetCWTableInfo(ht);
            }
            else
                VTable = client.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // On a client-reported error the cursor is restored and the method returns before any
            // delete is queued, so the existing voucher types stay as they were.
            if (client.HasError)
            {
                this.ShowMessage(client.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }
            ArrayList sqllist = new ArrayList();
            // The deletes are added first, so the inserts that follow fill emptied tables.
            // VOUCHERTYPE_ORG is cleared only for this organization, while VOUCHERTYPE is cleared
            // entirely.
            sqllist.Add("DELETE FROM VOUCHERTYPE_ORG WHERE ORGGUID='" + EscapeSql(drv["GUID"].ToString()) + "'");
            sqllist.Add("DELETE FROM VOUCHERTYPE");
            strQueryinfo = "Insert Into VOUCHERTYPE_ORG (ORGGUID,GUID,CODE,NAME) ";
            strQueryinfo += " values (";

            string strQueryinfo1 = "Insert Into VOUCHERTYPE (GUID,CODE,NAME) ";
            strQueryinfo1 += " values (";
            StringBuilder strbuilder = new StringBuilder();
            // Each source row yields one value string and two inserts. The global table gets the
            // values as built, and the org table gets the organization GUID prepended. For
            // example, GUID 3, CODE 'A' and NAME 'B' give ('3','A','B') and ('<org
            // guid>','3','A','B').
            for (int i = 0; i < VTable.Rows.Count; i++)
            {
                strbuilder = new StringBuilder();
                strbuilder.Append("'" + EscapeSql(VTable.Rows[i]["GUID"].ToString()) + "'");
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["CODE"].ToString()) + "'");
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["NAME"].ToString()) + "'");
                sqllist.Add(strQueryinfo1 + strbuilder.ToString() + ")");
                sqllist.Add(strQueryinfo + "'" + EscapeSql(drv["GUID"].ToString()) + "'," + strbuilder.ToString() + ")");
            }
            // Writes always go to the RCP service through client, even when the read used the
            // local object. The reply's string form is empty on success; otherwise it is shown as
            // the message.
            var msg = client.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqllist).ToString();
            if (msg.Length == 0)
                this.ShowMessage("导入成功!");
            else
                this.ShowMessage(msg);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 数据导入(公共档案)
        /// </summary>
        private DataTable U8PlusHSXMList(DataRowView drv)
        {
            // Auxiliary items: fetches the source's item list through GetU8PlusHSXM, which takes
            // the raw connection string rather than a query Hashtable. It replaces every DATAITEM
            // of type '1000' with that list and returns the fetched table to the caller.
            NetAccesser client = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();
            string strConnstr = drv["ConnString"].ToString();
            DataTable VTable = new DataTable();
            if (blLocal == true)
            {
                VTable = local.GetU8PlusHSXM(strConnstr);
            }
            else
                VTable = client.DoPostBack("Voucher", PublicString.UserGuid, "GetU8PlusHSXM", strConnstr) as DataTable;
            // Any exception raised while building or executing the statements is caught and
            // dropped. Control still reaches the client error check, and the fetched table is
            // returned.
            try
            {
                ArrayList sqllist = new ArrayList();
                StringBuilder strbuilder = null;
                // Only data items of type '1000' are deleted; items of other types are left in
                // place.
                sqllist.Add("DELETE FROM DATAITEM WHERE DATAITEMTYPEGUID='1000'");
                string strQueryinfo = "Insert Into DATAITEM (DATAITEMTYPEGUID,CODE,NAME,HELPCODE,NOTES) ";
                strQueryinfo += " values (";
                // Source rows must expose the 编码 and 名称 columns. The name fills NAME and NOTES,
                // and it also feeds dbo.fun_getPY to produce HELPCODE.
                for (int i = 0; i < VTable.Rows.Count; i++)
                {
                    strbuilder = new StringBuilder();
                    strbuilder.Append("'1000'");
                    strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["编码"].ToString()) + "'");
                    strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["名称"].ToString()) + "'");
                    // fun_getPY is called inside the INSERT, so the database computes the help
                    // code from the escaped name at execution time, not this client.
                    strbuilder.Append(",dbo.fun_getPY('" + EscapeSql(VTable.Rows[i]["名称"].ToString()) + "')");
                    strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["名称"].ToString()) + "'");
                    sqllist.Add(strQueryinfo + strbuilder.ToString() + ")");
                }
                // A non-empty reply from ExecSQLList is shown in a message box. Nothing is shown
                // on success.
                var msg = client.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqllist).ToString();
                if (msg.Length > 0)
                    System.Windows.Forms.MessageBox.Show(msg);
            }
            catch (Exception)
            {
            }
            // This check runs after the import attempt, so a failed read is reported here. The
            // caller still receives whatever the read produced.
            if (client.HasError)
                System.Windows.Forms.MessageBox.Show(client.Error.Message);
            this.Cursor = Cursors.Default;
            return VTable;
        }

        /// <summary>
        /// 获取核算项目列表
        /// </summary>
        private DataTable U8PlusDBHSXMList(DataRowView drv)
        {
            // Lists accounting item categories and writes nothing. The result holds four fixed
            // categories, the FITEM item classes, and the source ledger's header-level Userdef
            // fields.
            NetAccesser client = new NetAccesser(facadeURL, linkType);
            this.Cursor = Cursors.WaitCursor;
            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();
            string strConnstr = drv["ConnString"].ToString();
            string strQueryinfo = "";
            // The four literal rows carry cid 1 to 4, FITEM classes all carry cid 5, and Userdef
            // fields carry cid+10. For example, a Userdef row with cid 3 gets 13 and sorts after
            // every row with cid 1 to 5.
            strQueryinfo = "SELECT '供应商' 编码,'供应商' 名称,1 cid UNION ALL SELECT '客户' 编码,'客户' 名称,2 cid "
  + " UNION ALL SELECT '部门' 编码,'部门' 名称,3 cid UNION ALL SELECT '职员' 编码,'职员' 名称,4 cid "
  + " UNION ALL SELECT CITEM_CLASS 编码,CITEM_NAME 名称,5 cid FROM FITEM ";
            // The trailing ORDER BY sorts the whole UNION ALL result. A Userdef field whose
            // citemname is null or empty uses citem as its name.
            strQueryinfo += " UNION ALL select citem 编码, (case when isnull(citemname,'')='' then citem else citemname end) 名称,cid+10 cid from Userdef where cclass='单据头' order by cid";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConnstr;
            ht["QueryInfo"] = strQueryinfo;
            DataTable VTable = new DataTable();
            if (blLocal == true)
            {
                VTable = local.GetCWTableInfo(ht);
            }
            else
                VTable = client.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            // Errors are only displayed. The table is returned either way, and the cursor is reset
            // first.
            if (client.HasError)
                System.Windows.Forms.MessageBox.Show(client.Error.Message);
            this.Cursor = Cursors.Default;
            return VTable;
        }
        /// <summary>
        /// 变更科目
        /// </summary>
        private void ImportU8PlusAccount(DataRowView drv)
        {
            // Chart of accounts: replaces this organization's accounts with the source ledger's.
            // Each source row is mapped to the 58 columns of account, and to the 59 columns of
            // account_ORG, which adds ORGGUID at the front.
            NetAccesser client = new NetAccesser(facadeURL, linkType);
            // A null row returns before the cursor changes, so no wait cursor is left showing.
            if (drv == null) return;
            this.Cursor = Cursors.WaitCursor;
            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();
            string strConnstr = drv["ConnString"].ToString();
            string strQueryinfo = "";
            string strQueryinfo1 = "";
            strQueryinfo1 = ",0 as ISCLASS1,0 as ISCLASS2,0 as ISCLASS3,0 as ISCLASS4,0 as ISCLASS5,0 as ISCLASS6,0 as ISCLASS7,0 as ISCLASS8,0 as ISCLASS9,0 as ISCLASS10";
            strQueryinfo = "SELECT CCODE GUID,CCODE CODE,CCODE_NAME NAME,CCODE_NAME FULLNAME,0 ISFORBIDDEN,IGRADE FLEVEL,BEND ISDETAIL,BPROPERTY DIRECTION,'' ACCOUNTNATUREGUID,"
        + "(CASE WHEN CCLASS_ENGL='ZC' THEN '01' WHEN CCLASS_ENGL='FZ' THEN '02j' WHEN CCLASS_ENGL='QY' THEN '04' WHEN CCLASS_ENGL='CB' THEN '05'  WHEN CCLASS_ENGL='SY' THEN '06' ELSE '03' END) ACCOUNTTYPEGUID,"
        + "BITEM BITEM,cass_item CLASS1ITEM,(CASE WHEN ISNULL(CMEASURE,'')='' THEN 0 ELSE 1 END) ISQUANTITY,CMEASURE QUANTITYUNIT,"
        + "0 ISMULTCURRENCY,0 ISALLCURRENCY,0 ISCALCEXCHANGE,0 ISCALCINTEREST,'' DEBITACCOUNTGUID,'' CREDITACCOUNTGUID,0 ISPROFITLOSS,"
        + "'' PROFITLOSSACCOUNTGUID,0 LOSSDIRECTION, NULL STARTDATE,BCASHITEM ISCASH,'' devreserveaccontguid,'' HELPCODE,"
        + "(CASE WHEN IGRADE=1 THEN '' WHEN IGRADE=2 THEN SUBSTRING(CCODE,1,4) WHEN IGRADE=3 THEN SUBSTRING(CCODE,1,7) WHEN IGRADE=4 THEN SUBSTRING(CCODE,1,10) ELSE '' END) "
        + " PARENTGUID,(CASE WHEN BR=1 THEN 1 ELSE 0 END) ISCASHACCOUNT,(CASE WHEN BE=1 THEN 1 ELSE 0 END) ISBANKACCOUNT" + strQueryinfo1
        + " FROM "
        +" (SELECT i_id, cclass, cclass_engl, cclassany, cclassany_engl, ccode, ccode_name, ccode_engl, igrade, bproperty, cbook_type, cbook_type_engl, chelp, cexch_name, "
            +" cmeasure, bperson, bcus, bsup, bdept, bitem, cass_item, br, be, cgather, bend, bexchange, bcash, bbank, bused, bd_c, dbegin, dend, itrans, bclose, cother, iotherused, "
            +"bcDefine1, bcDefine2, bcDefine3, bcDefine4, bcDefine5, bcDefine6, bcDefine7, bcDefine8, bcDefine9, bcDefine10, iViewItem, bGCJS, bCashItem, pubufts,"
            +"bcDefine11, bcDefine12, bcDefine13, bcDefine14, bcDefine15, bcDefine16, bReport FROM dbo.code) RM_CODE "
            +" ORDER BY CCODE";
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = strConnstr;
            ht["QueryInfo"] = strQueryinfo;
            DataTable VTable = new DataTable();
            if (blLocal == true)
            {
                // The account reads pass only the connection string. The rows must expose code,
                // name, grade, end_item_flag, bproperty, type, cmeasure, cashitem and cass_item.
                // They also need the flags supplier_acc, cust_acc, dept_acc, person_acc, item_acc
                // and self_define1 to self_define5.
                VTable = local.GetU8PlusAccount(strConnstr);
            }
            else
                VTable = client.DoPostBack("Voucher", PublicString.UserGuid, "GetU8PlusAccount", strConnstr) as DataTable;
            // Stops before queuing any delete when the read failed, which leaves the existing
            // accounts intact.
            if (client.HasError)
            {
                this.ShowMessage(client.Error.Message); this.Cursor = Cursors.Default;
                return;
            }
            ArrayList sqllist = new ArrayList();
            // The ?. lets a null GUID cell reach EscapeSql, which returns null. String
            // concatenation then renders that null as empty text.
            sqllist.Add("DELETE FROM account_ORG WHERE ORGGUID='" + EscapeSql(drv["GUID"]?.ToString()) + "'");
            sqllist.Add("DELETE FROM account");
            // The two column lists are identical apart from the leading ORGGUID, so one value
            // string built for each row can feed both inserts. The values appended below must
            // follow this column order exactly.
            strQueryinfo = "Insert Into account_ORG (ORGGUID,guid,code,name,fullname,flevel,isdetail,direction,accountnatureguid,accounttypeguid"
                +",CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid"
                +",isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount"
                +",isbankaccount,isclass1,classcode1,classname1,isclass2,classcode2,classname2,isclass3,classcode3,classname3"
                +",isclass4,classcode4,classname4,isclass5,classcode5,classname5,isclass6,classcode6,classname6"
                +",isclass7,classcode7,classname7,isclass8,classcode8,classname8,isclass9,classcode9,classname9"
                +",isclass10,classcode10,classname10) ";
            strQueryinfo += " values (";
            string strInsertAccount = "Insert Into account (guid,code,name,fullname,flevel,isdetail,direction,accountnatureguid,accounttypeguid"
                + ",CLASS1ITEM,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid"
                + ",isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount"
                + ",isbankaccount,isclass1,classcode1,classname1,isclass2,classcode2,classname2,isclass3,classcode3,classname3"
                + ",isclass4,classcode4,classname4,isclass5,classcode5,classname5,isclass6,classcode6,classname6"
                + ",isclass7,classcode7,classname7,isclass8,classcode8,classname8,isclass9,classcode9,classname9"
                + ",isclass10,classcode10,classname10) ";
            strInsertAccount += " values (";
            StringBuilder strbuilder = new StringBuilder();
            for (int i = 0; i < VTable.Rows.Count; i++)
            {
                strbuilder = new StringBuilder();
                // Code fills both guid and code, and name fills both name and fullname.
                strbuilder.Append("'" + EscapeSql(VTable.Rows[i]["code"].ToString()) + "'");
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["code"].ToString()) + "'");
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["name"].ToString()) + "'");
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["name"].ToString()) + "'");
                // grade is written unquoted as the numeric flevel. It later also selects the
                // length of the parent-code prefix.
                strbuilder.Append("," + VTable.Rows[i]["grade"].ToString());
                // isdetail is 1 only when end_item_flag is exactly "1". Direction is inverted:
                // bproperty "1" stores 0, and any other value stores 1.
                strbuilder.Append("," + (VTable.Rows[i]["end_item_flag"].ToString() == "1" ? "1" : "0"));
                strbuilder.Append("," + (VTable.Rows[i]["bproperty"].ToString() == "1" ? "0" : "1"));
                // accountnatureguid is written as an empty string.
                strbuilder.Append(",''");
                // The six account type labels map in order to '01' through '06'. An unknown or
                // empty label falls back to '01'.
                switch (VTable.Rows[i]["type"].ToString())
                {
                    case "资产": strbuilder.Append(",'01'"); break;
                    case "负债": strbuilder.Append(",'02'"); break;
                    case "共同": strbuilder.Append(",'03'"); break;
                    case "权益": strbuilder.Append(",'04'"); break;
                    case "成本": strbuilder.Append(",'05'"); break;
                    case "损益": strbuilder.Append(",'06'"); break;
                    default: strbuilder.Append(",'01'"); break;
                }
                // CLASS1ITEM is empty. isquantity is 1 exactly when cmeasure is non-empty, and
                // cmeasure itself becomes quantityunit.
                strbuilder.Append(",''");
                strbuilder.Append("," + (string.IsNullOrEmpty(VTable.Rows[i]["cmeasure"].ToString()) ? "0" : "1"));
                strbuilder.Append(",'" + EscapeSql(VTable.Rows[i]["cmeasure"].ToString()) + "'");
                // Fixed defaults, in column order: ismultcurrency, isallcurrency, iscalcexchange
                // and iscalcinterest are 0, debit and credit accounts are '', isprofitloss is 0,
                // profitlossaccountguid is '', lossdirection is 0 and startdate is NULL.
                strbuilder.Append(",0");
                strbuilder.Append(",0");
                strbuilder.Append(",0");
                strbuilder.Append(",0");
                strbuilder.Append(",''");
                strbuilder.Append(",''");
                strbuilder.Append(",0");
                strbuilder.Append(",''");
                strbuilder.Append(",0");
                strbuilder.Append(",NULL");
                // iscash is 1 only when cashitem is "1". It is followed by an empty
                // DEVRESERVEACCOUNTGUID and an empty helpcode.
                strbuilder.Append("," + (VTable.Rows[i]["cashitem"].ToString() == "1" ? "1" : "0"));
                strbuilder.Append(",''");
                strbuilder.Append(",''");
                // The parent code is a SQL SUBSTRING of the code, taking 4, 7 or 10 characters for
                // grades 2, 3 and 4. For example, grade 2 code '1002001' gives '1002', and grade 3
                // code '1002001001' gives '1002001'. Grade 1, and any other grade, gets ''.
                switch (VTable.Rows[i]["grade"].ToString())
                {
                    case "1": strbuilder.Append(",''"); break;
                    case "2": strbuilder.Append(",SUBSTRING('" + EscapeSql(VTable.Rows[i]["code"].ToString()) + "',1,4)"); break;
                    case "3": strbuilder.Append(",SUBSTRING('" + EscapeSql(VTable.Rows[i]["code"].ToString()) + "',1,7)"); break;
                    case "4": strbuilder.Append(",SUBSTRING('" + EscapeSql(VTable.Rows[i]["code"].ToString()) + "',1,10)"); break;
                    default: strbuilder.Append(",''"); break;
                }
                // iscashaccount and isbankaccount are both written as 0.
                strbuilder.Append(",0");
                strbuilder.Append(",0");
                // GetHSDt is called with the organization GUID once for every account row. Its
                // first row must exist and must hold FCLASS1 to FCLASS10 and FCLASSNAME1 to
                // FCLASSNAME10.
                DataTable HSTable = client.DoPostBack("Voucher", PublicString.UserGuid, "GetHSDt", drv["GUID"].ToString()) as DataTable;
                // Each of the ten slots appends exactly three values, isclassN, classcodeN and
                // classnameN, giving the 30 the column list expects. A slot is filled with its
                // FCLASS and FCLASSNAME text only when the account's flag for the matched
                // dimension is "1". Otherwise it gets 0,NULL,NULL.
                for (int j = 1; j <= 10; j++)
                {
                    // The slot's FCLASS text is tested with Contains against the keywords in this
                    // order, and the first match wins. For example, if FCLASS2 contains 部门 and
                    // dept_acc is "1", the slot appends ,1,'<FCLASS2>','<FCLASSNAME2>'. If
                    // dept_acc is "0", it appends ,0,NULL,NULL.
                    if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("供应商"))
                    {
                        if (VTable.Rows[i]["supplier_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("客户"))
                    {
                        if (VTable.Rows[i]["cust_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("部门"))
                    {
                        if (VTable.Rows[i]["dept_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("职员"))
                    {
                        if (VTable.Rows[i]["person_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("项目管理")||(!string.IsNullOrEmpty(VTable.Rows[i]["cass_item"].ToString()) 
                        && HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()==VTable.Rows[i]["cass_item"].ToString()))
                    {
                        if (VTable.Rows[i]["item_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("自定义项1"))
                    {
                        if (VTable.Rows[i]["self_define1"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("自定义项2"))
                    {
                        if (VTable.Rows[i]["self_define2"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("自定义项3"))
                    {
                        if (VTable.Rows[i]["self_define3"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("自定义项4"))
                    {
                        if (VTable.Rows[i]["self_define4"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else if (HSTable.Rows[0]["FCLASS" + j.ToString()].ToString().Contains("自定义项5"))
                    {
                        if (VTable.Rows[i]["self_define5"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                    else
                    {
                        if (VTable.Rows[i]["item_acc"].ToString() == "1")
                        {
                            strbuilder.Append(",1");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASS" + j.ToString()].ToString()) + "'");
                            strbuilder.Append(",'" + EscapeSql(HSTable.Rows[0]["FCLASSNAME" + j.ToString()].ToString()) + "'");
                        }
                        else
                        {
                            strbuilder.Append(",0");
                            strbuilder.Append(",NULL");
                            strbuilder.Append(",NULL");
                        }
                    }
                }
                // The global insert takes the values as built. The org insert prefixes the
                // organization GUID to match ORGGUID at the head of its column list.
                sqllist.Add(strInsertAccount + strbuilder.ToString() + ")");
                sqllist.Add(strQueryinfo + "'" + EscapeSql(drv["GUID"].ToString()) + "'," + strbuilder.ToString() + ")");
            }
            // All deletes and inserts go to the RCP service in a single call. An empty reply
            // string is treated as success; anything else is shown as the message.
            var msg = client.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sqllist).ToString();
            if (msg.Length == 0)
            {
                this.ShowMessage("导入成功!");
            }
            else
            {
                this.ShowMessage(msg);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a SQL string literal; for
            // example, it's becomes it''s. A null input returns null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
