namespace SELLAFEN.Common
{
    using System.ComponentModel;

    /// <summary>
    /// Distinguishes automatic from manual arbitrage trades.
    /// </summary>
    public enum ArbitrageTradeCategoriesEnum
    {
        [Description("自动交易")]
        AutoTrading,
        [Description("手动交易")]
        ManualTrading,
        // Names other SELLAFEN parts use for these values.
        Automatic = AutoTrading,
        Manual = ManualTrading,
    }
}
