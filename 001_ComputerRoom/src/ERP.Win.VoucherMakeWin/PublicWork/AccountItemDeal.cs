/*
 * Loads ten accounting-item slots from the single settings row of voucherinterfacesetting at
 * construction. Then, for each template entry, it fills those slots with values for one bill row.
 * A slot's value comes either from a fixed template value or from the bill-row column named by
 * another slot. The same item objects are reused and overwritten on each call, so a caller must
 * read the result before calling again.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Romens.RCP.NET;
using Romens.Common;

namespace ERP.Win.VoucherMakeWin
{
    public class AccountItemDeal
    {
        #region 变量
        NetAccesser accesser;
        /// <summary>
        /// Holds exactly ten items after construction: slot i comes from columns FCLASS(i+1) and
        /// FCLASSNAME(i+1). The constructor replaces the list created by this initializer.
        /// </summary>
        List<AccountItem> allAccountItem = new List<AccountItem>();
        #endregion

        #region 构造函数
        /// <summary>
        /// Queries the settings table through the facade during construction, so each new instance
        /// costs one round trip.
        /// </summary>
        public AccountItemDeal(string facadeUrl, emLinkType linkType)
        {
            accesser = new NetAccesser(facadeUrl, linkType);

            allAccountItem = GetAccountItem();
        }
        #endregion
        #region 方法
        private AccountItem GetAccountItemByID(int index)
        {
            if (index > 10 || index < 0)
            {
                throw new Exception("核算项目对应顺序号必须是1~10");
            }

            return allAccountItem[index];
        }

        //获取模版中对应的列取值的核算项目
        public List<AccountItem> GetAllItemWithValue(DataRow dtBillSumRow, int fid, int FEntryID)
        {
            // Resets the per-call markers before filling. An item with no template row keeps
            // FaisidValue "-1" and an empty AccountClassValue.
            foreach (AccountItem item in allAccountItem)
            {
                item.FaisidValue = "-1";
                item.AccountClassValue = string.Empty;
            }

            // Selects the template's item mappings for this entry. Each row names a source slot
            // (FVchID) and a target slot (FAcctID), both one-based.
            string strSql = string.Format("select * from V_VchTemplateItem where fid = {0} and FEntryID = {1}", fid, FEntryID);
            DataTable dtTemp = accesser.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", strSql) as DataTable;
            foreach (DataRow dr in dtTemp.Rows)
            {
                // Both ids become zero-based indexes. For example, FVchID 3 and FAcctID 1 read the
                // bill column named by slot 2's ItemName and store the value on slot 0.
                int vchIndex = Convert.ToInt32(dr["FVchID"]) - 1;
                int acctIndex = Convert.ToInt32(dr["FAcctID"]) - 1;
                // A non-empty FFixed takes priority over the bill row. Otherwise the bill row must
                // have a column with the source slot's ItemName, or an exception is thrown.
                if (!string.IsNullOrEmpty(dr["FFixed"].ToString()))
                {
                    allAccountItem[acctIndex].ItemValue = dr["FFixed"].ToString();
                }
                else
                {
                    if (!dtBillSumRow.Table.Columns.Contains(allAccountItem[vchIndex].ItemName))
                    {
                        throw new Exception("未找到列" + allAccountItem[vchIndex].ItemName);
                    }

                    allAccountItem[acctIndex].ItemValue = dtBillSumRow[allAccountItem[vchIndex].ItemName].ToString();
                }

                // A mapped slot marks itself by copying its own ItemCode into both
                // AccountClassValue and FaisidValue.
                allAccountItem[acctIndex].AccountClassValue = allAccountItem[acctIndex].ItemCode;
                allAccountItem[acctIndex].FaisidValue = allAccountItem[acctIndex].ItemCode;
            }

            // Returns the shared list itself, in slot order.
            return allAccountItem;
        }


        //获取3方核算设置
        private List<AccountItem> GetAccountItem()
        {
            // Reads only the first row of the settings table. That row must exist and must have
            // columns FCLASS1 to FCLASS10 and FCLASSNAME1 to FCLASSNAME10.
            List<AccountItem> allAccountItem = new List<AccountItem>();

            string strSql = "select  * from voucherinterfacesetting";
            DataTable dtTemp = accesser.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", strSql) as DataTable;

            for (int i = 1; i <= 10; i++)
            {
                AccountItem item = new AccountItem();
                item.ItemCode = dtTemp.Rows[0]["FCLASS" + i.ToString()].ToString();
                item.ItemName = dtTemp.Rows[0]["FCLASSNAME" + i.ToString()].ToString();
                item.ItemValue = string.Empty;
                allAccountItem.Add(item);
            }


            return allAccountItem;
        }
        #endregion
    }
}
