namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 请求银行信息查询
    /// </summary>
    public class ReqBankinfoQry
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

    }
}
