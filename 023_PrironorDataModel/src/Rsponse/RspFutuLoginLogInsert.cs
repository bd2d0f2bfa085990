/// 用户登录接口
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 用户登录接口
    /// </summary>
    public class RspFutuLoginLogInsert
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
        /// 上次登录信息
        /// </summary>
        public string LastLoginInfo { get; set; }
    }
}
