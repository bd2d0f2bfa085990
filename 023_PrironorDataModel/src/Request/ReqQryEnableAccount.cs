namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询可用账号信息请求
    /// </summary>
    public class ReqQryEnableAccount
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
