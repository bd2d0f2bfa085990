using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 对冲方式
    /// </summary>
    public enum OptionHedgingMode
    {
        /// <summary>
        /// Hedging is either by a fixed band or on a time interval.
        /// </summary>
        [Description("固定带宽")]
        BandWidth = 0,
        [Description("时间间隔")]
        TimeInterval = 1,
        // Names other SELLAFEN parts use for these values.
        TradeMode = 2,
        BANDWIDTH = BandWidth,
        TIME = TimeInterval,
        TimingMode = TimeInterval,
    }
}
