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
    }
}
