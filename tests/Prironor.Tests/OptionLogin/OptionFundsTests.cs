/*
 * Checks the fund side of option account 90001: history trades, bank transfers, the bank statement
 * and the previous day's bill and its confirm. Each test gets the logged-in user from User(). It
 * adds a handler to a ClientService notify event, sends the request and polls the collected
 * answers with WaitUntil. The handler comes off in finally, so later tests do not receive these
 * answers. Dates travel as yyyymmdd integers made by Day.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.OptionLogin
{
    /// <summary>
    /// History, bank transfer and settlement bill of option account 90001 on the shipped "opt"
    /// (HSInsGateway.json: bank "1" with bank password 123456, and the previous trading day's buy
    /// of 2 × 10008003 at 0.1100), through ClientService as the 051 and 027 windows call it.
    /// </summary>
    [Collection("SqlQueueService")]
    public class OptionFundsTests
    {
        private static UserBase User()
        {
            // Constructing OptionLoginTests runs its shared setup once under a lock; after the
            // first time the constructor returns at once because s_user is set.
            new OptionLoginTests();
            // Reuses the account if it is already DataInited; otherwise logs it in and asserts it
            // reached DataInited.
            return OptionLoginTests.LoggedIn("90001", "111111");
        }

        /// <summary>
        /// Packs a date as year*10000 + month*100 + day, so integer order is date order, as the
        /// InitDate comparison needs.
        /// </summary>
        private static int Day(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;

        [Fact]
        public void A_history_trade_query_lists_today_s_trade_and_a_range_without_trades_lists_none()
        {
            var user = User();
            OptionLoginTests.Order("10008002", '1', '1', 0.1854, user);
            var client = ClientService.GetInstance();
            // A concurrent queue, because answers arrive on another thread while WaitUntil reads
            // them.
            var rows = new ConcurrentQueue<RspHisTrade>();
            Action<RspHisTrade> onRow = rows.Enqueue;
            client.RspHisTradeNotify += onRow;
            try
            {
                // The history window's range: the last 30 days up to today (HistroyInfoSechVM).
                Assert.Equal(0, client.ReqHisTrade(new ReqHisTradeField { RequestID = 7001, BeginDate = Day(DateTime.Today.AddDays(-30)), EndDate = Day(DateTime.Today), RequestNum = 1000 }, user));
                Assert.True(WaitUntil(() => rows.Any(r => r.RequestID == 7001 && r.Code == "10008002" && r.InitDate == Day(DateTime.Today) && r.BusinessPrice == 0.1854)), "today's trade is not listed");
                // The data file's previous-day buy of 10008003 shows up among the rows of the same
                // request with an earlier InitDate.
                Assert.Contains(rows, r => r.Code == "10008003" && r.InitDate < Day(DateTime.Today));

                Assert.Equal(0, client.ReqHisTrade(new ReqHisTradeField { RequestID = 7002, BeginDate = 20200101, EndDate = 20200131, RequestNum = 1000 }, user));
                Assert.True(WaitUntil(() => rows.Any(r => r.RequestID == 7002)), "no answer for January 2020");
                // A range with no trades is still answered under its RequestID, but its rows carry
                // no contract code.
                Assert.All(rows.Where(r => r.RequestID == 7002), r => Assert.Null(r.Code));
            }
            finally { client.RspHisTradeNotify -= onRow; }
        }

        [Fact]
        public void A_bank_transfer_moves_funds_and_a_wrong_bank_password_is_refused()
        {
            var user = User();
            var client = ClientService.GetInstance();
            var answers = new ConcurrentQueue<RspBankTransfer>();
            Action<RspBankTransfer> onAnswer = answers.Enqueue;
            // What BankTransferVM.SureCommand sends (its fund-answer handler needs WPF): bank "1", bank to account, RMB, fund and bank passwords, amount.
            ReqBankTransfer Transfer(string bankPassword) => new ReqBankTransfer { BankNo = "1", TransferDirection = '1', MoneyType = "0", FundPassword = "111111", BankPassword = bankPassword, OccurBalance = 1000 };
            client.RspBankTransferNotify += onAnswer;
            try
            {
                // Balance before both transfers; each comparison allows six decimal places.
                double before = OptionLoginTests.Available(user);
                client.ReqBankTransfer(Transfer("654321"), user);
                Assert.True(WaitUntil(() => answers.Count == 1), "no answer to the transfer with a wrong bank password");
                // A wrong bank password gets an answer with a nonzero ErrorNo and leaves the funds
                // unchanged.
                Assert.NotEqual(0, answers.Last().ErrorNo);
                Assert.Equal(before, OptionLoginTests.Available(user), 6);

                client.ReqBankTransfer(Transfer("123456"), user);
                Assert.True(WaitUntil(() => answers.Count == 2), "no answer to the transfer");
                Assert.True(answers.Last().ErrorNo == 0, answers.Last().ErrorInfo);
                Assert.NotEqual(0, answers.Last().EntrustNo);
                // The transfer direction is bank to account, so the available funds rise by
                // exactly the 1000 sent.
                Assert.Equal(before + 1000, OptionLoginTests.Available(user), 6);
            }
            finally { client.RspBankTransferNotify -= onAnswer; }
        }

        [Fact]
        public void The_bank_statement_lists_a_transfer()
        {
            // Delegates to the fund screen tests' statement check, run for 90001.
            Assert.True(PluginExerciseFund.FundScreensTests.StatementListsTransferIn(User()), "the statement of 90001 does not list the transfer");
        }

        [Fact]
        public void The_previous_day_s_bill_is_served_and_confirmed()
        {
            var user = User();
            var client = ClientService.GetInstance();
            // Steps back from yesterday past Saturday and Sunday to match the trading day the
            // login stores in LastDate.
            var prev = DateTime.Today.AddDays(-1);
            while (prev.DayOfWeek == DayOfWeek.Saturday || prev.DayOfWeek == DayOfWeek.Sunday) prev = prev.AddDays(-1);
            // The login fills the previous trading day, the date the bill window asks for.
            Assert.Equal(Day(prev), user.LastDate);

            string bill = null;
            Action<string> onBill = b => bill = b;
            RspBillInfoConfirm confirm = null;
            // The confirm event is filtered by user so that another account's answer cannot
            // satisfy the wait.
            Action<RspBillInfoConfirm, UserBase> onConfirm = (c, u) => { if (u == user) confirm = c; };
            client.RspStrBillInfoNotify += onBill;
            client.RspBillInfoConfirmNotify += onConfirm;
            try
            {
                // BillFlowVM.ReqBillInfo: from and to the account's last date, details and summary, RMB.
                client.ReqBillInfoQry(new ReqBillInfoQry { BeginDate = user.LastDate, EndDate = user.LastDate, MoneyType = "0", TotalType = '0' }, user);
                Assert.True(WaitUntil(() => bill != null), "no bill");
                Assert.Contains("trading day " + user.LastDate, bill);
                Assert.Contains("10008003", bill);

                // The confirm is sent only after the bill has been read; an accepted confirm
                // answers BillFlag '1'.
                client.ReqBillInfoConfirm(new ReqBillInfoConfirm(), user);
                Assert.True(WaitUntil(() => confirm != null), "no answer to the confirm");
                Assert.True(confirm.ErrorNo == 0, confirm.ErrorInfo);
                Assert.Equal('1', confirm.BillFlag);
            }
            finally
            {
                client.RspStrBillInfoNotify -= onBill;
                client.RspBillInfoConfirmNotify -= onConfirm;
            }
        }
    }
}
