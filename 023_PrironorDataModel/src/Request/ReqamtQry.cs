namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求账户资金余额查询
    /// </summary>
    public class ReqamtQry
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作营业部
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账户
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
        /// 会话标识串
        /// </summary>
        public string UserToken { get; set; }


        /// <summary>
        /// 资金密码
        /// </summary>
        public string FundPassword { get; set; }

        /// <summary>
        /// 银行密码
        /// </summary>
        public string BankPassword { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
    }
}
