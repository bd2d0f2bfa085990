/*
 * Place orders ahead of time or only once triggered.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OrderMode
    {
        [Description("提前挂单")]
        BeforeOrder,
        [Description("触发挂单")]
        TriggerOrder
    }
}
