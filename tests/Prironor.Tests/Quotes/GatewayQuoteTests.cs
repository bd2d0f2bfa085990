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
    /// 0.001), as the screens take them.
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
        /// Whether 510050's quotes are the option login's quote front's (the shipped "hq") to give. ClientService
        /// subscribes a code once, under the type of the login that asks first: with the option login alone, the
        /// front; a securities login in this process (70001 holds 510050) may have asked first, under the securities
        /// type, whose quotes here (no connection of their own, at most the history one) stream nothing, so the
        /// screens keep the snapshot.
        /// </summary>
        private static bool QuotedOnTheFront()
        {
            var quotes = HQServiceMgr.GetInstance();
            bool subscribed = quotes.GetSubscribedContracted(quotes.GetQuoteApi(BusiType.Sopt)).Any(r => r.InstrumentID == "510050");
            return subscribed || ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Secu).Count == 0;
        }

        [Fact]
        public void The_strategy_screens_get_the_underlyings_spot_from_the_option_logins_quote_front()
        {
            // The strategy screens (057-059) subscribe the underlyings through 060 GetAllSecMarket and read
            // them back with GetMarketSecData. The gateway's book has 5000 at 510050's fifth ask (the H5 book others).
            var client = ClientService.GetInstance();
            bool pushed = false;
            Action<RspQryHQSnapshot, bool> onQuote = (hq, isPush) => { if (isPush && hq.Code == "510050" && hq.OfferGrp.Count == 5 && hq.OfferGrp[4].EntrustCount == 5000) pushed = true; };
            client.RspQryHQSnapshotNotify += onQuote;
            try
            {
                TradeUtility.getInstance().GetAllSecMarket(new CommonSecOptionMarketFilter { Id = nameof(GatewayQuoteTests) + "Spot" });
                Assert.True(WaitUntil(() => pushed || !QuotedOnTheFront()), "no quote of 510050 from the gateway's quote front");
                Assert.Equal("3.05", TradeUtility.getInstance().GetMarketSecData()["510050"].last_price);
            }
            finally { client.RspQryHQSnapshotNotify -= onQuote; }
        }

        [Fact]
        public void The_underlyings_quote_carries_the_five_levels_the_stock_supplement_shows()
        {
            // 057 StockOrderViewModel shows the levels of 060's conversion (ResearchConvert) of 510050's quote.
            var fromGateway = new ConcurrentQueue<CommonSecMarketInfo>();
            var filter = new CommonSecOptionMarketFilter { Id = nameof(GatewayQuoteTests) + "Levels" };
            filter.EventName = info => { if (info.stock_code == "510050" && info.sale_amount5 == "5000") fromGateway.Enqueue(info); };
            TradeUtility.getInstance().GetAllSecMarket(filter);
            if (!QuotedOnTheFront()) return;
            Assert.True(WaitUntil(() => fromGateway.Any()), "no five-level quote of 510050 from the gateway");
            CommonSecMarketInfo spot = fromGateway.First();
            Assert.Equal(new[] { "3.049", "3.048", "3.047", "3.046", "3.045" }, new[] { spot.buy_price1, spot.buy_price2, spot.buy_price3, spot.buy_price4, spot.buy_price5 });
            Assert.Equal(new[] { "3.051", "3.052", "3.053", "3.054", "3.055" }, new[] { spot.sale_price1, spot.sale_price2, spot.sale_price3, spot.sale_price4, spot.sale_price5 });
        }
    }
}
