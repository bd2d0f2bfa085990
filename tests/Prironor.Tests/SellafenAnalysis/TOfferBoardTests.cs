using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Core;
using IUV.Common.Models;
using SELLAFEN;
using SELLAFEN.CalculateModule;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionTOfferManger;
using Xunit;

namespace Prironor.Tests.SellafenAnalysis
{
    /// <summary>
    /// The T offer board (040, plugin 50020): OptionTOfferManger builds its OptionTOfferQuoteMonitorRegion,
    /// a view model whose constructor sets up its state and runs Init: the classes (device.hs), the
    /// underlyings and options of the platform's markets, the board of the first market type's (UZ)
    /// class 510050 at its near expiry, the underlying's volatilities and the subscriptions, all from
    /// the platform's H5 source.
    /// The board's subscriptions reach every platform source, also 044's IUVHQAdapter and through it
    /// ClientService, so the test runs in the collection of the tests that log in through ClientService.
    /// </summary>
    [Collection("SqlQueueService")]
    public class TOfferBoardTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>A quote source behind the platform that keeps, per code, the last subscription type a board asked for.</summary>
        private sealed class Subscriptions : VirtualQuoteBase
        {
            public object Board;
            public readonly Dictionary<string, SubscribeType> Last = new Dictionary<string, SubscribeType>();

            public override void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
            {
                if (targetObj == Board)
                {
                    foreach (var code in productKeys)
                    {
                        Last[code.ProdCode] = subType;
                    }
                }
            }
        }

        private static readonly Lazy<Subscriptions> subscriptions = new Lazy<Subscriptions>(() =>
        {
            var source = new Subscriptions();
            IuvContext.QuoteAdapter.Register(source);
            return source;
        });

