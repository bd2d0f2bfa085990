using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 密码修改
    /// </summary>
    public class ReqClientPwdMod
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerID { get; set; }

        /// <summary>
        /// 会话号
        /// </summary>
        public int SessionID { get; set; }
        
        /// <summary>
        /// Both passwords stay as plain strings here; nothing in this class masks or checks them.
        /// </summary>
        public ReqClientPwdMod(){ }
    }
}
