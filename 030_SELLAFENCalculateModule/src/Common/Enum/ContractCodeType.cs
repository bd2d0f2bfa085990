namespace SELLAFEN.CalculateModule.Common.Enum
{
    /// <summary>
    /// 合约类型
    /// </summary>
    public enum ContractCodeType
    {
        /// <summary>
        /// 普通类型
        /// </summary>
        StandardType = 0,

        /// <summary>
        /// 沪深300类型,标准化为15张合约
        /// </summary>
        H5Type = 1,

        // Names the trading modules pass (039, 037, 034 InitAddBaseData calls).
        CSharpNative = StandardType,
        Option = StandardType,
        NONSTANDARD = H5Type
    }
}
