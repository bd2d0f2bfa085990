///服务器设置信息查询返回 的摘要说明
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 服务器设置信息查询返回
    /// </summary>
    public class RspFutuFensMinloadsQry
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
        /// 行情类型
        /// </summary>
        public char ArType { get; set; }
        /// <summary>
        /// 行情服务器列表
        /// </summary>
        public string ArServers { get; set; }
    }
}
