/*
 * Reads the finance codes already in the finance database through the Voucher service's
 * GetCWTableInfo. For each selected row with a non-blank 财务编码 it queues an insert into the finance
 * database when the code is new, and an export record for every such row. The finance inserts run
 * first through ExecCWSQLList. The export records are written through ExecCWJKSqlList only if that
 * first call reports neither a service error nor any message text. Returns "" on success,
 * otherwise the error or message text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// 直连财务软件数据库的导出(金算盘、浪潮GS、金蝶K3 Cloud), 同用友U8: 财务库中还没有的财务编码插入,
    /// 选中的行记入导出记录表(ExportSupplier ...)
    /// </summary>
    static class PackageDataOut
    {
        /// <param name="codeSql">财务库中已有的编码(第一列)</param>
        /// <param name="insertSql">插入一项: {0} 财务编码, {1} 名称</param>
        /// <param name="nameColumn">行中的名称列</param>
        /// <param name="exportTable">导出记录表</param>
        public static string Out(NetAccesser facade, IDataOut dataOut, List<DataRow> rowList, string codeSql, string insertSql, string nameColumn, string exportTable)
        {
            // ht carries the connection string and database type for both finance calls; its
            // QueryInfo entry is reused, first for the code query and later for the insert list.
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = dataOut.ConnStr;
            ht["DataBaseType"] = dataOut.DataBaseType;
            ht["QueryInfo"] = codeSql;
            DataTable dt = facade.DoPostBack("Voucher", PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
            if (facade.HasError)
                return facade.Error.Message;
            // The set starts with the existing codes and also removes duplicates among the
            // selected rows.
            HashSet<string> codes = new HashSet<string>();
            foreach (DataRow row in dt.Rows)
                codes.Add(row[0].ToString());

            ArrayList sqls = new ArrayList();
            ArrayList exports = new ArrayList();
            foreach (DataRow row in rowList)
            {
                string code = row["财务编码"].ToString();
                // A row with a blank code is skipped completely: it gets neither a finance insert
                // nor an export record.
                if (code.Trim().Length == 0)
                    continue;
                string name = SqlText(row[nameColumn]);
                // HashSet.Add returns false for a code already present. For rows with codes A, A,
                // B, where B is already in the finance database, this gives one insert (A) but
                // three export records.
                if (codes.Add(code))
                    sqls.Add(string.Format(insertSql, SqlText(code), name));
                exports.Add(string.Format("INSERT INTO {0}(TJBH,DWID,MC) VALUES('{1}','{2}','{3}')", exportTable, SqlText(row["TJBH"]), SqlText(code), name));
            }
            ht["QueryInfo"] = sqls;
            string msg = Convert.ToString(facade.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht));
            if (facade.HasError)
                return facade.Error.Message;
            // Export records are written only when the finance inserts raised no service error and
            // returned empty text.
            if (msg.Length == 0)
                msg = Convert.ToString(facade.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWJKSqlList", exports));
            return msg;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a SQL string literal; Convert.ToString
        /// turns null into "".
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
