/*
 * Builds the SQL insert statements that turn merged bill data into a voucher's detail lines and
 * their item lines. For each template entry row, CreateSql decides how to group the merged bill
 * table: by a per-entry account-code column, by the template's main-entry key columns, or not at
 * all. For each group it then calls CreateVoucherDetailSql for one VoucherDetail insert and
 * CreateVoucherItemSql for one VoucherItem insert per bill row, both sharing a fresh detail GUID.
 * Values are spliced into the statement text with single quotes doubled, and the statements are
 * returned as a list rather than executed. The fixed-field table given to the constructor fills
 * {key} placeholders in item values.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Romens.FinanceInterface;
using Romens.Common;
using Romens.RCP.NET;
using System.Text;
using System.Windows.Forms;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 生成凭证处理类
    /// </summary>
    public class VoucherMakeDeal
    {
        #region 变量　
        string facadeUrl;
        emLinkType linkType;
        /// <summary>
        /// Maps placeholder keys to replacement values. ReplaceFixedField substitutes each {key}
        /// with its value, so this table must be set before any item value containing '{' is
        /// processed.
        /// </summary>
        Hashtable FixedFieldTable;
        #endregion

        #region 构造函数
        public VoucherMakeDeal(string facadeUrl, emLinkType linkType,Hashtable fixedFieldTable)
        {       
            this.facadeUrl = facadeUrl;
            this.linkType = linkType;
            this.FixedFieldTable = fixedFieldTable;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 取得凭证摘要
        /// <param name="dtBillSum">经过合并处理后的单据数据表</param>
        /// <param name="rowIndex">当前处理的行的下标</param>
        /// <param name="strSummary">凭证摘要</param>
        /// </summary>
        /// <returns></returns>
        public string AssignSummary(DataTable dtBillSum, int rowIndex, string strSummary)
        {
            string summary = strSummary;

            string strTemp = RemoveBracket(strSummary);  //去除中括号

            // After brackets are stripped, the summary is split on commas to get candidate column
            // names. So "[A],[B]" with A = 1 and B = 2 becomes "1,2". Text such as "X[A]" strips
            // to "XA", which is not a column, so its placeholder stays unfilled.
            string[] strColArray = strTemp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);  //得到凭证摘要中的列
            for (int i = 0; i < strColArray.Length; i++)
            {
                if (dtBillSum.Columns.Contains(strColArray[i]))
                {
                    // Replace changes every occurrence of the bracketed name, using the value from
                    // row rowIndex.
                    summary = summary.Replace("[" + strColArray[i] + "]", dtBillSum.Rows[rowIndex][strColArray[i]].ToString());
                }
            }

            return summary;
            
            
        }

        /// <summary>
        /// Same substitution as the table overload, but reads from a single row. CreateSql uses it
        /// on each distinct group row.
        /// </summary>
        public string AssignSummary(DataRow row, string strSummary)
        {
            string summary = strSummary;

            string strTemp = RemoveBracket(strSummary);  //去除中括号

            string[] strColArray = strTemp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);  //得到凭证摘要中的列
            for (int i = 0; i < strColArray.Length; i++)
            {
                if (row.Table.Columns.Contains(strColArray[i]))
                {
                    summary = summary.Replace("[" + strColArray[i] + "]", row[strColArray[i]].ToString());
                }
            }

            return summary;
        }

        /// <summary>
        /// 去掉中括号
        /// </summary>
        /// <param name="strSummary"></param>
        /// <returns></returns>
        public string RemoveBracket(string strSummary)
        {
            // Removes every bracket, so "[A],[B]" becomes "A,B".
            string sReturn = strSummary.Replace("[", "");
            sReturn = sReturn.Replace("]", "");

            return sReturn;
        }

        /// <summary>
        /// 生成查询条件
        /// </summary>
        /// <param name="row"></param>
        /// <param name="strColArray"></param>
        /// <returns></returns>
        public string GetCondition(DataRow row, string[] strColArray)
        {
            // Builds a DataTable filter expression that joins one test per column with And. For
            // example, columns A and B holding x and DBNull give "A='x' And B Is Null". Single
            // quotes in values are doubled, but column names are inserted as written.
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < strColArray.Length; i++)
            {
                string value = row[strColArray[i]] == DBNull.Value ? " Is Null" : "='" + row[strColArray[i]].ToString().Replace("'", "''") + "'";
                if (i==0)
                    str.Append(strColArray[i] + value);
                else
                    str.Append(" And " + strColArray[i] + value);
            }

            return str.ToString();
        }

        /// <summary>
        /// 按照合并列合并数据表，数据表只能是表示记录集的表，不能为表示明细的表
        /// </summary>
        /// <param name="dtBillSum"></param>
        /// <param name="strColArray"></param>
        /// <returns></returns>
        public DataTable DataTableGroupBy(DataTable dtBillSum, string[] strColArray)
        {
            // SLHZ is optional. HZ and ForHZ are required, because they are summed
            // unconditionally.
            bool hasSLHZ = dtBillSum.Columns.Contains("SLHZ");
            decimal decSLHZ;
            // Clone copies only the schema, so each output row gets just the group columns and the
            // sums; every other column stays DBNull.
            DataTable dtTemp = dtBillSum.Clone();
            // Produces the distinct combinations of the group columns; each combination becomes
            // one output row.
            DataTable dtCombCol = dtBillSum.DefaultView.ToTable(true, strColArray);
            for (int i = 0; i < dtCombCol.Rows.Count; i++)
            {
                DataRow row = dtTemp.NewRow();
                foreach (string col in strColArray)
                    row[col] = dtCombCol.Rows[i][col];
                string strCondition=GetCondition(dtCombCol.Rows[i], strColArray);
                // Each sum covers the source rows that match this group's condition. For example,
                // rows with HZ 10 and 5 under A='x' give 15.
                decimal decHZ = Convert.ToDecimal(dtBillSum.Compute("sum(HZ)", strCondition).ToString());
                decimal decForHZ = Convert.ToDecimal(dtBillSum.Compute("sum(ForHZ)", strCondition).ToString());
                if (hasSLHZ)
                {
                    decSLHZ = Convert.ToDecimal(dtBillSum.Compute("sum(SLHZ)", strCondition).ToString());
                    row["SLHZ"] = decSLHZ;
                }
                row["HZ"] = decHZ;
                row["ForHZ"] = decForHZ;
                dtTemp.Rows.Add(row);
            }
            return dtTemp;
        }

        /// <summary>
        /// 生成凭证的Sql语句，返回ArrayList集合
        /// </summary>
        /// <param name="dtVchTempRow">凭证模版中的特定行</param>
        /// <param name="dtBillSum">在程序中经过合并处理的表</param>
        /// <param name="htTable">程序中传过来的参数表</param>
        /// <returns>返回ArrayList集合</returns>
        public ArrayList CreateSql(DataRow dtVchTempRow, DataTable dtBillSum, Hashtable htTable)
        {
            #region 得到参数值
            // The parameter table must supply VoucherGuid, DetailNo, StrDate and Table (the
            // fixed-field DataTable). Summary is written here and rewritten for each group.
            string voucherGuid = htTable["VoucherGuid"] as string;
            string accountID = dtVchTempRow["FAcctID"].ToString();
            int FEntryID = Convert.ToInt32(dtVchTempRow["FENTRYID"]);
            // HasNextAccount counts as set only for the exact string "1".
            bool hasNextAccount = dtVchTempRow["HasNextAccount"].ToString() == "1";

            string manyEntryKey = dtVchTempRow["FManyEntryKey"].ToString();  //主分录取值字段
            // Summary in htTable is shared state that CreateVoucherDetailSql reads back, which is
            // why the grouped branch overwrites it before each detail is built.
            htTable["Summary"] = dtVchTempRow["FHeadExpDesc"].ToString();
            #endregion

            ArrayList arrLSql = new ArrayList();  //生成的Sql语句集合
            #region 生成凭证的Sql语句处理过程
            string[] strGroupArray=null;  //组合条件数组
            ArrayList arrList=new ArrayList();  //存放一条具体的凭证记录的Sql语句的集合
            string[] manyEntryArray = null;  //记录主分录取值字段的集合
            #region 用来处理主分录取值字段
            // Grouping columns are chosen here. There are none when there is no main-entry key and
            // no sub-account. Otherwise the per-entry column 科目编码{FEntryID} comes first (when
            // HasNextAccount is "1"), followed by the key columns. For example, FEntryID 2 with
            // key "X,Y" gives 科目编码2, X, Y.
            if (string.IsNullOrEmpty(manyEntryKey))  //用来判断凭证模版borwser中“主分录取值字段”列中是否为空
            {
                if (hasNextAccount)  //如果提供下级科目
                {
                    strGroupArray = new string[1];
                    strGroupArray[0] = "科目编码" + FEntryID.ToString();
                }
            }
            else
            {
                manyEntryArray = manyEntryKey.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (hasNextAccount)  //如果提供下级科目
                {
                    strGroupArray = new string[manyEntryArray.Length + 1];
                    strGroupArray[0] = "科目编码" + FEntryID.ToString();
                    for (int i = 0; i < manyEntryArray.Length; i++)
                    {
                        strGroupArray[i+1] = manyEntryArray[i];
                    }
                }
                else
                {
                    strGroupArray = new string[manyEntryArray.Length];
                    for (int i = 0; i < manyEntryArray.Length; i++)
                    {
                        strGroupArray[i] = manyEntryArray[i];
                    }
                }
            }
            #endregion

            // DetailNo is the starting line number. It rises by one per group, but the incremented
            // value is neither written back to htTable nor returned.
            int detailNo = Convert.ToInt32(htTable["DetailNo"]);  //明细的分录号
            // With no grouping, all bill rows form one detail line, numbered detailNo.
            if (strGroupArray == null) //不以任何列进行组合，一条记录
            {
                string detailGuid = Guid.NewGuid().ToString();  //记录guid

                DataRow[] rows = dtBillSum.Select();
                arrList = this.CreateVoucherDetailSql(voucherGuid, detailGuid, accountID, dtVchTempRow, rows, htTable, detailNo);  //生成凭证明细Sql语句
                ArrayListAdd(arrLSql, arrList);

                arrList = this.CreateVoucherItemSql(voucherGuid, detailGuid, accountID, dtVchTempRow, rows, htTable);  //生成凭证明细项目Sql语句
                ArrayListAdd(arrLSql, arrList);

            }
            else  //以列进行组合
            {
                string summary = htTable["Summary"].ToString();
                // Each distinct combination of the group columns becomes one detail line with its
                // own GUID.
                DataTable dtTemp = dtBillSum.DefaultView.ToTable(true, strGroupArray);

                foreach (DataRow dr in dtTemp.Rows)
                {
                    string detailGuid = Guid.NewGuid().ToString();  //记录guid

                    // The group row holds only the group columns, so only those placeholders are
                    // filled here; CreateVoucherDetailSql fills the rest from the bill rows.
                    htTable["Summary"] = AssignSummary(dr, summary);

                    string strCondition = GetCondition(dr, strGroupArray);
                    // Selects the bill rows that belong to this group, using the generated filter.
                    DataRow[] rows = dtBillSum.Select(strCondition);

                    arrList = this.CreateVoucherDetailSql(voucherGuid, detailGuid, accountID, dtVchTempRow, rows, htTable, detailNo);  //生成凭证明细Sql语句
                    ArrayListAdd(arrLSql, arrList);

                    arrList = this.CreateVoucherItemSql(voucherGuid, detailGuid, accountID, dtVchTempRow, rows, htTable);  //生成凭证明细项目Sql语句
                    ArrayListAdd(arrLSql, arrList);

                    detailNo++;

                }
            }
            #endregion

            return arrLSql;
        }

        /// <summary>
        /// Appends every element of the second list to the first, keeping order, so the detail
        /// statement precedes its item statements.
        /// </summary>
        private void ArrayListAdd(ArrayList arrList1,ArrayList arrList2)
        {
            foreach (object obj in arrList2)
            {
                arrList1.Add(obj);
            }
        }

        /// <summary>
        /// 生成凭证明细的Sql语句
        /// </summary>
        /// <param name="voucherGuid"></param>
        /// <param name="accountID"></param>
        /// <param name="dtVchTempRow">凭证模版中的特定行</param>
        /// <param name="dtBillSumRows">在程序中经过合并处理的行集合</param>
        /// <param name="htTable">程序中传过来的参数表</param>
        /// <returns></returns>
        public ArrayList CreateVoucherDetailSql(string voucherGuid, string detailGuid, string accountID, DataRow dtVchTempRow, DataRow[] dtBillSumRows, Hashtable htTable,int detailNo)
        {
            try
            {
                // An empty group produces no statement.
                if (dtBillSumRows.Length == 0)
                    return new ArrayList();

                ArrayList arrList = new ArrayList();
                int FEntryID = Convert.ToInt32(dtVchTempRow["FEntryID"]);
                bool hasNextAccount = dtVchTempRow["HasNextAccount"].ToString() == "1";

                // FDC is true for "1" or "true" in any case. When true, HZ goes to CreditAmount
                // and Direction is 1; otherwise HZ goes to DebitAmount and Direction is 0.
                bool FDC = dtVchTempRow["FDC"].ToString().ToUpper() == "1" || dtVchTempRow["FDC"].ToString().ToUpper() == "TRUE";  //取值字段


                string sql = string.Empty;
                string strDate=string.Empty;
                double HZ = 0;  //合计
                double ForHZ = 0;  //合计
                double SLHZ = 0;  //数量合计  可能不存在此列，默认为0，这里是为了写成标准
                // The operation-date literal depends on the database type: to_date with yyyy-MM-dd
                // on Oracle, and a quoted string otherwise. On Oracle, StrDate must therefore
                // match yyyy-MM-dd.
                if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")  //oracle数据库
                {
                    strDate = "to_date('" + SqlText(htTable["StrDate"].ToString()) + "','yyyy-MM-dd')";
                }
                else  //sqlserver数据库
                {
                    strDate = "'" + SqlText(htTable["StrDate"].ToString()) + "'";
                }

                string currencyGuid = "";  //币别
                string rate = "1";  //汇率
                string unitCode = "";  //计量单位编码
                // Currency, rate, unit, cheque number and cheque date come only from the group's
                // first row. Rate defaults to "1" and the others to empty when the column is
                // absent.
                if (IsContainColumn(dtBillSumRows[0].Table, "币别"))
                {
                    currencyGuid = dtBillSumRows[0]["币别"].ToString();
                }
                if (IsContainColumn(dtBillSumRows[0].Table, "汇率"))
                {
                    rate = dtBillSumRows[0]["汇率"].ToString();
                }
                if (IsContainColumn(dtBillSumRows[0].Table, "计量单位"))
                {
                    unitCode = dtBillSumRows[0]["计量单位"].ToString();
                }

                string chequeNumber = IsContainColumn(dtBillSumRows[0].Table, "票据号") ? dtBillSumRows[0]["票据号"].ToString() : string.Empty;  //票据号
                // The cheque date is reformatted as yyyy-MM-dd, or left empty when the column is
                // missing or DBNull.
                string chequeDate = IsContainColumn(dtBillSumRows[0].Table, "票据日期") && dtBillSumRows[0]["票据日期"] != DBNull.Value ? Convert.ToDateTime(dtBillSumRows[0]["票据日期"]).ToString("yyyy-MM-dd") : string.Empty;  //票据日期

                DataTable dtFixedField = htTable["Table"] as DataTable;  //固定字段的表
                string summary = string.Empty;  //摘要
                // Sums HZ, ForHZ and SLHZ over the group's rows. The summary and account are
                // recomputed for each row, so the last row's values are the ones written.
                for (int i = 0; i < dtBillSumRows.Length; i++)
                {
                    summary = htTable["Summary"].ToString();
                    foreach (DataColumn dc in dtBillSumRows[i].Table.Columns)
                    {
                        // Placeholders are filled from every bill column first, then from the
                        // first row of the fixed-field table. A name present in both takes the
                        // bill value.
                        summary = summary.Replace("[" + dc.ColumnName + "]", dtBillSumRows[i][dc.ColumnName].ToString());
                    }

                    foreach (DataColumn dc in dtFixedField.Columns)
                    {
                        if (dtFixedField.Rows.Count > 0)
                            summary = summary.Replace("[" + dc.ColumnName + "]", dtFixedField.Rows[0][dc.ColumnName].ToString());
                    }

                    // With a sub-account, the account comes from the row's 科目编码{FEntryID} column
                    // instead of the template's FAcctID.
                    accountID = hasNextAccount ? dtBillSumRows[i]["科目编码" + FEntryID.ToString()].ToString() : accountID;


                    HZ = HZ + Convert.ToDouble(dtBillSumRows[i]["HZ"]);
                    ForHZ = ForHZ + Convert.ToDouble(dtBillSumRows[i]["ForHZ"]);

                    // SLHZ stays 0 when the table has no SLHZ column.
                    SLHZ = IsContainColumn(dtBillSumRows[i].Table, "SLHZ") ? SLHZ + Convert.ToDouble(dtBillSumRows[i]["SLHZ"]) : 0;
                }

                double dCurrAmount = HZ;
                // Unit price is amount divided by quantity, rounded to six places. For example, HZ
                // 100 and SLHZ 3 give 33.333333; a zero quantity gives 0 instead of dividing.
                double dUnitPrice = SLHZ == 0 ? 0 : Math.Round(dCurrAmount / SLHZ, 6);  //单价

                // ForHZ is written as CurrencyAmount and HZ as Amount. Numbers are concatenated in
                // their default string form, and text values have single quotes doubled.
                sql = "Insert Into VoucherDetail(Guid,"
                        + "VoucherGuid," + "DetailNo," + "Remark,"
                        + "AccountGuid," + "Direction," + "CurrencyAmount,"
                        + "CURRENCYGUID," + "Amount," + "Rate,"
                        + "MeasureUnit," + "Quantity," + "UnitPrice,"
                        + "ClassGuid1," + "ClassGuid2," + "SupplierGuid,"
                        + "CustomerGuid," + "DepartmentGuid," + "EmployeeGuid,"
                        + "MaterielGuid," + "PaymentMethodGuid," + "CheckNumber,"
                        + "CheckDate," + "DebitAmount," + "CreditAmount,"
                        + "SETTLETYPEGUID," + "OPTDATE," + "AcceptanceBillCode," + "AcceptanceBillDate"
                        + ") Values('" + SqlText(detailGuid) + "','"
                        + SqlText(voucherGuid) + "','" + detailNo.ToString() + "','"
                        + summary.Replace("'", "''") + "','"//摘要
                        + SqlText(accountID) + "','"
                        + (FDC ? "1" : "0") + "','"
                        + ForHZ + "','" + //ForHZ
                        SqlText(currencyGuid) + "','"
                        + dCurrAmount + "','" //计算得到
                        + SqlText(rate) + "','"
                        + SqlText(unitCode) + "'," //单位，可以读取目标源字段
                        + SLHZ + "," //SLHZ字段在源数据表中是可选的，如果在源数据表中存在，则使用其值。
                        + dUnitPrice + "," //计算得到
                        + "'','','','',''," //ClassGuid1,ClassGuid2,SupplierGuid,CustomerGuid,DepartmentGuid
                        + "'','','','',null,'" //EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate
                        + (FDC ? 0 : HZ) + "','" //DebitAmount
                        + (FDC ? HZ : 0) + "','',"//CreditAmount SettleTypeGuid
                        + strDate + ",'"//操作日期
                        + SqlText(chequeNumber) + "','" + SqlText(chequeDate) + "'"
                        + ")";
                    // The returned list holds exactly one statement for the whole group.
                    arrList.Add(sql);
                return arrList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //生成凭证明细项目的sql语句
        public ArrayList CreateVoucherItemSql(string voucherGuid, string detailGuid, string accountID, DataRow dtVchTempRow, DataRow[] dtBillSumRows, Hashtable htTable)
        {
            ArrayList arrList = new ArrayList();

            bool hasNextAccount = dtVchTempRow["HasNextAccount"].ToString() == "1";
            int FID = Convert.ToInt32(dtVchTempRow["FID"]);
            int FEntryID = Convert.ToInt32(dtVchTempRow["FEntryID"]);
            bool FDC = dtVchTempRow["FDC"].ToString().ToUpper() == "1" || dtVchTempRow["FDC"].ToString().ToUpper() == "TRUE";  //取值字段
            // A new AccountItemDeal is built per call, so the ten settings slots are reloaded from
            // the database each time.
            AccountItemDeal accItemDeal = new AccountItemDeal(facadeUrl, linkType);
            // Seq numbers the item rows within this detail line, starting at 1, and is written to
            // ITEMNO.
            int Seq = 1;
            string sql = string.Empty;

            string assOrASS = "";  //辅助核算、AssistantAccTypeCode项目
            string assOrASSVaue = "";  //辅助核算、AssistantAccTypeCode项目值
            string lcode = "";  //往来Lcode项目
            string strDate = "null";  //操作日期
            if (PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")  //oracle数据库
            {
                strDate = "to_date('" + SqlText(htTable["StrDate"].ToString()) + "','yyyy-MM-dd')";
            }
            else  //sqlserver数据库
            {
                strDate = "'" + SqlText(htTable["StrDate"].ToString()) + "'";
            }
            // Produces one VoucherItem statement per bill row, unlike the single summed detail
            // statement.
            foreach (DataRow dr in dtBillSumRows)
            {
                accountID = hasNextAccount ? dr["科目编码" + FEntryID.ToString()].ToString() : accountID;

                // The returned list is shared and is overwritten for the next row, so it is
                // consumed completely within this iteration.
                List<AccountItem> accountItemList= accItemDeal.GetAllItemWithValue(dr, FID, FEntryID);
                foreach (AccountItem item in accountItemList)
                {
                    // Only values containing '{' go through fixed-field substitution. For example,
                    // if the table maps K to V1, "{K}" becomes "V1".
                    if (item.ItemValue.Contains("{"))
                    {
                        item.ItemValue = ReplaceFixedField(item.ItemValue);
                    }
                }

                // The item GUID is generated by the database: newid() is placed unquoted in
                // VALUES.
                string itemGuid = "newid()";//明细项目guid

                string currencyGuid = "";  //币别
                string rate = "1";  //汇率
                string unitCode = "";  //计量单位编码
                if (IsContainColumn(dr.Table, "币别"))
                {
                    currencyGuid = dr["币别"].ToString();
                }
                if (IsContainColumn(dr.Table, "汇率"))
                {
                    rate = dr["汇率"].ToString();
                }
                if (IsContainColumn(dr.Table, "计量单位"))
                {
                    unitCode = dr["计量单位"].ToString();
                }

                string optNo = string.Empty;   //单据号
                // Each item uses its own row's HZ and SLHZ, not the group totals.
                double HZ = Convert.ToDouble(dr["HZ"]);  //合计
                double SLHZ = IsContainColumn(dr.Table, "SLHZ") ? Convert.ToDouble(dr["SLHZ"]) : 0;  //数量合计  可能不存在此列，默认为0，这里是为了写成标准
                double dUnitPrice = SLHZ == 0 ? 0 : Math.Round(HZ / SLHZ, 6);//单价

                // The item slots feed the statement by position. Slots 0 to 4 go to the supplier,
                // customer, department, employee and materiel columns, and slots 5 to 9 go to
                // ACCOUNTCLASS1 to 5. Each slot's FaisidValue fills FAISID1 to 10, and each
                // AccountClassValue fills ACCOUNTCLASSNAME1 to 10, so the list needs at least ten
                // items.
                sql = "INSERT INTO VOUCHERITEM(GUID,VOUCHERGUID,VOUCHERDETAILGUID,ACCOUNTGUID,DEPARTMENTGUID,SUPPLIERGUID,CUSTOMERGUID,EMPLOYEEGUID,MATERIELGUID,ITEMGUID,CURRENCYGUID,DIRECTION,QUANTITY,UNITPRICE,AMOUNT,RATE,MeasureUnit,CURRENCYAMOUNT,OPTDATE,OPTNO,OPTMAN,BILLNO,OPTCHECK,SETTLETYPEGUID,SETTLENO,BANKCHECK,ITEMNO,ACCOUNTCLASS1,ACCOUNTCLASS2,ACCOUNTCLASS3,ACCOUNTCLASS4,ACCOUNTCLASS5,CASHFLOWGUID,FAISID,FAISID1,FAISID2,FAISID3,FAISID4,FAISID5,FAISID6,FAISID7,FAISID8,FAISID9,FAISID10,FAISID11,ACCOUNTCLASSNAME1,ACCOUNTCLASSNAME2,ACCOUNTCLASSNAME3,ACCOUNTCLASSNAME4,ACCOUNTCLASSNAME5,ACCOUNTCLASSNAME6,ACCOUNTCLASSNAME7,ACCOUNTCLASSNAME8,ACCOUNTCLASSNAME9,ACCOUNTCLASSNAME10)" +
                      " VALUES(" + itemGuid + ",'" + SqlText(voucherGuid) + "','" + SqlText(detailGuid) + "','" + SqlText(accountID) + "'," +
                                  "'" + SqlText(accountItemList[2].ItemValue) + "'," + "'" + SqlText(accountItemList[0].ItemValue) + "',"
                                  + "'" + SqlText(accountItemList[1].ItemValue) + "'," + "'" + SqlText(accountItemList[3].ItemValue) + "'," + "'" + SqlText(accountItemList[4].ItemValue) + "','" +
                                  "','" + SqlText(currencyGuid) + "'," + (FDC ? 1 : 0) + ","  //fdc为true则为1，为false则为0
                                  + SLHZ + "," + dUnitPrice
                                  + ",'" + HZ + "','" + SqlText(rate) + "','" + SqlText(unitCode) + "'," + HZ + "," + strDate + ",NULL,NULL,NULL,NULL,'" + SqlText(optNo) + "','',NULL," + Seq + ",'"
                                  + SqlText(accountItemList[5].ItemValue) + "','" + SqlText(accountItemList[6].ItemValue) + "','" + SqlText(accountItemList[7].ItemValue) + "','" + SqlText(accountItemList[8].ItemValue) + "','"
                                  + SqlText(accountItemList[9].ItemValue) + "','" + SqlText(assOrASS) + "','" + SqlText(lcode) + "','" + SqlText(accountItemList[0].FaisidValue) + "','" + SqlText(accountItemList[1].FaisidValue) + "','"
                                  + SqlText(accountItemList[2].FaisidValue) + "','" + SqlText(accountItemList[3].FaisidValue) + "','" + SqlText(accountItemList[4].FaisidValue) + "','" + SqlText(accountItemList[5].FaisidValue) + "','"
                                  + SqlText(accountItemList[6].FaisidValue) + "','" + SqlText(accountItemList[7].FaisidValue) + "','" + SqlText(accountItemList[8].FaisidValue) + "','" + SqlText(accountItemList[9].FaisidValue) + "','','"
                                  + SqlText(accountItemList[0].AccountClassValue) + "','" + SqlText(accountItemList[1].AccountClassValue) + "','" + SqlText(accountItemList[2].AccountClassValue) + "','" + SqlText(accountItemList[3].AccountClassValue) + "','"
                                  + SqlText(accountItemList[4].AccountClassValue) + "','" + SqlText(accountItemList[5].AccountClassValue) + "','" + SqlText(accountItemList[6].AccountClassValue) + "','" + SqlText(accountItemList[7].AccountClassValue) + "','"
                                  + SqlText(accountItemList[8].AccountClassValue) + "','" + SqlText(accountItemList[9].AccountClassValue) + "')";

                arrList.Add(sql);

                Seq = Seq + 1;

            }

            return arrList;
        }

        /// <summary>
        /// 替换固定字段
        /// </summary>
        /// <param name="strFixedField"></param>
        /// <returns></returns>
        private string ReplaceFixedField(string strFixedField)
        {
            string strReturn = strFixedField;
            // Tries every key in hashtable order, replacing each {key} with the value's ToString
            // form.
            foreach (DictionaryEntry dic in FixedFieldTable)
            {
                strReturn = strReturn.Replace("{" + dic.Key + "}", dic.Value.ToString());
            }

            return strReturn;
        }

        /// <summary>
        /// 数据表中是否包含特定名称的列
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private bool IsContainColumn(DataTable dt, string columnName)
        {
            if (dt.Columns.Contains(columnName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 将文本值转为Sql字符串字面量的内容
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the text can sit inside a '...' literal, e.g. a'b becomes
            // a''b. A null value becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        #endregion
    }

}
