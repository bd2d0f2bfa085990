///期货客户通道查询返回  的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to the futures client order-channel query, giving the branch code and an order-way
    /// group code with its display name.
    /// </summary>
    public class RspFutuClientEntrustwayQry
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 下单方式组
        /// </summary>
        public string EnEntrustWay { get; set; }
        /// <summary>
        /// 下单方式组名称
        /// </summary>
        public string EnEntrustWayName { get; set; }
    }
}
