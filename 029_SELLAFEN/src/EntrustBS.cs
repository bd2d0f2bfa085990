using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 委托方向
    /// </summary>
    public enum EntrustBS
    {
        /// <summary>
        /// Buy is 0 and Sell is 1.
        /// </summary>
        [Description("买入")]
        Buy,
        [Description("卖出")]
        Sell
    }
}
