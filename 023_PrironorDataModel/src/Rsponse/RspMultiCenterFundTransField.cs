/*
 * Holds one reply to a transfer between centres as plain settable properties with no behaviour.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a fund transfer between trading centres.
    /// </summary>
    public class RspMultiCenterFundTransField
    {
        public string AccountID { get; set; }
        public char CurrencyID { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int LocalTransferSerialID { get; set; }
        /// <summary>
        /// The amount moved is a double; the local and opposite serial IDs are ints, so unset ones
        /// read 0.
        /// </summary>
        public double OccurBalance { get; set; }
        public int OppositeTransferSerialID { get; set; }
        public int RequestID { get; set; }
        public char TransDirection { get; set; }
    }
}
