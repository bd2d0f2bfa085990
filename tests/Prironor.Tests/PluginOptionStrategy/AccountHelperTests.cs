using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.Plugin.OptionRiskManager.ViewModel;
using SELLAFEN;
using Xunit;

namespace Prironor.Tests.PluginOptionStrategy
{
    /// <summary>
    /// The risk-manager window tells its SELLAFEN control which account to show through
    /// IComponentHelper (bound to the control's ComponentHelper): a risk-room user becomes an
    /// option account of the matching group type; any other user is not announced.
    /// </summary>
    public class AccountHelperTests
    {
        [Fact]
        public void A_firm_risk_room_user_is_announced_as_its_head_option_account_and_others_are_not()
        {
            var helper = new IComponentHelper();
            var raised = new List<Account>();
            helper.AccountChanged += a => { raised.Add(a); return null; };

            helper.Test(new UserBase { AccountID = "70001", AccountName = "firm", BusiType = BusiType.OptionRiskRoom_Firm });
            helper.Test(new UserBase { AccountID = "70002", AccountName = "secu", BusiType = BusiType.Secu });

            var account = Assert.Single(raised);
            Assert.Equal(OptionGroupAccountType.OptionAccount, account.AccountType);
            Assert.Equal("70001", account.AccountID);
            Assert.Equal("firm", account.AcountName);
        }
    }
}
