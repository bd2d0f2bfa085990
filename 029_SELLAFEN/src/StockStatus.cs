/*
 * Stock trading state with Default, shown as normal, at 0; the numbers differ from
 * SecurityStatusEnum, so casting between the two does not map states.
 */
namespace SELLAFEN
{
    using System.ComponentModel;

    public enum StockStatus
    {
        [Description("正常")]
        Default = 0,
        [Description("停牌")]
        Suspended = 1,
        [Description("涨停")]
        LimitUp = 2,
        [Description("跌停")]
        LimitDown = 3
    }
}
