using System;
using System.Collections;
using System.Data;
using System.Text;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 003 凭证模板(frmVchSetting, frmNewVchSetting)所调用的部分
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// V_Vch 的字段与 frmVchSetting 显示的标题; 末列为 I 的是整数字段
        /// </summary>
        private static readonly string[,] VchColumns = {
            { "FType", "类型代码", "" }, { "FTypeName", "类型名称", "" }, { "FName", "名称", "" },
            { "FSelect", "主表查询部分", "" }, { "FSelectMX", "明细表查询部分", "" },
            { "FTable", "主表选择部分", "" }, { "FTableMX", "明细表选择部分", "" }, { "FWhere", "主表选择条件", "" },
            { "FWhereParent", "关联字段", "" }, { "FWhereMX", "明细表选择条件", "" }, { "FOrder", "排序字段", "" },
            { "FFilter", "过滤条件", "" }, { "FTableName", "表名称", "" }, { "FAttachMX", "是否挂附件", "I" },
            { "FAttachField", "附件字段", "" },
            { "FGroup0", "分组0", "" }, { "FGroup1", "分组1", "" }, { "FGroup2", "分组2", "" }, { "FGroup3", "分组3", "" },
            { "FGroup4", "分组4", "" }, { "FGroup5", "分组5", "" }, { "FGroup6", "分组6", "" }, { "FGroup7", "分组7", "" },
            { "FGroup8", "分组8", "" }, { "FGroup9", "分组9", "" }, { "FGroup10", "分组10", "" },
            { "FUPDATEWHERE", "更新条件", "" }, { "FDATEFIELD", "日期字段名", "" }, { "FGUID", "内码字段名", "" },
            { "FGUIDALIAS", "内码字段别名", "" }, { "FMXHIDDENFIELDS", "明细隐藏字段", "" },
            { "FHIDDENFIELDS", "主表隐藏字段", "" }, { "FCHECKFIELDS", "检测字段名", "" }, { "FSUMFIELDS", "合计字段名", "" },
            { "FDETAILCHECKFIELDS", "子表检测字段名", "" }, { "FDETAILSUMFIELDS", "子表合计字段名", "" },
            { "FDetailMX", "是否主子表", "I" }, { "FVch", "凭证类型", "I" }, { "FDataCenterGuid", "数据中心内码", "" },
            { "IsVisible", "是否显示", "I" } };

        /// <summary>
        /// 单据类型定义列表(按顺序号)
        /// </summary>
        public DataSet GetDsVch(string arg)
        {
            StringBuilder sql = new StringBuilder("SELECT FID");
            for (int i = 0; i < VchColumns.GetLength(0); i++)
            {
                string column = VchColumns[i, 2] == "I" ? "ISNULL(" + VchColumns[i, 0] + ",0)" : "ISNULL(" + VchColumns[i, 0] + ",'')";
                sql.Append("," + column + " AS " + VchColumns[i, 1]);
            }
            sql.Append(" FROM V_Vch ORDER BY OrderIndex,FID");
            DataSet ds = new DataSet();
            DataTable table = Erp.GetDataTable(sql.ToString());
            table.TableName = "V_Vch";
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// 保存单据类型定义: {vch: 字段, type: 0 新增, 1 修改, 2 复制}; 返回""或错误信息
        /// </summary>
        public string UpdateVch(Hashtable ht)
        {
            try
            {
                Hashtable vch = ht["vch"] as Hashtable ?? ht;
                int type = Convert.ToInt32(ht["type"]);
                string sql;
                if (type == 1)
                {
                    StringBuilder set = new StringBuilder();
                    for (int i = 0; i < VchColumns.GetLength(0); i++)
                    {
                        set.Append(i == 0 ? "" : ",");
                        set.Append(VchColumns[i, 0] + "=" + VchValue(vch, i));
                    }
                    sql = "UPDATE V_Vch SET " + set + " WHERE FID=" + SqlInt(vch["FID"]);
                }
                else
                {
                    StringBuilder columns = new StringBuilder("FID,OrderIndex");
                    StringBuilder values = new StringBuilder("(SELECT ISNULL(MAX(FID),0)+1 FROM V_Vch),(SELECT ISNULL(MAX(OrderIndex),0)+1 FROM V_Vch)");
                    for (int i = 0; i < VchColumns.GetLength(0); i++)
                    {
                        columns.Append("," + VchColumns[i, 0]);
                        values.Append("," + VchValue(vch, i));
                    }
                    sql = "INSERT INTO V_Vch(" + columns + ") VALUES(" + values + ")";
                }
                return Erp.ExecSQLList(new ArrayList { sql });
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        private static string VchValue(Hashtable vch, int column)
        {
            return VchColumns[column, 2] == "I" ? SqlInt(vch[VchColumns[column, 0]]) : SqlText(vch[VchColumns[column, 0]]);
        }

        /// <summary>
        /// 删除单据类型定义
        /// </summary>
        public void DelVch(string fid)
        {
            Erp.ExecSQL("DELETE FROM V_Vch WHERE FID=" + SqlInt(fid));
        }

        /// <summary>
        /// 保存顺序: {List: 按显示顺序的FID}; 返回""或错误信息
        /// </summary>
        public string UpdateVchOrderIndex(Hashtable ht)
        {
            ArrayList sqls = new ArrayList();
            ArrayList list = (ArrayList)ht["List"];
            for (int i = 0; i < list.Count; i++)
            {
                sqls.Add("UPDATE V_Vch SET OrderIndex=" + (i + 1) + " WHERE FID=" + SqlInt(list[i]));
            }
            return Erp.ExecSQLList(sqls);
        }
    }
}
