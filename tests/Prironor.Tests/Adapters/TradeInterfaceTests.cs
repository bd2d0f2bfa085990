using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.Adapters
{
    /// <summary>
    /// The option trade interface as the login window and the strategy screens get it:
    /// TradeUtility loads the ITradeInterface that Config/DataInterface.xml names (060's
    /// TradeInterImpl in T2Interface.dll), which logs in and sends orders through ClientService
    /// and the local command engine to the T2 stand-in's trading server (T2Server.json: futures
    /// operator 8002 / 111111; securities account 70001 / 111111, 600000 offered at 10.01).
    /// </summary>
    [Collection("SqlQueueService")]
    public class TradeInterfaceTests
    {
        private const string ServerKey = "adapters-futu";

        [Fact]
        public void Login_goes_through_the_configured_trade_interface()
        {
            var servers = ServerXmlConfig.GetInstance().TradeServer;
            lock (servers)
            {
                if (!servers.Any(s => s.ServerKey == ServerKey))
                {
                    var server = new ServerConfig { ServerKey = ServerKey, Name = ServerKey, IP = "127.0.0.1:9100", Version = "2" };
                    server.AddParams("SystemType", "2");
                    servers.Add(server);
                }
            }

            ITradeInterface trade = TradeUtility.getInstance();
            Assert.Equal("T2Interface.TradeInterImpl", trade.GetType().FullName);

            // The first call sends the login and answers nothing; once the account is in, a login
            // with its password is answered at once and a wrong password is refused.
            Assert.Null(trade.Login("8002", "111111", ServerKey));
            Assert.True(WaitUntil(() => trade.Login("8002", "111111", ServerKey)?.ErrorNo == 0), "the login did not succeed");
            Assert.Equal(-1, trade.Login("8002", "654321", ServerKey).ErrorNo);
        }

        [Fact]
        public void Option_entrust_reaches_the_trade_server_as_a_local_command()
        {
            // Database, login of 70001 and the local command engine, as the command tests make them.
            new CmdServiceTests();
            ClientStrategyCRUDTests.UseFreshDatabase();

            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                ITradeInterface trade = TradeUtility.getInstance();
                var sent = trade.sendEntrust(new List<CommonEntrustInfo>
                {
                    new CommonEntrustInfo
                    {
                        AccountID = "70001", OptionCode = "600000", ExchangeType = "1", EntrustBs = '1', EntrustOc = 'O',
                        EntrustAmount = 100, EntrustPrice = 10.01, EntrustReference = "adapters-1",
                    }
                }, null, false, "page_1");

                Assert.Equal(0, sent["600000"].ErroNo);
                // The order is kept as an undealt command of the page that sent it.
                var rel = CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page_1", (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, CommonFields.currentTradeLoginOperator().OperatorNo);
                Assert.Contains(rel, r => r.entrust_reference == "adapters-1" && r.entrust_code == "600000");
                Assert.True(WaitUntil(() => answers.Any(a => a.EntrustCode == "600000" && a.ErrorNo == 0)), "the order did not reach the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }
    }
}
