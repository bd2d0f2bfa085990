/*
 * Drives the order import view model and two fill lists against the securities login, with each
 * test logging in again through the constructor. The import test builds the internal OrderImportVM
 * by reflection with five rows and a close callback. It runs the loaded and OK commands as the
 * window does, then counts the entrust answers that come back. The fill test sends one buy and
 * waits until both fill lists show its entrust number. Both tests unhook handlers and withdraw
 * orders or unload the lists in finally blocks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Plugin.Trade.ViewModel.QueryVM;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// The order import window's view model (OrderImportVM, run as OrderImportWnd runs it: the
    /// loaded command, then 确定) and the fill lists of 20220 (QryTradeVM2) and of 054's stock
    /// panel (SecuQryTradeVM), on the securities account 70001 of the shipped "secu" server
    /// (600000 quoted 9.99 / 10.01, T2Server.json).
    /// </summary>
    [Collection("SqlQueueService")]
    public class ImportAndFillListTests
    {
        private const string Account = "70001";
        private static UserBase s_user;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test logs in again and replaces the
        /// shared user.
        /// </summary>
        public ImportAndFillListTests() => s_user = LoginSecu();

        /// <summary>
        /// Every row is a buy of 600000 on exchange "1"; only account, price and amount vary, so
        /// the price tells the answers apart.
        /// </summary>
        private static OrderImportInfo Row(string account, double price, double amount) => new OrderImportInfo
        {
            FundAccount = account, Exchange = "1", ContractCode = "600000", Bs = '1', Direction = '1', Hedge = '0', EntrustPrice = price, EntrustAmount = amount,
        };

        [Fact]
        public void The_order_import_lists_its_rows_and_sends_them()
        {
            var client = ClientService.GetInstance();
            // Five rows: three plain ones at 9.41, 9.42 and 9.45, one for account 79999 and one
            // with amount 0. Between them, the last two are expected to give one refusal and no
            // other answer.
            var rows = new List<OrderImportInfo> { Row(Account, 9.41, 100), Row(Account, 9.42, 100), Row("79999", 9.43, 100), Row(Account, 9.44, 0), Row(Account, 9.45, 100) };
            var answers = new ConcurrentQueue<RspEntrust>();
            // The handler is kept in a variable so the same delegate can be removed in the finally
            // block.
            Action<RspEntrust> onAnswer = answers.Enqueue;
            bool closed = false;
            // OrderImportVM is internal to 027: the window's own members are reached by name.
            var type = typeof(OrderImportInfo).Assembly.GetType("Prironor.Plugin.Trade.ViewModel.OrderImportVM");
            // The second constructor argument is the close callback; `closed` becomes true only if
            // the view model calls it.
            object vm = Activator.CreateInstance(type, rows, (Action)(() => closed = true));
            ICommand Command(string name) => (ICommand)type.GetProperty(name).GetValue(vm);
            client.RspEntrustNotice += onAnswer;
            try
            {
                Command("LoadedCommand").Execute(null);
                // After loading, all five rows are listed, including the two that are not
                // accepted.
                Assert.Equal(5, ((ICollection<OrderImportInfo>)type.GetProperty("Orders").GetValue(vm)).Count);
                Command("OkCommand").Execute(null);
                Assert.True(closed);
                // Waiting for four answers and then sleeping 300 ms gives a fifth answer time to
                // arrive, so that the count check below would catch it.
                Assert.True(WaitUntil(() => answers.Count >= 4), "answers: " + answers.Count);
                Thread.Sleep(300);
                var accepted = answers.Where(a => a.ErrorNo == 0).ToList();
                // Answers can arrive in any order, so the accepted prices are sorted before they
                // are compared.
                Assert.Equal(new[] { 9.41, 9.42, 9.45 }, accepted.Select(a => a.EntrustPrice).OrderBy(p => p));
                Assert.Single(answers, a => a.ErrorNo != 0);
                Assert.Equal(4, answers.Count);
            }
            finally
            {
                client.RspEntrustNotice -= onAnswer;
                // Only accepted orders are withdrawn, and this runs even when an assertion failed,
                // so the test leaves no resting orders on the account.
                foreach (var a in answers.Where(a => a.ErrorNo == 0))
                    client.Withdraw(new ReqWithdrawField { EntrustNo = a.EntrustNo, ExchangeType = "1", EntrustCode = "600000" }, s_user);
            }
        }

        [Fact]
        public void A_new_fill_reaches_the_fill_lists()
        {
            var client = ClientService.GetInstance();
            var all = new QryTradeVM2();
            var stock = new SecuQryTradeVM();
            stock.UserChanged(s_user);
            try
            {
                // 20220's list holds one row per match key, so trades that share a key count once.
                Assert.Equal(client.GetAllTrades().Select(t => t.MatchKey).Distinct().Count(), all.Businesses.Count);
                // A buy of 100 at 10.01, the offer of the quote.
                var req = new ReqEntrustField { FundAccount = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustAmount = 100, EntrustPrice = 10.01, EntrustProp = "0" };
                RspEntrust answer = OptionLoginTests.Answer(req, s_user);
                Assert.True(WaitUntil(() => all.Businesses.ToList().Any(b => b.EntrustNo == answer.EntrustNo)), "the fill is not in 20220's list");
                Assert.True(WaitUntil(() => stock.Businesses.ToList().Any(b => b.EntrustNo == answer.EntrustNo)), "the fill is not in the stock panel's list");
            }
            finally
            {
                // Both lists are unloaded even on failure.
                all.UnLoading();
                stock.UnLoading();
            }
        }
    }
}
