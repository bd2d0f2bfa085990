namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Funds of one option account, from the option fund query.
    /// </summary>
    public class RspOptFundQry
    {
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public double FetchBalance { get; set; }
        public int RequestID { get; set; }
    }
}
