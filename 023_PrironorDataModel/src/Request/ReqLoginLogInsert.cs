namespace Prironor.DataModel.Request
{
   
    /// <summary>
    /// 登录日志信息请求
    /// </summary>
    public class ReqLoginLogInsert
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 登录站点
        /// </summary>
        public string LoginStation { get; set; }

        /// <summary>
        /// 登录终端类型
        /// </summary>
        public char ClientType { get; set; }

        /// <summary>
        /// 终端版本
        /// </summary>
        public string TerminalVersion { get; set; }

        /// <summary>
        /// 操作系统类型
        /// </summary>
        public string ClientOsType { get; set; }   

        /// <summary>
        /// 终端系统名称
        /// </summary>
        public string ClientCompName { get; set; }

        /// <summary>
        /// 终端系统用户名称
        /// </summary>
        public string ClientUserName { get; set; }

        /// <summary>
        /// 终端IP
        /// </summary>
        public string ClientIp { get; set; }

        /// <summary>
        /// 终端MAC
        /// </summary>
        public string ClientMac { get; set; }

        /// <summary>
        /// 登录类型
        /// </summary>
        public char LoginType { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
