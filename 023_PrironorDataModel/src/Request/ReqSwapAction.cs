namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 转帐请求
    /// </summary>
    public class ReqSwapAction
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
        /// 转账方式为 1 接口方式时可不填
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 转账方向
        /// 1是用户转入期货;2是用户从期货转出
        /// </summary>
        public char FuswapFlag { get; set; }

        /// <summary>
        /// 转账类型
        /// </summary>
        public char FuswapType { get; set; }

        /// <summary>
        /// 转账金额
        /// 比如1234.45
        /// </summary>
        public double AskBalance { get; set; }
    }
}
