namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 券商资金账号查询请求
    /// </summary>
    public class ReqGmCertQry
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
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 动态口令
        /// </summary>
        public string PinCode { get; set; }

        /// <summary>
        /// 券商代码
        /// </summary>
        public string BrokerID { get; set; }
    }
}
