using System.Linq;
using Prironor.Common.Utilities;
using Prironor.Plugin.OptionTrade.ViewModel;
using Prironor.Tests.BusinessCore;
using Xunit;

namespace Prironor.Tests.PluginOptionTrade
{
    /// <summary>
    /// The option trade window's system status list (054 SystemStatusViewModel): one row per
    /// logged-in account with its trade server and the trade connection's state, after the
    /// securities login the business-core tests make (70001 on the shipped "secu" server).
    /// </summary>
    [Collection("SqlQueueService")]
    public class SystemStatusTests
    {
        [Fact]
        public void A_logged_in_account_shows_its_trade_connection_connected()
        {
            new ClientServiceTests();

            var vm = new SystemStatusViewModel();

            var row = vm.SystemStatusList.Single(r => r.Value.StartsWith("70001,"));
            Assert.EndsWith("\t" + ResourceUtility.LoadString("SystemStatus_Connected") + "\t", row.Value);
        }
    }
}
