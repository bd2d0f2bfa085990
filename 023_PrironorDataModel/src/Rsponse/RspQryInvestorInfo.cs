namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Investor profile reply for one account. It has no PositionStr, so it comes back as a single
    /// record instead of a paged list.
    /// </summary>
    public class RspQryInvestorInfo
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
        /// 资金账号
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 联系地址
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string IdentifiedCardNo { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public char IdentifiedCardType { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string UserName { get; set; }
    }
}
