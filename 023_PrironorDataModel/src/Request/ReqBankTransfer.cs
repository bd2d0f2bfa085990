namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Bank transfer request. OccurBalance is a double, so amounts carry binary rounding. For
    /// example, 0.1 + 0.2 gives 0.30000000000000004, so compare amounts with a tolerance or round
    /// them.
    /// </summary>
    public class ReqBankTransfer
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 转账方向
        /// 0 转存
        /// 1 转取
        /// </summary>
        public char TransferDirection { get; set; }

        /// <summary>
        /// 转账金额
        /// </summary>
        public double OccurBalance { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string FundPassword { get; set; }

        /// <summary>
        /// 银行密码
        /// </summary>
        public string BankPassword { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        
    }
}
