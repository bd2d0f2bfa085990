/*
 * Arbitrage progress state, in which Finished is 0, so a default or unset value reads as Finished.
 */
namespace SELLAFEN.Common
{
    using System.ComponentModel;

    public enum ArbitrageStatusEnum
    {
        [Description("完成")]
        Finished,
        [Description("进行中")]
        Processing
    }
}
