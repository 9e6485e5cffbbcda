/*
 * Builds a GET address from the sapconn node's url attribute (trailing slashes trimmed), the RFC
 * function name and escaped TABLE, FIELDS and BUKRS values, downloads the reply as UTF-8 text and
 * loads it with DataTable.ReadXml, so the reply must be XML that ReadXml can load into a table.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace ERP.Win.FinanceCheckTable.SapUnility
{
    /// <summary>
    /// SAP RFC: 调用 SAP 系统(SAP.xml 的 sapconn 节点, url 属性为其地址)的 RFC 函数, 读出表的字段(公司代码 bukrsCode 的)
    /// </summary>
    public static class NcoQueryRFC
    {
        public static DataTable GetSapData(string[] fieldNames, string tableName, string rfcFunction, string bukrsCode, XmlNode sapConn)
        {
            // Field names are joined with commas before escaping, so fields {"A","B"} are sent as
            // FIELDS=A%2CB.
            string url = sapConn.Attributes["url"].Value.TrimEnd('/') + "/" + rfcFunction + "?TABLE=" + Uri.EscapeDataString(tableName)
                + "&FIELDS=" + Uri.EscapeDataString(string.Join(",", fieldNames)) + "&BUKRS=" + Uri.EscapeDataString(bukrsCode);
            using (WebClient web = new WebClient())
            {
                web.Encoding = Encoding.UTF8;
                DataTable table = new DataTable();
                table.ReadXml(new StringReader(web.DownloadString(url)));
                return table;
            }
        }
    }
}
