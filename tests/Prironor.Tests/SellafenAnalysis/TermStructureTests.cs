using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionVolatilityTermStructure;
using Xunit;

namespace Prironor.Tests.SellafenAnalysis
{
    /// <summary>
    /// The volatility term structure (043): OptionVolatilityTermStructureRegion's Init opens the first
    /// market type (UZ) on its class 510050 (device.hs), lists the class's underlyings and plots each
    /// expiry's at-the-money IV, all from the platform's H5 source.
    /// </summary>
    public class TermStructureTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void UnderlyingListAndEachExpirysAtmIVComeFromTheServedSeries()
        {
            // The constructor and Init can't run on this host (Init's curve colours and its error
            // path's MessageBox need WPF), so Init's steps are taken in its order up to the chart, whose
            // first step (GetValue) builds the ATM curve; CreatePlotModel would name that curve.
            var type = typeof(OptionVolatilityTermStructureRegion);
            var region = OpenedUpToItsExpiries();
            type.GetField("atmSnapshots", Private).SetValue(region, OptionShotManager.Instance.GetIVSnapShot(region.CurOptionClass.Name, region, -1).ToDictionary(item => item.ProdCode));
            type.GetMethod("FilterAtmSnapshots", Private).Invoke(region, null);
            region.CallAtmIVName = "ATM-CALL";
            region.GetValue();

            var subject = Assert.Single(region.SubjectCodeInfos);
            Assert.Equal(("510050", "XSHG"), (subject.SubjectCode, subject.MarketCode));

            // One point per expiry of the 50ETF options, at the platform's at-the-money IV of that
            // expiry (its "OM" quote of an option of the expiry in market QH), in percent.
            var expiries = region.ProductOptionList.Where(o => o.Underlying == "510050").GroupBy(o => o.ExpireDate).OrderBy(g => g.Key).ToList();
            var atm = region.IVDict[region.CurOptionClass.IUVMarketCode + region.CallAtmIVName];
            Assert.Equal(2, expiries.Count);
            Assert.Equal(expiries.Select(g => g.Key), atm.Select(v => v.Date));
            foreach (var (point, expiry) in atm.Zip(expiries))
            {
                double served = IuvContext.QuoteAdapter.GetSnapshot("OM" + expiry.First().ProdCode, "QH").ATMIV * 100;
                Assert.InRange(served, 5, 100);
                Assert.Equal(served, point.Value, 1);
            }
        }

        [Fact]
        public void EachExpiryOfAPutStrikeCurveTakesThePutOfThatExpiry()
        {
            // Init's steps up to the strike curves; the put curves come from BuildPutValues.
            var type = typeof(OptionVolatilityTermStructureRegion);
            var region = OpenedUpToItsExpiries();
            var iv = OptionShotManager.Instance.GetIVSnapShot(region.CurOptionClass.Name, region, -1).ToDictionary(s => s.ProdCode.Substring(2));
            type.GetField("ivSnapshots", Private).SetValue(region, iv);
            region.PutIVDict = new Dictionary<string, List<ShowChartValue>>();
            type.GetMethod("BuildPutValues", Private).Invoke(region, null);

            string market = region.CurOptionClass.IUVMarketCode;
            var puts = region.ProductOptionList.Where(o => o.MarketCode == market && o.CallPut == "P").ToList();
            Assert.NotEmpty(region.PutIVDict);
            foreach (var curve in region.PutIVDict)
            {
                Assert.Equal(region.OptionExpirations.Select(e => e.ExpireDate), curve.Value.Select(v => v.Date));
                foreach (var point in curve.Value)
                {
                    var put = puts.Single(p => p.ExpireDate == point.Date && market + ((double)p.ExercisePrice).ToString() == curve.Key);
                    Assert.Equal(iv[put.ProdCode].TheoIV * 100, point.Value);
                }
            }
        }

        /// <summary>Init's steps in its order, from the market type to the class's expiries.</summary>
        private static OptionVolatilityTermStructureRegion OpenedUpToItsExpiries()
        {
            var type = typeof(OptionVolatilityTermStructureRegion);
            var region = (OptionVolatilityTermStructureRegion)RuntimeHelpers.GetUninitializedObject(type);
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            type.GetField("subjectCodeLock", Private).SetValue(region, new object());
            region.AllOptionClasss = new List<HSQCOTOptionClass>();
            region.quoteSnapshot = new Dictionary<int, QuoteSnapshot>();
            region.IVDict = new Dictionary<string, List<ShowChartValue>>();
            region.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            region.MarketType = region.MarketTypeList.FirstOrDefault();
            region.OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            region.AllSublectCodes = SELLAFENOptionHelper.Instance.GetAllSublectCodes();
            region.OptionClasss = region.GetOptionClass();
            region.SubjectCodeInfos = region.GetSubjectCode();
            region.ProductOptionList = SELLAFENOptionHelper.Instance.InitProductOptionList();
            region.OptionExpirations = region.GetMonth();
            return region;
        }
    }
}
