/*
 * Maps a user's business type to an account category and announces that account to whoever
 * subscribed to AccountChanged. Test builds a new Account from the user's ID and name on each
 * call, so subscribers get a fresh object every time.
 */
using Prironor.DataModel.Common;
using SELLAFEN;

namespace Prironor.Plugin.OptionRiskManager.ViewModel
{
    public class IComponentHelper : IHSQCComponentHelper
    {
        /// <summary>
        /// 账户发生变化时执行
        /// </summary>
        public event AccoutChangeHandler AccountChanged;

        /// <summary>
        /// 控件被关闭时执行
        /// </summary>
        public event ControlCloseHandler ControlClosed;

        /// <summary>
        /// 手动刷新时执行
        /// </summary>
        public event ManualRefreshHandler ManualRefreshed;


        /// <summary>
        /// Three separate checks: a firm user gives Head, a firm-security user Isolation and a
        /// client General; any other business type raises nothing. A null user throws on the first
        /// BusiType read.
        /// </summary>
        public void Test(UserBase user)
        {
            if (user.BusiType == BusiType.OptionRiskRoom_Firm)
            {
                // The ?. makes the call a no-op while nobody has subscribed.
                this.AccountChanged?.Invoke(new Account
                {
                    AccountType = OptionGroupAccountType.Head,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            if (user.BusiType == BusiType.OptionRiskRoom_Firm_Security)
            {
                this.AccountChanged?.Invoke(new Account
                {
                    AccountType = OptionGroupAccountType.Isolation,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }

            if (user.BusiType == BusiType.OptionRiskRoom_Client)
            {
                this.AccountChanged?.Invoke(new Account
                {
                    AccountType = OptionGroupAccountType.General,
                    AccountID = user.AccountID,
                    AcountName = user.AccountName
                });
            }
        }
    }
}
