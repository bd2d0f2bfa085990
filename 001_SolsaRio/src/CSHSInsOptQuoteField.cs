namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Option quote record with separate bid and ask legs. Each leg holds ordered, traded and
    /// cancelled volumes side by side.
    /// </summary>
    public class CSHSInsOptQuoteField
    {
        /// <summary>
        /// 客户的资金账号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户的资金账号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        /// <summary>
        /// 交易所的Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所的Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约的Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约的Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }

        /// <summary>
        /// 报价员编号
        /// </summary>
        private string quoteBrokerID;

        /// <summary>
        /// 报价员编号
        /// </summary>
        public string QuoteBrokerID
        {
            get { return quoteBrokerID; }
            set { quoteBrokerID = value; }
        }
	
        /// <summary>
        /// 买入开平标志, 参见#THSIfOffsetFlag
        /// </summary>
        private sbyte bidOffsetFlag;

        /// <summary>
        /// 买入开平标志, 参见#THSIfOffsetFlag
        /// </summary>
        public sbyte BidOffsetFlag
        {
            get { return bidOffsetFlag; }
            set { bidOffsetFlag = value; }
        }
	
        /// <summary>
        /// 买入价格
        /// </summary>
        private double bidOrderPrice;

        /// <summary>
        /// 买入价格
        /// </summary>
        public double BidOrderPrice
        {
            get { return bidOrderPrice; }
            set { bidOrderPrice = value; }
        }
	
        /// <summary>
        /// 买入报价数量
        /// </summary>
        private int bidOrderVolume;

        /// <summary>
        /// 买入报价数量
        /// </summary>
        public int BidOrderVolume
        {
            // Ordered, traded and cancelled volumes are not kept in step. For example, nothing
            // stops traded 3 plus cancelled 2 from exceeding ordered 4.
            get { return bidOrderVolume; }
            set { bidOrderVolume = value; }
        }
	
        /// <summary>
        /// 买入实际交易价格
        /// </summary>
        private double bidTradePrice;

        /// <summary>
        /// 买入实际交易价格
        /// </summary>
        public double BidTradePrice
        {
            // The trade price is stored apart from the order price. It may differ from the order
            // price or stay 0 when nothing has traded.
            get { return bidTradePrice; }
            set { bidTradePrice = value; }
        }
	
        /// <summary>
        /// 买入实际交易数量
        /// </summary>
        private int bidTradeVolume;

        /// <summary>
        /// 买入实际交易数量
        /// </summary>
        public int BidTradeVolume
        {
            get { return bidTradeVolume; }
            set { bidTradeVolume = value; }
        }
	
        /// <summary>
        /// 买入撤销报价数量
        /// </summary>
        private int bidCancelVolume;

        /// <summary>
        /// 买入撤销报价数量
        /// </summary>
        public int BidCancelVolume
        {
            get { return bidCancelVolume; }
            set { bidCancelVolume = value; }
        }
	
        /// <summary>
        /// 客户买入报单编号
        /// </summary>
        private string bidBrokerOrderID;

        /// <summary>
        /// 客户买入报单编号
        /// </summary>
        public string BidBrokerOrderID
        {
            get { return bidBrokerOrderID; }
            set { bidBrokerOrderID = value; }
        }
	
        /// <summary>
        /// 买入报价状态, 参见#THSInsOrderStatus类型定义
        /// </summary>
        private sbyte bidOrderStatus;

        /// <summary>
        /// 买入报价状态, 参见#THSInsOrderStatus类型定义
        /// </summary>
        public sbyte BidOrderStatus
        {
            // Each leg has its own status, and OrderStatus holds a third value. None of the three
            // is derived from the others.
            get { return bidOrderStatus; }
            set { bidOrderStatus = value; }
        }
	
        /// <summary>
        /// 卖出开平标志, 参看#THSIfOffsetFlag
        /// </summary>
        private sbyte askOffsetFlag;

        /// <summary>
        /// 卖出开平标志, 参看#THSIfOffsetFlag
        /// </summary>
        public sbyte AskOffsetFlag
        {
            get { return askOffsetFlag; }
            set { askOffsetFlag = value; }
        }

        /// <summary>
        /// 卖出报价价格
        /// </summary>
        private double askOrderPrice;

	    /// <summary>
        /// 卖出报价价格
        /// </summary>
        public double AskOrderPrice
        {
            get { return askOrderPrice; }
            set { askOrderPrice = value; }
        }
	
        /// <summary>
        /// 卖出报价数量
        /// </summary>
        private int askOrderVolume;

        /// <summary>
        /// 卖出报价数量
        /// </summary>
        public int AskOrderVolume
        {
            get { return askOrderVolume; }
            set { askOrderVolume = value; }
        }
	
        /// <summary>
        /// 卖出实际交易价格
        /// </summary>
        private double askTradePrice;

        /// <summary>
        /// 卖出实际交易价格
        /// </summary>
        public double AskTradePrice
        {
            get { return askTradePrice; }
            set { askTradePrice = value; }
        }
	
        /// <summary>
        /// 卖出实际交易数量
        /// </summary>
        private int askTradeVolume;

        /// <summary>
        /// 卖出实际交易数量
        /// </summary>
        public int AskTradeVolume
        {
            get { return askTradeVolume; }
            set { askTradeVolume = value; }
        }
	
        /// <summary>
        /// 卖出撤销报价数量
        /// </summary>
        private int askCancelVolume;

        /// <summary>
        /// 卖出撤销报价数量
        /// </summary>
        public int AskCancelVolume
        {
            get { return askCancelVolume; }
            set { askCancelVolume = value; }
        }
	
        /// <summary>
        /// 卖出报价状态,参见#THSInsOrderStatus类型定义
        /// </summary>
        private sbyte askOrderStatus;

        /// <summary>
        /// 卖出报价状态,参见#THSInsOrderStatus类型定义
        /// </summary>
        public sbyte AskOrderStatus
        {
            get { return askOrderStatus; }
            set { askOrderStatus = value; }
        }
	
        /// <summary>
        /// 客户卖出报单编号
        /// </summary>
        private string askBrokerOrderID;

        /// <summary>
        /// 客户卖出报单编号
        /// </summary>
        public string AskBrokerOrderID
        {
            get { return askBrokerOrderID; }
            set { askBrokerOrderID = value; }
        }
	
        /// <summary>
        /// 错误信息
        /// </summary>
        private string errorMsg;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            // ErrorMsg is null unless set.
            get { return errorMsg; }
            set { errorMsg = value; }
        }
	
        /// <summary>
        /// 交易日期
        /// </summary>
        private int tradingDay;

        /// <summary>
        /// 交易日期
        /// </summary>
        public int TradingDay
        {
            get { return tradingDay; }
            set { tradingDay = value; }
        }
	
        /// <summary>
        /// 合约提交日期
        /// </summary>
        private int insertDate;

        /// <summary>
        /// 合约提交日期
        /// </summary>
        public int InsertDate
        {
            get { return insertDate; }
            set { insertDate = value; }
        }
	
        /// <summary>
        /// 合约提交时间
        /// </summary>
        private int insertTime;

        /// <summary>
        /// 合约提交时间
        /// </summary>
        public int InsertTime
        {
            get { return insertTime; }
            set { insertTime = value; }
        }
	
        /// <summary>
        /// 交易所更新时间
        /// </summary>
        private int reportTime;

        /// <summary>
        /// 交易所更新时间
        /// </summary>
        public int ReportTime
        {
            get { return reportTime; }
            set { reportTime = value; }
        }
	
        /// <summary>
        /// 账户会话编号
        /// </summary>
        private int sessionID;

        /// <summary>
        /// 账户会话编号
        /// </summary>
        public int SessionID
        {
            get { return sessionID; }
            set { sessionID = value; }
        }
	
        /// <summary>
        /// 标的 合约编号
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的 合约编号
        /// </summary>
        public string UnderlyingInstrID
        {
            // UnderlyingInstrID is separate from InstrumentID and is not filled in from it.
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
	
        /// <summary>
        /// 报价编号
        /// </summary>
        private string quoteRef;

        /// <summary>
        /// 报价编号
        /// </summary>
        public string QuoteRef
        {
            get { return quoteRef; }
            set { quoteRef = value; }
        }
	
        /// <summary>
        /// 报价状态,参见#THSInsOrderStatus类型定义
        /// </summary>
        private sbyte orderStatus;

        /// <summary>
        /// 报价状态,参见#THSInsOrderStatus类型定义
        /// </summary>
        public sbyte OrderStatus
        {
            get { return orderStatus; }
            set { orderStatus = value; }
        }

        /// <summary>
        /// 对应报价单编号
        /// </summary>
        private string forQuoteSysID;

        /// <summary>
        /// 对应报价单编号
        /// </summary>
        public string ForQuoteSysID
        {
            get { return forQuoteSysID; }
            set { forQuoteSysID = value; }
        }
    };
}
