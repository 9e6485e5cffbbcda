using System.Collections;

namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// 财务编码(G3): 在接口方案的财务软件中选一个编码(同 frmCode), 写入 G3 的供应商、客户、部门、职员的 FINANCECODE
    /// </summary>
    public class frmG3Code : frmCode
    {
        /// <summary>
        /// InfoType 0-供应商 1-客户 2-部门 3-职员
        /// </summary>
        private static readonly string[] Tables = { "SUPPLIERS", "CUSTOMERS", "DEPARTMENTS", "EMPLOYEES" };

        protected override ArrayList UpdateSQLList()
        {
            ArrayList aList = new ArrayList();
            aList.Add("UPDATE " + Tables[InfoType] + " SET FINANCECODE='" + WLDWCode.Replace("'", "''") + "' WHERE CODE='" + DWCode.Replace("'", "''") + "'");
            return aList;
        }
    }
}
