// Stand-in for the Romens application server (Romens.RCP.NET.NetAccesser): DoPostBack runs in process.
//   "RCP"     generic data access on the ERP database (RcpFacade below);
//   "Voucher" the program's own facade ERP.Facade.VoucherFacade.LocalVoucher, created by name, the method of
//             that name called with the argument;
//   "Right"   operator rights: granted unless the settings' DeniedRights lists the right's text.
// HasError/Error are reset at each call; an exception from the facade sets them and the call returns null.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Reflection;
using DatabaseServer;

namespace Romens.RCP.NET
{
    public enum emLinkType
    {
        None, Unknown, WebService, IIS, Tcp, NetRemoting, LocalHost
    }

    public class NetAccesser
    {
        private string facadeURL;
        private emLinkType linkType;

        public NetAccesser()
        {
        }

        public NetAccesser(string facadeURL, emLinkType linkType)
        {
            this.facadeURL = facadeURL;
            this.linkType = linkType;
        }

        public bool HasError { get; private set; }

        public Exception Error { get; private set; }

        public object DoPostBack(string facade, string userGuid, string method, object arg)
        {
            HasError = false;
            Error = null;
            try
            {
                object target;
                if (facade == "RCP")
                    target = new RcpFacade();
                else if (facade == "Right")
                    target = new RightFacade();
                else if (facade == "Voucher")
                    target = CreateByName("ERP.Facade.VoucherFacade.LocalVoucher");
                else
                    throw new InvalidOperationException("未知的服务: " + facade);
                MethodInfo mi = target.GetType().GetMethod(method, new Type[] { arg == null ? typeof(object) : arg.GetType() })
                    ?? target.GetType().GetMethod(method);
                if (mi == null)
                    throw new MissingMethodException(facade, method);
                return mi.Invoke(target, new object[] { arg });
            }
            catch (Exception err)
            {
                HasError = true;
                Error = err is TargetInvocationException && err.InnerException != null ? err.InnerException : err;
                return null;
            }
        }

        /// <summary>With a time-out (seconds) and the framework's flag: in process, the call as above.</summary>
        public object DoPostBack(string facade, string userGuid, string method, object arg, int timeout, bool compress)
        {
            return DoPostBack(facade, userGuid, method, arg);
        }

        private static object CreateByName(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                    return Activator.CreateInstance(type);
            }
            throw new TypeLoadException(typeName);
        }
    }

    /// <summary>"RCP": generic data access on the ERP database.</summary>
    public class RcpFacade
    {
        public DataSet GetDataSet(string sql) { return SqlDatabase.Erp.GetDataSet(sql); }

        public DataTable GetDataTable(string sql) { return SqlDatabase.Erp.GetDataTable(sql); }

        public object GetValue(string sql) { return SqlDatabase.Erp.GetValue(sql); }

        /// <summary>The first row: column name (in any case) -> value; empty when there is no row.</summary>
        public Hashtable GetList(string sql)
        {
            Hashtable list = new Hashtable(StringComparer.OrdinalIgnoreCase);
            DataTable table = SqlDatabase.Erp.GetDataTable(sql);
            if (table.Rows.Count > 0)
            {
                foreach (DataColumn column in table.Columns)
                    list[column.ColumnName] = table.Rows[0][column];
            }
            return list;
        }

        /// <summary>"" when the statement went through, else the error.</summary>
        public string ExecSQL(string sql) { return SqlDatabase.Erp.ExecSQLList(new ArrayList { sql }); }

        public string ExecSQLList(ArrayList sqls) { return SqlDatabase.Erp.ExecSQLList(sqls); }

        /// <summary>{ds, tableName, sql}: the rows of sql as the table tableName of ds (its other tables stay).</summary>
        public DataSet FillDataSet(Hashtable ht)
        {
            DataSet ds = (DataSet)ht["ds"];
            DataTable table = SqlDatabase.Erp.GetDataTable(Convert.ToString(ht["sql"]));
            table.TableName = Convert.ToString(ht["tableName"]);
            if (ds.Tables.Contains(table.TableName))
                ds.Tables.Remove(table.TableName);
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// The changes of the tables marked Saved=1 written to the table of that name in one transaction: deleted
        /// rows and the changed columns marked Saved=1 by the table's Keyword column, new rows inserted; "" or the error.
        /// </summary>
        public string UpdateDataSet(DataSet ds)
        {
            ArrayList sqls = new ArrayList();
            foreach (DataTable table in ds.Tables)
            {
                if (Convert.ToString(table.ExtendedProperties["Saved"]) != "1")
                    continue;
                string key = Convert.ToString(table.ExtendedProperties["Keyword"]);
                ArrayList names = new ArrayList();
                ArrayList values = new ArrayList();
                foreach (DataRow row in table.Rows)
                {
                    names.Clear();
                    values.Clear();
                    if (row.RowState == DataRowState.Deleted)
                    {
                        sqls.Add("DELETE FROM " + table.TableName + " WHERE " + key + "=" + Literal(row[key, DataRowVersion.Original]));
                        continue;
                    }
                    foreach (DataColumn column in table.Columns)
                    {
                        if (Convert.ToString(column.ExtendedProperties["Saved"]) == "1")
                        {
                            names.Add(column.ColumnName);
                            values.Add(row.RowState == DataRowState.Added ? Literal(row[column]) : column.ColumnName + "=" + Literal(row[column]));
                        }
                    }
                    if (row.RowState == DataRowState.Added)
                        sqls.Add("INSERT INTO " + table.TableName + "(" + string.Join(",", (string[])names.ToArray(typeof(string))) + ") VALUES(" + string.Join(",", (string[])values.ToArray(typeof(string))) + ")");
                    else if (row.RowState == DataRowState.Modified)
                        sqls.Add("UPDATE " + table.TableName + " SET " + string.Join(",", (string[])values.ToArray(typeof(string))) + " WHERE " + key + "=" + Literal(row[key, DataRowVersion.Original]));
                }
            }
            return SqlDatabase.Erp.ExecSQLList(sqls);
        }

        private static string Literal(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (value is string)
                return "'" + value.ToString().Replace("'", "''") + "'";
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>"Right": the sign-in stand-in; rights come from the settings, granted by default.</summary>
    public class RightFacade
    {
        public bool GetRightValue(Hashtable ht)
        {
            string denied = ConfigurationManager.AppSettings["DeniedRights"] ?? "";
            return Array.IndexOf(denied.Split(','), Convert.ToString(ht["RightText"])) < 0;
        }

        /// <summary>
        /// The operator's rights on a module as one flag a right, '1' granted or '0' denied, in the order of the
        /// report forms' rights: 预览 at 9, 导出 at 10 (the rights before them no caller names: granted).
        /// </summary>
        public string GetOperatorRightString(Hashtable ht)
        {
            string flags = "";
            foreach (string right in new string[] { "", "", "", "", "", "", "", "", "", "预览", "导出" })
                flags += right.Length == 0 || GetRightValue(new Hashtable { { "RightText", right } }) ? "1" : "0";
            return flags;
        }
    }
}
