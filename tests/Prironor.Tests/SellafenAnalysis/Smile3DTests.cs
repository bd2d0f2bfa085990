using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionVolatilitySmile;
using Xunit;

namespace Prironor.Tests.SellafenAnalysis
{
    /// <summary>
    /// The 3D smile (042 OptionVolatilitySmile3DRegion, plugin 50030) asks the foreign markets CBT,
    /// EUREX, HKEX and SGX for its underlyings and options; the shipped data holds HKEX's Hang Seng
    /// Index options, the class HSI of device.hs under the Hong Kong market type EF. The region's
    /// constructor names MessageBox, which can't load on this host, so Initialize runs on a region
    /// made without it, and the market picker's and the class picker's commands are taken as their steps.
    /// </summary>
    public class Smile3DTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>The 2D smile's region (OptionVolatilitySmileRegion), made the same way.</summary>
        private static OptionVolatilitySmileRegion SmileRegion()
        {
            var region = (OptionVolatilitySmileRegion)RuntimeHelpers.GetUninitializedObject(typeof(OptionVolatilitySmileRegion));
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            return region;
        }

        [Fact]
        public void SmileLineCheckboxesBeforeInitFindNoChartToRepaint()
        {
            var region = SmileRegion();
            typeof(OptionVolatilitySmileRegion).GetField("RegionStateLockObj", Private).SetValue(region, new object());

            Assert.Null(Record.Exception(() => region.OnCallChartChecked()));
            Assert.Null(Record.Exception(() => region.OnPutChartChecked()));
        }

        [Fact]
        public void SmileRefreshGoesPastAnotherClasssOptionToPriceTheNextOption()
        {
            var type = typeof(OptionVolatilitySmileRegion);
            var region = SmileRegion();
            region.CurOptionClass = new HSQCOTOptionClass(SELLAFENOptionHelper.Instance.GetOptionInfo("510050"));
            // XSHG also lists another class's option, which 50ETF's snapshots don't hold.
            var other = new OptionTCode { OptionCode = "10009001", IVOptionCode = "IV10009001" };
            var call = new OptionTCode { OptionCode = "10008001", IVOptionCode = "IV10008001", Underlying = "510050" };
            region.AllOptionCodeDcit = new Dictionary<string, List<OptionTCode>> { ["XSHG"] = new List<OptionTCode> { other, call } };
            type.GetProperty("BaseOptionQuoteDict", Private).SetValue(region, new Dictionary<string, QuoteSnapshot> { ["10008001"] = new QuoteSnapshot { CallPut = "C", ExercisePrice = 2.8m, OfferInfos = { new BidOfferInfo { Price = 0.27m } }, BidInfos = { new BidOfferInfo { Price = 0.25m } } } });
            type.GetField("iVOptionQuoteDict", Private).SetValue(region, new Dictionary<string, QuoteSnapshot> { ["IV10008001"] = new QuoteSnapshot { TheoIV = 0.2 } });
            type.GetField("subjectQuoteDict", Private).SetValue(region, new Dictionary<string, QuoteSnapshot> { ["510050"] = new QuoteSnapshot { LastPrice = 3.0m } });

            type.GetMethod("RefreshOptionTCodesBaseInitalOption", Private).Invoke(region, null);

            Assert.Equal((0.26m, 0.2, 0.2), (call.MiddleValue, call.CallTHIV, Math.Round(call.InnerPalue, 4)));
        }

        [Fact]
        public void HongKongMarketShowsEachExpirysHSICallsAtTheVolatilitiesOfTheirServedPrices()
        {
            var type = typeof(OptionVolatilitySmile3DRegion);
            var region = (OptionVolatilitySmile3DRegion)RuntimeHelpers.GetUninitializedObject(type);
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            try
            {
                Task.Run(() => region.Initialize());
                var deadline = DateTime.Now + TimeSpan.FromSeconds(20);
                while ((region.Data == null || region.IsRunning) && DateTime.Now < deadline)
                {
                    Thread.Sleep(20);
                }

                // The class, the underlying and the options are loaded.
                Assert.True((bool)type.GetMethod("CheckGetDataIsAvaliable", Private).Invoke(region, null));
                Assert.Equal(("HSI", "XHKF"), region.GetUnderlyingQuoteCode().Select(c => (c.ProdCode, c.MarketCode)).Single());

                region.MarketType = region.MarketTypeList.Single(m => m.Value == "EF");
                Assert.Equal("Hong Kong Futures Exchange", region.MarketType.Name);
                type.GetMethod("GetOptionClassList", Private).Invoke(region, new object[] { region.MarketType.Value });
                Task.Run(() => (Task)type.GetMethod("OnOptionClassChanged", Private).Invoke(region, null)).Wait();

                Assert.Equal("HSI", Assert.Single(region.OptionClass).Name);
                Assert.Equal(2, region.Data.Count);
                double spot = (double)IuvContext.QuoteAdapter.GetSnapshot("HSI", "XHKF").LastPrice;
                var served = IuvContext.QuoteAdapter.GetProductList(new OptionFilterParam { MarketCodes = new List<string> { "HKEX" } }).ToDictionary(o => o.ProdCode);
                foreach (var month in region.Data)
                {
                    Assert.Equal(new[] { 23000.0, 23500, 24000, 24500, 25000 }, month.OptionCodes.Select(o => o.ExercisePrice).OrderBy(k => k));
                    double t = (DateTimeHelper.IntToDate(month.OptionExpiration.ExpireDate) - DateTime.Today).TotalDays / 365.0;
                    // Each call's IV prices it back at its served price (none on its expiry day).
                    foreach (var call in month.OptionCodes.Where(o => t > 0))
                    {
                        double price = new BSPricingModel().CalcOptionPrice(spot, call.ExercisePrice, 0.05, 0, call.CallTHIV, t, OptionType.CALL, 1E-4);
                        Assert.Equal((double)served[call.OptionCode].LastPrice, price, 0.5);
                        Assert.True(call.CallBidIV < call.CallTHIV && call.CallTHIV < call.CallAskIV);
                    }
                }
            }
            finally
            {
                region.StopTimer();
            }
        }
    }
}
