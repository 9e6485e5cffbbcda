using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using DatabaseServer;

namespace ERP.Facade.VoucherFacade
{
    /// <summary>
    /// 凭证服务: 财务数据导入(frmDataImport, InspurPS, KINGDEE_CLOUD_IN, SAP 所调用的部分)。
    /// 经网络的服务(U8+ OpenAPI: CONNSTRING 的 URL; EAS: 方案的 PATH1)返回一张表(DataTable 的 XML, 含架构)
    /// </summary>
    public partial class LocalVoucher
    {
        /// <summary>
        /// 浪潮数据库上执行查询(同 GetCWTableInfo)
        /// </summary>
        public DataTable GetLCTableInfo(Hashtable ht)
        {
            return GetCWTableInfo(ht);
        }

        /// <summary>
        /// U8+ OpenAPI: 凭证字(guid, code, name)
        /// </summary>
        public DataTable GetU8PlusPZZ(string connStr)
        {
            return U8PlusService(connStr, "VoucherTypes");
        }

        /// <summary>
        /// U8+ OpenAPI: 科目(code, name, grade, end_item_flag, bproperty, type, cmeasure, cashitem, 辅助核算标志...)
        /// </summary>
        public DataTable GetU8PlusAccount(string connStr)
        {
            return U8PlusService(connStr, "Accounts");
        }

        /// <summary>
        /// U8+ OpenAPI: 核算项目(编码, 名称)
        /// </summary>
        public DataTable GetU8PlusHSXM(string connStr)
        {
            return U8PlusService(connStr, "ItemClasses");
        }

        /// <summary>
        /// 接口方案(GUID)的核算项目对应: FCLASS1..10, FCLASSNAME1..10
        /// </summary>
        public DataTable GetHSDt(string guid)
        {
            return Erp.GetDataTable("SELECT * FROM VOUCHERINTERFACESETTING WHERE GUID=" + SqlText(guid));
        }

        /// <summary>
        /// EAS 科目 {OrgCode, Path1: EAS 服务地址, Path2}
        /// </summary>
        public DataTable GetEASAccount(Hashtable ht)
        {
            return Service(Convert.ToString(ht["Path1"]).TrimEnd('/') + "/Accounts?OrgCode=" + Uri.EscapeDataString(Convert.ToString(ht["OrgCode"])));
        }

        /// <summary>
        /// EAS 核算项目(编码, 名称)
        /// </summary>
        public DataTable GetEASHSXM(Hashtable ht)
        {
            return Service(Convert.ToString(ht["Path1"]).TrimEnd('/') + "/ItemClasses?OrgCode=" + Uri.EscapeDataString(Convert.ToString(ht["OrgCode"])));
        }

        /// <summary>
        /// ERP 自己的项目(DATAITEM 的一类, 如 "1000" 核算项目): 编码, 名称
        /// </summary>
        public DataTable GetCWInfo(string dataItemType)
        {
            return Erp.GetDataTable("SELECT CODE 编码, NAME 名称 FROM DATAITEM WHERE DATAITEMTYPEGUID=" + SqlText(dataItemType) + " ORDER BY CODE");
        }

        /// <summary>
        /// 程序目录下的配置文件(如 SAP.xml)的内容
        /// </summary>
        public string GetConfig(string fileName)
        {
            return File.ReadAllText(SqlDatabase.InBaseDirectory(fileName), Encoding.UTF8);
        }

        /// <summary>
        /// SAP 导入中间库(ConnStr: 方案的 PATH1)上以一个事务执行 SqlList; 返回""或错误信息
        /// </summary>
        public string ImportCostProfitCenterData(Hashtable ht)
        {
            return SqlDatabase.Package(Convert.ToString(ht["ConnStr"])).ExecSQLList((IList)ht["SqlList"]);
        }

        /// <summary>
        /// 金蝶K3 Cloud(K3CloudInterFace): 在金蝶K3 Cloud接口方案(FTYPE 12)的账套上执行查询
        /// </summary>
        public DataTable GetK3CloudTableInfo(string sql)
        {
            object connStr = Erp.GetValue("SELECT CONNSTRING FROM VOUCHERINTERFACESETTING WHERE FTYPE=12 ORDER BY CODE");
            if (connStr == null || connStr is DBNull)
                throw new ArgumentException("没有金蝶K3 Cloud的接口方案!");
            return SqlDatabase.Package(connStr.ToString()).GetDataTable(sql);
        }

        /// <summary>
        /// U8+ OpenAPI 的调用
        /// </summary>
        private static DataTable U8PlusService(string connStr, string method)
        {
            return Service(U8PlusUrl(connStr, method));
        }

        /// <summary>
        /// U8+ OpenAPI 的地址: CONNSTRING "AppKey=..;AppSecret=..;FromAccount=..;ToAccount=..;URL=.." 的 URL 加方法名, 其余为参数
        /// </summary>
        private static string U8PlusUrl(string connStr, string method)
        {
            string url = "";
            string query = "";
            foreach (string part in connStr.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0)
                    continue;
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                if (key.ToUpper() == "URL")
                    url = value;
                else
                    query += (query.Length == 0 ? "?" : "&") + key + "=" + Uri.EscapeDataString(value);
            }
            return url.TrimEnd('/') + "/" + method + query;
        }

        /// <summary>
        /// 服务返回的表; 服务报错时抛出它的错误信息
        /// </summary>
        private static DataTable Service(string url)
        {
            DataTable table = new DataTable();
            table.ReadXml(new StringReader(CallService(url, null)));
            return table;
        }

        /// <summary>
        /// 服务的回答(body 为 null 时 GET, 否则 POST body); 服务报错时抛出 InvalidOperationException(它的错误信息),
        /// 连不上时抛出 WebException
        /// </summary>
        private static string CallService(string url, string body)
        {
            using (WebClient web = new WebClient())
            {
                web.Encoding = Encoding.UTF8;
                try
                {
                    return body == null ? web.DownloadString(url) : web.UploadString(url, body);
                }
                catch (WebException err)
                {
                    if (err.Response == null)
                        throw;
                    using (StreamReader reader = new StreamReader(err.Response.GetResponseStream(), Encoding.UTF8))
                        throw new InvalidOperationException(reader.ReadToEnd());
                }
            }
        }
    }
}
