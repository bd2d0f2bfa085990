using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.OptComb.Model;
using Xunit;

namespace Prironor.Tests.PluginOptComb
{
    /// <summary>
    /// The combination and split screens' view models send their requests through
    /// ClientService.ReqCombActionInsert. The securities (T2) connection sends no combination
    /// functions, so the account here trades through the native connection (002 over its
    /// simulated gateway), which answers combination requests.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombSplitTests
    {
        private static readonly object InitLock = new object();
        private static UserBase s_user;

        public CombSplitTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                var server = new ServerConfig { IP = "127.0.0.1:" + new Random().Next(30000, 40000), ServerKey = "optcomb-" + Guid.NewGuid().ToString("N") };
                server.SysType = SystemType.INS;
                var user = new UserBase { AccountID = "2001", Password = "pw", OpEntrustWay = '7', ServerKey = server.ServerKey, ServerMapKey = "optcomb-" + Guid.NewGuid().ToString("N") };
                ClientTradeApiMgr.GetIntance().Init(user, server);
                var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
                Assert.Equal(0, api.Init("", false));
                RspLogin login = null;
                Assert.Equal(0, api.ReqLogin(new ReqLoginField { InputContent = '1', ContentType = "0", AccountContent = "2001", Password = "pw" }, (r, last) => login = r));
                Assert.True(WaitUntil(() => login != null), "no login answer");
                Assert.True(login.ErrorNo == 0, login.ErrorInfo);
                s_user = user;
            }
        }

        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 800 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        private static ConcurrentQueue<RspCombActionInsertField> Listen(out Action<RspCombActionInsertField> handler)
        {
            var answers = new ConcurrentQueue<RspCombActionInsertField>();
            handler = answers.Enqueue;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += handler;
            return answers;
        }

        private static OptPositionCombInfo CombPosition(string id, double volume) =>
            new OptPositionCombInfo(new RspQryPositionCombineDetailField
            {
                AccountID = "2001", CombPositionID = id, CombStrategyID = "KS", ExchangeID = "1",
                InstrumentID = "10000001&10000002", AvailablePositionVolume = volume, HedgeType = '0', Direction = '1',
            });

        [Fact]
        public void A_combination_of_two_legs_reaches_the_server_and_is_answered()
        {
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptCombViewModel { BindUserBase = s_user, EntrustAmount = 3 };
                vm.SelectedCombStrategy = vm.CombStrategyList.First(s => s.CombStrategyCode == "CNSJC");
                vm.FirstContract = new MtOptCode { Code = "10000001", ExchangeID = "1" };
                vm.SecondContract = new MtOptCode { Code = "10000002", ExchangeID = "1" };

                Assert.Equal(0, vm.ReqComb());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.InstrumentID == "10000001&10000002")) != null), "no answer to the combination");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('0', rsp.CombDirection);
                Assert.Equal("CNSJC", rsp.CombStrategyID);
                Assert.Equal(3, rsp.OrderVolume);
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }

        [Fact]
        public void A_covered_conversion_sends_the_first_leg_alone()
        {
            var vm = new OptCombViewModel();
            vm.SelectedCombStrategy = vm.CombStrategyList.First(s => s.CombStrategyCode == "ZBD");
            vm.FirstContract = new MtOptCode { Code = "10000003", ExchangeID = "1" };
            vm.SecondContract = new MtOptCode { Code = "10000004", ExchangeID = "1" };
            Assert.Equal("10000003", vm.CombInstrumentID());
        }

        [Fact]
        public void A_split_of_the_selected_position_sends_the_entered_amount()
        {
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 2 };
                var hold = CombPosition("S-one", 5);
                vm.SplitPositionCombList.Add(hold);
                vm.SelectedPositionComb = hold;

                Assert.Equal(1, vm.ReqSplit());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.CombPositionID == "S-one")) != null), "no answer to the split");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('1', rsp.CombDirection);
                Assert.Equal(2, rsp.OrderVolume);
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }

        [Fact]
        public void Several_ticked_positions_are_each_split_whole()
        {
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 1 };
                var a = CombPosition("S-a", 4);
                var b = CombPosition("S-b", 7);
                var c = CombPosition("S-c", 9);
                a.Checked = b.Checked = true;
                vm.SplitPositionCombList.Add(a);
                vm.SplitPositionCombList.Add(b);
                vm.SplitPositionCombList.Add(c);

                Assert.Equal(2, vm.ReqSplit());

                Assert.True(WaitUntil(() => answers.Count(x => x.CombPositionID == "S-a" || x.CombPositionID == "S-b") == 2), "no answers to both splits");
                Assert.Equal(4, answers.First(x => x.CombPositionID == "S-a").OrderVolume);
                Assert.Equal(7, answers.First(x => x.CombPositionID == "S-b").OrderVolume);
                Assert.DoesNotContain(answers, x => x.CombPositionID == "S-c");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }
    }
}
