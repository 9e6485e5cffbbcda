using System;
using System.Data;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.K3Cloud
{
    /// <summary>
    /// 金蝶K3 Cloud 的查询: 经凭证服务(Voucher GetK3CloudTableInfo)读取金蝶K3 Cloud接口方案的账套
    /// </summary>
    public class K3CloudInterFace
    {
        public string FacadeURl { get; set; }

        public emLinkType LinkType { get; set; }

        /// <summary>
        /// 凭证字: FNumber, FNAME
        /// </summary>
        public DataTable VouchergroupQuery()
        {
            return Query("SELECT FNumber, FName FNAME FROM T_BD_VoucherGroup ORDER BY FNumber");
        }

        /// <summary>
        /// 科目: FNumber, FNAME, FLevel, FDC, FParentID, FISCASH, FISBANK, 核算维度的编码和名称(逗号分隔)
        /// </summary>
        public DataTable Accountquery()
        {
            return Query("SELECT FNumber, FName FNAME, FLevel, FDC, FParentID, FIsCash FISCASH, FIsBank FISBANK, FFlexNumbers FFlEXITEMPROPERTYNumber, FFlexNames FFlEXITEMPROPERTYName FROM T_BD_Account ORDER BY FNumber");
        }

        /// <summary>
        /// 核算维度: FNumber, FName, FFlexNumber
        /// </summary>
        public DataTable FlexItemPtyQuery()
        {
            return Query("SELECT FNumber, FName, FFlexNumber FROM T_BD_FlexItemProperty ORDER BY FNumber");
        }

        /// <summary>
        /// 银行账号: FNumber, FNAME
        /// </summary>
        public DataTable BankAcntQuery()
        {
            return Query("SELECT FNumber, FName FNAME FROM T_CN_BankAcnt ORDER BY FNumber");
        }

        private DataTable Query(string sql)
        {
            NetAccesser netAccesser = new NetAccesser(this.FacadeURl, this.LinkType);
            DataTable table = netAccesser.DoPostBack("Voucher", PublicString.UserGuid, "GetK3CloudTableInfo", sql) as DataTable;
            if (netAccesser.HasError)
                throw new InvalidOperationException(netAccesser.Error.Message);
            return table;
        }
    }
}
