using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 期权盘口
    /// </summary>
    public enum FutureHandicap
    {
        /// <summary>
        /// The latest price is 0, then the first ask level and the first bid level.
        /// </summary>
        [Description("最新价")]
        LastPrice,
        [Description("卖一价")]
        SellPrice1,
        [Description("买一价")]
        BuyPrice1,
        // Names other SELLAFEN parts use for these values.
        Sell2 = 3,
        Buy1Price = BuyPrice1,
        Bid1 = BuyPrice1,
        Buy1 = BuyPrice1,
        Sell1Price = SellPrice1,
        Ask1 = SellPrice1,
    }
}
