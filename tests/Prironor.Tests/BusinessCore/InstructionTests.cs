using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.BusinessCore
{
    /// <summary>
    /// The instruction screen's (027 QryInstructView, QryInstructVM, OrderInsertInstructWnd) requests
    /// through InstructionService, split by the screen's roles of the shipped operators on "futu"
    /// (T2Server.json): 8002, an instructer (operator kind "A"), gives and cancels instructions;
    /// 8001, a trader, approves and rejects them. They reach the T2 stand-in's instructions, whose
    /// 10018 pushes come back as notices, and the query lists the new states.
    /// </summary>
    [Collection("SqlQueueService")]
    public class InstructionTests : IDisposable
    {
        private readonly InstructionService service = InstructionService.GetInstance();
        private readonly ConcurrentQueue<RspInstruct> rows = new ConcurrentQueue<RspInstruct>();
        private readonly ConcurrentQueue<RspInstruct> inserted = new ConcurrentQueue<RspInstruct>();
        private readonly ConcurrentQueue<RspOperateInstruct> answers = new ConcurrentQueue<RspOperateInstruct>();

        public InstructionTests()
        {
            service.InstructionNotify += rows.Enqueue;
            service.RspInsertInstruction += inserted.Enqueue;
            service.RspInstructAudit += answers.Enqueue;
        }

        public void Dispose()
        {
            service.InstructionNotify -= rows.Enqueue;
            service.RspInsertInstruction -= inserted.Enqueue;
            service.RspInstructAudit -= answers.Enqueue;
        }

        /// <summary>
        /// Logs the operator in on "futu" through ClientService as the login window does (at once
        /// when it is in already) and returns its user, whom the instruction screen then works with.
        /// </summary>
        internal static UserBase LoginAs(string op)
        {
            new FuturesLoginTests();
            var client = ClientService.GetInstance();
            client.Login(new ReqLoginField { AccountContent = op, Password = "111111", ServerKey = "futu", InputContent = '1' });
            Assert.True(WaitUntil(() => client.GetUserBaseByStrAcount(op)?.Stauts == UserStatus.DataInited), op + " did not log in");
            return client.GetUserBaseByStrAcount(op);
        }

        private RspOperateInstruct Answer(int id, int sent)
        {
            Assert.Equal(0, sent);
            RspOperateInstruct a = null;
            Assert.True(WaitUntil(() => (a = answers.FirstOrDefault(x => x.RequestID == id)) != null), "no answer to request " + id);
            return a;
        }

        // Notices carry an action type ('1' added ... '4' rejected); query rows none.
        private void Noticed(string no, char action, char status) =>
            Assert.True(WaitUntil(() => rows.Any(r => r.InstructNo == no && r.ActionType == action && r.InstructStatus == status)), "no notice " + action + " of " + no);

        private char Listed(string no)
        {
            rows.Clear();
            Assert.Equal(0, service.QryInstruction(new ReqQryInstruct()));
            RspInstruct r = null;
            Assert.True(WaitUntil(() => (r = rows.FirstOrDefault(x => x.InstructNo == no)) != null), no + " not listed");
            return r.InstructStatus;
        }

        [Fact]
        public void The_instructer_gives_a_new_instruction_and_cancels_a_waiting_one()
        {
            // QryInstructView offers new and cancel to the user the service asks through, when its kind contains 'A'.
            var opr = LoginAs("8002");
            Assert.Same(opr, service.GetOprUsers());
            Assert.Contains("A", opr.OperatorKind);

            Assert.Equal(0, service.InsertInstruction(new ReqInsertInstruct
            {
                FundAccount = "8002", ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = '1', Direction = '1', HedgeType = '0',
                PriceType = '0', EntrustPrice = 4000, InstructAmount = 1, Remark = "instruction test",
            }));
            RspInstruct a = null;
            Assert.True(WaitUntil(() => (a = inserted.FirstOrDefault(x => x.Remark == "instruction test")) != null), "no answer to the insert");
            Assert.True(a.ErrorNo == 0, a.ErrorInfo);
            Assert.Equal('1', a.InstructStatus);
            Assert.DoesNotContain(a.InstructNo, new[] { "1001", "1002", "1003", "2001" });
            Noticed(a.InstructNo, '1', '1');
            Assert.Equal('1', Listed(a.InstructNo));

            Assert.Equal('2', Answer(5203, service.CancelInstruction(new ReqCancelInstruct { RequestID = 5203, InstructNo = "2001", CancelReason = "changed" })).InstructStatus);
            Noticed("2001", '2', '2');
            Assert.Equal('2', Listed("2001"));
        }

        [Fact]
        public void The_trader_rejects_a_waiting_instruction()
        {
            // QryInstructView offers approve, reject and order to any other kind.
            var opr = LoginAs("8001");
            Assert.Same(opr, service.GetOprUsers());
            Assert.DoesNotContain("A", opr.OperatorKind);

            Assert.Equal('4', Answer(5202, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5202, InstructNo = "1003", Action = '4', CancelReason = "too late" })).InstructStatus);
            Noticed("1003", '4', '4');
            Assert.Equal('4', Listed("1003"));

            // An unknown number, and an instruction no longer waiting, are refused with the server's message.
            var unknown = Answer(5204, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5204, InstructNo = "9999", Action = '3' }));
            Assert.NotEqual(0, unknown.ErrorNo);
            Assert.Contains("9999", unknown.ErrorInfo);
            var again = Answer(5205, service.CancelInstruction(new ReqCancelInstruct { RequestID = 5205, InstructNo = "1003" }));
            Assert.Contains("no longer waiting", again.ErrorInfo);
            Assert.Equal('4', Listed("1003"));
        }

        [Fact]
        public void An_approved_instruction_is_ordered_from_the_window_and_its_orders_count_against_it()
        {
            var opr = LoginAs("8001");
            Assert.Equal('3', Answer(5201, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5201, InstructNo = "1001", Action = '3' })).InstructStatus);
            Noticed("1001", '3', '3');
            Assert.Equal('3', Listed("1001"));
            var row = rows.First(r => r.InstructNo == "1001");

            var client = ClientService.GetInstance();
            var orders = new ConcurrentQueue<RspQryOrder>();
            Action<RspQryOrder> onOrder = orders.Enqueue;
            client.OrderNotify += onOrder;
            try
            {
                // QryInstructVM.OrderFunc fills the window from the row; its OK (OrderInsertInstructWnd,
                // InstructOrder mode) sends the order on the instruction screen's user for the row's
                // account, here one lot at the ask (4000.2) of the two.
                void Order(double filled, char status)
                {
                    var req = new ReqEntrustField
                    {
                        FundAccount = row.FundAccount, ExchangeType = row.ExchangeType, EntrustCode = row.EntrustCode, EntrustBs = row.EntrustBs,
                        EntrustKp = row.Direction, Hedge = row.HedgeType, EntrustPrice = 4000.2, EntrustAmount = 1, InstructNo = row.InstructNo,
                    };
                    Assert.True(client.Entrust(req, service.GetOprUsers()));
                    Assert.True(WaitUntil(() => orders.Any(o => o.EntrustReference == req.EntrustReference && o.InstructNo == "1001")), "no order push of 1001");
                    Assert.True(WaitUntil(() => rows.Any(r => r.InstructNo == "1001" && r.BusinessAmount == filled && r.InstructStatus == status)), "1001 not counted " + filled + " with status " + status);
                }
                Assert.Equal("F80001", row.FundAccount);
                Assert.Same(opr, service.GetOprUsers());
                Order(1, '5');
                Order(2, '6');
            }
            finally { client.OrderNotify -= onOrder; }
        }
    }
}
