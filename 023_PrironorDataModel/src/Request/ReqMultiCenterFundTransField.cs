namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 跨机构资金归集请求
    /// </summary>
    public class ReqMultiCenterFundTransField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 币种代码
        /// 对冲账户转账，可不填。
        /// </summary>
        public char CurrencyID { get; set; }

        /// <summary>
        /// 发生额
        /// 正数,保留两位小数
        /// </summary>
        public double OccurBalance { get; set; }

        /// <summary>
        /// 转账方向
        /// 0:转入期货 1:转入股票
        /// </summary>
        public char TransDirection { get; set; }
    }
}
