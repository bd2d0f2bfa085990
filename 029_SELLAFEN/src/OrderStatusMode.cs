/*
 * Order placement state: resting, not placed or withdrawn.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum OrderStatusMode
    {
        [Description("挂单")]
        PendingOrder,
        [Description("未挂")]
        UnPendingOrder,
        [Description("撤单")]
        Withdraw
    }
}
