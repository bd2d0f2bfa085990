using System.Collections.Generic;
using System.Linq;
using SELLAFEN;
using SELLAFEN.OptionArbitrage;
using Xunit;

namespace Prironor.Tests.SellafenTrading
{
    /// <summary>
    /// The put-call parity arbitrage: from the quotes of the underlying and of each call/put pair the strategy
    /// finds the pair whose conversion (buy underlying, sell call, buy put) is cheapest, and that pair becomes
    /// the three-leg group the trade manager sends (DoOpen).
    /// </summary>
    public class ParityArbitrageTests
    {
        private readonly OASubjectCode underlying = new OASubjectCode { SubjectCode = "510050", MarketType = "UZ", BuyPrice = 2.999m, SellPrice = 3.000m, TotalAmount = 900 };

        private OAOptionTCode Pair(double strike, decimal callBid, decimal callAsk, decimal putBid, decimal putAsk)
        {
            OAOptionCode Leg(OptionType type, decimal bid, decimal ask) => new OAOptionCode
            {
                OptionCode = (type == OptionType.Call ? "C" : "P") + strike,
                Type = type,
                StrikePrice = strike,
                Underlying = underlying,
                MarketType = "UZ",
                Multiplier = 10000,
                BuyPrice = bid,
                SellPrice = ask,
                TotalAmount = 300,
            };
            return new OAOptionTCode { ExercisePrice = strike, COptionCode = Leg(OptionType.Call, callBid, callAsk), POptionCode = Leg(OptionType.Put, putBid, putAsk) };
        }

        [Fact]
        public void CheapestConversionBecomesTheGroupToOpen()
        {
            var strategy = new OAPutCallParityStrategy();
            // Conversion cost S_ask - (K + C_bid - P_ask) per pair: 2.9 gives -0.010, 3.0 gives -0.025, 3.1 gives -0.010.
            var pairs = new List<OAOptionTCode>
            {
                Pair(2.9, callBid: 0.150m, callAsk: 0.152m, putBid: 0.038m, putAsk: 0.040m),
                Pair(3.0, callBid: 0.095m, callAsk: 0.097m, putBid: 0.068m, putAsk: 0.070m),
                Pair(3.1, callBid: 0.030m, callAsk: 0.032m, putBid: 0.118m, putAsk: 0.120m),
            };

            Assert.True(strategy.FindBestGroups(pairs, out BestGroup best, out BestGroup _));

            // 3.0: 3.000 - (3.0 + 0.095 - 0.070) = -0.025, the lowest of the three.
            var chosen = Assert.Single(best.OptionTCodes);
            Assert.Equal(3.0, chosen.ExercisePrice);
            Assert.Equal(-0.025, best.OpenDiff, 6);

            List<OAGroupCode> legs = strategy.CreateOpenGroup(best.OptionTCodes, best.BSDirection);

            Assert.Equal(new[] { "510050", "C3", "P3" }, legs.Select(l => l.GroupCode));
            Assert.Equal(new EntrustBS?[] { EntrustBS.Buy, EntrustBS.Sell, EntrustBS.Buy }, legs.Select(l => l.BSDirection));
        }

        [Fact]
        public void PairWithoutATwoSidedQuoteIsNeverChosen()
        {
            var strategy = new OAPutCallParityStrategy();
            var pairs = new List<OAOptionTCode>
            {
                // The cheapest on paper, but its put has no bid.
                Pair(3.0, callBid: 0.200m, callAsk: 0.202m, putBid: 0m, putAsk: 0.010m),
                Pair(2.9, callBid: 0.150m, callAsk: 0.152m, putBid: 0.038m, putAsk: 0.040m),
            };

            strategy.FindBestGroups(pairs, out BestGroup best, out BestGroup _);

            Assert.Equal(2.9, Assert.Single(best.OptionTCodes).ExercisePrice);
        }

        [Fact]
        public void PendingOrderOnTheUnderlyingReachesItsClassWhileNoClassIsSelected()
        {
            // The class 510050 of the shipped platform data (device.hs), with one call on 50ETF.
            var manager = new OAOptionManager();
            manager.InitStockOptionInfo(new List<OptionCodeItem>
            {
                new OptionCodeItem { StockCode = "510050", OptionCode = "10008001", ContractCode = "510050C2812M02800", ExchangeType = "1",
                    OptionType = OptionType.Call, ExercisePrice = 2.8, AmountPerHand = 10000, EndDate = 20281227 },
            }, new List<ContractCodeQueryResponse>());
            var monitor = new OAEntrustMonitor();
            manager.InitEntrustCallBack(monitor);

            monitor.UpdateResponse(new StockEntrustQueryResponse { EntrustNo = 1, StockCode = "510050", EntrustBS = EntrustBS.Buy, EntrustAmount = 1000, EntrustPrice = 3.0 });

            Assert.Null(manager.SelOptionClass);
            Assert.Equal(1000, manager.OptionClassAllInfo["510050"].UnderlyingCodes.Single(u => u.SubjectCode == "510050").BuyHangAmount);
        }
    }
}
