/*
 * Turns a user's business type into an account record and raises AccountChanged with it, so
 * subscribers get the account tagged with a matching account type.
 */
using SELLAFEN;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.OptionCombTrade.ViewModel
{
    public class IComponentHelper : IHSQCComponentHelper
    {
        /// <summary>
        /// 触发账户改变 事件
        /// </summary>
        public event AccoutChangeHandler AccountChanged;

      
        /// <summary>
        /// 触发插件关闭事件
        /// </summary>
        public event ControlCloseHandler ControlClosed;

        /// <summary>
        /// 触发数据刷新
        /// </summary>
        public event ManualRefreshHandler ManualRefreshed;


        /// <summary>
        /// 引发推送账户信息到筛选面板
        /// </summary>
        /// <param name="user">用户基类</param>
        public void Test(UserBase user)
        {

            // The three checks are separate ifs on one value, so at most one event fires per call;
            // a business type that matches none of them raises nothing.
            if (user.BusiType == BusiType.GroupOption)
            {
                // Group option users are reported as Group accounts; the ?. skips the call when
                // nobody subscribes.
                AccountChanged?.Invoke(new Account()
                {
                    AccountType = OptionGroupAccountType.Group,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });

            }

            if (user.BusiType == BusiType.SingleOption)
            {
                // Single option users map to the Client account type.
                AccountChanged?.Invoke(new Account()
                {
                    AccountType = OptionGroupAccountType.Client,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            if (user.BusiType == BusiType.MarketOption)
            {
                // Market option users map to the Make account type.
                AccountChanged?.Invoke(new Account()
                {
                    AccountType = OptionGroupAccountType.Make,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }
        }
    }
}
