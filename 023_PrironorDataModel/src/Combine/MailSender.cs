namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// 邮件发送类
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// 邮件账户
        /// </summary>
        public string MailAccount { get; set; }
        /// <summary>
        /// 邮件密码
        /// </summary>
        public string MailPassword { get; set; }
        /// <summary>
        /// 邮件主机
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// 邮件端口
        /// </summary>
        public int Port { get; set; }
    }
}
