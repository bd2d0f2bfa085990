namespace Prironor.DataModel.Common
{
    /// <summary>
    /// ClickQuote is 0 and is the default when unset.
    /// </summary>
    public enum EntrustHqType
    {
        ClickQuote = 0,
        DblClickQuote = 1,
        UpAndDown = 2,
        // Names other callers use; a name that means an existing value shares it.
        DepthMarket = 3,
        LastBid = 4,
        LimitUp = 5,
        MultiSubmit = 6,
        Normal = 7,
        SubQuote = 8,
        查看买1买2卖1卖2 = 9,
    }
}
