/*
 * Limit price reference: 5, 10 or 20-minute volatility (0–2), 5, 10 or 20-day volatility (3–5),
 * then further choices.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 限价类型
    /// </summary>
    public enum LimitMode
    {
        [Description("5分钟波动率")]
        FiveMinuteVolatility,
        [Description("10分钟波动率")]
        TenMinuteVolatility,
        [Description("20分钟波动率")]
        TwentyMinuteVolatility,
        [Description("5日波动率")]
        FiveDayVolatility,
        [Description("10日波动率")]
        TenDayVolatility,
        [Description("20日波动率")]
        TwentyDayVolatility,
        /// <summary>
        /// ATR, the day's high and the day's low take values 6 to 8, and OtherValue, an entered
        /// price, is 9.
        /// </summary>
        [Description("ATR")]
        ATR,
        [Description("当日最高价")]
        HIGH,
        [Description("当日最低价")]
        LOW,
        [Description("任意输入")]
        OtherValue
    }
}
