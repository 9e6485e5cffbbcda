using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly. Each Out method
    /// takes one kind of master data as a list of rows and returns a string.
    /// </summary>
    interface IDataOut
    {
        string DataCenterID { get; set; }
        /// <summary>
        /// 连接串
        /// </summary>
        string ConnStr { get; set; }
        /// <summary>
        /// 数据库类型
        /// </summary>
        string DataBaseType { get; set; }
        /// <summary>
        /// 数据交换供应商
        /// </summary>
        string OutSupplier(List<DataRow> rowList);
        /// <summary>
        /// 数据交换客户资料
        /// </summary>
        string OutCustomer(List<DataRow> rowList);
        /// <summary>
        /// 数据交换产品资料
        /// </summary>
        string OutMateriel(List<DataRow> rowList);
        /// <summary>
        /// 数据交换职员资料
        /// </summary>
        string OutEmployee(List<DataRow> rowList);
        /// <summary>
        /// 数据交换部门资料
        /// </summary>
        string OutDeparment(List<DataRow> rowList);
        /// <summary>
        /// 往来核算项目
        /// </summary>
        string OutSupBalItem(List<DataRow> rowList);
    }
}
