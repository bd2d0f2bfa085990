namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Limits of one operator, from the operator-limit query.
    /// </summary>
    public class RspOperatorLimitQry
    {
        public double EnanbleLimit { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int RequestID { get; set; }
        public double TradeLimit { get; set; }
        public string TraderId { get; set; }
    }
}
