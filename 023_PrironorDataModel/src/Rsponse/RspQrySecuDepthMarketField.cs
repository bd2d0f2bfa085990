namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 柜台查询证券深度行情字段
    /// </summary>
    public class RspQrySecuDepthMarketField
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 证券简称
        /// </summary>
        public string UnderlyingName { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }

        /// <summary>
        /// 开盘价
        /// </summary>
        public double OpenPrice { get; set; }

        /// <summary>
        /// 昨收盘价
        /// </summary>
        public double UnderlyingPreClosePrice { get; set; }

        /// <summary>
        /// 当日最高价
        /// </summary>
        public double HighestPrice { get; set; }

        /// <summary>
        /// 当日最低价
        /// </summary>
        public double LowestPrice { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double TradeBalance { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public double TradeVolume { get; set; }

        /// <summary>
        /// 买一价
        /// </summary>
        public double BidPrice1 { get; set; }

        /// <summary>
        /// 买一量
        /// </summary>
        public double BidVolume1 { get; set; }

        /// <summary>
        /// 卖一价
        /// </summary>
        public double AskPrice1 { get; set; }

        /// <summary>
        /// 卖一量
        /// </summary>
        public double AskVolume1 { get; set; }

        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 买二价
        /// </summary>
        public double BidPrice2 { get; set; }

        /// <summary>
        /// 买二量
        /// </summary>
        public double BidVolume2 { get; set; }

        /// <summary>
        /// 卖二量
        /// </summary>
        public double AskVolume2 { get; set; }

        /// <summary>
        /// 买三价
        /// </summary>
        public double BidPrice3 { get; set; }

        /// <summary>
        /// 买三量
        /// </summary>
        public double BidVolume3 { get; set; }

        /// <summary>
        /// 卖三价
        /// </summary>
        public double AskPrice3 { get; set; }

        /// <summary>
        /// 卖三量
        /// </summary>
        public double AskVolume3 { get; set; }

        /// <summary>
        /// 买四价
        /// </summary>
        public double BidPrice4 { get; set; }

        /// <summary>
        /// 买四量
        /// </summary>
        public double BidVolume4 { get; set; }

        /// <summary>
        /// 卖四价
        /// </summary>
        public double AskPrice4 { get; set; }

        /// <summary>
        /// 卖四量
        /// </summary>
        public double AskVolume4 { get; set; }

        /// <summary>
        /// 买五价
        /// </summary>
        public double BidPrice5 { get; set; }

        /// <summary>
        /// 买五量
        /// </summary>
        public double BidVolume5 { get; set; }

        /// <summary>
        /// 卖五价
        /// </summary>
        public double AskPrice5 { get; set; }

        /// <summary>
        /// 卖五量
        /// </summary>
        public double AskVolume5 { get; set; }

        /// <summary>
        /// 卖二价
        /// </summary>
        public double AskPrice2 { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

    }
}
