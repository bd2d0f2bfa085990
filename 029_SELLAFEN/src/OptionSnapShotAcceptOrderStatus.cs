/*
 * Whether the contract accepts new orders in the current session: Refused is 0, Accept is 1.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 期权品种合约是否接受现货新订单申报
    /// </summary>
    public enum OptionSnapShotAcceptOrderStatus
    {
        [Description("当前时段不接受进行新订单申报")]
        Refused,
        [Description("当前时段可接受进行新订单申报")]
        Accept
    }
}
