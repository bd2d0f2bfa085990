namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a quote cancel request. QuoteBrokerID is an int here but a string in
    /// RspQuoteInsert, so the two cannot be compared directly without converting one of them.
    /// </summary>
    public class RspQuoteAction
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 报价经纪公司代码
        /// </summary>
        public int QuoteBrokerID { get; set; }
        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteRef { get; set; }
        /// <summary>
        /// 前置编号
        /// </summary>
        public int SessionID { get; set; }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime { get; set; }
        /// <summary>
        /// 报价状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 撤销报价编号
        /// </summary>
        public string QuoteActionRef { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string AccountID { get; set; }
    }
}
