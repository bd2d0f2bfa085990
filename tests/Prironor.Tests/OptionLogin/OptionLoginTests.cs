using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CommonDataInterfaceCenter;
using IUV.Core;
using Prironor.Adapter;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.ExpCalc.Service;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.OptComb.Model;
using Prironor.Plugin.OptionTrade.ViewModel;
using Prironor.Plugin.RiskMonitor.ViewModel;
using Prironor.Tests.Persistence;
using SELLAFEN;
using SELLAFEN.DataCenter;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.OptionLogin
{
    /// <summary>
    /// The option login as the program makes it: the login window's TradeUtility.Login on the
    /// shipped server "opt" (Config/ServerConfig.xml: SystemType 8, the native connection 014/002
    /// to the gateway stand-in at 127.0.0.1:9003), then the steps App.cs runs after login that can
    /// run without WPF. The gateway starts from HSInsGateway.json: option account 90001 / 111111
    /// with 1,000,000 of funds, 10000 of 510050 and 2 of the call 10008003; the 50ETF series
    /// 10008001-10008020 (two expiries, five strikes, calls and puts) on the Shanghai option
    /// exchange, local type "10"; 10008002 quoted 0.1844 / 0.1854.
    /// </summary>
    [Collection("SqlQueueService")]
    public class OptionLoginTests
    {
        private const string Account = "90001";
        private const string Password = "111111";
        private static readonly object InitLock = new object();
        private static UserBase s_user;

        public OptionLoginTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                var user = LoggedIn(Account, Password);

                // The client database App.OnStartup makes (BusinessContext), as the persistence tests make it.
                new SqlQueueServiceTests();
                // App.MsgHandle after "loginInSuccess", less the main window and SetCurUserBase (with a
                // current user, 018's FundsService redraws the fund panels through WPF on every fund answer).
                UserLoginMgr.GetInstance().SystemInit();
                CMDCoreDataService.GetInstance().Init();
                CMDExpCalcService.GetInstance().Init();
                IuvContext.QuoteAdapter.Register(new IUVHQAdapter());
                PublicDataService.GetInstance().LoadUserCustomHQInfos();
                SELLAFENContext.EntrustData.SetDataApi(new OptionAdapter(user));
                // The stock trade interface the strategy screens (058) get listens to every order answer.
                TradeUtility.getStockInstance();
                s_user = user;
            }
        }

        [Fact]
        public void The_login_loads_the_option_series_its_underlying_and_the_account()
        {
            var data = PublicDataService.GetInstance();
            var series = data.Market["10"].Where(c => c.UnderlyingCode == "510050").ToList();
            Assert.Equal(20, series.Count);
            Assert.Equal(10, series.Count(c => c.OptionsType == 'C'));
            Assert.Equal(new[] { 2.8, 2.9, 3.0, 3.1, 3.2 }, series.Select(c => c.ExePrice).Distinct().OrderBy(p => p));
            Assert.Contains(data.GetUnderlyingCodes(), u => u.SubjectCode == "510050");
            Assert.NotNull(data.GetLastHQ("510050", "1"));

            // The T board (025 NTQuotesVm) pairs each expiry's calls and puts by strike.
            Assert.All(data.GetOptionMonth("510050"), m => Assert.True(data.GetOneMUpOption(m).Count == 5 && data.GetOneMDownOption(m).Count == 5, m.DisMonth));

            // The option chooser (057) lists the underlying's expiries and each one's contracts.
            var trade = TradeUtility.getInstance();
            var months = trade.GetOptionDateDic()["510050"];
            Assert.Equal(2, months.Count);
            var options = trade.GetOption("510050");
            Assert.All(months, m => Assert.Equal(10, options[m].Count));

            // Logging in again with the account's password is answered at once.
            Assert.Equal(0, trade.Login(Account, Password, "opt")?.ErrorNo);
            // The positions of the data file, as the trade calculation pushes them (the "opt" server's TradeCalc).
            Assert.Contains(ClientService.GetInstance().GetHoldByUserBase(s_user), h => h.EntrustCode == "10008003" && h.ExchangeType == "10" && h.HoldAmount == 2);
        }

        [Fact]
        public void Two_option_orders_get_their_own_numbers_and_the_one_at_the_ask_fills_into_the_caches_and_funds()
        {
            var client = ClientService.GetInstance();
            var answers = new ConcurrentQueue<RspEntrust>();
            var funds = new ConcurrentQueue<SpeedRspQryTradingAccountField>();
            var pushes = new ConcurrentQueue<RspQryOrder>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            Action<RspQryOrder> onOrder = pushes.Enqueue;
            Action<SpeedRspQryTradingAccountField, UserBase> onFund = (f, u) => { if (u == s_user && f.ErrorNo == 0) funds.Enqueue(f); };
            client.RspEntrustNotice += onAnswer;
            client.SoptFundNotify += onFund;
            // Handed on after the handler the SELLAFEN data center's OptionAdapter registered at the start.
            client.OrderNotify += onOrder;
            try
            {
                Assert.Equal(0, client.QryFunds(new ReqQryField(), s_user));
                Assert.True(WaitUntil(() => funds.Count == 1), "no fund answer");
                double before = funds.Last().AvailableBalance;

                RspEntrust Send(double price)
                {
                    var req = new ReqEntrustField
                    {
                        FundAccount = Account, ExchangeType = "10", EntrustCode = "10008002", EntrustBs = '1', EntrustKp = '1', Hedge = '0',
                        EntrustAmount = 1, EntrustPrice = price, OrderCommand = OrderCommand.Limit,
                    };
                    // Entrust gives the order its reference.
                    Assert.True(client.Entrust(req, s_user));
                    RspEntrust answer = null;
                    Assert.True(WaitUntil(() => (answer = answers.FirstOrDefault(a => a.EntrustReference == req.EntrustReference)) != null), "no answer to the order at " + price);
                    Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                    return answer;
                }
                var resting = Send(0.1800);
                var filled = Send(0.1854);

                Assert.True(resting.EntrustNo > 0 && filled.EntrustNo > 0 && resting.EntrustNo != filled.EntrustNo, "order numbers " + resting.EntrustNo + ", " + filled.EntrustNo);
                Assert.True(WaitUntil(() => pushes.Any(o => o.EntrustNo == filled.EntrustNo && o.BusinessAmount == 1)), "no order push of the fill");
                Assert.True(WaitUntil(() => client.GetOrderByUserBase(s_user).Any(o => o.EntrustNo == filled.EntrustNo && o.BusinessAmount == 1)), "the filled order is not in the order cache");
                Assert.True(WaitUntil(() => client.GetBusByUserBase(s_user).Any(t => t.EntrustNo == filled.EntrustNo && t.BusinessPrice == 0.1854)), "the fill is not in the trade cache");
                Assert.True(WaitUntil(() => client.GetHoldByUserBase(s_user).Any(h => h.EntrustCode == "10008002" && h.HoldAmount == 1)), "the position is not in the position cache");

                Assert.Equal(0, client.QryFunds(new ReqQryField(), s_user));
                Assert.True(WaitUntil(() => funds.Count == 2), "no fund answer after the fill");
                // The fill costs 0.1854 x 10000; the resting order holds 0.18 x 10000 back.
                Assert.Equal(before - 1854 - 1800, funds.Last().AvailableBalance, 6);
            }
            finally
            {
                client.RspEntrustNotice -= onAnswer;
                client.SoptFundNotify -= onFund;
                client.OrderNotify -= onOrder;
            }
        }

        [Fact]
        public void The_option_account_is_listed_by_the_trade_tools_exercise_and_risk_screens_and_reads_connected()
        {
            var client = ClientService.GetInstance();
            // Trade Tools (054 TradeToolsVm, 20140) and the exercise page (050 ExerciseModel: with no
            // operator login, the overseas and the domestic accounts) hold WPF types: their calls.
            Assert.Contains(s_user, client.GetUserBasesByBusiType(BusiType.OC));
            Assert.Null(client.GetOprUsers());
            Assert.Contains(s_user, client.GetUserBasesByBusiType(BusiType.Cn));
            // The risk monitor (055) lists its option and stock-option accounts, each once.
            var risk = (RiskMonitorWinVm)RuntimeHelpers.GetUninitializedObject(typeof(RiskMonitorWinVm));
            risk.BindUserBases = new ObservableCollection<UserBase>();
            risk.GetUserInfo();
            Assert.Single(risk.BindUserBases, u => u == s_user);
            // The status line (054 SystemStatusViewModel) of the option trade connection.
            var row = new SystemStatusViewModel().SystemStatusList.Single(r => r.Value.StartsWith(Account + ","));
            Assert.EndsWith("\t" + ResourceUtility.LoadString("SystemStatus_Connected") + "\t", row.Value);
        }

        [Fact]
        public void A_fill_at_the_ask_reaches_the_quote_subscribers_and_the_positions_market_value()
        {
            // The put 10008007 (last 0.0263, ask 0.0268 in the data file), which no other test trades,
            // subscribed as the screens do: the gateway's quote front (the shipped "hq") pushes it.
            var client = ClientService.GetInstance();
            RspQryHQSnapshot quote = PublicDataService.GetInstance().GetLastHQ("10008007", "10");
            var pushed = new ConcurrentQueue<double>();
            var subscriber = new QuoteSubscriber { Subscriber = nameof(OptionLoginTests), QuotePushReceived = (hq, isPush) => { if (isPush && hq.Code == "10008007") pushed.Enqueue(hq.LastPx); } };
            client.ReqSubHq(subscriber, quote);
            try
            {
                Assert.True(WaitUntil(() => pushed.Contains(0.0263)), "no quote of the put");
                Assert.True(client.Entrust(new ReqEntrustField
                {
                    FundAccount = Account, ExchangeType = "10", EntrustCode = "10008007", EntrustBs = '1', EntrustKp = '1', Hedge = '0',
                    EntrustAmount = 1, EntrustPrice = 0.0268, OrderCommand = OrderCommand.Limit,
                }, s_user));
                Assert.True(WaitUntil(() => pushed.Contains(0.0268)), "the fill's price did not reach the subscriber: " + string.Join(", ", pushed));
                Assert.Equal(0.0268, PublicDataService.GetInstance().GetLastHQ("10008007", "10").LastPx);
                // The new position is valued at that price: 1 x 0.0268 x 10000.
                Assert.True(WaitUntil(() => client.GetHoldByUserBase(s_user).Any(h => h.EntrustCode == "10008007" && h.HoldAmount == 1 && Math.Abs(h.MarketValue - 268) < 1e-6)),
                    "market value " + string.Join(", ", client.GetHoldByUserBase(s_user).Where(h => h.EntrustCode == "10008007").Select(h => h.HoldAmount + " at " + h.MarketValue)));
            }
            finally { client.ReqCancelSubHq(subscriber, quote); }
        }

        /// <summary>The account's (90001's unless another is given) available funds, as the fund query answers them.</summary>
        internal static double Available(UserBase user = null)
        {
            var client = ClientService.GetInstance();
            user = user ?? s_user;
            SpeedRspQryTradingAccountField fund = null;
            Action<SpeedRspQryTradingAccountField, UserBase> onFund = (f, u) => { if (u == user && f.ErrorNo == 0) fund = f; };
            client.SoptFundNotify += onFund;
            try
            {
                Assert.Equal(0, client.QryFunds(new ReqQryField(), user));
                Assert.True(WaitUntil(() => fund != null), "no fund answer");
                return fund.AvailableBalance;
            }
            finally { client.SoptFundNotify -= onFund; }
        }

        private static int Held(string code, char bs) => ClientService.GetInstance().GetHoldByUserBase(s_user).Where(h => h.EntrustCode == code && h.EntrustBs == bs).Sum(h => h.HoldAmount);

        /// <summary>Sends one lot of an option as the order panels do (hedge '0'), for 90001 unless another account is given, and waits for its accepted answer.</summary>
        internal static void Order(string code, char bs, char kp, double price, UserBase user = null)
        {
            user = user ?? s_user;
            var answer = Answer(new ReqEntrustField
            {
                FundAccount = user.AccountID, ExchangeType = "10", EntrustCode = code, EntrustBs = bs, EntrustKp = kp, Hedge = '0',
                EntrustAmount = 1, EntrustPrice = price, OrderCommand = OrderCommand.Limit,
            }, user);
            Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
        }

        /// <summary>Sends an order through ClientService for the account and waits for its answer.</summary>
        internal static RspEntrust Answer(ReqEntrustField req, UserBase user)
        {
            var client = ClientService.GetInstance();
            RspEntrust answer = null;
            Action<RspEntrust> onAnswer = a => { if (a.EntrustReference == req.EntrustReference) answer = a; };
            client.RspEntrustNotice += onAnswer;
            try
            {
                Assert.True(client.Entrust(req, user));
                Assert.True(WaitUntil(() => answer != null), "no answer to the order of " + req.EntrustCode);
                return answer;
            }
            finally { client.RspEntrustNotice -= onAnswer; }
        }

        [Fact]
        public void Selling_a_call_held_at_login_closes_it_and_brings_the_cash_in()
        {
            double before = Available();
            int held = Held("10008003", '1');
            Assert.True(held > 0, "no long position of 10008003");

            // A sell at the bid (0.1161) with close chosen; the auto open/close calculation decides.
            Order("10008003", '2', '2', 0.1161);

            Assert.True(WaitUntil(() => Held("10008003", '1') == held - 1), "long " + Held("10008003", '1') + ", short " + Held("10008003", '2'));
            Assert.Equal(0, Held("10008003", '2'));
            Assert.True(Available() > before, "the funds did not rise");
        }

        [Fact]
        public void The_max_volume_of_a_buy_is_what_the_cash_buys_and_of_a_sell_what_is_held()
        {
            var client = ClientService.GetInstance();
            // The request as the order panel's 30/50/70 buttons ask it: side, open/close and hedge.
            int Max(string code, char bs, char kp, double price)
            {
                RspCheckAmount rsp = null;
                client.ReqCheckAmount(new ReqCheckAmountField { ExchangeType = "10", EntrustCode = code, EntrustBs = bs, EntrustKp = kp, HedgeType = '0', EntrustPrice = price }, s_user, r => rsp = r);
                Assert.True(WaitUntil(() => rsp != null), "no answer to the max volume of " + code);
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
                return rsp.EnableAmount;
            }
            Assert.Equal((int)Math.Floor(Available() / (0.1854 * 10000)), Max("10008002", '1', '1', 0.1854));

            // The free volume the position query answers for the long call.
            int free = -1;
            client.QryHold(new ReqQryField { ExchangeType = "10", Code = "10008003" }, s_user, (h, last) => { if (h.EntrustCode == "10008003" && h.EntrustBs == '1') free = h.EnableAmount; });
            Assert.True(WaitUntil(() => free > 0), "no free volume of 10008003");
            Assert.Equal(free, Max("10008003", '2', '2', 0.1161));
        }

        [Fact]
        public void The_combination_screen_lists_the_accounts_legs_and_a_straddle_is_accepted()
        {
            // A short straddle (KS) takes a short call and a short put of one strike: the call 10008004 and
            // the put 10008009 (strike 3.10, bid 0.0659 and 0.1066) are sold, one more of each leg, so the
            // combined lot leaves the free volume as it was.
            int put = Held("10008009", '2');
            Order("10008004", '2', '1', 0.0659);
            Order("10008009", '2', '1', 0.1066);
            Assert.True(WaitUntil(() => Held("10008009", '2') == put + 1), "the put was not sold");

            var answers = new ConcurrentQueue<RspCombActionInsertField>();
            Action<RspCombActionInsertField> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspCombActionInsertFieldNotify += onAnswer;
            try
            {
                var vm = new OptCombViewModel { BindUserBase = s_user, EntrustAmount = 1 };
                vm.SelectedCombStrategy = vm.CombStrategyList.First(s => s.CombStrategyCode == "KS");
                vm.FirstContract = vm.ContractList.FirstOrDefault(c => c.Code == "10008004");
                vm.SecondContract = vm.ContractList.FirstOrDefault(c => c.Code == "10008009");
                Assert.True(vm.FirstContract != null && vm.SecondContract != null, "legs listed: " + string.Join(", ", vm.ContractList.Select(c => c.Code)));

                Assert.Equal(0, vm.ReqComb());

                RspCombActionInsertField rsp = null;
                Assert.True(WaitUntil(() => (rsp = answers.FirstOrDefault(a => a.InstrumentID == "10008004&10008009")) != null), "no answer to the straddle");
                Assert.True(rsp.ErrorNo == 0, rsp.ErrorInfo);
            }
            finally { ClientService.GetInstance().RspCombActionInsertFieldNotify -= onAnswer; }
        }

        [Fact]
        public void The_underlying_shares_of_the_data_file_are_in_the_position_cache_for_the_covered_lock()
        {
            // 037's covered lock asks the data center how many of the underlying it may lock.
            var lockable = SELLAFENContext.EntrustData.StockCoveredAvalibleAmountQuery(null, new StockCoveredAvalibleAmountQueryRequest { ExchangeType = "1", StockCode = "510050", LockDirection = '1' });
            Assert.Equal(10000, lockable.EnableAmount);
        }

        /// <summary>Logs the account in on the shipped "opt" unless it is in; shared by the tests of a second option account.</summary>
        internal static UserBase LoggedIn(string account, string password)
        {
            var client = ClientService.GetInstance();
            if (client.GetUserBaseByStrAcount(account)?.Stauts != UserStatus.DataInited)
                Assert.Contains(LogIn(account, password), n => n.Status == UserStatus.DataInited);
            return client.GetUserBaseByStrAcount(account);
        }

        /// <summary>
        /// Sends the login as the login window does (the first call only sends it) and returns the
        /// account's login notices until the login fails or the account is loaded (DataInited).
        /// </summary>
        private static ConcurrentQueue<(UserStatus Status, string Message)> LogIn(string account, string password)
        {
            var notices = new ConcurrentQueue<(UserStatus Status, string Message)>();
            Action<UserBase, TaskPoolNotice, UserStatus> onLogin = (u, n, s) => { if (u.AccountID == account) notices.Enqueue((s, n?.CurrTaskMsg)); };
            ClientService.GetInstance().RspLoginNotify += onLogin;
            try
            {
                Assert.Null(TradeUtility.getInstance().Login(account, password, "opt"));
                Assert.True(WaitUntil(() => notices.Any(n => n.Status == UserStatus.LoginFailed || n.Status == UserStatus.DataInited)), "no answer to the login of " + account + ": " + string.Join(" | ", notices.Select(n => n.Status + " " + n.Message)));
                return notices;
            }
            finally { ClientService.GetInstance().RspLoginNotify -= onLogin; }
        }

        [Fact]
        public void An_unknown_account_is_refused_with_the_servers_message()
        {
            var notices = LogIn("99999", Password);
            Assert.Contains(notices, n => n.Status == UserStatus.LoginFailed && n.Message.Contains("no such account"));
        }

        [Fact]
        public void A_wrong_password_is_refused_with_the_servers_message_and_the_right_one_then_logs_in()
        {
            // Account 90003 / 333333 of the data file; the option codes are already loaded by 90001's login.
            var notices = LogIn("90003", "654321");
            Assert.Contains(notices, n => n.Status == UserStatus.LoginFailed && n.Message.Contains("wrong password"));
            Assert.Contains(LogIn("90003", "333333"), n => n.Status == UserStatus.DataInited);
        }
    }
}
