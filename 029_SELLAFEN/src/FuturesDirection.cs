/*
 * Futures order operation: open, close, close today or exercise, valued 0 to 3, plus CloseHistory
 * at 4; every later member is an alias.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 期货操作
    /// </summary>
    public enum FuturesDirection
    {
        [Description("开仓")]
        Open,
        [Description("平仓")]
        Close,
        [Description("平今")]
        CloseToday,
        [Description("行权")]
        Exercise,
        // Names other SELLAFEN parts use for these values.
        CloseHistory = 4,
        /// <summary>
        /// These names reuse values 0 to 4, so Buy, Long and OC_OPEN all read as Open, and Sell,
        /// Short and Cover all read as Close.
        /// </summary>
        Buy = Open,
        Long = Open,
        EnOpen = Open,
        OPEN = Open,
        OC_OPEN = Open,
        NoCover = Open,
        Sell = Close,
        Short = Close,
        CLOSE = Close,
        CloseOut = Close,
        Cover = Close,
        平仓 = Close,
        Flat = Close,
        OC_CLOSE = Close,
        CLOSE_TODAY = CloseToday,
        CLOSETODAY = CloseToday,
        CloseYDNew = CloseHistory,
    }
}
