/*
 * Prepares an export or coding form before it opens. The form's parameter string names the
 * interface scheme, the item type and, for frmCode, an item number. The scheme's finance type and
 * connection string come through the "Voucher" service and the item list through the "RCP"
 * service, and both are handed to the form.
 */
using System;
using System.Data;
using Romens.Common;
using Romens.Common.Win;
using Romens.RCP.NET;
using ERP.Win.VchTemplate;

namespace ERP
{
    /// <summary>
    /// 宿主的部分, 代 ERP 的项目列表: 模块参数 "方案编码,项目类型[,项目编号]" 选定接口方案与项目类型,
    /// 把 ERP 的项目交给业务项目导出(frmToFinance), 或把一个项目交给编码(frmCode)
    /// </summary>
    public static class ItemLists
    {
        /// <summary>
        /// 项目类型 0 供应商 1 客户 2 部门 3 职员 4 商品: 财务编码、名称(、规格)与编号
        /// </summary>
        private static readonly string[] Items = {
            "SELECT DWID 财务编码,MC 名称,TJBH 编号 FROM GL_SUPER ORDER BY TJBH",
            "SELECT DWID 财务编码,MC 名称,TJBH 编号 FROM GL_CUSTOM ORDER BY TJBH",
            "SELECT FDEPTID 财务编码,BMMC 名称,FDEPTID 编号 FROM GL_DEPT ORDER BY FDEPTID",
            "SELECT RYID 财务编码,XM 名称,DH 编号 FROM GL_RYK ORDER BY DH",
            "SELECT SPID 财务编码,PM 名称,GG 规格,HH 编号 FROM YW_KCK ORDER BY HH" };

        public static void Hand(FormBase form)
        {
            // For example, "U8,4,H002" becomes scheme U8, item type 4 (goods) and item number
            // H002.
            string[] paras = form.FormParas.Split(',');
            // Other forms, or fewer than two parts, leave the form untouched, so CreateForm can
            // call this for every form.
            if (!(form is frmToFinance || form is frmCode) || paras.Length < 2)
                return;
            NetAccesser na = new NetAccesser(form.FacadeURL, form.LinkType);
            // The scheme code is quoted with its apostrophes doubled.
            DataTable scheme = (DataTable)na.DoPostBack("Voucher", PublicString.UserGuid, "GetVoucherSetting",
                "SELECT FTYPE,CONNSTRING FROM VOUCHERINTERFACESETTING WHERE CODE='" + paras[0].Replace("'", "''") + "'");
            if (scheme.Rows.Count == 0)
                throw new ArgumentException("没有这个接口方案: " + paras[0]);
            string connStr = scheme.Rows[0]["CONNSTRING"].ToString();
            int financeType = Convert.ToInt32(scheme.Rows[0]["FTYPE"]);
            // Indexes Items, so it must be 0 to 4. A non-numeric part makes Convert.ToInt32 throw.
            int itemType = Convert.ToInt32(paras[1]);
            // The whole list is fetched even for frmCode, which then picks one row from it.
            DataTable items = (DataTable)na.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", Items[itemType]);
            frmToFinance toFinance = form as frmToFinance;
            if (toFinance != null)
            {
                toFinance.ConnStr = connStr;
                toFinance.FinanceType = financeType;
                toFinance.ItemType = itemType;
                toFinance.DtYW = items;
                return;
            }
            frmCode code = (frmCode)form;
            // frmCode needs the third part, matched against the 编号 column. For type 4 that column
            // is HH, so "H002" selects the goods row with HH H002.
            DataRow[] found = items.Select("编号='" + paras[2].Replace("'", "''") + "'");
            if (found.Length == 0)
                throw new ArgumentException("没有这个项目: " + paras[2]);
            // If several rows share the number, the first one is used.
            DataRow item = found[0];
            code.ConnStr = connStr;
            code.FinanceType = financeType;
            code.InfoType = itemType;
            code.DWCode = item["编号"].ToString();
            code.DWName = item["名称"].ToString();
        }
    }
}
