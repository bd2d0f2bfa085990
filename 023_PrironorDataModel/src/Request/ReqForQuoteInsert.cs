namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 询价
    /// </summary>
    public class ReqForQuoteInsert
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 报价用户号
        /// </summary>
        public string ForquoteReference { get; set; }
    }
}
