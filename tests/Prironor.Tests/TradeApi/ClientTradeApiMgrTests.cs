using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Tests.TradeApi
{
    /// <summary>
    /// Orders sent the way the business layer sends them: ClientTradeApiMgr picks the connection for the
    /// server's system type and version, and the connection logs in and orders against the T2 stand-in's
    /// trading server (T2Server.json: securities account 70001 / 111111, 600000 offered at 10.01;
    /// futures operator 8001 / 111111 trading F80001, IF2612 offered at 4000.2).
    /// </summary>
    [Collection("Gateway")]
    public class ClientTradeApiMgrTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        private static ServerConfig Server(SystemType type, string version = null)
        {
            var server = new ServerConfig { IP = "127.0.0.1:9100", ServerKey = "S" + Guid.NewGuid().ToString("N") };
            server.SysType = type;
            if (version != null) server.Version = version;
            return server;
        }

        private static UserBase User(string account, string operatorNo = null) => new UserBase
        {
            AccountID = account,
            OperatorNo = operatorNo,
            Password = "111111",
            OpEntrustWay = '7',
            ServerMapKey = "trade-api-" + Guid.NewGuid().ToString("N"),
        };

        private static ClientTradeApi Connect(UserBase user, ServerConfig server)
        {
            user.ServerKey = server.ServerKey;
            ClientTradeApiMgr.GetIntance().Init(user, server);
            var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            Assert.Equal(0, api.Init("", false));
            return api;
        }

        private static T Answer<T>(Func<Action<T, bool>, int> send)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Assert.Equal(0, send((rsp, isLast) => { if (isLast) done.TrySetResult(rsp); }));
            Assert.True(done.Task.Wait(Wait), "no answer");
            return done.Task.Result;
        }

        private static void Login(ClientTradeApi api, string accountContent, string password = "111111")
        {
            var login = Answer<RspLogin>(cb => api.ReqLogin(new ReqLoginField
            {
                InputContent = '1', ContentType = "0", AccountContent = accountContent, Password = password,
            }, cb));
            Assert.True(login.ErrorNo == 0, login.ErrorInfo);
        }

        [Fact]
        public void Securities_order_goes_through_the_ufx_securities_connection()
        {
            var user = User("70001");
            var api = Connect(user, Server(SystemType.Secu));
            try
            {
                Assert.Equal("ClientTradeApiUfxSecuImpl", api.GetType().Name);
                Login(api, "70001");

                var rsp = Answer<RspEntrust>(cb => api.ReqEntrust(new ReqEntrustField
                {
                    ExchangeType = "1", EntrustCode = "600000", EntrustAmount = 100, EntrustPrice = 10.01, EntrustBs = '1',
                    EntrustProp = "0", EntrustReference = "r1",
                }, cb));

                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.True(rsp.EntrustNo > 0);
            }
            finally { ClientTradeApiMgr.GetIntance().ReleaseApi(user); }
        }

        [Fact]
        public void Futures_order_goes_through_the_futures_connection()
        {
            var user = User("F80001", "8001");
            var api = Connect(user, Server(SystemType.Futu, "2"));
            try
            {
                Assert.Equal("ClientTradeApiUfxVELMENIA2Impl", api.GetType().Name);
                Login(api, "8001");

                var rsp = Answer<RspEntrust>(cb => api.ReqEntrust(new ReqEntrustField
                {
                    FundAccount = "F80001", ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = '1', EntrustKp = '1', Hedge = '0',
                    EntrustAmount = 1, EntrustPrice = 4000.2, OrderCommand = OrderCommand.Limit, EntrustReference = "f1",
                }, cb));

                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.True(rsp.EntrustNo > 0);
            }
            finally { ClientTradeApiMgr.GetIntance().ReleaseApi(user); }
        }

        [Fact]
        public void Native_order_fill_comes_back_through_the_trader_spi()
        {
            // Any other system type takes the native trader API (002 over its simulated gateway,
            // HSInsGateway.json: option account 90003 / 333333, call 10008015 offered at 0.0683).
            var server = Server(SystemType.INS);
            server.IP = "127.0.0.1:9003";
            var user = User("90003");
            user.Password = "333333";
            var api = Connect(user, server);
            try
            {
                Login(api, "90003", "333333");
                var trades = new BlockingCollection<PushTradeRtn>();
                api.Subscribe(o => { }, trades.Add, s => { }, n => { });

                var rsp = Answer<RspEntrust>(cb => api.ReqEntrust(new ReqEntrustField
                {
                    FundAccount = "90003", ExchangeType = "10", EntrustCode = "10008015", EntrustBs = '1', EntrustKp = '1', Hedge = '0',
                    EntrustAmount = 2, EntrustPrice = 0.0683, OrderCommand = OrderCommand.Limit, EntrustReference = "n1",
                }, cb));

                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                Assert.Equal('2', rsp.EntrustStatus);
                Assert.True(trades.TryTake(out var trade, Wait), "no trade push");
                Assert.Equal(2, trade.BusinessAmount);
                Assert.Equal("10", trade.ExchangeType);
                Assert.Equal('1', trade.EntrustBs);
                Assert.True(rsp.EntrustNo > 0);
                Assert.Equal(rsp.EntrustNo, trade.EntrustNo);
            }
            finally { ClientTradeApiMgr.GetIntance().ReleaseApi(user); }
        }

        [Theory]
        [InlineData(SystemType.Futu, "3", "ClientTradeApiUfxVELMENIA2Impl")]
        [InlineData(SystemType.Futu, "3.1", "ClientTradeApiUfxVELMENIA31Impl")]
        [InlineData(SystemType.Futu, "", "ClientTradeApiUfxVELMENIA3Impl")]
        [InlineData(SystemType.INS, "", "ClientTradeApiRenreFenImpl")]
        public void The_connection_follows_the_system_type_and_version(SystemType type, string version, string implementation)
        {
            var user = User("A" + Guid.NewGuid().ToString("N"));
            var server = Server(type, version);
            user.ServerKey = server.ServerKey;
            ClientTradeApiMgr.GetIntance().Init(user, server);
            try
            {
                Assert.Equal(implementation, ClientTradeApiMgr.GetIntance().TradeApi(user).GetType().Name);
            }
            finally { ClientTradeApiMgr.GetIntance().ReleaseApi(user); }
        }
    }
}
