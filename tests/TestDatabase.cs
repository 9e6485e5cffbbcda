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
    /// Each test on a fresh ERP database (schema and sample rows), signed in as the program does.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        protected readonly string DbFile = Path.Combine(Path.GetTempPath(), "erp-test-" + Guid.NewGuid().ToString("N") + ".db");

        protected TestDatabase()
        {
            Environment.SetEnvironmentVariable("ERP_UNATTENDED", "1");
            SqlDatabase.ErpConnectionString = "Data Source=" + DbFile;
            ERP.Program.SignIn();
        }

        public void Dispose()
        {
            File.Delete(DbFile);
        }

        /// <summary>
        /// Runs the action, answering the modal dialog of type T that it opens with the answer.
        /// </summary>
        protected static void WithDialog<T>(Action action, Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Stop();
                        answer((T)form);
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
        }

        protected static object Field(object target, string name)
        {
            return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }
    }
}
