namespace ERP.Win.VoucherMakeWin
{
    /// <summary>
    /// 凭证生成中一个核算项目的取值: Item 本分录是否取此项目, FixedField 固定值, Field 单据上的取值列(方案的 FCLASSNAMEn),
    /// AisID/AisName 项目类别
    /// </summary>
    public struct ObjValue
    {
        /// <summary>
        /// This is a value type, so copies do not see later field changes.
        /// </summary>
        public int Item;
        public string FixedField;
        public string Field;
        public string AisID;
        public string AisName;
    }
}
