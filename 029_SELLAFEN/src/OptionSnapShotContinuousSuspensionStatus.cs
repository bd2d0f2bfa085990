/*
 * Continuous suspension flag; ContinuousSuspension is 0, so the default value means suspended.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 合约是否连续停牌
    /// </summary>
    public enum OptionSnapShotContinuousSuspensionStatus
    {
        [Description("连续停牌")]
        ContinuousSuspension,
        [Description("非连续停牌")]
        NonContinuousSuspension
    }
}
