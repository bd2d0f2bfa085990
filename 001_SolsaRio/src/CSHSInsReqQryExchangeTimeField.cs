namespace CLRHSInsTraderApi
{
    /// 查询交易所当前时间
    public class CSHSInsReqQryExchangeTimeField
    {
    }
}
