// Part of the finance services stand-in (Server.cs): the SAP system's RFC function that reads a table (NcoQueryRFC, named
// by SAP.xml), from sap.db: the fields FIELDS (comma separated) of the table TABLE, the rows of the company codes BUKRS
// (comma separated; all when empty). The reply is a table.
using System;

namespace FinanceServer
{
    public static class Sap
    {
        public static string ReadTable(Request request)
        {
            string sql = "SELECT " + request.Query["FIELDS"] + " FROM " + request.Query["TABLE"];
            string[] bukrs = (request.Query["BUKRS"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (bukrs.Length > 0)
                sql += " WHERE BUKRS IN (" + string.Join(",", Array.ConvertAll(bukrs, code => "'" + code.Trim().Replace("'", "''") + "'")) + ")";
            return Request.Reply(request.Package("sap").GetDataTable(sql));
        }
    }
}
