using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Api.TradeApi.Mgr;
using HSInsSDK;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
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
    /// simulated gateway), which keeps combined positions. The legs are bought on the gateway
    /// first, through a second session of the same account.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombSplitTests
    {
        private static readonly object InitLock = new object();
        private static UserBase s_user;
        private static TraderSession s_desk;
        private static readonly string ServerExchange = "1".ExchangeIdToServer();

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
                s_desk = new TraderSession("optcomb-desk", "");
                s_desk.RegisterFront(server.IP);
                Assert.Equal(0, s_desk.Init());
                Assert.Equal(0, s_desk.Login("2001", "pw", 0));
                s_user = user;
            }
        }

        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 800 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        /// <summary>Buys a long position of an option on the gateway (filled at once against its quote).</summary>
        private static void Hold(string code, int volume)
        {
            SimGateway.ForFront(ServerIP).PublishQuote(new GwQuote { ExchangeID = ServerExchange, InstrumentID = code, LastPrice = 0.1, AskPrice = 0.1, BidPrice = 0.1 });
            Assert.Equal(0, s_desk.InsertOrder(new GwOrderRequest { AccountID = "2001", ExchangeID = ServerExchange, InstrumentID = code, Side = GwSide.Buy, Offset = GwOffset.Open, Price = 0.1, Volume = volume }, 0));
        }

        private static string ServerIP => s_desk.FrontAddress;

        /// <summary>A combined position made on the gateway from two legs bought for it.</summary>
        private static string Combined(string first, string second, int volume)
        {
            Hold(first, volume);
            Hold(second, volume);
            string id = null;
            s_desk.CombAction(new GwCombRequest { ExchangeID = ServerExchange, InstrumentID = first + "&" + second, CombStrategyID = "KS", Volume = volume }, (c, err) => id = c?.CombPositionID);
            Assert.True(WaitUntil(() => id != null), "no combined position");
            return id;
        }

        /// <summary>Queries the positions through ClientService and waits for the cache to show the free volume.</summary>
        private static bool CacheShowsFree(string code, int free)
        {
            ClientService.GetInstance().QryHold(new ReqQryField { ExchangeType = "1", Code = code }, s_user);
            return WaitUntil(() => ClientService.GetInstance().GetHoldByUserBase(s_user).Any(h => h.EntrustCode == code && h.EnableAmount == free));
        }

        private static ConcurrentQueue<RspCombActionInsertField> Listen(out Action<RspCombActionInsertField> handler)
        {
            var answers = new ConcurrentQueue<RspCombActionInsertField>();
            handler = answers.Enqueue;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += handler;
            return answers;
        }

        private static OptPositionCombInfo CombPosition(string id, string instruments, double volume) =>
            new OptPositionCombInfo(new RspQryPositionCombineDetailField
            {
                AccountID = "2001", CombPositionID = id, CombStrategyID = "KS", ExchangeID = "1",
                InstrumentID = instruments, AvailablePositionVolume = volume, HedgeType = '0', Direction = '1',
            });

        [Fact]
        public void A_combination_of_two_legs_reaches_the_server_and_is_answered()
        {
            Hold("10000001", 5);
            Hold("10000002", 5);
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
                Assert.True(CacheShowsFree("10000001", 2), "the leg's free volume in the position cache did not drop");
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
            string one = Combined("10000011", "10000012", 5);
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 2 };
                var hold = CombPosition(one, "10000011&10000012", 5);
                vm.SplitPositionCombList.Add(hold);
                vm.SelectedPositionComb = hold;

                Assert.Equal(1, vm.ReqSplit());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.CombPositionID == one)) != null), "no answer to the split");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('1', rsp.CombDirection);
                Assert.Equal(2, rsp.OrderVolume);
                Assert.True(CacheShowsFree("10000012", 2), "the split volume did not come back free in the position cache");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }

        [Fact]
        public void Several_ticked_positions_are_each_split_whole()
        {
            string ida = Combined("10000021", "10000022", 4);
            string idb = Combined("10000023", "10000024", 7);
            string idc = Combined("10000025", "10000026", 9);
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 1 };
                var a = CombPosition(ida, "10000021&10000022", 4);
                var b = CombPosition(idb, "10000023&10000024", 7);
                var c = CombPosition(idc, "10000025&10000026", 9);
                a.Checked = b.Checked = true;
                vm.SplitPositionCombList.Add(a);
                vm.SplitPositionCombList.Add(b);
                vm.SplitPositionCombList.Add(c);

                Assert.Equal(2, vm.ReqSplit());

                Assert.True(WaitUntil(() => answers.Count(x => x.CombPositionID == ida || x.CombPositionID == idb) == 2), "no answers to both splits");
                Assert.Equal(4, answers.First(x => x.CombPositionID == ida).OrderVolume);
                Assert.Equal(7, answers.First(x => x.CombPositionID == idb).OrderVolume);
                Assert.DoesNotContain(answers, x => x.CombPositionID == idc);
                Assert.True(CacheShowsFree("10000023", 7) && CacheShowsFree("10000025", 0), "the position cache does not show the ticked positions split whole and the other still combined");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }
    }
}
