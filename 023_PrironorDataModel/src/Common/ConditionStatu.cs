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
        NotTrigg = 6,
        Parpare = 7,
        Ready = 8,
        Send = 9,
        Stop = stop,
        Trigged = trigged,
        Triggered = trigged,
        UnSubmit = 10,
        Untriggered = 11,
        Wait = 12,
        Waiting = 13,
        编辑中 = 14,
    }
}
