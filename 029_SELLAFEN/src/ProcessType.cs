/*
 * On a trading halt, either move the end time later or keep the original schedule.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 交易中止处理类型
    /// </summary>
    public enum ProcessType
    {
        [Description("将结束的时间往后推移")]
        MoveEndTime,
        [Description("按照原定计划执行")]
        ExecuteOriginalPlan
    }
}
