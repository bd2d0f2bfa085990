using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Authentication reply. AppType is a Char and reads '\0' until set. AccountID, AppID and
    /// AuthCode read null until set.
    /// </summary>
    public class RspAuthenticateField
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///账户名称
        /// </summary>
        public String AccountID { get; set; }
        /// <summary>
        ///应用名称
        /// </summary>
        public String AppID { get; set; }
        /// <summary>
        ///认证码
        /// </summary>
        public String AuthCode { get; set; }
        /// <summary>
        ///应用类型
        /// </summary>
        public Char AppType { get; set; }
    }
}
