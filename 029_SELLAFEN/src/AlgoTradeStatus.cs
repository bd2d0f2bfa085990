using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 算法执行状态
    /// </summary>
    public enum AlgoTradeStatus
    {
        /// <summary>
        /// Members have implicit values 0 to 5 in declaration order; the Description text is the
        /// display label.
        /// </summary>
        [Description("未启动")]
        UnStart,
        [Description("正常")]
        Default,
        [Description("正在执行")]
        Running,
        [Description("结束")]
        Stop,
        [Description("暂停")]
        Suspend,
        [Description("终止")]
        End,
        // Names other SELLAFEN parts use for these values.
        异常 = 6,
        Run = Running,
        监控中 = Running,
        停止 = Stop,
        监控结束 = End,
        Wait = UnStart,
    }
}
