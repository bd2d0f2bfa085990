namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报价删除或修改请求
    /// </summary>
    public class ReqQuoteAction
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID { get; set; }

        /// <summary>
        /// 报价经纪公司代码
        /// </summary>
        public int QuoteBrokerID { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        /// 报价引用
        /// </summary>
        public string QuoteRef { get; set; }

        /// <summary>
        /// 报价操作引用
        /// </summary>
        public string QuoteActionRef { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
    }
}
