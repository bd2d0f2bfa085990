/*
 * Option position side: long right (0), short obligation (1) or covered (2).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 持仓方向
    /// </summary>
    public enum OptionHoldDirection
    {
        [Description("权利仓")]
        Buy,
        [Description("义务仓")]
        Sell,
        [Description("备兑仓")]
        Covered,
        // Names other SELLAFEN parts use for these values.
        NoHold = 3,
        NetHold = 4,
        双边 = 5,
        Combination = 6,
        OHoldAdjust = 7,
        /// <summary>
        /// NoHold through OHoldAdjust hold new values 3 to 7; every name from here aliases 0 to 2,
        /// so 开仓, BUY and Long all read as Buy.
        /// </summary>
        Long = Buy,
        开仓 = Buy,
        OptionBuyHold = Buy,
        BUY = Buy,
        BSUI_DIRECTION_BUY = Buy,
        Short = Sell,
        OptionSellHold = Sell,
        SHORT = Sell,
        卖 = Sell,
        CoverdCall = Covered,
        OptionCoveredHold = Covered,
    }
}
