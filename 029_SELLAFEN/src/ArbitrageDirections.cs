/*
 * Forward versus reverse arbitrage, valued 0 and 1 in declaration order.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 单合约交易方向
    /// </summary>
    public enum ArbitrageDirections
    {
        [Description("正向套利")]
        Arbitrage,
        [Description("反向套利")]
        AntiArbitrage
    }
}
