/*
 * Same seven settable fields as the apply request, for an ETF redemption, with no checks.
 */
namespace SELLAFEN
{
    public class ETFRedeemRequest
    {
        public string StockCode { get; set; }
        public string Market { get; set; }
        /// <summary>
        /// An int amount caps at Int32.MaxValue.
        /// </summary>
        public int EntrustAmount { get; set; }
        public double EntrustPrice { get; set; }
        public int BatchNo { get; set; }
        public string ModelID { get; set; }
        public string Account { get; set; }
    }
}
