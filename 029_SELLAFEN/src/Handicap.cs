/*
 * Stock book price choice: latest price (0), ask levels five down to one (1–5), then bid levels
 * one to five (6–10).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 股票盘口
    /// </summary>
    public enum Handicap
    {
        [Description("最新价")]
        LastPrice,
        [Description("卖五价")]
        SellPrice5,
        [Description("卖四价")]
        SellPrice4,
        [Description("卖三价")]
        SellPrice3,
        [Description("卖二价")]
        SellPrice2,
        [Description("卖一价")]
        SellPrice1,
        [Description("买一价")]
        BuyPrice1,
        [Description("买二价")]
        BuyPrice2,
        [Description("买三价")]
        BuyPrice3,
        [Description("买四价")]
        BuyPrice4,
        [Description("买五价")]
        BuyPrice5,
        // Names other SELLAFEN parts use for these values.
        SellSix = 11,
        FiveHand = 12,
        TenHand = 13,
        /// <summary>
        /// From here names only alias existing levels: SellFuture1 and BuyFuture1 are 5 and 6, Bid5
        /// and BuyFive are 10, and Ask5 is 1.
        /// </summary>
        SellFuture1 = SellPrice1,
        BuyFuture1 = BuyPrice1,
        Bid5 = BuyPrice5,
        BuyFive = BuyPrice5,
        Ask5 = SellPrice5,
    }
}
