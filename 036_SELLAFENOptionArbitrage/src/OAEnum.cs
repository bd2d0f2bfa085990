/*
 * Declares the shared vocabulary of the option arbitrage code: a run status with Chinese display
 * text in Description attributes, callback signatures for trade-sum, calculation-finished,
 * option-class, option-code and subject-code notifications, and two sets of event numbers for
 * trade and option-class events.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Error is set to -1, so it stays apart from the non-negative Stopped, Running and Completed
    /// values.
    /// </summary>
    public enum OAStatus
    {
        /// <summary>
        /// 已经中止
        /// </summary>
        [Description("已停止")]
        Stopped = 0,
        /// <summary>
        /// 运行中
        /// </summary>
        [Description("运行中")]
        Running = 1,
        /// <summary>
        /// 已完成
        /// </summary>
        [Description("已完成")]
        Completed = 2,
        /// <summary>
        /// 异常
        /// </summary>
        [Description("异常")]
        Error = -1
    }

    public delegate void OnAddGroupTradeSumEventHandler(OAGroupTradeSum tradeSum);
    public delegate void OnOptionCalcFinishedEventHandler();
    public delegate void OnOptionClassChangeEventHandler(object sender, OAOptionClass optionClass);
    public delegate void OnOptionCodeUpdateEventHandler(OAOptionCode sender);
    public delegate void OnSubjectCodeUpdateEventHandler(OASubjectCode sender);
    public enum OptioTradeEventNo
    {
        /// <summary>
        /// Numbering starts at 1 and each later member is one higher, so 0 is not a named value
        /// here.
        /// </summary>
        EVENTNO_DOCLOSEENTRUST = 1,
        EVENTNO_DOOPENENTRUST,
        EVENTNO_ONFUTURETURN,
        EVENTNO_ONSTOCKRETURN,
        EVENTNO_ONSTOCKOPTIONRETURN,
        EVENTNO_ONCE
    }
    public enum OptionClassEventNo
    {
        /// <summary>
        /// Also starts at 1, running up to 6 for EVENTNO_OPTIONARBITRAGE.
        /// </summary>
        EVENTNO_SNAPSHOT = 1,
        EVENTNO_OPTIONHOLDUPDATE,
        EVENTNO_OPTIONHANGUPDATE,
        EVENTNO_OPTIONHOLDSUMMARY,
        EVENTNO_OPTIONHANGSUMMARY,
        EVENTNO_OPTIONARBITRAGE
    }
}
