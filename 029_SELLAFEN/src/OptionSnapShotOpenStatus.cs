/*
 * Which opening trades a contract restricts, from none (0) up to buy, sell and covered opens all
 * blocked (7).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 品种合约是否限制开仓
    /// </summary>
    public enum OptionSnapShotOpenStatus
    {
        [Description("不限制开仓")]
        NoLimitOpen,
        /// <summary>
        /// Values 1 and 2 carry Descriptions that name an open type only; values 3 to 7 name the
        /// restricted combinations.
        /// </summary>
        [Description("备兑开仓")]
        CoveredOpen,
        [Description("卖出开仓")]
        SellOpen,
        [Description("限制卖出开仓、备兑开仓")]
        LimitSellOpenCoveredOpen,
        [Description("限制买入开仓")]
        LimitBuyOpen,
        [Description("限制买入开仓、备兑开仓")]
        LimitBuyOpenCoveredOpen,
        [Description("限制买入开仓、卖出开仓")]
        LimitBuyOpenSellOpen,
        [Description("限制买入开仓、卖出开仓、备兑开仓")]
        LimitBuyOpenSellOpenCoveredOpen
    }
}
