namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Implicit default is condition, because it has the value 0.
    /// </summary>
    public enum BooksType
    {
        condition = 0,
        lossprofit = 1,
        PriceMonitor = 2,
        // Names other callers use; a name that means an existing value shares it.
        Arb = 3,
        Entrust = condition,
        NewBooks = 5,
        PriceMonitoring = PriceMonitor,
        SeatCrd = 7,
        SeatStk = 8,
        Stop = lossprofit,
        StopLossEntrust = lossprofit,
        User = condition,
    }
}
