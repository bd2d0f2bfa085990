namespace SELLAFEN
{
    /// <summary>
    /// One row of an ETF's component list; CashBalance holds the quantity despite its name.
    /// </summary>
    public class ETFCodeQueryResponse
    {
        /// <summary>
        /// 沪深市场标志
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 基金代码
        /// </summary>
        public string FundCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public double CashBalance { get; set; }
    }
}
