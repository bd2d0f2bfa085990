/*
 * Starting price source: previous close, open, previous settlement, 5- or 10-minute average, 5- or
 * 10-day average, or any entered value.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 初始价
    /// </summary>
    public enum InitPrice
    {
        [Description("昨收盘")]
        PreClosePrice,
        [Description("开盘价")]
        OpenPrice,
        /// <summary>
        /// Its Description names the previous settlement price.
        /// </summary>
        [Description("昨结价")]
        Algorithm,
        [Description("5分钟均价")]
        AvgFiveMinute,
        [Description("10分钟均价")]
        AvgTenMinute,
        [Description("5日均价")]
        AvgFiveDay,
        [Description("10日均价")]
        AvgTenDay,
        [Description("任意值")]
        OtherValue
    }
}
