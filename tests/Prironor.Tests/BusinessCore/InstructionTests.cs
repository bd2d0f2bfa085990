using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.BusinessCore
{
    /// <summary>
    /// The instruction screen's (027 QryInstructVM, OrderInsertInstructWnd) requests through
    /// InstructionService on the program's login of 8001 on "futu" (FuturesLoginTests): insert,
    /// approve, reject and cancel reach the T2 stand-in's instructions (T2Server.json), whose
    /// 10018 pushes come back as notices, and the query lists the new states.
    /// </summary>
    [Collection("SqlQueueService")]
    public class InstructionTests
    {
        [Fact]
        public void Inserted_approved_rejected_and_cancelled_instructions_change_on_the_server_and_are_noticed()
        {
            new FuturesLoginTests();
            var service = InstructionService.GetInstance();
            var rows = new ConcurrentQueue<RspInstruct>();
            var inserted = new ConcurrentQueue<RspInstruct>();
            var answers = new ConcurrentQueue<RspOperateInstruct>();
            Action<RspInstruct> onRow = rows.Enqueue, onInsert = inserted.Enqueue;
            Action<RspOperateInstruct> onAnswer = answers.Enqueue;
            service.InstructionNotify += onRow;
            service.RspInsertInstruction += onInsert;
            service.RspInstructAudit += onAnswer;
            try
            {
                string Insert(string remark)
                {
                    Assert.Equal(0, service.InsertInstruction(new ReqInsertInstruct
                    {
                        FundAccount = "8001", ExchangeType = "F4", EntrustCode = "IF2612", EntrustBs = '1', Direction = '1', HedgeType = '0',
                        PriceType = '0', EntrustPrice = 4000, InstructAmount = 1, Remark = remark,
                    }));
                    RspInstruct a = null;
                    Assert.True(WaitUntil(() => (a = inserted.FirstOrDefault(x => x.Remark == remark)) != null), "no answer to the insert");
                    Assert.True(a.ErrorNo == 0, a.ErrorInfo);
                    Assert.Equal('1', a.InstructStatus);
                    return a.InstructNo;
                }
                RspOperateInstruct Answer(int id, int sent)
                {
                    Assert.Equal(0, sent);
                    RspOperateInstruct a = null;
                    Assert.True(WaitUntil(() => (a = answers.FirstOrDefault(x => x.RequestID == id)) != null), "no answer to request " + id);
                    return a;
                }
                // Notices carry an action type ('1' added ... '4' rejected); query rows none.
                void Noticed(string no, char action, char status) =>
                    Assert.True(WaitUntil(() => rows.Any(r => r.InstructNo == no && r.ActionType == action && r.InstructStatus == status)), "no notice " + action + " of " + no);
                char Listed(string no)
                {
                    rows.Clear();
                    Assert.Equal(0, service.QryInstruction(new ReqQryInstruct()));
                    RspInstruct r = null;
                    Assert.True(WaitUntil(() => (r = rows.FirstOrDefault(x => x.InstructNo == no)) != null), no + " not listed");
                    return r.InstructStatus;
                }

                string a1 = Insert("instruction test 1"), a2 = Insert("instruction test 2");
                Assert.NotEqual(a1, a2);
                Assert.DoesNotContain(a1, new[] { "1001", "1002", "2001" });
                Noticed(a1, '1', '1');
                Assert.Equal('1', Listed(a1));

                Assert.Equal('3', Answer(5201, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5201, InstructNo = "1001", Action = '3' })).InstructStatus);
                Noticed("1001", '3', '3');
                Assert.Equal('4', Answer(5202, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5202, InstructNo = a1, Action = '4', CancelReason = "too late" })).InstructStatus);
                Noticed(a1, '4', '4');
                Assert.Equal('2', Answer(5203, service.CancelInstruction(new ReqCancelInstruct { RequestID = 5203, InstructNo = a2, CancelReason = "changed" })).InstructStatus);
                Noticed(a2, '2', '2');
                Assert.Equal(('3', '4', '2'), (Listed("1001"), Listed(a1), Listed(a2)));

                // An unknown number, and an instruction no longer waiting, are refused with the server's message.
                var unknown = Answer(5204, service.AuditInstruction(new ReqAuditInstruct { RequestID = 5204, InstructNo = "9999", Action = '3' }));
                Assert.NotEqual(0, unknown.ErrorNo);
                Assert.Contains("9999", unknown.ErrorInfo);
                var again = Answer(5205, service.CancelInstruction(new ReqCancelInstruct { RequestID = 5205, InstructNo = "1001" }));
                Assert.Contains("no longer waiting", again.ErrorInfo);
                Assert.Equal('3', Listed("1001"));
            }
            finally
            {
                service.InstructionNotify -= onRow;
                service.RspInsertInstruction -= onInsert;
                service.RspInstructAudit -= onAnswer;
            }
        }
    }
}
