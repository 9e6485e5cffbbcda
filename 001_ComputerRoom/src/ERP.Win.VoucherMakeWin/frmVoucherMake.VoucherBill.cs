/*
 * Turns one bill, held in temporary tables, into an accounting voucher. CreateVoucherBill reads
 * the template entries for voucherModeType and queues one VoucherDetail statement per entry.
 * Entries flagged FAuto are inserted directly with zero amounts and then receive a balancing
 * update; other entries go through CreateVoucherDetail. The header statements are executed first,
 * then the detail statements. The saved details are reloaded, and rows without an account or with
 * a zero amount are deleted while the rest are renumbered. The helpers read bill values and briefs
 * from tmpTable, count attachments, and build the shared strSelect and strGroupBy fields from the
 * AuxItem slots.
 */
using System;
using System.Data;
using Romens.RCP.NET;
using Romens.Common;
using System.Windows.Forms;
using System.Collections;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmVoucherMake : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string QuoteValue(string value)
        {
            // Null becomes an empty string and each single quote is doubled, so it's is written as
            // it''s and stays one SQL literal. Every string value placed inside quotes in this
            // file passes through here.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 创建记账凭证
        /// </summary>
        private string CreateVoucherBill(string fieldName, string fieldValue, string jbr)
        {
            // Locals shared by the whole template loop: the totals feed the balancing update after
            // the loop, and Seq numbers the detail rows in the order they are queued.
            string strGroupGuid=String.Empty;       //凭证字ID
            string FAcctID = String.Empty;          //账户id，科目id
            string FAcctNumber = String.Empty;      //记账凭证的科目编码
            bool blNext = false;            //是否展末级科目
            bool blMultiItem = false;      //是否拆分多条记录
            string strAcctSrc = "";         //币种原币
            string strSQL;
            string strBrief;          //指定表的摘要
            string strQuantityText;         //数量公式
            string strForText;              //原币金额公式
            int Seq=1;                   //分录号
            int intAttachCount=1;           //附件数
            // Keeps the direction of the last FAuto entry processed; after the loop it decides
            // whether the balancing update fills the debit or the credit side.
            int intDebitOrCredit=0;          //0:借方 1:贷方
            bool blFDC;                  //借贷方标志 true-贷方，false-借方
            bool billBody;
            string MeasureUnit;          //计量单位
            // Set to the DetailNo of the last FAuto entry, which is the only row the balancing
            // update targets.
            int intAutoEntryID = 1;
            double dblJfje=0;              //系统产生借方本币合计
            double dblDfje=0;              //系统产生贷方本币合计
            double dblJfsl = 0;            //借方数量合计
            double dblDfsl = 0;            //贷方数量合计
            double dblForJfje=0;           //系统产生借方原币合计
            double dblForDfje=0;           //系统产生贷方原币合计

            double dblSumJe = 0;           //本币金额
            double dblForSumJe = 0;        //原币金额

            double MeasureNum=0;         //计量单位数量
            double MeasureUnitPrice=0;   //计量单位单价
            string strText="";
            System.Data.DataSet ds=new DataSet();
            ArrayList alVoucher=new ArrayList();
            ArrayList alSQLList = new ArrayList();
            try
            {
                // Fills the attachment count, the voucher group ID and the starting Seq through
                // ref before any SQL is built.
                InitInfo(ref intAttachCount, ref strGroupGuid, ref Seq,
                    fieldName, fieldValue);
                // The ordering by ORDERINDEX then FEntryID fixes the order in which entries are
                // queued, and therefore their provisional DetailNo values.
                strSQL = "Select * From V_VchTemplateEntry"
                    + " Where FID='" + QuoteValue(voucherModeType) + "'"
                    + " Order By ORDERINDEX,FEntryID";
                ds = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataSet",
                                          strSQL) as DataSet;
                int RowNum=ds.Tables[0].Rows.Count;
                // With no template entries nothing is queued or executed, and the method falls
                // through to return an empty string.
                if( RowNum > 0)
                {
                    #region 生成一张记账凭证的分录
                    FENTRYID = 0;
                    // Header statements go into alSQLList while detail statements go into
                    // alVoucher; the two lists are executed separately further down, headers
                    // first.
                    string strMsg = CreateVoucherHead(ref alSQLList, ref alVoucher,
                        intAttachCount,
                        strGroupGuid,
                        fieldName, fieldValue, jbr);
                    // A non-empty message from the header builder stops the method before anything
                    // is executed, so nothing is written for this bill.
                    if (strMsg.Length > 0)
                    {
                        return strMsg;
                    }
                    // The running totals are zeroed here and then accumulated across all entries
                    // through the ref arguments of CreateVoucherDetail.
                    dblJfje = 0;
                    dblDfje = 0;
                    dblDfsl = 0;
                    dblJfsl = 0;
                    dblForJfje = 0;
                    dblForDfje = 0;

                    DataTable dtRule = ds.Tables[0];
                    for (int i = 0; i < dtRule.Rows.Count; i++)
                    {
                        // The entry ID must be numeric and within Int16 range; otherwise the
                        // conversion throws and the outer catch returns the message.
                        FENTRYID = Convert.ToInt16(dtRule.Rows[i]["FENTRYID"].ToString());
                        strCashFlow = "";
                        // HasNextAccount and IsMultiItem count as set only for the text TRUE (in
                        // any case) or 1; empty, DBNull and any other value give false.
                        if (dtRule.Rows[i]["HasNextAccount"].ToString().ToUpper() == "TRUE" || dtRule.Rows[i]["HasNextAccount"].ToString().ToUpper() == "1")
                        {
                            blNext = true;
                        }
                        else
                        {
                            blNext = false;
                        }

                        if (dtRule.Rows[i]["IsMultiItem"].ToString().ToUpper() == "TRUE" || dtRule.Rows[i]["IsMultiItem"].ToString().ToUpper() == "1")
                        {
                            blMultiItem = true;
                        }
                        else
                        {
                            blMultiItem = false;
                        }

                        // FDC must convert to Boolean, where true means credit; a DBNull or
                        // unrecognised value throws and ends the method through the outer catch.
                        blFDC = Convert.ToBoolean(dtRule.Rows[i]["FDC"]);

                        //获取账户
                        FAcctID = dtRule.Rows[i]["FAcctID"].ToString();
                        FAcctNumber = dtRule.Rows[i]["FAcctNumber"].ToString();

                        // When the selection table maps this template account ID, the mapped
                        // account is used instead; FAcctNumber keeps the template value.
                        if (selectNextAccountTable.ContainsKey(FAcctID))
                        {
                            FAcctID = selectNextAccountTable[FAcctID].ToString();
                        }
                        // The auxiliary IDs and strCashFlow are form fields, so they are cleared
                        // for every entry to stop values left over from the previous entry from
                        // carrying into this one.
                        strItemID = "";
                        strItemID1 = "";
                        strItemID2 = "";
                        strItemID3 = "";
                        strItemID4 = "";
                        strItemID5 = "";
                        strSuperID = "";
                        strCustID = "";
                        strDeptID = "";
                        strEmpID = "";

                        strText = dtRule.Rows[i]["FBodyExp"].ToString();
                        strForText = dtRule.Rows[i]["FForBodyExp"].ToString();
                        strQuantityText = dtRule.Rows[i]["FBodyExpDesc"].ToString();
                        strBrief = dtRule.Rows[i]["FHeadExpDesc"].ToString();

                        if (dtRule.Rows[i]["FAcctTable"].ToString().Length > 0)
                        {
                            GetBillValue(dtRule.Rows[i]["FAcctTable"].ToString(), fieldName, fieldValue);
                        }
                        if (dtRule.Rows[i]["FAcctColumn"].ToString().Length > 0)
                        {
                            GetBillValue(dtRule.Rows[i]["FAcctColumn"].ToString(), fieldName, fieldValue);
                        }

                        if (dtRule.Rows[i]["FAcctSrc"].ToString().Length > 0)
                        {
                            // The currency source expression is evaluated against the bill; the
                            // first column of its first row becomes the value, or an empty string
                            // when the bill has no rows.
                            strAcctSrc = GetBillValue(dtRule.Rows[i]["FAcctSrc"].ToString(), fieldName, fieldValue);
                        }
                        else
                        {
                            strAcctSrc = "";
                        }
                        if (dtRule.Rows[i]["FAcctYwy"].ToString().Length > 0)
                        {
                            GetBillValue(dtRule.Rows[i]["FAcctYwy"].ToString(), fieldName, fieldValue);
                        }

                        billBody = Convert.ToBoolean(dtRule.Rows[i]["FBillBody"]);
                        MeasureUnit = dtRule.Rows[i]["FMeasureUnitID"].ToString();
                        strManyGroupBy = dtRule.Rows[i]["FManyEntryKey"].ToString();

                        // FAuto entries are not computed from the bill. A row is inserted with
                        // zero amounts, because dblSumJe and dblForSumJe are reset just below, and
                        // the balancing update after the loop fills it in.
                        if (Convert.ToBoolean(dtRule.Rows[i]["FAuto"]))     //自动计算
                        {
                            DataTable dtbill = new DataTable();
                            if (fieldName.Length > 0)
                            {
                                // With no fieldName the whole temporary table is read; otherwise
                                // only the rows whose fieldName column equals fieldValue.
                                strSQL = "Select * From " + tmpTable + " Where " + fieldName + "='"
                                    + QuoteValue(fieldValue) + "'";
                            }
                            else
                            {
                                strSQL = "Select * From " + tmpTable;
                            }
                            // htVoucher is a shared field and is rebuilt for each Voucher-service
                            // request with the data centre ID and the SQL text.
                            htVoucher = new Hashtable();
                            htVoucher["DataCenterID"] = dataCenterID;
                            htVoucher["SQL"] = strSQL;
                            dtbill = objSystem.DoPostBack("Voucher", PublicString.UserGuid,
                                                          "GetDataTable", htVoucher) as DataTable;
                            // The bill rows are read only so that the brief's bracket placeholders
                            // can be filled in from them.
                            strBrief = GetBrief(strBrief, fieldName, fieldValue, dtbill);
                            dblSumJe = 0;
                            dblForSumJe = 0;
                            // Captured before Seq is incremented, so it equals the DetailNo this
                            // insert writes.
                            intAutoEntryID = Seq;
                            intDebitOrCredit = blFDC ? 1 : 0;

                            // Bill number and bill date are optional template columns; the date is
                            // written as yyyy-MM-dd and is empty when the column is missing or
                            // DBNull.
                            string strBillNo = (dtRule.Columns.Contains("票据号") ? dtRule.Rows[i]["票据号"].ToString() : string.Empty);
                            string strBillDate = (dtRule.Columns.Contains("票据日期") && dtRule.Rows[i]["票据日期"] != DBNull.Value ? Convert.ToDateTime(dtRule.Rows[i]["票据日期"]).ToString("yyyy-MM-dd") : string.Empty);

                            // The Oracle branch uses sys_guid() and stores dteBill as OPTDATE, or
                            // null when dteBill is blank; the other branch uses newid() and writes
                            // the bill number and date instead of OPTDATE.
                            if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")
                            {
                                if (dteBill.Trim().Length > 0)
                                {
                                    // The direction decides the split: a credit entry writes
                                    // Direction 1, DebitAmount 0 and CreditAmount equal to Amount,
                                    // and a debit entry the reverse.
                                    strSQL = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,OPTDATE) Values(sys_guid(),'"
                                        + QuoteValue(voucherGuid) + "','" + Seq.ToString() + "','" + QuoteValue(strBrief) + "','"
                                        + QuoteValue(FAcctID) + "','" + (blFDC ? "1" : "0") + "','" + dblForSumJe.ToString() + "','"
                                        + dblSumJe.ToString() + "',1,'',0,0,'','','','','','','','',null,'"
                                        + (blFDC ? "0" : dblSumJe.ToString()) + "','"
                                        + (blFDC ? dblSumJe.ToString() : "0")
                                        + "',to_date('" + QuoteValue(dteBill) + "','yyyy-MM-dd'))";
                                }
                                else
                                {
                                    strSQL = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,OPTDATE) Values(sys_guid(),'"
                                        + QuoteValue(voucherGuid) + "','" + Seq.ToString() + "','" + QuoteValue(strBrief) + "','"
                                        + QuoteValue(FAcctID) + "','" + (blFDC ? "1" : "0") + "','" + dblForSumJe.ToString() + "','"
                                        + dblSumJe.ToString() + "',1,'',0,0,'','','','','','','','',null,'"
                                        + (blFDC ? "0" : dblSumJe.ToString()) + "','"
                                        + (blFDC ? dblSumJe.ToString() : "0")
                                        + "',null)";
                                }
                            }
                            else
                            {
                                strSQL = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,AcceptanceBillCode,AcceptanceBillDate) Values(newid(),'"
                                    + QuoteValue(voucherGuid) + "','" + Seq.ToString() + "','" + QuoteValue(strBrief) + "','"
                                    + QuoteValue(FAcctID) + "','" + (blFDC ? "1" : "0") + "','" + dblForSumJe.ToString() + "','"
                                    + dblSumJe.ToString() + "',1,'',0,0,'','','','','','','','',null,'"
                                    + (blFDC ? "0" : dblSumJe.ToString()) + "','"
                                    + (blFDC ? dblSumJe.ToString() : "0")
                                    + "','" + QuoteValue(strBillNo) + "','" + strBillDate + "')";
                            }
                            // Statements are only queued here; none reach the database until the
                            // batch after the loop.
                            alVoucher.Add(strSQL);

                            Seq += 1;
                        }
                        else
                        {
                            // Non-auto entries are built by CreateVoucherDetail. It advances Seq
                            // and the local debit and credit money totals through ref; the
                            // quantity totals are passed by value.
                            CreateVoucherDetail(dtRule.Rows[i], billBody, strQuantityText, strText, strForText,
                                fieldName, fieldValue, blNext, blMultiItem,
                                FAcctID, FAcctNumber,
                                strBrief,
                                dblSumJe, MeasureNum, MeasureUnitPrice,
                                ref Seq,
                                blFDC, ref alVoucher, ref dblJfje, dblJfsl,
                                ref dblDfje, dblDfsl,
                                strAcctSrc, ref dblForJfje, ref dblForDfje, ref dblForSumJe);
                        }
                    }

                    #region 如果自动计算，即借贷方金额不平时，则自动填写

                    // The number of auto entries is counted again on the server, using NVL on
                    // Oracle and IsNull elsewhere, so that a null FAuto counts as 0.
                    int myCount = 0;
                    if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                    {
                        myCount = Convert.ToInt16(objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue",
                                                                       "Select Count(*) FID From V_VchTemplateEntry Where FID='" +
                                                                       QuoteValue(voucherModeType) + "' And NVL(FAuto,0) = 1"));
                    }
                    else
                    {
                        myCount = Convert.ToInt16(objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue",
                                                                       "Select Count(*) FID From V_VchTemplateEntry Where FID='" +
                                                                       QuoteValue(voucherModeType) + "' And IsNull(FAuto,0) = 1"));
                    }

                    // Only one row is updated: the one whose DetailNo equals intAutoEntryID,
                    // taking its side from intDebitOrCredit.
                    if (myCount > 0)
                    {
                        if (intDebitOrCredit == 0)      //如果在借方自动算贷方
                        {
                            // For example, with debits of 1000 and credits of 600 this branch
                            // writes 400 to Amount and DebitAmount, sets CreditAmount to 0, and
                            // takes the currency difference the same way.
                            strSQL = "Update VoucherDetail Set Amount ="
                                         + System.Convert.ToString(dblJfje - dblDfje)
                                         + ",CurrencyAmount=" + System.Convert.ToString(dblForJfje - dblForDfje)
                                         + ",DebitAmount=" + System.Convert.ToString(dblJfje - dblDfje)
                                         + ",CreditAmount=0 Where VoucherGuid='" + QuoteValue(voucherGuid)
                                         + "' And DetailNo='" + intAutoEntryID + "'";
                        }
                        else
                        {
                            // The mirror case: with credits of 900 and debits of 500 it writes 400
                            // to Amount and CreditAmount and sets DebitAmount to 0.
                            strSQL = "Update VoucherDetail Set Amount ="
                                         + System.Convert.ToString(dblDfje - dblJfje)
                                         + ",CurrencyAmount=" + System.Convert.ToString(dblForDfje - dblForJfje)
                                         + ",DebitAmount=0,CreditAmount="
                                         + System.Convert.ToString(dblDfje - dblJfje) + " Where VoucherGuid='" + QuoteValue(voucherGuid)
                                         + "' And DetailNo='" + intAutoEntryID + "'";
                        }
                        alVoucher.Add(strSQL);
                    }
                    #endregion

                    #endregion

                    #region 取得从obj中取得冗余的字段的值
                    // The header statements run first through the Voucher service. A non-empty
                    // result is an error message, which is shown and returned, and the detail
                    // statements are then never executed.
                    htVoucher = new Hashtable();
                    htVoucher["DataCenterID"] = dataCenterID;
                    htVoucher["SQLList"] = alSQLList;
                    strMsg = objSystem.DoPostBack("Voucher", PublicString.UserGuid,
                        "ExecSQLList", htVoucher, 600, false).ToString();
                    if (strMsg.Length > 0)
                    {
                        ShowMessage(strMsg);
                        return strMsg;
                    }
                    #endregion

                    // The detail statements, including the balancing update, run as one list
                    // through the RCP service; a non-empty result is likewise shown and returned.
                    strMsg = objSystem.DoPostBack("RCP", PublicString.UserGuid,
                        "ExecSQLList", alVoucher).ToString();
                    if (strMsg.Length > 0)
                    {
                        ShowMessage(strMsg);
                        return strMsg;
                    }
                    #region 保存完毕，取出
                    //取得待审核的记账凭证
                    try
                    {
                        // The saved details are read back ordered by numeric DetailNo and then by
                        // Direction, so that the renumbering below follows the entry order.
                        string voucherSQLhs = "SELECT * FROM VOUCHERDETAIL WHERE VOUCHERGUID='"
                                + QuoteValue(voucherGuid) + "' ORDER BY cast(DetailNo as int),Direction";
                        if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "SQLSERVER")
                        {
                            voucherSQLhs = "SELECT * FROM VOUCHERDETAIL WHERE VOUCHERGUID='"
                                + QuoteValue(voucherGuid) + "' ORDER BY cast(DetailNo as int),Direction";
                        }
                        DataSet dsAccAuthorityVoucher = objSystem.DoPostBack("RCP",
                                PublicString.UserGuid, "GetDataSet", voucherSQLhs) as DataSet;
                        // The table name and the extended properties marking the table and its
                        // GUID and DETAILNO columns as saved, keyed by GUID, are sent with the
                        // rows to UpdateDataSet.
                        dsAccAuthorityVoucher.Tables[0].TableName = "VOUCHERDETAIL";
                        dsAccAuthorityVoucher.Tables[0].ExtendedProperties["Saved"] = "1";
                        dsAccAuthorityVoucher.Tables[0].ExtendedProperties["Keyword"] = "GUID";
                        dsAccAuthorityVoucher.Tables[0].Columns["GUID"].ExtendedProperties["Saved"] = "1";
                        dsAccAuthorityVoucher.Tables[0].Columns["DETAILNO"].ExtendedProperties["Saved"] = "1";
                        // Renumbering example: loaded rows with amounts 400, 0 and 250 keep
                        // DetailNo 1, are deleted, and become DetailNo 2. A row with an empty
                        // ACCOUNTGUID is deleted whatever its amount.
                        int ii = 1;
                        for (int j = 0; j < dsAccAuthorityVoucher.Tables[0].Rows.Count; j++)
                        {
                            if (dsAccAuthorityVoucher.Tables[0].Rows[j]["ACCOUNTGUID"].ToString().Length == 0)
                            {
                                dsAccAuthorityVoucher.Tables[0].Rows[j].Delete();
                            }
                            else
                            {
                                // AMOUNT must convert to decimal; a DBNull here throws and is
                                // reported by the inner catch.
                                if (Convert.ToDecimal(dsAccAuthorityVoucher.Tables[0].Rows[j]["AMOUNT"]) == 0)
                                {
                                    dsAccAuthorityVoucher.Tables[0].Rows[j].Delete();
                                }
                                else
                                {
                                    dsAccAuthorityVoucher.Tables[0].Rows[j]["DETAILNO"] = ii;
                                    dsAccAuthorityVoucher.Tables[0].Rows[j].EndEdit();
                                    ii++;
                                }
                            }

                        }
                        strMsg = objSystem.DoPostBack("RCP", PublicString.UserGuid,
                            "UpdateDataSet", dsAccAuthorityVoucher).ToString();
                        // A non-empty result from UpdateDataSet is an error message; it is shown
                        // and returned in the same way as the execution steps above.
                        if (strMsg.Length > 0)
                        {
                            ShowMessage(strMsg);
                            return strMsg;
                        }
                    }
                    catch (Exception erp)
                    {
                        // Failures while renumbering are shown to the user and returned, whereas
                        // the outer catch below returns its message without showing it.
                        ShowMessage(erp.Message);
                        return erp.Message;
                    }
                    #endregion
                }
            }
            catch (Exception er)
            {
                return er.Message;
            }
            // An empty string is the success result; every failure path returns a non-empty
            // message instead.
            return "";
        }

        /// <summary>
        /// 取得附件个数
        /// </summary>
        private int GetAttachCount()
        {
            // Reads the attachment settings for voucherType from V_Vch. An empty or 0 attachment
            // field gives 0 attachments and 1 gives exactly 1; any other value is used as a column
            // expression, and the count is the number of distinct values of it in the detail table
            // (tmpTableMX) when FAttachMX is set, or in tmpTable otherwise.
            string attrField = "";
            bool attachMX = false;
            string strSQL = "";
            int attachCount = 0;
            try
            {
                Hashtable htVoucherType = new Hashtable();
                // Oracle folds the unquoted aliases to upper case, so both branches yield the
                // FATTACHFIELD and FATTACHMX keys read below.
                if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                {
                    strSQL = "Select NVL(FAttachField,'') FAttachField,NVL(FAttachMX,'') FAttachMX From V_Vch Where FID='" + QuoteValue(voucherType) + "'";
                }
                else
                {
                    strSQL = "Select IsNull(FAttachField,'') FATTACHFIELD,IsNull(FAttachMX,'') FATTACHMX From V_Vch Where FID='" + QuoteValue(voucherType) + "'";
                }
                htVoucherType = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetList", strSQL) as Hashtable;
                // When V_Vch has no row for voucherType, attrField stays empty and the switch
                // below returns 0.
                if (htVoucherType.Count > 0)
                {
                    attrField = htVoucherType["FATTACHFIELD"].ToString();
                    if (htVoucherType["FATTACHMX"].ToString() == "1" || htVoucherType["FATTACHMX"].ToString().ToUpper() == "TRUE")
                    {
                        attachMX = true;
                    }
                    else
                    {
                        attachMX = false;
                    }
                }

                // Only these literal settings short-circuit. For example, a field name with three
                // distinct values in the chosen table returns 3 from the grouped count.
                switch (attrField)
                {
                    case "0":
                    case "":
                        attachCount = 0;
                        return attachCount;
                    case "1":
                        attachCount = 1;
                        return attachCount;
                }

                strSQL = "";
                if (attachMX)
                {
                    // Grouping by the field and then counting the groups gives the number of
                    // distinct values rather than the number of rows.
                    strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTableMX + " Group By "
                        + attrField + ") T ";
                }
                else
                {
                    strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTable + " Group By "
                        + attrField + ") T ";
                }
                htVoucher = new Hashtable();
                htVoucher["DataCenterID"] = dataCenterID;
                htVoucher["SQL"] = strSQL;

                attachCount = Convert.ToInt32(objSystem.DoPostBack("Voucher", PublicString.UserGuid,
                                                   "GetValue", htVoucher));
                return attachCount;
            }
            catch (Exception er)
            {
                // Any error is shown to the user and the count falls back to 0, so the caller
                // always receives a number.
                ShowMessage(er.Message);
                attachCount = 0;
                return attachCount;
            }
        }

        /// <summary>
        /// 取得附件个数
        /// </summary>
        private int GetAttachCount(string columnName, string columnValue)
        {
            // Works like the parameterless overload, but when both columnName and columnValue are
            // non-blank after trimming, only rows whose column equals that value are counted.
            string attrField = "";
            bool attachMX = false;
            string strSQL = "";
            int attachCount = 0;
            try
            {
                Hashtable htVoucherType = new Hashtable();
                if (PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
                {
                    strSQL = "Select NVL(FAttachField,'') FAttachField,NVL(FAttachMX,'') FAttachMX From V_Vch Where FID='" + QuoteValue(voucherType) + "'";
                }
                else
                {
                    strSQL = "Select IsNull(FAttachField,'') FATTACHFIELD,IsNull(FAttachMX,'') FATTACHMX From V_Vch Where FID='" + QuoteValue(voucherType) + "'";
                }
                htVoucherType = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetList", strSQL) as Hashtable;
                if (htVoucherType.Count > 0)
                {
                    attrField = htVoucherType["FATTACHFIELD"].ToString();
                    if (htVoucherType["FATTACHMX"].ToString() == "1" || htVoucherType["FATTACHMX"].ToString().ToUpper() == "TRUE")
                    {
                        attachMX = true;
                    }
                    else
                    {
                        attachMX = false;
                    }
                }

                switch (attrField)
                {
                    case "0":
                    case "":
                        attachCount = 0;
                        return attachCount;
                    case "1":
                        attachCount = 1;
                        return attachCount;
                }

                strSQL = "";
                // If either argument is blank the whole table is counted, which matches the
                // parameterless overload.
                if (columnName.Trim().Length > 0 && columnValue.Trim().Length > 0)
                {
                    if (attachMX)
                    {
                        // Example: with columnName BillNo, value 7 and an attachment field with
                        // two distinct values among those rows, the query returns 2.
                        strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTableMX
                            + " Where " + columnName + " ='" + QuoteValue(columnValue) + "'  Group By "
                            + attrField + ") T ";
                    }
                    else
                    {
                        strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTable
                            + " Where " + columnName + " ='" + QuoteValue(columnValue) + "'  Group By "
                            + attrField + ") T ";
                    }
                }
                else
                {
                    if (attachMX)
                    {
                        strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTableMX
                             + "   Group By "
                             + attrField + ") T ";
                    }
                    else
                    {
                        strSQL = "Select Count(*) FAttachCount FROM (SELECT " + attrField + " FROM " + tmpTable
                            + "   Group By "
                            + attrField + ") T ";
                    }
                }
                htVoucher = new Hashtable();
                htVoucher["DataCenterID"] = dataCenterID;
                htVoucher["SQL"] = strSQL;

                attachCount = Convert.ToInt32(objSystem.DoPostBack("Voucher", PublicString.UserGuid,
                                                   "GetValue", htVoucher));
                return attachCount;
            }
            catch (Exception er)
            {
                // As in the other overload, errors are shown and turned into a count of 0.
                ShowMessage(er.Message);
                attachCount = 0;
                return attachCount;
            }
        }

        /// <summary>
        /// 依字段名与值，取得摘要
        /// </summary>
        private string GetBrief(string strBrief, string FieldName, string FieldValue, DataTable dtBrief)
        {
            //处理数据库系统变量
            SystemKeyDeal skd = new SystemKeyDeal(facadeURL, linkType);
            // System variables are replaced first, so any brackets they produce also take part in
            // the placeholder pass below.
            strBrief = skd.DealString(strBrief);

            ArrayList alSZBrief = new ArrayList();
            // Each bracketed name is collected by splitting on [ and keeping the text before the
            // next ]. Text outside brackets and pieces without a ] are ignored, as is an unclosed
            // [.
            foreach (string strBriefSz in strBrief.Split('['))
            {

                string[] strSzFieldType = strBriefSz.Split(']');
                if (strSzFieldType.Length > 1)
                {
                    alSZBrief.Add(strSzFieldType[0]);
                }
            }
            // With no placeholders or no bill rows the brief is returned with its brackets
            // unchanged.
            if (alSZBrief.Count > 0 && dtBrief.Rows.Count > 0)
            {
                for (int i = 0; i < alSZBrief.Count; i++)
                {
                    // A START: prefix, matched in any case, is replaced by the column's minimum
                    // over all bill rows. The length test requires at least one character after
                    // the prefix.
                    if (alSZBrief[i].ToString().Length > 6 &&
                        alSZBrief[i].ToString().ToUpper().Substring(0, 6) == "START:")
                    {
                        string strField = alSZBrief[i].ToString();
                        string strValue = "";

                        strField = strField.Replace("START:", "");
                        // Example: [START:BillDate] over rows dated the 3rd, 1st and 5th becomes
                        // the value of the 1st, formatted by ToString.
                        strValue = dtBrief.Compute("MIN(" + strField + ")", "").ToString();

                        strBrief = strBrief.Replace("[" + alSZBrief[i] + "]", strValue);
                    }
                    else if (alSZBrief[i].ToString().Length > 4 &&
                        alSZBrief[i].ToString().ToUpper().Substring(0, 4) == "END:")
                    {
                        string strField = alSZBrief[i].ToString();
                        string strValue = "";

                        strField = strField.Replace("END:", "");
                        // An END: prefix takes the column's maximum instead, so [START:x]-[END:x]
                        // renders the range of x across the bill.
                        strValue = dtBrief.Compute("MAX(" + strField + ")", "").ToString();

                        strBrief = strBrief.Replace("[" + alSZBrief[i] + "]", strValue);
                    }
                    else
                    {
                        // Any other placeholder is a plain column name and is filled from the
                        // first bill row. An unknown column throws here, and this method does not
                        // catch it, so the caller's catch handles it.
                        strBrief = strBrief.Replace("[" + alSZBrief[i] + "]",
                                                    dtBrief.Rows[0][alSZBrief[i].ToString()].ToString());
                    }
                }
            }
            return strBrief;
        }

        /// <summary>
        /// 返回单据字段树值
        /// </summary>
        private string GetBillValue(string SelectFieldName, string FieldName, string FieldValue)
        {
            // Runs a select of SelectFieldName against tmpTable, filtered by FieldName =
            // FieldValue when FieldName is non-empty, and returns the first column of the first
            // row as text.
            string strVal = "";
            if (SelectFieldName.Length == 0)
            {
                // An empty expression returns an empty string without querying.
                strVal = "";
                return strVal;
            }
            DataSet dz = new DataSet();
            string strSQL = "";
            if (FieldName.Length == 0)
            {
                strSQL = "Select " + SelectFieldName + " From " + tmpTable;
            }
            else
            {
                strSQL = "Select " + SelectFieldName + " From " + tmpTable + " Where " + FieldName + "='"
                       + QuoteValue(FieldValue) + "'";
            }
            htVoucher = new Hashtable();
            htVoucher["DataCenterID"] = dataCenterID;
            htVoucher["SQL"] = strSQL;

            dz = objSystem.DoPostBack("Voucher", PublicString.UserGuid,
                    "GetDataSet", htVoucher) as DataSet;
            // When no rows match, the empty string set above is returned.
            if (dz.Tables[0].Rows.Count > 0)
            {
                strVal = dz.Tables[0].Rows[0][0].ToString();
            }

            return strVal;
        }

        /// <summary>
        /// Marks obj as used by setting Item to 1. If the fixed-field text is non-empty after
        /// placeholder substitution, it is stored on obj and the item adds nothing to the query.
        /// Otherwise the item's field and its AisID (as a literal aliased FAISID) are appended to
        /// the shared strSelect, and its field to strGroupBy. blFirst decides whether a comma is
        /// needed: for example, a first item adds "CustID,'3' AS FAISID " and later items add
        /// ",DeptID,'5' AS FAISID ".
        /// </summary>
        private void SetObjValue(string strFixedField, int objType, ref ObjValue obj, ref bool blFirst)
        {
            strFixedField = ReplaceFixedField(strFixedField);
            obj.Item = 1;
            if (strFixedField.Length > 0)
            {
                obj.FixedField = strFixedField;
                return;
            }

            if (blFirst)
            {
                strSelect = strSelect + obj.Field + ",'" + obj.AisID
                            + "' AS FAISID ";
                strGroupBy = strGroupBy + obj.Field;
                blFirst = false;
            }
            else
            {
                strSelect = strSelect + "," + obj.Field + ",'" + obj.AisID + "' AS FAISID ";
                strGroupBy = strGroupBy + "," + obj.Field;
            }
        }

        /// <summary>
        /// Handles each registration row in two steps. The FAcctID value (1 to 11) selects which
        /// AuxItem receives FAISID as its AisID and AisName, with -1 and an empty name when FAISID
        /// is blank. The FVchID value (1 to 11) then selects which AuxItem is passed to
        /// SetObjValue. Values outside 1 to 11 are ignored by either switch. The result is the
        /// final blFirst, which is still true when no item was appended to strSelect.
        /// </summary>
        private bool CreateObjSelect(DataTable regObj)
        {
            bool blFirst = true;
            string strFixedField = "";
            for (int i = 0; i < regObj.Rows.Count; i++)
            {
                strFixedField = regObj.Rows[i]["FFixed"].ToString();
                // This switch keys on FAcctID while the one below keys on FVchID, so one row can
                // set the ID of one slot and register a different slot.
                switch (regObj.Rows[i]["FAcctID"].ToString())
                {
                    case "1":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem1.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem1.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem1.AisID = "-1";
                            AuxItem1.AisName = "";
                        }
                        break;
                    case "2":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem2.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem2.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem2.AisID = "-1";
                            AuxItem2.AisName = "";
                        }
                        break;
                    case "3":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem3.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem3.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem3.AisID = "-1";
                            AuxItem3.AisName = "";
                        }
                        break;
                    case "4":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem4.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem4.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem4.AisID = "-1";
                            AuxItem4.AisName = "";
                        }
                        break;
                    case "5":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem5.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem5.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem5.AisID = "-1";
                            AuxItem5.AisName = "";
                        }
                        break;
                    case "6":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem6.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem6.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem6.AisID = "-1";
                            AuxItem6.AisName = "";
                        }
                        break;
                    case "7":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem7.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem7.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem7.AisID = "-1";
                            AuxItem7.AisName = "";
                        }
                        break;
                    case "8":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem8.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem8.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem8.AisID = "-1";
                            AuxItem8.AisName = "";
                        }
                        break;
                    case "9":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem9.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem9.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem9.AisID = "-1";
                            AuxItem9.AisName = "";
                        }
                        break;
                    case "10":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem10.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem10.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem10.AisID = "-1";
                            AuxItem10.AisName = "";
                        }
                        break;
                    case "11":
                        if (regObj.Rows[i]["FAISID"].ToString().Length > 0)
                        {
                            AuxItem11.AisID = regObj.Rows[i]["FAISID"].ToString();
                            AuxItem11.AisName = regObj.Rows[i]["FAISID"].ToString();
                        }
                        else
                        {
                            AuxItem11.AisID = "-1";
                            AuxItem11.AisName = "";
                        }
                        break;
                }

                // Every call shares the same blFirst through ref, so only the first non-fixed item
                // among all rows is written without a leading comma.
                switch (regObj.Rows[i]["FVchID"].ToString())
                {
                    case "1":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem1, ref blFirst);
                        break;
                    case "2":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem2, ref blFirst);
                        break;
                    case "3":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem3, ref blFirst);
                        break;
                    case "4":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem4, ref blFirst);
                        break;
                    case "5":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem5, ref blFirst);
                        break;
                    case "6":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem6, ref blFirst);
                        break;
                    case "7":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem7, ref blFirst);
                        break;
                    case "8":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem8, ref blFirst);
                        break;
                    case "9":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem9, ref blFirst);
                        break;
                    case "10":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem10, ref blFirst);
                        break;
                    case "11":
                        SetObjValue(strFixedField, int.Parse(regObj.Rows[i]["FVchID"].ToString()), ref AuxItem11, ref blFirst);
                        break;

                }
            }
            return blFirst;
        }

        /// <summary>
        /// 替换固定字段
        /// </summary>
        private string ReplaceFixedField(string strFixedField)
        {
            // Each {key} in the text is replaced with its value from FixedFieldTable; for example
            // {OrgID} becomes the value stored under OrgID. Hashtable order is not defined, so a
            // value that itself contains another key's placeholder may or may not be expanded.
            string FixField = strFixedField;
            foreach (DictionaryEntry de in FixedFieldTable)
            {
                FixField = FixField.Replace("{" + de.Key.ToString() + "}", de.Value.ToString());
            }
            return FixField;
        }
    }
}
