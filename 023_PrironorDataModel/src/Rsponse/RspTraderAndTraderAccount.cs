/*
 * Returns one fund account and one trader, each as number and name, with error fields. These match
 * TraderAndFundAccountRelation's fields, except the trader id is named Trader, not TraderID.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspTraderAndTraderAccount
    {
        public RspTraderAndTraderAccount() { }
        /// <summary>
        /// Both error fields stay 0 or null unless set.
        /// </summary>
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 资金账户名称
        /// </summary>
        public string FundAccountName { get; set; }
        /// <summary>
        /// 经办人编号
        /// </summary>
        public string Trader { get; set; }
        /// <summary>
        /// 经办人名称
        /// </summary>
        public string TraderName { get; set; }
    }
}
