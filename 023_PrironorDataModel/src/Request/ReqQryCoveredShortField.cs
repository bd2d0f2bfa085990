namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 可用备兑卖出量查询请求
    /// </summary>
    public class ReqQryCoveredShortField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
