using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.Cmd;
using Prironor.Tests.DBAccess;
using T2Interface;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.Adapters
{
    /// <summary>
    /// The trade interfaces as the login windows and the strategy screens get them: TradeUtility
    /// loads the ITradeInterface and ITradeSecInterface that Config/DataInterface.xml names (060's
    /// TradeInterImpl and TradeSecInterImpl in T2Interface.dll), which log in and send orders
    /// through ClientService and the local command engine to the T2 stand-in's trading server on
    /// the shipped "futu" and "secu" servers (T2Server.json: futures operator 8002 / 111111;
    /// securities account 70001 / 111111, 600000 offered at 10.01).
    /// </summary>
    [Collection("SqlQueueService")]
    public class TradeInterfaceTests
    {
        private const string Operator = "8002";

        [Fact]
        public void Login_goes_through_the_configured_trade_interface_and_its_end_subscribes_the_command_answers()
        {
            Assert.Equal("T2Interface.TradeInterImpl", TradeUtility.getInstance().GetType().FullName);
            // The login window builds the interface before anyone has logged in: no trade date yet,
            // so the command answers wait for the login's confirmed end.
            TradeInterImpl trade;
            int tradeDate = PBoxContext.TradeDate;
            PBoxContext.TradeDate = 0;
            try { trade = new TradeInterImpl(); }
            finally { PBoxContext.TradeDate = tradeDate; }

            // The first call sends the login and answers nothing; once the account is in, a login
            // with its password is answered at once and a wrong password is refused.
            var client = ClientService.GetInstance();
            Assert.Null(trade.Login(Operator, "111111", "futu"));
            Assert.True(WaitUntil(() => client.GetUserBaseByStrAcount(Operator)?.Stauts == UserStatus.Logined), "the login did not succeed");
            Assert.Equal(0, trade.Login(Operator, "111111", "futu").ErrorNo);
            Assert.Equal(-1, trade.Login(Operator, "654321", "futu").ErrorNo);

            Assert.True(WaitUntil(() => client.GetUserBaseByStrAcount(Operator)?.Stauts == UserStatus.DataInited), "the login did not end");
            // The login's last notice (CONFIRM) follows the status change that ends it.
            Delegate Created() => (Delegate)typeof(CMDService).GetField("RspCreateTradeCmdNotify", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CMDService.GetInstance());
            try { Assert.True(WaitUntil(() => Created()?.GetInvocationList().Any(d => d.Target == trade) == true), "the command answers are not subscribed"); }
            finally
            {
                // The program has one interface (TradeUtility's): this one leaves the services, or
                // the later tests' command fills would reach the strategy records twice.
                foreach (object service in new object[] { client, CMDService.GetInstance() })
                    foreach (EventInfo e in service.GetType().GetEvents())
                        if (service.GetType().GetField(e.Name, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(service) is Delegate d)
                            foreach (Delegate h in d.GetInvocationList().Where(h => h.Target == trade)) e.RemoveEventHandler(service, h);
            }
        }

        [Fact]
        public void A_stock_order_through_the_securities_interface_is_sent()
        {
            new BusinessCore.ClientServiceTests();
            // What the securities login window does once the account is in.
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });

            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                var sent = TradeUtility.getStockInstance().SendEntrust(new CommonEntrustInfo
                {
                    AccountID = "70001", OptionCode = "600000", ExchangeType = "1", EntrustBs = '1', EntrustOc = 'O',
                    EntrustAmount = 100, EntrustPrice = 10.01, EntrustReference = "adapters-stock-1",
                });

                Assert.Equal(0, sent["600000"].ErroNo);
                Assert.True(WaitUntil(() => answers.Any(a => a.EntrustCode == "600000" && a.ErrorNo == 0)), "the order did not reach the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }

        [Fact]
        public void Two_stock_orders_for_the_same_code_in_one_batch_are_both_sent()
        {
            new BusinessCore.ClientServiceTests();
            CommonFields.UpdateCurrentSecTradeLoginOperator(new Operator { OperatorNo = "70001" });

            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                var sent = TradeUtility.getStockInstance().SendEntrustByBatch(new[] { "adapters-batch-a", "adapters-batch-b" }.Select(reference => new CommonEntrustInfo
                {
                    AccountID = "70001", OptionCode = "600000", ExchangeType = "1", EntrustBs = '1', EntrustOc = 'O',
                    EntrustAmount = 100, EntrustPrice = 10.01, EntrustReference = reference,
                }).ToList());

                Assert.Equal(0, sent["600000"].ErroNo);
                Assert.True(WaitUntil(() => answers.Count(a => a.EntrustCode == "600000" && a.ErrorNo == 0) >= 2), "not both orders reached the trade server");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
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
                // The command service's answer gives the relation its command id; the command's fill
                // (10.01 meets the ask) then closes it.
                Assert.True(WaitUntil(() => CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page_1", (int)RequestStatusEnum.REQUEST_STATUS_DEAL, CommonFields.currentTradeLoginOperator().OperatorNo)
                    .Any(r => r.entrust_reference == "adapters-1" && !string.IsNullOrEmpty(r.cmd_id))), "no command id stored");
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }

        [Fact]
        public void Two_entrusts_for_the_same_contract_in_one_call_are_both_sent_as_commands()
        {
            new CmdServiceTests();
            ClientStrategyCRUDTests.UseFreshDatabase();

            var sent = TradeUtility.getInstance().sendEntrust(new[] { "adapters-2a", "adapters-2b" }.Select(reference => new CommonEntrustInfo
            {
                AccountID = "70001", OptionCode = "600000", ExchangeType = "1", EntrustBs = '1', EntrustOc = 'O',
                EntrustAmount = 100, EntrustPrice = 10.01, EntrustReference = reference,
            }).ToList(), null, false, "page_2");

            Assert.Equal(0, sent["600000"].ErroNo);
            // Undealt, or dealt already when its command filled and ended before this look.
            var rel = new[] { RequestStatusEnum.REQUEST_STATUS_UNDEAL, RequestStatusEnum.REQUEST_STATUS_DEAL }.SelectMany(status => CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page_2", (int)status, CommonFields.currentTradeLoginOperator().OperatorNo));
            Assert.Equal(new[] { "adapters-2a", "adapters-2b" }, rel.Select(r => r.entrust_reference).OrderBy(r => r));
        }
    }
}
