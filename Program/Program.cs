/*
 * Starts the finance tools. It signs the operator in from the application settings into
 * PublicString.OperatorInfo, then either opens the module named on the command line as a modal
 * dialog or runs frmLauncher. CreateForm looks up a row of Modules by title, class name or full
 * type name and creates that form by reflection from this assembly. It then passes the form the
 * service address, link type, parameters and rights module, and lets ItemLists.Hand fill export
 * and coding forms. SignIn must come first, because CreateForm reads OperatorInfo.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Romens.Common;
using Romens.RCP.NET;

namespace ERP
{
    /// <summary>
    /// 程序入口: 按设置登录, 打开模块窗口列表; "ERP.Finance.exe 窗口名" 直接打开该窗口
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 模块: 标题, 窗口类, 窗口参数, 权限模块
        /// </summary>
        public static readonly string[,] Modules = {
            { "凭证模板定义", "ERP.Win.VchTemplate.frmVchSetting", "", "VchSetting" },
            { "凭证模板", "ERP.Win.VchTemplate.frmMain", "", "VchTemplate" },
            // 业务项目/编码: 参数 "方案编码,项目类型(0 供应商 1 客户 2 部门 3 职员 4 商品)[,项目编号]" (ItemLists)
            { "数据同步", "ERP.Win.VchTemplate.frmG3DataTran", "", "G3DataTran" },
            { "业务项目导出(K3 供应商)", "ERP.Win.VchTemplate.frmToFinance", "K3,0", "ToFinance" },
            { "业务项目导出(K3 职员)", "ERP.Win.VchTemplate.frmToFinance", "K3,3", "ToFinance" },
            { "业务项目导出(KIS 部门)", "ERP.Win.VchTemplate.frmToFinance", "KIS,2", "ToFinance" },
            { "业务项目导出(金算盘 客户)", "ERP.Win.VchTemplate.frmToFinance", "JSP,1", "ToFinance" },
            { "编码(U8 商品 H002)", "ERP.Win.VchTemplate.frmCode", "U8,4,H002", "Code" },
            // 002 财务数据导入
            { "财务数据导入", "ERP.Win.FinanceCheckTable.frmDataImport", "", "DataImport" },

            // 002 基础数据导出
            { "基础数据导出", "ERP.Win.FinanceCheckTable.frmDataOutput", "", "DataOutput" },
            { "NC 基础数据导出", "ERP.Win.FinanceCheckTable.frmDataOutput1", "", "DataOutput1" },

            // 002 财务对账
            { "代扣税金财务业务对账", "ERP.Win.FinanceCheckTable.frmReport", "TAXCHECK", "FinanceCheckTax" },
            { "应付账款财务业务对账", "ERP.Win.FinanceCheckTable.frmReport", "YFCHECK", "FinanceYFCheck" },
            { "应收账款财务业务对账", "ERP.Win.FinanceCheckTable.frmReport", "YSCHECK", "FinanceYSCheck" },

            // 001 凭证生成
            { "凭证生成", "ERP.Win.VoucherMakeWin.frmVoucherMake", "", "VoucherMake" },

        };

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Must precede any CreateForm call, which copies facadeURL and linkType from
            // OperatorInfo.
            SignIn();
            Application.EnableVisualStyles();
            if (args.Length > 0)
            {
                // ShowDialog runs its own message loop, so Application.Run is not needed here. An
                // unknown name throws ArgumentException.
                CreateForm(args[0]).ShowDialog();
            }
            else
            {
                Application.Run(new frmLauncher());
            }
        }

        /// <summary>
        /// 按设置登录
        /// </summary>
        public static void SignIn()
        {
            // Each field comes from appSettings, and a missing key gives "".
            OperatorInfo info = new OperatorInfo();
            info.userGuid = Setting("userGuid");
            info.userCode = Setting("userCode");
            info.userName = Setting("userName");
            info.orgGuid = Setting("orgGuid");
            info.orgCode = Setting("orgCode");
            info.orgName = Setting("orgName");
            info.facadeURL = Setting("FacadeURL");
            // An empty LinkType defaults to "LocalHost". A value that is not an emLinkType member
            // name makes Enum.Parse throw ArgumentException.
            info.linkType = (emLinkType)Enum.Parse(typeof(emLinkType), Setting("LinkType") == "" ? "LocalHost" : Setting("LinkType"));
            // An empty DBType defaults to SQLSERVER.
            info.DBType = Setting("DBType") == "" ? "SQLSERVER" : Setting("DBType");
            PublicString.OperatorInfo = info;
        }

        private static string Setting(string key)
        {
            // Returns "" rather than null, so callers can test with == "".
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        /// <summary>
        /// 宿主的部分: 建立模块窗口(按标题、类名或全名), 交给它服务地址、连接方式、参数和权限模块; 没有标题的窗口用模块标题(如 ERP 的菜单)
        /// </summary>
        public static Romens.Common.Win.FormBase CreateForm(string name)
        {
            // Rows are tried in order and the first match wins. "frmToFinance" matches, by short
            // name, the K3 supplier row with parameters "K3,0". To reach another export row, use
            // its title.
            for (int i = 0; i < Modules.GetLength(0); i++)
            {
                string typeName = Modules[i, 1];
                // The short name is the text after the last dot, so "ERP.Win.VchTemplate.frmCode"
                // gives "frmCode".
                if (name != Modules[i, 0] && name != typeName && name != typeName.Substring(typeName.LastIndexOf('.') + 1))
                    continue;
                // With throwOnError true, a class missing from this assembly throws instead of
                // returning null.
                Romens.Common.Win.FormBase form = (Romens.Common.Win.FormBase)Activator.CreateInstance(typeof(Program).Assembly.GetType(typeName, true));
                form.FacadeURL = PublicString.OperatorInfo.facadeURL;
                form.LinkType = PublicString.OperatorInfo.linkType;
                form.FormParas = Modules[i, 2];
                form.RightModelGuid = Modules[i, 3];
                // A form that sets its own caption keeps it. An empty caption takes the module
                // title.
                form.Text = form.Text == "" ? Modules[i, 0] : form.Text;
                // Runs for every form and returns at once except for frmToFinance and frmCode. It
                // can throw for an unknown scheme or item number.
                ItemLists.Hand(form);
                return form;
            }
            throw new ArgumentException("没有这个窗口: " + name);
        }
    }
}
