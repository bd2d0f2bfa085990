using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using HSInsSDK;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Tests.PluginExerciseFund
{
    /// <summary>
    /// The exercise screens (050 ExerciseModel, 060 TradeInterImpl.sendExeciseEntrust) send
    /// ClientService.ReqExerciseOrderInsert; their view models hold WPF types, so the test sends
    /// that call for an option account logged in over the native connection (002 over its
    /// simulated gateway, HSInsGateway.json: account 90002 / 222222, call 10008001 with strike
    /// 2.80 and contract size 10000), after buying the call on the gateway through a second session.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ExerciseTests
    {
        private const string Account = "90002";
        private const string Password = "222222";
        private const string Call = "10008001";

        private static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 800 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        [Fact]
        public void An_exercised_call_is_answered_and_its_strike_leaves_the_available_funds()
        {
            var server = new ServerConfig { IP = "127.0.0.1:9003", ServerKey = "exercise-" + Guid.NewGuid().ToString("N"), SysType = SystemType.INS };
            var user = new UserBase { AccountID = Account, Password = Password, OpEntrustWay = '7', BusiType = BusiType.COMMON_SOPT, ServerKey = server.ServerKey, ServerMapKey = "exercise-" + Guid.NewGuid().ToString("N") };
            ClientTradeApiMgr.GetIntance().Init(user, server);
            var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            Assert.Equal(0, api.Init("", false));
            RspLogin login = null;
            Assert.Equal(0, api.ReqLogin(new ReqLoginField { InputContent = '1', ContentType = "0", AccountContent = Account, Password = Password }, (r, last) => login = r));
            Assert.True(WaitUntil(() => login != null) && login.ErrorNo == 0, "no login");

            string exchange = "10".ExchangeIdToServer();
            var desk = new TraderSession("exercise-desk", "");
            desk.RegisterFront(server.IP);
            Assert.Equal(0, desk.Init());
            Assert.Equal(0, desk.Login(Account, Password, 0));
            Assert.Equal(0, desk.InsertOrder(new GwOrderRequest { AccountID = Account, ExchangeID = exchange, InstrumentID = Call, Side = GwSide.Buy, Offset = GwOffset.Open, Market = true, Volume = 2 }, 0));

            var client = ClientService.GetInstance();
            var funds = new ConcurrentQueue<SpeedRspQryTradingAccountField>();
            var answers = new ConcurrentQueue<RspExerciseOrderInsertField>();
            Action<SpeedRspQryTradingAccountField, UserBase> onFund = (f, u) => { if (u == user && f.ErrorNo == 0) funds.Enqueue(f); };
            Action<RspExerciseOrderInsertField> onExercise = answers.Enqueue;
            client.SoptFundNotify += onFund;
            client.RspExerciseOrderInsertFieldNotify += onExercise;
            try
            {
                Assert.Equal(0, client.QryFunds(new ReqQryField(), user));
                Assert.True(WaitUntil(() => funds.Count == 1), "no fund answer");
                double before = funds.Last().AvailableBalance;

                Assert.Equal(0, client.ReqExerciseOrderInsert(new ReqExecOrderInsert { ExchangeType = "10", Code = Call, ApplyAmount = 1, ApplyFlag = '1', HedgeType = '0' }, user));
                Assert.True(WaitUntil(() => answers.Count == 1), "no answer to the exercise");
                Assert.True(answers.Single().ErrorNo == 0, answers.Single().ErrorInfo);

                Assert.Equal(0, client.QryFunds(new ReqQryField(), user));
                Assert.True(WaitUntil(() => funds.Count == 2), "no fund answer after the exercise");
                Assert.Equal(before - 2.8 * 1 * 10000, funds.Last().AvailableBalance, 6);
            }
            finally
            {
                client.SoptFundNotify -= onFund;
                client.RspExerciseOrderInsertFieldNotify -= onExercise;
            }
        }
    }
}
