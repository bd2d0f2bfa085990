namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 转账撤单请求
    /// </summary>
    public class ReqSwapCancel
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 出入金流水号
        /// </summary>
        public int SerialNo { get; set; }
    }
}
