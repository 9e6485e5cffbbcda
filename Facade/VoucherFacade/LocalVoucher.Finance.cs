using System;
using System.Collections;
using System.Data;
using DatabaseServer;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 接口方案及其财务软件数据库(frmToFinance, frmG3DataTran, frmCode, frmG3Code 所调用的部分)。
    /// 参数 {ConnStr: 接口方案的 CONNSTRING, QueryInfo: SQL, DataBaseType: "ORACLE"(金算盘)}; 替身数据库接受两种方言
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 接口方案: 执行给定的查询; 为空时返回 VOUCHERINTERFACESETTING 的全部列
        /// </summary>
        public DataTable GetVoucherSetting(string sql)
        {
            return Erp.GetDataTable(string.IsNullOrEmpty(sql) ? "SELECT * FROM VOUCHERINTERFACESETTING ORDER BY CODE" : sql);
        }

        /// <summary>
        /// 在财务软件数据库上执行查询
        /// </summary>
        public DataTable GetCWTableInfo(Hashtable ht)
        {
            return FinanceDatabase(ht).GetDataTable(FinanceQuery(ht));
        }

        /// <summary>
        /// 在财务软件数据库上取一个值(首行首列)
        /// </summary>
        public object GetCWValueInfo(Hashtable ht)
        {
            return FinanceDatabase(ht).GetValue(FinanceQuery(ht));
        }

        /// <summary>
        /// 在财务软件数据库上以一个事务执行 QueryInfo 的语句; 返回""或错误信息
        /// </summary>
        public string ExecCWSQLList(Hashtable ht)
        {
            try
            {
                return FinanceDatabase(ht).ExecSQLList((IList)ht["QueryInfo"]);
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        private static SqlDatabase FinanceDatabase(Hashtable ht)
        {
            return SqlDatabase.Package(Convert.ToString(ht["ConnStr"]));
        }

        private static string FinanceQuery(Hashtable ht)
        {
            string sql = Convert.ToString(ht["QueryInfo"]);
            if (sql.Trim().Length == 0)
                throw new ArgumentException("该财务软件不支持此项目的查询!");
            return sql;
        }
    }
}
