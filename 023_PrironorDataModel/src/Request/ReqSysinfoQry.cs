namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 系统信息请求
    /// </summary>
    public class ReqSysinfoQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
