using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.BusinessCore
{
    /// <summary>
    /// A futures operator logs in through ClientService on the shipped "futu" server
    /// (Config/ServerConfig.xml, the T2 stand-in: operator 8001 / 111111 trading F80001, IF2612
    /// offered at 4000.2, from T2Server.json), first with a wrong password, and orders as the
    /// order panels do: the fund account is the logged-in account, the operator itself.
    /// </summary>
    [Collection("SqlQueueService")]
    public class FuturesLoginTests
    {
        private const string Operator = "8001";
        private static readonly object InitLock = new object();
        private static UserBase s_user;
        private static List<UserStatus> s_refused;

        public FuturesLoginTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                var client = ClientService.GetInstance();
                var notices = new ConcurrentQueue<UserStatus>();
                Action<UserBase, TaskPoolNotice, UserStatus> onLogin = (u, n, s) => { if (u.AccountID == Operator) notices.Enqueue(s); };
                client.RspLoginNotify += onLogin;
                try
                {
                    client.Login(new ReqLoginField { AccountContent = Operator, Password = "999999", ServerKey = "futu", InputContent = '1' });
                    Assert.True(WaitUntil(() => notices.Contains(UserStatus.LoginFailed)), "no answer to the wrong password");
                    s_refused = notices.ToList();
                    client.Login(new ReqLoginField { AccountContent = Operator, Password = "111111", ServerKey = "futu", InputContent = '1' });
                    // The chain's main-account fund step finds no operator user to ask and ends at
                    // once, well within its two 15 s timeouts.
                    var sent = DateTime.Now;
                    Assert.True(WaitUntil(() => client.GetUserBaseByStrAcount(Operator)?.Stauts == UserStatus.DataInited), "login did not reach data inited");
                    Assert.True(DateTime.Now - sent < TimeSpan.FromSeconds(15), "the login waited out a timeout");
                }
                finally { client.RspLoginNotify -= onLogin; }
                s_user = client.GetUserBaseByStrAcount(Operator);
            }
        }

        [Fact]
        public void A_wrong_password_is_refused()
        {
            // Progress notices (Logining) come first; the chain ends failed, never data inited.
            Assert.Contains(UserStatus.LoginFailed, s_refused);
            Assert.DoesNotContain(UserStatus.DataInited, s_refused);
        }

        [Fact]
        public void The_operator_kind_of_the_login_answer_is_kept_on_the_user()
        {
            // The instruction service and screen read the role ('A' gives instructions) from the user.
            Assert.Equal("0", s_user.OperatorKind);
        }

        [Fact]
        public void The_operators_position_and_funds_come_under_its_login_and_a_sell_close_closes()
        {
            var client = ClientService.GetInstance();
            Assert.True(WaitUntil(() => Held('1') > 0), "no IF2612 position under " + Operator);
            RspFutuQryFund fund = null;
            Action<RspFutuQryFund, UserBase> onFund = (f, u) => { if (u == s_user) fund = f; };
            client.RspFutuQryFundNotify += onFund;
            try
            {
                client.QryFunds(new ReqQryField(), s_user);
                Assert.True(WaitUntil(() => fund != null), "no fund answer for " + Operator);
            }
            finally { client.RspFutuQryFundNotify -= onFund; }

            int held = Held('1');
            Entrust('2', '2', 3999.8);
            Assert.True(WaitUntil(() => Held('1') == held - 1), "long " + Held('1') + ", short " + Held('2'));
            Assert.Equal(0, Held('2'));
        }

        /// <summary>The operator's IF2612 lots on one side, as the position screen (027 QryHoldVM) lists the logged-in user's positions.</summary>
        private static int Held(char bs)
        {
            return ClientService.GetInstance().GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "IF2612" && h.EntrustBs == bs).Sum(h => h.HoldAmount);
        }

        /// <summary>Sends one lot of IF2612 for the operator as the order panels do and returns its accepted answer.</summary>
        private static RspEntrust Entrust(char bs, char kp, double price)
        {
            var client = ClientService.GetInstance();
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            client.RspEntrustNotice += onAnswer;
            try
            {
                var req = new ReqEntrustField
                {
                    FundAccount = s_user.AccountID, ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = bs, EntrustKp = kp,
                    Hedge = '0', EntrustAmount = 1, EntrustPrice = price, OrderCommand = OrderCommand.Limit,
                };
                Assert.True(client.Entrust(req, s_user));
                RspEntrust answer = null;
                Assert.True(WaitUntil(() => (answer = answers.FirstOrDefault(a => a.EntrustReference == req.EntrustReference)) != null), "no answer to the order");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                return answer;
            }
            finally { client.RspEntrustNotice -= onAnswer; }
        }

        [Fact]
        public void The_instruction_screens_service_lists_the_operators_instructions()
        {
            // QryInstructView reads its role from the same user the service asks through, the
            // futures operator logged in last.
            Assert.Same(s_user, InstructionTests.LoginAs(Operator));
            Assert.Same(s_user, InstructionService.GetInstance().GetOprUsers());
            var rows = new ConcurrentQueue<RspInstruct>();
            Action<RspInstruct> onRow = rows.Enqueue;
            InstructionService.GetInstance().InstructionNotify += onRow;
            try
            {
                Assert.Equal(0, InstructionService.GetInstance().QryInstruction(new ReqQryInstruct()));
                Assert.True(WaitUntil(() => rows.Any(r => r.InstructNo == "1001") && rows.Any(r => r.InstructNo == "1002")), "instructions: " + string.Join(", ", rows.Select(r => r.InstructNo)));
                Assert.DoesNotContain(rows, r => r.InstructNo == "2001");
            }
            finally { InstructionService.GetInstance().InstructionNotify -= onRow; }
        }

        [Fact]
        public void The_login_takes_the_servers_time_whatever_the_hour()
        {
            // The exchange time answer (8106014) gives the server's clock as HHMMSSmmm.
            DateTime exchange = PublicDataService.GetInstance().GetCurrentExchangeTime("F4");
            Assert.InRange(exchange, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void An_order_for_the_operator_is_accepted_and_fills()
        {
            var client = ClientService.GetInstance();
            var fills = new ConcurrentQueue<RspQryBusiness>();
            Action<RspQryBusiness> onFill = fills.Enqueue;
            client.TradeNotify += onFill;
            try
            {
                int held = Held('1');
                RspEntrust answer = Entrust('1', '1', 4000.2);
                Assert.True(WaitUntil(() => fills.Any(f => f.EntrustNo == answer.EntrustNo && f.BusinessAmount == 1)), "no fill of order " + answer.EntrustNo);
                // The fill reaches the position cache too (the sell-close test reads it after this one).
                Assert.True(WaitUntil(() => Held('1') == held + 1), "long " + Held('1') + " after the fill, " + held + " before");
            }
            finally { client.TradeNotify -= onFill; }
        }
    }
}
