namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 期权深度行情字段
    /// </summary>
    public class CSExpDepthMarketDataField
    {
        /// <summary>
        /// 业务日期 类型:char      长度:9
        /// </summary>
        public string TradingDay { set; get; }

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
        public double PreOpenInterest { set; get; }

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
        public double OpenInterest { set; get; }

        /// <summary>
        /// 今收盘
        /// </summary>
        public double ClosePrice { set; get; }

        /// <summary>
        /// 本次结算价
        /// </summary>
        public double SettlementPrice { set; get; }

        /// <summary>
        /// 涨停板位
        /// </summary>
        public double UpperLimitPrice { set; get; }

        /// <summary>
        /// 跌停板位
        /// </summary>
        public double LowerLimitPrice { set; get; }

        /// <summary>
        /// 昨虚实度
        /// </summary>
        public double PreDelta { set; get; }

        /// <summary>
        /// 今虚实度
        /// </summary>
        public double CurrDelta { set; get; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public int UpdateTime { set; get; }

        /// <summary>
        /// 最后修改毫秒
        /// </summary>
        public int UpdateMillisec { set; get; }

        /// <summary>
        /// 买入价一
        /// </summary>
        public double BidPrice1 { set; get; }

        /// <summary>
        /// 买入量一
        /// </summary>
        public double BidVolume1 { set; get; }

        /// <summary>
        /// 卖出价一
        /// </summary>
        public double AskPrice1 { set; get; }

        /// <summary>
        /// 卖出量一
        /// </summary>
        public double AskVolume1 { set; get; }

        /// <summary>
        /// 买入价二
        /// </summary>
        public double BidPrice2 { set; get; }

        /// <summary>
        /// 买入量二
        /// </summary>
        public double BidVolume2 { set; get; }

        /// <summary>
        /// 卖出价二
        /// </summary>
        public double AskPrice2 { set; get; }

        /// <summary>
        /// 卖出量二
        /// </summary>
        public double AskVolume2 { set; get; }

        /// <summary>
        /// 买入价三
        /// </summary>
        public double BidPrice3 { set; get; }

        /// <summary>
        /// 买入量三
        /// </summary>
        public double BidVolume3 { set; get; }

        /// <summary>
        /// 卖出价三
        /// </summary>
        public double AskPrice3 { set; get; }

        /// <summary>
        /// 卖出量三
        /// </summary>
        public double AskVolume3 { set; get; }

        /// <summary>
        /// 买入价四
        /// </summary>
        public double BidPrice4 { set; get; }

        /// <summary>
        /// 买入量四
        /// </summary>
        public double BidVolume4 { set; get; }

        /// <summary>
        /// 卖出价四
        /// </summary>
        public double AskPrice4 { set; get; }

        /// <summary>
        /// 卖出量四
        /// </summary>
        public double AskVolume4 { set; get; }

        /// <summary>
        /// 买入价五
        /// </summary>
        public double BidPrice5 { set; get; }

        /// <summary>
        /// 买入量五
        /// </summary>
        public double BidVolume5 { set; get; }

        /// <summary>
        /// 卖出价五
        /// </summary>
        public double AskPrice5 { set; get; }

        /// <summary>
        /// 卖出量五
        /// </summary>
        public double AskVolume5 { set; get; }

        /// <summary>
        /// 均价 
        /// </summary>
        public double AveragePrice { set; get; }
    }
}
