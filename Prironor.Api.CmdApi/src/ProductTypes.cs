namespace Prironor.Api.CmdApi
{
    /// <summary>
    /// Product type of a quote (RspQryHQSnapshot.ProductType), as the char codes of
    /// Prironor.DataModel.Common.ProductType.
    /// </summary>
    public static class QuotedProductType
    {
        public const char Unknown = '\0';
        // The stock option ('7', PtSopt), as the quotes of the option series carry it.
        public const char OPTION = '7';
        public const char STOCK = '6';
        public const char GOLD_FUTURES = 'g';
        public const char LOF = 'L';
    }

    /// <summary>
    /// Buy/sell flag of holds and orders (EntrustBs).
    /// </summary>
    public static class EntrustBsType
    {
        public const char BSBS_Buy = '1';
        public const char BSBS_Sell = '2';
    }
}
