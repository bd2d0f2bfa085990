namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询资金归集请求
    /// </summary>
    public class ReqQryFundTransField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
