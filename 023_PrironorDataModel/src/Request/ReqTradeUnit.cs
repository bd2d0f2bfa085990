namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 获取交易单元信息请求
    /// </summary>
    public class ReqTradeUnit
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
