/*
 * Turns the summarized rows of a bill table into SQL insert statements for one voucher and appends
 * them to the caller's arySQL list, while adding each row's amounts into the caller's debit or
 * credit totals through ref parameters. Three variants share this shape: CreateBillSumInfo1 writes
 * one VoucherDetail line for the whole table plus one VOUCHERITEM per row; CreateBillSumInfo0
 * sorts by the account-code column and starts a new detail line each time the code changes;
 * CreateBillSumInfo hands statement building to VoucherMakeDeal. Each variant first loads the rows
 * of tmpTable through objSystem.DoPostBack, replacing the htVoucher field. intEntryID is advanced
 * once for every detail statement produced, so the caller's next detail number follows on.
 */
using System;
using System.Collections;
using System.Data;
using Romens.Common;
using Romens.RCP.NET;
using DataTable = System.Data.DataTable;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmVoucherMake : Romens.Common.Win.FormBase
    {
        /// <summary>
        /// Builds a single detail line for all qualifying rows: each row becomes an item that
        /// points at one shared detail Guid, and the detail's Amount and CurrencyAmount are the
        /// sums of the rows' HZ and ForHZ. The detail statement is appended after all its items and
        /// is written even when no row qualifies, in which case it carries orgExp as its remark,
        /// strAccountGuid as its account and zero amounts.
        /// </summary>
        private void CreateBillSumInfo1(DataRow dtVchTempRow, DataTable dtBillSum, string orgExp, string fieldName, string fieldValue, double dblSumJe, string strQuantityText, double dblSL, double dblPrice, bool hasNextAccount, ref int intEntryID, bool blDC, string strAccountGuid, ref System.Collections.ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, string strBillSettle, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
        {
            string sqlString = "";
            // One Guid for the whole call, written as VOUCHERDETAILGUID on every item and as Guid
            // on the single detail, which is how the items link to their detail line.
            string strGuid = System.Guid.NewGuid().ToString();

            string strBrief = orgExp;
            string strAccount = strAccountGuid;
            // Running totals of HZ and ForHZ over the rows that pass the filter; they become the
            // detail's Amount and CurrencyAmount once the loop ends.
            double dblHzJe = 0;
            double dblForHzJe = 0;
            int itemNo = 0;
            DataTable dtSourceTable = new DataTable();
            string strWhere = "";
            // An empty fieldName means no filter, so every row of tmpTable is loaded; otherwise
            // single quotes in fieldValue are doubled and a null fieldValue is matched as an empty
            // string.
            if (fieldName.Length > 0)
            {
                strWhere = " Where " + fieldName + "='" + (fieldValue ?? "").Replace("'", "''") + "'";
            }
            sqlString = "Select * From " + tmpTable + strWhere;
            htVoucher = new Hashtable();
            htVoucher["DataCenterID"] = dataCenterID;
            htVoucher["SQL"] = sqlString;
            // The loaded source rows are used only by GetBrief, to fill remark placeholders that
            // the bill-sum columns cannot supply.
            dtSourceTable = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", htVoucher) as System.Data.DataTable;
            string aisid = "";
            // Defaults for any database other than Oracle: OPTDATE is the literal null when
            // dteBill is blank, and item Guids come from the server's newid().
            string strOptDate = "null";
            string strvchguid = "newid()";
            // Oracle takes the dteBill text through to_date with a yyyy-MM-dd mask and creates
            // item Guids with sys_guid() instead.
            if (dataCenterType.ToUpper() == "ORACLE")
            {
                if (dteBill.Trim().Length > 0)
                {
                    strOptDate = "to_date('" + dteBill + "','yyyy-MM-dd')";
                }
                strvchguid = "sys_guid()";
            }
            else
            {
                if (dteBill.Trim().Length > 0)
                {
                    strOptDate = "'" + dteBill + "'";
                }
            }
            string strCurrencyCode = "";
            // Falls back to a rate of 1 when neither the bill-sum table nor the template row has a
            // 汇率 column.
            string ex_rate = "1";//默认值
            string unitCode = "";
            for (int i = 0; i < dtBillSum.Rows.Count; i++)
            {
                // A row is used when there is no lower-level account, or when its account-code
                // column for the current FENTRYID holds a value; rows with a DBNull code are
                // skipped when hasNextAccount is true.
                if (!hasNextAccount || dtBillSum.Rows[i]["科目编码" + FENTRYID.ToString()] != System.DBNull.Value)
                {
                    // The first of FAISID, FAISID1, FAISID2 and FAISID3 that exists and is not
                    // "-1" becomes the item's FAISID value; "-1" counts as empty, so the search
                    // moves on to the next column.
                    if (dtBillSum.Columns.Contains("FAISID"))
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID1") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID1"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID2") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID2"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID3") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID3"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    // Gathers every name written between square brackets in orgExp. For "Sale
                    // [Cust] no [BillNo]", splitting on '[' gives "Sale ", "Cust] no " and
                    // "BillNo]"; only the pieces that contain ']' are kept, which leaves Cust and
                    // BillNo.
                    var aryField = new ArrayList();
                    strBrief = orgExp;
                    var parts = strBrief.Split('[');
                    foreach (var part in parts)
                    {
                        var keys = part.Split(']');
                        if (keys.Length > 1)
                        {
                            aryField.Add(keys[0]);
                        }
                    }
                    // Replaces each placeholder that matches a bill-sum column with that row's
                    // value; placeholders with no matching column stay in the text for GetBrief to
                    // resolve against the source rows.
                    for (int j = 0; j < aryField.Count; j++)//遍历匹配表头表体字段
                    {
                        if (dtBillSum.Columns.Contains(aryField[j].ToString()))
                        {
                            strBrief = strBrief.Replace("[" + aryField[j] + "]", dtBillSum.Rows[i][aryField[j].ToString()].ToString());
                        }
                    }
                    strBrief = GetBrief(strBrief, fieldName, fieldValue, dtSourceTable);
                    // GetObj is called with the current row before the insert below reads
                    // strDeptID, strSuperID, strCustID, strItemID1–5, strCashFlow and AuxItem1–11,
                    // so that the row's values are in place.
                    GetObj(dtBillSum.Rows[i], Convert.ToInt32(dtVchTempRow["FEntryID"]));
                    dblSumJe = Convert.ToDouble(dtBillSum.Rows[i]["HZ"]);
                    dblForSumJe = Convert.ToDouble(dtBillSum.Rows[i]["ForHZ"]);
                    // HZ and ForHZ are added up for every qualifying row, including rows with a
                    // zero amount, so the detail totals always equal the sum of the rows.
                    dblHzJe = dblHzJe + dblSumJe;
                    dblForHzJe = dblForHzJe + dblForSumJe;
                    // When no quantity text is given, quantity is zero, which in turn forces the
                    // unit price to zero below.
                    if (strQuantityText.Length > 0)
                    {
                        dblSL = Convert.ToDouble(dtBillSum.Rows[i]["SlHZ"]);
                    }
                    else
                    {
                        dblSL = 0;
                    }
                    strAccount = hasNextAccount ? dtBillSum.Rows[i]["科目编码" + FENTRYID.ToString()].ToString() : strAccountGuid;
                    if (dblSL == 0)
                    {
                        dblPrice = 0;
                    }
                    else
                    {
                        // Unit price is amount over quantity, rounded to six decimals: an amount
                        // of 100 with a quantity of 3 gives 33.333333. A zero quantity gives a
                        // price of 0 rather than a division.
                        dblPrice = System.Math.Round(dblSumJe / dblSL, 6);
                    }
                    // Currency, rate and unit carry over from earlier rows when a column is
                    // absent, and the values left after the loop go into the detail line unless
                    // the template row overrides them.
                    if (dtBillSum.Columns.Contains("币别"))
                    {
                        strCurrencyCode = dtBillSum.Rows[i]["币别"].ToString();
                    }
                    if (dtBillSum.Columns.Contains("汇率"))
                    {
                        ex_rate = dtBillSum.Rows[i]["汇率"].ToString();
                    }
                    if (dtBillSum.Columns.Contains("计量单位"))
                    {
                        unitCode = dtBillSum.Rows[i]["计量单位"].ToString();
                    }
                    // itemNo is increased before the zero-amount check, so a row with an amount of
                    // zero still uses up a number and the ITEMNO values can have gaps.
                    itemNo++;
                    // Only non-zero amounts produce an item statement; the debit or credit totals
                    // below are still updated for zero rows.
                    if (dblSumJe != 0)
                    {
                        sqlString = "INSERT INTO VOUCHERITEM(GUID,VOUCHERGUID,VOUCHERDETAILGUID,ACCOUNTGUID,DEPARTMENTGUID,SUPPLIERGUID,CUSTOMERGUID,EMPLOYEEGUID,MATERIELGUID,ITEMGUID,CURRENCYGUID,DIRECTION,QUANTITY,UNITPRICE,AMOUNT,RATE,MeasureUnit,CURRENCYAMOUNT,OPTDATE,OPTNO,OPTMAN,BILLNO,OPTCHECK,SETTLETYPEGUID,SETTLENO,BANKCHECK,ITEMNO,ACCOUNTCLASS1,ACCOUNTCLASS2,ACCOUNTCLASS3,ACCOUNTCLASS4,ACCOUNTCLASS5,CASHFLOWGUID,FAISID,FAISID1,FAISID2,FAISID3,FAISID4,FAISID5,FAISID6,FAISID7,FAISID8,FAISID9,FAISID10,FAISID11,ACCOUNTCLASSNAME1,ACCOUNTCLASSNAME2,ACCOUNTCLASSNAME3,ACCOUNTCLASSNAME4,ACCOUNTCLASSNAME5,ACCOUNTCLASSNAME6,ACCOUNTCLASSNAME7,ACCOUNTCLASSNAME8,ACCOUNTCLASSNAME9,ACCOUNTCLASSNAME10) VALUES(" + strvchguid + ",'"
                        + voucherGuid + "','" + strGuid + "','" + strAccount + "','" + strDeptID + "','" + strSuperID + "','"
                        + strCustID + "','" + strEmpID + "','" + strMaterielID + "','','" + strCurrencyCode.Replace("'", "''") + "'," + (blDC ? 1 : 0)
                        + "," + dblSL + "," + dblPrice + ",'" + dblSumJe + "','" + ex_rate.Replace("'", "''") + "','"
                        + unitCode.Replace("'", "''") + "'," + dblForSumJe + "," + strOptDate
                        + ",NULL,NULL,NULL,NULL,'" + strBillSettle + "',NULL,NULL," + itemNo + ",'"
                        + strItemID1 + "','" + strItemID2 + "','" + strItemID3 + "','" + strItemID4 + "','" + strItemID5 + "','" + strCashFlow + "','"
                        + aisid + "','" + AuxItem1.AisID + "','" + AuxItem2.AisID + "','" + AuxItem3.AisID + "','" + AuxItem4.AisID + "','" + AuxItem5.AisID + "','" + AuxItem6.AisID + "','" + AuxItem7.AisID + "','" + AuxItem8.AisID + "','" + AuxItem9.AisID + "','" + AuxItem10.AisID + "','" + AuxItem11.AisID + "','" +
                        AuxItem1.AisName + "','" + AuxItem2.AisName + "','" + AuxItem3.AisName + "','" + AuxItem4.AisName + "','" + AuxItem5.AisName + "','" + AuxItem6.AisName + "','" + AuxItem7.AisName + "','" + AuxItem8.AisName + "','" + AuxItem9.AisName + "','" + AuxItem10.AisName + "')";
                        arySQL.Add(sqlString);
                    }

                    // blDC decides which of the caller's totals the amounts go into: true adds to
                    // the Jf (debit) totals, false adds to the Df (credit) totals.
                    if (blDC)
                    {
                        dblJfje = dblJfje + dblSumJe;
                        dblForJfje = dblForJfje + dblForSumJe;
                        dblJfsl = dblJfsl + dblSL;
                    }
                    else
                    {
                        dblDfje = dblDfje + dblSumJe;
                        dblForDfje = dblForDfje + dblForSumJe;
                        dblDfsl = dblDfsl + dblSL;
                    }
                }
            }
            // Currency, rate and unit from the template row, when it has those columns, take
            // precedence for the detail line over the values left by the last bill row.
            if (dtVchTempRow.Table.Columns.Contains("币别"))
            {
                strCurrencyCode = dtVchTempRow["币别"].ToString();
            }
            if (dtVchTempRow.Table.Columns.Contains("汇率"))
            {
                ex_rate = dtVchTempRow["汇率"].ToString();
            }
            if (dtVchTempRow.Table.Columns.Contains("计量单位"))
            {
                unitCode = dtVchTempRow["计量单位"].ToString();
            }
            string paperNo = dtVchTempRow.Table.Columns.Contains("票据号") ? dtVchTempRow["票据号"].ToString() : String.Empty;
            // The bill-paper date is written as yyyy-MM-dd text, or as an empty string when the
            // column is missing or holds DBNull.
            string paperDate = (dtVchTempRow.Table.Columns.Contains("票据日期") && dtVchTempRow["票据日期"] != DBNull.Value ? Convert.ToDateTime(dtVchTempRow["票据日期"]).ToString("yyyy-MM-dd") : String.Empty);
            {
                // Quantity and UnitPrice are written as 0 on this summed detail line; the remark
                // and account are the ones left by the last qualifying row.
                sqlString = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,CURRENCYGUID,Amount "
                   + ",Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,SupplierGuid,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid"
                   + ",PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,SETTLETYPEGUID,OPTDATE,AcceptanceBillCode,AcceptanceBillDate)"
                   + " Values('" + strGuid + "','" + voucherGuid + "','" + intEntryID + "','" + strBrief.Replace("'", "''") + "','" + strAccount + "','" + (blDC ? 1 : 0) + "','" + dblForHzJe + "','" + strCurrencyCode.Replace("'", "''") + "','" + dblHzJe + "','" + ex_rate.Replace("'", "''") + "','" + unitCode.Replace("'", "''") + "',0,0,'"
                   + strItemID1 + "','" + strItemID2 + "','" + strSuperID + "','" + strCustID + "','" + strDeptID + "','" + strEmpID + "','" + strMaterielID + "'"
                   + ",'','',null,'" + (blDC ? 0 : dblHzJe) + "','" + (blDC ? dblHzJe : 0) + "','" + strBillSettle + "'," + strOptDate + ",'" + paperNo.Replace("'", "''") + "','" + paperDate + "')";
            }

            arySQL.Add(sqlString);
            // Exactly one detail statement is produced per call, so the entry number goes up by
            // one.
            intEntryID = intEntryID + 1;
        }

        /// <summary>
        /// Writes one detail line per distinct account code. Sorting the view by the account-code
        /// column puts rows with the same code next to each other. The first row of each run writes
        /// the detail, whose totals come from every row with that code, and then every row writes
        /// an item that points at that detail's Guid.
        /// </summary>
        private void CreateBillSumInfo0(DataRow dtVchTempRow, DataTable dtBillSum, string orgExp, string fieldName, string fieldValue, double dblSumJe, string strQuantityText, double dblSL, double dblPrice, bool hasNextAccount, ref int intEntryID, bool blDC, string strAccountGuid, ref System.Collections.ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, string strBillSettle, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
        {
            string sqlString = "";
            string strAccount = strAccountGuid;
            string strBrief = orgExp;

            string strGuid = System.Guid.NewGuid().ToString();

            int itemNo = 0;
            double dblHzJe = 0;
            double dblForHzJe = 0;
            // The sort is what makes each account code a single run of rows; without it a code
            // that appears again later would start a second detail line.
            dtBillSum.DefaultView.Sort = "科目编码" + FENTRYID.ToString();
            var oldKm = "";
            DataTable dtSourceTable = new DataTable();
            string strWhere = "";
            if (fieldName.Length > 0)
            {
                strWhere = " Where " + fieldName + "='" + (fieldValue ?? "").Replace("'", "''") + "'";
            }
            sqlString = "Select * From " + tmpTable + strWhere;
            htVoucher = new Hashtable();
            htVoucher["DataCenterID"] = dataCenterID;
            htVoucher["SQL"] = sqlString;
            dtSourceTable = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", htVoucher) as System.Data.DataTable;
            string aisid = "";
            string strOptDate = "null";
            string strvchguid = "newid()";
            // Unlike CreateBillSumInfo1, the database type here is read from
            // PublicString.OperatorInfo rather than from dataCenterType.
            if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")
            {
                if (dteBill.Trim().Length > 0)
                {
                    strOptDate = "to_date('" + dteBill + "','yyyy-MM-dd')";
                }
                strvchguid = "sys_guid()";
            }
            else
            {
                if (dteBill.Trim().Length > 0)
                {
                    strOptDate = "'" + dteBill + "'";
                }
            }
            // The loop walks the sorted DefaultView, so i indexes view order; drBillSum below is
            // the underlying row for that view position.
            for (int i = 0; i < dtBillSum.DefaultView.Count; i++)
            {
                //科目编码为空且有明细科目则不生成凭证
                if (!hasNextAccount || dtBillSum.DefaultView[i]["科目编码" + FENTRYID.ToString()] != System.DBNull.Value)
                {
                    if (dtBillSum.Columns.Contains("FAISID"))
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID1") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID1"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID2") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID2"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    if (dtBillSum.Columns.Contains("FAISID3") && aisid.Length == 0)
                    {
                        aisid = dtBillSum.DefaultView[i]["FAISID3"].ToString();
                        if (aisid == "-1")
                        {
                            aisid = "";
                        }
                    }
                    var drBillSum = dtBillSum.DefaultView[i].Row;

                    var aryField = new ArrayList();
                    strBrief = orgExp;
                    var parts = strBrief.Split('[');
                    foreach (var part in parts)
                    {
                        var keys = part.Split(']');
                        if (keys.Length > 1)
                        {
                            aryField.Add(keys[0]);
                        }
                    }
                    for (int j = 0; j < aryField.Count; j++)//遍历匹配表头表体字段
                    {
                        if (dtBillSum.Columns.Contains(aryField[j].ToString()))
                        {
                            strBrief = strBrief.Replace("[" + aryField[j] + "]", drBillSum[aryField[j].ToString()].ToString());
                        }
                    }

                    strBrief = GetBrief(strBrief, fieldName, fieldValue, dtSourceTable);
                    strAccount = hasNextAccount ? drBillSum["科目编码" + FENTRYID.ToString()].ToString() : strAccountGuid;
                    GetObj(drBillSum, Convert.ToInt32(dtVchTempRow["FEntryID"]));
                    dblSumJe = Convert.ToDouble(drBillSum["HZ"]);
                    dblForSumJe = Convert.ToDouble(drBillSum["ForHZ"]);
                    if (strQuantityText.Length > 0)
                    {
                        dblSL = Convert.ToDouble(drBillSum["SlHZ"]);
                    }
                    else
                    {
                        dblSL = 0;
                    }
                    if (dblSL == 0)
                    {
                        dblPrice = 0;
                    }
                    else
                    {
                        dblPrice = System.Math.Round(dblSumJe / dblSL, 6);
                    }
                    // Currency, rate and unit are reset for each row, so a missing column leaves
                    // the default value rather than the value from an earlier row.
                    string strCurrencyCode = ""; string ex_rate = "1"; string unitCode = "";
                    if (dtBillSum.Columns.Contains("币别"))
                    {
                        strCurrencyCode = dtBillSum.DefaultView[i]["币别"].ToString();
                    }
                    if (dtBillSum.Columns.Contains("汇率"))
                    {
                        ex_rate = dtBillSum.DefaultView[i]["汇率"].ToString();
                    }
                    if (dtBillSum.Columns.Contains("计量单位"))
                    {
                        unitCode = dtBillSum.DefaultView[i]["计量单位"].ToString();
                    }
                    // A change of account code starts a new detail line. With sorted rows A, A, B
                    // and HZ values 10, 20, 5, the first A row writes a detail of 30 with items 1
                    // and 2, and the B row writes a detail of 5 with item 1.
                    if (oldKm != drBillSum["科目编码" + FENTRYID.ToString()].ToString())//科目相等的情况处理
                    {
                        oldKm = drBillSum["科目编码" + FENTRYID.ToString()].ToString();

                        // A fresh Guid for each account group, so the items that follow link to
                        // this group's detail and not to the previous one.
                        strGuid = System.Guid.NewGuid().ToString();

                        itemNo = 0;
                        dblHzJe = 0;
                        dblForHzJe = 0;
                        // The group total is computed separately over every row in dtBillSum with
                        // the same code, because the detail statement has to be built at the first
                        // row of the run, before the remaining rows have been visited.
                        var dvAccount = new DataView(dtBillSum);
                        dvAccount.RowFilter = "科目编码" + FENTRYID.ToString() + "='" + oldKm + "'";
                        for (var p = 0; p < dvAccount.Count; p++)
                        {
                            dblHzJe = dblHzJe + Convert.ToDouble(dvAccount[p]["HZ"].ToString());
                            dblForHzJe = dblForHzJe + Convert.ToDouble(dvAccount[p]["ForHZ"].ToString());
                        }

                        string paperNo = dtBillSum.Columns.Contains("票据号") ? drBillSum["票据号"].ToString() : String.Empty;
                        string paperDate = (dtBillSum.Columns.Contains("票据日期") && drBillSum["票据日期"] != DBNull.Value ? Convert.ToDateTime(drBillSum["票据日期"]).ToString("yyyy-MM-dd") : String.Empty);
                        // The remark, account, quantity, price, currency and bill-paper values
                        // written on this detail line come from the first row of the group.
                        sqlString = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,CURRENCYGUID,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,SupplierGuid,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,SETTLETYPEGUID,OPTDATE,AcceptanceBillCode,AcceptanceBillDate)"
                        + " Values('" + strGuid + "','" + voucherGuid + "','"
                        + intEntryID + "','" + strBrief.Replace("'", "''") + "','"
                        + strAccount + "','" + (blDC ? 1 : 0) + "','" + dblForHzJe + "','" + strCurrencyCode.Replace("'", "''") + "','" + dblHzJe + "','" + ex_rate.Replace("'", "''") + "','" + unitCode.Replace("'", "''") + "'," + dblSL + "," + dblPrice + ",'"
                        + strItemID1 + "','" + strItemID2 + "','" + strSuperID + "','" + strCustID + "','" + strDeptID + "','" + strEmpID + "','" + strMaterielID + "'"
                        + ",'','',null,'" + (blDC ? 0 : dblHzJe) + "','" + (blDC ? dblHzJe : 0) + "','"
                        + strBillSettle + "'," + strOptDate + ",'" + paperNo.Replace("'", "''") + "','" + paperDate + "')";
                        arySQL.Add(sqlString);
                        intEntryID = intEntryID + 1;
                    }
                    // itemNo restarts at 0 for each group and is increased before the zero-amount
                    // check, so items are numbered 1, 2 and onward within their detail line.
                    itemNo += 1;
                    if (dblSumJe != 0)
                    {
                        sqlString = "INSERT INTO VOUCHERITEM(GUID,VOUCHERGUID,VOUCHERDETAILGUID,ACCOUNTGUID,DEPARTMENTGUID,SUPPLIERGUID,CUSTOMERGUID,EMPLOYEEGUID,MATERIELGUID,ITEMGUID,CURRENCYGUID,DIRECTION,QUANTITY,UNITPRICE,AMOUNT,RATE,MeasureUnit,CURRENCYAMOUNT,OPTDATE,OPTNO,OPTMAN,BILLNO,OPTCHECK,SETTLETYPEGUID,SETTLENO,BANKCHECK,ITEMNO,ACCOUNTCLASS1,ACCOUNTCLASS2,ACCOUNTCLASS3,ACCOUNTCLASS4,ACCOUNTCLASS5,CASHFLOWGUID,FAISID,FAISID1,FAISID2,FAISID3,FAISID4,FAISID5,FAISID6,FAISID7,FAISID8,FAISID9,FAISID10,FAISID11,ACCOUNTCLASSNAME1,ACCOUNTCLASSNAME2,ACCOUNTCLASSNAME3,ACCOUNTCLASSNAME4,ACCOUNTCLASSNAME5,ACCOUNTCLASSNAME6,ACCOUNTCLASSNAME7,ACCOUNTCLASSNAME8,ACCOUNTCLASSNAME9,ACCOUNTCLASSNAME10) VALUES(" + strvchguid + ",'"
                        + voucherGuid + "','"
                        + strGuid + "','" + strAccount + "','" + strDeptID + "','" + strSuperID + "','"
                        + strCustID + "','" + strEmpID + "','" + strMaterielID + "','','" + strCurrencyCode.Replace("'", "''") + "'," + (blDC ? 1 : 0)
                        + "," + dblSL + "," + dblPrice + ",'" + dblSumJe + "','" + ex_rate.Replace("'", "''") + "','"
                        + unitCode.Replace("'", "''") + "'," + dblForSumJe + "," + strOptDate + ",NULL,NULL,NULL,NULL,'" + strBillSettle + "','',NULL," + itemNo
                        + ",'" + strItemID1 + "','" + strItemID2 + "','" + strItemID3 + "','" + strItemID4 + "','"
                        + strItemID5 + "','" + strCashFlow + "','" + aisid + "','" + AuxItem1.AisID + "','" + AuxItem2.AisID + "','" + AuxItem3.AisID + "','" + AuxItem4.AisID + "','" + AuxItem5.AisID + "','" + AuxItem6.AisID + "','" + AuxItem7.AisID + "','" + AuxItem8.AisID + "','" + AuxItem9.AisID + "','" + AuxItem10.AisID + "','" + AuxItem11.AisID + "','" + AuxItem1.AisName + "','" + AuxItem2.AisName + "','" + AuxItem3.AisName + "','" + AuxItem4.AisName + "','" + AuxItem5.AisName + "','" + AuxItem6.AisName + "','" + AuxItem7.AisName + "','" + AuxItem8.AisName + "','" + AuxItem9.AisName + "','" + AuxItem10.AisName + "')";
                        arySQL.Add(sqlString);
                    }
                    // As in CreateBillSumInfo1, the caller's totals are updated for every
                    // qualifying row, whether or not an item statement was written for it.
                    if (blDC)
                    {
                        dblJfje = dblJfje + dblSumJe;
                        dblForJfje = dblForJfje + dblForSumJe;
                        dblJfsl = dblJfsl + dblSL;
                    }
                    else
                    {
                        dblDfje = dblDfje + dblSumJe;
                        dblForDfje = dblForDfje + dblForSumJe;
                        dblDfsl = dblDfsl + dblSL;
                    }
                }
            }
        }

        /// <summary>
        /// Lets VoucherMakeDeal build the statements from the template row, the bill sums and the
        /// loaded source rows, then adds every row's HZ and ForHZ into the caller's debit or credit
        /// totals. Quantity totals are not touched by this variant.
        /// </summary>
        private void CreateBillSumInfo(DataRow dtVchTempRow, DataTable dtBillSum, string orgExp, string fieldName, string fieldValue, double dblSumJe, string strQuantityText, double dblSL, double dblPrice, bool hasNextAccount, ref int intEntryID, bool blDC, string strAccountGuid, ref System.Collections.ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, string strBillSettle, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
        {
            string sqlString = "";
            DataTable dtSourceTable = new DataTable();
            string strWhere = "";
            if (fieldName.Length > 0)
            {
                strWhere = " Where " + fieldName + "='" + (fieldValue ?? "").Replace("'", "''") + "'";
            }
            sqlString = "Select * From " + tmpTable + strWhere;
            htVoucher = new Hashtable();
            htVoucher["DataCenterID"] = dataCenterID;
            htVoucher["SQL"] = sqlString;
            dtSourceTable = objSystem.DoPostBack("Voucher", PublicString.UserGuid, "GetDataTable", htVoucher) as System.Data.DataTable;

            Hashtable param = new Hashtable();
            param.Add("VoucherGuid", voucherGuid);
            param.Add("Table", dtSourceTable);
            param.Add("StrDate", dteBill);
            // The current entry number is passed in so that the detail lines built by
            // VoucherMakeDeal can continue the caller's numbering.
            param.Add("DetailNo", intEntryID);
            VoucherMakeDeal deal = new VoucherMakeDeal(facadeURL, linkType, FixedFieldTable);
            ArrayList sqlList = deal.CreateSql(dtVchTempRow, dtBillSum, param);
            foreach (string s in sqlList)
            {
                arySQL.Add(s);
                // The entry number goes up once for each statement that starts with exactly
                // "Insert Into VoucherDetail"; the comparison is case-sensitive, so a detail
                // statement written in different casing would not advance the count.
                intEntryID += s.StartsWith("Insert Into VoucherDetail") ? 1 : 0;
            }
            dblSumJe = Convert.ToDouble(dtBillSum.Compute("Sum(HZ)", ""));
            dblForSumJe = Convert.ToDouble(dtBillSum.Compute("Sum(ForHZ)", ""));
            if (blDC)
            {
                dblJfje = dblJfje + dblSumJe;
                dblForJfje = dblForJfje + dblForSumJe;
            }
            else
            {
                dblDfje = dblDfje + dblSumJe;
                dblForDfje = dblForDfje + dblForSumJe;
            }
        }
    }
}
