/*
 * Exports selected supplier or customer rows by handing the rows themselves, with no query of
 * their own, to TTBaseDataOut. That call runs in-process on a LocalVoucher or remotely through the
 * facade, depending on the data-access mode. Each call also sends the TJBH list of the matching
 * export table and the ConnStr property. An empty reply means success; any other reply text,
 * remote error or exception is returned as the message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    class UFIDA_TT : IDataOut
    {
        private Romens.RCP.NET.NetAccesser facade = null;
        public string ConnStr { get; set; }
        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }
        /// <summary>
        /// Overwritten by every export from the current data-access mode; a reply of "1" selects
        /// the local path.
        /// </summary>
        private bool blLocal = false;
        private ERP.Facade.VoucherFacade.LocalVoucher local = new ERP.Facade.VoucherFacade.LocalVoucher();

        public UFIDA_TT(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        /// <summary>
        /// The caller's DataRow list goes out as data unchanged, with BaseDataType sup telling the
        /// receiver what kind of rows they are.
        /// </summary>
        public string OutSupplier(List<DataRow> rowList)
        {
            try
            {
                string strValue = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode")
                    as string;
                if (strValue == "1")
                    blLocal = true;
                else
                    blLocal = false;

                string str = string.Empty;

                string sql = "SELECT TJBH FROM ExportSupplier";
                DataTable dtTjbh = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "ExecQuery", sql) as DataTable;

                Hashtable ht = new Hashtable();
                ht.Add("BaseDataType", "sup");
                ht.Add("data", rowList);
                ht.Add("DataFilterTable", dtTjbh);
                // ConnStr is copied at call time, so it must be set before the export runs.
                ht.Add("ConnStr", this.ConnStr);
                if (blLocal)
                {
                    str = local.TTBaseDataOut(ht);
                }
                else
                {
                    str = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                        "TTBaseDataOut", ht) as string;
                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                // A non-empty reply is rethrown so the catch returns it; an empty reply falls
                // through to the empty success result.
                if (str != "")
                {
                    throw new Exception(str);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as OutSupplier, with BaseDataType cus and the TJBH list from ExportCustomer.
        /// </summary>
        public string OutCustomer(List<DataRow> rowList)
        {
            try
            {
                string strValue = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode")
                    as string;
                if (strValue == "1")
                    blLocal = true;
                else
                    blLocal = false;

                string str = string.Empty;

                string sql = "SELECT TJBH FROM ExportCustomer";
                DataTable dtTjbh = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                    "ExecQuery", sql) as DataTable;

                Hashtable ht = new Hashtable();
                ht.Add("BaseDataType", "cus");
                ht.Add("data", rowList);
                ht.Add("DataFilterTable", dtTjbh);
                ht.Add("ConnStr", this.ConnStr);
                if (blLocal)
                {
                    str = local.TTBaseDataOut(ht);
                }
                else
                {
                    str = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid,
                        "TTBaseDataOut", ht) as string;
                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                if (str != "")
                {
                    throw new Exception(str);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        public string OutMateriel(List<DataRow> rowList)
        {
            return string.Empty;
        }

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
