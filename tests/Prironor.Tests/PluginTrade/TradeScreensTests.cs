/*
 * Repeats what the trade screens' buttons do by calling ClientService, the Excel helper and the
 * trade API directly, on a securities user that is logged in once and shared by the class's tests.
 * Rest places a buy of 100 and returns the order row once its status is '2'. Tests that need
 * pending orders rest them below the quote first. The withdraw-all and export tests withdraw their
 * own orders. The position test opens 100 at the offer and closes the same amount at the bid,
 * using legs from the auto-close calculation or one plain close. The instruction test logs in the
 * futures operator and queries its trade API directly, with a timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Plugin.Trade;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// What the buttons of the 027 trade screens call, run through the program's classes (their
    /// view models create WPF objects and cannot load here): the pending-orders screen's withdraw
    /// all and export/import (QryGuaDanVM), the positions screen's fast open and close (QryHoldVM,
    /// OptionQryHoldVM), and the instruction screen's query (InstructionMng). Logged in through
    /// the shipped "secu" server (securities account 70001 / 111111 holding 600000, quoted 9.99 /
    /// 10.01) and, for instructions, the shipped "futu" server (operator 8001, T2Server.json).
    /// </summary>
    [Collection("SqlQueueService")]
    public class TradeScreensTests
    {
        private const string Account = "70001";
        /// <summary>
        /// The lock together with the null check makes the login run only once for this class;
        /// later instances reuse s_user.
        /// </summary>
        private static readonly object InitLock = new object();
        private static UserBase s_user;

        public TradeScreensTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                s_user = LoginSecu();
            }
        }

        /// <summary>
        /// Adds up HoldAmount over every hold row of 600000 for the user, so a position spread over
        /// several rows counts in full.
        /// </summary>
        private static int Held() => ClientService.GetInstance().GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "600000").Sum(h => h.HoldAmount);

        /// <summary>
        /// Buys 100 shares of 600000 at the given price. With the quote at 9.99 / 10.01, a price
        /// such as 9.50 is below both, so the order is expected to stay open.
        /// </summary>
        private static RspQryOrder Rest(double price)
        {
            var client = ClientService.GetInstance();
            var req = new ReqEntrustField { FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustAmount = 100, EntrustPrice = price, EntrustProp = "0" };
            RspEntrust answer = null;
            // Answers are picked by the request's EntrustReference, so answers to other orders
            // raised on the same event are ignored.
            Action<RspEntrust> onAnswer = a => { if (a.EntrustReference == req.EntrustReference) answer = a; };
            client.RspEntrustNotice += onAnswer;
            try
            {
                Assert.True(client.Entrust(req, s_user));
                Assert.True(WaitUntil(() => answer != null), "no answer to the order");
            }
            finally { client.RspEntrustNotice -= onAnswer; }
            RspQryOrder order = null;
            // The answer only carries the entrust number. The order list is then polled until that
            // order shows status '2', and the row is returned with its broker and session fields.
            Assert.True(WaitUntil(() => (order = client.GetOrderByUserBase(s_user).FirstOrDefault(o => o.EntrustNo == answer.EntrustNo && o.EntrustStatus == '2')) != null), "order not resting");
            return order;
        }

        [Fact]
        public void Withdraw_all_cancels_every_pending_order_the_grid_lists()
        {
            var client = ClientService.GetInstance();
            // Two orders rest at 9.50 and 9.51, so the grid has at least two pending rows.
            var rested = new[] { Rest(9.50), Rest(9.51) };

            // QryGuaDanVM: the grid holds the account's orders not yet final; WithdrawAll sends
            // each under the user found from the order's own account, broker and platform.
            foreach (var item in client.GetOrderByUserBase(s_user).Where(o => !o.IsFinalState).ToList())
            {
                // As the grid does, the user is looked up from the order's account, broker and
                // platform, not taken from s_user.
                UserBase user = client.GetUserBaseByStrAcount(item.FundAccount, item.BrokerId, item.AccessPlatType);
                Assert.NotNull(user);
                // Each field the withdraw needs to identify the order is copied from the listed
                // row.
                Assert.True(client.Withdraw(new ReqWithdrawField
                {
                    EntrustNo = item.EntrustNo, ConfirmId = item.ConfirmId, SessionNo = item.SessionNo, EntrustReference = item.EntrustReference,
                    ExchangeType = item.ExchangeType, EntrustCode = item.EntrustCode, InitDate = item.InitDate, ProdAccount = item.ProdAccount,
                }, user));
            }

            // Only the two orders rested here are checked for a final state. Other pending rows
            // are withdrawn too, but are not asserted.
            Assert.True(WaitUntil(() => rested.All(r => client.GetOrderByUserBase(s_user).Any(o => o.EntrustNo == r.EntrustNo && o.IsFinalState))), "not every order withdrawn");
        }

        [Fact]
        public void Exported_orders_read_back_through_the_import()
        {
            // A resting buy at 9.52 gives the export one pending row with a known price and
            // amount.
            var order = Rest(9.52);
            string file = Path.Combine(Path.GetTempPath(), "guadan-" + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                // ExportCommand: a key row, a caption row, then one row a pending order.
                string msg = "";
                var sheet = new ExcelOperator(file);
                Assert.True(sheet.Open(ExcelOperatorAccess.Write, ref msg), msg);
                // The first row holds the keys that the import uses to find each column by name.
                sheet.WriteRow(0, 0, new List<string> { "Exchange", "Contract", "FundAccount", "Bs", "EntrustPrice", "EntrustAmount" });
                sheet.WriteRow(1, 0, new List<string> { "exchange", "contract", "account", "side", "price", "amount" });
                // GuadanAmount is the pending amount, which for a resting order of 100 reads back
                // as 100.
                sheet.WriteRow(2, 0, new List<string> { order.ExchangeType, order.EntrustCode, order.FundAccount, $"{order.EntrustBs}", $"{order.EntrustPrice}", $"{order.GuadanAmount}" });
                sheet.Close();

                // ImportCommand: keys from the first row, the caption row skipped.
                var read = new ExcelOperator(file);
                Assert.True(read.Open(ExcelOperatorAccess.Read, ref msg), msg);
                var keys = read.ReadRow(read.FirstRow);
                // The sheet has a key row, a caption row and one order row, so the order row is
                // FirstRow + 2.
                Assert.Equal(read.FirstRow + 2, read.LastRow);
                var row = read.ReadRow(read.LastRow);
                Assert.Equal("600000", row[keys.IndexOf("Contract")]);
                Assert.Equal(Account, row[keys.IndexOf("FundAccount")]);
                Assert.Equal(9.52, double.Parse(row[keys.IndexOf("EntrustPrice")]));
                Assert.Equal(100, double.Parse(row[keys.IndexOf("EntrustAmount")]));
                // Opening a file that does not exist returns false instead of throwing.
                Assert.False(new ExcelOperator(file + ".missing").Open(ExcelOperatorAccess.Read, ref msg));
            }
            finally
            {
                File.Delete(file);
                // The rested order is withdrawn even if an assertion failed.
                ClientService.GetInstance().Withdraw(new ReqWithdrawField { EntrustNo = order.EntrustNo, ExchangeType = "1", EntrustCode = "600000" }, s_user);
            }
        }

        [Fact]
        public void A_position_row_is_opened_fast_and_closed()
        {
            var client = ClientService.GetInstance();
            // The test needs an existing holding of 600000. First throws if the account has none.
            var hold = client.GetHoldByUserBase(s_user).First(h => h.EntrustCode == "600000" && h.HoldAmount > 0);
            int before = Held();
            // The quote gives the prices: the open buys at SalePx (10.01) and the closes sell at
            // BuyPx (9.99), so both are expected to fill.
            var hq = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
            Assert.NotNull(hq);
            // With no operator logged in, the view models send under the row's own user.
            Assert.NotNull(hold.UserInfo);

            // FastOpenCommand(100): same side as the row, at the opposite best price.
            var open = new ReqEntrustField
            {
                OrderCommand = OrderCommand.Oc_Bh, FundAccount = hold.FundAccount, EntrustCode = hold.EntrustCode, ExchangeType = hold.ExchangeType,
                EntrustAmount = 100, EntrustBs = hold.EntrustBs, EntrustKp = '1', EntrustPrice = hq.SalePx, Hedge = hold.Hedge, EntrustProp = "0", Pt = Prironor.DataModel.Common.PriceType.Pt_NM,
            };
            Assert.True(client.Entrust(open, hold.UserInfo));
            // The check is >= because the holding must grow by at least the 100 just bought.
            Assert.True(WaitUntil(() => Held() >= before + 100), "fast open did not fill");

            // PercentCloseCommand / GetCloseReqs: the close side, split by the auto-close
            // calculation, or one plain close when it declines.
            var legs = new List<CalcAutoPositionInfo>();
            // The auto-close calculation fills `legs` with the close for 100. A return of 0 means
            // its legs are used.
            int ret = client.GetAutoClosePosition(new CalcAutoPositionInfo
            {
                Direction = '2', InstrumentID = hold.EntrustCode, ExchangeID = hold.ExchangeType, OffsetFlag = 'A', OrderVolume = 100, HedgeType = hold.Hedge, AutoType = '2',
            }, legs, hold.UserInfo);
            // Legs of zero volume are dropped, and offset flag '1' becomes '2'; any other flag is
            // kept. For example, legs (60, '1') and (0, '3') give one close of 60 with '2'. Any
            // non-zero return gives a single close of 100 with '2'.
            var closes = ret == 0 ? legs.Where(l => l.OrderVolume > 0).Select(l => (l.OrderVolume, Kp: l.OffsetFlag == '1' ? '2' : l.OffsetFlag)).ToList()
                                  : new List<(int OrderVolume, char Kp)> { (100, '2') };
            // Every leg is sent as its own sell order under the hold row's user.
            foreach ((int amount, char kp) in closes)
            {
                Assert.True(client.Entrust(new ReqEntrustField
                {
                    OrderCommand = OrderCommand.Oc_Bh, FundAccount = hold.FundAccount, EntrustCode = hold.EntrustCode, ExchangeType = hold.ExchangeType,
                    EntrustAmount = amount, EntrustBs = '2', EntrustKp = kp, EntrustPrice = hq.BuyPx, Hedge = hold.Hedge, EntrustProp = "0", Pt = Prironor.DataModel.Common.PriceType.Pt_NM,
                }, hold.UserInfo));
            }
            // The holding must fall back to at most the amount held before the open.
            Assert.True(WaitUntil(() => Held() <= before), "close did not fill");
        }

        [Fact]
        public void The_instruction_query_answers_the_operators_instructions()
        {
            // InstructionMng.UpdateInstructions → InstructionService → the operator's trade API, that of
            // the program's login of 8001 (FuturesLoginTests).
            new Prironor.Tests.BusinessCore.FuturesLoginTests();
            // The trade API that the program's login of operator 8001 uses.
            var api = ClientTradeApiMgr.GetIntance().TradeApi(ClientService.GetInstance().GetUserBaseByStrAcount("8001"));
            // Collects the rows the callback delivers under a lock, and finishes when the callback
            // flags the last one. RunContinuationsAsynchronously keeps the waiting test off the
            // callback's thread, and the query fails if no last row comes within 20 seconds.
            List<RspInstruct> Query(char status)
            {
                var rows = new List<RspInstruct>();
                var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                Assert.Equal(0, api.ReqQryInstruct(new ReqQryInstruct { InstructStatus = status }, (r, last) => { lock (rows) rows.Add(r); if (last) done.TrySetResult(true); }));
                Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)), "no answer to the instruction query");
                return rows;
            }

            // InstructionTests inserts instructions and approves 1001 on the same server; 1002 stays as shipped.
            var all = Query('\0');
            // With status '\0' sent, the answer must hold both 1001 and 1002, and every row must
            // belong to operator 8001.
            Assert.Contains(all, i => i.InstructNo == "1001");
            Assert.All(all, i => Assert.Equal("8001", i.InstructOperatorID));
            var second = all.Single(i => i.InstructNo == "1002");
            // Checks 1002 field by field: status '3', IF2612 on F80001, direction '2', 1 lot at
            // 4010.
            Assert.Equal(('3', "IF2612", "F80001", '2', 1.0, 4010.0), (second.InstructStatus, second.EntrustCode, second.FundAccount, second.Direction, second.InstructAmount, second.EntrustPrice));
            Assert.Equal(1.0, second.UnPendingAmount);

            // Filtering by '3' must still return 1002, and every row it returns must have that
            // status.
            var approved = Query('3');
            Assert.Contains(approved, i => i.InstructNo == "1002");
            Assert.All(approved, i => Assert.Equal('3', i.InstructStatus));
        }
    }
}
