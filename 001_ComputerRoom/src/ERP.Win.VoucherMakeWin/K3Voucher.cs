/*
 * Exports one voucher through the Finance interface and then tries to open the resulting voucher
 * in a COM voucher editor. Export builds the request, checks the returned message and output
 * GUIDs, and hands the first output GUID to ShowK3Voucher. ShowK3Voucher needs a successful login
 * check on the shared static login object before it creates the editor. Failures and the case
 * where the editor cannot be opened are reported to the user by message box, not returned to the
 * caller.
 */
using System;
using System.Collections;
using System.Reflection;
using Romens.FinanceInterface;
using System.Windows.Forms;
using Romens.RCP.NET;                //用于数据交换的类库
using Romens.RCP;                    //类库

namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 导出凭证并调用K3凭证编辑组件显示凭证
    /// </summary>
    internal static class K3Voucher
    {
        /// <summary>
        /// Resolved once, when the class is first used. It is null when the ProgID is not
        /// registered or when ProgIDType caught NotImplementedException, and then every
        /// ShowK3Voucher call returns false.
        /// </summary>
        private static Type k3LoginType = ProgIDType("k3login.clslogin");
        /// <summary>
        /// Static initializers run in textual order, so k3LoginType is already set here. This
        /// single instance is shared by every login check.
        /// </summary>
        private static object k3LoginInstance = k3LoginType == null ? null : Activator.CreateInstance(k3LoginType);
        /// <summary>
        /// Caches a successful login for the life of the process. Once CheckLogin returns true it
        /// is not called again; while it is false, each ShowK3Voucher call asks again.
        /// </summary>
        private static bool loggedIn = false;

        /// <summary>
        /// 注册的 COM 类; 没有安装 K3 客户端(或此平台没有 COM)时为 null
        /// </summary>
        private static Type ProgIDType(string progID)
        {
            try
            {
                return Type.GetTypeFromProgID(progID);
            }
            catch (NotImplementedException)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns true only when the login type exists, the login check passed and the
        /// Mvedit.MVoucherEdit ProgID resolved so LoadVoucher was invoked. Every other path returns
        /// false.
        /// </summary>
        public static bool ShowK3Voucher(string voucherGuid)
        {
            bool shown = false;

            if (k3LoginType != null)
            {
                if (loggedIn == false)
                {
                    // CheckLogin is called late-bound with no arguments, and its result is cast
                    // straight to bool.
                    loggedIn = (bool)k3LoginType.InvokeMember("CheckLogin", BindingFlags.InvokeMethod, null, k3LoginInstance, null);
                }

                if (loggedIn == true)
                {
                    // Unlike the login type, this ProgID is resolved on every call, and a new
                    // editor instance is created each time.
                    Type voucherEditType = Type.GetTypeFromProgID("Mvedit.MVoucherEdit");
                    if (voucherEditType != null)
                    {
                        object voucherEdit = Activator.CreateInstance(voucherEditType);

                        object[] args = new object[2];
                        // The first LoadVoucher argument is the fixed value 2; the second is the
                        // GUID of the voucher to open.
                        args[0] = 2;
                        args[1] = voucherGuid;
                        voucherEditType.InvokeMember("LoadVoucher", BindingFlags.InvokeMethod, null, voucherEdit, args);
                        shown = true;
                    }
                }
            }
            return shown;
        }

        /// <summary>
        /// Sends a single voucher GUID for creation. An empty message from CreateVouchers means
        /// success, after which the first output GUID is opened; a non-empty message is shown as
        /// the export error.
        /// </summary>
        public static void Export(string facadeURL, emLinkType linkType, string voucherGuid)
        {
            try
            {
                Finance sqlVoucher = new Finance();
                sqlVoucher.FacadeURL = facadeURL;
                sqlVoucher.LinkType = linkType;
                ArrayList vouchers = new ArrayList();
                vouchers.Add(voucherGuid);

                sqlVoucher.VoucherGuids = vouchers;

                string msg = sqlVoucher.CreateVouchers();

                if (msg.Length == 0)
                {
                    if (sqlVoucher.OutVoucherGuids.Count > 0)
                    {
                        // Only the first output GUID is opened, even if several were produced.
                        if (!ShowK3Voucher(sqlVoucher.OutVoucherGuids[0].ToString()))
                        {
                            MessageBox.Show("凭证已导出至K3,但没有K3客户端或未登录,不能打开凭证!", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show("导出异常,错误信息:未生成凭证！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("导出失败,错误信息:" + msg, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