        /// <summary>
        /// The region as its constructor (OptionTOfferQuoteMonitorRegion.Init.cs) leaves it. The constructor
        /// itself can't run on this host (its error path shows a WPF MessageBox, whose assembly the test
        /// host can't load), so its steps are taken here in its order, ending with its call of Init.
        /// </summary>
        private static OptionTOfferQuoteMonitorRegion Region()
        {
            var type = typeof(OptionTOfferQuoteMonitorRegion);
            var region = (OptionTOfferQuoteMonitorRegion)RuntimeHelpers.GetUninitializedObject(type);
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            Action<string, object> set = (name, value) => type.GetField(name, Private).SetValue(region, value);
            foreach (var name in new[] { "initLock", "portfolioLock", "optionLock", "snapshotLock", "subscribeLock" })
            {
                set(name, new object());
            }

            foreach (var name in new[] { "pendingSnapshotsByKey", "latestSnapshotsByCode" })
            {
                set(name, Activator.CreateInstance(type.GetField(name, Private).FieldType));
            }

            set("refreshCancellation", new System.Threading.CancellationTokenSource());
            region.DefaultWindowTemplateName = "OptionTOfferQuoteMonitorRegion";
            IuvContext.QuoteAdapter.OnPublished += (OnQuotePublishedEventHandler)type.GetMethod("OnSnapshotReceived", Private).CreateDelegate(typeof(OnQuotePublishedEventHandler), region);
            region.OptionExpirations = new ObservableCollection<OptionExpiration>();
            region.CurOptionExpirations = new ObservableCollection<OptionExpiration>();
            region.lastCurOptionExpirations = new ObservableCollection<OptionExpiration>();
            region.SubjectCodeInfos = new ObservableCollection<HSQCOTSubjectCode>();
            region.LastMonitorInfos = new Dictionary<string, OTMonitorInfo>();
            region.OptionClasss = new List<OTOptionClass>();
            set("currentMarketCode", "UZ");
            region.OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            region.AllOptionClasss = new List<OTOptionClass>();
            region.ProductOptionList = new List<QuoteSnapshot>();
            region.OptionTCodeInfos = new ObservableCollection<OTOptionTCode>();
            region.ExercisePriceNumberList = new ObservableCollection<string>();
            region.ClassfiyAggregates = new ObservableCollection<FiyAggregateClass>();
            region.AllColumnSubject = new ObservableCollection<ColumnSubject>();
            region.BaseOptionQuoteList = new List<QuoteCode>();
            region.OptionIVQuoteList = new List<QuoteCode>();
            region.UnderlyingQuoteList = new List<QuoteCode>();
            set("productSnapshots", new Dictionary<string, QuoteSnapshot>());
            set("snapshotsByCode", new Dictionary<string, QuoteSnapshot>());
            set("pendingCount", region.GetHashCode());
            ((OEventQueue)type.GetField("eventQueue", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).RegisterEventOnce(region.GetHashCode());
            region.Init();
            return region;
        }

        [Fact]
        public void BoardOfThe50ETFNearExpiryCarriesQuotesVolatilitiesAndTheUnderlyingsHVAndAtmIV()
        {
            var region = Region();
            try
            {
                var iv = OptionShotManager.Instance.GetIVSnapShot("510050");
                int near = iv.Min(o => o.ExpireDate);
                Assert.Equal(near.ToString().Substring(2, 4), Assert.Single(region.CurOptionExpirations).Month);

                // One row per strike, call and put of the near expiry, with their quotes and the IVs and
                // greeks of the platform's volatility quotes, as the program's own IV snapshots have them.
                Assert.Equal(new[] { 2.80, 2.90, 3.00, 3.10, 3.20 }, region.OptionTCodeInfos.Select(r => r.ExercisePrice));
                var row = region.OptionTCodeInfos.Single(r => r.ExercisePrice == 3.00);
                Assert.Equal(("10008003", "10008008"), (row.COptionCode.OptionCode, row.POptionCode.OptionCode));
                Assert.Equal((0.1166m, 0.1161m, 0.1171m), (row.COptionCode.LastPrice, row.COptionCode.BuyPrice, row.COptionCode.SellPrice));
                foreach (var leg in region.OptionTCodeInfos.SelectMany(r => new[] { r.COptionCode, r.POptionCode }))
                {
                    var own = iv.Single(o => o.ProdCode == IVManager.TopicString_IV + leg.OptionCode);
                    Assert.Equal(own.TheoIV, leg.LastIV, 3);
                    Assert.Equal(own.Delta, leg.Delta, 3);
                }

                // The underlying: Garman-Klass HV of its last 20 days and the near expiry's ATM IV, in percent.
                var subject = Assert.Single(region.SubjectCodeInfos);
                Assert.Equal(("510050", "XSHG"), (subject.SubjectCode, subject.MarketCode));
                var days = IuvContext.QuoteAdapter.GetKLineByRange("510050", "XSHG", long.Parse(DateTime.Now.AddDays(-100).ToString("yyyyMMdd")),
                    long.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")), KLinePeriod.Daily);
                var bars = days.Skip(days.Count - 21).ToList();
                var hv = RealizedVolCalculator.GetLowFreqHisVol(bars.Select(k => (double)k.OpenPrice).ToList(), bars.Select(k => (double)k.ClosePrice).ToList(),
                    bars.Select(k => (double)k.HighPrice).ToList(), bars.Select(k => (double)k.LowPrice).ToList(), 20, LFHVEstimator.GarmanKlass, 245);
                Assert.Equal(Math.Round(hv.Last() * 100, 2), subject.HV20Value);
                Assert.Equal(iv.First(o => o.ExpireDate == near).ATMIV * 100, double.Parse(subject.ATMVol), 1);
            }
            finally
            {
                region.CancelSubcrib();
            }
        }

        [Fact]
        public void SwitchingToTheSugarMarketUnsubscribesThe50ETFAndItsOptions()
        {
            var region = Region();
            try
            {
                var left = region.BaseOptionQuoteList.Concat(region.UnderlyingQuoteList).Select(c => c.ProdCode).ToList();
                subscriptions.Value.Board = region;
                Action<string, object[]> step = (name, args) => typeof(OptionTOfferQuoteMonitorRegion).GetMethod(name, Private).Invoke(region, args);
                // the market picker's steps (ZJ, the sugar class SR), then the expiry picker's with SR's first expiry
                region.MarketType = "ZJ";
                step("RefreshOptionClasses", null);
                step("SetCurrentMarketCode", new object[] { "ZJ" });
                region.CurOptionExpirations = new ObservableCollection<OptionExpiration> { region.GetMonth().First() };
                step("UpdateOptionTCodes", null);

                Assert.Contains("510050", left);
                Assert.All(left, code => Assert.Equal(SubscribeType.Unsubscribe, subscriptions.Value.Last[code]));
                Assert.NotEmpty(region.BaseOptionQuoteList);
                Assert.All(region.BaseOptionQuoteList, c => Assert.Equal(SubscribeType.Base, subscriptions.Value.Last[c.ProdCode]));
            }
            finally
            {
                region.CancelSubcrib();
            }
        }

        [Fact]
        public void GreeksReachTheBoardWhenSeveralStrikesListOnlyACall()
        {
            var type = typeof(OptionTOfferQuoteMonitorRegion);
            var region = (OptionTOfferQuoteMonitorRegion)RuntimeHelpers.GetUninitializedObject(type);
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            type.GetField("portfolioLock", Private).SetValue(region, new object());
            type.GetField("optionLock", Private).SetValue(region, new object());
            Func<string, OTOptionTCode> callOnly = code => { var row = new OTOptionTCode(); row.COptionCode.OptionCode = code; return row; };
            region.OptionTCodeInfos = new ObservableCollection<OTOptionTCode> { callOnly("10008003"), callOnly("10008004") };

            type.GetMethod("UpdateOptionGreeks", Private).Invoke(region, new object[] { new List<QuoteSnapshot> { new QuoteSnapshot { ProdCode = "10008003", Delta = 0.5 } } });

            Assert.Equal(0.5, region.OptionTCodeInfos[0].COptionCode.Delta);
        }
    }
}
