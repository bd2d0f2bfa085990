namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 报单错误类型
    /// </summary>
    public enum OrderErrorType
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = '0',

        /// <summary>
        /// 系统错误
        /// </summary>
        SystemError = '1',

        /// <summary>
        /// 发送失败
        /// </summary>
        SendFailed = '2',

        /// <summary>
        /// 检查错误 / 正常应答 / 预冻结错误 (the command engine's order-answer kinds)
        /// </summary>
        Check = '3',
        Cancel = '4',
        Preempt = '5',
    }
}
