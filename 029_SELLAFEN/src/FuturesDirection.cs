using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 期货操作
    /// </summary>
    public enum FuturesDirection
    {
        /// <summary>
        /// Exercise exists only here, not in FuturesPositionDirection.
        /// </summary>
        [Description("开仓")]
        Open,
        [Description("平仓")]
        Close,
        [Description("平今")]
        CloseToday,
        [Description("行权")]
        Exercise
    }
}
