/*
 * Exports base data into a finance database whose columns are prefixed with their table name. Each
 * public method passes one kind of row to PackageDataOut.Out with a query of existing codes and an
 * insert template. Suppliers and customers share the LSWLDW table and differ only in the name
 * column read from the rows and the export table name. OutSupBalItem returns a not-supported
 * message.
 */
using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// 浪潮GS: 供应商、客户为往来单位(LSWLDW), 商品(LSWLZD)、职员(LSZGZD)、部门(LSBMZD), 表属数据库用户 dbUser
    /// </summary>
    class Inspur_GS_OUT : IDataOut
    {
        private Romens.RCP.NET.NetAccesser facade = null;
        private string owner = string.Empty;

        public Inspur_GS_OUT(string facadeUrl, Romens.RCP.NET.emLinkType linkType, string dbUser)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
            // A trailing dot makes "gs" qualify tables as "gs.LSWLDW"; an empty dbUser leaves
            // table names unqualified.
            owner = string.IsNullOrEmpty(dbUser) ? string.Empty : dbUser + ".";
        }

        public string ConnStr { get; set; }

        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }

        public string OutSupplier(List<DataRow> rowList)
        {
            return Out(rowList, "LSWLDW", "DWBH", "DWMC", "供应商名称", "ExportSupplier");
        }

        public string OutCustomer(List<DataRow> rowList)
        {
            return Out(rowList, "LSWLDW", "DWBH", "DWMC", "客户名称", "ExportCustomer");
        }

        public string OutMateriel(List<DataRow> rowList)
        {
            return Out(rowList, "LSWLZD", "WLBH", "WLMC", "商品通用名称", "ExportMateriel");
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            return Out(rowList, "LSZGZD", "ZGBH", "ZGXM", "职员名称", "ExportEmployee");
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return Out(rowList, "LSBMZD", "BMBH", "BMMC", "部门名称", "ExportDepartment");
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            return "财务类型未支持该基础数据导出";
        }

        /// <summary>
        /// 浪潮的字段名为 表名_字段
        /// </summary>
        private string Out(List<DataRow> rowList, string table, string code, string name, string nameColumn, string exportTable)
        {
            // E.g. department gives "Select LSBMZD_BMBH From LSBMZD" and an insert of '{0}','{1}'
            // into LSBMZD_BMBH and LSBMZD_BMMC.
            string codeField = table + "_" + code;
            return PackageDataOut.Out(facade, this, rowList, "Select " + codeField + " From " + owner + table,
                "Insert Into " + owner + table + "(" + codeField + "," + table + "_" + name + ") Values ('{0}','{1}')", nameColumn, exportTable);
        }
    }
}
