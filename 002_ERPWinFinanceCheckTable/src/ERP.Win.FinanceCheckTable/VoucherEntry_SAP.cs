/*
 * Imports SAP master data (accounts, cost centers and profit centers) into the ERP database.
 * ImportBasicData first asks the facade for the access mode and loads SAP.xml either locally or
 * through the facade. It then walks each child of configuration/rfcproperty, fetching SAP rows
 * with NcoQueryRFC.GetSapData and filtering them by company code in GetBukrsRows. SQL text is
 * built with FormatSql, which doubles single quotes. Accounts are inserted or updated against the
 * organization's existing ACCOUNT_ORG rows. Cost and profit centers are replaced by a DELETE
 * followed by inserts, sent to a separate connection string. Per-branch failures are collected
 * into one message, and any exception is shown through romensForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml;
using ERP.Facade.VoucherFacade;
using ERP.Win.FinanceCheckTable.SapUnility;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheckTable
{
    public class SAP
    {
         #region 属性

        public LocalVoucher LocalFacade { get; set; }

        public string DBUser { get; set; }

        public bool BlLocal { get; set; }

        /// <summary>
        /// 外部接口地址
        /// </summary>
        public string facadeURL = string.Empty;

        /// <summary>
        /// Remoting链接类型
        /// </summary>
        public emLinkType linkType = emLinkType.NetRemoting;

        private LocalVoucher local = new LocalVoucher();

        #endregion

        #region 方法

        /// <summary>
        /// Used only to display result and error messages to the user.
        /// </summary>
        private FormBase romensForm = new FormBase();

        /// <summary>
        /// Both values are used to create a fresh NetAccesser on each ImportBasicData call.
        /// </summary>
        public SAP(string facadeURL, Romens.RCP.NET.emLinkType linkType)
        {
            this.facadeURL = facadeURL;
            this.linkType = linkType;
        }
        #region insert_sql

        //导入成本中心
        const string costCenterSql = @"INSERT INTO COSTCENTER(BUKRS,KOSTL,KTEXT,DATBI,DATAB) VALUES('{0}','{1}','{2}',TO_DATE('{3}','yyyy-MM-dd hh24:mi:ss'),TO_DATE('{4}','yyyy-MM-dd hh24:mi:ss'))";

        //导入利润中心
        const string profitCenterSql = @"INSERT INTO PROFITCENTER(BUKRS,PRCTR,KTEXT,DATBI,DATAB) VALUES('{0}','{1}','{2}',TO_DATE('{3}','yyyy-MM-dd hh24:mi:ss'),TO_DATE('{4}','yyyy-MM-dd hh24:mi:ss'))";


        //查询科目
        const string accountSelectSql = @"SELECT GUID,ORGGUID,CODE FROM ACCOUNT_ORG WHERE ORGGUID='{0}'";

        //导入科目--插入
        const string accountInsertSql = @"INSERT INTO ACCOUNT_ORG(GUID,ORGGUID,CODE,NAME,FULLNAME) VALUES('{0}','{1}','{2}','{3}','{4}')";

        //导入科目--更新
        const string accountUpdateSql = @"UPDATE ACCOUNT_ORG SET NAME='{0}',FULLNAME='{1}' WHERE ORGGUID='{2}' AND GUID='{3}'";

        #endregion
        #region SAP RFC

        /// <summary>
        /// 导入SAP基础数据
        /// </summary>
        public void ImportBasicData(DataRowView drv)
        {
            // Each import opens its own accessor, so no connection state is shared between calls.
            NetAccesser access = new NetAccesser(facadeURL, linkType);
            bool boolMode = false; //是否是本地化模式
            // Only the string "1" selects local mode. Any other value, including null when the
            // reply is not a string, selects remote mode.
            string strdatabasemode = access.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
            if (strdatabasemode == "1") boolMode = true; else boolMode = false;

            LocalVoucher locality = new LocalVoucher();
            XmlNode rfcProperty = null;
            String Datastring = null;
            if (boolMode)
            {
                // In local mode the configuration text comes from LocalVoucher instead of the
                // facade.
                Datastring = locality.GetConfig("SAP.xml");
            }
            else
            {
                // A facade error is only shown, not returned from. Parsing below then runs on
                // whatever text came back, and a bad text surfaces as an exception caught at the
                // end.
                Datastring = (access.DoPostBack("Voucher", PublicString.UserGuid, "GetConfig", "SAP.xml")).ToString();
                if (access.HasError)
                {
                    this.romensForm.ShowMessage(access.Error.Message);
                }
            }
            try
            {
                #region Sap获取数据
                string BukrsCode = string.Empty;
                string importCenterDBType = string.Empty;
                string result = string.Empty;
                string errorMessage = string.Empty;
                System.Collections.Hashtable ht = new System.Collections.Hashtable();
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // Malformed XML throws here, and the catch block shows the message.
                xml.LoadXml(Datastring);
                //查找公司代码配置节的值
                XmlNode bukrscode = xml.SelectSingleNode("configuration/bukrscode");
                // Comma-separated company codes. If the node is missing, SelectSingleNode returns
                // null and reading InnerText throws, which is caught and shown.
                BukrsCode = bukrscode.InnerText;
                bukrscode = xml.SelectSingleNode("configuration/importcenterdbtype");
                // Passed as DBType for the cost and profit center imports only.
                importCenterDBType = bukrscode.InnerText;
                //加载RFC
                rfcProperty = xml.SelectSingleNode("configuration/rfcproperty");
                // Handed unchanged to every GetSapData call as the SAP connection settings.
                XmlNode rfcPropertySap = xml.SelectSingleNode("configuration/sapconn");
                //查找对应的表名和rfc函数
                for (int i = 0; i < rfcProperty.ChildNodes.Count; i++)
                {
                    // The hashtable is reused across nodes. Without this Clear, a second center
                    // branch would hit a duplicate "ConnStr" key, and Hashtable.Add throws on
                    // that.
                    ht.Clear();
                    SapStruct sap;
                    // The TableName and RFCFunction attributes are required. A missing attribute
                    // yields null, and the resulting exception aborts the rest of the import.
                    sap.TableName = rfcProperty.ChildNodes.Item(i).Attributes["TableName"].InnerText;
                    sap.RFCFun = rfcProperty.ChildNodes.Item(i).Attributes["RFCFunction"].InnerText;
                    // The text of every child element becomes a requested field name, kept in
                    // document order.
                    string[] Field = new string[rfcProperty.ChildNodes.Item(i).ChildNodes.Count];
                    for (int j = 0; j < rfcProperty.ChildNodes.Item(i).ChildNodes.Count; j++)
                    {
                        Field[j] = rfcProperty.ChildNodes.Item(i).ChildNodes.Item(j).InnerText;
                    }
                    sap.FieldName = Field;
                    string RfcName = rfcProperty.ChildNodes.Item(i).Name;
                    switch (RfcName)
                    {
                        case "account":
                            DataTable dt = new DataTable();
                            #region  账号
                            ArrayList sql = new ArrayList();
                            // The whole unsplit company-code string is passed to the RFC call.
                            // Splitting happens only for local filtering below.
                            dt = NcoQueryRFC.GetSapData(sap.FieldName, sap.TableName, sap.RFCFun, BukrsCode, rfcPropertySap);
                            // Loads the organization's existing accounts, so each SAP row can be
                            // classified as an insert or an update.
                            DataTable dtAccount = access.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", FormatSql(accountSelectSql, drv["GUID"].ToString())) as DataTable;

                            // RemoveEmptyEntries drops blanks: "1000,,2000" becomes
                            // {"1000","2000"}. An empty setting gives an empty array, which keeps
                            // every row.
                            string[] strAgreeBukrsCode = BukrsCode.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            System.Collections.Generic.IEnumerable<DataRow> query = GetBukrsRows(dt, strAgreeBukrsCode);

                            foreach (DataRow row in query)
                            {
                                // Duplicates are detected by comparing the full insert statement
                                // text. Repeated SAP rows with the same SAKNR and TXT50 therefore
                                // add at most one insert.
                                if (!sql.Contains(FormatSql(accountInsertSql, row["SAKNR"].ToString(), drv["GUID"].ToString(), row["SAKNR"].ToString(), row["TXT50"].ToString(), row["TXT50"].ToString())))
                                {
                                    // SAKNR serves as both GUID and CODE, so an existing account
                                    // is matched on organization GUID, GUID and CODE all equal to
                                    // that value.
                                    if (dtAccount.Select(" ORGGUID='" + EscapeSql(drv["GUID"].ToString()) + "' AND GUID='" + EscapeSql(row["SAKNR"].ToString()) + "' AND CODE='" + EscapeSql(row["SAKNR"].ToString()) + "' ").Length == 0)
                                    {
                                        sql.Add(FormatSql(accountInsertSql, row["SAKNR"].ToString(), drv["GUID"].ToString(), row["SAKNR"].ToString(), row["TXT50"].ToString(), row["TXT50"].ToString()));
                                    }
                                    else
                                    {
                                        // An existing account keeps its GUID and CODE; NAME and
                                        // FULLNAME are both refreshed from TXT50.
                                        sql.Add(FormatSql(accountUpdateSql, row["TXT50"].ToString(), row["TXT50"].ToString(), drv["GUID"].ToString(), row["SAKNR"].ToString()));
                                    }
                                }

                                #endregion
                            }
                            // All statements go in one call. Any non-empty reply text counts as
                            // failure.
                            result = (access.DoPostBack("RCP", PublicString.UserGuid, "ExecSQLList", sql)).ToString();
                            // The failure is recorded, and the loop goes on to the remaining
                            // configuration nodes.
                            if (result.Length != 0) errorMessage += "科目导入失败！\r\n";
                            break;
                        case "costcenter":
                            DataTable dtCostCenter = new DataTable();
                            #region  成本中心
                            ArrayList CostCenterList = new ArrayList();
                            dtCostCenter = NcoQueryRFC.GetSapData(sap.FieldName, sap.TableName, sap.RFCFun, BukrsCode, rfcPropertySap);
                            string[] strAgreeBukrsCode2 = BukrsCode.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            System.Collections.Generic.IEnumerable<DataRow> query2 = GetBukrsRows(dtCostCenter, strAgreeBukrsCode2);
                            foreach (DataRow row in query2)
                            {
                                // Identical statements built from repeated SAP rows are collapsed
                                // into one.
                                if (!CostCenterList.Contains(FormatSql(costCenterSql, row["BUKRS"].ToString(), row["KOSTL"].ToString(), row["KTEXT"].ToString(), row["DATBI"].ToString(), row["DATAB"].ToString())))
                                {
                                    CostCenterList.Add(FormatSql(costCenterSql, row["BUKRS"].ToString(), row["KOSTL"].ToString(), row["KTEXT"].ToString(), row["DATBI"].ToString(), row["DATAB"].ToString()));
                                }
                            }
                            #endregion
                            // Putting the DELETE first clears the whole table before the inserts.
                            // Rows for company codes outside the filter are therefore removed, not
                            // kept.
                            CostCenterList.Insert(0, "DELETE FROM COSTCENTER");
                            // The target connection for center tables comes from the selected
                            // row's path1 column, not from the RCP channel used for accounts.
                            ht.Add("ConnStr", drv["path1"].ToString());
                            ht.Add("DBType", importCenterDBType);
                            ht.Add("SqlList", CostCenterList);
                            // The DELETE and inserts travel together in the SqlList entry. A
                            // non-empty reply is treated as failure.
                            result = (access.DoPostBack("Voucher", PublicString.UserGuid, "ImportCostProfitCenterData", ht)).ToString();
                            if (result.Length != 0) errorMessage += "成本中心导入失败！\r\n";
                            break;
                        case "profitcenter":
                            DataTable dtProfitCenter = new DataTable();
                            #region  利润中心
                            ArrayList ProfitCenterList = new ArrayList();
                            dtProfitCenter = NcoQueryRFC.GetSapData(sap.FieldName, sap.TableName, sap.RFCFun, BukrsCode, rfcPropertySap);

                            string[] strAgreeBukrsCode3 = BukrsCode.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                            System.Collections.Generic.IEnumerable<DataRow> query3 = GetBukrsRows(dtProfitCenter, strAgreeBukrsCode3);
                            foreach (DataRow row in query3)
                            {
                                if (!ProfitCenterList.Contains(FormatSql(profitCenterSql, row["BUKRS"].ToString(), row["PRCTR"].ToString(), row["KTEXT"].ToString(), row["DATBI"].ToString(), row["DATAB"].ToString())))
                                {
                                    ProfitCenterList.Add(FormatSql(profitCenterSql, row["BUKRS"].ToString(), row["PRCTR"].ToString(), row["KTEXT"].ToString(), row["DATBI"].ToString(), row["DATAB"].ToString()));
                                }
                            }
                            #endregion
                            // Same replace-all pattern as for cost centers: the table is emptied,
                            // then refilled with the filtered rows.
                            ProfitCenterList.Insert(0, "DELETE FROM PROFITCENTER");
                            ht.Add("ConnStr", drv["path1"].ToString());
                            ht.Add("DBType", importCenterDBType);
                            ht.Add("SqlList", ProfitCenterList);
                            result = (access.DoPostBack("Voucher", PublicString.UserGuid, "ImportCostProfitCenterData", ht)).ToString();
                            if (result.Length != 0) errorMessage += "利润中心导入失败！\r\n";
                            break;
                    }
                }
                // The success message appears only when every handled branch returned empty text.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    this.romensForm.ShowMessage(errorMessage);
                }
                else
                {
                    this.romensForm.ShowMessage("导入成功！");
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception stops the remaining nodes. Imports already sent by earlier branches
                // are not rolled back here.
                this.romensForm.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// 按照该公司需要的会计主体过滤
        /// </summary>
        /// <param name="dt">SAP返回的数据</param>
        /// <param name="AgreeBukrs">需要的会计主体</param>
        /// <returns></returns>
        private IEnumerable<DataRow> GetBukrsRows(DataTable dt, string[] AgreeBukrs)
        {
            IEnumerable<DataRow> query = null;

            // The query is deferred and runs when the caller enumerates it. A DBNull BUKRS reads
            // as null and never matches a code.
            if (AgreeBukrs.Length != 0)
            {
                query = from c in dt.AsEnumerable()
                        where AgreeBukrs.Contains(c.Field<string>("BUKRS"))
                        select c;
            }
            else
            {
                query = from c in dt.AsEnumerable()
                        select c;
            }
            return query;
        }

        /// <summary>
        /// Every argument, including ones that fill TO_DATE text, is escaped in place in the args
        /// array before formatting. A null argument is rendered as empty text by string.Format.
        /// Example: "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string FormatSql(string format, params object[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = EscapeSql(args[i] == null ? null : args[i].ToString());
            }
            return string.Format(format, args);
        }

        private static string EscapeSql(string value)
        {
            // Only single quotes are doubled. This matches both SQL literals and DataTable.Select
            // filter literals, which is why this method is used for both.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Groups one rfcproperty entry's table, function and field list for a single GetSapData
        /// call. All three fields are assigned before the struct is used.
        /// </summary>
        struct SapStruct
        {
            public string[] FieldName;
            public string TableName;
            public string RFCFun;
        }
        #endregion

        #endregion
    }
}
