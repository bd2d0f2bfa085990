using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.RiskMonitor.Model;
using Prironor.Plugin.RiskMonitor.ViewModel;
using Xunit;

namespace Prironor.Tests.PluginKLinesRisk
{
    /// <summary>
    /// The risk monitor's rules over a position and its option quote. The monitor window's view
    /// model needs WPF to be built, so its greek step (UpdataIndexInHolds) runs on an instance
    /// made without its constructor.
    /// </summary>
    [Collection("SqlQueueService")]
    public class RiskMonitorTests
    {
        private const string Option = "10004001";
        private const string Exchange = "10";

        /// <summary>A December call on 510050 with its delta, in the quote store.</summary>
        private static void FeedQuote()
        {
            var quote = new RspQryHQSnapshot
            {
                ProductType = '7', Code = Option, CodeName = Option, ExchangeType = Exchange, UnderlyingCode = "510050",
                OptionsType = 'C', ExePrice = 3.0, CurrMonth = "2612", ContractUnit = 10000,
                ExeDate = 20261223, ExeBeginDate = 20261223, ExeEndDate = 20261223, Digits = 4, PriceStep = 0.0001, LastPx = 0.12,
            };
            quote.Delta = 0.3;
            PublicDataService.GetInstance().SetMarket(Exchange, quote);
            PublicDataService.GetInstance().SetLastHQ(quote, false);
        }

        /// <summary>The monitor row of a long position of <paramref name="lots"/> lots, with the greeks of its quote.</summary>
        private static OptionRiskMonitorModel Position(int lots)
        {
            FeedQuote();
            var hold = new RspQryHold { FundAccount = "70001", ExchangeType = Exchange, EntrustCode = Option, EntrustBs = '1', HoldAmount = lots, CurrentAmount = lots };
            var row = new OptionRiskMonitorModel(hold);
            var vm = (RiskMonitorWinVm)RuntimeHelpers.GetUninitializedObject(typeof(RiskMonitorWinVm));
            typeof(RiskMonitorWinVm).GetField("mHoldsMap", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(vm, new ConcurrentDictionary<string, RspQryHQSnapshot>());
            var args = new object[] { row, PublicDataService.GetInstance().GetLastHQ(Option, Exchange) };
            typeof(RiskMonitorWinVm).GetMethod("UpdataIndexInHolds", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, args);
            return row;
        }

        /// <summary>The rules now configured, one for 510050.</summary>
        private static StaticModel Limit(int monitorNo, int direction, double threshold)
        {
            StaticModel rules = MtObjectLocator.GetOrDefault<StaticModel>();
            rules.SetGlobalMonitorParams(new List<MonitorParamModel>
            {
                new MonitorParamModel { TargetCode = "510050", MonitorNo = monitorNo, CompareDirection = direction, ThresholdValue = threshold },
            });
            return rules;
        }

        // The row's UpdataAlter copies each rule with its colour brush first (WPF), so the rule
        // check it then makes is called here directly.
        [Fact]
        public void PositionPastTheDeltaLimitRaisesTheAlert()
        {
            OptionRiskMonitorModel row = Position(10);
            // 10 lots x delta 0.3 x 10000 per lot
            Assert.Equal(30000, row.TotalDelta, 6);

            // rule 1 watches the total delta of the underlying
            Assert.True(Limit(1, 1, 25000).GetMonitorParam(row.TargetCode, 1).CheckAlert(row.TotalDelta));
            Assert.False(Limit(1, 1, 35000).GetMonitorParam(row.TargetCode, 1).CheckAlert(row.TotalDelta));
            // a rule set for another monitor number leaves this one unwatched
            Assert.False(Limit(2, 1, 25000).GetMonitorParam(row.TargetCode, 1).CheckAlert(row.TotalDelta));
        }

        [Fact]
        public void ValueAtTheLimitAlertsOnlyUnderOrEqualDirections()
        {
            var rule = new MonitorParamModel { ThresholdValue = 100 };
            rule.CompareDirection = 1;
            Assert.False(rule.CheckAlert(100));
            rule.CompareDirection = 3;
            Assert.True(rule.CheckAlert(100));
            rule.CompareDirection = 2;
            Assert.False(rule.CheckAlert(100));
            rule.CompareDirection = 4;
            Assert.True(rule.CheckAlert(100));
            Assert.True(rule.AlertState);
        }
    }
}
