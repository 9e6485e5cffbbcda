/*
 * Builds SQL select-list fragments that each add a 0/1 column named ISCLASS plus an index,
 * flagging whether an account carries a given class; one method serves each source schema and is
 * keyed by class name or code.
 */
using System.Windows.Forms;
using Romens.Common.Win;
using ERP.Facade.VoucherFacade;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmDataImport : FormBase
    {
        /// <summary>
        /// The fragment starts with a comma so it can follow an existing column. Unmatched names
        /// still yield a constant 0 column for that index. For example, index 3 with 部门 gives
        /// ",BLNISDEPARTMENT AS ISCLASS3".
        /// </summary>
        private string GetJSPClassFieldString(string className, int index)
        {
            string result = "";
            switch (className)
            {
                case "供应商":
                    // Yields 1 only when BLNISCUSTOMER is 1 and INTDIRECTION is not 1; the 客户 case
                    // mirrors this with -1.
                    result = ",CASE WHEN BLNISCUSTOMER=1 THEN (CASE WHEN INTDIRECTION=1 THEN 0 ELSE 1 END) ELSE 0 END  AS ISCLASS" + index.ToString();
                    break;
                case "客户":
                    result = ",CASE WHEN BLNISCUSTOMER=1 THEN (CASE WHEN INTDIRECTION=-1 THEN 0 ELSE 1 END) ELSE 0 END  AS ISCLASS" + index.ToString();
                    break;
                case "部门":
                    result = ",BLNISDEPARTMENT AS ISCLASS" + index.ToString();
                    break;
                case "职员":
                    result = ",BLNISEMPLOYEE AS ISCLASS" + index.ToString();
                    break;
                case "统计":
                    result = ",BLNISCLASS1 AS ISCLASS" + index.ToString();
                    break;
                case "项目":
                    result = ",BLNISCLASS2 AS ISCLASS" + index.ToString();
                    break;
                default:
                    result = ",0 AS ISCLASS" + index.ToString();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Keys are class codes passed as strings. IIF turns each boolean field into 1 or 0.
        /// </summary>
        private string GetKISClassFieldString(string className, int index)
        {
            string result = "";
            switch (className)
            {
                case "1":
                    result = ",IIF(FCUSTOMER,1,0) AS ISCLASS" + index.ToString();
                    break;
                case "2":
                    result = ",IIF(FDEPARTMENT,1,0) AS ISCLASS" + index.ToString();
                    break;
                case "3":
                    result = ",IIF(FEMPLOYEE,1,0) AS ISCLASS" + index.ToString();
                    break;
                case "4":
                    // Code 4 tests FCLSID for the value 4 instead of reading a boolean field.
                    result = ",IIF(FCLSID=4,1,0) AS ISCLASS" + index.ToString();
                    break;
                default:
                    result = ",0 AS ISCLASS" + index.ToString();
                    break;
            }
            return result;
        }
    }
}
