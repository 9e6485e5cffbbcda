// Part of the finance services' stand-in (Server.cs): the base-data imports of the U8 OpenAPI, EAS, T+ and
// NC XChange stand-ins write the items they are sent into the package's stand-in database.
using System;
using System.Collections;
using System.Data;
using System.IO;
using DatabaseServer;

namespace FinanceServer
{
    public static class PackageItems
    {
        /// <summary>
        /// The items of the request's body: a DataTable (code, name) as XML with its schema.
        /// </summary>
        public static DataTable Of(Request request)
        {
            DataTable items = new DataTable();
            items.ReadXml(new StringReader(request.Body));
            return items;
        }

        /// <summary>
        /// Inserts each item whose code the table lacks (key: the condition on {0}, the code), in one transaction.
        /// values: the inserted values, {0} the code and {1} the name as SQL constants.
        /// </summary>
        public static void Insert(SqlDatabase package, string table, string columns, string values, string key, DataTable items)
        {
            ArrayList sqls = new ArrayList();
            foreach (DataRow item in items.Rows)
            {
                string code = Text(item["code"]);
                sqls.Add("INSERT INTO " + table + "(" + columns + ") SELECT " + string.Format(values, code, Text(item["name"]))
                    + " WHERE NOT EXISTS (SELECT 1 FROM " + table + " WHERE " + string.Format(key, code) + ")");
            }
            string error = package.ExecSQLList(sqls);
            if (error.Length > 0)
                throw new InvalidOperationException(error);
        }

        public static string Text(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }
    }
}
