/*
 * Benchmark for judging execution: market average price, or theoretical TWAP or VWAP.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 基准参考
    /// </summary>
    public enum CompRefType
    {
        [Description("市场均价")]
        AverageMarketPrice,
        [Description("理论Twap")]
        TheoryTwap,
        [Description("理论Vwap")]
        TheoryVwap
    }
}
