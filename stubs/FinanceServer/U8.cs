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

        private static SqlDatabase ToAccountDatabase(Request request)
        {
            return request.Package(request.Query["ToAccount"]);
        }
    }
}
