namespace Prironor.Adapter.Converts
{
    /// <summary>
    /// The exchange names the SELLAFEN screens show and compare for the trade layer's exchange
    /// abbreviations (OptionConvert.ConvertToExchange/ConvertBackExchange). SH is the futures
    /// exchange: SELLAFEN's TraderCoreV2 compares futures replies with that name.
    /// </summary>
    public static class StaticContent
    {
        public const string HK = "香港交易所";
        public const string HGT = "沪股通";
        public const string SGT = "深股通";
        public const string ZZ = "郑州商品交易所";
        public const string SH = "上海期货交易所";
        public const string DL = "大连商品交易所";
        public const string SZ = "深圳证券交易所";
    }
}
