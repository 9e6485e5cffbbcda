/*
 * Exports materials, employees and departments. OutRows packs the rows, the class's path1 and
 * path2, a type code and the result of the kind's export query into a Hashtable. On every call it
 * asks the server for the data access mode and then runs the export locally or on the server.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// 金蝶EAS: 商品、职员、部门(没有专门的导出查询, 选中的行交给 EAS 服务, 同供应商、客户的导出)
    /// </summary>
    public partial class KINGDEE_EAS
    {
        public string OutMateriel(List<DataRow> rowList)
        {
            return OutRows(rowList, "mat", "SELECT TJBH FROM ExportMateriel");
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            return OutRows(rowList, "emp", "SELECT TJBH FROM ExportEmployee");
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return OutRows(rowList, "dep", "SELECT TJBH FROM ExportDepartment");
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            return "财务类型未支持该基础数据导出";
        }

        private string OutRows(List<DataRow> rowList, string baseDataType, string exportSql)
        {
            // Checked first because CopyToDataTable throws on an empty sequence, and so that no
            // server call is made.
            if (rowList.Count == 0)
                return "没有需要传输的数据！";
            Hashtable ht = new Hashtable();
            ht.Add("table", rowList.CopyToDataTable());
            ht.Add("path1", path1);
            ht.Add("path2", path2);
            ht.Add("BaseDataType", baseDataType);
            ht.Add("DataFilterTable", facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecQuery", exportSql));
            // Re-read on each call; a non-string or null reply compares as not "1" and selects the
            // server path.
            blLocal = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string == "1";
            if (blLocal)
                return local.EasBaseDataOut(ht);
            string str = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "EasBaseDataOut", ht) as string;
            // On the server path a facade error returns its message instead of the reply.
            return facade.HasError ? facade.Error.Message : str;
        }
    }
}
