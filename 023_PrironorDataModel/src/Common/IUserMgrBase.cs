namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Identity and state of the main account; OprStatus defaults to StatusInit, which is 0.
    /// </summary>
    public interface IUserMgrBase
    {
        /// <summary>
        /// 主账户是组合账户
        /// </summary>
        bool IsCombi { get; set; }

        /// <summary>
        /// 主操作员代码 登陆ID
        /// </summary>
        string MainOperatorNo { get; set; }

        /// <summary>
        /// 主账户名 操作员名称
        /// </summary>
        string MainAccountName { get; set; }

        /// <summary>
        /// 操作人账户ID
        /// </summary>
        string MainAccountID { get; set; }

        /// <summary>
        /// 账户状态
        /// </summary>
        UserStatus OprStatus { get; set; }

        /// <summary>
        /// 审计员类型
        /// </summary>
        BusiType BusiType { get; set; }
    }
}
