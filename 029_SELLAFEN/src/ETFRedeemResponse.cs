/*
 * Holds the outcome of an ETF redemption request: an error flag and message, or the redeem code
 * with its entrust and batch numbers, time and account.
 */
namespace SELLAFEN
{
    public class ETFRedeemResponse
    {
        public bool IsError { get; set; }

        public string ErrorInfo { get; set; }

        public string RedeemCode { get; set; }

        public int EntrustNo { get; set; }

        public int BatchNo { get; set; }

        public int EntrustTime { get; set; }

        public string Account { get; set; }
    }
}
