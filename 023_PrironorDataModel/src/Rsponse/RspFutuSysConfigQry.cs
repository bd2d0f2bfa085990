namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One system configuration entry returned by number. ConfigStatus is text, not a char flag.
    /// </summary>
    public class RspFutuSysConfigQry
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
        /// 配置编号	
        /// </summary>
        public int ConfigNo { get; set; }
        /// <summary>
        /// 正常状态
        /// </summary>
        public string ConfigStatus { get; set; }
    }
}
