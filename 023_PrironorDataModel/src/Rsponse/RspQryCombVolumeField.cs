/*
 * Carries one reply row of a query as plain settable properties with no logic of its own: account,
 * exchange, instrument and combination ids, a one-char direction, a volume value, and the request
 * id with error number and text.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Volume that can be combined or split, from its query.
    /// </summary>
    public class RspQryCombVolumeField
    {
        public string AccountID { get; set; }
        public char CombDirection { get; set; }
        public string CombPositionID { get; set; }
        public string CombStrategyID { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public double MaxOrderVolumeUnit { get; set; }
        public int RequestID { get; set; }
    }
}
