/*
 * Exports selected ERP records to an external finance system as XML files and, when a target URL
 * is configured, posts each file over HTTP. Every export except the materiel one follows the same
 * path. It fetches a stored SELECT by its Guid through the facade, splices an OR-list of the
 * selected codes into the [选择条件] placeholder, and runs the query through the facade. The result is
 * padded into a four-table DataSet for DataSetToXML, and the file is posted and the ufinterface
 * reply read. Methods return an empty string on success and message text otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.IO;

namespace ERP.Win.FinanceCheckTable.DataOut
{
    /// <summary>
    /// Use the Hashtable constructor when files must be posted: with the two-argument constructor
    /// path1 and path2 stay empty, so the Create*XML calls receive an empty path2 and no post is
    /// made.
    /// </summary>
    class UFIDA_NC : IDataOut
    {
        public string ConnStr { get; set; }
        public string DataBaseType { get; set; }
        public string DataCenterID { get; set; }
        /// <summary>
        /// Every query goes through this facade; HasError and Error are read right after each
        /// GetDataTable call.
        /// </summary>
        private Romens.RCP.NET.NetAccesser facade = null;

        /// <summary>
        /// orgCode fills the [组织机构] placeholder in path1 to build the post URL; an empty path1
        /// means the XML is generated but not posted; path2 is passed to every Create*XML call.
        /// </summary>
        private string orgCode = string.Empty;
        private string path1 = string.Empty;
        private string path2 = string.Empty;
        /// <summary>
        /// Working fields shared by all export methods and overwritten on every call, so one
        /// instance should run only one export at a time.
        /// </summary>
        private string sql = string.Empty;
        private string msg = string.Empty;
        private string strCondition = string.Empty;

        public UFIDA_NC(string facadeUrl, Romens.RCP.NET.emLinkType linkType)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
        }

        /// <summary>
        /// A missing or non-string entry in ht becomes null; a null Path1 makes the later
        /// path1.Trim() throw.
        /// </summary>
        public UFIDA_NC(string facadeUrl, Romens.RCP.NET.emLinkType linkType,Hashtable ht)
        {
            facade = new Romens.RCP.NET.NetAccesser(facadeUrl, linkType);
            orgCode = ht["OrgCode"] as string;
            path1 = ht["Path1"] as string;
            path2 = ht["Path2"] as string;
        }

        public string OutSupplier(List<DataRow> rowList)
        {
            // First round trip looks up the stored SELECT text for this export by its Guid; here
            // the bare SQL string is posted rather than a Hashtable carrying DataCenterID.
            sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINGYS'";
            Hashtable ht = new Hashtable();
            object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", sql) as string;
            // A null or blank definition stops the export with a message before any data query
            // runs.
            if (obj == null || obj == DBNull.Value) obj = "";
            if (obj.ToString().Trim().Length == 0)
            {
                msg = "没有定义导出数据源，不能导出";
                return msg;
            }
            strCondition = GetCondition(rowList, "供应商编号", "TJBH");

            sql = obj.ToString();
            // The stored SELECT must contain the literal [选择条件]; without it Replace changes
            // nothing and the query runs unfiltered.
            sql = sql.Replace("[选择条件]", strCondition);

            ht.Clear();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            // Second round trip runs the completed query against DataCenterID; facade errors are
            // checked before dt is touched.
            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", ht) as DataTable;
            if (facade.HasError)
            {
                msg = facade.Error.Message;
                return msg;
            }
            // An empty result is reported as a message, not as success, and nothing is written or
            // posted.
            if (dt.Rows.Count == 0)
            {
                msg = "没有需要传输的数据！";
                return msg;
            }

            // The query result becomes table 0, followed by three empty tables. Copy is needed
            // because a DataTable can belong to only one DataSet, and Tables.Add throws for a
            // table already owned by another.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            DataTable t1 = new DataTable();
            DataTable t2 = new DataTable();
            DataTable t3 = new DataTable();
            ds.Tables.Add(t1);
            ds.Tables.Add(t2);
            ds.Tables.Add(t3);

            DataSetToXML x = new DataSetToXML();
            string fileName = x.CreateSupplierXML(ds, path2);

            // With no path1 the XML file is only created and the method reports success.
            if (path1.Trim().Length > 0)
            {
                string url = path1.Replace("[组织机构]", orgCode);

                // The reply counts as success only if its ufinterface root has successful set to
                // Y; otherwise the whole reply text is returned as the message.
                string s = PostXMLFile(fileName, url);
                XmlResult xr = GetXmlResult(s);
                if (xr.Success)
                {
                    return string.Empty;
                }
                else
                {
                    return xr.Description;
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Parses a ufinterface reply into an XmlResult. A null reply, which PostXMLFile gives
        /// after a failed read, yields Success false with a fixed message. Any other text must be
        /// well-formed XML or LoadXml throws. Description holds the full reply even on success.
        /// Content is the inner text of ufinterface/sendresult/content when that node exists.
        /// </summary>
        public XmlResult GetXmlResult(string xmlData)
        {
            XmlResult result = new XmlResult();
            result.Success = false;
            if (xmlData == null)
            {
                result.Description = "读取返回结果失败";
                return result;
            }
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, DTDs or external entities referenced by the reply are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xmlData);
            System.Xml.XmlNode node = doc.SelectSingleNode("ufinterface");
            // The null-conditional chain turns a missing root or a missing successful attribute
            // into failure instead of an exception.
            if (node?.Attributes["successful"]?.InnerText == "Y")
            {
                result.Success = true;
            }

            result.Description = xmlData;

            node = doc.SelectSingleNode("ufinterface/sendresult/content");
            if (node != null)
            {
                result.Content = node.InnerText;
            }

            return result;
        }

        /// <summary>
        /// Sends the file's bytes as the body of a text/xml POST and returns the response body as
        /// text. The whole file is read into memory first, so its length must fit in an int.
        /// Failures while opening the file, sending, or in GetResponse, including WebException for
        /// HTTP error statuses, reach the caller. Only a failure while reading the response body is
        /// caught; it is shown in a message box and becomes null.
        /// </summary>
        public string PostXMLFile(string fileName, string url)
        {
            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
            req.Method = "POST";
            req.ContentType = "text/xml";
            byte[] bytes = null;
            using (System.IO.FileStream fileStream = System.IO.File.OpenRead(fileName))
            {
                bytes = new byte[(int)fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
            }
            using (Stream reqStream = req.GetRequestStream())
            {
                reqStream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse resp = req.GetResponse() as HttpWebResponse;
            try
            {
                string result = string.Empty;
                using (Stream resStream = resp.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        result = sr.ReadToEnd();
                    }
                }
                return result;
            }
            catch (Exception exp2)
            {
                System.Windows.Forms.MessageBox.Show(exp2.Message, "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return null;
            }
        }

        public void CreateXMLFile(string fileName, string url)
        {

        }

        /// <summary>
        /// Customer export on the OutSupplier flow, matching the customer-number column against
        /// TJBH and writing through CreateCustomerXML. Its definition lookup sends DataCenterID and
        /// the SQL in a Hashtable.
        /// </summary>
        public string OutCustomer(List<DataRow> rowList)
        {
            sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINKH'";

            Hashtable ht = new Hashtable();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;



            object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", ht);

            // Built before the definition check; if the definition is blank, the early return
            // leaves it unused.
            strCondition = GetCondition(rowList, "客户编号", "TJBH");

            if (obj == null || obj == DBNull.Value) obj = "";
            if (obj.ToString().Trim().Length == 0)
            {
                msg = "没有定义导出数据源，不能导出";
                return msg;
            }
            sql = obj.ToString();
            sql = sql.Replace("[选择条件]", strCondition);

            ht.Clear();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", ht) as DataTable;
            if (facade.HasError)
                return facade.Error.Message;
            if (dt.Rows.Count == 0)
            {
                msg = "没有需要传输的数据！";
                return msg;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            DataTable t1 = new DataTable();
            DataTable t2 = new DataTable();
            DataTable t3 = new DataTable();
            ds.Tables.Add(t1);
            ds.Tables.Add(t2);
            ds.Tables.Add(t3);

            DataSetToXML x = new DataSetToXML();
            string fileName = x.CreateCustomerXML(ds, path2);

            if (path1.Trim().Length > 0)
            {
                string url = path1.Replace("[组织机构]", orgCode);

                string s = PostXMLFile(fileName, url);
                XmlResult xr = GetXmlResult(s);
                if (xr.Success)
                {
                    return string.Empty;
                }
                else
                {
                    return xr.Description;
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Builds an AND clause matching keyColumn against each row's captionColumn value, joined
        /// by OR inside parentheses, with quotes doubled by SqlText. Example with key TJBH and rows
        /// A and B'C: the result is And (TJBH = 'A'Or TJBH = 'B''C'). One row X gives And (TJBH =
        /// 'X'). An empty list gives an empty string, so the placeholder is simply removed. The
        /// clause starts with And, so the placeholder has to follow an existing condition for the
        /// SQL to parse.
        /// </summary>
        private string GetCondition(List<DataRow> rowList, string captionColumn, string keyColumn)
        {
            string strCondition = string.Empty;

            for (int i = 0; i < rowList.Count; i++)
            {
                if (i == 0)
                {
                    strCondition += string.Format("And ({1} = '{0}'", SqlText(rowList[i][captionColumn]), keyColumn);
                }
                else
                {
                    strCondition += string.Format("Or {1} = '{0}'", SqlText(rowList[i][captionColumn]), keyColumn);
                }
                if (i == rowList.Count - 1)
                {
                    strCondition += ")";
                }

            }

            return strCondition;
        }

        /// <summary>
        /// Null becomes an empty string, and so does DBNull.Value through its ToString. Every
        /// single quote is doubled so the value fits inside a quoted SQL literal.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Materiel export does nothing here and reports success with an empty string.
        /// </summary>
        public string OutMateriel(List<DataRow> rowList)
        {
            return string.Empty;
        }

        public string OutEmployee(List<DataRow> rowList)
        {
            // Employee export on the OutSupplier flow, matching the employee-number column against
            // DH and writing through CreateEmployeeXML; the definition lookup sends a Hashtable.
            sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINYWY'";
            Hashtable ht = new Hashtable();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", ht);


            if (obj == null || obj == DBNull.Value) obj = "";
            if (obj.ToString().Trim().Length == 0)
            {
                msg = "没有定义导出数据源，不能导出";
                return msg;
            }

            strCondition = GetCondition(rowList, "职员编号", "DH");

            sql = obj.ToString();
            sql = sql.Replace("[选择条件]", strCondition);

            ht.Clear();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", ht) as DataTable;
            if (facade.HasError)
                return facade.Error.Message;
            if (dt.Rows.Count == 0)
            {
                msg = "没有需要传输的数据！";
                return msg;
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            DataTable t1 = new DataTable();
            DataTable t2 = new DataTable();
            DataTable t3 = new DataTable();
            ds.Tables.Add(t1);
            ds.Tables.Add(t2);
            ds.Tables.Add(t3);

            DataSetToXML x = new DataSetToXML();
            string fileName = x.CreateEmployeeXML(ds, path2);

            if (path1.Trim().Length > 0)
            {
                string url = path1.Replace("[组织机构]", orgCode);

                string s = PostXMLFile(fileName, url);
                XmlResult xr = GetXmlResult(s);
                if (xr.Success)
                {
                    return string.Empty;
                }
                else
                {
                    return xr.Description;
                }

            }
            return string.Empty;
        }

        public string OutDeparment(List<DataRow> rowList)
        {
            // Department export, matching the department-number column against FDEPTID and writing
            // through CreateDepartmentXML; the definition lookup sends DataCenterID with the SQL.
            sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINBM'";
            Hashtable ht = new Hashtable();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", ht);


            if (obj == null || obj == DBNull.Value) obj = "";
            if (obj.ToString().Trim().Length == 0)
            {
                msg = "没有定义导出数据源，不能导出";
                return msg;
            }

            strCondition = GetCondition(rowList, "部门编号", "FDEPTID");

            sql = obj.ToString();
            sql = sql.Replace("[选择条件]", strCondition);

            ht.Clear();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", ht) as DataTable;
            if (facade.HasError)
                return facade.Error.Message;
            if (dt.Rows.Count == 0)
            {
                msg = "没有需要传输的数据！";
                return msg;
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            DataTable t1 = new DataTable();
            DataTable t2 = new DataTable();
            DataTable t3 = new DataTable();
            ds.Tables.Add(t1);
            ds.Tables.Add(t2);
            ds.Tables.Add(t3);

            DataSetToXML x = new DataSetToXML();
            string fileName = x.CreateDepartmentXML(ds, path2);

            if (path1.Trim().Length > 0)
            {
                string url = path1.Replace("[组织机构]", orgCode);

                string s = PostXMLFile(fileName, url);
                XmlResult xr = GetXmlResult(s);
                if (xr.Success)
                {
                    return string.Empty;
                }
                else
                {
                    return xr.Description;
                }

            }
            return string.Empty;
        }

        public string OutSupBalItem(List<DataRow> rowList)
        {
            // Settlement-item export, matching the item-number column against Code and writing
            // through CreateSupBalItemXML; like OutSupplier it posts the bare SQL string for the
            // definition lookup.
            sql = "SELECT SELECTSQL FROM DataQueryDefine WHERE Guid='YWTOFINGYSJSXM'";

            Hashtable ht = new Hashtable();
            object obj = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetVoucherValue", sql) as string;

            if (obj == null || obj == DBNull.Value) obj = "";
            if (obj.ToString().Trim().Length == 0)
            {
                msg = "没有定义导出数据源，不能导出";
                return msg;
            }
            strCondition = GetCondition(rowList, "结算项目编号", "Code");

            sql = obj.ToString();
            sql = sql.Replace("[选择条件]", strCondition);

            ht.Clear();
            ht["DataCenterID"] = DataCenterID;
            ht["SQL"] = sql;
            DataTable dt = facade.DoPostBack("Voucher", Romens.Common.PublicString.UserGuid, "GetDataTable", ht) as DataTable;
            if (facade.HasError)
                return facade.Error.Message;
            if (dt.Rows.Count == 0)
            {
                msg = "没有需要传输的数据！";
                return msg;
            }

            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            DataTable t1 = new DataTable();
            DataTable t2 = new DataTable();
            DataTable t3 = new DataTable();
            ds.Tables.Add(t1);
            ds.Tables.Add(t2);
            ds.Tables.Add(t3);

            DataSetToXML x = new DataSetToXML();
            string fileName = x.CreateSupBalItemXML(ds, path2);

            if (path1.Trim().Length > 0)
            {
                string url = path1.Replace("[组织机构]", orgCode);

                string s = PostXMLFile(fileName, url);
                XmlResult xr = GetXmlResult(s);
                if (xr.Success)
                {
                    return string.Empty;
                }
                else
                {
                    return xr.Description;
                }

            }
            return string.Empty;
        }

    }

    /// <summary>
    /// Result of parsing a post reply, filled by GetXmlResult.
    /// </summary>
    public class XmlResult
    {
        public bool Success { get; set; }  //成功标记，true表示成功
        public string Description { get; set; }//回传的结果说明
        public string Content { get; set; } //回传的单据号，如供应商编号、客户编号等。
    }
}
