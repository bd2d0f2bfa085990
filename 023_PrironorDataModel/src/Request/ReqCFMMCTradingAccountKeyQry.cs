namespace Prironor.DataModel.Request
{
    /// <summary>
    /// CFMMC交易账户密钥查询请求
    /// </summary>
    public class ReqCFMMCTradingAccountKeyQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 业务标志
        /// </summary>
        public char DealFlag { get; set; }
    }
}
