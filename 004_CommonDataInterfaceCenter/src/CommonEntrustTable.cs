namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Row of an order list. EntrustNo is an int here but a string in the order return types, so
    /// matching the two needs a conversion.
    /// </summary>
    public class CommonEntrustTable
    {
        /// <summary>
        /// 委托合同号
        /// </summary>
        public int EntrustNo;

        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 交易账户
        /// </summary>
        public string FundAccount;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string OptionCode;

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode;

        /// <summary>
        /// 委托买卖
        /// </summary>
        public char EntrustBs;

        /// <summary>
        /// 开平标志
        /// 决定了holdType 
        /// </summary>
        public char EntrustOc;

        /// <summary>
        /// 备兑标志
        /// </summary>
        public char CoveredFlag;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double OptEntrustPrice;

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount;

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount;

        /// <summary>
        /// 成交均价
        /// </summary>
        public double OptBusinessPrice;

        /// <summary>
        /// 成交均价
        /// </summary>
        public double OptBusinessAvgPrice;

        /// <summary>
        /// 申报合同号
        /// </summary>
        public int ReportNo;

        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType;

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus;

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime;

        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate;

        /// <summary>
        /// 合约名称
        /// </summary>
        public string OptionName;

        /// <summary>
        /// 撤消原因
        /// </summary>
        public string CancelInfo;

        /// <summary>
        /// 撤消数量
        /// </summary>
        public int WithdrawAmount;

        /// <summary>
        /// 是否有撤消标识
        /// </summary>
        public char WithdrawFlag;

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference;



    }
}
