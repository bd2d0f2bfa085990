namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Historical fill or flow row. SerialNo is the row number, not a quantity. CurrTime is the
    /// time of the query, not the time of the fill. Fare0 to Farex are the fees the client is
    /// charged, while the ExchangeFare fields are the fees charged by the exchange, so summing both
    /// sets counts fees twice. ClearFare0 is a double even though its label reads like a code.
    /// </summary>
    public class RspHisRealtime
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
        public int InitDate { get; set; }
        /// <summary>
        /// 发生数量	
        /// </summary>
        public int SerialNo { get; set; }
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
        /// 成交价格	
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 成交时间			
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交状态	
        /// </summary>
        public char BusinessStatus { get; set; }
        /// <summary>
        /// 成交次数			
        /// </summary>
        public int BusinessTimes { get; set; }
        /// <summary>
        /// 委托号	
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 成交金额	
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 成交数量	
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 发生数量	
        /// </summary>
        public int OccurAmount { get; set; }
        /// <summary>
        /// 发生金额	
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        /// 本次余额	
        /// </summary>
        public double PostBalance { get; set; }
        /// <summary>
        /// 本次数量	
        /// </summary>
        public int PostAmount { get; set; }
        /// <summary>
        /// 印花税	
        /// </summary>
        public double Fare0 { get; set; }
        /// <summary>
        /// 过户费	
        /// </summary>
        public double Fare1 { get; set; }
        /// <summary>
        /// 交易费	
        /// </summary>
        public double Fare2 { get; set; }
        /// <summary>
        /// 其它费	
        /// </summary>
        public double Fare3 { get; set; }
        /// <summary>
        /// 附加费	
        /// </summary>
        public double Farex { get; set; }
        /// <summary>
        /// 备注				
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 申请序号				
        /// </summary>
        public int ReportNo { get; set; }
        /// <summary>
        /// 兑换汇率	
        /// </summary>
        public double ExchangeRate { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 合约代码			
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 成交识号			
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 交易所费用	
        /// </summary>
        public double ExchangeFare { get; set; }
        /// <summary>
        /// 印花税	
        /// </summary>
        public double ExchangeFare0 { get; set; }
        /// <summary>
        /// 过户费	
        /// </summary>
        public double ExchangeFare1 { get; set; }
        /// <summary>
        /// 交易费	
        /// </summary>
        public double ExchangeFare2 { get; set; }
        /// <summary>
        /// 其它费	
        /// </summary>
        public double ExchangeFare3 { get; set; }
        /// <summary>
        /// 附加费	
        /// </summary>
        public double ExchangeFare4 { get; set; }
        /// <summary>
        /// 配股手续费	
        /// </summary>
        public double ExchangeFare5 { get; set; }
        /// <summary>
        /// 分红手续费				
        /// </summary>
        public double ExchangeFare6 { get; set; }
        /// <summary>
        /// 附加费	
        /// </summary>
        public double ExchangeFarex { get; set; }
        /// <summary>
        /// 清算组成员编码	
        /// </summary>
        public double ClearFare0 { get; set; }
        /// <summary>
        /// 标准佣金		
        /// </summary>
        public double StandardFare0 { get; set; }
        /// <summary>
        /// 当前时间
        /// </summary>
        public int CurrTime { get; set; }
    }
}
