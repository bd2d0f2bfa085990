/*
 * Holds one covered-short row as plain settable properties with no behaviour.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One covered-short position row, from the covered-short query.
    /// </summary>
    public class RspQryCoveredShortField
    {
        public string AccountID { get; set; }
        /// <summary>
        /// The volumes are doubles and read 0 when unset; MsgContent is a separate text field next
        /// to ErrorInfo.
        /// </summary>
        public double CoveredEstimateShortVolume { get; set; }
        public double CoveredLockVolume { get; set; }
        public double CoveredShortVolume { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public string MsgContent { get; set; }
        public int RequestID { get; set; }
        public string UnderlyingInstrID { get; set; }
    }
}
