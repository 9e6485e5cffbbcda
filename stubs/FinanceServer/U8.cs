// Part of the finance services stand-in (Server.cs): the U8+ OpenAPI's reads for 财务数据导入 (frmDataImport).
// The account is the package database that ToAccount names (ToAccount=u8api: u8api.db); each reply is a table.
using DatabaseServer;

namespace FinanceServer
{
    public static partial class U8
    {
        /// <summary>凭证字: guid, code, name</summary>
        public static string VoucherTypes(Request request)
        {
            return Request.Reply(ToAccountDatabase(request).GetDataTable("SELECT ISIGNSEQ guid, CSIGN code, CTEXT name FROM dsign ORDER BY ISIGNSEQ"));
        }

        /// <summary>
        /// 科目: code, name, grade, end_item_flag, bproperty (1 借), type (资产, 负债, ...), cmeasure, cashitem, the 辅助核算 flags
        /// supplier_acc, cust_acc, dept_acc, person_acc, item_acc (its 项目大类 cass_item), self_define1..5; flags 1/0
        /// </summary>
        public static string Accounts(Request request)
        {
            return Request.Reply(ToAccountDatabase(request).GetDataTable("SELECT ccode code, ccode_name name, igrade grade, bend end_item_flag, bproperty,"
                + " CASE cclass_engl WHEN 'ZC' THEN '资产' WHEN 'FZ' THEN '负债' WHEN 'GT' THEN '共同' WHEN 'QY' THEN '权益' WHEN 'CB' THEN '成本' WHEN 'SY' THEN '损益' END type,"
                + " ifnull(cmeasure,'') cmeasure, ifnull(bCashItem,0) cashitem, ifnull(bsup,0) supplier_acc, ifnull(bcus,0) cust_acc, ifnull(bdept,0) dept_acc,"
                + " ifnull(bperson,0) person_acc, ifnull(bitem,0) item_acc, ifnull(cass_item,'') cass_item, ifnull(bcDefine1,0) self_define1,"
                + " ifnull(bcDefine2,0) self_define2, ifnull(bcDefine3,0) self_define3, ifnull(bcDefine4,0) self_define4, ifnull(bcDefine5,0) self_define5"
                + " FROM code ORDER BY ccode"));
        }

        /// <summary>核算项目: 编码, 名称 (供应商, 客户, 部门, 职员, the 项目大类 and the 自定义项)</summary>
        public static string ItemClasses(Request request)
        {
            return Request.Reply(ToAccountDatabase(request).GetDataTable("SELECT '供应商' 编码, '供应商' 名称 UNION ALL SELECT '客户', '客户' UNION ALL SELECT '部门', '部门'"
                + " UNION ALL SELECT '职员', '职员' UNION ALL SELECT CITEM_CLASS, CITEM_NAME FROM FITEM"
                + " UNION ALL SELECT citem, CASE WHEN ifnull(citemname,'')='' THEN citem ELSE citemname END FROM Userdef WHERE cclass='单据头'"));
        }

        private static SqlDatabase ToAccountDatabase(Request request)
        {
            return request.Package(request.Query["ToAccount"]);
        }
    }
}
