using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// The notice window (30090, 054 NotifyMessageView) shows 027's NotifyMessageVM. Option account
    /// 90001, logged in on the shipped "opt", has one notice in HSInsGateway.json; the client-notice
    /// query (ClientService → 018 LoginMgr → 014 → 002 → the gateway) brings it to the open window.
    /// </summary>
    [Collection("SqlQueueService")]
    public class NoticeTests
    {
        [Fact]
        public void A_notice_the_gateway_holds_for_the_account_reaches_the_open_notice_window()
        {
            new OptionLoginTests();
            var window = NotifyMessageVM.GetInstance();
            int before = window.TotalCount;

            ClientService.GetInstance().QryClientNotice(new ReqClientNotice());

            Assert.True(WaitUntil(() => window.TotalCount > before && window.Title == "期权风险提示"), "the notice did not reach the window");
            Assert.Equal("90001", window.WindowTitle);
            Assert.Equal("期权合约到期前请关注行权日与保证金变化。", window.CurrMsg);
        }
    }
}
