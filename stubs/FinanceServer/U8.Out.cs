// Part of the U8 OpenAPI stand-in (FinanceServer.U8): the base-data import that the program's U8+ export calls
// (LocalVoucher.U8PlusBaseDataOut). POST /u8/ImportBaseData?...ToAccount=<account>&type=sup|cus|dep, the body the
// items (code, name); the account's package database (ToAccount.db) gains those it lacks. Answers "" or an error.
namespace FinanceServer
{
    public static partial class U8
    {
        public static string ImportBaseData(Request request)
        {
            string type = request.Query["type"];
            string table = type == "sup" ? "Vendor" : type == "cus" ? "Customer" : type == "dep" ? "Department" : null;
            if (table == null)
                throw new System.ArgumentException("U8 OpenAPI 不导入这类档案: " + type);
            string prefix = type == "sup" ? "cVen" : type == "cus" ? "cCus" : "cDep";
            PackageItems.Insert(ToAccountDatabase(request), table, prefix + "Code," + prefix + "Name", "{0},{1}", prefix + "Code={0}", PackageItems.Of(request));
            return "";
        }
    }
}
