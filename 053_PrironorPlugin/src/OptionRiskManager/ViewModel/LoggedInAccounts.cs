using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using SELLAFEN;

namespace Prironor.Plugin.OptionRiskManager.ViewModel
{
    /// <summary>
    /// The component helper of the strategy windows whose controls ask for their accounts
    /// (AccountNeed): it hands a control the logged-in account of the kind asked for, as
    /// OptionRiskManagerView's helper hands over the current user. The option account is the
    /// current user (the option login the start makes current and gives the data center); a stock
    /// or futures account is a logged-in account of that kind. A kind with no login gets none.
    /// </summary>
    internal sealed class LoggedInAccounts : IHSQCComponentHelper
    {
        public event AccoutChangeHandler AccountChanged;

        public event ControlCloseHandler ControlClosed;

        public event ManualRefreshHandler ManualRefreshed;

        public void Give(OptionGroupAccountType accountType)
        {
            var client = ClientService.GetInstance();
            UserBase user = accountType == OptionGroupAccountType.OptionAccount ? client.CurUserBase
                : client.GetUserBaseByBusiType(accountType == OptionGroupAccountType.FutuAccount ? BusiType.BusiFutu : BusiType.BusiSecu);
            if (user != null)
            {
                this.AccountChanged?.Invoke(new Account { AccountType = accountType, AccountID = user.AccountID, AcountName = user.AccountName });
            }
        }
    }
}
