namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 交易用户权限查询请求
    /// </summary>
    public class ReqOperatorLimitQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
    }
}
