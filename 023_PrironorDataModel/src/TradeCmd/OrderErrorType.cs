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
    }
}
