namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 定义发单类型
    /// </summary>
    public enum OrderCommand
    {
        /// <summary>
        /// 限价单
        /// </summary>
        Limit = 1,
        /// <summary>
        /// FOK限价
        /// </summary>
        LimitFOK = 2,
        /// <summary>
        /// FAK限价
        /// </summary>
        LimitFAK = 3,
        /// <summary>
        /// 止损限价
        /// </summary>
        LimitStopLoss = 4,
        /// <summary>
        /// 止赢限价
        /// </summary>
        LimitStopProfit = 5,
        /// <summary>
        /// 市价单
        /// </summary>
        Market = 6,
        /// <summary>
        /// FOK市价
        /// </summary>
        MarketFOK = 7,
        /// <summary>
        /// FAK市价
        /// </summary>
        MarketFAK = 8,
        /// <summary>
        /// FAKV市价
        /// </summary>
        MarketFAKV = 9,
        /// <summary
        /// >
        /// 止损市价
        /// </summary>
        MarketStopLoss = 10,
        /// <summary>
        /// 止赢市价
        /// </summary>
        MarketStopProfit = 11,
        /// <summary>
        /// 市价转限价
        /// </summary>
        MarketToLimit = 12,
        /// <summary>
        /// 市价5档转FAK限
        /// </summary>
        Market5FAK = 13,
        /// <summary>
        /// 市价5档转限价
        /// </summary>
        Market5ToLimit = 14,
        /// <summary>
        /// 市价1档转限价
        /// </summary>
        Market1ToLimit = 15,
        /// <summary>
        /// 市价1档转FAK限   
        /// </summary>
        Market1FAK = 16,
        /// <summary>
        /// 市价1档转FOK限   
        /// </summary>
        Market1FOK = 17,
        /// <summary>
        /// 最优5档即时成交剩余转限价
        /// </summary>
        MarketSelfToLimit = 18,
        /// <summary>
        /// 己方最优价格申报
        /// </summary>
        CounterPartyBest = 19,
        /// <summary>
        /// 即时成交剩余转撤销申报
        /// </summary>
        LimitFAKV = 20,
        /// <summary>
        /// 对方最优价格申报
        /// </summary>
        SelfPartyBest = 21,
        /// <summary>
        /// 对方5档价转限价
        /// </summary>
        SecuMarket5ToLimit = 22,
        /// <summary>
        /// 对方5档价转FAK限
        /// </summary>
        SecuMarket5FAK = 23,
        /// <summary>
        /// FAK市价
        /// </summary>
        SecuMarketFAK = 24,
        /// <summary>
        /// FOK市价
        /// </summary>
        SecuMarketFOK = 25,
        /// <summary>
        /// UFT4专用 持仓对冲确认调仓
        /// </summary>
        HoldhedgConfirm = 26,
        /// <summary>
        /// UFT4专用 套利调仓确认
        /// </summary>
        InterArbitrageConfirm = 27,
        /// <summary>
        /// UFT4 CTP QTP普通跨市套利FOK下单类型  (指令1)
        /// </summary>
        CrossMarketArbitrageFOK = 28,
        /// <summary>
        /// UFT4 CTP QTP普通跨市套利下单类型FAK  (指令2)
        /// </summary>
        CrossMarketArbitrageFAK = 29,
        /// <summary>
        /// UFT4 CTP QTP宽跨套利FOK下单类型  (指令3)
        /// </summary>
        WideCrossMarketArbitrageFOK = 30,
        /// <summary>
        /// UFT4 CTP QTP宽跨套利FAK下单类型  (指令4)
        /// </summary>
        WideCrossMarketArbitrageFAK = 31,
        // Names other callers use; a name that means an existing value shares it.
        AnyPrice = 32,
        BestPrice = 33,
        Buy = 34,
        Cancel = 35,
        close = 36,
        Condition = 37,
        DelayLimit = 38,
        Entrust = 39,
        Exercise = 40,
        FAK = LimitFAK,
        FiveCancelBack = 42,
        FiveToCancel = 43,
        FOK = LimitFOK,
        ForQuote = 45,
        ForQuotePrice = 46,
        ForStockInlinetrading = 47,
        GFD = Limit,
        Incomplete = 49,
        IOC = 50,
        LimitOrder = 51,
        LimitProfit = 52,
        MarketPrice = 53,
        None = 54,
        Normal = Limit,
        Oc_Bh = 56,
        OptUncoverOpen = 57,
        SelfBestPrice = 58,
        SpringPrice = 59,
        StrategyOrder = 60,
        Unknown = 61,
    }
}
