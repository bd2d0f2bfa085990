/*
 * Holds one reply row of fare settings as plain settable properties with no behaviour of its own;
 * other code fills and reads it.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Fare (commission) settings of one futures account and contract.
    /// </summary>
    public class RspFutuAccountFares
    {
        public double AmountPerHand { get; set; }
        public double DropFare { get; set; }
        public double DropRatio { get; set; }
        public double DropTodayFare { get; set; }
        public double DropTodayRatio { get; set; }
        /// <summary>
        /// Single-letter codes such as EntrustBs, HedgeType, FutufareType and StopFlag are char, so
        /// an unset one reads '\0' rather than null.
        /// </summary>
        public char EntrustBs { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeType { get; set; }
        public string FundAccount { get; set; }
        public string FutuCode { get; set; }
        public string FutuName { get; set; }
        public char FutuProductType { get; set; }
        public string FutucodeType { get; set; }
        public char FutufareType { get; set; }
        public char HedgeType { get; set; }
        public string MoneyType { get; set; }
        /// <summary>
        /// Fares and ratios are double; unset ones read 0.
        /// </summary>
        public double OpenDropFare { get; set; }
        public double OpenDropRatio { get; set; }
        public double OpenFare { get; set; }
        public double OpenRatio { get; set; }
        public string PositionStr { get; set; }
        public int RequestID { get; set; }
        public char StopFlag { get; set; }
    }
}
