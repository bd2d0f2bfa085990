namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 资金账号资金查询请求
    /// </summary>
    public class ReqQuoteQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get; set; }

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 报价编号
        /// </summary>
        public int QuoteNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 报价状态中(文)
        /// </summary>
        public string EnQuoteStatus { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }
}
