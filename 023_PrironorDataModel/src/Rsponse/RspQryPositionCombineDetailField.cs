/*
 * A plain data row of public get/set properties with no logic. Every property keeps its type's
 * default until a caller sets it: strings are null, numbers are zero, and Direction and HedgeType
 * are '\0'.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One combined-position detail row, from the combination position query.
    /// </summary>
    public class RspQryPositionCombineDetailField
    {
        public string AccountID { get; set; }
        /// <summary>
        /// The volumes here are doubles, so nothing in this class rejects a fractional volume.
        /// </summary>
        public double AvailablePositionVolume { get; set; }
        public string CombPositionID { get; set; }
        public string CombStrategyID { get; set; }
        public char Direction { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public char HedgeType { get; set; }
        public string InstrumentID { get; set; }
        public int OpenDate { get; set; }
        public double PositionMargin { get; set; }
        public int RequestID { get; set; }
        public double TotalCombVolume { get; set; }
        public double TotalSplitVolume { get; set; }
        public double YdPositionVolume { get; set; }
    }
}
