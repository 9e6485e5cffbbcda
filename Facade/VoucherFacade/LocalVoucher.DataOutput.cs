using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 基础数据导出(frmDataOutput, frmDataOutput1 与各财务软件的 DataOut)所调用的部分。
    /// EAS、T+、U8+(OpenAPI)经其服务导入: 档案表(code 编码, name 名称)以 DataTable 的 XML 发给服务的
    /// ImportBaseData, 成功后选中的行记入导出记录表(Export*)
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// ERP 数据库上取一个值(如导出查询 DataQueryDefine.SELECTSQL); 没有时为 null
        /// </summary>
        public string GetVoucherValue(string sql)
        {
            object value = Erp.GetValue(sql);
            return value == null || value is DBNull ? null : value.ToString();
        }

        /// <summary>
        /// 同上, 参数 {DataCenterID, SQL}
        /// </summary>
        public string GetVoucherValue(Hashtable ht)
        {
            return GetVoucherValue(Convert.ToString(ht["SQL"]));
        }

        /// <summary>
        /// ERP 数据库上的查询(已导出的 Export*)
        /// </summary>
        public DataTable ExecQuery(string sql)
        {
            return Erp.GetDataTable(sql);
        }

        /// <summary>
        /// ERP 数据库上以一个事务执行(导出记录); 返回""或错误信息
        /// </summary>
        public string ExecCWJKSqlList(ArrayList sqls)
        {
            return Erp.ExecSQLList(sqls);
        }

        /// <summary>
        /// 金蝶EAS: {table 导出的行, path1 EAS 服务地址, path2, BaseDataType, DataFilterTable 已导出的 TJBH}
        /// </summary>
        public string EasBaseDataOut(Hashtable ht)
        {
            return BaseDataOut(ht["path1"] + "/ImportBaseData?type=" + ht["BaseDataType"], ht, ((DataTable)ht["table"]).Rows);
        }

        /// <summary>
        /// 用友T+: {BaseDataType, data 导出的行, DataFilterTable, ConnStr 含 T+ 服务地址 URL}
        /// </summary>
        public string TTBaseDataOut(Hashtable ht)
        {
            return BaseDataOut(ConnStrValue(ht["ConnStr"], "URL") + "/ImportBaseData?type=" + ht["BaseDataType"], ht, (IEnumerable)ht["data"]);
        }

        /// <summary>
        /// 用友U8+ OpenAPI: {BaseDataType, data, DataFilterTable, ConnStr: AppKey, AppSecret, FromAccount, ToAccount, URL}
        /// </summary>
        public string U8PlusBaseDataOut(Hashtable ht)
        {
            return BaseDataOut(U8PlusUrl(Convert.ToString(ht["ConnStr"]), "ImportBaseData") + "&type=" + ht["BaseDataType"], ht, (IEnumerable)ht["data"]);
        }

        /// <summary>
        /// 未导出(不在 DataFilterTable)且有财务编码的行发给服务, 成功后记入导出记录表; 返回""或错误信息
        /// </summary>
        private static string BaseDataOut(string url, Hashtable ht, IEnumerable rows)
        {
            string[] kind = BaseDataKind(ht["BaseDataType"]);
            DataTable filter = ht["DataFilterTable"] as DataTable;
            DataTable items = new DataTable("item");
            items.Columns.Add("code");
            items.Columns.Add("name");
            ArrayList exports = new ArrayList();
            foreach (DataRow row in rows)
            {
                if (Convert.ToString(row["财务编码"]).Trim().Length == 0 || filter != null && filter.Select("TJBH=" + SqlText(row["TJBH"])).Length > 0)
                    continue;
                items.Rows.Add(row["财务编码"], row[kind[1]]);
                exports.Add("INSERT INTO " + kind[0] + "(TJBH,DWID,MC) VALUES(" + SqlText(row["TJBH"]) + "," + SqlText(row["财务编码"]) + "," + SqlText(row[kind[1]]) + ")");
            }
            if (items.Rows.Count == 0)
                return "";
            StringWriter xml = new StringWriter();
            items.WriteXml(xml, XmlWriteMode.WriteSchema);
            try
            {
                CallService(url, xml.ToString());
            }
            catch (WebException err)
            {
                return err.Message;
            }
            catch (InvalidOperationException err)
            {
                return err.Message;
            }
            return Erp.ExecSQLList(exports);
        }

        /// <summary>
        /// 基础数据类型: 导出记录表, 行中的名称列
        /// </summary>
        private static string[] BaseDataKind(object type)
        {
            switch (Convert.ToString(type))
            {
                case "sup": return new[] { "ExportSupplier", "供应商名称" };
                case "cus": return new[] { "ExportCustomer", "客户名称" };
                case "mat": return new[] { "ExportMateriel", "商品通用名称" };
                case "emp": return new[] { "ExportEmployee", "职员名称" };
                case "dep": return new[] { "ExportDepartment", "部门名称" };
            }
            throw new ArgumentException("不支持的基础数据类型: " + type);
        }

        /// <summary>
        /// 连接串(键=值;...)中一个键的值
        /// </summary>
        private static string ConnStrValue(object connStr, string key)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = Convert.ToString(connStr);
            object value;
            return builder.TryGetValue(key, out value) ? value.ToString() : "";
        }
    }
}
