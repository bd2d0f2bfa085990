using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Descriptions give labels; Creat is 3, so numeric order is not lifecycle order.
    /// </summary>
    public enum ConditionStatu
    {
        [Description("运行")]
        run = 0,
        [Description("停止")]
        stop = 1,
        [Description("已触发")]
        trigged = 2,
        [Description("创建")]
        Creat = 3,
        // Names other callers use; a name that means an existing value shares it.
        Finished = 4,
        Needtrigger = 5,
        NotTrigg = run,
        Parpare = 7,
        Ready = run,
        Send = Creat,
        Stop = stop,
        Trigged = trigged,
        Triggered = trigged,
        UnSubmit = run,
        Untriggered = run,
        Wait = 12,
        Waiting = stop,
        编辑中 = Creat,
    }
}
