/*
 * Auto-monitoring state: none (0), group 1, group 2 or monitor (3).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OptionGroupAutoMonitorStatus
    {
        [Description("未监控")]
        None = 0,
        [Description("组合1")]
        Group1 = 1,
        [Description("组合2")]
        Group2 = 2,
        [Description("监控")]
        Monitor = 3
    }
}
