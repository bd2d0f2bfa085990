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
        Entrust = 4,
        NewBooks = 5,
        PriceMonitoring = 6,
        SeatCrd = 7,
        SeatStk = 8,
        Stop = 9,
        StopLossEntrust = 10,
        User = 11,
    }
}
