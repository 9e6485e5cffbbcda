// Part of the database stand-in (SqlDatabase.cs): the SQL Server and Oracle functions that the project's SQL
// calls, registered in SQLite.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DatabaseServer
{
    public static class SqlFunctions
    {
        public static void Register()
        {
            foreach (Type type in typeof(SqlFunctions).GetNestedTypes())
                SqliteFunction.RegisterFunction(type);
        }

        private static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        [SqliteFunction(Name = "nvl", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class Nvl : SqliteFunction
        {
            public override object Invoke(object[] args) { return IsNull(args[0]) ? args[1] : args[0]; }
        }

        /// <summary>
        /// Gives text with whole seconds, unlike SQL Server's GETDATE, which returns a datetime
        /// value that carries fractions of a second.
        /// </summary>
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args) { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
        }

        [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class NewId : SqliteFunction
        {
            public override object Invoke(object[] args) { return Guid.NewGuid().ToString().ToUpper(); }
        }

        /// <summary>
        /// Gives a 32-character upper-case hex string, where Oracle's SYS_GUID returns a 16-byte
        /// RAW value.
        /// </summary>
        [SqliteFunction(Name = "sys_guid", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class SysGuid : SqliteFunction
        {
            public override object Invoke(object[] args) { return Guid.NewGuid().ToString("N").ToUpper(); }
        }

        /// <summary>
        /// TrimEnd drops all trailing white space, including tabs and line breaks, while SQL
        /// Server's LEN ignores only trailing spaces.
        /// </summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class Len : SqliteFunction
        {
            public override object Invoke(object[] args) { return IsNull(args[0]) ? (object)DBNull.Value : args[0].ToString().TrimEnd().Length; }
        }

        [SqliteFunction(Name = "to_char", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class ToChar : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]))
                    return DBNull.Value;
                DateTime date;
                // The format is used only when the value parses as a date. A number given with a
                // format comes back as plain invariant text, unlike Oracle, which applies the
                // number format.
                if (args.Length > 1 && DateTime.TryParse(args[0].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return date.ToString(NetFormat(args[1].ToString()), CultureInfo.InvariantCulture);
                return Convert.ToString(args[0], CultureInfo.InvariantCulture);
            }
        }

        [SqliteFunction(Name = "to_date", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class ToDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]))
                    return DBNull.Value;
                DateTime date = args.Length > 1
                    ? DateTime.ParseExact(args[0].ToString(), NetFormat(args[1].ToString()), CultureInfo.InvariantCulture)
                    : DateTime.Parse(args[0].ToString(), CultureInfo.InvariantCulture);
                return date.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        [SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class Year : SqliteFunction
        {
            public override object Invoke(object[] args) { return IsNull(args[0]) ? (object)DBNull.Value : DateTime.Parse(args[0].ToString(), CultureInfo.InvariantCulture).Year; }
        }

        /// <summary>
        /// The ERP database's dbo.fun_getPY(name): the pinyin initials of a name (other characters as they are, upper case).
        /// GB2312's first-level hanzi are in pinyin order: each initial's run starts at the code below.
        /// </summary>
        [SqliteFunction(Name = "fun_getPY", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class FunGetPY : SqliteFunction
        {
            private const string Initials = "ABCDEFGHJKLMNOPQRSTWXYZ";
            private static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC,
                0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1 };

            public override object Invoke(object[] args)
            {
                if (IsNull(args[0]))
                    return DBNull.Value;
                Encoding gb2312 = Encoding.GetEncoding(936);
                StringBuilder initials = new StringBuilder();
                foreach (char c in args[0].ToString())
                {
                    byte[] bytes = gb2312.GetBytes(c.ToString());
                    int code = bytes.Length == 2 ? bytes[0] * 256 + bytes[1] : 0;
                    int i = Starts.Length - 1;
                    while (i >= 0 && Starts[i] > code)
                        i--;
                    initials.Append(i >= 0 && code <= 0xD7F9 ? Initials[i] : char.ToUpper(c));
                }
                return initials.ToString();
            }
        }

        /// <summary>An Oracle date format (yyyy-mm-dd hh24:mi:ss) as a .NET one.</summary>
        public static string NetFormat(string oracle)
        {
            string f = Regex.Replace(oracle, "hh24", "HH", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, "mi", "\u0001", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, "yyyy", "yyyy", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, "mm", "MM", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, "dd", "dd", RegexOptions.IgnoreCase);
            f = Regex.Replace(f, "ss", "ss", RegexOptions.IgnoreCase);
            return f.Replace("\u0001", "mm");
        }
    }
}
