/*
 * Exports base data into a finance database where each kind has its own table with FNUMBER for the
 * code and FNAME for the name. Every public method but OutSupBalItem goes through Out, which
 * builds a query of existing codes and an insert template for PackageDataOut.Out. OutSupBalItem
 * returns a not-supported message.
 */
using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// 金蝶K3 Cloud(其数据库): 供应商、客户、物料、员工、部门各入其表(FNUMBER 编码, FNAME 名称)
    /// </summary>
    class KINGDEE_CLOUD_OUT : IDataOut
    {
        private Romens.RCP.NET.NetAccesser facade = null;

        public KINGDEE_CLOUD_OUT(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        public string ConnStr { get; set; }

        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }

        public string OutSupplier(List<DataRow> rowList)
        {
            return Out(rowList, "T_BD_SUPPLIER", "供应商名称", "ExportSupplier");
        }

        public string OutCustomer(List<DataRow> rowList)
        {
            return Out(rowList, "T_BD_CUSTOMER", "客户名称", "ExportCustomer");
        }

        public string OutMateriel(List<DataRow> rowList)
        {
            return Out(rowList, "T_BD_MATERIAL", "商品通用名称", "ExportMateriel");
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            return Out(rowList, "T_HR_EMPINFO", "职员名称", "ExportEmployee");
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return Out(rowList, "T_BD_DEPARTMENT", "部门名称", "ExportDepartment");
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            return "财务类型未支持该基础数据导出";
        }

        private string Out(List<DataRow> rowList, string table, string nameColumn, string exportTable)
        {
            // E.g. departments give "Select FNUMBER From T_BD_DEPARTMENT" and "Insert Into
            // T_BD_DEPARTMENT(FNUMBER,FNAME) Values ('{0}','{1}')".
            return PackageDataOut.Out(facade, this, rowList, "Select FNUMBER From " + table,
                "Insert Into " + table + "(FNUMBER,FNAME) Values ('{0}','{1}')", nameColumn, exportTable);
        }
    }
}
