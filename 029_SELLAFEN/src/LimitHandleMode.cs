/*
 * Limit-up and limit-down handling; Syntropy blocks selling at limit up and buying at limit down,
 * and Reversal does the opposite.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 涨跌停处理方式
    /// </summary>
    public enum LimitHandleMode
    {
        [Description("无")]
        None,
        [Description("涨跌停不委托")]
        Stop,
        [Description("涨停不卖，跌停不买")]
        Syntropy,
        [Description("涨停不买，跌停不卖")]
        Reversal
    }
}
