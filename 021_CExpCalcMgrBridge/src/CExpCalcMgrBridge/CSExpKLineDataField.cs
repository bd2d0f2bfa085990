namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 期权线图数据
    /// </summary>
    public class CSExpKLineDataField
    {
        /// <summary>
        /// 业务日期
        /// </summary>
        public string TradingDay { set; get; }

        /// <summary>
        /// 计算时间
        /// </summary>
        public int UpdateTime { set; get; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { set; get; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { set; get; }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { set; get; }

        /// <summary>
        /// 上次结算价
        /// </summary>
        public double PreSettlementPrice { set; get; }

        /// <summary>
        /// 昨收盘
        /// </summary>
        public double PreClosePrice { set; get; }

        /// <summary>
        /// 昨持仓量
        /// </summary>
        public int PreOpenInterest { set; get; }

        /// <summary>
        /// 今开盘
        /// </summary>
        public double OpenPrice { set; get; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighestPrice { set; get; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowestPrice { set; get; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Volume { set; get; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double Turnover { set; get; }

        /// <summary>
        /// 持仓量
        /// </summary>
        public int OpenInterest { set; get; }

        /// <summary>
        /// 今收盘
        /// </summary>
        public double ClosePrice { set; get; }

        /// <summary>
        /// 本次结算价
        /// </summary>
        public double SettlementPrice { set; get; }

        /// <summary>
        /// 涨停板价
        /// </summary>
        public double UpperLimitPrice { set; get; }

        /// <summary>
        /// 跌停板价
        /// </summary>
        public double LowerLimitPrice { set; get; }

        /// <summary>
        /// 均价
        /// </summary>
        public double AveragePrice { set; get; }
    }
}
