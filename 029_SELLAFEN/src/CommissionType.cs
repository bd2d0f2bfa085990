/*
 * Picks an order price: an opposite-side level one to three (0–2), an own-side level one to three
 * (3–5), or the latest price (6).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum CommissionType
    {
        [Description("对方盘一档价位")]
        CounterFirstPrice,
        [Description("对方盘二档价位")]
        CounterSecondPrice,
        [Description("对方盘三档价位")]
        CounterThreePrice,
        [Description("本方盘一档价位")]
        SelfFirstPrice,
        [Description("本方盘二档价位")]
        SelfSecondPrice,
        [Description("本方盘三档价位")]
        SelfThreePrice,
        [Description("最新价")]
        LatestPrice
    }
}
