using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 交易方向
    /// </summary>
    public enum FuturesPositionDirection
    {
        /// <summary>
        /// Same first three members as FuturesDirection, without exercise.
        /// </summary>
        [Description("开仓")]
        Open,
        [Description("平仓")]
        Close,
        [Description("平今")]
        CloseToday,
        // Names other SELLAFEN parts use for these values.
        None = 3,
        Long = Open,
        Short = Close,
    }
}
