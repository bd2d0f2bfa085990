namespace Prironor.DataModel.Request
{
    /// <summary>
    ///  报价提交请求
    /// </summary>
    public class ReqQuoteInsert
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
        /// 资金账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 买开平标志 
        /// </summary>
        public char BidOffsetFlag { get; set; }
        /// <summary>
        /// 买投机套保标志 
        /// </summary>
        public char BidHedgeType { get; set; }
        /// <summary>
        /// 买报价价格 
        /// </summary>
        public double BidOrderPrice { get; set; }
        /// <summary>
        ///  买报价数量 
        /// </summary>
        public int BidOrderVolume { get; set; }
        /// <summary>
        /// 买报价引用 
        /// </summary>
        public string BidOrderRef { get; set; }
        /// <summary>
        /// 卖开平标志 
        /// </summary>
        public char AskOffsetFlag { get; set; }
        /// <summary>
        /// 卖投机套保标志 
        /// </summary>
        public char AskHedgeType { get; set; }
        /// <summary>
        /// 卖报价价格 
        /// </summary>
        public double AskOrderPrice { get; set; }
        /// <summary>
        /// 卖报价数量 
        /// </summary>
        public int AskOrderVolume { get; set; }
        /// <summary>
        /// 卖报价引用 
        /// </summary>
        public string AskOrderRef { get; set; }
        /// <summary>
        ///  询价编号 
        /// </summary>
        public string InquiryId { get; set; }
        /// <summary>
        /// 询价系统编号 
        /// </summary>
        public string ForQuoteSysID { get; set; }
        /// <summary>
        /// 交易场合
        /// 1-交易场所；2-柜台
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        ///  报价用户代码 
        /// </summary>
        public string QuoteReference { get; set; }
    }
}
