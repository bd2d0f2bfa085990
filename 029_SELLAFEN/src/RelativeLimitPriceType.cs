/*
 * Base price for relative limits: none, previous close, open or market average; the first three
 * values match RelativeAimType.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 基准价类型
    /// </summary>
    public enum RelativeLimitPriceType
    {
        [Description("无")]
        Non,
        [Description("昨收盘")]
        PreClosePrice,
        [Description("开盘价")]
        OpenPrice,
        [Description("市场均价")]
        AveragePrice
    }
}
