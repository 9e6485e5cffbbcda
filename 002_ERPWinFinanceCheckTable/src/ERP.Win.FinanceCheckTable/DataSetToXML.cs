/*
 * Writes the first table of a DataSet as an XML exchange file. Each public method only chooses the
 * root tag, which also names the file, for example customer.xml. The file goes into path2 under
 * the application base directory, which is created if missing. Each call replaces the previous
 * file of the same kind, and the full path is returned.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace ERP.Win.FinanceCheckTable
{
    /// <summary>
    /// NC 外部交换平台(XChange)的数据文件: 根 ufinterface(roottag 档案类型), ds.Tables[0] 每行一个 bill,
    /// 其下每列一个元素(列名为 NC 的字段: code 编码, name 名称 ..., 见导出查询 YWTOFIN*);
    /// 文件写在 path2 目录(相对于程序目录)下, 返回其路径
    /// </summary>
    public class DataSetToXML
    {
        public string CreateSupplierXML(DataSet ds, string path2)
        {
            return CreateXML(ds, path2, "supplier");
        }

        public string CreateCustomerXML(DataSet ds, string path2)
        {
            return CreateXML(ds, path2, "customer");
        }

        public string CreateEmployeeXML(DataSet ds, string path2)
        {
            return CreateXML(ds, path2, "psndoc");
        }

        public string CreateDepartmentXML(DataSet ds, string path2)
        {
            return CreateXML(ds, path2, "deptdoc");
        }

        public string CreateSupBalItemXML(DataSet ds, string path2)
        {
            return CreateXML(ds, path2, "balitem");
        }

        private string CreateXML(DataSet ds, string path2, string roottag)
        {
            // A null path2 puts the file directly in the base directory.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path2 ?? "");
            Directory.CreateDirectory(folder);
            string fileName = Path.Combine(folder, roottag + ".xml");
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // UTF8Encoding(false) writes no byte-order mark at the start of the file.
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("ufinterface");
                writer.WriteAttributeString("roottag", roottag);
                // Only ds.Tables[0] is written; any other tables in the DataSet are ignored.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    writer.WriteStartElement("bill");
                    foreach (DataColumn column in ds.Tables[0].Columns)
                        writer.WriteElementString(XmlConvert.EncodeLocalName(column.ColumnName), row[column].ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return fileName;
        }
    }
}
