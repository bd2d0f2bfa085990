namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply that confirms how the account's statement will be collected, as given in BillFlag.
    /// </summary>
    public class RspBillInfoConfirm
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 资金帐户			
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 账单领取方式	
        /// </summary>
        public char BillFlag { get; set; }
    }
}
