namespace Prironor.Plugin.TradeCmd.Model
{
    /// <summary>
    /// 委托类型
    /// </summary>
    public enum OrderKind
    {
        /// <summary>
        /// 普通委托
        /// </summary>
        Common = 0,

        /// <summary>
        /// 策略委托
        /// </summary>
        Strategy = 1,

        /// <summary>A sent order shown with its entrust status: the same value as Common.</summary>
        DispSend = Common,
    }
}
