using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed two-sided quote. The Bid and Ask sides mirror each other field for field: status,
    /// offset flag, hedge type, order price, order volume, trade price, trade volume, cancel
    /// volume, system ID, broker order ID and order reference. An edit to one side usually needs
    /// the same edit on the other. Volumes here are Double, unlike the Int32 amounts in the order
    /// types. Converting one to an int with a cast truncates, so (int)2.9 gives 2. SessionID,
    /// TradingDay, InsertDate, InsertTime and ReportTime are int values, not DateTime. Char flags
    /// read '\0' until set, and strings read null.
    /// </summary>
    public class PushQuoteField
    {
        /// <summary>
        ///合约编码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        ///经纪公司报价编号
        /// </summary>
        public string QuoteBrokerID { get; set; }

        /// <summary>
        ///询价报单状态
        /// </summary>
        public Char BidOrderStatus { get; set; }

        /// <summary>
        ///询价开平标志
        /// </summary>
        public Char BidOffsetFlag { get; set; }

        /// <summary>
        ///询价投机标志
        /// </summary>
        public Char BidHedgeType { get; set; }

        /// <summary>
        ///询价报单价格
        /// </summary>
        public Double BidOrderPrice { get; set; }

        /// <summary>
        ///询价报单数量
        /// </summary>
        public Double BidOrderVolume { get; set; }

        /// <summary>
        ///询价成交价格
        /// </summary>
        public Double BidTradePrice { get; set; }

        /// <summary>
        ///询价成交数量
        /// </summary>
        public Double BidTradeVolume { get; set; }

        /// <summary>
        ///询价撤单数量
        /// </summary>
        public Double BidCancelVolume { get; set; }

        /// <summary>
        ///应价报单状态
        /// </summary>
        public Char AskOrderStatus { get; set; }

        /// <summary>
        ///应价开平标志
        /// </summary>
        public Char AskOffsetFlag { get; set; }

        /// <summary>
        ///应价投机标志
        /// </summary>
        public Char AskHedgeType { get; set; }
        
        /// <summary>
        ///应价报单价格
        /// </summary>
        public Double AskOrderPrice { get; set; }

        /// <summary>
        ///应价报单数量
        /// </summary>
        public Double AskOrderVolume { get; set; }

        /// <summary>
        ///应价成交价格
        /// </summary>
        public Double AskTradePrice { get; set; }

        /// <summary>
        ///应价成交数量
        /// </summary>
        public Double AskTradeVolume { get; set; }

        /// <summary>
        ///应价撤单数量
        /// </summary>
        public Double AskCancelVolume { get; set; }

        /// <summary>
        ///报价引用
        /// </summary>
        public string QuoteRef { get; set; }

        /// <summary>
        ///对方报价系统编号
        /// </summary>
        public string ForQuoteSysID { get; set; }

        /// <summary>
        ///错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        ///报价系统编号
        /// </summary>
        public string QuoteSysID { get; set; }

        /// <summary>
        ///询价报单系统编号
        /// </summary>
        public string BidOrderSysID { get; set; }

        /// <summary>
        ///应价报单系统编号
        /// </summary>
        public string AskOrderSysID { get; set; }

        /// <summary>
        ///询价报单经纪公司编号
        /// </summary>
        public string BidBrokerOrderID { get; set; }

        /// <summary>
        ///应价报单经纪公司编号
        /// </summary>
        public string AskBrokerOrderID { get; set; }

        /// <summary>
        ///询价报单引用
        /// </summary>
        public string BidOrderRef { get; set; }

        /// <summary>
        ///应价报单引用
        /// </summary>
        public string AskOrderRef { get; set; }

        /// <summary>
        ///会话编号
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        ///交易日
        /// </summary>
        public int TradingDay { get; set; }

        /// <summary>
        ///报价提交日
        /// </summary>
        public int InsertDate { get; set; }

        /// <summary>
        ///报价插入时间
        /// </summary>
        public int InsertTime { get; set; }

        /// <summary>
        ///申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        ///TOP订单类型
        /// </summary>
        public Char TopOrderType { get; set; }

        /// <summary>
        ///交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        ///资金账户代码
        /// </summary>
        public string AccountID { get; set; }    

        /// <summary>
        ///标的交易所代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        
    }
}
