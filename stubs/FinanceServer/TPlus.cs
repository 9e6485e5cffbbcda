// Stand-in for the UFIDA T+ service that the program's T+ export calls (LocalVoucher.TTBaseDataOut; the
// scheme's CONNSTRING names its URL): POST /tplus/ImportBaseData?type=sup|cus, the body the items (code, name);
// tplus.db's partners (AA_Partner) gain those it lacks. Answers "" or an error.
namespace FinanceServer
{
    public static class TPlus
    {
        public static string ImportBaseData(Request request)
        {
            string type = request.Query["type"];
            if (type != "sup" && type != "cus")
                throw new System.ArgumentException("T+ 不导入这类档案: " + type);
            PackageItems.Insert(request.Package("tplus"), "AA_Partner", "code,name,partnerType", "{0},{1},'" + (type == "sup" ? "供应商" : "客户") + "'",
                "code={0}", PackageItems.Of(request));
            return "";
        }
    }
}
