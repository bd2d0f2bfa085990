namespace SELLAFEN
{
    /// <summary>
    /// ETF前台清单查询请求
    /// </summary>
    public class ETFDetailInfoRequest
    {
        /// <summary>
        /// ETF代码（上海/深圳17666
        /// </summary>
        public string StockCode;
    }
}
