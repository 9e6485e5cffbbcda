/*
 * Exports suppliers, customers and departments by handing the whole row list to one
 * U8PlusBaseDataOut routine. That routine runs either in process through LocalVoucher or on the
 * server through NetAccesser. Each export first asks the server for its data access mode: "1"
 * picks the local path, and any other reply picks the server path. Along with the rows it passes
 * the TJBH values already in the matching Export* table, the ConnStr property and a type code
 * (sup, cus or dep). Exceptions and non-empty messages raised inside the try are returned as the
 * result string, with empty meaning success; the inventory, employee and balance-item exports do
 * nothing.
 */
using System;
 using System.Collections.Generic;
 using System.Data;
 using System.Collections;
 using Romens.RCP.NET;
 using ERP.Facade.VoucherFacade;
 using Romens.Common;
namespace ERP.Win.FinanceCheckTable.DataOut
{
    class UFIDA_U8_Plus : IDataOut
    {
        public string ConnStr { get; set; }
        public string DataBaseType { get; set; }
        public string DataCenterID { get; set; }

        NetAccesser facade = null;
        /// <summary>
        /// Rewritten at the start of each export from the mode reply, so a value left over from an
        /// earlier call never decides the path.
        /// </summary>
        bool blLocal = false;
        /// <summary>
        /// Built along with the instance and used only when the mode reply is "1".
        /// </summary>
        LocalVoucher local = new LocalVoucher();

        public UFIDA_U8_Plus(string facadeUrl, emLinkType linkType)
        {
            this.facade = new NetAccesser(facadeUrl, linkType);

        }
        public string OutSupplier(System.Collections.Generic.List<System.Data.DataRow> rowList /*供应商列表*/)
        {
            try
            {
                // A null reply, like any value other than "1", selects the server path.
                string opmode = facade.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
                if (opmode == "1") blLocal = true;
                else blLocal = false;
                string msg = string.Empty;


                //先获取哪些供应商存在
                string sqlstr = "SELECT TJBH FROM ExportSupplier";
                // The existing ExportSupplier TJBH values are passed to U8PlusBaseDataOut as
                // DataFilterTable. A reply that is not a DataTable arrives there as null because
                // of the as-cast.
                System.Data.DataTable dtFilter = facade.DoPostBack("Voucher", PublicString.UserGuid, "ExecQuery", sqlstr) as System.Data.DataTable;

                Hashtable args = new Hashtable();
                args.Add("BaseDataType", "sup");
                args.Add("data", rowList);
                args.Add("DataFilterTable", dtFilter);
                args.Add("ConnStr", ConnStr);

                if (blLocal)
                {
                    msg = local.U8PlusBaseDataOut(args);
                }
                else
                {
                    msg = facade.DoPostBack("Voucher", PublicString.UserGuid, "U8PlusBaseDataOut", args) as string;
                    if (facade.HasError)
                    {
                        // The exception type does not matter, because the catch below returns only
                        // its message, so the caller sees facade.Error.Message. HasError is
                        // checked only on this server path.
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                // A non-empty message from either path is thrown so that it leaves through the
                // same catch as every other failure.
                if (msg != "")
                {
                    throw new Exception(msg);
                }
            }
            catch (Exception ex)
            {
                // Because the message is returned rather than rethrown, callers must test the
                // string; an empty string is the only success value.
                return ex.Message;
            }
            return string.Empty;

        }

        public string OutCustomer(System.Collections.Generic.List<System.Data.DataRow> rowList/*客户列表*/)
        {
            try
            {
                string opmode = facade.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
                if (opmode == "1") blLocal = true;
                else blLocal = false;
                string msg = string.Empty;


                //先获取哪些客户存在
                string sqlstr = "SELECT TJBH FROM ExportCustomer";
                System.Data.DataTable dtFilter = facade.DoPostBack("Voucher", PublicString.UserGuid, "ExecQuery", sqlstr) as System.Data.DataTable;

                Hashtable args = new Hashtable();
                // Same steps as OutSupplier, but with type cus and with ExportCustomer as the
                // source of the filter values.
                args.Add("BaseDataType", "cus");
                args.Add("data", rowList);
                args.Add("DataFilterTable", dtFilter);
                args.Add("ConnStr", ConnStr);

                if (blLocal)
                {
                    msg = local.U8PlusBaseDataOut(args);
                }
                else
                {
                    msg = facade.DoPostBack("Voucher", PublicString.UserGuid, "U8PlusBaseDataOut", args) as string;
                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                if (msg != "")
                {
                    throw new Exception(msg);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Inventory is not exported by this class; callers simply get the success value.
        /// </summary>
        public string OutMateriel(System.Collections.Generic.List<System.Data.DataRow> rowList/*商品列表*/)
        {
            return string.Empty;
        }


        public string OutEmployee(System.Collections.Generic.List<System.Data.DataRow> rowList/*职员列表*/)
        {
            return string.Empty;
        }
        public string OutDeparment(System.Collections.Generic.List<System.Data.DataRow> rowList/*职员部门列表*/)
        {
            try
            {
                string opmode = facade.DoPostBack("Voucher", PublicString.UserGuid, "GetDataAccessMode", "DataAccessMode") as string;
                if (opmode == "1") blLocal = true;
                else blLocal = false;
                string msg = string.Empty;


                //先获取哪些部门存在
                string sqlstr = "SELECT TJBH FROM ExportDepartment";
                System.Data.DataTable dtFilter = facade.DoPostBack("Voucher", PublicString.UserGuid, "ExecQuery", sqlstr) as System.Data.DataTable;

                Hashtable args = new Hashtable();
                // Department export uses type dep with TJBH values from ExportDepartment. UFIDA_U8
                // and UFIDA_U8_Plus_DB, by contrast, return an empty string at once for
                // departments.
                args.Add("BaseDataType", "dep");//部门 
                args.Add("data", rowList);
                args.Add("DataFilterTable", dtFilter);
                args.Add("ConnStr", ConnStr);

                if (blLocal)
                {
                    msg = local.U8PlusBaseDataOut(args);
                }
                else
                {
                    msg = facade.DoPostBack("Voucher", PublicString.UserGuid, "U8PlusBaseDataOut", args) as string;
                    if (facade.HasError)
                    {
                        throw new IndexOutOfRangeException(facade.Error.Message);
                    }
                }

                if (msg != "")
                {
                    throw new Exception(msg);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return string.Empty;
        }
		/// <summary>
		/// Balance items are not exported; the method returns the success value.
		/// </summary>
		public string OutSupBalItem(System.Collections.Generic.List<System.Data.DataRow> rowList)
		{
			return string.Empty;
		}
	}
}
