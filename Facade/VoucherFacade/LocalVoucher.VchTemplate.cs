/*
 * Reads and writes the voucher definitions (V_Vch) and the voucher templates with their entries
 * and accounting items (V_VchTemplate, V_VchTemplateEntry, V_VchTemplateItem) by building SQL text
 * and running it on the ERP database. VchColumns drives both the query in GetDsVch and the UPDATE
 * or INSERT in UpdateVch, so the field list, display caption and integer handling stay in one
 * place. The template methods that return nothing go through Exec, which turns an error string
 * from ExecSQLList into an exception; entry saves, sorting and imports return the error text
 * instead. ImportVchTemplate checks all three workbook sheets first and marks every template that
 * has a bad row. It then gives the remaining templates new FIDs after the current maximum and
 * submits all statements in one ExecSQLList call. Values pass through SqlText, SqlInt or SqlFlag,
 * and column names come from fixed arrays, except in GetVchTemplateColumnInfo, which limits the
 * name to word characters.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 003 凭证模板(frmMain, frmNewTemplate, frmTemplateSetting, frmImport, frmImportExcel, frmVchSetting, frmNewVchSetting)所调用的部分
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
            // FID keeps its own name, while each VchColumns field is aliased to its caption, so
            // the result is FID followed by the captions in array order.
            StringBuilder sql = new StringBuilder("SELECT FID");
            for (int i = 0; i < VchColumns.GetLength(0); i++)
            {
                // Fields marked "I" fall back to 0 and all others to an empty string; for example
                // FAttachMX becomes ISNULL(FAttachMX,0) AS 是否挂附件.
                string column = VchColumns[i, 2] == "I" ? "ISNULL(" + VchColumns[i, 0] + ",0)" : "ISNULL(" + VchColumns[i, 0] + ",'')";
                sql.Append("," + column + " AS " + VchColumns[i, 1]);
            }
            // OrderIndex is the position that UpdateVchOrderIndex writes, and FID breaks ties
            // between equal positions.
            sql.Append(" FROM V_Vch ORDER BY OrderIndex,FID");
            DataSet ds = new DataSet();
            DataTable table = Erp.GetDataTable(sql.ToString());
            // The table is named so callers can reach it in the DataSet as "V_Vch".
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
                // The fields may be nested under "vch" or passed flat in ht itself; the fallback
                // applies when "vch" is missing or is not a Hashtable.
                Hashtable vch = ht["vch"] as Hashtable ?? ht;
                // Only 1 updates; 0, 2 or a missing type (Convert.ToInt32 of null gives 0) all
                // insert a new row.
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
                    // Every VchColumns field is rewritten, including keys the caller left out of
                    // vch, and the row is chosen by vch["FID"].
                    sql = "UPDATE V_Vch SET " + set + " WHERE FID=" + SqlInt(vch["FID"]);
                }
                else
                {
                    // Any FID in vch is ignored on insert, which is how a copy (type 2) gets its
                    // own row.
                    StringBuilder columns = new StringBuilder("FID,OrderIndex");
                    // The new FID and OrderIndex are computed inside the statement as max plus
                    // one, so with a current maximum FID of 7 the row gets 8 and is placed last.
                    StringBuilder values = new StringBuilder("(SELECT ISNULL(MAX(FID),0)+1 FROM V_Vch),(SELECT ISNULL(MAX(OrderIndex),0)+1 FROM V_Vch)");
                    for (int i = 0; i < VchColumns.GetLength(0); i++)
                    {
                        columns.Append("," + VchColumns[i, 0]);
                        values.Append("," + VchValue(vch, i));
                    }
                    sql = "INSERT INTO V_Vch(" + columns + ") VALUES(" + values + ")";
                }
                // The single statement is wrapped in a list so ExecSQLList can report failure as a
                // string.
                return Erp.ExecSQLList(new ArrayList { sql });
            }
            catch (Exception err)
            {
                // Exceptions, such as a non-numeric type, become the returned message, so callers
                // only have to test for an empty string.
                return err.Message;
            }
        }

        private static string VchValue(Hashtable vch, int column)
        {
            // Values are looked up in vch by field name and converted with SqlInt for "I" fields
            // and SqlText for all others.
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
            // Each FID's position in the list becomes its OrderIndex, starting at 1.
            ArrayList sqls = new ArrayList();
            ArrayList list = (ArrayList)ht["List"];
            for (int i = 0; i < list.Count; i++)
            {
                // For example, a list of "5" then "2" sets FID 5 to 1 and FID 2 to 2; definitions
                // not in the list keep their old OrderIndex.
                sqls.Add("UPDATE V_Vch SET OrderIndex=" + (i + 1) + " WHERE FID=" + SqlInt(list[i]));
            }
            return Erp.ExecSQLList(sqls);
        }

        #region 凭证模板(frmMain)

        /// <summary>
        /// 模板分录里 frmMain 显示的列(其余列隐藏)
        /// </summary>
        private static readonly string[] EntryShownColumns = { "方向", "科目", "取单据公式", "原币取单据公式" };

        /// <summary>
        /// 分录的列(除 FID, FEntryID, ORDERINDEX), 引入时照抄, 导入模板时按此顺序写
        /// </summary>
        private const string EntryColumns = "FDC,FAcctID,FAcctNumber,FBodyExp,FForBodyExp,FBodyExpDesc,FHeadExpDesc,FAcctTable,FAcctColumn,"
            + "FAcctSrc,FAcctYwy,FBillBody,FMeasureUnitID,FManyEntryKey,FAuto,IsSelectNextAccount,HasNextAccount,IsMultiItem";

        /// <summary>
        /// 模板类型(树的根): 单据类型定义的类型
        /// </summary>
        public DataSet GetDsVchType(string arg)
        {
            // MAX picks a single FTypeName per FType even when the definitions of one type carry
            // different names.
            return Erp.GetDataSet("SELECT FType, MAX(FTypeName) AS FTypeName FROM V_Vch GROUP BY FType ORDER BY FType");
        }

        /// <summary>
        /// 凭证字; 方案中编号最小的(新模板预选的)为默认
        /// </summary>
        public DataSet GetDsVoucherType(string arg)
        {
            // Within each ORGGUID, the row whose CODE equals the lowest code gets IsDefault 1; for
            // example, with codes 01 and 02 in one scheme, 01 is the default.
            return Erp.GetDataSet("SELECT v.NAME AS Name, CASE WHEN v.CODE = (SELECT MIN(o.CODE) FROM VOUCHERTYPE_ORG o WHERE o.ORGGUID = v.ORGGUID) THEN 1 ELSE 0 END AS IsDefault, "
                + "v.GUID AS Guid FROM VOUCHERTYPE_ORG v ORDER BY v.ORGGUID, v.CODE");
        }

        /// <summary>
        /// 某类型的单据类型
        /// </summary>
        public DataSet GetDsVchTypeByType(string fType)
        {
            // The aliases isVisible and Fid are the column names the callers read.
            return Erp.GetDataSet("SELECT FName, IsVisible AS isVisible, FID AS Fid FROM V_Vch WHERE FType = " + SqlText(fType) + " ORDER BY OrderIndex, FID");
        }

        /// <summary>
        /// 单据类型的凭证模板
        /// </summary>
        public DataSet GetDsVchTemplate(string vchFid)
        {
            // V_VchTemplate.FType holds the FID of a V_Vch definition, so the argument is a
            // definition FID passed as text.
            return Erp.GetDataSet("SELECT FName, IsVisible AS isVisible, FID FROM V_VchTemplate WHERE FType = " + SqlText(vchFid) + " ORDER BY FID");
        }

        /// <summary>
        /// 模板分录: {fid: 节点, type: 节点层次}; 只有模板(第2层)有分录, 其余层次返回空表
        /// </summary>
        public DataSet GetDsVchTemplateEntry(Hashtable ht)
        {
            // "1 = 0" returns the same columns with no rows, so nodes that have no entries still
            // get a grid with the right layout.
            string where = Convert.ToInt32(ht["type"]) == 2 ? "e.FID = " + SqlInt(ht["fid"]) : "1 = 0";
            // FDC 1 is shown as 贷 and anything else, null included, as 借; the account name comes
            // from Account_ORG rows of the template's scheme and is empty when none matches.
            DataSet ds = Erp.GetDataSet("SELECT CASE WHEN e.FDC = 1 THEN '贷' ELSE '借' END AS 方向, e.FBodyExp AS 取单据公式, e.FForBodyExp AS 原币取单据公式, "
                + "e.FID, e.FEntryID, ISNULL(e.FDC,0) AS FDC, e.FAcctID, e.FAcctNumber, ISNULL(a.NAME,'') AS FAcctName, e.FBodyExpDesc, "
                + "e.FAuto, e.FBillBody, e.FHeadExpDesc, e.FAcctSrc, e.FManyEntryKey, e.IsSelectNextAccount, e.HasNextAccount, "
                + "e.IsMultiItem AS ISMULTIITEM, e.ORDERINDEX AS OrderIndex "
                + "FROM V_VchTemplateEntry e LEFT JOIN V_VchTemplate t ON t.FID = e.FID "
                + "LEFT JOIN Account_ORG a ON a.GUID = e.FAcctID AND a.ORGGUID = t.FVOUCHERSETTINGGUID "
                + "WHERE " + where + " ORDER BY e.ORDERINDEX, e.FEntryID");
            DataTable table = ds.Tables[0];
            // 科目 joins code and name, for example FAcctNumber "1002" with FAcctName "Bank" gives
            // "1002 Bank", and SetOrdinal(1) places it right after 方向.
            DataColumn account = table.Columns.Add("科目", typeof(string));
            account.SetOrdinal(1);
            foreach (DataRow row in table.Rows)
                row[account] = row["FAcctNumber"] + " " + row["FAcctName"];
            foreach (DataColumn column in table.Columns)
            {
                // Columns outside EntryShownColumns stay in the table with their data and are only
                // flagged Hidden="1" for the grid.
                if (Array.IndexOf(EntryShownColumns, column.ColumnName) < 0)
                    column.ExtendedProperties["Hidden"] = "1";
            }
            // AcceptChanges clears the modified state that filling 科目 left on the rows.
            table.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// 新增模板: {vchTypeID, vchTemplateName, vchTemplateMany, voucherSettingGuid, fGroupID, IsVisible, IsOperationDate}
        /// </summary>
        public void InsertVchTemplate(Hashtable ht)
        {
            // The FID is computed as max plus one inside the statement, new templates always start
            // with FDefault 0, and both flags are reduced to 0 or 1 by SqlFlag.
            Exec("INSERT INTO V_VchTemplate(FID, FName, FType, IsVisible, FDefault, FBodyTable, FVOUCHERSETTINGGUID, FGroupID, IsOperationDate) "
                + "VALUES((SELECT ISNULL(MAX(FID),0)+1 FROM V_VchTemplate), " + SqlText(ht["vchTemplateName"]) + ", " + SqlText(ht["vchTypeID"]) + ", "
                + SqlFlag(ht["IsVisible"]) + ", 0, " + SqlText(ht["vchTemplateMany"]) + ", " + SqlText(ht["voucherSettingGuid"]) + ", "
                + SqlText(ht["fGroupID"]) + ", " + SqlFlag(ht["IsOperationDate"]) + ")");
        }

        /// <summary>
        /// 修改模板: {vchTemplateGuid, vchTemplateName, vchTemplateMany, voucherSettingGuid, voucherKey, IsVisible, IsOperationDate}
        /// </summary>
        public void UpdateVchTemplateName(Hashtable ht)
        {
            // Here the voucher word comes from the key voucherKey and the FID from
            // vchTemplateGuid, unlike fGroupID on insert; FDefault is left as it is.
            Exec("UPDATE V_VchTemplate SET FName = " + SqlText(ht["vchTemplateName"]) + ", FBodyTable = " + SqlText(ht["vchTemplateMany"])
                + ", FVOUCHERSETTINGGUID = " + SqlText(ht["voucherSettingGuid"]) + ", FGroupID = " + SqlText(ht["voucherKey"])
                + ", IsVisible = " + SqlFlag(ht["IsVisible"]) + ", IsOperationDate = " + SqlFlag(ht["IsOperationDate"])
                + " WHERE FID = " + SqlInt(ht["vchTemplateGuid"]));
        }

        /// <summary>
        /// 删除模板及其分录、核算项目
        /// </summary>
        public void DeleteVchTemplate(string fid)
        {
            // Items go first, then entries, then the template, so child rows are removed before
            // their parent; any failure throws from Exec.
            string id = SqlInt(fid);
            Exec("DELETE FROM V_VchTemplateItem WHERE FID = " + id, "DELETE FROM V_VchTemplateEntry WHERE FID = " + id,
                "DELETE FROM V_VchTemplate WHERE FID = " + id);
        }

        /// <summary>
        /// 删除一条分录及其核算项目: {fid, fEntryID}
        /// </summary>
        public void DeleteVchTemplateEntry(Hashtable ht)
        {
            // Items and entries share the FID plus FEntryID key, so one condition serves both
            // deletes.
            string where = " WHERE FID = " + SqlInt(ht["fid"]) + " AND FEntryID = " + SqlInt(ht["fEntryID"]);
            Exec("DELETE FROM V_VchTemplateItem" + where, "DELETE FROM V_VchTemplateEntry" + where);
        }

        /// <summary>
        /// 设为单据类型的默认模板: {fid, fTypeid}
        /// </summary>
        public void SetDefaultTemplate(Hashtable ht)
        {
            // A single UPDATE sets FDefault 1 on the chosen FID and 0 on every other template of
            // that type, which keeps at most one default per type; if fid is not of that type, all
            // of them become 0.
            Exec("UPDATE V_VchTemplate SET FDefault = CASE WHEN FID = " + SqlInt(ht["fid"]) + " THEN 1 ELSE 0 END WHERE FType = " + SqlText(ht["fTypeid"]));
        }

        /// <summary>
        /// 模板的一列: {fid, columnName}
        /// </summary>
        public object GetVchTemplateColumnInfo(Hashtable ht)
        {
            string column = Convert.ToString(ht["columnName"]);
            // The column name is pasted into the SQL, so only letters, digits and underscore are
            // accepted; "FName" passes and "FName;x" throws.
            if (!Regex.IsMatch(column, @"^\w+$"))
                throw new ArgumentException("列名无效: " + column);
            return Erp.GetValue("SELECT " + column + " FROM V_VchTemplate WHERE FID = " + SqlInt(ht["fid"]));
        }

        /// <summary>
        /// 保存分录顺序: 每条分录 {fid, fEntryID, orderIndex}; 返回""或错误信息
        /// </summary>
        public string SaveSort(ArrayList entries)
        {
            ArrayList sqls = new ArrayList();
            // Each element must be a Hashtable, otherwise the foreach cast throws; each becomes
            // one UPDATE.
            foreach (Hashtable entry in entries)
                sqls.Add("UPDATE V_VchTemplateEntry SET OrderIndex = " + SqlInt(entry["orderIndex"]) + " WHERE FID = " + SqlInt(entry["fid"]) + " AND FEntryID = " + SqlInt(entry["fEntryID"]));
            return Erp.ExecSQLList(sqls);
        }

        /// <summary>
        /// 保存一条分录(frmTemplateSetting): TranInfo 的键, 加 IsNew ("1" 新增) 和 Items (核算项目: FAcctID, FVchID, FFixed, FAISID);
        /// 返回""或错误信息
        /// </summary>
        public string SaveVchTemplateEntry(Hashtable ht)
        {
            string fid = SqlInt(ht["FID"]);
            string entryId = SqlInt(ht["FEntryID"]);
            // columns and values are parallel arrays, matched by index; the input keys differ from
            // the column names, for example Derection feeds FDC, AmountFormula feeds FBodyExp and
            // QuantityFormula feeds FBodyExpDesc.
            string[] columns = { "FDC", "FAcctID", "FAcctNumber", "FBodyExp", "FForBodyExp", "FBodyExpDesc", "FHeadExpDesc", "FAcctSrc",
                "FBillBody", "FManyEntryKey", "FAuto", "IsSelectNextAccount", "HasNextAccount", "IsMultiItem" };
            string[] values = { SqlFlag(ht["Derection"]), SqlText(ht["AccountGuid"]), SqlText(ht["AccountCode"]), SqlText(ht["AmountFormula"]),
                SqlText(ht["ForAmountFormula"]), SqlText(ht["QuantityFormula"]), SqlText(ht["FHeadExpDesc"]), SqlText(ht["FAcctSrc"]),
                SqlFlag(ht["FBillBody"]), SqlText(ht["ManyEntryKey"]), SqlFlag(ht["FAuto"]), SqlFlag(ht["IsSelectNextAccount"]),
                SqlFlag(ht["HasNextAccount"]), SqlFlag(ht["ISMULTIITEM"]) };
            ArrayList sqls = new ArrayList();
            // Only IsNew "1" inserts; any other value updates the existing row with the same FID
            // and FEntryID.
            if (Convert.ToString(ht["IsNew"]) == "1")
            {
                sqls.Add("INSERT INTO V_VchTemplateEntry(FID, FEntryID, ORDERINDEX, " + string.Join(", ", columns) + ") VALUES("
                    + fid + ", " + entryId + ", " + SqlInt(ht["OrderIndex"]) + ", " + string.Join(", ", values) + ")");
            }
            else
            {
                StringBuilder set = new StringBuilder();
                for (int i = 0; i < columns.Length; i++)
                    set.Append((i == 0 ? "" : ", ") + columns[i] + " = " + values[i]);
                sqls.Add("UPDATE V_VchTemplateEntry SET " + set + " WHERE FID = " + fid + " AND FEntryID = " + entryId);
            }
            // The items are replaced wholesale, delete then insert, so an empty or missing Items
            // list leaves the entry with no items.
            sqls.Add("DELETE FROM V_VchTemplateItem WHERE FID = " + fid + " AND FEntryID = " + entryId);
            // The null-coalescing fallback lets a missing Items key run as an empty list.
            foreach (Hashtable item in (ArrayList)ht["Items"] ?? new ArrayList())
            {
                sqls.Add("INSERT INTO V_VchTemplateItem(FID, FEntryID, FAcctID, FVchID, FFixed, FAISID) VALUES(" + fid + ", " + entryId + ", "
                    + SqlInt(item["FAcctID"]) + ", " + SqlInt(item["FVchID"]) + ", " + SqlText(item["FFixed"]) + ", " + SqlText(item["FAISID"]) + ")");
            }
            return Erp.ExecSQLList(sqls);
        }

        /// <summary>
        /// 引入(frmImport): 把另一模板的分录(及其核算项目)接在模板之后: {fid: 目标模板, sourceFid, entries: 来源分录号};
        /// 返回""或错误信息
        /// </summary>
        public string ImportVchTemplateEntry(Hashtable ht)
        {
            string fid = SqlInt(ht["fid"]);
            string source = SqlInt(ht["sourceFid"]);
            // New entries are numbered after the target's current maxima, so with a highest
            // FEntryID of 3 and a highest ORDERINDEX of 5 the first copied entry gets 4 and 6.
            DataTable max = Erp.GetDataTable("SELECT ISNULL(MAX(FEntryID),0) AS E, ISNULL(MAX(ORDERINDEX),0) AS O FROM V_VchTemplateEntry WHERE FID = " + fid);
            int entryId = Convert.ToInt32(max.Rows[0]["E"]);
            int order = Convert.ToInt32(max.Rows[0]["O"]);
            ArrayList sqls = new ArrayList();
            foreach (object entry in (ArrayList)ht["entries"])
            {
                // This condition selects the source row for both the entry copy and its items.
                string from = " WHERE FID = " + source + " AND FEntryID = " + SqlInt(entry);
                entryId++;
                order++;
                // INSERT ... SELECT copies EntryColumns as stored; if the source entry does not
                // exist no row is inserted, but the counters have still moved on.
                sqls.Add("INSERT INTO V_VchTemplateEntry(FID, FEntryID, ORDERINDEX, " + EntryColumns + ") SELECT " + fid + ", " + entryId + ", "
                    + order + ", " + EntryColumns + " FROM V_VchTemplateEntry" + from);
                // The items are copied under the new entry number so they stay attached to the
                // copy.
                sqls.Add("INSERT INTO V_VchTemplateItem(FID, FEntryID, FAcctID, FVchID, FFixed, FAISID) SELECT " + fid + ", " + entryId
                    + ", FAcctID, FVchID, FFixed, FAISID FROM V_VchTemplateItem" + from);
            }
            return Erp.ExecSQLList(sqls);
        }

        /// <summary>
        /// 导入模板(frmImportExcel): 工作表 V_VchTemplate, V_VchTemplateEntry, V_VchTemplateItem, 列同表, 另有"行号";
        /// 工作簿里的 FID 只把三张表的行连起来, 导入时另编。有错的模板整个不导入。
        /// 返回 {Imported: 导入的模板数, Errors: 工作表, 行号, 信息}
        /// </summary>
        public Hashtable ImportVchTemplate(DataSet ds)
        {
            // Errors and Imported are set before any check so the result has both keys even on an
            // early return.
            DataTable errors = new DataTable("Errors");
            errors.Columns.Add("工作表", typeof(string));
            errors.Columns.Add("行号", typeof(int));
            errors.Columns.Add("信息", typeof(string));
            DataTable templates = ds.Tables["V_VchTemplate"];
            // Missing entry or item sheets are replaced by empty tables, so templates without
            // entries can still be imported.
            DataTable entries = ds.Tables["V_VchTemplateEntry"] ?? new DataTable("V_VchTemplateEntry");
            DataTable items = ds.Tables["V_VchTemplateItem"] ?? new DataTable("V_VchTemplateItem");
            Hashtable result = new Hashtable();
            result["Errors"] = errors;
            result["Imported"] = 0;
            if (templates == null)
            {
                // Row number 0 marks an error that belongs to no particular row.
                errors.Rows.Add("V_VchTemplate", 0, "工作簿没有工作表 V_VchTemplate");
                return result;
            }

            // The reference tables are loaded once and all lookups below are done in memory with
            // DataTable.Select.
            DataTable vch = Erp.GetDataTable("SELECT FID FROM V_Vch");
            DataTable settings = Erp.GetDataTable("SELECT GUID FROM VOUCHERINTERFACESETTING");
            DataTable words = Erp.GetDataTable("SELECT ORGGUID, GUID FROM VOUCHERTYPE_ORG");
            DataTable accounts = Erp.GetDataTable("SELECT ORGGUID, GUID, CODE FROM Account_ORG");
            // schemeOf maps each workbook FID to its scheme GUID and also serves as the set of
            // template keys seen so far; bad collects keys that have any error.
            Hashtable schemeOf = new Hashtable();
            Hashtable bad = new Hashtable();
            foreach (DataRow row in templates.Rows)
            {
                string key = Cell(row, "FID");
                string scheme = Cell(row, "FVOUCHERSETTINGGUID");
                // The checks run in order and the first one that fails supplies the message; a
                // non-numeric FType becomes 0 and so fails the lookup in V_Vch, and the scheme
                // lookup is skipped when the scheme is blank.
                string error = key.Length == 0 ? "FID(模板编号)不能为空"
                    : schemeOf.ContainsKey(key) ? "模板编号 " + key + " 重复"
                    : Cell(row, "FName").Length == 0 ? "模板名称(FName)不能为空"
                    : vch.Select("FID = " + SqlInt(IntOrZero(Cell(row, "FType")))).Length == 0 ? "单据类型(FType) " + Cell(row, "FType") + " 不存在"
                    : scheme.Length > 0 && settings.Select("GUID = " + SqlText(scheme)).Length == 0 ? "接口方案 " + scheme + " 不存在"
                    : Cell(row, "FGroupID").Length > 0 && words.Select("ORGGUID = " + SqlText(scheme) + " AND GUID = " + SqlText(Cell(row, "FGroupID"))).Length == 0
                        ? "凭证字 " + Cell(row, "FGroupID") + " 不在接口方案中" : "";
                // A duplicate keeps the first row's scheme, and since the duplicate is an error
                // the whole template is dropped.
                if (!schemeOf.ContainsKey(key))
                    schemeOf[key] = scheme;
                Check(errors, bad, row, key, error);
            }
            Hashtable entryKeys = new Hashtable();
            foreach (DataRow row in entries.Rows)
            {
                string key = Cell(row, "FID");
                // An entry key looks like "T1/2", workbook FID and entry number, so the same
                // FEntryID may appear under different templates.
                string entryKey = key + "/" + Cell(row, "FEntryID");
                // The account is matched by GUID when FAcctID is given, otherwise by FAcctNumber
                // code, within the template's scheme; an unknown FID gives a null scheme, which
                // Convert.ToString turns into "".
                string account = AccountOf(accounts, Convert.ToString(schemeOf[key]), Cell(row, "FAcctID"), Cell(row, "FAcctNumber"));
                string error = !schemeOf.ContainsKey(key) ? "模板编号 " + key + " 不在工作表 V_VchTemplate 中"
                    : IntOrZero(Cell(row, "FEntryID")) <= 0 ? "分录号(FEntryID)必须是正整数"
                    : entryKeys.ContainsKey(entryKey) ? "分录号 " + Cell(row, "FEntryID") + " 重复"
                    : account == null ? "科目 " + Cell(row, "FAcctNumber") + Cell(row, "FAcctID") + " 不在接口方案的科目表中"
                    : Cell(row, "FBodyExp").Length == 0 ? "取单据公式(FBodyExp)不能为空" : "";
                // The "GUID\tcode" value is stored even for a bad row, and the insert phase reads
                // it back for each entry.
                entryKeys[entryKey] = account;
                Check(errors, bad, row, key, error);
            }
            foreach (DataRow row in items.Rows)
            {
                string key = Cell(row, "FID");
                // FAcctID on an item is a slot number from 1 to 10, and blank or non-numeric text
                // becomes 0 and fails.
                int acctId = IntOrZero(Cell(row, "FAcctID"));
                string error = !entryKeys.ContainsKey(key + "/" + Cell(row, "FEntryID")) ? "分录 " + key + "/" + Cell(row, "FEntryID") + " 不在工作表 V_VchTemplateEntry 中"
                    : acctId < 1 || acctId > 10 ? "核算项目序号(FAcctID)必须是1~10" : "";
                Check(errors, bad, row, key, error);
            }

            ArrayList sqls = new ArrayList();
            // New FIDs continue from the current maximum, so with a maximum of 12 two good
            // templates become 13 and 14.
            int fid = Convert.ToInt32(Erp.GetValue("SELECT ISNULL(MAX(FID),0) FROM V_VchTemplate"));
            int imported = 0;
            foreach (DataRow row in templates.Rows)
            {
                string key = Cell(row, "FID");
                // Removing the key after the first insert means a later row with the same workbook
                // FID is skipped.
                if (bad.ContainsKey(key) || !schemeOf.ContainsKey(key))
                    continue;
                schemeOf.Remove(key);
                fid++;
                imported++;
                // A blank IsVisible defaults to 1, while the other flags default to 0 through
                // SqlFlag.
                sqls.Add("INSERT INTO V_VchTemplate(FID, FName, FType, IsVisible, FDefault, FBodyTable, FVOUCHERSETTINGGUID, FGroupID, IsOperationDate) VALUES("
                    + fid + ", " + SqlText(Cell(row, "FName")) + ", " + SqlText(Cell(row, "FType")) + ", "
                    + (Cell(row, "IsVisible").Length == 0 ? "1" : SqlFlag(Cell(row, "IsVisible"))) + ", " + SqlFlag(Cell(row, "FDefault")) + ", "
                    + SqlText(Cell(row, "FBodyTable")) + ", " + SqlText(Cell(row, "FVOUCHERSETTINGGUID")) + ", " + SqlText(Cell(row, "FGroupID")) + ", "
                    + SqlFlag(Cell(row, "IsOperationDate")) + ")");
                // The update comes after the insert in the list so it can clear the other defaults
                // of the same type without touching the new row.
                if (SqlFlag(Cell(row, "FDefault")) == "1")
                    sqls.Add("UPDATE V_VchTemplate SET FDefault = 0 WHERE FType = " + SqlText(Cell(row, "FType")) + " AND FID <> " + fid);
                foreach (DataRow entry in entries.Rows)
                {
                    // Entries are linked by workbook FID and written under the new fid, keeping
                    // their own FEntryID.
                    if (Cell(entry, "FID") != key)
                        continue;
                    string account = Convert.ToString(entryKeys[key + "/" + Cell(entry, "FEntryID")]);
                    // ORDERINDEX falls back to FEntryID, FDC accepts 借 or 贷 as well as a flag, and
                    // the account GUID and code are taken from Account_ORG (parts 0 and 1), not
                    // from the sheet.
                    sqls.Add("INSERT INTO V_VchTemplateEntry(FID, FEntryID, ORDERINDEX, " + EntryColumns + ") VALUES(" + fid + ", "
                        + SqlInt(Cell(entry, "FEntryID")) + ", "
                        + SqlInt(Cell(entry, "ORDERINDEX").Length == 0 ? Cell(entry, "FEntryID") : Cell(entry, "ORDERINDEX")) + ", "
                        + (Cell(entry, "FDC") == "借" ? "0" : Cell(entry, "FDC") == "贷" ? "1" : SqlFlag(Cell(entry, "FDC"))) + ", "
                        + SqlText(account.Split('\t')[0]) + ", " + SqlText(account.Split('\t')[1]) + ", "
                        + SqlText(Cell(entry, "FBodyExp")) + ", " + SqlText(Cell(entry, "FForBodyExp")) + ", " + SqlText(Cell(entry, "FBodyExpDesc")) + ", "
                        + SqlText(Cell(entry, "FHeadExpDesc")) + ", " + SqlText(Cell(entry, "FAcctTable")) + ", " + SqlText(Cell(entry, "FAcctColumn")) + ", "
                        + SqlText(Cell(entry, "FAcctSrc")) + ", " + SqlText(Cell(entry, "FAcctYwy")) + ", " + SqlFlag(Cell(entry, "FBillBody")) + ", "
                        + SqlText(Cell(entry, "FMeasureUnitID")) + ", " + SqlText(Cell(entry, "FManyEntryKey")) + ", " + SqlFlag(Cell(entry, "FAuto")) + ", "
                        + SqlFlag(Cell(entry, "IsSelectNextAccount")) + ", " + SqlFlag(Cell(entry, "HasNextAccount")) + ", " + SqlFlag(Cell(entry, "IsMultiItem")) + ")");
                }
                foreach (DataRow item in items.Rows)
                {
                    if (Cell(item, "FID") != key)
                        continue;
                    // A blank FVchID takes the FAcctID slot number.
                    sqls.Add("INSERT INTO V_VchTemplateItem(FID, FEntryID, FAcctID, FVchID, FFixed, FAISID) VALUES(" + fid + ", " + SqlInt(Cell(item, "FEntryID")) + ", "
                        + SqlInt(Cell(item, "FAcctID")) + ", " + SqlInt(Cell(item, "FVchID").Length == 0 ? Cell(item, "FAcctID") : Cell(item, "FVchID")) + ", "
                        + SqlText(Cell(item, "FFixed")) + ", " + SqlText(Cell(item, "FAISID")) + ")");
                }
            }
            // When the batch fails, its message is added with an empty sheet name and row 0, and
            // Imported is reported as 0.
            string failed = Erp.ExecSQLList(sqls);
            if (failed.Length > 0)
            {
                errors.Rows.Add("", 0, failed);
                imported = 0;
            }
            result["Imported"] = imported;
            return result;
        }

        /// <summary>
        /// 工作表一格的文本; 没有这一列时为""
        /// </summary>
        private static string Cell(DataRow row, string column)
        {
            // A missing column gives "" so optional columns can be left out; values are trimmed,
            // and DBNull becomes "".
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]).Trim() : "";
        }

        private static int IntOrZero(string text)
        {
            int value;
            // Blank or non-numeric text gives 0, which the checks above treat as invalid.
            return int.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// 记下一行的错误; 它的模板整个不导入
        /// </summary>
        private static void Check(DataTable errors, Hashtable bad, DataRow row, string key, string error)
        {
            if (error.Length == 0)
                return;
            // The row number is read from the sheet's 行号 column and is 0 when that column is
            // absent.
            errors.Rows.Add(row.Table.TableName, IntOrZero(Cell(row, "行号")), error);
            bad[key] = true;
        }

        /// <summary>
        /// 方案科目表中的科目(按内码或编码): "内码\t编码"; 没有时为 null
        /// </summary>
        private static string AccountOf(DataTable accounts, string scheme, string guid, string code)
        {
            // When both are given the GUID takes precedence, and the first matching row is used.
            DataRow[] rows = accounts.Select("ORGGUID = " + SqlText(scheme) + (guid.Length > 0 ? " AND GUID = " + SqlText(guid) : " AND CODE = " + SqlText(code)));
            return rows.Length == 0 ? null : rows[0]["GUID"] + "\t" + rows[0]["CODE"];
        }

        /// <summary>
        /// 执行语句(一个事务); 出错时抛出
        /// </summary>
        private static void Exec(params string[] sqls)
        {
            // Exec serves the methods that return nothing, so their only way to report a failure
            // is to throw.
            string error = Erp.ExecSQLList(sqls);
            if (error.Length > 0)
                throw new InvalidOperationException(error);
        }

        /// <summary>
        /// 是否: 1/true 为 1, 其余为 0
        /// </summary>
        private static string SqlFlag(object value)
        {
            // For example "true" or " 1 " give "1", while "Y", "2" or null give "0".
            string text = Convert.ToString(value).Trim().ToUpper();
            return text == "1" || text == "TRUE" ? "1" : "0";
        }

        #endregion
    }
}
