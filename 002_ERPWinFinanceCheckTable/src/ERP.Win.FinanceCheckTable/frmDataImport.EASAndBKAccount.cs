/*
 * Imports a chart of accounts for the organization in the selected row and writes it into the
 * account_org table, and for the second source also into account, through the RCP service.
 * ImportEASAccount gets account rows from the "GetEASAccount" call. ImportBKAccount runs an
 * IIF/LEN select against the source connection and then links each code to its parent by code
 * length and prefix. Both methods collect their statements in one ArrayList that begins with
 * DELETE statements and send it in one "ExecSQLList" call. An empty reply is shown as success and
 * any other reply is shown as the message. The form's blLocal flag chooses between the in-process
 * `local` object and the remote "Voucher" facade, and SqlText and SqlNumber turn cell values into
 * SQL literals.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Romens.RCP.NET;
using System.Text;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// 导入EAS科目
        /// </summary>
        private void ImportEASAccount(DataRowView drv)
        {
            // Replaces the organization's account_org rows with the EAS accounts. The method reads
            // the class settings, fetches the accounts, shows how many were fetched, then queues
            // one DELETE, one INSERT per account and, where the account's class names match the
            // row's FClass settings, one UPDATE that sets the class flags.
            try
            {
                NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);


                // A null row ends the call before the cursor changes, so nothing needs to be
                // restored.
                if (drv == null)
                    return;
                this.Cursor = Cursors.WaitCursor;

                string orgCode = "";
                orgCode = drv["OrgCode"].ToString();
                string connString = drv["ConnString"].ToString();
                // The settings row is looked up by the organization's GUID; SqlText doubles any
                // quote inside the value so the literal stays closed.
                string strSql = "select FCLASS1,FCLASS2,FCLASS3,FCLASS4,FCLASS5,FCLASS6,FCLASS7,FCLASS8,FCLASS9,FCLASS10 FROM  voucherinterfacesetting WHERE GUID='" + SqlText(drv["GUID"]) + "'";
                NetAccesser netAccesser1 = new NetAccesser(facadeURL, linkType);
                // GetList is read below as a Hashtable keyed by the selected column names in upper
                // case.
                Hashtable htReturn = netAccesser1.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetList", strSql) as Hashtable;

                string FClass1 = ""; string FClass2 = "";
                string FClass3 = ""; string FClass4 = "";
                string FClass5 = ""; string FClass6 = "";
                string FClass7 = ""; string FClass8 = "";
                string FClass9 = ""; string FClass10 = "";

                // With an empty result the ten values stay empty strings. The class matching
                // further down reads the FClass columns of drv, not these locals.
                if (htReturn.Count > 0)
                {
                    FClass1 = htReturn["FCLASS1"].ToString();
                    FClass2 = htReturn["FCLASS2"].ToString();
                    FClass3 = htReturn["FCLASS3"].ToString();
                    FClass4 = htReturn["FCLASS4"].ToString();
                    FClass5 = htReturn["FCLASS5"].ToString();
                    FClass6 = htReturn["FCLASS6"].ToString();
                    FClass7 = htReturn["FCLASS7"].ToString();
                    FClass8 = htReturn["FCLASS8"].ToString();
                    FClass9 = htReturn["FCLASS9"].ToString();
                    FClass10 = htReturn["FCLASS10"].ToString();
                }
                string CurrYear = "";
                // The database type from the operator info is compared in upper case: "ORACLE"
                // gets NVL, and any other type gets ISNULL.
                if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                    strSql = "Select NVL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                else
                    strSql = "Select ISNULL(FValue,'') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
                object obj = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSql);
                // A missing or DBNull profile value is replaced by the string "0".
                if (obj == null || obj == DBNull.Value)
                    obj = "0";

                // GetEASAccount receives the organization code and the two path columns of the
                // selected row under the keys OrgCode, Path1 and Path2.
                Hashtable htParam = new Hashtable();
                htParam["OrgCode"] = drv["OrgCode"].ToString();
                htParam["Path1"] = drv["PATH1"].ToString();
                htParam["Path2"] = drv["PATH2"].ToString();
                DataTable dtAct = new DataTable();
                // If the remote reply is not a DataTable, the `as` cast yields null.
                dtAct = (blLocal == true) ?
                        local.GetEASAccount(htParam) :
                         netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetEASAccount", htParam) as DataTable;

                // HasError reflects calls made through netAccesser. The service message is
                // rethrown as IndexOutOfRangeException, which the catch below passes to the caller
                // unchanged.
                if (netAccesser.HasError)
                {
                    throw new IndexOutOfRangeException(netAccesser.Error.Message);
                }

                // The count is shown in a modal box, so the statements are built only after the
                // user closes it.
                MessageBox.Show(string.Format("获取科目到的条数：{0}", dtAct.Rows.Count));
                ArrayList arr = new ArrayList();
                // The DELETE is first in the list and the list runs in order, so the
                // organization's old accounts are removed before the new ones are inserted.
                arr.Add("DELETE FROM account_org WHERE ORGGUID='" + SqlText(drv["GUID"]) + "'");

                // Values are positional. Each Append in the loop supplies the next column of this
                // list in exactly this order, and ORGGUID is prefixed separately when the
                // statement is added. Adding or moving a column means changing both places.
                strSql = "Insert Into account_org (ORGGUID,guid,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isclass1,isclass2,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,devreserveaccountguid,helpcode,parentguid,isclass3,isclass4,isclass5,iscashaccount,isbankaccount,classcode,classname) ";
                strSql += " values (";
                StringBuilder strDataValue = new StringBuilder();
                for (int i = 0; i < dtAct.Rows.Count; i++)
                {
                    // A fresh builder for each account, so no values carry over from the previous
                    // row.
                    strDataValue = new StringBuilder();
                    // The account code fills both guid and code; the UPDATE built below finds the
                    // row again by GUID equal to this code.
                    strDataValue.Append("'" + SqlText(dtAct.Rows[i]["会计科目编码"]) + "'");
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["会计科目编码"]) + "'");
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["会计科目名称"]) + "'");
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["长名称"]) + "'");
                    // isforbidden is fixed to 0. Level, leaf flag and balance direction go through
                    // SqlNumber, so a blank cell becomes NULL and a numeric one is written
                    // unquoted.
                    strDataValue.Append(",0");
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["级次"]));
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["是否叶子节点"]));
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["科目余额方向"]));
                    // accountnatureguid is blank and issupplier is 0, followed by the account type
                    // code as text.
                    strDataValue.Append(",''");

                    strDataValue.Append(",0");
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["科目类型编码"]) + "'");
                    // iscustomer, isdepartment, isemployee, ismateriel, isclass1 and isclass2 are
                    // written as 0 here; the per-account UPDATE sets IsClass1..10 to 1 when a
                    // class matches.
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    // Quantity flag and unit code fill isquantity and quantityunit.
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["数量核算"]));
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["计量单位编码"]) + "'");
                    // Zeros and blanks fill ismultcurrency through lossdirection.
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",''");
                    strDataValue.Append(",''");
                    strDataValue.Append(",0");
                    strDataValue.Append(",''");
                    strDataValue.Append(",0");
                    String StartDate = "";
                    // StartDate is set to empty just above, so this branch writes NULL; the other
                    // branch would emit a to_date literal in yyyy-MM-dd format.
                    if (StartDate.Length == 0)
                        strDataValue.Append(",null");
                    else
                        strDataValue.Append(",to_date('" + SqlText(dtAct.Rows[i]["startdate"]) + "','yyyy-MM-dd')");
                    // The cash flag feeds iscash, and the same cell is written again below for
                    // iscashaccount.
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["是否现金科目"]));
                    strDataValue.Append(",''");
                    strDataValue.Append(",''");
                    // The parent account code is stored as parentguid, so parents are referenced
                    // by code.
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["父科目编码"]) + "'");
                    // isclass3, isclass4 and isclass5 start at 0, like isclass1 and isclass2.
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append(",0");
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["是否现金科目"]));
                    strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["是否银行科目"]));
                    // classcode and classname come from the company auxiliary accounting code and
                    // name columns.
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["公司辅助核算编码"]) + "'");
                    strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["公司辅助核算名称"]) + "'");
                    // The class name cell may hold several names joined by '+'. For example,
                    // "客户+部门" is split into "客户" and "部门".
                    string classcode = dtAct.Rows[i]["公司辅助核算名称"].ToString();
                    string strsqlUpdate = "";
                    if (classcode.Trim().Length > 0)
                    {
                        string[] tempCode = classcode.Split('+');
                        for (int k = 0; k < tempCode.Length; k++)
                        {
                            string tempStr = "";
                            string tempValue = SqlText(tempCode[k]);
                            // Comparisons are exact and case-sensitive, with no trimming. Each
                            // later match overwrites tempStr, so a part equal to several FClass
                            // settings keeps only the highest index.
                            if (drv["FClass1"].ToString() == tempCode[k])
                            {
                                // Flag, ClassNameN and ClassCODEN all get the same part text.
                                tempStr = "IsClass1=1,ClassName1='" + tempValue + "',ClassCODE1='" + tempValue + "'";
                            }
                            if (drv["FClass2"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass2=1,ClassName2='" + tempValue + "',ClassCODE2='" + tempValue + "'";
                            }
                            if (drv["FClass3"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass3=1,ClassName3='" + tempValue + "',ClassCODE3='" + tempValue + "'";
                            }
                            if (drv["FClass4"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass4=1,ClassName4='" + tempValue + "',ClassCODE4='" + tempValue + "'";
                            }
                            if (drv["FClass5"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass5=1,ClassName5='" + tempValue + "',ClassCODE5='" + tempValue + "'";
                            }
                            if (drv["FClass6"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass6=1,ClassName6='" + tempValue + "',ClassCODE6='" + tempValue + "'";
                            }
                            if (drv["FClass7"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass7=1,ClassName7='" + tempValue + "',ClassCODE7='" + tempValue + "'";
                            }
                            if (drv["FClass8"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass8=1,ClassName8='" + tempValue + "',ClassCODE8='" + tempValue + "'";
                            }
                            if (drv["FClass9"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass9=1,ClassName9='" + tempValue + "',ClassCODE9='" + tempValue + "'";
                            }
                            if (drv["FClass10"].ToString() == tempCode[k])
                            {
                                tempStr = "IsClass10=1,ClassName10='" + tempValue + "',ClassCODE10='" + tempValue + "'";
                            }
                            // The first part's fragment is taken even when empty, and later parts
                            // are appended only when non-empty. For example, with FClass1 = "客户"
                            // and FClass3 = "部门", "客户+部门" gives
                            // "IsClass1=1,ClassName1='客户',ClassCODE1='客户',IsClass3=1,...".
                            if (strsqlUpdate.Length == 0)
                                strsqlUpdate = tempStr;
                            else
                            {
                                if (string.IsNullOrEmpty(tempStr) == false && tempStr.Length > 0)
                                {
                                    strsqlUpdate = strsqlUpdate + "," + tempStr;
                                }
                            }
                        }
                        if (strsqlUpdate.Length > 0)
                        {
                            // Drops a trailing comma, if there is one, before the SET list is
                            // wrapped.
                            if (strsqlUpdate.Substring(strsqlUpdate.Length - 1) == ",")
                                strsqlUpdate = strsqlUpdate.Substring(0, strsqlUpdate.Length - 1);
                            // The UPDATE targets only this organization's row for this account
                            // code.
                            strsqlUpdate = "Update Account_Org Set " + strsqlUpdate + " Where OrgGuid='" + SqlText(drv["GUID"]) + "' And GUID='" + SqlText(dtAct.Rows[i]["会计科目编码"]) + "'";

                        }
                    }
                    // The INSERT is queued before its UPDATE, so the UPDATE finds the row when the
                    // list runs in order.
                    arr.Add(strSql + "'" + SqlText(drv["GUID"]) + "'," + strDataValue.ToString() + ")");
                    if (strsqlUpdate.Length > 0)
                        arr.Add(strsqlUpdate);
                }
                // The whole list goes to the service in one call; the reply text is empty on
                // success and otherwise carries the message to show.
                string strRet = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arr).ToString();
                if (strRet.Length == 0)
                {
                    ShowMessage("导入成功!");
                }
                else
                {
                    ShowMessage(strRet);
                }
                // The cursor is reset only after the result message; an exception thrown above
                // leaves this line unreached.
                this.Cursor = Cursors.Default;

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        /// <summary>
        /// 导入币坤科目
        /// </summary>
        private void ImportBKAccount(DataRowView drv)
        {
            // Replaces the accounts with those read from the KM table at the source connection.
            // The method builds the class columns, fetches the rows, fills each row's parent code
            // from the code hierarchy, and queues two INSERTs per account after clearing the
            // tables. Service errors are shown and end the call; exceptions propagate.
            NetAccesser netAccesser = new NetAccesser(facadeURL, linkType);

            // A null row returns before the cursor changes.
            if (drv == null)
                return;
            this.Cursor = Cursors.WaitCursor;

            string orgCode = "";
            orgCode = drv["OrgCode"].ToString();
            string connString = drv["ConnString"].ToString();

            string strSql = "";
            string strFieldStr = "";

            //辅助核算2016.07.14
            strFieldStr += GetBKClassFieldString(drv["FClass1"].ToString().Trim(), 1);
            // Each fragment is appended right after "0 as ISBANKACCOUNT" and before FROM, so a
            // non-empty fragment has to start with its own comma. The insert loop reads
            // isclass1..isclass10 from the result, and those columns are not in the fixed select
            // list.
            strFieldStr += GetBKClassFieldString(drv["FClass2"].ToString().Trim(), 2);
            strFieldStr += GetBKClassFieldString(drv["FClass3"].ToString().Trim(), 3);
            strFieldStr += GetBKClassFieldString(drv["FClass4"].ToString().Trim(), 4);
            strFieldStr += GetBKClassFieldString(drv["FClass5"].ToString().Trim(), 5);
            strFieldStr += GetBKClassFieldString(drv["FClass6"].ToString().Trim(), 6);
            strFieldStr += GetBKClassFieldString(drv["FClass7"].ToString().Trim(), 7);
            strFieldStr += GetBKClassFieldString(drv["FClass8"].ToString().Trim(), 8);
            strFieldStr += GetBKClassFieldString(drv["FClass9"].ToString().Trim(), 9);
            strFieldStr += GetBKClassFieldString(drv["FClass10"].ToString().Trim(), 10);


            // IIF, LEN and '+' for text joining are evaluated by the source database. ISDETAIL is
            // 1 when JBBZ is '-1' or '0'. DIRECTION is 0 for '借' and 1 otherwise. When WLFZZ is
            // true, ISSUPPLIER is 1 for non-debit accounts, ISCUSTOMER is 1 for non-credit
            // accounts, and CLASS1ITEM is '客户' for debit and '供应商' otherwise. PARENTGUID starts
            // blank and KMLEN carries the code length for the hierarchy pass.
            strSql = "SELECT KM_CODEID AS NM,KM_CODEID AS CODE,NAME,NAME AS FULLNAME,0 AS ISFORBIDDEN,0 AS FLEVEL,IIF(JBBZ='-1' OR JBBZ='0',1,0) AS ISDETAIL,IIF(YEFX='借',0,1) as DIRECTION,'' as ACCOUNTNATUREGUID,IIF(WLFZZ,IIF(YEFX='借',0,1),0) as ISSUPPLIER, IIF(WLFZZ,IIF(YEFX='借','客户','供应商'),'') AS CLASS1ITEM,   '0' + KMLBID AS ACCOUNTTYPEGUID,IIF(WLFZZ,IIF(YEFX='贷',0,1),0) as ISCUSTOMER,0 as ISDEPARTMENT,0 as ISEMPLOYEE,0 as ISMATERIEL,0 as ISQUANTITY,0 as QUANTITYUNIT,0 as ISMULTCURRENCY,0 as ISALLCURRENCY,0 as ISCALCEXCHANGE,0 as ISCALCINTEREST,'' as DEBITACCOUNTGUID,'' as CREDITACCOUNTGUID,0 as ISPROFITLOSS,'' as PROFITLOSSACCOUNTGUID,0 as LOSSDIRECTION, NULL as STARTDATE,0 as ISCASH,'' as devreserveaccontguid,name_py as HELPCODE,LEN(KM_CODEID) as KMLEN, '' as  PARENTGUID,0 as ISCASHACCOUNT,0 as ISBANKACCOUNT " + strFieldStr + "  FROM  KM ORDER BY KM_CODEID";


            Hashtable htParam = new Hashtable();
            // The query runs against the organization's own connection string, not the RCP
            // database.
            htParam["ConnStr"] = connString;
            htParam["QueryInfo"] = strSql;




            DataTable dtAct = new DataTable();
            // blLocal picks the in-process call; otherwise the remote "Voucher" facade runs it.
            dtAct = (blLocal == true) ?
                    local.GetCWTableInfo(htParam) :
                     netAccesser.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", htParam) as DataTable;
            // On a service error, the message is shown, the cursor restored and nothing is
            // written.
            if (netAccesser.HasError)
            {
                ShowMessage(netAccesser.Error.Message);
                this.Cursor = Cursors.Default;
                return;
            }

            // Both views sit over dtAct, so parent codes written through dvU_Parent appear in
            // dtAct.Rows, which the insert loop reads.
            DataView dvAcc = new DataView(dtAct);
            DataView dvU_Parent = new DataView(dtAct);

            ArrayList arrLength = new ArrayList();
            int MaxLength = 0;
            // Sorting by length descending lets a single pass collect each distinct code length
            // once, longest first.
            dvAcc.Sort = "KMLEN DESC";//20200514
            for (int i = 0; i < dvAcc.Count; i++)
            {
                // For codes "1001", "100101" and "10010101", arrLength becomes [8, 6, 4].
                if (MaxLength != dvAcc[i]["CODE"].ToString().Length)
                {
                    MaxLength = dvAcc[i]["CODE"].ToString().Length;
                    arrLength.Add(MaxLength);
                }
            }

            // Each shorter level becomes the parent level of the level just above it in length.
            int PreLength = 0; //上一级科目长度
            for (int k = 0; k < arrLength.Count; k++)
            {
                if (k == 0)
                {
                    // The longest level is only remembered; its rows get parents on the next pass
                    // and never act as parents.
                    PreLength = Convert.ToInt16(arrLength[k]);
                }
                else
                {
                    // dvAcc now lists the candidate parents, those with the current shorter
                    // length.
                    dvAcc.RowFilter = "KMLEN=" + arrLength[k];
                    dvAcc.Sort = "CODE";
                    for (int i = 0; i < dvAcc.Count; i++)
                    {

                        // Children are rows at the previous, longer length whose code starts with
                        // the parent's code. With PreLength 8, "100101" matches "10010101".
                        dvU_Parent.RowFilter = "CODE LIKE '" + SqlText(dvAcc[i]["CODE"]) + "%' AND KMLEN=" + PreLength;


                        for (int j = 0; j < dvU_Parent.Count; j++)
                        {
                            // ParentGuid is not part of this filter, so editing it does not drop
                            // rows from the view during the loop. EndEdit commits the value to the
                            // row. A code with no prefix at the next shorter length keeps a blank
                            // parent.
                            dvU_Parent[j]["ParentGuid"] = dvAcc[i]["CODE"];
                            dvU_Parent[j].EndEdit();

                        }
                    }
                    // The current level becomes the child level for the next, shorter one.
                    PreLength = Convert.ToInt16(arrLength[k]);
                }
            }



            ArrayList arr = new ArrayList();
            // This org's account_org rows are deleted first; they run before the inserts because
            // the list executes in order.
            arr.Add("DELETE FROM account_ORG WHERE ORGGUID='" + SqlText(drv["GUID"]) + "'");
            // The whole account table is cleared, not only this organization's rows.
            arr.Add("DELETE FROM account");


            // After ORGGUID, this column list matches the account list below in the same order,
            // because one value string is used for both INSERTs.
            strSql = "Insert Into account_ORG (ORGGUID,guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            strSql += " values (";


            string strSqlAccount = "Insert Into account (guid,CLASS1ITEM,code,name,fullname,isforbidden,flevel,isdetail,direction,accountnatureguid,issupplier,accounttypeguid,iscustomer,isdepartment,isemployee,ismateriel,isquantity,quantityunit,ismultcurrency,isallcurrency,iscalcexchange,iscalcinterest,debitaccountguid,creditaccountguid,isprofitloss,profitlossaccountguid,lossdirection,startdate,iscash,DEVRESERVEACCOUNTGUID,helpcode,parentguid,iscashaccount,isbankaccount,isclass1,isclass2,isclass3,isclass4,isclass5,isclass6,isclass7,isclass8,isclass9,isclass10,classname1,classname2,classname3,classname4,classname5,classname6,classname7,classname8,classname9,classname10) ";
            // The value list starts with guid, so the same value string fits account directly.
            strSqlAccount += " values (";

            StringBuilder strDataValue = new StringBuilder();


            for (int i = 0; i < dtAct.Rows.Count; i++)
            {
                // A fresh builder for each account.
                strDataValue = new StringBuilder();
                // nm and code both hold KM_CODEID, so guid equals the account code.
                strDataValue.Append("'" + SqlText(dtAct.Rows[i]["nm"]) + "'");

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["CLASS1ITEM"]) + "'");

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["code"]) + "'");
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["name"]) + "'");

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["fullname"]) + "'");

                // Flags are normalized: "True" or "1" in any case give 1, and anything else,
                // including "-1" or blank, gives 0.
                strDataValue.Append("," + ((dtAct.Rows[i]["isforbidden"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isforbidden"].ToString().ToUpper() == "1") ? "1" : "0"));
                // flevel is 0 from the select and is passed through SqlNumber.
                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["flevel"]));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISDETAIL"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISDETAIL"].ToString().ToUpper() == "1") ? "1" : "0"));

                // DIRECTION arrives as 0 or 1, and the normalization keeps those values.
                strDataValue.Append("," + ((dtAct.Rows[i]["direction"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["direction"].ToString().ToUpper() == "1") ? "1" : "0"));

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["accountnatureguid"]) + "'");

                strDataValue.Append("," + ((dtAct.Rows[i]["ISSUPPLIER"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISSUPPLIER"].ToString().ToUpper() == "1") ? "1" : "0"));

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["accounttypeguid"]) + "'");

                strDataValue.Append("," + ((dtAct.Rows[i]["ISCUSTOMER"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISCUSTOMER"].ToString().ToUpper() == "1") ? "1" : "0"));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISDEPARTMENT"].ToString().ToUpper() == "1") ? "1" : "0"));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISEMPLOYEE"].ToString().ToUpper() == "1") ? "1" : "0"));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISMATERIEL"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISMATERIEL"].ToString().ToUpper() == "1") ? "1" : "0"));


                strDataValue.Append("," + ((dtAct.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISQUANTITY"].ToString().ToUpper() == "1") ? "1" : "0"));

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["quantityunit"]) + "'");

                strDataValue.Append("," + ((dtAct.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISMULTCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISALLCURRENCY"].ToString().ToUpper() == "1") ? "1" : "0"));
                strDataValue.Append("," + ((dtAct.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["ISCALCEXCHANGE"].ToString().ToUpper() == "1") ? "1" : "0"));

                // iscalcinterest, isprofitloss and lossdirection use SqlNumber, so a blank becomes
                // NULL.
                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["iscalcinterest"]));

                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["debitaccountguid"]) + "'");
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["creditaccountguid"]) + "'");
                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["isprofitloss"]));
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["profitlossaccountguid"]) + "'");
                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["lossdirection"]));

                string StartDate = "";
                // A null or DBNull start date writes NULL. Any other value is wrapped in to_date
                // with a yyyy-MM-dd format.
                if (dtAct.Rows[i]["startdate"] == null || dtAct.Rows[i]["startdate"] == DBNull.Value)
                    StartDate = "";
                else
                    StartDate = dtAct.Rows[i]["startdate"].ToString();
                if (StartDate.Length == 0)
                    strDataValue.Append(",null");
                else
                    strDataValue.Append(",to_date('" + SqlText(dtAct.Rows[i]["startdate"]) + "','yyyy-MM-dd')");

                strDataValue.Append("," + ((dtAct.Rows[i]["iscash"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["iscash"].ToString().ToUpper() == "1") ? "1" : "0"));

                // The key devreserveaccontguid matches the alias spelled that way in the select.
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["devreserveaccontguid"]) + "'");
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["helpcode"]) + "'");

                // parentguid holds the code filled in by the hierarchy pass, or blank.
                strDataValue.Append(",'" + SqlText(dtAct.Rows[i]["parentguid"]) + "'");

                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["iscashaccount"]));

                strDataValue.Append("," + SqlNumber(dtAct.Rows[i]["isbankaccount"]));


                // tempIndex records which FClass setting names this row's CLASS1ITEM; -1 means
                // none.
                int tempIndex = -1;
                // Rows without a CLASS1ITEM skip matching, so a blank setting cannot match a blank
                // item.
                if (dtAct.Rows[i]["CLASS1ITEM"].ToString().Trim().Length > 0)
                {
                    // Settings are trimmed and upper-cased, and the item only upper-cased. Later
                    // checks overwrite earlier ones, so the highest matching index wins.
                    if (drv["FClass1"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 1;
                    }
                    if (drv["FClass2"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 2;
                    }
                    if (drv["FClass3"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 3;
                    }
                    if (drv["FClass4"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 4;
                    }
                    if (drv["FClass5"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 5;
                    }
                    if (drv["FClass6"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 6;
                    }
                    if (drv["FClass7"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 7;
                    }
                    if (drv["FClass8"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 8;
                    }
                    if (drv["FClass9"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 9;
                    }
                    if (drv["FClass10"].ToString().Trim().ToUpper() == dtAct.Rows[i]["CLASS1ITEM"].ToString().ToUpper())
                    {
                        tempIndex = 10;
                    }
                }


                // For example, FClass2 = "客户" and a debit account with CLASS1ITEM "客户" give
                // tempIndex 2, so isclass2 is forced to 1. The other flags fall back to the source
                // columns.
                if (tempIndex == 1)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass1"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass1"].ToString().ToUpper() == "1") ? "1" : "0"));


                if (tempIndex == 2)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass2"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass2"].ToString().ToUpper() == "1") ? "1" : "0"));


                if (tempIndex == 3)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass3"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass3"].ToString().ToUpper() == "1") ? "1" : "0"));


                if (tempIndex == 4)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass4"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass4"].ToString().ToUpper() == "1") ? "1" : "0"));


                if (tempIndex == 5)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass5"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass5"].ToString().ToUpper() == "1") ? "1" : "0"));


                if (tempIndex == 6)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass6"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass6"].ToString().ToUpper() == "1") ? "1" : "0"));

                if (tempIndex == 7)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass7"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass7"].ToString().ToUpper() == "1") ? "1" : "0"));

                if (tempIndex == 8)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass8"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass8"].ToString().ToUpper() == "1") ? "1" : "0"));
                if (tempIndex == 9)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass9"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass9"].ToString().ToUpper() == "1") ? "1" : "0"));
                if (tempIndex == 10)
                    strDataValue.Append(",1");
                else
                    strDataValue.Append("," + ((dtAct.Rows[i]["isclass10"].ToString().ToUpper() == "TRUE" || dtAct.Rows[i]["isclass10"].ToString().ToUpper() == "1") ? "1" : "0"));



                // classname1..10 take the organization's settings, trimmed and upper-cased, for
                // every account whether it matched or not.
                strDataValue.Append(",'" + SqlText(drv["FClass1"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass2"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass3"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass4"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass5"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass6"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass7"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass8"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass9"].ToString().Trim().ToUpper()) + "'");
                strDataValue.Append(",'" + SqlText(drv["FClass10"].ToString().Trim().ToUpper()) + "'");

                // The same value string feeds both tables; account_org gets the organization GUID
                // in front.
                arr.Add(strSqlAccount + strDataValue.ToString() + ")");
                arr.Add(strSql + "'" + SqlText(drv["GUID"]) + "'," + strDataValue.ToString() + ")");


            }
            // One call runs the deletes and every insert; an empty reply means success.
            string strRet = netAccesser.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQLList", arr).ToString();
            if (strRet.Length == 0)
                ShowMessage("导入成功!");
            else
                ShowMessage(strRet);
            // Reached only when no exception occurred.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Turns a value into SQL string content by doubling single quotes, so "it's" becomes
        /// "it''s". A null value gives an empty string, and the caller adds the surrounding quotes.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Turns a value into a SQL number literal. Blank or null gives NULL. Text that parses as
        /// an invariant-culture number is returned unchanged. Anything else is quoted through
        /// SqlText.
        /// </summary>
        private static string SqlNumber(object value)
        {
            string text = value == null ? "" : value.ToString();
            decimal number;
            if (text.Trim().Length == 0)
                return "NULL";
            // "12.5" is returned as 12.5, while "True" fails to parse and becomes 'True'.
            if ( decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out number))
                return text;
            return "'" + SqlText(text) + "'";
        }
    }
}
