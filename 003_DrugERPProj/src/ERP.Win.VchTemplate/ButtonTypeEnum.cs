/*
 * Dialog open mode; frmNewVchSetting starts at None and handles New and Modify.
 */
namespace ERP.Win.VchTemplate
{
    /// <summary>
    /// 对话框的打开方式：新增、修改、查看
    /// </summary>
    public enum ButtonTypeEnum
    {
        None,
        New,
        Modify,
        View
    }
}
