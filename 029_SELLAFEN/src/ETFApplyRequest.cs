/*
 * Plain settable data holder for an ETF apply order; nothing checks its values.
 */
namespace SELLAFEN
{
    public class ETFApplyRequest
    {
        public string StockCode { get; set; }
        public string Market { get; set; }
        public int EntrustAmount { get; set; }
        /// <summary>
        /// A double price holds decimal prices only approximately.
        /// </summary>
        public double EntrustPrice { get; set; }
        public int BatchNo { get; set; }
        public string ModelID { get; set; }
        public string Account { get; set; }
    }
}
