namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// Zero means success and every failure code is negative, so callers can test for any error
    /// with a check for a value below zero.
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// 无错误
        /// </summary>
        NO_ERR = 0,

        /// <summary>
        /// 错误：期权合约参数无效
        /// </summary>
        INVALID_OPTION_INFO = -1,

        /// <summary>
        /// 错误：期权价格无效
        /// </summary>
        INVALID_OPTION_PRICE = -2,

        /// <summary>
        /// 错误：期权合约状态为退市或者非交易状态
        /// </summary>
        INVALID_MATURITY_TIME = -3,
        /// <summary>
        /// 部分计算错误，可能是返回nan，或者计算诀窍方法失败
        /// </summary>
        CALCULATION_ERR = -4
    }
}
