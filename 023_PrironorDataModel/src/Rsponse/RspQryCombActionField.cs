/*
 * Holds one combine or split action row as plain settable properties with no behaviour; other code
 * fills and reads it.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One combination action (combine/split) row, from its query.
    /// </summary>
    public class RspQryCombActionField
    {
        public string AccountID { get; set; }
        public char CombDirection { get; set; }
        public string CombOrderSysID { get; set; }
        public string CombPositionID { get; set; }
        public string CombStrategyID { get; set; }
        public char Direction { get; set; }
        public string ErrorInfo { get; set; }
        /// <summary>
        /// The row has both ErrorInfo and ErrorMsg alongside ErrorNo; this class does not relate
        /// them, so code that reads the error must choose which field to use.
        /// </summary>
        public string ErrorMsg { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public char HedgeType { get; set; }
        public int InsertDate { get; set; }
        public int InsertTime { get; set; }
        public string InstrumentID { get; set; }
        public char OrderSource { get; set; }
        public char OrderStatus { get; set; }
        /// <summary>
        /// OrderVolume is a double even though it counts contracts; InsertDate, InsertTime and
        /// TradingDay are ints that read 0 when unset.
        /// </summary>
        public double OrderVolume { get; set; }
        public int RequestID { get; set; }
        public int TradingDay { get; set; }
    }
}
