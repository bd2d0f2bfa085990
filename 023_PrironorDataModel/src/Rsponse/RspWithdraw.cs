/*
 * Carries a withdraw response as plain settable properties: the request ID, error code and text,
 * then the entrust numbers, status and exchange identifiers of the order concerned.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspWithdraw
    {
        #region [public method]
        public RspWithdraw()
        {
            // EntrustReference starts as an empty string rather than null; every other string
            // property starts null until assigned.
            EntrustReference=string.Empty;
        }
        #endregion

        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        public int EntrustNo { get; set; }
        /// <summary>
        /// OldEntrustNo and EntrustNoOld are separate properties, and nothing here links their
        /// values.
        /// </summary>
        public int OldEntrustNo { get; set; }
        public int WithdrawAmount { get; set; }
        public char EntrustStatus { get; set; }
        public string EntrustCode { get; set; }
        public int DirectNo { get; set; }
        public string EntrustReference { get; set; }

        public string ExchangeType { get; set; }
        public string ConfirmId { get; set; }
        public int EntrustTime { get; set; }
        public int SessionNo { get; set; }
        public int InitDate { get; set; }
        public int EntrustNoOld { get; set; }
        public string StockCode { get; set; }
        public string MoneyType { get; set; }
        public char EntrustStatusOld { get; set; }
        public int ReportNoOld { get; set; }
        public string OrderId { get; set; }
        public string OrigOrderId { get; set; }
        public string SeatNo { get; set; }
    }
}
