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
    }
}
