/*
 * Exports base data into an Oracle finance database. Each public method hands the rows to
 * PackageDataOut.Out with a query of existing codes and an insert template. Suppliers and
 * customers share the Customer table and the same insert; materials, employees and departments
 * each go to their own table. OutSupBalItem returns a not-supported message.
 */
using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// 金算盘(Oracle): 供应商、客户为往来单位(Customer, 同业务项目导出), 部门、职员、商品各入其表
    /// </summary>
    class JSP_OUT : IDataOut
    {
        /// <summary>
        /// The ID comes from Customer_seq and the type is the smallest existing lngCustomerTypeID.
        /// strCategory is 1, tax number and address are single spaces, and the start date is the
        /// server date as text in yyyy-MM-dd form.
        /// </summary>
        private const string CustomerSql = "Insert Into Customer(lngCustomerID,lngCustomerTypeID,strCustomerCode,strCustomerName,strCategory,strTaxNO,strBillToAddress,strstartdate) " +
            "values (Customer_seq.nextval,(Select Min(lngCustomerTypeID) From CustomerType),'{0}','{1}',1,' ',' ',to_char(sysdate,'yyyy-MM-dd'))";

        private Romens.RCP.NET.NetAccesser facade = null;

        public JSP_OUT(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        public string ConnStr { get; set; }

        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }

        public string OutSupplier(List<DataRow> rowList)
        {
            // Same query and insert as customers; only the name column and the export table
            // differ.
            return PackageDataOut.Out(facade, this, rowList, "Select strCustomerCode From Customer", CustomerSql, "供应商名称", "ExportSupplier");
        }

        public string OutCustomer(List<DataRow> rowList)
        {
            return PackageDataOut.Out(facade, this, rowList, "Select strCustomerCode From Customer", CustomerSql, "客户名称", "ExportCustomer");
        }

        public string OutMateriel(List<DataRow> rowList)
        {
            // NVL(Max(ID),0)+1 gives 1 for an empty table and 42 when the highest ID is 41,
            // computed inside the insert itself.
            return PackageDataOut.Out(facade, this, rowList, "Select STRITEMCODE From ITEM",
                "Insert Into ITEM(LNGITEMID,STRITEMCODE,STRITEMNAME) Select NVL(Max(LNGITEMID),0)+1,'{0}','{1}' From ITEM", "商品通用名称", "ExportMateriel");
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            return PackageDataOut.Out(facade, this, rowList, "Select STREMPLOYEECODE From EMPLOYEE",
                "Insert Into EMPLOYEE(LNGEMPLOYEEID,STREMPLOYEECODE,STREMPLOYEENAME) Select NVL(Max(LNGEMPLOYEEID),0)+1,'{0}','{1}' From EMPLOYEE", "职员名称", "ExportEmployee");
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return PackageDataOut.Out(facade, this, rowList, "Select STRDEPARTMENTCODE From department",
                "Insert Into department(LNGDEPARTMENTID,STRDEPARTMENTCODE,STRDEPARTMENTNAME) Select NVL(Max(LNGDEPARTMENTID),0)+1,'{0}','{1}' From department", "部门名称", "ExportDepartment");
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            return "财务类型未支持该基础数据导出";
        }
    }
}
