/*
 * Holds one reply to a lock or unlock request as plain settable properties with no behaviour.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a lock/unlock request of underlying securities.
    /// </summary>
    public class RspLockInsertField
    {
        public string AccountID { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        /// <summary>
        /// InsertTime is an int, so an unset time reads 0; LockType and OrderStatus are single
        /// chars.
        /// </summary>
        public int InsertTime { get; set; }
        public string LockOrderSysID { get; set; }
        public char LockType { get; set; }
        public char OrderStatus { get; set; }
        public double OrderVolume { get; set; }
        public int RequestID { get; set; }
        public string UnderlyingAccountID { get; set; }
        public string UnderlyingInstrID { get; set; }
    }
}
