// Part of the Kingdee EAS stand-in (FinanceServer.Eas): the base-data import that the program's EAS export
// calls (LocalVoucher.EasBaseDataOut). POST /eas/ImportBaseData?type=sup|cus|mat|emp|dep, the body the items
// (code, name); eas.db gains those it lacks (departments in T_ORG_Company, as the ERP looks them up). Answers "".
namespace FinanceServer
{
    public static partial class Eas
    {
        public static string ImportBaseData(Request request)
        {
            string type = request.Query["type"];
            string table = type == "sup" ? "T_BD_Supplier" : type == "cus" ? "T_BD_Customer" : type == "mat" ? "T_BD_Material"
                : type == "emp" ? "T_BD_Person" : type == "dep" ? "T_ORG_Company" : null;
            if (table == null)
                throw new System.ArgumentException("EAS 不导入这类档案: " + type);
            if (type == "dep")
                PackageItems.Insert(request.Package("eas"), table, "FID,FNumber,FName_L2,FIsLeaf", "newid(),{0},{1},1", "FNumber={0}", PackageItems.Of(request));
            else
                PackageItems.Insert(request.Package("eas"), table, "FID,FNumber,FName_L2", "newid(),{0},{1}", "FNumber={0}", PackageItems.Of(request));
            return "";
        }
    }
}
