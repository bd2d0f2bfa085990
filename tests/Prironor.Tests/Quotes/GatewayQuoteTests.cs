using System;
using System.Collections.Concurrent;
using System.Linq;
using CommonDataInterfaceCenter;
using Prironor.Api.HQAPI.Services;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.Quotes
{
    /// <summary>
    /// Quotes of the option login (OptionLoginTests: 90001 on the shipped "opt") from the gateway's quote
    /// front, the shipped "hq" (HSInsGateway.json: 510050 bid 3.049 / ask 3.051 with 5000 each, a tick of
    /// 0.001), and of its underlying from the connection that subscribed it, as the screens take them.
    /// </summary>
    [Collection("SqlQueueService")]
    public class GatewayQuoteTests
    {
        public GatewayQuoteTests()
        {
            new OptionLoginTests();
        }

        [Fact]
        public void An_options_change_on_the_quote_screens_is_counted_from_its_previous_settlement()
        {
            // 10008004: previous close 0.0664, no previous settlement of its own in the data file.
            var client = ClientService.GetInstance();
            RspQryHQSnapshot pushed = null;
            var subscriber = new QuoteSubscriber { Subscriber = nameof(GatewayQuoteTests), QuotePushReceived = (hq, isPush) => { if (isPush && hq.Code == "10008004") pushed = hq; } };
            client.ReqSubHq(subscriber, "10008004", "10");
            try
            {
                Assert.True(WaitUntil(() => pushed != null), "no quote of 10008004");
                Assert.Equal(0.0664, pushed.PrevSettlement);
                Assert.Equal(Math.Round(pushed.LastPx - 0.0664, 4), pushed.PxChange);
            }
            finally { client.ReqCancelSubHq(subscriber, "10008004", "10"); }
        }

        [Fact]
        public void A_held_options_greeks_reach_the_risk_monitor_after_the_login()
        {
            // As the risk monitor (055 RiskMonitorWinVm) subscribes: the underlyings, then the positions'
            // codes, already subscribed by the login; its rows take the greeks of the quotes pushed to it.
            // The login ends with SystemInit, whose OptionGreeksCalc.Init pairs the series then loaded; in
            // this test process another login may have ended it first, before the option series came.
            OptionGreeksCalc.GetInstance().Init();
            var client = ClientService.GetInstance();
            var deltas = new ConcurrentQueue<double>();
            var monitor = new QuoteSubscriber { Subscriber = "RiskMonitorUc", QuotePushReceived = (hq, isPush) => { if (hq.Code == "10008003") deltas.Enqueue(hq.Delta); } };
            client.ReqSubHq(monitor, "510050", "1");
            client.ReqSubHq(monitor, "10008003", "10");
            try
            {
                Assert.True(WaitUntil(() => deltas.Any(d => d > 0 && d < 1)), "deltas of 10008003: " + string.Join(", ", deltas));
            }
            finally
            {
                client.ReqCancelSubHq(monitor, "10008003", "10");
                client.ReqCancelSubHq(monitor, "510050", "1");
            }
        }

        /// <summary>
        /// 510050's served levels (bid prices, then ask prices) on the quote connection its subscription went to.
        /// ClientService subscribes a code once, under the business type it has when first asked: with the option
        /// login's underlyings loaded, the option login's quote front (the shipped "hq": the next ticks); when the
        /// securities login (70001 holds 510050) asked first, the securities quote server of its entry (the shipped
        /// "secuhq", the T2 stand-in: one level a side).
        /// </summary>
        private static string[] ServedLevels()
        {
            var quotes = HQServiceMgr.GetInstance();
            if (quotes.GetSubscribedContracted(quotes.GetQuoteApi(BusiType.Sopt)).Any(r => r.InstrumentID == "510050"))
                return new[] { "3.049", "3.048", "3.047", "3.046", "3.045", "3.051", "3.052", "3.053", "3.054", "3.055" };
            Assert.Contains(quotes.GetSubscribedContracted(quotes.GetQuoteApi(BusiType.Secu)), r => r.InstrumentID == "510050");
            return new[] { "3.049", "0", "0", "0", "0", "3.051", "0", "0", "0", "0" };
        }

        [Fact]
        public void The_strategy_screens_get_the_underlyings_spot_and_five_levels_from_its_quote_connection()
        {
            // The strategy screens (057-059) subscribe the underlyings through 060 GetAllSecMarket and read them back
            // with GetMarketSecData, 060's conversion (ResearchConvert) of the program's quote; 057 StockOrderViewModel
            // shows its levels.
            TradeUtility.getInstance().GetAllSecMarket(new CommonSecOptionMarketFilter { Id = nameof(GatewayQuoteTests) + "Spot" });
            string[] served = ServedLevels();
            CommonSecMarketInfo spot = null;
            Func<string[]> levels = () => new[] { spot.buy_price1, spot.buy_price2, spot.buy_price3, spot.buy_price4, spot.buy_price5, spot.sale_price1, spot.sale_price2, spot.sale_price3, spot.sale_price4, spot.sale_price5 };
            Assert.True(WaitUntil(() => { spot = TradeUtility.getInstance().GetMarketSecData()["510050"]; return levels().SequenceEqual(served); }), "levels of 510050: " + string.Join(", ", levels()));
            Assert.Equal("3.05", spot.last_price);
        }
    }
}
