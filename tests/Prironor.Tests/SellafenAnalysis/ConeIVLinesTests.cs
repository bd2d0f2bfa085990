using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionVolatilityVertebral;
using Xunit;

namespace Prironor.Tests.SellafenAnalysis
{
    /// <summary>
    /// The cone's IV lines (006 OptionVolatilityVertebralRegion): each expiry's options of the class
    /// the screen opens on (50ETF), with the "OPT" + option code day bars InitIvCal asks, the
    /// options' daily IVs the platform's source computes from their and 510050's day candles.
    /// </summary>
    public class ConeIVLinesTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void EachExpirysOptionsOfThe50ETFClassHaveDayIVsOnTheUnderlyingsDaysFromTheirListing()
        {
            // The constructor, InitIvCal and the steps after it name MessageBox, which can't load on
            // this host, so Init's steps up to them are taken in its order and InitIvCal's request
            // is made for each option it would ask.
            var type = typeof(OptionVolatilityVertebralRegion);
            var region = (OptionVolatilityVertebralRegion)RuntimeHelpers.GetUninitializedObject(type);
            typeof(ViewModelBase).GetConstructor(Type.EmptyTypes).Invoke(region, null);
            var underlyingDays = new ConcurrentDictionary<string, IList<KLineInfo>>();
            type.GetField("calcSoKLineDict", Private).SetValue(region, underlyingDays);
            type.GetField("SubjectCodeList", Private).SetValue(region, new ObservableCollection<HSQCOTSubjectCode>());
            region.keyValuePairs = new Dictionary<string, string>();
            region.AllOptionClasss = new List<HSQCOTOptionClass>();
            region.InitOptionData = new Dictionary<string, Dictionary<string, List<OptionMessage>>>();
            region.OptionExpirationsDict = new Dictionary<string, ObservableCollection<SELLAFENOptionExpiration>>();
            region.SubjectAndSubjectMarketDict = new Dictionary<string, string>();
            region.SubjectAndOptionMarketDict = new Dictionary<string, string>();
            region.MinStartDateTimeDict = new Dictionary<string, long>();
            region.EndDateTime = DateTime.Now.AddDays(-1);
            region.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            region.MarketType = region.MarketTypeList.FirstOrDefault();
            region.OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            type.GetMethod("SubjectMarketDictBycommon", Private).Invoke(region, null);
            region.AllSublectCodes = SELLAFENOptionHelper.Instance.GetAllSublectCodes();
            region.ProductOptionList = SELLAFENOptionHelper.Instance.InitProductOptionList();
            region.OptionClasss = region.GetOptionClass();
            type.GetMethod("SubjectAndSubjectMarketDictInit", Private).Invoke(region, null);
            type.GetMethod("OptionQuotationListInit", Private).Invoke(region, null);
            type.GetMethod("MinStartDateTimeDictInit", Private).Invoke(region, null);
            region.GetSubjectCode();

            // One bucket an expiry under the underlying's market, its five strikes' calls and puts.
            var expiries = region.ProductOptionList.Where(o => o.Underlying == "510050").Select(o => o.EndTradeDate.ToString()).Distinct().OrderBy(d => d);
            var buckets = region.InitOptionData["XSHG"].Where(b => b.Value.Count > 0).OrderBy(b => b.Key).ToList();
            Assert.Equal(expiries, buckets.Select(b => b.Key));
            Assert.All(buckets, b => Assert.Equal(10, b.Value.Count));
            var days = underlyingDays[region.CurOptionClass.Name].Select(k => k.Date).ToList();
            Assert.NotEmpty(days);
            foreach (var option in buckets.SelectMany(b => b.Value))
            {
                var ivs = IuvContext.QuoteAdapter.GetKLineByRange("OPT" + option.OptionCode, option.MarketCode, option.StartTradeDate,
                    long.Parse(region.EndDateTime.ToString("yyyyMMdd")), KLinePeriod.Day);
                Assert.Equal(days.Where(d => d >= option.StartTradeDate), ivs.Select(k => k.Date));
                Assert.All(ivs, k => Assert.InRange(k.ClosePrice, 0.05m, 1m));
            }
        }
    }
}
