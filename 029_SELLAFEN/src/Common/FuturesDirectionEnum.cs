/*
 * Order directions for futures. FutureDirections uses the explicit values 0, 1, 6 and 7, which
 * leave gaps, so numeric conversions must use exactly these numbers. Two side-only enums follow
 * for buy orders and for sell orders.
 */
using System.ComponentModel;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 期货报单方向
    /// </summary>
    public enum FutureDirections
    {
        /// <summary>
        /// 买入开仓
        /// </summary>
        [Description("买入开仓")]
        BuyBuild = 0,

        /// <summary>
        /// 卖出开仓
        /// </summary>
        [Description("卖出开仓")]
        SellBuild = 1,

        /// <summary>
        /// 买入平仓
        /// </summary>
        [Description("买入平仓")]
        BuyClose = 6,

        /// <summary>
        /// 卖出平仓
        /// </summary>
        [Description("卖出平仓")]
        SellClose = 7,
    }

    /// <summary>
    /// Buy-side members; both hold 0, so they compare equal, and 0 is also
    /// FutureDirections.BuyBuild.
    /// </summary>
    public enum FutureBuyDirections
    {
        [Description("买入开仓")]
        BuyBuild = 0,
        [Description("买入平仓")]
        BuyClose = 0,
    }

    /// <summary>
    /// Sell-side members; both hold 1, which matches FutureDirections.SellBuild.
    /// </summary>
    public enum FutureSellDirections
    {
        [Description("卖出开仓")]
        SellBuild = 1,
        [Description("卖出平仓")]
        SellClose = 1,

    }
}
