/*
 * Exports selected supplier or customer rows through a remote facade. Each export method reads a
 * stored SELECT text from DataQueryDefine, splices in a TJBH filter built from the selected rows,
 * and runs the query to get the rows to send. It then hands that table, the two configured paths
 * and the TJBH list of an export table to EasBaseDataOut, which runs either on an in-process
 * LocalVoucher or over the facade, depending on the data-access mode. Both methods share the
 * facade and scratch fields, and each call overwrites the scratch fields. Any failure becomes the
 * returned message, and an empty string means the export reported no error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    public partial class KINGDEE_EAS : IDataOut
    {
        /// <summary>
        /// Created once in the constructor and used for every query and export call, so all calls
        /// go to the same URL and link type.
        /// </summary>
        private Romens.RCP.NET.NetAccesser facade = null;
        private string orgCode = string.Empty;
        /// <summary>
        /// Export paths read from the constructor's table and forwarded unchanged under the keys
        /// path1 and path2.
        /// </summary>
        private string path1 = string.Empty;
        private string path2 = string.Empty;
        private string sql = string.Empty;
        private string msg = string.Empty;
        private string strCondition = string.Empty;
        /// <summary>
        /// Set at the start of each export from the data-access mode; true sends the export to the
        /// in-process LocalVoucher instead of the facade.
        /// </summary>
        private bool blLocal = false;
        private ERP.Facade.VoucherFacade.LocalVoucher local = new ERP.Facade.VoucherFacade.LocalVoucher();

        /// <summary>
        /// ht is read for the keys OrgCode, Path1 and Path2; a missing key or a non-string value
        /// leaves the field null because of the as-cast.
        /// </summary>
        public KINGDEE_EAS(string facadeUrl, Romens.RCP.NET.emLinkType linkType, System.Collections.Hashtable ht)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
            orgCode = ht["OrgCode"] as string;
            path1 = ht["Path1"] as string;
            path2 = ht["Path2"] as string;
        }

        public string ConnStr { get; set; }

        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }

        /// <summary>
        /// Returns an empty string on success, otherwise the message of the first failure; every
        /// error path throws, and the catch turns the exception into the return value.
        /// </summary>
        public string OutSupplier(List<DataRow> rowList)
        {
            try
            {
                sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='EASSUPPLIEROUT'";

                Hashtable ht = new Hashtable();

                // The as-cast turns any non-string reply into null, and null is then treated as
                // empty text, which stops the export with a message naming the missing definition.
                object o = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", sql) as string;
                if (o == null || o == DBNull.Value) o = "";
                if (o.ToString().Trim().Length == 0)
                {
                    throw new IndexOutOfRangeException("没有定义导出数据源DataQueryDefine WHERE Guid='EASSUPPLIEROUT'，不能导出");
                }

                // The selected rows supply their 供应商编号 values as TJBH keys; with no rows the
                // condition is empty, and the stored SQL runs with the placeholder simply removed.
                strCondition = GetCondition(rowList, "供应商编号", "TJBH");
                sql = o.ToString();
                // The stored SQL must hold the [选择条件] token where an And clause can follow, since
                // a non-empty condition starts with And.
                sql = sql.Replace("[选择条件]", strCondition);

                ht.Clear();
                ht["DataCenterID"] = DataCenterID;
                ht["SQL"] = sql;
                // The query runs against DataCenterID, which the caller sets through the property
                // before exporting.
                DataTable resultDt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "GetDataTable", ht) as DataTable;
                if (facade.HasError)
                {
                    throw new IndexOutOfRangeException(facade.Error.Message);
                }
                // An empty result counts as an error, so nothing is sent and the message is
                // returned.
                if (resultDt.Rows.Count == 0)
                {
                    throw new IndexOutOfRangeException("没有需要传输的数据！");
                }

                Hashtable ht1 = new Hashtable();
                ht1.Add("table", resultDt);
                ht1.Add("path1", path1);
                ht1.Add("path2", path2);
                ht1.Add("BaseDataType", "sup");

                // The mode is read again on every export, so a changed setting applies to the next
                // call without recreating the object.
                string strValue = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode")
                    as string;
                if (strValue == "1")
                    blLocal = true;
                else
                    blLocal = false;

                string str = string.Empty;

                // The TJBH list from ExportSupplier travels with the data as DataFilterTable; this
                // class only forwards it.
                sql = "SELECT TJBH FROM ExportSupplier";
                DataTable dtTjbh = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "ExecQuery", sql) as DataTable;
                ht1.Add("DataFilterTable", dtTjbh);

                if (blLocal)
                {
                    str = local.EasBaseDataOut(ht1);
                }
                else
                {
                    str = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                        "EasBaseDataOut", ht1) as string;

                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                // Both the local and the remote export report failure by returning non-empty text,
                // which is rethrown so the catch returns it.
                if (str != "")
                {
                    throw new IndexOutOfRangeException(str);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an OR list over keyColumn from each row's captionColumn value, doubling single
        /// quotes so a value cannot end the literal. Example with values A01 and B'2: the first row
        /// gives And (TJBH = 'A01', the second appends Or TJBH = 'B''2', and the last row closes
        /// the bracket, giving And (TJBH = 'A01'Or TJBH = 'B''2'). An empty list returns an empty
        /// string.
        /// </summary>
        private string GetCondition(List<DataRow> rowList, string captionColumn, string keyColumn)
        {
            string str = string.Empty;

            for (int i = 0; i < rowList.Count; i++)
            {
                if (i == 0)
                {
                    str += string.Format("And ({1} = '{0}'", rowList[i][captionColumn].ToString().Replace("'", "''"), keyColumn);
                }
                else
                {
                    str += string.Format("Or {1} = '{0}'", rowList[i][captionColumn].ToString().Replace("'", "''"), keyColumn);
                }
                if (i == rowList.Count - 1)
                {
                    str += ")";
                }
            }

            return str;
        }

        /// <summary>
        /// Same flow as OutSupplier, but with the EASCUSTOMOUT definition, the 客户编号 column,
        /// BaseDataType cus and the ExportCustomer TJBH list.
        /// </summary>
        public string OutCustomer(List<DataRow> rowList)
        {
            try
            {
                sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='EASCUSTOMOUT'";
                Hashtable ht = new Hashtable();

                object o = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", sql) as string;
                if (o == null || o == DBNull.Value) o = "";
                if (o.ToString().Trim().Length == 0)
                {
                    throw new IndexOutOfRangeException("没有定义导出数据源DataQueryDefine WHERE Guid='EASCUSTOMOUT'，不能导出");
                }

                strCondition = GetCondition(rowList, "客户编号", "TJBH");
                sql = o.ToString();
                sql = sql.Replace("[选择条件]", strCondition);

                ht.Clear();
                ht["DataCenterID"] = DataCenterID;
                ht["SQL"] = sql;
                DataTable resultDt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "GetDataTable", ht) as DataTable;
                if (facade.HasError)
                {
                    throw new IndexOutOfRangeException(facade.Error.Message);
                }
                if (resultDt.Rows.Count == 0)
                {
                    throw new IndexOutOfRangeException("没有需要传输的数据！");
                }

                Hashtable ht1 = new Hashtable();
                ht1.Add("table", resultDt);
                ht1.Add("path1", path1);
                ht1.Add("path2", path2);
                ht1.Add("BaseDataType", "cus");

                string strValue = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode")
                    as string;
                if (strValue == "1")
                    blLocal = true;
                else
                    blLocal = false;

                string str = string.Empty;

                sql = "SELECT TJBH FROM ExportCustomer";
                DataTable dtTjbh = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "ExecQuery", sql) as DataTable;
                ht1.Add("DataFilterTable", dtTjbh);

                if (blLocal)
                {
                    str = local.EasBaseDataOut(ht1);
                }
                else
                {
                    str = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                        "EasBaseDataOut", ht1) as string;

                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                if (str != "")
                {
                    throw new IndexOutOfRangeException(str);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }
    }
}
