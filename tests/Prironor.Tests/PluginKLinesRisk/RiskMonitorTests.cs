using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.RiskMonitor.Model;
using Prironor.Plugin.RiskMonitor.ViewModel;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginKLinesRisk
{
    /// <summary>
    /// The risk monitor's rules over a position and its option quote: 90001's long call 10008003
    /// of the option login (OptionLoginTests) and its quote from the gateway's quote front, with the
    /// greeks 018's OptionGreeksCalc puts on it. The monitor window's view model needs WPF to be
    /// built, so its greek step (UpdataIndexInHolds) runs on an instance made without its constructor.
    /// </summary>
    [Collection("SqlQueueService")]
    public class RiskMonitorTests
    {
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
            new OptionLoginTests();
            // As GatewayQuoteTests: another login of this process may have paired the series before they came.
            OptionGreeksCalc.GetInstance().Init();
            var client = ClientService.GetInstance();
            RspQryHQSnapshot quote = null;
            var subscriber = new QuoteSubscriber { Subscriber = nameof(RiskMonitorTests), QuotePushReceived = (hq, isPush) => { if (hq.Code == "10008003" && hq.Delta > 0 && hq.Delta < 1) quote = hq; } };
            client.ReqSubHq(subscriber, "10008003", "10");
            try
            {
                Assert.True(WaitUntil(() => quote != null), "no delta of 10008003");
            }
            finally { client.ReqCancelSubHq(subscriber, "10008003", "10"); }
            var hold = client.GetHoldByUserBase(client.GetUserBaseByStrAcount("90001")).First(h => h.EntrustCode == "10008003" && h.EntrustBs == '1');
            // The monitor row of the position, with the greeks of its quote.
            var row = new OptionRiskMonitorModel(hold);
            var vm = (RiskMonitorWinVm)RuntimeHelpers.GetUninitializedObject(typeof(RiskMonitorWinVm));
            typeof(RiskMonitorWinVm).GetField("mHoldsMap", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(vm, new ConcurrentDictionary<string, RspQryHQSnapshot>());
            typeof(RiskMonitorWinVm).GetMethod("UpdataIndexInHolds", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, new object[] { row, quote });
            // lots x delta x 10000 per lot
            Assert.Equal(hold.HoldAmount * quote.Delta * 10000, row.TotalDelta, 6);
            double total = row.TotalDelta;

            // rule 1 watches the total delta of the underlying
            Assert.True(Limit(1, 1, total - 1).GetMonitorParam(row.TargetCode, 1).CheckAlert(total));
            Assert.False(Limit(1, 1, total + 1).GetMonitorParam(row.TargetCode, 1).CheckAlert(total));
            // a rule set for another monitor number leaves this one unwatched
            Assert.False(Limit(2, 1, total - 1).GetMonitorParam(row.TargetCode, 1).CheckAlert(total));
        }

        // 2 lots of theta -0.5 at 10000 per lot, 10 days left: -1000 a day for the position.
        [Fact]
        public void PositionThetaCountsTheLotsOnce()
        {
            var row = new OptionRiskMonitorModel { NetExposure = 2, RemainingDays = 10 };
            var vm = Monitor(null, null);
            Step(vm, "UpdataIndexInHolds", row, new RspQryHQSnapshot { Theta = -0.5, ContractUnit = 10000 });
            Assert.Equal(-1000, row.TdTheta, 6);
            Assert.Equal(-1000, row.PositionTheta, 6);
        }

        /// <summary>A monitor of the user as far as its Init goes without WPF (its maps, quote subscriber and account).</summary>
        private static RiskMonitorWinVm Monitor(UserBase user, QuoteSubscriber subscriber)
        {
            var vm = (RiskMonitorWinVm)RuntimeHelpers.GetUninitializedObject(typeof(RiskMonitorWinVm));
            Field(vm, "mRiskUnitOptionMap", new ConcurrentDictionary<string, OptionRiskMonitorModel>());
            Field(vm, "mHoldsMap", new ConcurrentDictionary<string, RspQryHQSnapshot>());
            Field(vm, "mQuoteSubscriber", subscriber);
            vm.BindUserBase = user;
            return vm;
        }

        private static void Field(RiskMonitorWinVm vm, string name, object value)
        {
            typeof(RiskMonitorWinVm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, value);
        }

        private static void Step(RiskMonitorWinVm vm, string name, params object[] args)
        {
            typeof(RiskMonitorWinVm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, args);
        }

        /// <summary>The monitor's position rows by key.</summary>
        private static ConcurrentDictionary<string, OptionRiskMonitorModel> Rows(RiskMonitorWinVm vm)
        {
            return (ConcurrentDictionary<string, OptionRiskMonitorModel>)typeof(RiskMonitorWinVm).GetField("mRiskUnitOptionMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vm);
        }

        // The position push of 90001's call (the cached record a push hands on) reaches a monitor set to 90002.
        [Fact]
        public void AnotherAccountsPositionPushMakesNoRow()
        {
            new OptionLoginTests();
            var client = ClientService.GetInstance();
            UserBase user = OptionLoginTests.LoggedIn("90002", "222222");
            var hold = client.GetHoldByUserBase(client.GetUserBaseByStrAcount("90001")).First(h => h.EntrustCode == "10008003" && h.EntrustBs == '1');
            var subscriber = new QuoteSubscriber { Subscriber = nameof(AnotherAccountsPositionPushMakesNoRow), QuotePushReceived = (hq, isPush) => { } };
            var vm = Monitor(user, subscriber);
            try
            {
                Step(vm, "RspQryHoldNotifyDo", hold);
            }
            finally { client.ReqCancelSubHqList(subscriber, null); }
            Assert.Empty(Rows(vm));
        }

        // 510050's push, then the call's position and its quote: the row's cash delta is taken at 510050's price.
        [Fact]
        public void UnderlyingPushGivesTheRowsItsPriceAndCashGreeks()
        {
            new OptionLoginTests();
            OptionGreeksCalc.GetInstance().Init();
            var client = ClientService.GetInstance();
            UserBase user = client.GetUserBaseByStrAcount("90001");
            RspQryHQSnapshot quote = null;
            var subscriber = new QuoteSubscriber { Subscriber = nameof(UnderlyingPushGivesTheRowsItsPriceAndCashGreeks), QuotePushReceived = (hq, isPush) => { if (hq.Code == "10008003" && hq.Delta > 0 && hq.Delta < 1) quote = hq; } };
            var vm = Monitor(user, subscriber);
            try
            {
                Step(vm, "PushReceive", PublicDataService.GetInstance().GetLastHQ("510050", "1"), true);
                Step(vm, "RspQryHoldNotifyDo", client.GetHoldByUserBase(user).First(h => h.EntrustCode == "10008003" && h.EntrustBs == '1'));
                client.ReqSubHq(subscriber, "10008003", "10");
                Assert.True(WaitUntil(() => quote != null), "no delta of 10008003");
                Step(vm, "PushReceive", quote, true);
            }
            finally { client.ReqCancelSubHqList(subscriber, null); }
            var row = Rows(vm).Values.Single(r => r.OptionCode == "10008003");
            Assert.True(row.TargetLastPx > 0, "no price of 510050 on the row");
            Assert.NotEqual(0, row.CashDelta);
            Assert.Equal(row.TotalDelta * row.TargetLastPx, row.CashDelta, 6);
        }

        // FindHolds' step over 90001's positions: its 510050 shares and its option calls.
        [Fact]
        public void OnlyOptionPositionsBecomeRows()
        {
            new OptionLoginTests();
            var client = ClientService.GetInstance();
            UserBase user = client.GetUserBaseByStrAcount("90001");
            var subscriber = new QuoteSubscriber { Subscriber = nameof(OnlyOptionPositionsBecomeRows), QuotePushReceived = (hq, isPush) => { } };
            var vm = Monitor(user, subscriber);
            var holds = client.GetHoldByUserBase(user, user.TraderID);
            Assert.Contains(holds, h => h.EntrustCode == "510050");
            try
            {
                foreach (var hold in holds)
                    Step(vm, "UpdatMonitorByHold", hold, null);
            }
            finally { client.ReqCancelSubHqList(subscriber, null); }
            Assert.Contains(Rows(vm).Values, r => r.OptionCode == "10008003");
            Assert.DoesNotContain(Rows(vm).Values, r => string.IsNullOrEmpty(r.OptionCode));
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
