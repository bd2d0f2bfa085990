namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// What a ClientService send returns: 0 when the request went out; any other value is a
    /// failure code of the trading API (-1 no API for the account, -2 not connected).
    /// </summary>
    public enum TradeRtnMsg
    {
        Success = 0,
    }
}
