/*
 * Pushes supplier, customer and inventory rows into the Vendor, Customer and Inventory tables with
 * SQL built here and sent through a NetAccesser, statement for statement the same as UFIDA_U8. For
 * each row, a count query through GetCWValueInfo decides whether an insert is queued, while an
 * Export* mapping insert is queued for every row. The queued inserts run as one ExecCWSQLList
 * batch with ConnStr and DataBaseType. The mapping batch goes through ExecCWJKSqlList only after
 * that batch returns an empty string, or when there were no inserts. Results are strings, empty
 * for success; the employee, department and balance-item exports do nothing.
 */
using System;
 using System.Collections.Generic;
 using System.Data;
 using System.Collections;
 using System.Globalization;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    class UFIDA_U8_Plus_DB : IDataOut
    {
        public string ConnStr { get; set; }
        public string DataBaseType { get; set; }
        public string DataCenterID { get; set; }

        /// <summary>
        /// A single accesser serves all calls, each sent to the "Voucher" target under
        /// PublicString.UserGuid.
        /// </summary>
        Romens.RCP.NET.NetAccesser facade = null;

        public UFIDA_U8_Plus_DB(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            this.facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);

        }

        /// <summary>
        /// Doubles every single quote so the text can sit between quotes in the generated SQL; for
        /// example, Li's Shop becomes Li''s Shop. Null and DBNull come out as an empty literal.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Returns the bare keyword null for an empty value, and otherwise the decimal in invariant
        /// form. Under a culture with a comma separator, 17.5 would otherwise print as 17,5 and add
        /// a column to the VALUES list. Non-numeric text throws a FormatException.
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToString(value) == "" ? "null" : Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        public string OutSupplier(System.Collections.Generic.List<System.Data.DataRow> rowList /*供应商列表*/)
        {
           
            #region  直连数据库方式
            ArrayList allSql = new ArrayList();
            ArrayList allJkSql = new ArrayList();
            // The same Hashtable carries the connection settings to every call, so ConnStr and
            // DataBaseType must be assigned before an export. QueryInfo starts empty and is
            // replaced for each row.
            Hashtable args = new Hashtable();
            args.Add("ConnStr", ConnStr);
            args.Add("DataBaseType", DataBaseType);
            args.Add("QueryInfo", string.Empty);

            string tmpQry = "SELECT TJBH FROM ExportSupplier";
            System.Data.DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecQuery", tmpQry) as System.Data.DataTable;

            foreach (DataRow row in rowList)
            {
                // Because a match on either code or abbreviated name counts, a supplier whose
                // 供应商名称 already appears as cVenAbbName under a different code gets no new Vendor
                // row. Queued inserts are not visible to later count queries, so duplicate 财务编码
                // values in rowList each produce an insert.
                args["QueryInfo"] = string.Format("select count(*) num From Vendor where cVenCode = '{0}' or cVenAbbName='{1}'", SqlText(row["财务编码"]), SqlText(row["供应商名称"]));
                object count = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", args);
                // A null count converts to 0, so it is treated the same as not found.
                if (Convert.ToInt32(count) == 0)
                {
                    allSql.Add(string.Format("insert into Vendor (cVenCode,cVenName,cVenAbbName,cDCCode,cVenAddress) values ('{0}','{1}','{2}',null,'{3}')", SqlText(row["财务编码"]), SqlText(row["供应商名称"]), SqlText(row["供应商名称"]), SqlText(row["地址"])));
                }
                // Queued even when the supplier already exists, so the mapping table gets one row
                // per input row.
                allJkSql.Add("INSERT INTO ExportSupplier(TJBH,DWID,MC) VALUES('" + SqlText(row["供应商编号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["供应商名称"]) + "')");
            }
            // QueryInfo now carries the insert list itself, which is the form ExecCWSQLList takes.
            args["QueryInfo"] = allSql;
            if (allSql.Count > 0)
            {
                // If this call sets HasError, its message is returned. A non-empty string is
                // returned unchanged and ExportSupplier is left untouched; for example, with three
                // new suppliers and a failing batch, no mapping rows are written.
                string s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", args) as string;
                if (facade.HasError)
                    return facade.Error.Message;
                if (s.Length == 0)
                {
                    s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
                }
                return s;
            }
            else if (allJkSql.Count > 0)
            {
                // Reached when every supplier already exists, so only the mapping rows are
                // written.
                return facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
            }
            else
            {
                // Only an empty rowList gets here.
                return string.Empty;
            }
            #endregion

        }

        public string OutCustomer(System.Collections.Generic.List<System.Data.DataRow> rowList/*客户列表*/)
        {
            ArrayList allSql = new ArrayList();
            ArrayList allJkSql = new ArrayList();

           
            #region  直连数据库方式
            Hashtable args = new Hashtable();
            args.Add("ConnStr", ConnStr);
            args.Add("DataBaseType", DataBaseType);
            args.Add("QueryInfo", string.Empty);
            foreach (DataRow row in rowList)
            {
                // Customer export follows the same steps. cCusCode or cCusAbbName decides
                // existence, the name fills both cCusName and cCusAbbName, and ExportCustomer gets
                // a row keyed by 客户编号 for each input row.
                args["QueryInfo"] = string.Format("select count(*) num From Customer where cCusCode = '{0}' or cCusAbbName='{1}'", SqlText(row["财务编码"]), SqlText(row["客户名称"]));
                object count = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", args);
                if (Convert.ToInt32(count) == 0)
                {
                    allSql.Add(string.Format("insert into Customer (cCusCode,cCusName,cCusAbbName,cCCCode,cCusAddress) values ('{0}','{1}','{2}',null,'{3}')", SqlText(row["财务编码"]), SqlText(row["客户名称"]), SqlText(row["客户名称"]), SqlText(row["地址"])));
                }
                allJkSql.Add("INSERT INTO ExportCustomer(TJBH,DWID,MC) VALUES('" + SqlText(row["客户编号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["客户名称"]) + "')");
            }
            args["QueryInfo"] = allSql;
            if (allSql.Count > 0)
            {
                string s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", args) as string;
                if (facade.HasError)
                    return facade.Error.Message;
                if (s.Length == 0)
                {
                    s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
                }
                return s;
            }
            else if (allJkSql.Count > 0)
            {
                return facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
            }
            else
            {
                return string.Empty;
            }
            #endregion
        }

        public string OutMateriel(System.Collections.Generic.List<System.Data.DataRow> rowList/*商品列表*/)
        {
            ArrayList allSql = new ArrayList();
            ArrayList allJkSql = new ArrayList();

            Hashtable args = new Hashtable();
            args.Add("ConnStr", ConnStr);
            args.Add("DataBaseType", DataBaseType);
            string queryString = string.Empty;
            string ClassCode = string.Empty;
            //先获取U8商品类别最新的编码
            queryString = "Select cInvCCode From InventoryClass Order By cInvCCode Desc";
            // The InventoryClass query, sorted by cInvCCode descending, supplies the one category
            // code that every new Inventory row receives.
            args.Add("QueryInfo", queryString);
            object tmpobj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", args);
            // With no category, this throws to the caller before any write instead of returning a
            // message.
            if (tmpobj == null)
            {
                throw new Exception("请先增加一个商品类别再导入!");
            }
            ClassCode = tmpobj.ToString();
            //逐个判断要导入的商品是否已经存在 只有不存在的才增加
            foreach (DataRow row in rowList)
            {
                // Only cInvCode decides existence for inventory.
                queryString = string.Format("select count(*) num From Inventory where cInvCode = '{0}'", SqlText(row["财务编码"]));
                args["QueryInfo"] = queryString;
                tmpobj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", args);

                if (Convert.ToInt32(tmpobj) == 0)
                {
                    // The code, name, spec and category are quoted, while 税率 is written unquoted
                    // through SqlNumber, so an empty rate lands as null and 13 lands as 13.
                    allSql.Add(string.Format("Insert Into Inventory (cInvCode,cInvName,cInvStd,iTaxRate,cInvCCode) Values ('{0}','{1}','{2}',{3},'{4}')", SqlText(row["财务编码"]), SqlText(row["商品通用名称"]), SqlText(row["规格"]), SqlNumber(row["税率"]), SqlText(ClassCode)));
                }
                // 货号 becomes TJBH in ExportMateriel.
                allJkSql.Add("INSERT INTO ExportMateriel(TJBH,DWID,MC) VALUES('" + SqlText(row["货号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["商品通用名称"]) + "')");
            }
            args["QueryInfo"] = allSql;
            if (allSql.Count > 0)
            {
                string s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", args) as string;
                if (facade.HasError)
                    return facade.Error.Message;
                if (s.Length == 0)
                {
                    s = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
                }
                return s;
            }
            else if (allJkSql.Count > 0)
            {
                return facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", allJkSql) as string;
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// These are stub exports: nothing is written, and an empty string reports success.
        /// </summary>
        public string OutEmployee(System.Collections.Generic.List<System.Data.DataRow> rowList/*职员列表*/)
        {
            return string.Empty;
        }
        public string OutDeparment(System.Collections.Generic.List<System.Data.DataRow> rowList/*职员部门列表*/)
        {
            return string.Empty;

        }
		public string OutSupBalItem(System.Collections.Generic.List<System.Data.DataRow> rowList)
		{
			return string.Empty;
		}
	}
}
