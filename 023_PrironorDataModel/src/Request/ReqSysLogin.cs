namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 系统间登陆（平台上提出方式资金请求）
    /// </summary>
    public class ReqSysLogin
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
