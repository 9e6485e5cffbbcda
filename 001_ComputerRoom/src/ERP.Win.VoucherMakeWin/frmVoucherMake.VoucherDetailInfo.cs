/*
 * Builds voucher detail insert statements from a temporary table of bill data and adds them to a
 * caller-supplied list instead of running them. It first picks the grouping columns: currency,
 * rate and unit, from the body or header settings, plus bill number and date when the grid has
 * them. It then sums the foreign and local amount expressions, and the quantity if given, through
 * a server data set call. Each group it gets back becomes one VoucherDetail insert. The entry
 * number and the amount totals passed by ref keep counting across repeated calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Romens.Common;
using Romens.Common.Win;
using FarPoint.Win.Spread;

using Romens.RCP.NET;
using Romens.FinanceInterface;

namespace ERP.Win.VoucherMakeWin
{
    public partial class frmVoucherMake : FormBase
    {
#region 创建凭证数据详细信息

        /// <summary>
        /// blDC true adds the group amounts to the Jf totals and writes the amount into
        /// CreditAmount with DebitAmount zero; false does the reverse with the Df totals.
        /// </summary>
        private void CreateVoucherDetailInfo(bool blBillBody, string strQuantityText, string strForText, string strText, string fieldName, string fieldValue, double dblSumJe, double dblSL, double dblPrice, ref int intEntryID, string strExp, string strAccountGuid, bool blDC, ref System.Collections.ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
        {
            // With no foreign-currency expression, the local one is summed twice, so ForHz equals
            // Hz.
            if (strForText.Length == 0)
            {
                //没有外币的情况
                strForText = strText;
            }

            string strSQL, strField;

            strSQL = "";
            strField = "";

            //币别、汇率、计量单位
            //根据设置引用表头字段
            if (blBillBody)
            {
                //引用表体字段
                if (bbTableMX == "1")
                {
                    // The comma-joined list is used three times in the query: in the select list,
                    // in GROUP BY and in ORDER BY.
                    strField += strField.Length == 0 ? "币别" : ",币别";
                }
                if (hlTableMX == "1")
                {
                    strField += strField.Length == 0 ? "汇率" : ",汇率";
                }
                if (jldwTableMX == "1")
                {
                    strField += strField.Length == 0 ? "计量单位" : ",计量单位";
                }
            }
            else
            {
                //引用表头字段
                if (bbTable == "1")
                {
                    strField += strField.Length == 0 ? "币别" : ",币别";
                }
                if (hlTable == "1")
                {
                    strField += strField.Length == 0 ? "汇率" : ",汇率";
                }
                if (jldwTable == "1")
                {
                    strField += strField.Length == 0 ? "计量单位" : ",计量单位";
                }
            }

            //票据号、票据日期(单据上有时)
            DataTable dtBill = (blBillBody ? browGridDetail : browGrid).DataGrid.DataSource as DataTable;
            // Bill number and date are grouped only when the grid's data source is a DataTable
            // that has those columns; any other source skips both.
            if (dtBill != null && dtBill.Columns.Contains("票据号"))
            {
                strField += strField.Length == 0 ? "票据号" : ",票据号";
            }
            if (dtBill != null && dtBill.Columns.Contains("票据日期"))
            {
                strField += strField.Length == 0 ? "票据日期" : ",票据日期";
            }

            DataSet dsTemp = new DataSet();
            DataTable dtTemp;
            // With grouping columns, the query returns one row per distinct combination, so two
            // currencies give two detail lines; without them it returns a single total row.
            if (strField.Length > 0)
            {
                if (strQuantityText.Length > 0)
                {
                    // When fieldName is given, rows are filtered to fieldName equal to fieldValue,
                    // with quotes in the value doubled.
                    strSQL = "Select " + strField + ",ISNULL(Sum(" + strForText + "),0) As ForHz,ISNULL(Sum(" + strText + "),0) As Hz,Sum(" + strQuantityText + ") As SlHz From " + (blBillBody ? tmpTableMX : tmpTable) + (fieldName.Length > 0 ? " Where " + fieldName + " ='" + EscapeSql(fieldValue) + "'" : "") + " GROUP BY " + strField + " ORDER BY " + strField;
                }
                else
                {
                    strSQL = "Select " + strField + ",ISNULL(Sum(" + strForText + "),0) As ForHz,ISNULL(Sum(" + strText + "),0) As Hz From " + (blBillBody ? tmpTableMX : tmpTable) + (fieldName.Length > 0 ? " Where " + fieldName + " ='" + EscapeSql(fieldValue) + "'" : "") + " GROUP BY " + strField + " ORDER BY " + strField;
                }
            }
            else
            {
                if (strQuantityText.Length > 0)
                {
                    strSQL = "Select ISNULL(Sum(" + strForText + "),0) As ForHz,ISNULL(Sum(" + strText + "),0) As Hz,Sum(" + strQuantityText + ") As SlHz From " + (blBillBody ? tmpTableMX : tmpTable) + (fieldName.Length > 0 ? " Where " + fieldName + " ='" + EscapeSql(fieldValue) + "'" : "");
                }
                else
                {
                    strSQL = "Select ISNULL(Sum(" + strForText + "),0) As ForHz,ISNULL(Sum(" + strText + "),0) As Hz From " + (blBillBody ? tmpTableMX : tmpTable) + (fieldName.Length > 0 ? " Where " + fieldName + " ='" + EscapeSql(fieldValue) + "'" : "");
                }
            }

            // Oracle has no ISNULL, so every occurrence in the query is swapped for NVL.
            if (dataCenterType.ToUpper() == "ORACLE")
                strSQL = strSQL.Replace("ISNULL(", "NVL(");

            // The hashtable is replaced on each call and carries only the data center id and the
            // SQL to the server's GetDataSet handler.
            htVoucher = new System.Collections.Hashtable();
            htVoucher["DataCenterID"] = dataCenterID;
            htVoucher["SQL"] = strSQL;
            dsTemp = objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataSet", htVoucher) as DataSet;
            // Only the first table of the returned set is read.
            dtTemp = dsTemp.Tables[0];
            for (int j = 0; j < dtTemp.Rows.Count; j++)
            {
                dblSumJe = Convert.ToDouble(dtTemp.Rows[j]["HZ"]);
                dblForSumJe = Convert.ToDouble(dtTemp.Rows[j]["ForHZ"]);
                if (strQuantityText.Length == 0)
                {
                    dblSL = 0;
                }
                else
                {
                    dblSL = Convert.ToDouble(dtTemp.Rows[j]["SlHZ"]);
                }
                // Unit price is amount divided by quantity, rounded to six places; for example 100
                // / 3 gives 33.333333. A zero or absent quantity gives a price of 0 and avoids
                // dividing by zero.
                if (dblSL == 0)
                {
                    dblPrice = 0;
                }
                else
                {
                    dblPrice = Math.Round(dblSumJe / dblSL, 6);
                }
                // Both values are SQL expressions, not quoted data. Oracle gets to_date and
                // sys_guid(); other databases get a quoted date string and newid(). An empty
                // dteBill leaves OPTDATE as null.
                string strOraDate = "null";
                string strNewGuid = "newid()";
                if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")
                {
                    if (dteBill.Trim().Length > 0)
                    {
                        strOraDate = "to_date('" + dteBill + "','yyyy-MM-dd')";
                    }
                    strNewGuid = "sys_guid()";
                }
                else if (dteBill.Trim().Length > 0)
                {
                    strOraDate = "'" + dteBill + "'";
                }

                string strBB, strHL, strDWJLnull;

                strBB = "";
                // When rate is not a grouping column, the rate defaults to "1", while currency and
                // unit stay empty.
                strHL = "1";
                strDWJLnull = "";
                if (dtTemp.Columns.Contains("币别")) strBB = dtTemp.Rows[j]["币别"].ToString();
                if (dtTemp.Columns.Contains("汇率")) strHL = dtTemp.Rows[j]["汇率"].ToString();
                if (dtTemp.Columns.Contains("计量单位")) strDWJLnull = dtTemp.Rows[j]["计量单位"].ToString();

                string bjh, dd;

                bjh = (dtTemp.Columns.Contains("票据号")) ? dtTemp.Rows[j]["票据号"].ToString() : string.Empty;
                // A bill date is written as yyyy-MM-dd; a null date or a missing column gives an
                // empty string.
                dd = (dtTemp.Columns.Contains("票据日期") && dtTemp.Rows[j]["票据日期"] != DBNull.Value) ? Convert.ToDateTime(dtTemp.Rows[j]["票据日期"]).ToString("yyyy-MM-dd") : string.Empty;

                // DetailNo takes the current entry number. The class, supplier, customer,
                // department, employee and material ids come from form fields. PaymentMethodGuid
                // and CheckNumber are empty and CheckDate is null.
                strSQL = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,CurrencyGuid,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,SupplierGuid,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,OPTDATE,AcceptanceBillCode,AcceptanceBillDate) Values(" + strNewGuid + ",'" + voucherGuid + "','" + intEntryID.ToString() + "','" + EscapeSql(strExp) + "','" + strAccountGuid + "','" + (blDC ? 1 : 0) + "','" + dblForSumJe + "','" + EscapeSql(strBB) + "','" + dblSumJe + "','" + EscapeSql(strHL) + "','" + EscapeSql(strDWJLnull) + "'," + dblSL + "," + dblPrice + ",'" + strItemID1 + "','" + strItemID2 + "','" + strSuperID + "','" + strCustID + "','" + strDeptID + "','" + strEmpID + "','" + strMaterielID + "','','',null,'" + (blDC ? 0 : dblSumJe) + "','" + (blDC ? dblSumJe : 0) + "'," + strOraDate + ",'" + EscapeSql(bjh) + "','" + dd + "')";

                // The totals are updated per group, so each group's amounts count once on the side
                // chosen by blDC.
                if (blDC == true)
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
                // The entry number advances once per generated line, so the next call continues
                // the numbering; the statement is only queued in arySQL for the caller to run.
                intEntryID = intEntryID + 1;
                arySQL.Add(strSQL);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null is returned
        /// unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

    }
}
