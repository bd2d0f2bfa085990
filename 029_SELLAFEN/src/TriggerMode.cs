namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Pattern for spreading triggered orders: even, martingale, pyramid or inverted pyramid, with
    /// explicit values 0 to 3.
    /// </summary>
    public enum TriggerMode
    {
        [Description("平均触发")]
        AvgTrigger = 0,
        [Description("马丁格尔策略")]
        MartinGelStrategyTrigger = 1,
        [Description("金字塔下单")]
        PyramidTrigger = 2,
        [Description("倒金字塔下单")]
        InvertedPyramidTrigger = 3
    }
}
