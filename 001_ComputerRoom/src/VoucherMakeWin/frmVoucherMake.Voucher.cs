using System;
using System.Collections;
using System.Data;
using Romens.Common;

namespace ERP.Win.VoucherMakeWin
{
    partial class frmVoucherMake
    {
        /// <summary>
        /// 一行合计数据的核算项目值: 分录的各核算项目(V_VchTemplateItem)取固定值或单据上方案取值列(FCLASSNAMEn)的值, 放到
        /// 科目的第n个项目(strItemIDn)及按项目类别(FAISID: 8 供应商 1 客户 2 部门 3 职员 4 物料)放到往来单位、部门、职员、物料;
        /// 现金流量取单据的"现金流量"列
        /// </summary>
        private void GetObj(DataRow billSumRow, int FEntryID)
        {
            string[] itemIDs = { "", "", "", "", "", "" };
            ObjValue[] auxItems = { AuxItem1, AuxItem2, AuxItem3, AuxItem4, AuxItem5, AuxItem6, AuxItem7, AuxItem8, AuxItem9, AuxItem10, AuxItem11 };
            strSuperID = "";
            strCustID = "";
            strDeptID = "";
            strEmpID = "";
            strMaterielID = "";
            DataTable items = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select FAcctID,FVchID,FFixed,FAISID From V_VchTemplateItem Where FID='"
                + SqlEscape(voucherModeType) + "' And FEntryID=" + FEntryID + " Order By FAcctID") as DataTable;
            foreach (DataRow item in items.Rows)
            {
                int vchID = Convert.ToInt32(item["FVchID"]);
                string value = ReplaceFixedField(item["FFixed"].ToString());
                if (value.Length == 0 && vchID >= 1 && vchID <= auxItems.Length && billSumRow.Table.Columns.Contains(auxItems[vchID - 1].Field ?? ""))
                {
                    value = billSumRow[auxItems[vchID - 1].Field].ToString();
                }
                int acctID = Convert.ToInt32(item["FAcctID"]);
                if (acctID >= 1 && acctID <= 5)
                {
                    itemIDs[acctID] = value;
                }
                switch (item["FAISID"].ToString())
                {
                    case "8": strSuperID = value; break;
                    case "1": strCustID = value; break;
                    case "2": strDeptID = value; break;
                    case "3": strEmpID = value; break;
                    case "4": strMaterielID = value; break;
                }
            }
            strItemID1 = itemIDs[1];
            strItemID2 = itemIDs[2];
            strItemID3 = itemIDs[3];
            strItemID4 = itemIDs[4];
            strItemID5 = itemIDs[5];
            strCashFlow = billSumRow.Table.Columns.Contains("现金流量") ? billSumRow["现金流量"].ToString() : "";
        }

        /// <summary>
        /// 业务数据中标记单据已作凭证的语句: 临时表中(多张凭证时关键字 fieldName 为 fieldValue 的)单据, 其表(FTableName)的 FVch 置 1;
        /// 单据以主表关键字(FGuid)对应临时表中的别名列(FGuidAlias)
        /// </summary>
        private ArrayList GetFillVoucherSQLS(string fieldName, string fieldValue)
        {
            ArrayList sqls = new ArrayList();
            string[] keys = strGuid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] aliases = strGuidAlias.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string where = fieldName.Length > 0 ? " And T." + fieldName + "='" + SqlEscape(fieldValue) + "'" : "";
            for (int i = 0; i < keys.Length && i < aliases.Length; i++)
            {
                where += " And T." + aliases[i] + "=" + (keys[i].Contains(".") ? keys[i] : tableName + "." + keys[i]);
            }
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
            string strMsg = Convert.ToString(objSystem.DoPostBack("Voucher", PublicString.UserGuid, "ExecSQLList", ht, 600, false));
            if (strMsg.Length > 0)
            {
                ShowMessage(strMsg);
            }
        }
    }
}
