/*
 * Replaces $Name$ tokens in text with values of system variables. GetKeyTable builds a name/value
 * table from the login info, the server date and every row of t_SystemProfile. ReplaceKeyString
 * applies such a table to a string. DealString rebuilds the table on each call, so a caller with
 * many strings can build it once and pass it to ReplaceKeyString.
 */
using System;
using System.Data;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 系统变量: 单据类型(V_Vch)的 SQL 与凭证摘要中的 $变量名$ 换成其值。变量: 登录的操作员与机构(UserGuid, UserCode,
    /// UserName, OrgGuid, OrgCode, OrgName), 系统日期 SysDate(yyyy-MM-dd), 及系统参数 t_SystemProfile 的各 FKey
    /// </summary>
    public class SystemKeyDeal
    {
        private readonly NetAccesser objSystem;

        public SystemKeyDeal(string facadeURL, emLinkType linkType)
        {
            objSystem = new NetAccesser(facadeURL, linkType);
        }

        /// <summary>
        /// 系统变量表: KeyName 变量名, KeyValue 值
        /// </summary>
        public DataTable GetKeyTable()
        {
            // Columns added by name only are string-typed, so every value is stored as text.
            DataTable keyTable = new DataTable("SystemKey");
            keyTable.Columns.Add("KeyName");
            keyTable.Columns.Add("KeyValue");
            OperatorInfo info = PublicString.OperatorInfo;
            keyTable.Rows.Add("UserGuid", info.userGuid);
            keyTable.Rows.Add("UserCode", info.userCode);
            keyTable.Rows.Add("UserName", info.userName);
            keyTable.Rows.Add("OrgGuid", info.orgGuid);
            keyTable.Rows.Add("OrgCode", info.orgCode);
            keyTable.Rows.Add("OrgName", info.orgName);
            // DBType picks the Oracle or the SQL Server form of the date query, compared in upper
            // case; a null result falls back to the client's current date.
            object sysDate = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetValue", info.DBType.ToUpper() == "ORACLE" ? "Select sysdate From dual" : "Select getdate()");
            keyTable.Rows.Add("SysDate", Convert.ToDateTime(sysDate ?? DateTime.Today).ToString("yyyy-MM-dd"));
            // Profile rows come after the built-in names, so a FKey equal to one of them adds a
            // second row that never takes effect: the first row has already replaced every such
            // token.
            DataTable profile = objSystem.DoPostBack("RCP", PublicString.UserGuid, "GetDataTable", "Select FKey,FValue From t_SystemProfile") as DataTable;
            if (profile != null)
            {
                foreach (DataRow row in profile.Rows)
                    keyTable.Rows.Add(row["FKey"], row["FValue"]);
            }
            return keyTable;
        }

        /// <summary>
        /// 文本中的 $变量名$ 换成变量表中的值
        /// </summary>
        public string ReplaceKeyString(string text, DataTable keyTable)
        {
            // Case-sensitive literal replace, one pass per row in table order; DBNull values
            // become empty text and tokens without a matching name stay in the text.
            foreach (DataRow row in keyTable.Rows)
                text = text.Replace("$" + row["KeyName"] + "$", row["KeyValue"].ToString());
            return text;
        }

        /// <summary>
        /// 文本中的系统变量换成当前的值
        /// </summary>
        public string DealString(string text)
        {
            // Each call makes two server queries, for the date and for the profile.
            return ReplaceKeyString(text, GetKeyTable());
        }
    }
}
