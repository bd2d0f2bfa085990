namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Follow-up process, for example a stop loss; None is 2, so the default value 0 means
    /// StopLoss.
    /// </summary>
    public enum ThroughProcess
    {
        [Description("止损")]
        StopLoss,
        [Description("反向趋势交易")]
        ReverseTrendTrade,
        [Description("无")]
        None
    }
}
