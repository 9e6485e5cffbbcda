/*
 * Checks a generated voucher against its template. It reads the voucher's bill number and its
 * detail lines from the ERP database, looking up each line's account among the accounts of the
 * template's interface scheme. It returns "" when there is at least one line, every line has a
 * known account and debits equal credits; otherwise it returns a message.
 */
using System;
using System.Collections;
using System.Data;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 凭证生成(frmVoucherMake)所调用的部分
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 生成凭证后的检查 {VoucherGuid 凭证, TemplateGuid 凭证模板}: 凭证有分录, 各分录的科目在模板的接口方案的科目表中,
        /// 借贷平衡; 返回""或不成立时的提示
        /// </summary>
        public string ExecVoucherDeal(Hashtable ht)
        {
            // Already quoted by SqlText, so it can go straight into both queries below.
            string voucherGuid = SqlText(ht["VoucherGuid"]);
            object billNo = Erp.GetValue("SELECT BILLNO FROM Voucher WHERE GUID=" + voucherGuid);
            // The LEFT JOIN keeps lines whose account is outside the scheme, with CODE NULL.
            // ISNULL turns missing amounts into 0. DETAILNO order makes the lowest-numbered bad
            // line the one reported.
            DataTable lines = Erp.GetDataTable("SELECT d.DETAILNO, ISNULL(d.DEBITAMOUNT,0) DEBITAMOUNT, ISNULL(d.CREDITAMOUNT,0) CREDITAMOUNT, a.CODE "
                + "FROM VoucherDetail d LEFT JOIN Account_ORG a ON a.GUID=d.ACCOUNTGUID AND a.ORGGUID=(SELECT FVOUCHERSETTINGGUID FROM V_VchTemplate WHERE FID="
                + SqlText(ht["TemplateGuid"]) + ") WHERE d.VOUCHERGUID=" + voucherGuid + " ORDER BY d.DETAILNO");
            if (lines.Rows.Count == 0)
                return "凭证" + billNo + "没有分录!";
            decimal debit = 0;
            decimal credit = 0;
            foreach (DataRow row in lines.Rows)
            {
                if (row["CODE"] is DBNull)
                    return "凭证" + billNo + "第" + row["DETAILNO"] + "条分录的科目不在凭证模板的接口方案中!";
                debit += Convert.ToDecimal(row["DEBITAMOUNT"]);
                credit += Convert.ToDecimal(row["CREDITAMOUNT"]);
            }
            // Rounded to cents: debit 100.004 and credit 100.00 differ by 0.004, which rounds to
            // 0, so the voucher counts as balanced.
            return Math.Round(debit - credit, 2) == 0 ? "" : "凭证" + billNo + "借贷不平衡: 借方" + debit + ", 贷方" + credit + "!";
        }
    }
}
