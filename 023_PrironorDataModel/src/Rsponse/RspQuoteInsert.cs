namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a two-sided quote insert. The bid and ask legs each carry their own order
    /// reference, system id, offset flag and hedge flag. The volumes are doubles even though
    /// RspFutuQuoteQry keeps quote amounts as ints.
    /// </summary>
    public class RspQuoteInsert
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
        /// 申买报单号
        /// </summary>
        public string BidOrderSysID { get; set; }
        /// <summary>
        /// 申买报单编号
        /// </summary>
        public string BidOrderRef { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char BidOffsetFlag { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char BidHedgeType { get; set; }
        /// <summary>
        /// 申买价格
        /// </summary>
        public double BidOrderPrice { get; set; }
        /// <summary>
        /// 申买数量
        /// </summary>
        public double BidOrderVolume { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char AskOffsetFlag { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char AskHedgeType { get; set; }
        /// <summary>
        /// 申卖价格
        /// </summary>
        public double AskOrderPrice { get; set; }
        /// <summary>
        /// 申卖数量
        /// </summary>
        public double AskOrderVolume { get; set; }
        /// <summary>
        /// 申卖报单号
        /// </summary>
        public string AskOrderSysID { get; set; }
        /// <summary>
        /// 申卖报单编号
        /// </summary>
        public string AskOrderRef { get; set; }
        /// <summary>
        /// 报价单引用
        /// </summary>
        public string QuoteRef { get; set; }
        /// <summary>
        /// 前置编号
        /// </summary>
        public int SessionID { get; set; }
        /// <summary>
        /// 报价经纪公司代码
        /// </summary>
        public string QuoteBrokerID { get; set; }
        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteSysID { get; set; }
        /// <summary>
        /// 被询价编号
        /// </summary>
        public string ForQuoteSysID { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime { get; set; }
        /// <summary>
        /// 报价状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 顶单类型
        /// </summary>
        public char TopOrderType { get; set; }
        /// <summary>
        /// 下单委托原因分类信息
        /// </summary>
        public string EntrustOccasion { get; set; }
    }
}
