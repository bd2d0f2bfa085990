/*
 * Exchange identifiers: four futures exchanges valued 0 to 3, then two stock exchanges at 4 and 5.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum MarketTypeEnum
    {
        [Description("中金所")]
        ChinaFinancialFuturesExchanges,
        [Description("大商所")]
        DalianCommodityExchanges,
        [Description("郑商所")]
        ZhengzhouCommodityExchanges,
        [Description("上期所")]
        ShangeHaiOptionsExchanges,
        [Description("上交所")]
        ShangHaiExchanges,
        [Description("深交所")]
        ShenZhenExchanges
    }
}
