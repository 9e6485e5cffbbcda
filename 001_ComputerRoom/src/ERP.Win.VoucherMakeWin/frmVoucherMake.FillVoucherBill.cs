/*
 * Two helper steps of voucher generation that work on form fields. GetObj turns one summed bill
 * row and a template entry into the auxiliary-item strings (strSuperID … strItemID5, strCashFlow)
 * for that entry. It reads voucherModeType and AuxItem1-11, so those must be filled before the
 * call. GetFillVoucherSQLS builds an update that sets FVch=1 on the bills held in tmpTable.
 * FillClassVoucherBill sends that update to the server. Both use tableName, tmpTable, strGuid and
 * strGuidAlias.
 */
using System;
using System.Collections;
using System.Data;
using Romens.Common;

namespace ERP.Win.VoucherMakeWin
{
    partial class frmVoucherMake
    {
        /// <summary>
        /// 一行合计数据的核算项目值: 分录的各核算项目(V_VchTemplateItem)取固定值或单据上方案取值列(FCLASSNAMEn)的值, 按方案的项目序号
        /// FAcctID(与 VoucherMakeDeal 写 VOUCHERITEM 的次序相同: 1 供应商 2 客户 3 部门 4 职员 5 物料 6-10 核算项目1-5)放到 strSuperID,
        /// strCustID, strDeptID, strEmpID, strMaterielID, strItemID1..5; 现金流量取单据的"现金流量"列
        /// </summary>
        private void GetObj(DataRow billSumRow, int FEntryID)
        {
            // Index 0 is never used, so FAcctID 1-10 index the array directly; every slot starts
            // empty, so an item the template lacks clears the value left from the previous row.
            string[] values = { "", "", "", "", "", "", "", "", "", "", "" };
            // ObjValue is a struct, so the array holds copies; FVchID n selects AuxItemn through
            // index n-1.
            ObjValue[] auxItems = { AuxItem1, AuxItem2, AuxItem3, AuxItem4, AuxItem5, AuxItem6, AuxItem7, AuxItem8, AuxItem9, AuxItem10, AuxItem11 };
            DataTable items = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select FAcctID,FVchID,FFixed From V_VchTemplateItem Where FID='"
                + SqlEscape(voucherModeType) + "' And FEntryID=" + FEntryID) as DataTable;
            foreach (DataRow item in items.Rows)
            {
                int vchID = Convert.ToInt32(item["FVchID"]);
                int acctID = Convert.ToInt32(item["FAcctID"]);
                // A non-empty fixed value wins; the bill column is read only when it comes out
                // empty.
                string value = ReplaceFixedField(item["FFixed"].ToString());
                // E.g. FVchID 3 reads the column named in AuxItem3.Field; a null Field is passed
                // as empty string, and if the row lacks the column the value stays empty.
                if (value.Length == 0 && vchID >= 1 && vchID <= auxItems.Length && billSumRow.Table.Columns.Contains(auxItems[vchID - 1].Field ?? ""))
                {
                    value = billSumRow[auxItems[vchID - 1].Field].ToString();
                }
                // FAcctID outside 1-10 is dropped; two items with the same FAcctID leave the later
                // one's value, e.g. FAcctID 3 with "D01" sets strDeptID to "D01".
                if (acctID >= 1 && acctID <= 10)
                {
                    values[acctID] = value;
                }
            }
            strSuperID = values[1];
            strCustID = values[2];
            strDeptID = values[3];
            strEmpID = values[4];
            strMaterielID = values[5];
            strItemID1 = values[6];
            strItemID2 = values[7];
            strItemID3 = values[8];
            strItemID4 = values[9];
            strItemID5 = values[10];
            // No "现金流量" column gives an empty cash flow.
            strCashFlow = billSumRow.Table.Columns.Contains("现金流量") ? billSumRow["现金流量"].ToString() : "";
        }

        /// <summary>
        /// 业务数据中标记单据已作凭证的语句: 临时表中(多张凭证时关键字 fieldName 为 fieldValue 的)单据, 其表(FTableName)的 FVch 置 1;
        /// 单据以主表关键字(FGuid)对应临时表中的别名列(FGuidAlias)
        /// </summary>
        private ArrayList GetFillVoucherSQLS(string fieldName, string fieldValue)
        {
            ArrayList sqls = new ArrayList();
            // Keys and aliases pair up by position; empty entries are removed and surplus entries
            // in the longer list are ignored.
            string[] keys = strGuid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] aliases = strGuidAlias.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string where = fieldName.Length > 0 ? " And T." + fieldName + "='" + SqlEscape(fieldValue) + "'" : "";
            for (int i = 0; i < keys.Length && i < aliases.Length; i++)
            {
                where += " And T." + aliases[i] + "=" + (keys[i].Contains(".") ? keys[i] : tableName + "." + keys[i]);
            }
            // "1=1" lets every condition start with And; with no key pairs and no fieldName the
            // Exists only checks that tmpTable has any row.
            sqls.Add("Update " + tableName + " Set FVch=1 Where Exists(Select 1 From " + tmpTable + " T Where 1=1" + where + ")");
            return sqls;
        }

        /// <summary>
        /// 生成凭证后标记单据已作凭证: 临时表中(fieldName 为空时全部, 否则关键字为 fieldValue 的)单据
        /// </summary>
        private void FillClassVoucherBill(string fieldName, string fieldValue)
        {
            Hashtable ht = new Hashtable();
            ht["DataCenterID"] = dataCenterID;
            ht["SQLList"] = GetFillVoucherSQLS(fieldName, fieldValue);
            // Convert.ToString turns a null reply into "", so only a non-empty reply is shown as a
            // message.
            string strMsg = Convert.ToString(objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQLList", ht, 600, false));
            if (strMsg.Length > 0)
            {
                ShowMessage(strMsg);
            }
        }
    }
}
