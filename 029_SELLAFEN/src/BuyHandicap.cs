/*
 * Bid levels one to five, valued 0 to 4, so a member's value plus one gives its book level.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 买入价格
    /// </summary>
    public enum BuyHandicap
    {
        [Description("买一价")]
        BuyPrice1,
        [Description("买二价")]
        BuyPrice2,
        [Description("买三价")]
        BuyPrice3,
        [Description("买四价")]
        BuyPrice4,
        [Description("买五价")]
        BuyPrice5
    }
}
