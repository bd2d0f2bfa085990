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
    }
}
