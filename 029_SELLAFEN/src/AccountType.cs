using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Members have no explicit values, so reordering them changes the stored numbers 0 to 2.
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// 期权账户
        /// </summary>
        [Description("期权账户")]
        OptionAccount,
        /// <summary>
        /// 期货账户
        /// </summary>
        [Description("期货账户")]
        FutuAccount,
        /// <summary>
        /// 证券账户
        /// </summary>
        [Description("证券账户")]
        StockAccount
    }
}
