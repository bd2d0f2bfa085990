using System.Collections.Generic;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Tests.BusinessCore;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// The notice window (30090, 054 NotifyMessageView) shows 027's NotifyMessageVM. Option account
    /// 90001, logged in on the shipped "opt", has one notice in HSInsGateway.json, which the login
    /// asks for once the account is loaded (018 LoginMgr → 014 → 002 → the gateway); futures
    /// operator 8001 on "futu" trades F80001, whose notice in T2Server.json the T2 stand-in pushes
    /// when the login subscribes the notices (33113).
    /// </summary>
    [Collection("SqlQueueService")]
    public class NoticeTests
    {
        /// <summary>The notices the window pages through with its buttons, as "account title text".</summary>
        private static List<string> Listed()
        {
            var window = NotifyMessageVM.GetInstance();
            for (int i = 0; i < window.TotalCount; i++)
                window.DownCommand.Execute(null);
            var listed = new List<string>();
            for (int i = 0; i < window.TotalCount; i++)
            {
                listed.Add(window.WindowTitle + " " + window.Title + " " + window.CurrMsg);
                window.UpCommand.Execute(null);
            }
            return listed;
        }

        [Fact]
        public void The_option_login_brings_the_notice_the_gateway_holds_to_the_notice_window()
        {
            new OptionLoginTests();
            Assert.True(WaitUntil(() => Listed().Contains("90001 期权风险提示 期权合约到期前请关注行权日与保证金变化。")), "the notice did not reach the window: " + string.Join(" | ", Listed()));
        }

        [Fact]
        public void The_futures_login_brings_the_notice_of_its_trader_account_to_the_notice_window()
        {
            new FuturesLoginTests();
            Assert.True(WaitUntil(() => Listed().Contains("F80001 保证金提示 交易所自下一交易日起调整股指期货保证金比例。")), "the notice did not reach the window: " + string.Join(" | ", Listed()));
        }
    }
}
