// Stand-in for the IUV quote platform: not served by any package registry.
namespace IuvAdapterMdl.Dict.Exchange
{
    /// <summary>Exchange types the trade adapter gives entrusts.</summary>
    public static class ExchangeType_E
    {
        /// <summary>Stock options (Shanghai stock exchange option market, exchange type "10").</summary>
        public const string StockOption = "10";
    }
}
