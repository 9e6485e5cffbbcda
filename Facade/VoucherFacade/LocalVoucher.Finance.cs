using System.Data;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 财务接口方案
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 凭证接口方案: 执行给出的查询; 为空时返回全部方案
        /// </summary>
        public DataTable GetVoucherSetting(string sql)
        {
            return Erp.GetDataTable(string.IsNullOrEmpty(sql) ? "SELECT * FROM VOUCHERINTERFACESETTING ORDER BY CODE" : sql);
        }
    }
}
