namespace SELLAFEN
{
    /// <summary>
    /// 索引类型
    /// </summary>
    public enum EntrustKeyType
    {
        /// <summary>
        /// 委托编号
        /// </summary>
        EntrustNo,
        /// <summary>
        /// 合同编号
        /// </summary>
        BatchNo,
        /// <summary>
        /// 组合编号
        /// </summary>
        FutureKey,
        /// <summary>
        /// ETF申赎委托编号
        /// </summary>
        ETFEntrustNo,
        /// <summary>
        /// 期权
        /// </summary>
        StockOptionKey,
        // Names other SELLAFEN parts use for these values.
        StockEntrustKey = EntrustNo,
        SecuEntrustNoKey = EntrustNo,
        股票 = EntrustNo,
        Stock = EntrustNo,
        FutureEntrustKey = FutureKey,
        Future = FutureKey,
        FutureAccountKey = FutureKey,
        期货 = FutureKey,
        OrderRef = FutureKey,
        OptionEntrustNoKey = StockOptionKey,
        期权 = StockOptionKey,
        批次号 = BatchNo,
    }
}
