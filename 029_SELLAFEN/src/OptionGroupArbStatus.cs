/*
 * Option group arbitrage state, numbered from 1: running, finished, error, reversed.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionGroupArbStatus
    {
        [Description("未完成")]
        Run = 1,
        [Description("已完成")]
        Finished = 2,
        [Description("异常")]
        Error = 3,
        [Description("已反向")]
        Reversed = 4,
        // Names other SELLAFEN parts use for these values.
        All = 5,
        WaitTrade = 6,
        Hold = 7,
        Cancel = 8,
        /// <summary>
        /// All, WaitTrade, Hold and Cancel hold new values 5 to 8; names from here alias 1 to 3, so
        /// no member is 0 and default(OptionGroupArbStatus) has no name.
        /// </summary>
        Complete = Finished,
        Completed = Finished,
        Done = Finished,
        Failed = Error,
        Failing = Error,
        Doing = Run,
        Arbing = Run,
    }
}
