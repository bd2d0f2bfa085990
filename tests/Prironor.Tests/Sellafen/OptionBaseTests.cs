using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN.OptionBase;
using Xunit;

namespace Prironor.Tests.Sellafen
{
    /// <summary>
    /// The option class of the shipped platform data (MarketData/device.hs: 510050 in market XSHG)
    /// and its series as the platform's own H5 source serves them from H5Quotes.json: 50ETF at 3.050
    /// and 20 options, calls and puts at 2.80-3.20 on two expiries. The IV snapshots the analysis
    /// screens read (smile 042, term structure 043) are checked against the platform's IV quotes,
    /// which the source prices on its own (CalcBsModel, r = 5%, as OptionShotManager's rate).
    /// </summary>
    public class OptionBaseTests
    {
        private static QuoteSnapshot PlatformIV(string code)
        {
            return IuvContext.QuoteAdapter.GetSnapshot(IVManager.TopicString_IV + code, IVManager.MarketCode_IV);
        }

        [Fact]
        public void OptionChainOfAClassComesFromTheQuoteAdapterInExpiryAndStrikeOrder()
        {
            var helper = SELLAFENOptionHelper.Instance;

            var chain = helper.GetOptionListOfBread(helper.GetOptionInfo("510050"));

            // Each expiry: per strike its call (8001-8005 / 8011-8015) before its put (8006-8010 / 8016-8020).
            var expected = new[] { 0, 10 }.SelectMany(m => Enumerable.Range(1, 5).SelectMany(k => new[] { 8000 + m + k, 8005 + m + k })).Select(c => "1000" + c);
            Assert.Equal(expected, chain.Select(o => o.ProdCode));
            Assert.All(chain, o => Assert.Equal("XSHG", o.MarketCode));
        }

        [Fact]
        public void IVSnapshotsRecoverTheVolatilityOfTheOptionPrices()
        {
            var iv = OptionShotManager.Instance.GetIVSnapShot("510050");

            Assert.Equal(20, iv.Count);
            foreach (var option in iv)
            {
                var quoted = PlatformIV(option.ProdCode.Substring(IVManager.TopicString_IV.Length));
                Assert.Equal(IVManager.MarketCode_IV, option.MarketCode);
                Assert.Equal(quoted.CallPut, option.CallPut);
                Assert.InRange(option.TheoIV, 0.05, 1);
                Assert.Equal(quoted.TheoIV, option.TheoIV, 3);
                Assert.Equal(quoted.IVBidInfos[0].IV, option.IVBidInfos[0].IV, 3);
                Assert.Equal(quoted.Delta, option.Delta, 3);
            }
            Assert.All(iv.Where(o => o.CallPut == "P"), o => Assert.True(o.Delta < 0));
        }

        [Fact]
        public void EachExpiryCarriesTheVolatilityOfItsAtTheMoneyStrike()
        {
            var iv = OptionShotManager.Instance.GetIVSnapShot("510050");

            // 3.00 is the strike nearest 3.050: the expiry's ATM IV is the mean of its call's and put's.
            var months = iv.GroupBy(o => o.ExpireDate).OrderBy(g => g.Key).ToList();
            Assert.Equal(2, months.Count);
            var near = new[] { "10008003", "10008008" }.Average(c => PlatformIV(c).TheoIV);
            var far = new[] { "10008013", "10008018" }.Average(c => PlatformIV(c).TheoIV);
            Assert.All(months[0], o => Assert.Equal(near, o.ATMIV, 3));
            Assert.All(months[1], o => Assert.Equal(far, o.ATMIV, 3));
        }

        [Fact]
        public void IVSnapshotsOfOneExpiryUseThatExpirysTime()
        {
            int far = SELLAFENOptionHelper.Instance.GetOptionListOfBread(SELLAFENOptionHelper.Instance.GetOptionInfo("510050")).Max(o => o.ExpireDate);

            var iv = OptionShotManager.Instance.GetIVSnapShot("510050", null, far);

            Assert.Equal(Enumerable.Range(8011, 10).Select(c => IVManager.TopicString_IV + "1000" + c), iv.Select(o => o.ProdCode).OrderBy(c => c));
            Assert.Equal(PlatformIV("10008013").TheoIV, iv.Single(o => o.ProdCode == IVManager.TopicString_IV + "10008013").TheoIV, 3);
        }

