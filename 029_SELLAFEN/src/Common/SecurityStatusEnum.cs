/*
 * Trading state of a security. Stop, LimitUp and LimitDown take 0 to 2, and Normal jumps to 10.
 */
namespace SELLAFEN.Common
{
    using System.ComponentModel;

    public enum SecurityStatusEnum
    {
        [Description("停牌")]
        Stop,
        [Description("涨停")]
        LimitUp,
        [Description("跌停")]
        LimitDown,
        [Description("正常")]
        Normal = 10
    }
}
