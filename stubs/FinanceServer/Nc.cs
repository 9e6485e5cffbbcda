// Stand-in for UFIDA NC's exchange platform (XChange), as the program's NC exports post to it (UFIDA_NC,
// frmDataOutput1: PATH1 http://127.0.0.1:8790/nc/XChange?account=[组织机构]): the body is the XML file of
// DataSetToXML, <ufinterface roottag="supplier|customer|psndoc|deptdoc|balitem"> with a <bill> per item (code,
// name, ...). nc.db's XChange documents gain the account's items that it lacks. The answer is what UFIDA_NC
// parses: <ufinterface successful="Y|N"><sendresult><content>the codes written</content> (or
// <resultdescription>the error</resultdescription>)</sendresult></ufinterface>.
using System;
using System.Data;
using System.Xml;

namespace FinanceServer
{
    public static class Nc
    {
        public static string XChange(Request request)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(request.Body);
            string roottag = doc.DocumentElement.GetAttribute("roottag");
            DataTable items = new DataTable();
            items.Columns.Add("code");
            items.Columns.Add("name");
            foreach (XmlNode bill in doc.SelectNodes("ufinterface/bill"))
                items.Rows.Add(Field(bill, "code"), Field(bill, "name"));
            string[] codes = new string[items.Rows.Count];
            for (int i = 0; i < codes.Length; i++)
                codes[i] = items.Rows[i]["code"].ToString();
            XmlDocument reply = new XmlDocument();
            XmlElement result = reply.CreateElement("ufinterface");
            reply.AppendChild(result).AppendChild(reply.CreateElement("sendresult"));
            result.SetAttribute("roottag", roottag);
            try
            {
                if (Array.IndexOf(codes, "") >= 0)
                    throw new ArgumentException("档案没有编码");
                string account = PackageItems.Text(request.Query["account"]);
                PackageItems.Insert(request.Package("nc"), "xchange_doc", "account,roottag,code,name", account + "," + PackageItems.Text(roottag) + ",{0},{1}",
                    "account=" + account + " AND roottag=" + PackageItems.Text(roottag) + " AND code={0}", items);
                result.SetAttribute("successful", "Y");
                result.FirstChild.AppendChild(reply.CreateElement("content")).InnerText = string.Join(",", codes);
            }
            catch (Exception err)
            {
                result.SetAttribute("successful", "N");
                result.FirstChild.AppendChild(reply.CreateElement("resultdescription")).InnerText = err.Message;
            }
            return reply.OuterXml;
        }

        private static string Field(XmlNode bill, string name)
        {
            XmlNode node = bill.SelectSingleNode(name);
            return node == null ? "" : node.InnerText.Trim();
        }
    }
}
