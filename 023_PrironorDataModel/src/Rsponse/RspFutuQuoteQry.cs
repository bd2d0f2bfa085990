namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Row from a quote query, with a buy side and a sell side. PositionStr is the cursor for the
    /// next page. ErrorMessage is the per-quote broker text and is separate from ErrorInfo, which
    /// is the reply status for the request. QuoteNo and the per-side entrust numbers are ints,
    /// while the references and confirm ids are strings.
    /// </summary>
    public class RspFutuQuoteQry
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
        /// 返回数据集		
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 报价编号			
        /// </summary>
        public int QuoteNo { get; set; }
        /// <summary>
        /// 营业部编码	
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资金账户	
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 期货帐户		
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 期货交易所类型		
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易代码			
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 报价状态					
        /// </summary>
        public char QuoteStatus { get; set; }
        /// <summary>
        /// 买开平仓类型
        /// </summary>
        public char BuyFuturesDirection { get; set; }
        /// <summary>
        /// 买投机套保标志
        /// </summary>
        public char BuyHedgeType { get; set; }
        /// <summary>
        /// 买报价价格			
        /// </summary>
        public double BuyQuotePrice { get; set; }
        /// <summary>
        /// 买报价数量
        /// </summary>
        public int BuyQuoteAmount { get; set; }
        /// <summary>
        /// 卖开平仓类型
        /// </summary>
        public char SellFuturesDirection { get; set; }
        /// <summary>
        /// 卖投机套保标志
        /// </summary>
        public char SellHedgeType { get; set; }
        /// <summary>
        /// 卖报价价格
        /// </summary>
        public double SellQuotePrice { get; set; }
        /// <summary>
        /// 卖报价数量
        /// </summary>
        public int SellQuoteAmount { get; set; }
        /// <summary>
        /// 用户报单引用
        /// </summary>
        public string QuoteReference { get; set; }
        /// <summary>
        /// 询价编号			
        /// </summary>
        public string InquiryId { get; set; }
        /// <summary>
        /// 对应的询价编号
        /// </summary>
        public string ForquoteConfirmId { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 委托确认编号 
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 卖方确认编号 
        /// </summary>
        public string QuoteConfirmId { get; set; }
        /// <summary>
        /// 买方确认编号 
        /// </summary>
        public string BuyConfirmId { get; set; }
        /// <summary>
        /// 卖方确认编号 
        /// </summary>
        public string SellConfirmId { get; set; }
        /// <summary>
        /// 买方报价编号			
        /// </summary>
        public int BuyEntrustNo { get; set; }
        /// <summary>
        /// 卖方报价编号			
        /// </summary>
        public int SellEntrustNo { get; set; }
        /// <summary>
        /// 买方报价编号引用
        /// </summary>
        public string BuyEntrustReference { get; set; }
        /// <summary>
        /// 卖方报价编号引用
        /// </summary>
        public string SellEntrustReference { get; set; }
    }
}
