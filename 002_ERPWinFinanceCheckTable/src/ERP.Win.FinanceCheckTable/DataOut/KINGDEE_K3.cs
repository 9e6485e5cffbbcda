/*
 * Synchronizes selected supplier, customer or material rows into a finance database reached
 * through the facade calls GetCWTableInfo, GetCWValueInfo and ExecCWSQLList. Each export first
 * loads the existing items of one item class from t_item joined to its detail table, then walks
 * the selected rows. A code not yet present gets a new fitemid one above the current maximum, plus
 * insert statements for t_item and the detail table. A known code whose name differs gets an
 * update of its name. Each row's statements are executed before the next row is looked at, and
 * failure messages are joined with line breaks into the returned text, which is empty when every
 * call reported nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// Holds only the facade; the connection string and database type are set by the caller through
    /// the properties and copied into each request table by GetSqlTable.
    /// </summary>
    class KINGDEE_K3 : IDataOut
    {
        private Romens.RCP.NET.NetAccesser facade = null;

        public KINGDEE_K3(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        public string ConnStr { get; set; }

        public string DataBaseType { get; set; }

        public string DataCenterID { get; set; }

        /// <summary>
        /// Item class 8 is the supplier class in these queries; each selected row needs the columns
        /// 财务编码 and 供应商名称.
        /// </summary>
        public string OutSupplier(List<DataRow> rowList)
        {
            string sql = string.Empty, msg = string.Empty;
            string result = string.Empty;
            Hashtable ht = GetSqlTable();
            ArrayList ar = new ArrayList();

            try
            {
                // The aliases give dtBase the column names the filters below use, so RowFilter can
                // match a row's code on 财务编码 and its name on 单位名称.
                sql = "select a.fnumber as 财务编码,a.fname as 单位名称,b.faddress as 地址,b.fbank as 银行账号,b.ftaxnum as 税号,b.fphone as 电话号码 from  t_item a " +
                    "left join t_supplier b on a.fitemid=b.fitemid where a.fitemclassid=8 order by a.fnumber";

                ht["QueryInfo"] = sql;
                DataTable dtBase = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                for (int i = 0; i < rowList.Count; i++)
                {
                    string code = rowList[i]["财务编码"].ToString();
                    dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "'";

                    // A blank code never takes the insert branch; it falls through to the name
                    // check below.
                    if (dtBase.DefaultView.Count == 0 && code.Trim().Length > 0)
                    {
                        // New ids come from the maximum fitemid over all t_item rows, not only
                        // this class; a remote error adds its message and skips the row, while a
                        // null reply skips it silently.
                        sql = "Select Max(fitemid) as maxid from t_item";
                        ht["ConnStr"] = ConnStr;
                        ht["QueryInfo"] = sql;
                        object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", ht);
                        if (facade.HasError)
                        {
                            result = result + "\r\n" + facade.Error.Message;
                            continue;
                        }
                        if (obj == null || obj == DBNull.Value)
                        {
                            continue;
                        }

                        // Example for code 01.02.003: level 2, parent code 01.02, last part 003.
                        int level = GetStringCount(code, ".");
                        string parentCode = GetParentCode(code);
                        string lastCode = GetLastCode(code);

                        sql = "Select fitemid,ffullname from t_item where fitemclassid=8 and fnumber='" + parentCode.Replace("'", "''") + "'";
                        ht["ConnStr"] = ConnStr;
                        ht["QueryInfo"] = sql;
                        int parentId = 0;
                        string parentFullName = string.Empty;

                        DataTable dtParent = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                        // If the parent code is not found, parentId stays 0 and parentFullName
                        // stays empty, so a nested code gets the full name _ followed by its name.
                        if (dtParent.Rows.Count > 0)
                        {
                            parentId = Convert.ToInt32(dtParent.Rows[0]["fitemid"]);
                            parentFullName = dtParent.Rows[0]["ffullname"].ToString();
                        }

                        int itemId = Convert.ToInt32(obj) + 1;
                        string name = rowList[i]["供应商名称"].ToString().Replace("'", "''");

                        sql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values ({0},8,-1,'{1}',{2},{3},1,'{4}','{1}','{5}','{6}')";
                        // A nested code stores flevel one above its dot count, its parent's id and
                        // the full name parent_name; a code without dots is stored at level 1
                        // under parent 0, with its own name as full name. For 01.02.003 this gives
                        // flevel 3 and fshortnumber 003.
                        if (level > 0)
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), parentId, level + 1, name, lastCode.Replace("'", "''"), parentFullName.Replace("'", "''") + "_" + name);
                        else
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), 0, 1, name, lastCode.Replace("'", "''"), name);
                        ar.Add(sql);

                        // The detail row reuses the new fitemid and leaves address, bank, tax
                        // number and phone empty.
                        sql = "insert into t_supplier (fitemid,faddress,fbank,ftaxnum,fphone,ftypeid ) values (" + itemId.ToString() + ",'','','','',1)";
                        ar.Add(sql);
                        // Adding the code to the cached table makes a later row with the same code
                        // in this batch take the update branch instead of inserting a second item.
                        dtBase.Rows.Add(code, rowList[i]["供应商名称"]);
                    }
                    else
                    {
                        // For a known code, only a differing name leads to a statement; a match on
                        // both code and name adds nothing.
                        dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "' And 单位名称='" + rowList[i]["供应商名称"].ToString().Replace("'", "''") + "'";

                        if (dtBase.DefaultView.Count == 0)
                        {
                            sql = "Select fitemid,ffullname from t_item where fitemclassid=8 and fnumber='" + code.Replace("'", "''") + "'";
                            ht["ConnStr"] = ConnStr;
                            ht["QueryInfo"] = sql;
                            // -100 marks that no t_item row of this class has the code, in which
                            // case nothing is updated.
                            int iItemid = -100;

                            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                            if (dt.Rows.Count > 0)
                            {
                                iItemid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                            }

                            if (iItemid != -100)
                            {
                                // Only fname is rewritten here; ffullname and the detail table are
                                // left as they are.
                                sql = "update t_item set fname='" + rowList[i]["供应商名称"].ToString().Replace("'", "''") + "' where fitemid=" + iItemid.ToString();
                                ar.Add(sql);
                            }
                        }
                    }

                    // This row's statements run now, so the next row's Max(fitemid) query comes
                    // after this insert; the list is cleared afterwards, and the call is made even
                    // when the list is empty.
                    ht["ConnStr"] = ConnStr;
                    ht["QueryInfo"] = ar;
                    msg = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", ht).ToString();
                    if (msg.Length > 0)
                    {
                        result = result + "\r\n" + msg;
                    }
                    ar.Clear();
                }

                // Row failures are collected and do not stop the loop; an exception instead ends
                // the loop and returns what was gathered plus its message.
                return result;
            }
            catch (Exception ex)
            {
                result = result + "\r\n" + ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Same steps as OutSupplier for item class 1, with t_Organization as the detail table and
        /// the 客户名称 column as the name.
        /// </summary>
        public string OutCustomer(List<DataRow> rowList)
        {
            string sql = string.Empty, msg;
            string result = string.Empty;
            Hashtable ht = GetSqlTable();
            ArrayList ar = new ArrayList();

            try
            {
                sql = "select a.fnumber as 财务编码,a.fname as 单位名称,b.faddress as 地址,b.fbank as 银行账号,b.ftaxnum as 税号,b.fphone as 电话号码 from  t_item a " +
                    "left join t_Organization b on a.fitemid=b.fitemid where a.fitemclassid=1 order by a.fnumber";

                ht["QueryInfo"] = sql;
                DataTable dtBase = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                for (int i = 0; i < rowList.Count; i++)
                {
                    string code = rowList[i]["财务编码"].ToString();
                    dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "'";

                    if (dtBase.DefaultView.Count == 0 && code.Trim().Length > 0)
                    {
                        sql = "Select Max(fitemid) as maxid from t_item";
                        ht["ConnStr"] = ConnStr;
                        ht["QueryInfo"] = sql;
                        object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", ht);
                        if (facade.HasError)
                        {
                            result = result + "\r\n" + facade.Error.Message;
                            continue;
                        }
                        if (obj == null || obj == DBNull.Value)
                        {
                            continue;
                        }

                        int level = GetStringCount(code, ".");
                        string parentCode = GetParentCode(code);
                        string lastCode = GetLastCode(code);

                        sql = "Select fitemid,ffullname from t_item where fitemclassid=1 and fnumber='" + parentCode.Replace("'", "''") + "'";
                        ht["ConnStr"] = ConnStr;
                        ht["QueryInfo"] = sql;
                        int parentId = 0;
                        string parentFullName = string.Empty;

                        DataTable dtParent = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                        if (dtParent.Rows.Count > 0)
                        {
                            parentId = Convert.ToInt32(dtParent.Rows[0]["fitemid"]);
                            parentFullName = dtParent.Rows[0]["ffullname"].ToString();
                        }

                        int itemId = Convert.ToInt32(obj) + 1;
                        string name = rowList[i]["客户名称"].ToString().Replace("'", "''");

                        sql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values ({0},1,-1,'{1}',{2},{3},1,'{4}','{1}','{5}','{6}')";
                        if (level > 0)
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), parentId, level + 1, name, lastCode.Replace("'", "''"), parentFullName.Replace("'", "''") + "_" + name);
                        else
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), 0, 1, name, lastCode.Replace("'", "''"), name);
                        ar.Add(sql);

                        // Unlike the supplier detail row, the organization row also repeats name,
                        // number, parent id and short number.
                        sql = "insert into t_Organization (fitemid,faddress,fbank,ftaxnum,fphone,FName,FNumber,FParentID,FShortNumber)  values ({0},'','','','','{1}','{2}',{3},'{4}')";
                        ar.Add(string.Format(sql, itemId, name, code.Replace("'", "''"), parentId, lastCode.Replace("'", "''")));
                        dtBase.Rows.Add(code, rowList[i]["客户名称"]);
                    }
                    else
                    {
                        dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "' And 单位名称='" + rowList[i]["客户名称"].ToString().Replace("'", "''") + "'";

                        if (dtBase.DefaultView.Count == 0)
                        {
                            sql = "Select fitemid,ffullname from t_item where fitemclassid=1 and fnumber='" + code.Replace("'", "''") + "'";
                            ht["ConnStr"] = ConnStr;
                            ht["QueryInfo"] = sql;
                            int iItemid = -100;

                            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                            if (dt.Rows.Count > 0)
                            {
                                iItemid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                            }

                            if (iItemid != -100)
                            {
                                sql = "update t_item set fname='" + rowList[i]["客户名称"].ToString().Replace("'", "''") + "' where fitemid=" + iItemid.ToString();
                                ar.Add(sql);
                            }
                        }
                    }

                    ht["QueryInfo"] = ar;
                    msg = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", ht).ToString();
                    if (msg.Length > 0)
                    {
                        result = result + "\r\n" + msg;
                    }
                    ar.Clear();
                }

                return result;
            }
            catch (Exception ex)
            {
                result = result + "\r\n" + ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Same steps for item class 4, with t_ICitem as the detail table; the name comes from
        /// 商品通用名称 and the model from 规格.
        /// </summary>
        public string OutMateriel(List<DataRow> rowList)
        {
            string sql = string.Empty, msg;
            string result = string.Empty;
            Hashtable ht = GetSqlTable();
            ArrayList ar = new ArrayList();

            try
            {
                // 助记码 is always empty in the cached table; matching uses only 财务编码 and 品名.
                sql = "select a.fnumber as 财务编码,a.fname as 品名, '' as 助记码,b.fmodel as 规格 from  t_item a " +
                    "left join t_ICitem b on a.fitemid=b.fitemid where a.fitemclassid=4 order by a.fnumber";

                ht["QueryInfo"] = sql;

                DataTable dtBase = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;

                for (int i = 0; i < rowList.Count; i++)
                {
                    string code = rowList[i]["财务编码"].ToString();
                    dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "'";

                    if (dtBase.DefaultView.Count == 0 && code.Trim().Length > 0)
                    {
                        sql = "Select Max(fitemid) as maxid from t_item";
                        ht["QueryInfo"] = sql;
                        object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWValueInfo", ht);
                        if (facade.HasError)
                        {
                            result = result + "\r\n" + facade.Error.Message;
                            continue;
                        }
                        if (obj == null || obj == DBNull.Value)
                        {
                            continue;
                        }

                        int level = GetStringCount(code, ".");
                        string parentCode = GetParentCode(code);
                        string lastCode = GetLastCode(code);

                        ht["QueryInfo"] = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + parentCode.Replace("'", "''") + "'";
                        int parentId = 0;
                        string parentFullName = string.Empty;

                        DataTable dtParent = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                        if (dtParent.Rows.Count > 0)
                        {
                            parentId = Convert.ToInt32(dtParent.Rows[0]["fitemid"]);
                            parentFullName = dtParent.Rows[0]["ffullname"].ToString();
                        }

                        int itemId = Convert.ToInt32(obj) + 1;
                        string name = rowList[i]["商品通用名称"].ToString().Replace("'", "''");

                        sql = "insert into t_item (fitemid,fitemclassid,fexternid,fnumber,fparentid,flevel,fdetail,fname,ffullnumber,fshortnumber,ffullname)  values ({0},4,-1,'{1}',{2},{3},1,'{4}','{1}','{5}','{6}')";
                        if (level > 0)
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), parentId, level + 1, name, lastCode.Replace("'", "''"), parentFullName.Replace("'", "''") + "_" + name);
                        else
                            sql = string.Format(sql, itemId, code.Replace("'", "''"), 0, 1, name, lastCode.Replace("'", "''"), name);
                        ar.Add(sql);

                        // The remaining t_ICitem columns get the fixed values 0, 1, 0 and 0.
                        sql = "insert into t_ICitem (fitemid,fname,fmodel,FNumber,FParentID,FShortNumber,FDSManagerID,FForbbitBarcodeEdit,FAuxInMrpCal,FOrderDept)  values ({0},'{1}','{2}','{3}',{4},'{5}',0,1,0,0)";
                        ar.Add(string.Format(sql, itemId, name, rowList[i]["规格"].ToString().Replace("'", "''"), code.Replace("'", "''"), parentId, lastCode.Replace("'", "''")));
                        dtBase.Rows.Add(code, rowList[i]["商品通用名称"]);
                    }
                    else
                    {
                        dtBase.DefaultView.RowFilter = "财务编码='" + code.Replace("'", "''") + "' And 品名='" + rowList[i]["商品通用名称"].ToString().Replace("'", "''") + "'";

                        if (dtBase.DefaultView.Count == 0)
                        {
                            ht["QueryInfo"] = "Select fitemid,ffullname from t_item where fitemclassid=4 and fnumber='" + code.Replace("'", "''") + "'";
                            int iItemid = -100;

                            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetCWTableInfo", ht) as DataTable;
                            if (dt.Rows.Count > 0)
                            {
                                iItemid = Convert.ToInt32(dt.Rows[0]["fitemid"]);
                            }

                            if (iItemid != -100)
                            {
                                // A renamed material gets its name updated in both t_item and
                                // t_ICitem.
                                sql = "update t_item set fname='" + rowList[i]["商品通用名称"].ToString().Replace("'", "''") + "' where fitemid=" + iItemid.ToString();
                                ar.Add(sql);

                                sql = "update t_ICitem set fname='" + rowList[i]["商品通用名称"].ToString().Replace("'", "''") + "' where fitemid=" + iItemid.ToString();
                                ar.Add(sql);
                            }
                        }
                    }

                    ht["QueryInfo"] = ar;
                    msg = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "ExecCWSQLList", ht).ToString();
                    if (msg.Length > 0)
                    {
                        result = result + "\r\n" + msg;
                    }
                    ar.Clear();
                }

                return result;
            }
            catch (Exception ex)
            {
                result = result + "\r\n" + ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Each export builds one request table and reuses it for all its calls, overwriting
        /// QueryInfo with either a SQL text or, for ExecCWSQLList, the statement list; ConnStr and
        /// DataBaseType are copied once, so they must be set before the export starts.
        /// </summary>
        private Hashtable GetSqlTable()
        {
            Hashtable ht = new Hashtable();
            ht["ConnStr"] = ConnStr;
            ht["QueryInfo"] = string.Empty;
            ht["DataBaseType"] = DataBaseType;

            return ht;
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            return string.Empty;
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            return string.Empty;
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            return string.Empty;
        }

        /// <summary>
        /// Counts separators by cutting the string after each match, which steps past a single
        /// character and so fits a one-character strFind. Example: 01.02.003 gives 2. The loop only
        /// continues while the match lies past position 0, so a leading separator ends the count:
        /// .01 gives 0.
        /// </summary>
        private int GetStringCount(string strField, string strFind)
        {
            int count = 0;
            string rest = strField;
            int pos = rest.IndexOf(strFind);

            while (pos > 0)
            {
                count++;
                rest = rest.Substring(pos + 1);
                pos = rest.IndexOf(strFind);
            }

            return count;
        }

        /// <summary>
        /// Joins every part but the last: 01.02.003 gives 01.02, and a code without a dot gives an
        /// empty string.
        /// </summary>
        private string GetParentCode(string strCode)
        {
            string parent = string.Empty;
            string[] parts = strCode.Split('.');
            if (parts.Length == 0)
                return string.Empty;

            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (parent.Length == 0)
                    parent = parts[i];
                else
                    parent = parent + "." + parts[i];
            }

            return parent;
        }

        /// <summary>
        /// Returns the part after the last dot: 01.02.003 gives 003, and a code without a dot is
        /// returned whole.
        /// </summary>
        private string GetLastCode(string strCode)
        {
            string[] parts = strCode.Split('.');
            if (parts.Length == 0)
                return strCode;

            return parts[parts.Length - 1];
        }
    }
}
