namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Historical order row in stock-style fields. EntrustAmount should cover BusinessAmount plus
    /// WithdrawAmount when an order has been filled in part and the rest cancelled. Dates and times
    /// are ints, not DateTime.
    /// </summary>
    public class RspHisEntrust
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
        /// 委托日期			
        /// </summary>
        public int EntrustDate { get; set; }
        /// <summary>
        /// 委托时间			
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 委托号		
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 资金账户		
        /// </summary>
        public string StockAccount { get; set; }
        /// <summary>
        /// 股票代码		
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 股票名称		
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托价格		
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 成交价格		
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 委托数量		
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 成交金额		
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 成交数量		
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 撤单数量		
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// 委托类型					
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托属性				
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// 委托状态					
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 撤单原因				
        /// </summary>
        public string CancelInfo { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
    }
}
