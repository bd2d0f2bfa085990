namespace Prironor.Business.Core.Encodes
{
    /// <summary>
    /// Codes OptionAdapter passes to ClientService's fund queries.
    /// </summary>
    public static class ExchangeTypeConvert
    {
        /// <summary>The money type of the futures fund queries (currency "0", the one ClientService reads).</summary>
        public const string B = "0";
    }
}
