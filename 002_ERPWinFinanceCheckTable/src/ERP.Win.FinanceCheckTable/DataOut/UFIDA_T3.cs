/*
 * Writes selected supplier, customer and materiel records straight into a finance database through
 * the facade, and records which ERP code maps to which finance code. Each export checks per row
 * whether the finance record exists and queues an insert only for missing ones. It queues a
 * mapping insert into the matching Export* table for every row. Finance inserts run first via
 * ExecCWSQLList; only when that returns an empty string do the mapping inserts run via
 * ExecCWJKSqlList. Employee, department and settlement-item exports do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    class UFIDA_T3 : IDataOut
    {
        public string ConnStr { get; set; }
        public string DataBaseType { get; set; }
        public string DataCenterID { get; set; }

        /// <summary>
        /// GetCWValueInfo and ExecCWSQLList are sent ConnStr and DataBaseType in a hash, so both
        /// properties must be set before exporting; ExecQuery and ExecCWJKSqlList are sent only
        /// SQL.
        /// </summary>
        private Romens.RCP.NET.NetAccesser facade = null;

        public UFIDA_T3(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        /// <summary>
        /// Doubles single quotes for quoted SQL literals; null and DBNull.Value both come out as an
        /// empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        public string OutSupplier(List<DataRow> rowList)
        {
            ArrayList alSql = new ArrayList();
            ArrayList alExportSql = new ArrayList();
            // The hash is reused: QueryInfo holds one count query per row in the loop, then is
            // replaced by the list of finance inserts.
            Hashtable hash = new Hashtable();
            hash.Add("ConnStr", ConnStr);
            hash.Add("DataBaseType", DataBaseType);
            hash.Add("QueryInfo", string.Empty);

            string ssql = "SELECT TJBH FROM ExportSupplier";

            DataTable dtExported = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecQuery", ssql) as DataTable;

            foreach (DataRow row in rowList)
            {
                // A vendor counts as existing when its code equals the row's finance code or its
                // short name equals the supplier name, so a name match alone skips the insert.
                hash["QueryInfo"] = string.Format("select count(*) num From Vendor where cVenCode = '{0}' or cVenAbbName='{1}'", SqlText(row["财务编码"]), SqlText(row["供应商名称"]));
                object obj = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "GetCWValueInfo", hash);
                if (Convert.ToInt32(obj) == 0)
                {
                    // The supplier name fills both cVenName and cVenAbbName, and cDCCode is left
                    // null.
                    alSql.Add(string.Format("insert into Vendor (cVenCode,cVenName,cVenAbbName,cDCCode,cVenAddress) values ('{0}','{1}','{2}',null,'{3}')", SqlText(row["财务编码"]), SqlText(row["供应商名称"]), SqlText(row["供应商名称"]), SqlText(row["地址"])));
                }
                // Queued for every row, whether or not the vendor was inserted, linking the ERP
                // supplier number (TJBH) to the finance code (DWID).
                alExportSql.Add("INSERT INTO ExportSupplier(TJBH,DWID,MC) VALUES('" + SqlText(row["供应商编号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["供应商名称"]) + "')");
            }

            hash["QueryInfo"] = alSql;

            // Example: three rows with one new vendor give one finance insert and three mapping
            // inserts. If ExecCWSQLList returns an empty string, the mapping inserts run and their
            // result is returned; otherwise that text is returned and no mapping is stored.
            if (alSql.Count > 0)
            {
                string ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWSQLList", hash) as string;
                if (facade.HasError)
                    return facade.Error.Message;

                if (ss.Length <= 0)
                {
                    ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return ss;
            }
            else
            {
                // When every vendor already exists the mapping inserts still run; an empty rowList
                // returns an empty string without any batch.
                if (alExportSql.Count > 0)
                {
                    return facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Customer counterpart of OutSupplier, matching on cCusCode or cCusAbbName and recording
        /// mappings in ExportCustomer; it makes no ExecQuery call.
        /// </summary>
        public string OutCustomer(List<DataRow> rowList)
        {
            ArrayList alSql = new ArrayList();
            ArrayList alExportSql = new ArrayList();
            Hashtable hash = new Hashtable();
            hash.Add("ConnStr", ConnStr);
            hash.Add("DataBaseType", DataBaseType);
            hash.Add("QueryInfo", string.Empty);

            foreach (DataRow row in rowList)
            {
                hash["QueryInfo"] = string.Format("select count(*) num From Customer where cCusCode = '{0}' or cCusAbbName='{1}'", SqlText(row["财务编码"]), SqlText(row["客户名称"]));
                object obj = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "GetCWValueInfo", hash);
                if (Convert.ToInt32(obj) == 0)
                {
                    alSql.Add(string.Format("insert into Customer (cCusCode,cCusName,cCusAbbName,cCCCode,cCusAddress) values ('{0}','{1}','{2}',null,'{3}')", SqlText(row["财务编码"]), SqlText(row["客户名称"]), SqlText(row["客户名称"]), SqlText(row["地址"])));
                }
                alExportSql.Add("INSERT INTO ExportCustomer(TJBH,DWID,MC) VALUES('" + SqlText(row["客户编号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["客户名称"]) + "')");
            }

            hash["QueryInfo"] = alSql;

            if (alSql.Count > 0)
            {
                string ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWSQLList", hash) as string;
                if (facade.HasError)
                    return facade.Error.Message;

                if (ss.Length <= 0)
                {
                    ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return ss;
            }
            else
            {
                if (alExportSql.Count > 0)
                {
                    return facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return string.Empty;
            }
        }

        public string OutMateriel(List<DataRow> rowList)
        {
            ArrayList alSql = new ArrayList();
            ArrayList alExportSql = new ArrayList();
            Hashtable hash = new Hashtable();
            hash.Add("ConnStr", ConnStr);
            hash.Add("DataBaseType", DataBaseType);

            string ssql = string.Empty;
            string cinvCCode = string.Empty;

            // Every new inventory row gets the category code returned for this query. A null
            // result throws, asking for a category to be added first, before any row is checked.
            ssql = "Select cInvCCode From InventoryClass Order By cInvCCode Desc";
            hash["QueryInfo"] = ssql;
            object obj = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "GetCWValueInfo", hash);

            if (obj == null)
            {
                throw new Exception("请先增加一个商品类别再导入!");
            }
            else
            {
                cinvCCode = obj.ToString();

                foreach (DataRow row in rowList)
                {
                    // Inventory existence is tested by code only.
                    ssql = string.Format("select count(*) num From Inventory where cInvCode = '{0}'", SqlText(row["财务编码"]));
                    hash["QueryInfo"] = ssql;
                    obj = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "GetCWValueInfo", hash);
                    // An empty tax rate is written as SQL null; any other value goes in unquoted,
                    // so it must be numeric text. Example: 13 yields …,13,'cat' while a blank
                    // yields …,null,'cat'.
                    if (Convert.ToInt32(obj) == 0)
                        alSql.Add(string.Format("Insert Into Inventory (cInvCode,cInvName,cInvStd,iTaxRate,cInvCCode) " +
                        "Values ('{0}','{1}','{2}',{3},'{4}')", SqlText(row["财务编码"]), SqlText(row["商品通用名称"]), SqlText(row["规格"]), Convert.ToString(row["税率"]) == "" ? "null" : SqlText(row["税率"]), SqlText(cinvCCode)));

                    // The mapping stores the 货号 column as TJBH, the finance code as DWID and the
                    // generic name as MC.
                    alExportSql.Add("INSERT INTO ExportMateriel(TJBH,DWID,MC) VALUES('" + SqlText(row["货号"]) + "','" + SqlText(row["财务编码"]) + "','" + SqlText(row["商品通用名称"]) + "')");
                }
            }

            hash["QueryInfo"] = alSql;

            if (alSql.Count > 0)
            {
                string ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWSQLList", hash) as string;
                if (facade.HasError)
                    return facade.Error.Message;

                if (ss.Length <= 0)
                {
                    ss = facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return ss;
            }
            else
            {
                if (alExportSql.Count > 0)
                {
                    return facade.DoPostBack("Voucher",Romens.Common.PublicString.UserGuid, "ExecCWJKSqlList", alExportSql) as string;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Employee, department and settlement-item exports are not implemented here and report
        /// success with an empty string.
        /// </summary>
        public string OutEmployee(List<DataRow> rowList)
        {
            return string.Empty;
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return string.Empty;
        }
        public string OutSupBalItem(List<DataRow> rowList)
        {
            return string.Empty;
        }
    }
}
