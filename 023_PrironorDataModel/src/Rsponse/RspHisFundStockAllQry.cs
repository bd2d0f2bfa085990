namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 历史委托
    /// </summary>
    public class RspHisFundStockAllQry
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
        /// 发生日期	
        /// </summary>
        public int DateBack { get; set; }
        /// <summary>
        /// 成交数量	
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 股票代码	
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 股票名称	
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 资金账户	
        /// </summary>
        public string StockAccount { get; set; }
        /// <summary>
        /// 成交金额	
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 标准佣金	
        /// </summary>
        public double StandardFare0 { get; set; }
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
        /// 成交数量	
        /// </summary>
        public int BusinessFlag { get; set; }
        /// <summary>
        /// 业务类别					
        /// </summary>
        public string BusinessName { get; set; }
        /// <summary>
        /// 成交价格	
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 本次余额	
        /// </summary>
        public double PostBalance { get; set; }
        /// <summary>
        /// 交易所类型	
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 发生数量	
        /// </summary>
        public int OccurAmount { get; set; }
        /// <summary>
        /// 发生金额	
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        /// 币种	
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 银行编码
        /// </summary>
        public string BankNo { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托号	
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 成交序号			
        /// </summary>
        public int BusinessNo { get; set; }
        /// <summary>
        /// 申报时间			
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 成交时间			
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 备注				
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 返回数据集				
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 成交识号
        /// </summary>
        public string BusinessId { get; set; }
    }
}
