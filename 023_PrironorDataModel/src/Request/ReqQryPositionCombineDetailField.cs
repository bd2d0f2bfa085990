namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 持仓综合明细信息查询请求
    /// </summary>
    public class ReqQryPositionCombineDetailField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
