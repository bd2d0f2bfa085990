/*
 * Drives the fund plugin's view models and ClientService requests for one securities account: bank
 * transfers in and out, statement rows, history fill and order queries, and a refused password
 * change. The constructor logs in once under a lock and keeps the user in a static field that
 * every test and StatementListsTransferIn share. Each test subscribes a handler to a ClientService
 * notify event and sends a request, either directly or through a view-model command. It then waits
 * with WaitUntil and removes the handler in a finally block, so later tests get no stale
 * callbacks. Where an answer may lag the action, the query is repeated inside the wait.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Fund.ViewModel;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginExerciseFund
{
    /// <summary>
    /// The fund plugin's view models (051) against the T2 stand-in's securities account 70001 /
    /// 111111, logged in through ClientService as in tests/Prironor.Tests/BusinessCore. The
    /// exercise screens (050) hold WPF types (Visibility, Dispatcher) in their view models and
    /// the stand-in has no option market, so the exercise runs in ExerciseTests over the native connection.
    /// </summary>
    [Collection("SqlQueueService")]
    public class FundScreensTests
    {
        /// <summary>
        /// Answers are filtered on this account, so rows for other logged-in accounts are ignored.
        /// </summary>
        private const string Account = "70001";
        private static readonly object InitLock = new object();
        /// <summary>
        /// Shared by every instance xUnit creates; it stays null until the first constructor logs
        /// in.
        /// </summary>
        private static UserBase s_user;

        public FundScreensTests()
        {
            lock (InitLock)
            {
                // Later instances reuse the first login instead of logging in again.
                if (s_user != null) return;
                s_user = LoginSecu();
            }
        }

        /// <summary>
        /// Subscribes before querying so the answer cannot arrive unheard. If no answer comes, the
        /// assertion throws and the finally block still unsubscribes.
        /// </summary>
        private static double CurrentBalance()
        {
            var client = ClientService.GetInstance();
            RspSecuQryFund fund = null;
            Action<RspSecuQryFund, UserBase> onFund = (f, u) => { if (u.AccountID == Account) fund = f; };
            client.RspSecuQryFundNotify += onFund;
            try
            {
                client.QryFunds(new ReqQryField(), s_user);
                Assert.True(WaitUntil(() => fund != null), "no fund answer");
                return fund.CurrentBalance;
            }
            finally { client.RspSecuQryFundNotify -= onFund; }
        }

        /// <summary>
        /// Moves 5000 from the bank into the account (what BankTransferVM.SureCommand sends) and
        /// asks for the statement as the VM does after the answer; true when a row that the VM's
        /// RspjourQryRecv keeps (StockAccount the bound account; its list needs WPF) is the transfer.
        /// </summary>
        internal static bool StatementListsTransferIn(UserBase user)
        {
            var client = ClientService.GetInstance();
            RspBankTransfer answer = null;
            Action<RspBankTransfer> onAnswer = r => answer = r;
            // The notify handler enqueues rows while WaitUntil reads them, hence the concurrent
            // queue; only rows for this user's StockAccount are kept.
            var kept = new ConcurrentQueue<RspjourQry>();
            Action<RspjourQry> onRow = r => { if (r.StockAccount == user.AccountID) kept.Enqueue(r); };
            client.RspBankTransferNotify += onAnswer;
            client.RspjourQryNotify += onRow;
            try
            {
                // The amount is 5000, so the statement check below looks for a row of exactly
                // 5000.
                client.ReqBankTransfer(new ReqBankTransfer { BankNo = "1", TransferDirection = '1', MoneyType = "0", FundPassword = "111111", BankPassword = "123456", OccurBalance = 5000 }, user);
                Assert.True(WaitUntil(() => answer != null), "no answer to the transfer");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                // The statement is requested only after a successful transfer answer, so the query
                // follows the transfer.
                client.ReqjourQry(new ReqjourQry(), user);
                // Returns false on timeout instead of asserting, leaving the caller to word the
                // failure message.
                return WaitUntil(() => kept.Any(r => r.OccurBalance == 5000));
            }
            finally
            {
                client.RspBankTransferNotify -= onAnswer;
                client.RspjourQryNotify -= onRow;
            }
        }

        [Fact]
        public void The_bank_statement_lists_a_transfer_beside_the_fills()
        {
            Assert.True(StatementListsTransferIn(s_user), "the statement of " + Account + " does not list the transfer");
        }

        [Fact]
        public void The_statement_row_of_a_fill_names_the_stock_traded()
        {
            var client = ClientService.GetInstance();
            // Buys 100 shares of 600000 at 10.01; the assertion requires Entrust to report true.
            Assert.True(client.Entrust(new ReqEntrustField
            {
                FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1',
                EntrustAmount = 100, EntrustPrice = 10.01, EntrustProp = "0",
            }, s_user));
            var rows = new ConcurrentQueue<RspjourQry>();
            Action<RspjourQry> onRow = r => { if (r.StockAccount == Account) rows.Enqueue(r); };
            client.RspjourQryNotify += onRow;
            try
            {
                // The statement FundDrawerVM lists: a fill's row names the stock it traded.
                Assert.True(WaitUntil(() =>
                {
                    // The query is re-sent on every poll, 100 ms apart, since the fill may not be
                    // booked when the first query runs. Rows from all rounds accumulate, and Any
                    // tolerates duplicates.
                    client.ReqjourQry(new ReqjourQry(), s_user);
                    Thread.Sleep(100);
                    return rows.Any(r => r.OccurAmount == 100 && r.BusinessPrice == 10.01);
                }), "the statement does not list the fill");
                // A separate check, so a failure here means the fill was listed but its row lacked
                // the stock code.
                Assert.Contains(rows, r => r.OccurAmount == 100 && r.BusinessPrice == 10.01 && r.StockCode == "600000");
            }
            finally { client.RspjourQryNotify -= onRow; }
        }

        [Fact]
        public void The_history_fill_window_offers_the_account_and_lists_its_fill_of_today()
        {
            var client = ClientService.GetInstance();
            // The accounts SecuHistoryRealtimeView (30060) offers (the view needs WPF).
            Assert.Contains(s_user, client.GetUserBasesByBusiType(BusiType.SOPT));
            // This fill at 10.01 is the row the history query must then return.
            Assert.True(client.Entrust(new ReqEntrustField
            {
                FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1',
                EntrustAmount = 100, EntrustPrice = 10.01, EntrustProp = "0",
            }, s_user));
            var rows = new ConcurrentQueue<RspHisRealtime>();
            Action<RspHisRealtime, UserBase> onRow = (r, u) => { if (u.AccountID == Account) rows.Enqueue(r); };
            client.RspHisRealtimeNotify += onRow;
            try
            {
                var vm = new SecuHistoryRealtimeVM { BindUserBase = s_user };
                Assert.True(WaitUntil(() =>
                {
                    // Executing the view model's query command on each poll repeats the request
                    // until an error-free row for today's fill appears.
                    vm.QryBtnCommand.Execute(null);
                    Thread.Sleep(100);
                    return rows.Any(r => r.ErrorNo == 0 && r.StockCode == "600000" && r.BusinessPrice == 10.01);
                }), "the history fill query did not list today's fill");
            }
            finally { client.RspHisRealtimeNotify -= onRow; }
        }

        [Fact]
        public void A_password_change_with_a_wrong_old_password_is_refused()
        {
            var client = ClientService.GetInstance();
            RspClientPwdMod answer = null;
            Action<RspClientPwdMod> onAnswer = r => answer = r;
            client.RspClientPwdModNotify += onAnswer;
            try
            {
                var vm = new ModPasswordVM { DefaultUserBase = s_user };
                // What AlterPasswordView.btnOk_Click passes: the decoded old and new passwords.
                vm.ModPwdCommand.Execute(new[] { "999999", "222222" });
                // Any non-zero ErrorNo passes; which error is returned is not checked.
                Assert.True(WaitUntil(() => answer != null), "no answer to the password change");
                Assert.NotEqual(0, answer.ErrorNo);
            }
            finally { client.RspClientPwdModNotify -= onAnswer; }
        }

        [Fact]
        public void The_history_order_query_of_the_trading_day_finds_an_order_of_today()
        {
            var client = ClientService.GetInstance();
            // The price 9.50 tells this order apart from the 10.01 orders that the other tests
            // place on the same code.
            Assert.True(client.Entrust(new ReqEntrustField
            {
                FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1',
                EntrustAmount = 100, EntrustPrice = 9.50, EntrustProp = "0",
            }, s_user));
            var rows = new System.Collections.Concurrent.ConcurrentQueue<RspHisEntrust>();
            Action<RspHisEntrust, UserBase> onRow = (r, u) => { if (u.AccountID == Account) rows.Enqueue(r); };
            client.RspHisEntrustNotify += onRow;
            try
            {
                // The window's query: from and to the trading day, packed as yyyyMMdd.
                var vm = new SecuHistoryEntrustVM { BindUserBase = s_user };
                Assert.True(WaitUntil(() =>
                {
                    // Repeated on each poll, since today's order may not show up in the first
                    // history answer.
                    vm.QryBtnCommand.Execute(null);
                    Thread.Sleep(100);
                    return rows.Any(r => r.ErrorNo == 0 && r.StockCode == "600000" && r.EntrustPrice == 9.50);
                }), "the history query did not return today's order");
            }
            finally { client.RspHisEntrustNotify -= onRow; }
        }

        [Fact]
        public void A_bank_transfer_out_of_the_account_lowers_the_fund_balance()
        {
            var client = ClientService.GetInstance();
            // Read before the transfer, as the baseline for the closing check.
            double before = CurrentBalance();
            RspBankTransfer answer = null;
            Action<RspBankTransfer> onAnswer = r => answer = r;
            var vm = new BankTransferVM { BindUserBase = s_user };
            client.RspBankTransferNotify += onAnswer;
            try
            {
                // What BankTransferView's confirm button passes: bank, direction text (account to
                // bank, so the balance the other test classes check stays in its range), money
                // type, fund and bank passwords, amount.
                vm.SureCommand.Execute(new[] { "1", vm.TransNamelist[1], "0", "111111", "123456", "1000" });
                Assert.True(WaitUntil(() => answer != null), "no answer to the transfer");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
            }
            finally
            {
                client.RspBankTransferNotify -= onAnswer;
                // Leaves the services as the view does on unload (its handlers need WPF).
                vm.UnLoadedCommand.Execute(null);
            }
            // Passes once the balance has fallen by at least 1000, re-querying on each poll; for
            // example, 50000 before needs 49000 or less.
            Assert.True(WaitUntil(() => CurrentBalance() <= before - 1000), "fund query does not show the transfer");
        }
    }
}
