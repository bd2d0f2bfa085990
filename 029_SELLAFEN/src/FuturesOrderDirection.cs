/*
 * Single-contract order preference: open, close first, or close today's position first.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 单合约优先设置
    /// </summary>
    public enum FuturesOrderDirection
    {
        [Description("开仓")]
        Open,
        [Description("优先平仓")]
        PriorClose,
        [Description("优先平今")]
        PriorCloseToday
    }
}
