using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DatabaseServer;

// The ERP database's connection is one static setting, and Mono's WinForms (one X11 connection) must not
// show forms on two threads at once: test classes run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ERP.Finance.Tests
{
    /// <summary>
    /// Each test on a fresh ERP database (schema and sample rows), signed in as the program does, with fresh
    /// copies of the finance packages' and the data centre's stand-in databases (CONNSTRING, and PATH1 where it
    /// names a database).
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        /// <summary>
        /// Unique names give each test its own ERP database and package copies.
        /// </summary>
        protected readonly string DbFile = Path.Combine(Path.GetTempPath(), "erp-test-" + Guid.NewGuid().ToString("N") + ".db");
        protected readonly string Packages = Path.Combine(Path.GetTempPath(), "erp-packages-" + Guid.NewGuid().ToString("N"));
        private FinanceServer.Server financeServer;

        protected TestDatabase()
        {
            // This is set before SignIn, so messages are printed instead of shown.
            Environment.SetEnvironmentVariable("ERP_UNATTENDED", "1");
            // The connection must be set before SignIn, which works on it.
            SqlDatabase.ErpConnectionString = "Data Source=" + DbFile;
            ERP.Program.SignIn();
            Directory.CreateDirectory(Packages);
            // Data Source entries are redirected into this test's copies.
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET CONNSTRING=REPLACE(CONNSTRING,'Data Source=','Data Source=" + Packages + "/'), PATH1=REPLACE(PATH1,'Data Source=','Data Source=" + Packages + "/')");
            // A PATH1 ending in .db is put under the copies' directory as well.
            SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET PATH1='" + Packages + "/'||PATH1 WHERE PATH1 LIKE '%.db'");
            SqlDatabase.Erp.ExecSQL("UPDATE DATACENTER SET CONNSTRING=REPLACE(CONNSTRING,'Data Source=','Data Source=" + Packages + "/')");
        }

        public void Dispose()
        {
            // Only tests that called StartFinanceServer have a server to stop.
            if (financeServer != null)
                financeServer.Stop();
            File.Delete(DbFile);
            // The recursive delete also removes files the tests write there, such as deptdoc.xml
            // and the CSV.
            Directory.Delete(Packages, true);
        }

        /// <summary>
        /// Starts the finance packages' services stand-in on a free port over the package copies; the schemes'
        /// addresses (127.0.0.1:8790 in the samples) name that port.
        /// </summary>
        protected void StartFinanceServer()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so that the server can
            // bind it.
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            financeServer = FinanceServer.Server.Start(port, Packages);
            // The sample address appears in any of these three columns.
            foreach (string column in new[] { "CONNSTRING", "PATH1", "PATH2" })
                SqlDatabase.Erp.ExecSQL("UPDATE VOUCHERINTERFACESETTING SET " + column + "=REPLACE(" + column + ",'127.0.0.1:8790','127.0.0.1:" + port + "')");
        }

        /// <summary>
        /// Runs the action, answering the modal dialog of type T that it opens with the answer.
        /// </summary>
        protected static void WithDialog<T>(Action action, Action<T> answer) where T : Form
        {
            // A WinForms timer ticks on the UI thread, so it runs inside the modal dialog's
            // message loop while action() blocks.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        // Stopped before answering, so a dialog left open during the answer is not
                        // answered twice.
                        timer.Stop();
                        answer((T)form);
                        return;
                    }
                }
            };
            timer.Start();
            action();
            // This stops the timer even when no dialog appeared.
            timer.Stop();
        }

        /// <summary>
        /// Runs the action, closing each message box (MessageBox.Show) that it opens; the text of the last one.
        /// </summary>
        protected static string MessageBoxText(Action action)
        {
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms)
                {
                    // The box is matched by type name, and its text is read from a private field
                    // by reflection.
                    if (box.GetType().Name == "MessageBoxForm" && box.Visible)
                    {
                        text = Convert.ToString(Field(box, "msgbox_text"));
                        // Closing each box lets the action go on. The text ends up as the last
                        // box's.
                        box.Close();
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            // The result is null when no box opened.
            return text;
        }

        /// <summary>
        /// What the action prints (the messages of ShowMessage with ERP_UNATTENDED=1).
        /// </summary>
        protected static string Printed(Action action)
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restored even if the action throws, so later output is not captured.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        protected static ToolStripButton Button(Form form, string name)
        {
            // ToolStripButtons are not Controls, so Controls.Find cannot reach them; they are read
            // from the form's field instead.
            return (ToolStripButton)Field(form, name);
        }

        protected static Control Find(Control form, string name)
        {
            // This searches nested controls. An unknown name throws IndexOutOfRangeException.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The query's result on the package database of the scheme with that CODE.
        /// </summary>
        protected static System.Data.DataTable Package(string scheme, string sql)
        {
            // CONNSTRING already points into the copies.
            return SqlDatabase.Package(SqlDatabase.Erp.GetValue("SELECT CONNSTRING FROM VOUCHERINTERFACESETTING WHERE CODE='" + scheme + "'").ToString()).GetDataTable(sql);
        }

        /// <summary>
        /// Each row as its values joined by "|".
        /// </summary>
        protected static string[] Rows(System.Data.DataTable table)
        {
            string[] rows = new string[table.Rows.Count];
            for (int i = 0; i < rows.Length; i++)
                rows[i] = string.Join("|", table.Rows[i].ItemArray);
            return rows;
        }

        protected static object Field(object target, string name)
        {
            // Only the target type's own non-public instance fields are found.
            return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }
    }
}
