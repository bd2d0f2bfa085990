using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;

namespace Prironor.Tests.BusinessCore
{
    /// <summary>
    /// The business core as the screens call it: ClientService logs an account in through
    /// UserLoginMgr on the shipped "secu" server (Config/ServerConfig.xml; its UserAccount runs the
    /// login task chain against the T2 stand-in's trading server: securities account 70001 / 111111
    /// holding 10000 of 600000, quoted 9.99 / 10.01, from T2Server.json), the program's start runs
    /// SystemInit, then orders, cancels, queries and the max-amount check go through ClientService and come back
    /// into its caches and notices. Shares its collection with the command tests, which log the
    /// same account in through the same singletons.
    /// </summary>
    [Collection("SqlQueueService")]
    public class ClientServiceTests
    {
        private const string Account = "70001";
        private static readonly object InitLock = new object();
        private static UserBase s_user;

        public ClientServiceTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                s_user = LoginSecu();
            }
        }

        /// <summary>
        /// Logs 70001 in on the shipped "secu" server unless it is already in, then runs SystemInit as
        /// the start does; shared by the test classes that trade on that account.
        /// </summary>
        internal static UserBase LoginSecu()
        {
            var client = ClientService.GetInstance();
            if (client.GetUserBaseByStrAcount(Account)?.Stauts != UserStatus.DataInited)
            {
                client.Login(new ReqLoginField { AccountContent = Account, Password = "111111", ServerKey = "secu", InputContent = '1' });
                Assert.True(WaitUntil(() => client.GetUserBaseByStrAcount(Account)?.Stauts == UserStatus.DataInited), "login did not reach data inited");
                UserLoginMgr.GetInstance().SystemInit();
            }
            return client.GetUserBaseByStrAcount(Account);
        }

        /// <summary>Waits up to 30 s (or the seconds given) for done; shared by the test classes that log in through ClientService.</summary>
        internal static bool WaitUntil(Func<bool> done, int seconds = 30)
        {
            for (int i = 0; i < seconds * 40 && !done(); i++) Thread.Sleep(25);
            return done();
        }

        /// <summary>
        /// Sends a 100-share buy of 600000 and returns the first OrderNotify for it that meets
        /// <paramref name="until"/> (the answer to the order gives its number).
        /// </summary>
        private static RspQryOrder EntrustAndWait(double price, Func<RspQryOrder, bool> until)
        {
            var client = ClientService.GetInstance();
            var answers = new ConcurrentQueue<RspEntrust>();
            var seen = new ConcurrentQueue<RspQryOrder>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            Action<RspQryOrder> onOrder = seen.Enqueue;
            client.RspEntrustNotice += onAnswer;
            client.OrderNotify += onOrder;
            try
            {
                var req = new ReqEntrustField
                {
                    FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1',
                    EntrustAmount = 100, EntrustPrice = price, EntrustProp = "0",
                };
                Assert.True(client.Entrust(req, s_user));
                RspEntrust answer = null;
                Assert.True(WaitUntil(() => (answer = answers.FirstOrDefault(a => a.EntrustReference == req.EntrustReference)) != null), "no answer to the order");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                RspQryOrder order = null;
                Assert.True(WaitUntil(() => (order = seen.FirstOrDefault(o => o.EntrustNo == answer.EntrustNo && until(o))) != null), "no OrderNotify for order " + answer.EntrustNo);
                return order;
            }
            finally
            {
                client.RspEntrustNotice -= onAnswer;
                client.OrderNotify -= onOrder;
            }
        }

        [Fact]
        public void Login_runs_the_task_chain_to_data_inited()
        {
            // The chain's order, position and fund queries have filled the caches.
            var client = ClientService.GetInstance();
            Assert.Equal(UserStatus.DataInited, s_user.Stauts);
            Assert.Contains(client.GetHoldByUserBase(s_user), h => h.EntrustCode == "600000" && h.HoldAmount >= 10000);
            Assert.True(client.GetSecuFundInfoByUserBase(s_user)?.CurrentBalance > 0, "fund cache empty");
        }

        [Fact]
        public void A_filled_order_shows_in_the_order_and_position_caches()
        {
            var client = ClientService.GetInstance();
            int before = client.GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "600000").Sum(h => h.HoldAmount);

            var order = EntrustAndWait(10.01, o => o.EntrustStatus == '8');

            Assert.True(WaitUntil(() => client.GetOrderByUserBase(s_user).Any(o => o.EntrustNo == order.EntrustNo)), "order not in the order cache");
            Assert.True(WaitUntil(() => client.GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "600000").Sum(h => h.HoldAmount) >= before + 100), "position cache not updated");
        }

        [Fact]
        public void A_fill_reaches_the_stocks_quote_subscribers_from_the_entrys_quote_server()
        {
            // The login opened its entry's quote server (QuoteKey "secuhq", SystemType 3: 012 QuoteApiUfxSecuImpl on
            // the T2 stand-in), which pushes a subscribed code again when a fill moves it.
            var client = ClientService.GetInstance();
            var pushed = new ConcurrentQueue<RspQryHQSnapshot>();
            var subscriber = new QuoteSubscriber { Subscriber = nameof(ClientServiceTests), QuotePushReceived = (hq, isPush) => { if (isPush && hq.Code == "600000") pushed.Enqueue(hq); } };
            client.ReqSubHq(subscriber, "600000", "1");
            try
            {
                EntrustAndWait(10.01, o => o.EntrustStatus == '8');
                Assert.True(WaitUntil(() => pushed.Any(q => q.LastPx == 10.01)), "no quote of 600000 after the fill");
            }
            finally { client.ReqCancelSubHq(subscriber, "600000", "1"); }
        }

        [Fact]
        public void A_resting_order_is_withdrawn()
        {
            var client = ClientService.GetInstance();
            var order = EntrustAndWait(9.50, o => o.EntrustStatus == '2');

            RspQryOrder cancelled = null;
            Action<RspQryOrder> onOrder = o => { if (o.EntrustNo == order.EntrustNo && (o.EntrustStatus == '6' || o.EntrustStatus == '5')) cancelled = o; };
            client.OrderNotify += onOrder;
            try
            {
                Assert.True(client.Withdraw(new ReqWithdrawField { EntrustNo = order.EntrustNo, ExchangeType = "1", EntrustCode = "600000" }, s_user));
                Assert.True(WaitUntil(() => cancelled != null), "no cancelled order notice");
            }
            finally { client.OrderNotify -= onOrder; }
        }

        [Fact]
        public void A_sells_max_amount_is_the_positions_enable_amount_and_a_buys_what_the_cash_buys()
        {
            var client = ClientService.GetInstance();
            RspCheckAmount Check(char bs)
            {
                RspCheckAmount rsp = null;
                client.ReqCheckAmount(new ReqCheckAmountField { ExchangeType = "1", EntrustCode = "600000", EntrustBs = bs, EntrustPrice = 10.01, EntrustProp = "0" }, s_user, r => rsp = r);
                Assert.True(WaitUntil(() => rsp != null), "no answer to the max amount of " + bs);
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                return rsp;
            }
            RspSecuQryFund fund = null;
            Action<RspSecuQryFund, UserBase> onFund = (f, u) => { if (u.AccountID == Account) fund = f; };
            client.RspSecuQryFundNotify += onFund;
            try
            {
                int sell = Check('2').EnableAmount;
                Assert.True(WaitUntil(() => client.GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "600000").Sum(h => h.EnableAmount) == sell), "sell max " + sell);
                client.QryFunds(new ReqQryField(), s_user);
                Assert.True(WaitUntil(() => fund != null), "no fund answer");
                // Whole lots of 100 at 10.01 plus the 0.03% fee of T2Server.json.
                Assert.Equal((int)(fund.EnableBalance / (10.01 * 1.0003) / 100) * 100, Check('1').EnableAmount);
            }
            finally { client.RspSecuQryFundNotify -= onFund; }
        }

        [Fact]
        public void A_fund_query_answers_with_the_account_balance()
        {
            var client = ClientService.GetInstance();
            RspSecuQryFund fund = null;
            Action<RspSecuQryFund, UserBase> onFund = (f, u) => { if (u.AccountID == Account) fund = f; };
            client.RspSecuQryFundNotify += onFund;
            try
            {
                client.QryFunds(new ReqQryField(), s_user);
                Assert.True(WaitUntil(() => fund != null), "no fund answer");
                // 1,000,000 at the start, less what the tests spend on small buys.
                Assert.InRange(fund.CurrentBalance, 900000, 1000000);
            }
            finally { client.RspSecuQryFundNotify -= onFund; }
        }
    }
}
