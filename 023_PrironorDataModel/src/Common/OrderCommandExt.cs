namespace Prironor.DataModel.Common
{                                   
    /// <summary>
    /// 定义发单类型
    /// </summary>
    public enum OrderCommandExt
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
        /// 算法策略限价单
        /// </summary>
        ArbitLimit = 2000,
        /// <summary>
        /// 算法策略FAK限价
        /// </summary>
        ArbitLimitFAK = 2001,
        /// <summary>
        /// 算法策略FOK限价
        /// </summary>
        ArbitLimitFOK = 2002,
        /// <summary>
        /// 证券常规算法限价
        /// </summary>
        SecuLimit = 3000,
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
        LimitLoss = 3001,
        LimitProfit = 3002,
        StopLoss = 3003,
        StopProfit = 3004,
    }
}
