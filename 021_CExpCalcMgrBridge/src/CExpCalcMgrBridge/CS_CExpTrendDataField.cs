using System;
using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 走势数据
    /// </summary>
    public class CSExpTrendDataField
    {
        /// <summary>
        /// 业务日期
        /// </summary>
        public string TradingDay { set; get; }

        /// <summary>
        /// 更新时间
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
        /// 成交价,有变化时才刷新
        /// </summary>
        public double BusinessPrice { set; get; }

        /// <summary>
        /// 均价,有变化时才刷新
        /// </summary>
        public double AveragePrice { set; get; }

        /// <summary>
        /// 昨结算价， 基本很少变化，上次不发送
        /// </summary>
        public double PreSettlementPrice { set; get; }

        /// <summary>
        /// 昨收价，基本上很少变化，上次不发送
        /// </summary>
        public double PreClosePrice { set; get; }

        /// <summary>
        /// 变化值, 有变化时才刷新
        /// </summary>
        public double Change { set; get; }

        /// <summary>
        /// 升跌幅，有变化时才刷新
        /// </summary>
        public double ChangePct { set; get; }

        /// <summary>
        /// 可验证的成交数量
        /// </summary>
        public int Volume { set; get; }

        /// <summary>
        /// 可验证的成交金额， 用double类型可以满足上亿笔交易。
        /// </summary>
        public double Turnover { set; get; }

        /// <summary>
        /// 可验证成交数量
        /// </summary>
        public int TotalVolume { set; get; }

        /// <summary>
        /// 可验证的成交金额
        /// </summary>
        public double TotalTurnover { set; get; }
    };

    /// <summary>
    /// 走势数据集
    /// </summary>
    public class CSExpTrendListField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public String ExchangeID { set; get; }

        /// <summary>
        /// 交易代码 学生软件合约代码
        /// </summary>
        public String InstrumentID { set; get; }

        /// <summary>
        /// 相应的走势数据
        /// </summary>
        public List<CSExpTrendDataField> TrendData { set; get; }
    };
}
