namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a fund transfer between accounts.
    /// </summary>
    public class RspFundTransField
    {
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string FundTransSerialID { get; set; }
        public int RequestID { get; set; }
    }
}
