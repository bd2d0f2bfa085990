namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 用户身份验证域
    /// </summary>
    public class ReqAuthenticateField
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 请求来源账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 客户端应用程序ID
        /// </summary>
        public string AppID { get; set; }

        /// <summary>
        /// 客户端授权码
        /// </summary>
        public string AuthCode { get; set; }

        /// <summary>
        /// 用户密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 客户端信息
        /// </summary>
        public string ApplicationInfo { get; set; }
    }
}
