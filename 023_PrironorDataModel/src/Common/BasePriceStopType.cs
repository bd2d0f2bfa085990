using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Descriptions give the display labels; BusinessPriceType is the 0 default.
    /// </summary>
    public enum BasePriceStopType
    {
        [Description("成交价")]
        BusinessPriceType = 0,
        [Description("委托价")]
        OrderPriceType = 1,
        // Names other callers use; a name that means an existing value shares it.
        BuyDragonHead = 2,
        ENTRUST = 3,
        LAST = 4,
        LastPrice = 5,
        OrderPrice = 6,
        SellDragonHead = 7,
    }
}
