// Stand-in for the database servers (SQL Server, Oracle, Access): SQLite files through Mono.Data.Sqlite.
// A connection string names the file ("Data Source=..."); a missing ERP database is created from the
// program's schema script (ERP.sql) and the sample rows of stubs/sample.sql. The SQL that the project writes
// in either dialect is accepted: the functions it calls are registered (SqlFunctions.cs) and the few
// constructs SQLite lacks are rewritten (Dialect).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DatabaseServer
{
    public class SqlDatabase
    {
        private static string erpConnectionString;
        private readonly string path;
        private readonly string[] createScripts;

        static SqlDatabase()
        {
            SqlFunctions.Register();
        }

        public SqlDatabase(string connectionString, params string[] createScripts)
        {
            path = FileOf(connectionString);
            this.createScripts = createScripts;
        }

        /// <summary>The ERP database's connection: the settings' connection string "ERP", unless set here.</summary>
        public static string ErpConnectionString
        {
            get
            {
                if (erpConnectionString == null)
                {
                    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ERP"];
                    erpConnectionString = setting == null ? "Data Source=erp.db" : setting.ConnectionString;
                }
                return erpConnectionString;
            }
            set { erpConnectionString = value; }
        }

        public static SqlDatabase Erp
        {
            get { return new SqlDatabase(ErpConnectionString, InBaseDirectory("ERP.sql"), InBaseDirectory("sample.sql")); }
        }

        /// <summary>
        /// A finance package's database (VOUCHERINTERFACESETTING.CONNSTRING): a missing file "name.db" is created
        /// from the package script Packages/name.sql beside the program (stubs/Packages).
        /// </summary>
        public static SqlDatabase Package(string connectionString)
        {
            string script = Path.Combine("Packages", Path.GetFileNameWithoutExtension(FileOf(connectionString)) + ".sql");
            return new SqlDatabase(connectionString, InBaseDirectory(script));
        }

        public static string InBaseDirectory(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        /// <summary>The file named by "Data Source=" (or by the whole string); relative to the program's folder.</summary>
        public static string FileOf(string connectionString)
        {
            Match m = Regex.Match(connectionString ?? "", @"(?:Data Source|DataSource|Server)\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            string file = (m.Success ? m.Groups[1].Value : connectionString ?? "").Trim();
            if (file.Length == 0)
                throw new ArgumentException("连接字符串没有指定数据库文件: " + connectionString);
            return Path.IsPathRooted(file) ? file : InBaseDirectory(file);
        }

        public SqliteConnection Open()
        {
            bool create = !File.Exists(path);
            SqliteConnection conn = new SqliteConnection("Data Source=" + path + ";Version=3");
            conn.Open();
            if (create)
            {
                foreach (string script in createScripts)
                {
                    if (!File.Exists(script))
                        continue;
                    using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(script), conn))
                        cmd.ExecuteNonQuery();
                }
            }
            return conn;
        }

        /// <summary>
        /// The result sets as tables Table, Table1, ... A column without a declared type (an expression) is typed by
        /// its values: by the first, as SQLite does, but decimal (the servers' numeric) where fractions are among
        /// them, which SQLite would cut when the first row holds a whole number (195.07 below 1300 became 195).
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(Dialect.Rewrite(sql), conn))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0)
                        continue;
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        rows.Add(values);
                    }
                    DataTable table = ds.Tables.Add("Table" + (ds.Tables.Count == 0 ? "" : ds.Tables.Count.ToString()));
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i);
                        for (int n = 1; table.Columns.Contains(name); n++)
                            name = reader.GetName(i) + n;
                        object first = rows.Select(r => r[i]).FirstOrDefault(v => !(v is DBNull));
                        table.Columns.Add(name, reader.GetDataTypeName(i) != "" ? reader.GetFieldType(i) : first == null ? typeof(object)
                            : rows.Any(r => r[i] is double) && rows.All(r => r[i] is DBNull || r[i] is long || r[i] is double) ? typeof(decimal) : first.GetType());
                    }
                    foreach (object[] values in rows)
                        table.Rows.Add(values);
                }
                while (reader.NextResult());
            }
            ds.AcceptChanges();
            return ds;
        }

        public DataTable GetDataTable(string sql)
        {
            DataTable table = GetDataSet(sql).Tables[0];
            table.DataSet.Tables.Remove(table);
            return table;
        }

        public object GetValue(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(Dialect.Rewrite(sql), conn))
                return cmd.ExecuteScalar();
        }

        public int ExecSQL(string sql)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = new SqliteCommand(Dialect.Rewrite(sql), conn))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Runs the statements (empty ones skipped) in one transaction; "" when all went through, else the error text.</summary>
        public string ExecSQLList(IList sqls)
        {
            try
            {
                using (SqliteConnection conn = Open())
                using (SqliteTransaction tran = conn.BeginTransaction())
                {
                    foreach (object sql in sqls)
                    {
                        if (Convert.ToString(sql).Trim().Length == 0)
                            continue;
                        using (SqliteCommand cmd = new SqliteCommand(Dialect.Rewrite(NextVal(sql.ToString(), conn, tran)), conn, tran))
                            cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                    return "";
                }
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// Oracle sequences (seq.nextval): the one-row table of the sequence's name holds its LAST_NUMBER.
        /// </summary>
        private static string NextVal(string sql, SqliteConnection conn, SqliteTransaction tran)
        {
            return Regex.Replace(sql, @"\b(\w+)\.nextval\b", delegate(Match m)
            {
                string seq = m.Groups[1].Value;
                using (SqliteCommand cmd = new SqliteCommand("UPDATE " + seq + " SET LAST_NUMBER=LAST_NUMBER+1; SELECT LAST_NUMBER FROM " + seq, conn, tran))
                    return Convert.ToString(cmd.ExecuteScalar());
            }, RegexOptions.IgnoreCase);
        }
    }

    /// <summary>Rewrites the SQL Server / Oracle constructs that SQLite lacks, in the forms the project's SQL uses.</summary>
    public static class Dialect
    {
        public static string Rewrite(string sql)
        {
            // TOP n in the members of a UNION ALL: each such member becomes a subquery with its LIMIT
            string[] members = Regex.Split(sql, @"\bUNION\s+ALL\b", RegexOptions.IgnoreCase);
            if (members.Length > 1 && Array.Exists(members, m => Regex.IsMatch(m, @"^\s*select\s+top\s", RegexOptions.IgnoreCase)))
                return string.Join(" UNION ALL ", Array.ConvertAll(members, m => "SELECT * FROM (" + Rewrite(m) + ")"));
            sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            // the owner (database user) before a table name: the stand-in file holds that one user's tables
            sql = Regex.Replace(sql, @"\b(FROM|JOIN|INTO|UPDATE)\s+\w+\.(?=\w)", "$1 ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsysdate\b", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sql = JoinStrings(sql);
            Match top = Regex.Match(sql, @"^\s*select\s+(distinct\s+)?top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            return VoucherMakeSql(sql);
        }

        /// <summary>
        /// 凭证生成's SQL in both dialects: its temporary tables (SELECT ... INTO t FROM, "if exists(... sysobjects Where
        /// name='t') Drop Table t", Oracle's user_tables, ROWNUM&lt;0), FROM dual (also 财务数据导入's), and isnull(c,' ')&lt;&gt;' ', where SQL
        /// Server and Oracle take '' as ' ' (blank padded; '' is NULL in Oracle).
        /// </summary>
        private static string VoucherMakeSql(string sql)
        {
            sql = Regex.Replace(sql, @"\b(?:ifnull|nvl)\s*\(\s*([\w.]+)\s*,\s*' '\s*\)\s*<>\s*' '", "trim(ifnull($1,'')) <> ''", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*SELECT\s+([\s\S]*?)\s+INTO\s+(\w+)\s+FROM\s", "CREATE TABLE $2 AS SELECT $1 FROM ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^\s*if\s+exists\s*\(\s*select\s[^)]*\bfrom\s+sysobjects\s+where\s+name\s*=\s*'[^']*'\s*\)\s*drop\s+table\s", "DROP TABLE IF EXISTS ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\buser_tables\b", "(SELECT upper(name) table_name FROM sqlite_master WHERE type='table')", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\brownum\s*<\s*0\b", "1=0", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\s+from\s+dual\b", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// T-SQL's "+" joining strings, in the forms the project writes: beside a string constant ('0' + CODE,
        /// a + ' ' + b) and between two CASE expressions (CASE ... END + CASE ...), becomes SQLite's "||".
        /// </summary>
        private static string JoinStrings(string sql)
        {
            string[] parts = Regex.Split(sql, "('(?:[^']|'')*')");
            for (int i = 0; i < parts.Length; i += 2)
            {
                if (i > 0)
                    parts[i] = Regex.Replace(parts[i], @"^\s*\+", " ||");
                if (i < parts.Length - 1)
                    parts[i] = Regex.Replace(parts[i], @"\+\s*$", "|| ");
                parts[i] = Regex.Replace(parts[i], @"\bEND\s*\+\s*CASE\b", "END || CASE", RegexOptions.IgnoreCase);
            }
            return string.Join("", parts);
        }
    }
}
