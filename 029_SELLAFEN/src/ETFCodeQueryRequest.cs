namespace SELLAFEN
{
    /// <summary>
    /// ETF今日替代的股票列表查询
    /// </summary>
    public class ETFCodeQueryRequest
    {
    }
}
