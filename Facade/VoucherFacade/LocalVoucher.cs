using System;
using System.Collections;
using System.Data;
using DatabaseServer;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务(服务器"Voucher"; 本地模式直接调用)。每个调用它的部分一个文件:
    /// LocalVoucher.VchTemplate.cs(003 凭证模板), LocalVoucher.Finance.cs(接口方案及财务软件数据库)
    /// </summary>
    public partial class LocalVoucher
    {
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
