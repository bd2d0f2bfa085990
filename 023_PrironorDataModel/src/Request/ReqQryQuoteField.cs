namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报价查询请求
    /// </summary>
    public class ReqQryQuoteField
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
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 报价查询类型，1所有，2已成交，3已撤单，4被拒绝
        /// </summary>
        public char QuoteQueryType { get; set; }

        /// <summary>
        /// 报价编码，输出字段增加 QuoteSysID 
        /// </summary>
        public string QuoteSysID { get; set; }
    }
}
