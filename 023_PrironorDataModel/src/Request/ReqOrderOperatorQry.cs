namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托操作员查询请求
    /// </summary>
    public class ReqOrderOperatorQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
