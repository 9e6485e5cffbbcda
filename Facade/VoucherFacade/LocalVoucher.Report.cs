using System;
using System.Collections;
using System.Data;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 002 财务对账(FinanceCheck, FinanceYFCheck, FinanceYSCheck)所调用的部分
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 浪潮财务余额: 查询定义 QueryInfo 代入 [FYear] 会计年度(yyyy)、[FPeriod] 会计期间(MM)、[DWBH] 单位编号(方案的
        /// ORGCODE), 在接口方案的财务软件数据库(ConnStr)上执行
        /// </summary>
        public DataTable GetLCTaxInfo(Hashtable ht)
        {
            string sql = FinanceQuery(ht);
            foreach (string key in new string[] { "FYear", "FPeriod", "DWBH" })
                sql = sql.Replace("[" + key + "]", Convert.ToString(ht[key]).Replace("'", "''"));
            return FinanceDatabase(ht).GetDataTable(sql);
        }
    }
}
