namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 系统配置请求请求
    /// </summary>
    public class ReqSysConfigQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
