namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One row of the fund-allocation (drawer) query.
    /// </summary>
    public class RspFundDrawer
    {
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public int RequestID { get; set; }
        public int SerialNo { get; set; }
    }
}
