using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Has the same members and order as AccountType.
    /// </summary>
    public enum OptionGroupAccountType
    {
        [Description("期权账户")]
        OptionAccount,
        [Description("期货账户")]
        FutuAccount,
        [Description("证券账户")]
        StockAccount
    }
}
