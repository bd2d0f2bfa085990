namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// 操作员和资金账户（用户）
    /// </summary>
    public class TraderAndFundAccountRelation
    {
        /// <summary>
        /// 操作员
        /// </summary>
        public string TraderID {get;set;}
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string TraderName { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 资金账户名称
        /// </summary>
        public string FundAccountName { get; set; }
    }
}
