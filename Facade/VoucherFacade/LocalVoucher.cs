using System;
using System.Collections;
using System.Configuration;
using System.Data;
using DatabaseServer;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务(服务器"Voucher"; 本地模式直接调用)。每个调用它的部分一个文件:
    /// LocalVoucher.VchTemplate.cs(003 凭证模板), LocalVoucher.Finance.cs(接口方案及财务软件数据库),
    /// LocalVoucher.DataImport.cs(财务数据导入), LocalVoucher.DataOutput.cs(基础数据导出), LocalVoucher.Report.cs(财务对账),
    /// LocalVoucher.VoucherMake.cs(001 凭证生成); 本文件: 数据访问方式与业务数据中心(DATACENTER)
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 数据访问方式(设置 DataAccessMode): "1" 客户端直接调用本类, 其他经服务器
        /// </summary>
        public string GetDataAccessMode(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// 业务数据中心 {DataCenterID: DATACENTER.GUID, SQL}: 取数据集
        /// </summary>
        public DataSet GetDataSet(Hashtable ht)
        {
            return DataCenter(ht).GetDataSet(Convert.ToString(ht["SQL"]));
        }

        /// <summary>
        /// 业务数据中心: 取数据表
        /// </summary>
        public DataTable GetDataTable(Hashtable ht)
        {
            return DataCenter(ht).GetDataTable(Convert.ToString(ht["SQL"]));
        }

        /// <summary>
        /// 业务数据中心: 取一个值(首行首列)
        /// </summary>
        public object GetValue(Hashtable ht)
        {
            return DataCenter(ht).GetValue(Convert.ToString(ht["SQL"]));
        }

        /// <summary>
        /// 业务数据中心: 执行一条语句; 返回""或错误信息
        /// </summary>
        public string ExecSQL(Hashtable ht)
        {
            return DataCenter(ht).ExecSQLList(new ArrayList { ht["SQL"] });
        }

        /// <summary>
        /// 业务数据中心: 以一个事务执行 SQLList 的语句; 返回""或错误信息
        /// </summary>
        public string ExecSQLList(Hashtable ht)
        {
            return DataCenter(ht).ExecSQLList((IList)ht["SQLList"]);
        }

        /// <summary>
        /// DATACENTER 的连接(CONNSTRING 指明其数据库文件)
        /// </summary>
        private static SqlDatabase DataCenter(Hashtable ht)
        {
            object connStr = Erp.GetValue("SELECT CONNSTRING FROM DATACENTER WHERE GUID=" + SqlText(ht["DataCenterID"]));
            if (connStr == null || connStr is DBNull)
                throw new ArgumentException("没有这个数据中心: " + ht["DataCenterID"]);
            return SqlDatabase.Package(connStr.ToString());
        }

        /// <summary>
        /// ERP数据库
        /// </summary>
        private static SqlDatabase Erp
        {
            get { return SqlDatabase.Erp; }
        }

        /// <summary>
        /// 字符串常量: 'text'
        /// </summary>
        private static string SqlText(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }

        /// <summary>
        /// 整数常量
        /// </summary>
        private static string SqlInt(object value)
        {
            return value == null || value is DBNull || Convert.ToString(value) == "" ? "0" : Convert.ToInt32(value).ToString();
        }
    }
}
