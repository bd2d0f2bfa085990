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
    /// simulated gateway, HSInsGateway.json: account 90002 / 222222 and the 50ETF options of
    /// the Shanghai option exchange "10"), which keeps combined positions. The legs are bought on
    /// the gateway first, through a second session of the same account.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CombSplitTests
    {
        private static readonly object InitLock = new object();
        private static UserBase s_user;
        private static TraderSession s_desk;
        private const string Account = "90002";
        private const string Password = "222222";
        private static readonly string ServerExchange = "10".ExchangeIdToServer();

        public CombSplitTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                var server = new ServerConfig { IP = "127.0.0.1:9003", ServerKey = "optcomb-" + Guid.NewGuid().ToString("N") };
                server.SysType = SystemType.INS;
                var user = new UserBase { AccountID = Account, Password = Password, OpEntrustWay = '7', ServerKey = server.ServerKey, ServerMapKey = "optcomb-" + Guid.NewGuid().ToString("N") };
                ClientTradeApiMgr.GetIntance().Init(user, server);
                var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
                Assert.Equal(0, api.Init("", false));
                RspLogin login = null;
                Assert.Equal(0, api.ReqLogin(new ReqLoginField { InputContent = '1', ContentType = "0", AccountContent = Account, Password = Password }, (r, last) => login = r));
                Assert.True(WaitUntil(() => login != null), "no login answer");
                Assert.True(login.ErrorNo == 0, login.ErrorInfo);
                s_desk = new TraderSession("optcomb-desk", "");
                s_desk.RegisterFront(server.IP);
                Assert.Equal(0, s_desk.Init());
                Assert.Equal(0, s_desk.Login(Account, Password, 0));
                s_user = user;
            }
        }

        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 800 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        /// <summary>Buys a long position of an option on the gateway (filled at once at its ask).</summary>
        private static void Hold(string code, int volume)
        {
            Assert.Equal(0, s_desk.InsertOrder(new GwOrderRequest { AccountID = Account, ExchangeID = ServerExchange, InstrumentID = code, Side = GwSide.Buy, Offset = GwOffset.Open, Market = true, Volume = volume }, 0));
        }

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
            ClientService.GetInstance().QryHold(new ReqQryField { ExchangeType = "10", Code = code }, s_user);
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
                AccountID = Account, CombPositionID = id, CombStrategyID = "KS", ExchangeID = "10",
                InstrumentID = instruments, AvailablePositionVolume = volume, HedgeType = '0', Direction = '1',
            });

        [Fact]
        public void A_combination_of_two_legs_reaches_the_server_and_is_answered()
        {
            Hold("10008011", 5);
            Hold("10008012", 5);
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptCombViewModel { BindUserBase = s_user, EntrustAmount = 3 };
                vm.SelectedCombStrategy = vm.CombStrategyList.First(s => s.CombStrategyCode == "CNSJC");
                vm.FirstContract = new MtOptCode { Code = "10008011", ExchangeID = "10" };
                vm.SecondContract = new MtOptCode { Code = "10008012", ExchangeID = "10" };

                Assert.Equal(0, vm.ReqComb());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.InstrumentID == "10008011&10008012")) != null), "no answer to the combination");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('0', rsp.CombDirection);
                Assert.Equal("CNSJC", rsp.CombStrategyID);
                Assert.Equal(3, rsp.OrderVolume);
                Assert.True(CacheShowsFree("10008011", 2), "the leg's free volume in the position cache did not drop");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }

        [Fact]
        public void A_covered_conversion_sends_the_first_leg_alone()
        {
            var vm = new OptCombViewModel();
            vm.SelectedCombStrategy = vm.CombStrategyList.First(s => s.CombStrategyCode == "ZBD");
            vm.FirstContract = new MtOptCode { Code = "10008003", ExchangeID = "10" };
            vm.SecondContract = new MtOptCode { Code = "10008008", ExchangeID = "10" };
            Assert.Equal("10008003", vm.CombInstrumentID());
        }

        [Fact]
        public void A_split_of_the_selected_position_sends_the_entered_amount()
        {
            string one = Combined("10008013", "10008014", 5);
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 2 };
                var hold = CombPosition(one, "10008013&10008014", 5);
                vm.SplitPositionCombList.Add(hold);
                vm.SelectedPositionComb = hold;

                Assert.Equal(1, vm.ReqSplit());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.CombPositionID == one)) != null), "no answer to the split");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('1', rsp.CombDirection);
                Assert.Equal(2, rsp.OrderVolume);
                Assert.True(CacheShowsFree("10008014", 2), "the split volume did not come back free in the position cache");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }

        [Fact]
        public void Several_ticked_positions_are_each_split_whole()
        {
            string ida = Combined("10008015", "10008016", 4);
            string idb = Combined("10008017", "10008018", 7);
            string idc = Combined("10008019", "10008020", 9);
            var answers = Listen(out var handler);
            try
            {
                var vm = new OptSplitViewModel { BindUserBase = s_user, EntrustAmount = 1 };
                var a = CombPosition(ida, "10008015&10008016", 4);
                var b = CombPosition(idb, "10008017&10008018", 7);
                var c = CombPosition(idc, "10008019&10008020", 9);
                a.Checked = b.Checked = true;
                vm.SplitPositionCombList.Add(a);
                vm.SplitPositionCombList.Add(b);
                vm.SplitPositionCombList.Add(c);

                Assert.Equal(2, vm.ReqSplit());

                Assert.True(WaitUntil(() => answers.Count(x => x.CombPositionID == ida || x.CombPositionID == idb) == 2), "no answers to both splits");
                Assert.Equal(4, answers.First(x => x.CombPositionID == ida).OrderVolume);
                Assert.Equal(7, answers.First(x => x.CombPositionID == idb).OrderVolume);
                Assert.DoesNotContain(answers, x => x.CombPositionID == idc);
                Assert.True(CacheShowsFree("10008017", 7) && CacheShowsFree("10008019", 0), "the position cache does not show the ticked positions split whole and the other still combined");
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= handler; }
        }
    }
}
