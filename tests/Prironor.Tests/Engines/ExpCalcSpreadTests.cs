using System;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.Engines
{
    /// <summary>
    /// 019's spread calculator as the start joins it (CMDExpCalcService.Init after the option login
    /// on the shipped "opt" server): a user combination subscribed through PublicDataService has
    /// its legs subscribed by 019's own adapter, whose leg quotes come from the server; the 021
    /// engine's spread quote comes back onto the combination's snapshot.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ExpCalcSpreadTests
    {
        public ExpCalcSpreadTests() { new OptionLoginTests(); }

        [Fact]
        public void A_spread_is_quoted_from_its_legs_crossing_bid_and_ask_until_it_is_deleted()
        {
            var pds = PublicDataService.GetInstance();
            // Buy one call 10008004, sell two calls 10008005 (HSInsGateway.json).
            var comb = new UserCombContractModel { LocalID = 1502, ProductID = "CRSP", ExpireDate = "2612", CombName = "call ratio spread", MinPriceStep = 0.0001, MaxBatchNum = 10 };
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008004", ExchangeType = "10", Direction = '1', BaseSize = 1 });
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008005", ExchangeType = "10", Direction = '2', BaseSize = 2 });
            var snapshot = new UserCombContractMarketData(comb);
            pds.ReqSubUserCombContract(snapshot);
            var spread = pds.GetLastHQ(comb.CombCode, comb.ExchangeType);
            Assert.True(WaitUntil(() => spread.BuyAmount > 0), "no spread quote");

            RspQryHQSnapshot buy = pds.GetLastHQ("10008004", "10"), sell = pds.GetLastHQ("10008005", "10");
            Assert.True(buy.BuyPx > 0 && sell.SalePx > 0, "no leg quotes");
            Assert.Equal(buy.LastPx - 2 * sell.LastPx, spread.LastPx, 6);
            // The spread's bid sells the bought leg at its bid and buys the sold legs back at their ask; its ask the other way round.
            Assert.Equal(buy.BuyPx - 2 * sell.SalePx, spread.BuyPx, 6);
            Assert.Equal(buy.SalePx - 2 * sell.BuyPx, spread.SalePx, 6);
            Assert.Equal(Math.Min(buy.BuyAmount, Math.Floor(sell.SaleAmount / 2)), spread.BuyAmount);
            Assert.Equal(Math.Min(buy.SaleAmount, Math.Floor(sell.BuyAmount / 2)), spread.SaleAmount);

            // Deleted, the spread takes no more leg quotes: the server's next answer for a leg leaves it as it was.
            pds.ReqUnSubUserCombContract(snapshot);
            spread.LastPx = 0;
            bool answered = false;
            Action<RspQryHQSnapshot, bool> onQuote = (q, push) => { if (q.Code == "10008004") answered = true; };
            var client = ClientService.GetInstance();
            client.RspQryHQSnapshotNotify += onQuote;
            try
            {
                client.ReqQuoteQry("10008004", "10");
                Assert.True(WaitUntil(() => answered), "no answer for the leg");
            }
            finally { client.RspQryHQSnapshotNotify -= onQuote; }
            Assert.Equal(0, spread.LastPx);
        }

        [Fact]
        public void A_spread_with_a_formula_is_priced_by_its_formula()
        {
            var pds = PublicDataService.GetInstance();
            // Buy the call 10008002, sell the call 10008003, quoted as (p1 - p2) * 100.
            var comb = new UserCombContractModel { LocalID = 1503, ProductID = "FCS", ExpireDate = "2612", CombName = "formula spread", MinPriceStep = 0.0001, MaxBatchNum = 10, SpreadFormula = "(p1-p2)*100" };
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008002", ExchangeType = "10", Direction = '1', BaseSize = 1 });
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "10008003", ExchangeType = "10", Direction = '2', BaseSize = 1 });
            var snapshot = new UserCombContractMarketData(comb);
            pds.ReqSubUserCombContract(snapshot);
            try
            {
                var spread = pds.GetLastHQ(comb.CombCode, comb.ExchangeType);
                RspQryHQSnapshot first = pds.GetLastHQ("10008002", "10"), second = pds.GetLastHQ("10008003", "10");
                Assert.True(WaitUntil(() => spread.BuyAmount > 0 && first.LastPx > 0 && second.LastPx > 0 && Math.Abs(spread.LastPx - (first.LastPx - second.LastPx) * 100) < 1e-6), "the spread is not quoted by its formula: " + spread.LastPx);
                Assert.Equal((first.BuyPx - second.SalePx) * 100, spread.BuyPx, 6);
            }
            finally { pds.ReqUnSubUserCombContract(snapshot); }
        }
    }
}
