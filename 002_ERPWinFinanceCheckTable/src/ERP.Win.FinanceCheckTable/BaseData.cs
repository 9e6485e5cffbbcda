/*
 * Turns a chosen finance system and kind of master data into one export call. Out asks GetDataOut
 * for a new IDataOut exporter, then sends the rows to the matching Out* method and returns that
 * method's text. GetDataOut builds the exporter from the URL, link type and connection string
 * given to the constructor, plus DataCenterID. It reads DataCenterID, ParaTable and dbUser at call
 * time, so these must be set before Out. ParaTable reaches only the NC and EAS exporters, and
 * dbUser reaches only INSPUR_GS.
 */
using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable
{
    class BaseData
    {
        public string DataCenterID { get; set; }

        public System.Collections.Hashtable ParaTable { get; set; }

        private string facadeUrl = string.Empty;
        private Romens.RCP.NET.emLinkType linkType = Romens.RCP.NET.emLinkType.NetRemoting;
        private string connStr = string.Empty;
        /// <summary>
        /// Stays null when the three-argument constructor is used. GetDataOut uses it only as a
        /// fallback for exporters whose DataBaseType is still null.
        /// </summary>
        private string dbType = null;
        /// <summary>
        /// Passed only to the Inspur_GS_OUT constructor. It must be assigned before Out is called
        /// for INSPUR_GS.
        /// </summary>
        public string dbUser = string.Empty;

        /// <summary>
        /// Leaves dbType null, so exporters that GetDataOut does not give an explicit DataBaseType
        /// end up with null.
        /// </summary>
        public BaseData(string facadeUrl, Romens.RCP.NET.emLinkType linkType, string connStr)
        {
            this.facadeUrl = facadeUrl;
            this.linkType = linkType;
            this.connStr = connStr;
        }

        /// <param name="dbType">数据库类型：Oracle/SqlServer</param>
        public BaseData(string facadeUrl, Romens.RCP.NET.emLinkType linkType, string connStr, string dbType)
        {
            this.facadeUrl = facadeUrl;
            this.linkType = linkType;
            this.connStr = connStr;
            this.dbType = dbType;
        }

        /// <summary>
        /// INSPUR_PS and KINGDEE_KIS have no case in GetDataOut. Passing either one makes Out
        /// return the unsupported-type message.
        /// </summary>
        public enum FinanceType
        {
            KINGDEE_EAS,
            KINGDEE_K3,
            UFIDA_NC,
            UFIDA_U8,
            UFIDA_TT,
            INSPUR_PS,
            INSPUR_GS,
            KINGDEE_KIS,
            KINGDEE_CLOUD,
            JSP,
            UFIDA_T3,
            UFIDA_T6,
            UFIDA_U8_PLUS,
            UFIDA_U8_PLUS_DB
        }

        /// <summary>
        /// 基础数据枚举
        /// </summary>
        public enum BaseDataType
        {
            Supplier,
            Customer,
            Materiel,
            Employee,
            Department,
            SupBalItem
        }

        /// <summary>
        /// 导出
        /// </summary>
        public string Out(FinanceType financeType, BaseDataType dataType, List<DataRow> rows)
        {
            // A new exporter is built on every call; nothing is cached between exports.
            ERP.Win.FinanceCheckTable.DataOut.IDataOut dataOut = GetDataOut(financeType);
            if (dataOut == null)
            {
                // Returned as ordinary result text rather than thrown. Callers cannot tell this
                // message from an exporter's own output by type.
                return "财务类型未支持该基础数据导出";
            }
            // Stays empty when dataType is not one of the six handled values, for example an
            // integer cast to the enum.
            string result = string.Empty;
            switch (dataType)
            {
                case BaseDataType.Supplier:
                    result = dataOut.OutSupplier(rows);
                    break;
                case BaseDataType.Customer:
                    result = dataOut.OutCustomer(rows);
                    break;
                case BaseDataType.Materiel:
                    result = dataOut.OutMateriel(rows);
                    break;
                case BaseDataType.Employee:
                    result = dataOut.OutEmployee(rows);
                    break;
                case BaseDataType.Department:
                    result = dataOut.OutDeparment(rows);
                    break;
                case BaseDataType.SupBalItem:
                    result = dataOut.OutSupBalItem(rows);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 获取对应财务类型的DataOut
        /// </summary>
        private ERP.Win.FinanceCheckTable.DataOut.IDataOut GetDataOut(FinanceType financeType)
        {
            // Remains null for any FinanceType without a case below. Out treats that null as an
            // unsupported type.
            ERP.Win.FinanceCheckTable.DataOut.IDataOut dataOut = null;
            switch (financeType)
            {
                // U8, K3, Cloud, Inspur GS, T3, T6 and U8_PLUS_DB are forced to "SqlServer", and
                // JSP to "Oracle", regardless of dbType.
                case FinanceType.UFIDA_U8:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_U8(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                // NC, EAS, TT and U8_PLUS get no DataBaseType here. Unless their own constructor
                // sets one, they receive dbType through the fallback below.
                case FinanceType.UFIDA_NC:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_NC(facadeUrl, linkType, this.ParaTable);
                    dataOut.ConnStr = connStr;
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.KINGDEE_EAS:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.KINGDEE_EAS(facadeUrl, linkType, this.ParaTable);
                    dataOut.ConnStr = connStr;
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.KINGDEE_K3:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.KINGDEE_K3(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.UFIDA_TT:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_TT(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.KINGDEE_CLOUD:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.KINGDEE_CLOUD_OUT(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.JSP:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.JSP_OUT(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "Oracle";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.INSPUR_GS:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.Inspur_GS_OUT(facadeUrl, linkType, dbUser);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.UFIDA_T3:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_T3(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.UFIDA_T6:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_T6(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.UFIDA_U8_PLUS:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_U8_Plus(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataCenterID = DataCenterID;
                    break;
                case FinanceType.UFIDA_U8_PLUS_DB:
                    dataOut = new ERP.Win.FinanceCheckTable.DataOut.UFIDA_U8_Plus_DB(facadeUrl, linkType);
                    dataOut.ConnStr = connStr;
                    dataOut.DataBaseType = "SqlServer";
                    dataOut.DataCenterID = DataCenterID;
                    break;
                default:
                    break;
            }
            // Fills DataBaseType only while it is still null. Example: an instance built with
            // dbType "Oracle" gives UFIDA_NC "Oracle", while KINGDEE_K3 keeps the "SqlServer"
            // assigned above.
            if (dataOut != null && dataOut.DataBaseType == null)
                dataOut.DataBaseType = dbType;
            return dataOut;
        }
    }
}
