// Stand-in for the finance packages' web services that the program reaches over the network (U8 OpenAPI, EAS,
// NC XChange, SAP RFC, T+): one small HTTP server on 127.0.0.1, answering from the package stand-in databases
// and writing into them. A request /{service}/{method} is answered by the public static method
// "string method(Request)" of the class FinanceServer.{service} (both without regard to case); each service
// is a file of its own beside this one. The protocol is written from the program's own callers.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using DatabaseServer;

namespace FinanceServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string packageFolder;

        private Server(int port, string packageFolder)
        {
            this.packageFolder = Path.GetFullPath(packageFolder.Length == 0 ? "." : packageFolder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port = Convert.ToInt32(ConfigurationManager.AppSettings["Port"]);
            string folder = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["PackageFolder"] ?? "";
            Server server = Start(port, folder);
            Console.WriteLine("财务软件服务替身: http://127.0.0.1:" + port + "/, 数据库 " + server.packageFolder);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port, the package databases in the folder, until Stop.</summary>
        public static Server Start(int port, string packageFolder)
        {
            Server server = new Server(port, packageFolder);
            server.listener.Start();
            Thread thread = new Thread(server.Listen);
            thread.IsBackground = true;
            thread.Start();
            return server;
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Answer(context); });
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string text;
            try
            {
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                Type service = path.Length == 2 ? Type.GetType("FinanceServer." + path[0], false, true) : null;
                MethodInfo method = service == null ? null
                    : service.GetMethod(path[1], BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                if (method == null)
                {
                    context.Response.StatusCode = 404;
                    text = "没有这个服务: " + context.Request.Url.AbsolutePath;
                }
                else
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    text = (string)method.Invoke(null, new object[] { new Request(packageFolder, context.Request.QueryString, body) });
                }
            }
            catch (Exception err)
            {
                context.Response.StatusCode = 500;
                text = (err is TargetInvocationException && err.InnerException != null ? err.InnerException : err).Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>A request: its query, its body and the package databases.</summary>
    public class Request
    {
        private readonly string packageFolder;

        public Request(string packageFolder, NameValueCollection query, string body)
        {
            this.packageFolder = packageFolder;
            Query = query;
            Body = body;
        }

        public NameValueCollection Query { get; private set; }

        public string Body { get; private set; }

        /// <summary>The package database name.db in the server's folder (created from Packages/name.sql when missing).</summary>
        public SqlDatabase Package(string name)
        {
            return SqlDatabase.Package("Data Source=" + Path.Combine(packageFolder, name + ".db"));
        }

        /// <summary>A table as the reply: its XML with its schema (the program reads it back with DataTable.ReadXml).</summary>
        public static string Reply(DataTable table)
        {
            StringWriter writer = new StringWriter();
            table.TableName = "Table";
            table.WriteXml(writer, XmlWriteMode.WriteSchema);
            return writer.ToString();
        }
    }
}
