namespace SELLAFEN
{
    /// <summary>
    /// 股票持仓查询请求
    /// </summary>
    public class StockHoldInfoQueryRequest
    {
    }
}
