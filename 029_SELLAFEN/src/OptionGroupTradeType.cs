/*
 * How an option group trade starts: manual or automatic, each forward or reversed, numbered 1 to
 * 4.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionGroupTradeType
    {
        [Description("手动")]
        CustomTrade = 1,
        [Description("自动")]
        AutoTrade = 2,
        [Description("手动反向")]
        CustomReverse = 3,
        [Description("自动反向")]
        AutoReverse = 4,
        // Names other SELLAFEN parts use for these values.
        PacketARBEntrust = 5,
        PriceConditionMonitorType = 6,
        Underlying = 7,
        ComType = 8,
        /// <summary>
        /// Values 5 to 8 above are new kinds; Manual and IndependentTrade equal CustomTrade, Auto
        /// equals AutoTrade, ReversalType equals CustomReverse.
        /// </summary>
        Manual = CustomTrade,
        IndependentTrade = CustomTrade,
        Auto = AutoTrade,
        ReversalType = CustomReverse,
    }
}
