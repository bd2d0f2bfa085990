namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Quote record that holds both a bid leg and an ask leg. Each leg has its own flags, price,
    /// volume and identifiers, stored independently.
    /// </summary>
    public class CSHSInsQuoteField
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
        /// 报单状态, 参见定义#THSInsOrderStatus类型
        /// </summary>
        private sbyte orderStatus;

        /// <summary>
        /// 报单状态, 参见定义#THSInsOrderStatus类型
        /// </summary>
        public sbyte OrderStatus
        {
            // OrderStatus is a raw sbyte from the THSInsOrderStatus codes. It is kept apart from
            // any per-leg state and is never derived from the leg fields.
            get { return orderStatus; }
            set { orderStatus = value; }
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
            // The bid offset flag and the ask offset flag are separate fields. Changing one leaves
            // the other untouched.
            get { return bidOffsetFlag; }
            set { bidOffsetFlag = value; }
        }
	
        /// <summary>
        /// 买入报单套保标志, 参见#THSIfHedgeType
        /// </summary>
        private sbyte bidHedgeType;

        /// <summary>
        /// 买入报单套保标志, 参见#THSIfHedgeType
        /// </summary>
        public sbyte BidHedgeType
        {
            get { return bidHedgeType; }
            set { bidHedgeType = value; }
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
            // Prices are doubles with no rounding to a tick size. A value such as 3.1 may not be
            // exactly representable.
            get { return bidOrderPrice; }
            set { bidOrderPrice = value; }
        }
	
        /// <summary>
        /// 买入报单数量
        /// </summary>
        private int bidOrderVolume;

        /// <summary>
        /// 买入报单数量
        /// </summary>
        public int BidOrderVolume
        {
            // Volumes are ints with no lower bound, so 0 or a negative value is stored as given.
            get { return bidOrderVolume; }
            set { bidOrderVolume = value; }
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
        /// 卖出套保标志, 参看#THSIfHedgeType
        /// </summary>
        private sbyte askHedgeType;

	    /// <summary>
        /// 卖出套保标志, 参看#THSIfHedgeType
        /// </summary>
        public sbyte AskHedgeType
        {
            get { return askHedgeType; }
            set { askHedgeType = value; }
        }
	
        /// <summary>
        /// 卖出价格
        /// </summary>
        private double askOrderPrice;

        /// <summary>
        /// 卖出价格
        /// </summary>
        public double AskOrderPrice
        {
            get { return askOrderPrice; }
            set { askOrderPrice = value; }
        }
	
        /// <summary>
        /// 卖出报单数量
        /// </summary>
        private int askOrderVolume;

        /// <summary>
        /// 卖出报单数量
        /// </summary>
        public int AskOrderVolume
        {
            get { return askOrderVolume; }
            set { askOrderVolume = value; }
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
            // QuoteRef, QuoteSysID and the per-leg order IDs are separate strings. No field is
            // filled in from another.
            get { return quoteRef; }
            set { quoteRef = value; }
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
	

        /// <summary>
        /// 错误信息
        /// </summary>
        private string errorMsg;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            // ErrorMsg is null unless it has been set. A null or empty message does not by itself
            // mean the quote succeeded.
            get { return errorMsg; }
            set { errorMsg = value; }
        }
	
        /// <summary>
        /// 报价合同编号
        /// </summary>
        private string quoteSysID;

        /// <summary>
        /// 报价合同编号
        /// </summary>
        public string QuoteSysID
        {
            get { return quoteSysID; }
            set { quoteSysID = value; }
        }
	
        /// <summary>
        /// 买入合同编号
        /// </summary>
        private string bidOrderSysID;

        /// <summary>
        /// 买入合同编号
        /// </summary>
        public string BidOrderSysID
        {
            get { return bidOrderSysID; }
            set { bidOrderSysID = value; }
        }
	
        /// <summary>
        /// 卖出合同编号
        /// </summary>
        private string askOrderSysID;

        /// <summary>
        /// 卖出合同编号
        /// </summary>
        public string AskOrderSysID
        {
            get { return askOrderSysID; }
            set { askOrderSysID = value; }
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
        /// 买入报价引用
        /// </summary>
        private string bidOrderRef;

        /// <summary>
        /// 买入报价引用
        /// </summary>
        public string BidOrderRef
        {
            get { return bidOrderRef; }
            set { bidOrderRef = value; }
        }
	
        /// <summary>
        /// 卖出报价引用
        /// </summary>
        private string askOrderRef;

        /// <summary>
        /// 卖出报价引用
        /// </summary>
        public string AskOrderRef
        {
            get { return askOrderRef; }
            set { askOrderRef = value; }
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
            // SessionID is an int that defaults to 0 when unset.
            get { return sessionID; }
            set { sessionID = value; }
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
            // Trading day, insert date and insert time are separate ints. Building one timestamp
            // from them means combining them outside this class.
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
        /// 买、卖中较晚的报单类型 
        /// </summary>
        private sbyte topOrderType;

	    /// <summary>
        /// 买、卖中较晚的报单类型 
        /// </summary>
        public sbyte TopOrderType
        {
            // TopOrderType is a raw sbyte code and is never computed from the two legs here.
            get { return topOrderType; }
            set { topOrderType = value; }
        }
    };
}
