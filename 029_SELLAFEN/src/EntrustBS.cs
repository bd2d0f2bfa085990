using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 委托方向
    /// </summary>
    public enum EntrustBS
    {
        /// <summary>
        /// Buy is 0 and Sell is 1.
        /// </summary>
        [Description("买入")]
        Buy,
        [Description("卖出")]
        Sell,
        // Names other SELLAFEN parts use for these values.
        BUY = Buy,
        EntrustBuy = Buy,
        买入 = Buy,
        买 = Buy,
        Bid = Buy,
        ES_BUY = Buy,
        BID = Buy,
        SELL = Sell,
        EntrustSell = Sell,
        卖 = Sell,
        Ask = Sell,
        卖出 = Sell,
        ASK = Sell,
        ES_SELL = Sell,
    }
}
