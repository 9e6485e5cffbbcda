/*
 * Builds the SQL for one accounting voucher: a header row in Voucher and one VoucherDetail row per
 * summary line, added to caller-owned lists rather than run here. InitInfo resets the eleven
 * auxiliary-item slots and loads the attachment count, voucher group and auxiliary field names for
 * the current template. CreateVoucherHead then bumps the BillNumber counter, reads the formatted
 * number back through GetMaxBillNo, creates voucherGuid and adds the header insert.
 * CreateBillSumInfo2 adds detail inserts tied to that voucherGuid, numbered by the shared entry
 * counter, and keeps running amount totals. All database access goes through objSystem.DoPostBack,
 * and Oracle differs from other databases in NVL versus ISNULL and in date literals.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Romens.RCP.NET;
using Romens.Common.Win;
using Romens.Common;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 凭证生成
    /// </summary>
    public partial class frmVoucherMake : FormBase
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null passes
        /// through unchanged.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 将以逗号分隔的字符串换成in
        /// </summary>
        /// <param name="sqlParam">逗号分隔的字符串：aa,bb,cc</param>
        /// <param name="columnName">列名</param>
        /// <returns></returns>
        public string getSqlIn(string sqlParam, String columnName)
        {
            int len = 0;//字符串长度
            // Used as the maximum number of values placed in one IN(...) group, not as a number of
            // groups.
            int num = 500;//拆分的份数

            //为空，返回空
            if (sqlParam == null || "".Equals(sqlParam))
            {
                // An empty or null list yields an empty string, so callers must not wrap the
                // result in AND/OR without checking it.
                return "";
            }

            String param = sqlParam;
            String[] export = param.Split(',');
            int length = export.Length;
            // Ceiling division gives the number of groups; for 1201 values, 1201 / 500 is 2 with
            // remainder 201, so count becomes 3.
            int count = length / num;
            if (length % num != 0)
            {
                count++;
            }
            StringBuilder bf = new StringBuilder("");
            for (int i = 0; i < count; i++)
            {
                bf.Append(" " + columnName + " IN(");
                // j walks the i-th slice of the array while k stops the slice at num values, so
                // the last group may be shorter.
                for (int j = i * num, k = 0; j < length && k < num; j++, k++)
                {
                    bf.Append("'" + SqlEscape(export[j]) + "',");
                }
                len = bf.Length;
                // Drops the trailing comma left after the last quoted value of this group.
                bf = bf.Remove(len - 1, 1);
                bf.Append(") OR");
            }

            // Cuts the final "OR"; for "a,b" and column C the builder holds " C IN('a','b') OR"
            // and the result is " C IN('a','b') " with its trailing space.
            return bf.ToString().Substring(0, bf.Length - 2);
        }

        /// <summary>
        /// Expects sqlParam to be an already quoted, comma-separated list whose values all have the
        /// same length, such as 'AB','CD'. The length of the first value sets the item width (value
        /// plus two quotes and a comma), and every 1000 items the text is closed with ") OR column
        /// IN (". The result has no opening "column IN (" and no closing parenthesis, so the caller
        /// supplies both.
        /// </summary>
        public string GetSqlIn(string sqlParam, String columnName)
        {
            //不同数据库支持的OR最大量不同，以下对OR做了兼容性控制
            int intLocal = sqlParam.IndexOf("'", 1) - 1;
            string strLocal = string.Empty;
            // With two-character values each item takes 5 characters, so j advances by 5000 and
            // each chunk takes 4999 characters, which ends just before the comma after the 1000th
            // value.
            for (int j = 0; j < sqlParam.Length; j += 1000 * (intLocal + 3))
            {
                // A list of exactly 1000 such items is 4999 characters long, so the test fails and
                // the else branch copies it whole without adding an OR.
                if (j + 1000 * (intLocal + 3) - 1 < sqlParam.Length)
                {
                    strLocal = strLocal + sqlParam.Substring(j, 1000 * (intLocal + 3) - 1) + ") OR " + columnName + " IN (";
                }
                else
                {
                    strLocal = strLocal + sqlParam.Substring(j, sqlParam.Length - j);
                }
            }
            return strLocal;
        }

        /// <summary>
        /// 初始化凭证信息
        /// </summary>
        /// <param name="intAttachCount">附件数量</param>
        /// <param name="strGroupGuid">凭证字ID</param>
        /// <param name="intEntryID">科目级次</param>
        /// <param name="fieldName">生成分录过程，如采购，则存采购凭证生成过滤条件字段名NAME，如果没有生成过滤条件，传空</param>
        /// <param name="fieldValue">生成分录过程，如采购，则存采购凭证生成过滤条件字段的值，如采购 单号，要与fieldName结合使用，唯一标识一个记录</param>
        private void InitInfo(ref int intAttachCount, ref string strGroupGuid, ref int intEntryID, string fieldName, string fieldValue)
        {
            // All eleven auxiliary slots are cleared first, so values from an earlier voucher
            // never carry over when the template defines fewer fields.
            AuxItem1.FixedField = "";
            AuxItem2.FixedField = "";
            AuxItem3.FixedField = "";
            AuxItem4.FixedField = "";
            AuxItem5.FixedField = "";
            AuxItem6.FixedField = "";
            AuxItem7.FixedField = "";
            AuxItem8.FixedField = "";
            AuxItem9.FixedField = "";
            AuxItem10.FixedField = "";
            AuxItem11.FixedField = "";

            AuxItem1.Item = 0;
            AuxItem2.Item = 0;
            AuxItem3.Item = 0;
            AuxItem4.Item = 0;
            AuxItem5.Item = 0;
            AuxItem6.Item = 0;
            AuxItem7.Item = 0;
            AuxItem8.Item = 0;
            AuxItem9.Item = 0;
            AuxItem10.Item = 0;
            AuxItem11.Item = 0;

            AuxItem1.Field = "";
            AuxItem2.Field = "";
            AuxItem3.Field = "";
            AuxItem4.Field = "";
            AuxItem5.Field = "";
            AuxItem6.Field = "";
            AuxItem7.Field = "";
            AuxItem8.Field = "";
            AuxItem9.Field = "";
            AuxItem10.Field = "";
            AuxItem11.Field = "";

            // "-1" is the starting AisID for every slot, while names and fields start empty.
            AuxItem1.AisID = "-1";
            AuxItem2.AisID = "-1";
            AuxItem3.AisID = "-1";
            AuxItem4.AisID = "-1";
            AuxItem5.AisID = "-1";
            AuxItem6.AisID = "-1";
            AuxItem7.AisID = "-1";
            AuxItem8.AisID = "-1";
            AuxItem9.AisID = "-1";
            AuxItem10.AisID = "-1";
            AuxItem11.AisID = "-1";

            AuxItem1.AisName = "";
            AuxItem2.AisName = "";
            AuxItem3.AisName = "";
            AuxItem4.AisName = "";
            AuxItem5.AisName = "";
            AuxItem6.AisName = "";
            AuxItem7.AisName = "";
            AuxItem8.AisName = "";
            AuxItem9.AisName = "";
            AuxItem10.AisName = "";
            AuxItem11.AisName = "";

            Hashtable htList = new Hashtable();
            string sql = ""; 

            //初始化附件数量
            intAttachCount = GetAttachCount(fieldName, fieldValue);
            // A positive attachCount field overrides the count returned by GetAttachCount.
            if (attachCount > 0)
            {
                intAttachCount = attachCount;
            }

            //初始化凭证字GUID
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                // Reads the voucher group ID of the template selected by voucherModeType; NVL maps
                // a null group to an empty string before ToString.
                strGroupGuid = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "Select NVL(FGroupID,'') FGroupID From V_VchTemplate Where FID='" + SqlEscape(voucherModeType) + "'").ToString();

            }
            else
            {
                strGroupGuid = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "Select IsNull(FGroupID,'') FGroupID From V_VchTemplate Where FID='" + SqlEscape(voucherModeType) + "'").ToString();

            }
            // A failed group-name lookup only shows a message; voucherGroup keeps its previous
            // value and initialisation continues.
            try
            {
                voucherGroup = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", "Select Name From VoucherType_org Where orgguid='" + SqlEscape(voucherSettingGuid) + "' and Guid='" + SqlEscape(strGroupGuid) + "'").ToString();
            }
            catch (Exception ex)
            {
                ShowMessage("获取凭证字出错:" + ex.Message);
            }          

            //初始化核算项目的初值
            sql = "SELECT T2.FCLASSNAME1,T2.FCLASSNAME2,T2.FCLASSNAME3,T2.FCLASSNAME4,T2.FCLASSNAME5,T2.FCLASSNAME6,T2.FCLASSNAME7,T2.FCLASSNAME8,T2.FCLASSNAME9,T2.FCLASSNAME10 "
                + "FROM V_VchTemplate T1 "
                + "INNER JOIN VOUCHERINTERFACESETTING T2 ON T1.FVOUCHERSETTINGGUID = T2.GUID "
                + "WHERE T1.FID='" + SqlEscape(voucherModeType) + "'";
            // GetList returns a single row as a Hashtable keyed by column name; with no matching
            // row the Count test fails and every Field stays empty.
            htList = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetList", sql) as Hashtable;
            if (htList.Count > 0)
            {
                AuxItem1.Field = htList["FCLASSNAME1"].ToString();
                AuxItem2.Field = htList["FCLASSNAME2"].ToString();
                AuxItem3.Field = htList["FCLASSNAME3"].ToString();
                AuxItem4.Field = htList["FCLASSNAME4"].ToString();
                AuxItem5.Field = htList["FCLASSNAME5"].ToString();
                AuxItem6.Field = htList["FCLASSNAME6"].ToString();
                AuxItem7.Field = htList["FCLASSNAME7"].ToString();
                AuxItem8.Field = htList["FCLASSNAME8"].ToString();
                AuxItem9.Field = htList["FCLASSNAME9"].ToString();
                AuxItem10.Field = htList["FCLASSNAME10"].ToString();
                // The template supplies only ten class names, so the eleventh slot always keeps an
                // empty field; after this the entry counter is set to 1 for the first detail line.
                AuxItem11.Field = "";            
            }

            //初始化科目级次
            intEntryID = 1;
        }

        /// <summary>
        /// Returns an empty string on success and error text otherwise. On success the header
        /// insert is in arySQL and the template's follow-up statements are in aryYWSQL. It must run
        /// before CreateBillSumInfo2, because it sets voucherGuid and voucherNum, which the detail
        /// rows reference.
        /// </summary>
        private string CreateVoucherHead(ref ArrayList aryYWSQL, ref ArrayList arySQL, int intAttachCount, string strGroupGuid, string fieldName, string fieldValue, string jbr)
        {
            int intYear = 0;
            int intPeriod = 0;
            string strSQL = "";

            //得到系统当前会计年
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                // The current fiscal year comes from t_SystemProfile; a null value reads as '0'.
                strSQL = "Select NVL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            }
            else
            {
                strSQL = "Select ISNULL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrYear'";
            }

            object obj = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSQL);
            // A missing value gives year 0. Otherwise the query is posted a second time and the
            // result goes through Convert.ToInt16, which throws on non-numeric text or values
            // above 32767.
            if (obj == null || (DBNull.Value == obj))
            {
                intYear = 0;
            }
            else
            {
                intYear = Convert.ToInt16(this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSQL));
            }

            //得到系统当前会计期
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                strSQL = "Select NVL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrPeriod'";
            }
            else
            {
                strSQL = "Select ISNULL(FValue,'0') KeyValue From t_SystemProfile Where FKey='FinanceCurrPeriod'";
            }

            object obj1 = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSQL);
            // Same handling as the year: null or DBNull gives period 0, otherwise the value is
            // fetched again and converted.
            if (obj1 == null || (DBNull.Value == obj1))
            {
                intPeriod = 0;
            }
            else
            {
                intPeriod = Convert.ToInt16(this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strSQL));
            }

            //检测会计期是否能被插入
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToUpper() == "ORACLE")
            {
                // The counter is incremented before it is read, so GetMaxBillNo formats the new
                // value. Any error text from ExecSQL stops the method before any insert is added.
                strSQL = "Update BillNumber Set MaxNum = NVL(MaxNum,0) + 1 Where BillGuid = '3001080' ";
            }
            else
            {
                strSQL = "Update BillNumber Set MaxNum = ISNULL(MaxNum,0) + 1 Where BillGuid = '3001080' ";
            }

            string strError = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "ExecSQL", strSQL).ToString();
            if (strError.Length > 0)
            {
                this.ShowMessage(strError);
                return strError;
            }

            // An empty number means GetMaxBillNo found no counter row or hit an exception.
            this.voucherNum = this.GetMaxBillNo("编号", "3001080");
            if (this.voucherNum.Length == 0)
            {
                return "取凭证编号失败!";
            }
            // Every header gets a fresh GUID; detail inserts copy it into VoucherGuid.
            this.voucherGuid = Guid.NewGuid().ToString();

            // The org code comes from the interface setting row; a missing row or null value
            // becomes an empty string.
            string strOrgCode = string.Format("select OrgCode from VoucherInterfaceSetting Where Guid = '{0}'", SqlEscape(this.voucherSettingGuid));
            object objValue = this.objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetValue", strOrgCode);
            if (null == objValue || objValue == DBNull.Value)
            {
                objValue = "";
            }

            // When a filter field is given, its value replaces the org code in the orgcode column.
            if (!string.IsNullOrEmpty(fieldName))
            {
                objValue = fieldValue;
            }
           
            //生成凭证头
            if (Romens.Common.PublicString.OperatorInfo.DBType.ToString().ToUpper() == "ORACLE")
            {
                // Oracle parses the date with the yyyy-MM-dd mask. voucherDate is used when
                // non-empty, otherwise sysDate's short date string. The row is written as already
                // audited by the current operator, with the audit date equal to the bill date.
                strSQL = "Insert Into Voucher (orgcode,FDATASOURCEGUID,fvouchersettingguid,Guid,BranchGuid,VoucherTypeGuid,BillNo,BillDate,FYear,FPeriod,AttachCount,OperatorGuid,BillGuid,BillName,VOUCHERSOURCETABLE,ISAUDITING,AUDITINGGUID,AUDITINGDATE,FHandler) "
                       + "Values('" + SqlEscape(Convert.ToString(objValue)) + "','" + this.dataCenterID + "','" + this.voucherSettingGuid + "','" + this.voucherGuid + "','" + Romens.Common.PublicString.OperatorInfo.orgGuid + "','" + strGroupGuid + "','" + this.voucherNum + "',to_date('" + (this.voucherDate.Length == 0 ? sysDate.ToShortDateString() : this.voucherDate) + "','yyyy-MM-dd'),'" + intYear + "','" + intPeriod + "','" + intAttachCount + "','" + Romens.Common.PublicString.OperatorInfo.userGuid + "','3001080','凭证','" + this.tableName + "',1,'" + Romens.Common.PublicString.OperatorInfo.userGuid + "',to_date('" + (this.voucherDate.Length == 0 ? sysDate.ToShortDateString() : this.voucherDate) + "','yyyy-MM-dd'),'" + SqlEscape(jbr) + "')";
            }
            else
            {
                // Other databases get the same values, with both dates passed as plain quoted
                // strings.
                strSQL = "Insert Into Voucher (orgcode,FDATASOURCEGUID,fvouchersettingguid,Guid,BranchGuid,VoucherTypeGuid,BillNo,BillDate,FYear,FPeriod,AttachCount,OperatorGuid,BillGuid,BillName,VOUCHERSOURCETABLE,ISAUDITING,AUDITINGGUID,AUDITINGDATE,FHandler) "
                       + "Values('" + SqlEscape(Convert.ToString(objValue)) + "','" + this.dataCenterID + "','" + this.voucherSettingGuid + "','" + this.voucherGuid + "','" + Romens.Common.PublicString.OperatorInfo.orgGuid + "','" + strGroupGuid + "','" + this.voucherNum + "','" + (this.voucherDate.Length == 0 ? sysDate.ToShortDateString() : this.voucherDate) + "','" + intYear + "','" + intPeriod + "','" + intAttachCount + "','" + Romens.Common.PublicString.OperatorInfo.userGuid + "','3001080','凭证','" + this.tableName + "',1,'" + Romens.Common.PublicString.OperatorInfo.userGuid + "','" + (this.voucherDate.Length == 0 ? sysDate.ToShortDateString() : this.voucherDate) + "','" + SqlEscape(jbr) + "')";
            }

            // Only added to the list; the caller decides when and how the list is executed.
            arySQL.Add(strSQL);

            //添加上边页后关联的SQL
            ArrayList ary = this.GetFillVoucherSQLS(fieldName, fieldValue);
            // The statements from GetFillVoucherSQLS are appended in order to the business list,
            // separate from the voucher inserts.
            for (int i = 0; i < ary.Count; i++)
            {
                aryYWSQL.Add(ary[i]);
            }

            return "";
        }

        #region public string GetMaxBillNo(string strFieldName,string strNumberName)
        /// <summary>
        /// Builds a bill number as prefix, then date part, then the zero-padded MaxNum. The result
        /// is empty when either argument is empty or no BillNumber row matches. Any exception shows
        /// its message and also returns an empty string. strFieldName is only tested for being
        /// non-empty.
        /// </summary>
        public string GetMaxBillNo(string strFieldName, string strNumberName)
        {
            try
            {
                string strName = "";
                if (strFieldName.Length > 0)
                {
                    if (strNumberName.Length > 0)
                    {
                        string strSql = "Select * From BillNumber Where BillGuid='" + SqlEscape(strNumberName) + "'";
                        // Replaces the shared objSystem with a new accessor built from facadeURL
                        // and linkType; later calls in this class use the new instance.
                        objSystem = new NetAccesser(facadeURL, linkType);
                        DataTable tbl = objSystem.DoPostBack("RCP", Romens.Common.PublicString.UserGuid, "GetDataTable", strSql) as DataTable;
                        if (tbl.Rows.Count > 0)
                        {
                            //前导符
                            string strPrefix = tbl.Rows[0]["Prefix"].ToString();
                            string strDateFormat = tbl.Rows[0]["DateFormat"].ToString();
                            strPrefix = strPrefix.Trim();
                            strDateFormat = strDateFormat.Trim();
                            // The operator code and name placeholders in the prefix are filled
                            // from the logged-in operator.
                            strPrefix = strPrefix.Replace("[操作人员编号]", Romens.Common.PublicString.OperatorInfo.userCode);
                            strPrefix = strPrefix.Replace("[操作人员名称]", Romens.Common.PublicString.OperatorInfo.userName);
                            //最大数字
                            int intMaxNum = int.Parse(tbl.Rows[0]["MaxNum"].ToString());
                            //数字长度
                            int intNumDigit = int.Parse(tbl.Rows[0]["NumDigit"].ToString());

                            strName = strPrefix;


                            // The date is built as yyyyMMdd from today, not from voucherDate;
                            // month 3 becomes "03" and day 7 becomes "07".
                            string strDate = DateTime.Today.Year.ToString();
                            string strMonth = "";
                            if (DateTime.Today.Month < 10)
                            {
                                strMonth = "0" + DateTime.Today.Month.ToString();
                            }
                            else
                            {
                                strMonth = DateTime.Today.Month.ToString();
                            }
                            strDate = strDate + strMonth;
                            string strDay = "";
                            if (DateTime.Today.Day < 10)
                            {
                                strDay = "0" + DateTime.Today.Day.ToString();
                            }
                            else
                            {
                                strDay = DateTime.Today.Day.ToString();
                            }
                            strDate = strDate + strDay;
                            // Each token is swapped independently, so a format can mix [日期] with
                            // [年], [月] or [日], and text with no token is copied as is.
                            strDateFormat = strDateFormat.Replace("[日期]", strDate);
                            strDateFormat = strDateFormat.Replace("[年]", DateTime.Today.Year.ToString());
                            strDateFormat = strDateFormat.Replace("[月]", strMonth);
                            strDateFormat = strDateFormat.Replace("[日]", strDay);
                            strName = strName + strDateFormat;
                            // MaxNum 42 with NumDigit 5 gives "00042"; a number longer than
                            // NumDigit is kept whole, not truncated.
                            strName += intMaxNum.ToString().PadLeft(intNumDigit, '0');
                        }
                    }
                }

                return strName;
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Adds one VoucherDetail insert per usable row of dtBillSum and advances intEntryID for
        /// each one. dblSumJe, dblSL, dblPrice and strAccountGuid are overwritten per row and act
        /// as locals. The ref amount totals accumulate across calls, and dblForSumJe ends holding
        /// the last row's foreign amount.
        /// </summary>
        private void CreateBillSumInfo2(DataRow dtVchTempRow, DataTable dtBillSum, string orgExp, string fieldName, string fieldValue, double dblSumJe, string strQuantityText, double dblSL, double dblPrice, bool hasNextAccount, ref int intEntryID, bool blDC, string strAccountGuid, ref ArrayList arySQL, ref double dblJfje, double dblJfsl, ref double dblDfje, double dblDfsl, bool blBillBody, ref double dblForJfje, ref double dblForDfje, ref double dblForSumJe)
        {
            string strSQLTemp = "";
            string strTemp = orgExp;
            string strID = Guid.NewGuid().ToString();
            DataTable tbl = new DataTable();

            //当有附件附加过滤条件时
            string strWhere = "";
            // When a filter field is given, the source rows passed to GetBrief are limited to rows
            // whose field equals fieldValue.
            if (fieldName.Length > 0)
            {
                strWhere = " Where " + fieldName + "='" + SqlEscape(fieldValue) + "'";
            }

            // blBillBody chooses the detail temp table tmpTableMX, otherwise the header temp table
            // tmpTable.
            strSQLTemp = "Select * From " + (blBillBody ? tmpTableMX : tmpTable) + strWhere;

            // The request Hashtable is rebuilt on each call and sent to the "Voucher" service with
            // the data center ID and the query.
            this.htVoucher = new Hashtable();
            this.htVoucher["DataCenterID"] = this.dataCenterID;
            this.htVoucher["SQL"] = strSQLTemp;
            tbl = this.objSystem.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", this.htVoucher) as DataTable;

            for (int i = 0; i < dtBillSum.Rows.Count; i++)
            {
                // In this mode the account comes from the row's level-FENTRYID account column, and
                // rows with no account at that level produce no entry.
                if (hasNextAccount)
                {
                    //在只结算最明细科目时与最明细科目比较,找出相同科目并合计
                    //并对科目的其余属性进行初始化
                    if (dtBillSum.Rows[i]["科目编码" + FENTRYID.ToString()] == null || dtBillSum.Rows[i]["科目编码" + FENTRYID.ToString()] == DBNull.Value)
                    {
                        continue;
                    }
                }

                ArrayList aryTemp = new ArrayList();
                strTemp = orgExp;
                // Pulls every [name] token out of the summary template; "Pay [A] for [B]" splits
                // on '[' into "Pay ", "A] for ", "B]", which yields tokens A and B.
                string[] strTest = strTemp.Split('[');

                foreach (string str1 in strTest)
                {
                    string[] keys = str1.Split(']');
                    if (keys.Length > 1)
                    {
                        aryTemp.Add(keys[0]);
                    }
                }

                for (int k = 0; k < aryTemp.Count; k++)
                {
                    // Only tokens that name a dtBillSum column are filled from this row; other
                    // tokens remain for GetBrief to resolve.
                    if (dtBillSum.Columns.Contains(aryTemp[k].ToString()))
                    {
                        strTemp = strTemp.Replace("[" + aryTemp[k].ToString() + "]", dtBillSum.Rows[i][aryTemp[k].ToString()].ToString());
                    }
                }

                //重新生成摘要
                strTemp = this.GetBrief(strTemp, fieldName, fieldValue, tbl);

                //替换科目、金额等条件
                strAccountGuid = hasNextAccount ? dtBillSum.Rows[i]["科目编码" + this.FENTRYID.ToString()].ToString() : strAccountGuid;
                dblSumJe = Convert.ToDouble(dtBillSum.Rows[i]["HZ"]);
                dblForSumJe = Convert.ToDouble(dtBillSum.Rows[i]["ForHZ"]);
                if (dblForSumJe == 0)
                {
                    dblForSumJe = dblSumJe;
                }

                // Quantity is read only when a quantity caption is configured; otherwise it is 0,
                // which also forces the unit price to 0.
                if (strQuantityText.Length > 0)
                {
                    dblSL = Convert.ToDouble(dtBillSum.Rows[i]["SlHZ"]);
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
                    // Unit price is amount over quantity rounded to six decimals; 100 over 3 gives
                    // 33.333333.
                    dblPrice = Math.Round(dblSumJe / dblSL, 6);
                }

                strID = Guid.NewGuid().ToString();

                // Currency, exchange rate and unit are optional columns; a missing rate defaults
                // to "1" and the others to empty strings.
                string strCurrencyGuid = "";
                string strExchangeRate = "1";
                string strUnitGuid = "";
                if (dtBillSum.Columns.Contains("币别"))
                {
                    strCurrencyGuid = dtBillSum.Rows[i]["币别"].ToString();
                }
                if (dtBillSum.Columns.Contains("汇率"))
                {
                    strExchangeRate = dtBillSum.Rows[i]["汇率"].ToString();
                }
                if (dtBillSum.Columns.Contains("计量单位"))
                {
                    strUnitGuid = dtBillSum.Rows[i]["计量单位"].ToString();
                }

                string strBillNo = dtBillSum.Columns.Contains("票据号") ? dtBillSum.Rows[i]["票据号"].ToString() : string.Empty;
                // The bill date is written as yyyy-MM-dd, or as an empty string when the column is
                // absent or null.
                string strBillDate = dtBillSum.Columns.Contains("票据日期") && dtBillSum.Rows[i]["票据日期"] != DBNull.Value ? Convert.ToDateTime(dtBillSum.Rows[i]["票据日期"]).ToString("yyyy-MM-dd") : string.Empty;

                // DetailNo takes the running entry number. When blDC is true, Direction is 1, the
                // amount goes into CreditAmount and DebitAmount is 0; when it is false, the
                // reverse applies. OPTDATE is SQL null when dteBill is empty. Numbers are
                // concatenated with the current culture's formatting.
                strSQLTemp = "Insert Into VoucherDetail(Guid,VoucherGuid,DetailNo,Remark,AccountGuid,Direction,CurrencyAmount,CurrencyGuid,Amount,Rate,MeasureUnit,Quantity,UnitPrice,ClassGuid1,ClassGuid2,SupplierGuid,CustomerGuid,DepartmentGuid,EmployeeGuid,MaterielGuid,PaymentMethodGuid,CheckNumber,CheckDate,DebitAmount,CreditAmount,OPTDATE,AcceptanceBillCode,AcceptanceBillDate) Values("
                    + "'" + strID + "','" + this.voucherGuid + "','" + intEntryID + "','" + SqlEscape(strTemp) + "','" + strAccountGuid + "','" + (blDC ? 1 : 0) + "','" + dblForSumJe + "','" + SqlEscape(strCurrencyGuid) + "','" + dblSumJe + "','" + SqlEscape(strExchangeRate) + "','" + SqlEscape(strUnitGuid) + "'," + dblSL + "," + dblPrice + ",'" + this.strItemID1 + "','" + this.strItemID2 + "','','','','','','','',null,"
                   + "'" + (blDC ? 0 : dblSumJe) + "','" + (blDC ? dblSumJe : 0) + "'," + (this.dteBill.Length == 0 ? "null" : "'" + this.dteBill + "'") + ",'" + SqlEscape(strBillNo) + "','" + strBillDate + "')";

                arySQL.Add(strSQLTemp);

                // The same blDC flag decides which pair of running totals the amounts are added
                // to.
                if (blDC)
                {
                    dblJfje = dblJfje + dblSumJe;
                    dblForJfje = dblForJfje + dblForSumJe;
                    dblJfsl += dblSL;
                }
                else
                {
                    dblDfje = dblDfje + dblSumJe;
                    dblForDfje = dblForDfje + dblForSumJe;
                    dblDfsl += dblSL;
                }

                // intEntryID is by ref, so numbering continues across calls; starting at 1 from
                // InitInfo, three rows leave it at 4.
                intEntryID = intEntryID + 1;
            }
        }    
    }
}
