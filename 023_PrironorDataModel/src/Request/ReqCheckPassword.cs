namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询资金股份请求
    /// </summary>
    public class ReqCheckPassword
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 资金账号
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
    }
}
