using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Implicit values: LastPx 0, RivalPx 1, ListPx 2.
    /// </summary>
    public enum PriceType
    {
        [Description("最新价")]
        LastPx = 0,

        [Description("对手价")]
        RivalPx,

        [Description("排队价")]
        ListPx,
        // Names other callers use; a name that means an existing value shares it.
        FIVE_LEVEL_PRICE = 3,
        Limit = 4,
        Pt_NM = 5,
        MARKET_PRICE = 6,
        MarketPrice = MARKET_PRICE,
        Lowestprice = 7,
    }
}
