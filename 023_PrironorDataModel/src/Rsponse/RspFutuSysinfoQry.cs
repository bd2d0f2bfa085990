namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Broker server time reply. CurrDatetime stays a raw string, so whoever reads it has to parse
    /// it.
    /// </summary>
    public class RspFutuSysinfoQry
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 当前日期时间
        /// </summary>
        public string CurrDatetime { get; set; }
    }
}
