// Part of the finance services stand-in (Server.cs): the Kingdee EAS service's reads for 财务数据导入 (frmDataImport),
// from eas.db (the EAS scheme's PATH1 http://127.0.0.1:8790/eas); each reply is a table.
namespace FinanceServer
{
    public static partial class Eas
    {
        /// <summary>
        /// 科目 with the columns the import reads; 科目余额方向 0 借 1 贷, 公司辅助核算编码/名称 '+' separated
        /// </summary>
        public static string Accounts(Request request)
        {
            return Request.Reply(request.Package("eas").GetDataTable("SELECT FNumber 会计科目编码, FName_L2 会计科目名称, ifnull(FLongName, FName_L2) 长名称,"
                + " FLevel 级次, FIsLeaf 是否叶子节点, FDC 科目余额方向, FAccountType 科目类型编码, FIsQty 数量核算, FUnit 计量单位编码, FIsCash 是否现金科目,"
                + " FIsBank 是否银行科目, FParentNumber 父科目编码, FAsstNumbers 公司辅助核算编码, FAsstNames 公司辅助核算名称 FROM T_BD_AccountView ORDER BY FNumber"));
        }

        /// <summary>
        /// 辅助核算类型: 编码, 名称; an account names its types (公司辅助核算名称), so the code is the name
        /// </summary>
        public static string ItemClasses(Request request)
        {
            return Request.Reply(request.Package("eas").GetDataTable("SELECT FName_L2 编码, FName_L2 名称 FROM T_BD_AsstActType ORDER BY FNumber"));
        }
    }
}
