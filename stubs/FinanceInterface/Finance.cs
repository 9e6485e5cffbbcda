// Stand-in for the vendor's voucher export (Romens.FinanceInterface.Finance), the part K3Voucher calls:
// CreateVouchers writes each ERP voucher (Voucher, VoucherDetail) into the Kingdee K3 database of its interface
// scheme (t_Voucher, t_VoucherEntry; accounts by number in t_Account) through the application server, and gives
// the new K3 voucher ids in OutVoucherGuids, the reasons of the vouchers not written in OutVoucherMsgs.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Romens.Common;
using Romens.RCP.NET;

namespace Romens.FinanceInterface
{
    public class Finance
    {
        private NetAccesser net;

        public Finance()
        {
            VoucherGuids = new ArrayList();
            OutVoucherGuids = new ArrayList();
            OutVoucherMsgs = new ArrayList();
        }

        public string FacadeURL { get; set; }
        public emLinkType LinkType { get; set; }
        public ArrayList VoucherGuids { get; set; }
        public ArrayList OutVoucherGuids { get; private set; }
        public ArrayList OutVoucherMsgs { get; private set; }

        /// <summary>"" when every voucher was written, else the messages of those that were not.</summary>
        public string CreateVouchers()
        {
            net = new NetAccesser(FacadeURL, LinkType);
            OutVoucherGuids.Clear();
            OutVoucherMsgs.Clear();
            foreach (object guid in VoucherGuids)
            {
                string msg = CreateVoucher(Convert.ToString(guid).Replace("'", "''"));
                if (msg.Length > 0)
                    OutVoucherMsgs.Add(msg);
            }
            return string.Join("\n", (string[])OutVoucherMsgs.ToArray(typeof(string)));
        }

        private string CreateVoucher(string guid)
        {
            Hashtable head = net.DoPostBack("RCP", PublicString.UserGuid, "GetList", "SELECT v.BILLNO, v.BILLDATE, v.FYEAR, v.FPERIOD, "
                + "v.ATTACHCOUNT, v.VOUCHERTYPEGUID, v.FVOUCHERSETTINGGUID, s.FTYPE, s.CONNSTRING FROM Voucher v LEFT JOIN VOUCHERINTERFACESETTING s "
                + "ON s.GUID=v.FVOUCHERSETTINGGUID WHERE v.GUID='" + guid + "'") as Hashtable;
            if (head == null || head.Count == 0)
                return "凭证不存在: " + guid;
            if (Convert.ToString(head["FTYPE"]) != "2")
                return "凭证" + head["BILLNO"] + "的接口方案不是金蝶K3";
            DataTable details = net.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "SELECT d.*, a.CODE ACCOUNTCODE FROM VoucherDetail d "
                + "LEFT JOIN Account_ORG a ON a.GUID=d.ACCOUNTGUID AND a.ORGGUID='" + head["FVOUCHERSETTINGGUID"] + "' WHERE d.VOUCHERGUID='" + guid
                + "' ORDER BY d.DETAILNO") as DataTable;
            string connStr = Convert.ToString(head["CONNSTRING"]);
            int id = Convert.ToInt32(Value(connStr, "SELECT IFNULL(MAX(FVoucherID),0)+1 FROM t_Voucher"));
            int number = Convert.ToInt32(Value(connStr, "SELECT IFNULL(MAX(FNumber),0)+1 FROM t_Voucher WHERE FYear=" + Number(head["FYEAR"])
                + " AND FPeriod=" + Number(head["FPERIOD"]) + " AND FGroupID=" + Text(head["VOUCHERTYPEGUID"])));
            ArrayList sqls = new ArrayList();
            decimal debit = 0, credit = 0;
            foreach (DataRow row in details.Rows)
            {
                object account = Value(connStr, "SELECT FAccountID FROM t_Account WHERE FNumber=" + Text(row["ACCOUNTCODE"]));
                if (account == null || account is DBNull)
                    return "凭证" + head["BILLNO"] + "的科目[" + row["ACCOUNTCODE"] + "]在K3中不存在";
                decimal amount = Convert.ToDecimal(row["DEBITAMOUNT"]) + Convert.ToDecimal(row["CREDITAMOUNT"]);
                bool isDebit = Convert.ToDecimal(row["DEBITAMOUNT"]) != 0;
                debit += isDebit ? amount : 0;
                credit += isDebit ? 0 : amount;
                sqls.Add("INSERT INTO t_VoucherEntry(FVoucherID, FEntryID, FExplanation, FAccountID, FDC, FAmountFor, FAmount, FQuantity, FUnitPrice) VALUES("
                    + id + "," + sqls.Count + "," + Text(row["REMARK"]) + "," + account + "," + (isDebit ? 1 : 0) + "," + Number(row["CURRENCYAMOUNT"]) + ","
                    + Number(amount) + "," + Number(row["QUANTITY"]) + "," + Number(row["UNITPRICE"]) + ")");
            }
            sqls.Add("INSERT INTO t_Voucher(FVoucherID, FDate, FYear, FPeriod, FGroupID, FNumber, FReference, FExplanation, FAttachments, FEntryCount, "
                + "FDebitTotal, FCreditTotal) VALUES(" + id + "," + Text(Convert.ToDateTime(head["BILLDATE"]).ToString("yyyy-MM-dd")) + ","
                + Number(head["FYEAR"]) + "," + Number(head["FPERIOD"]) + "," + Text(head["VOUCHERTYPEGUID"]) + "," + number + "," + Text(head["BILLNO"]) + ","
                + Text(details.Rows.Count > 0 ? details.Rows[0]["REMARK"] : "") + "," + Number(head["ATTACHCOUNT"]) + "," + details.Rows.Count + ","
                + Number(debit) + "," + Number(credit) + ")");
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = connStr;
            ht["QueryInfo"] = sqls;
            string error = Convert.ToString(net.DoPostBack("Voucher", PublicString.UserGuid, "ExecCWSQLList", ht));
            if (error.Length > 0)
                return error;
            OutVoucherGuids.Add(id.ToString());
            return "";
        }

        private object Value(string connStr, string sql)
        {
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = connStr;
            ht["QueryInfo"] = sql;
            return net.DoPostBack("Voucher", PublicString.UserGuid, "GetCWValueInfo", ht);
        }

        private static string Text(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }

        private static string Number(object value)
        {
            return value == null || value is DBNull || Convert.ToString(value) == "" ? "0" : Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
        }
    }
}