        [Fact]
        public void OrderPriceAndAmountFollowTheBook()
        {
            // HK index options carry no limit prices (UpPrice 0): a buy at the ask is priced at the ask.
            var hk = IuvContext.QuoteAdapter.GetSnapshot("HSI24000C1", "XHKF");
            Assert.Equal((double)hk.OfferInfos[0].Price, SELLAFEN.QuoteHelper.GetHandicapPrice(hk, SELLAFEN.Handicap.SellPrice1, SELLAFEN.EntrustBS.Buy, SELLAFEN.OffsetType.Tick, 0));

            // A sell at the second bid trades against the two bids priced at or above it.
            var etf = IuvContext.QuoteAdapter.GetSnapshot("510050", "XSHG");
            Assert.Equal((int)(etf.BidInfos[0].Amount + etf.BidInfos[1].Amount), SELLAFEN.QuoteHelper.GetHandicapAmount(etf, (double)etf.BidInfos[1].Price, SELLAFEN.EntrustBS.Sell));
        }

        [Fact]
        public void MonthsOfAClassCarryTheUnderlying()
        {
            var months = OptionShotManager.Instance.GetMonthsInfos("510050");

            Assert.Equal(2, months.Count);
            Assert.True(months[0].ExpireDate < months[1].ExpireDate);
            Assert.All(months, m => Assert.Equal(("510050", "XSHG"), (m.Underlying.ProdCode, m.Underlying.MarketCode)));
        }

        /// <summary>A market of its own (XTST) whose first 100 products by multiplier are all CU contracts.</summary>
        private sealed class FuturesMarket : VirtualQuoteBase
        {
            public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> codes, IList<string> marketCodes, SpecialMarker marker, string sortField, IList<string> fields, int start, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback = null)
            {
                return marketCodes?.Contains("XTST") == true ? Enumerable.Range(0, count).Select(i => new QuoteSnapshot { ProdCode = "CU" + i, MarketCode = "XTST", SharesPerHand = 5 }).ToList() : new List<QuoteSnapshot>();
            }

            public override QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
            {
                return prodCode == "RB2405" && marketCode == "XTST" ? new QuoteSnapshot { ProdCode = prodCode, MarketCode = marketCode, SharesPerHand = 10 } : null;
            }

            public override IList<CodeProperty> GetCodeProperty(List<QuoteCode> codes)
            {
                return codes?.Any(c => c.ProdCode == "RB2405") == true ? new List<CodeProperty> { new CodeProperty { MinMove = 1, PriceScaleUnit = "1" } } : new List<CodeProperty>();
            }
        }

        [Fact]
        public void MultiplierOfAFutureBeyondTheFirstProductsComesFromItsOwnSnapshot()
        {
            IuvContext.QuoteAdapter.Register(new FuturesMarket());

            var unit = SELLAFEN.Common.FutureHelper.GetMultiplierChangedUnit("RB2405", "XTST");

            Assert.Equal((10, 1.0), (unit.ContractMultiplier, unit.ChangedUnit));
        }

        [Fact]
        public void TimedActionsShareTheTimersWorkerThreads()
        {
            // One worker: while an action at a time holds it, a one-time action waits its turn.
            var timer = new SELLAFEN.TimerInvoke(1, 1);
            var busy = new ManualResetEventSlim();
            var oneTime = new ManualResetEventSlim();
            timer.AddAction(DateTime.Now, o => { busy.Set(); Thread.Sleep(1000); });
            Assert.True(busy.Wait(2000));

            timer.AddOneTimeAction(TimeSpan.FromMilliseconds(10), o => oneTime.Set());

            Assert.False(oneTime.Wait(300));
            Assert.True(oneTime.Wait(2000));
        }
    }
}
