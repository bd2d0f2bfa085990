namespace SELLAFEN
{
    /// <summary>
    /// 股票账户查询请求
    /// </summary>
    public class StockAccountInfoQueryRequest
    {
    }
}
