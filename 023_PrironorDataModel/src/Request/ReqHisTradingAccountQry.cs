namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史资金信息查询请求(上日静态、期初)
    /// </summary>
    public class ReqHisTradingAccountQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询日期
        /// </summary>
        public int QueryDate { get; set; }

        /// <summary>
        /// 币种代码
        /// </summary>
        public string MoneyType { get; set; }
    }
}
