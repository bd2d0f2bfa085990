/*
 * Benchmark reference: none, previous close or open price, valued 0 to 2.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 基准参考
    /// </summary>
    public enum RelativeAimType
    {
        [Description("无")]
        Non,
        [Description("昨收盘")]
        PreClosePrice,
        [Description("开盘价")]
        OpenPrice
    }
}
