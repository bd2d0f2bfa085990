/*
 * Ask levels one to five, valued 0 to 4; unlike Handicap, it has no latest-price choice.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 卖出价格
    /// </summary>
    public enum SellHandicap
    {
        [Description("卖一价")]
        SellPrice1,
        [Description("卖二价")]
        SellPrice2,
        [Description("卖三价")]
        SellPrice3,
        [Description("卖四价")]
        SellPrice4,
        [Description("卖五价")]
        SellPrice5
    }
}
