/*
 * Drives stock and option orders through one shared TradeData, wired once to an OptionAdapter
 * logged in with the securities account, and checks how accepted, cancelled and refused orders are
 * reported. The constructor runs before every test, but the lock and null check keep the login and
 * SetDataApi to the first one. Other tests set OptionAdapter's private snapshot list by
 * reflection, convert an order record, and query futures holds. The last test swaps the data API
 * for a DispatchProxy that pushes a refusal while the order is still being sent.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Prironor.Adapter;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Tests.BusinessCore;
using SELLAFEN;
using SELLAFEN.DataCenter;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;
using EntrustStatus = SELLAFEN.EntrustStatus;

namespace Prironor.Tests.SellafenTrading
{
    /// <summary>
    /// Orders of the SELLAFEN strategy screens: through the data center (TradeData, the class of
    /// SELLAFENContext.EntrustData) to 044's OptionAdapter, as App.cs wires them, and ClientService
    /// on to the trading server of the shipped "secu" entry (T2 stand-in: account 70001 / 111111,
    /// 600000 quoted 9.99 / 10.01, limits 8.91-10.89). The option login of the shipped "opt" entry
    /// comes with its gateway; the option path is driven here with the securities login.
    /// </summary>
    [Collection("SqlQueueService")]
    public class EntrustDataTests
    {
        /// <summary>
        /// Serializes the one-time setup when tests of this class start on several threads.
        /// </summary>
        private static readonly object InitLock = new object();
        /// <summary>
        /// Non-null once the securities login is done and s_data holds its adapter.
        /// </summary>
        private static UserBase s_user;
        // The data center keeps its first adapter, and the option login test wires the shared one
        // with the option account: this class wires its own with 70001.
        private static readonly TradeData s_data = new TradeData();

        public EntrustDataTests()
        {
            lock (InitLock)
            {
                // xUnit builds a new instance for each test, so every constructor after the first
                // returns here.
                if (s_user != null) return;
                s_user = ClientServiceTests.LoginSecu();
                s_data.SetDataApi(new OptionAdapter(s_user));
            }
        }

        [Fact]
        public void StockOrderAndItsCancelAcceptedByTheServerAreReportedAcceptedAndARefusedOrderWithItsReason()
        {
            var stock = new TriggerInfos(new Account { AccountID = "70001", AccountType = OptionGroupAccountType.STOCK });
            StockEntrustResponse Buy(double price) => s_data.StockEntrust(new StockEntrustRequest
            {
                ExchangeType = "1", StockCode = "600000", EntrustBS = EntrustBS.EntrustBuy, EntrustAmount = 100, EntrustPrice = price, EntrustProp = "0",
            }, stock);

            // 9.50 lies inside the 8.91-10.89 limits, so the server accepts the order and gives it
            // a positive number.
            var accepted = Buy(9.50);
            Assert.False(accepted.HasError, accepted.ErrorInfo);
            Assert.Equal(EntrustStatus.Comitted, accepted.EntrustState);
            Assert.True(accepted.EntrustNo > 0);
            // Withdraws the accepted order by that number, so it does not stay live on the
            // account.
            var cancel = s_data.StockWithdraw(new StockWithdrawEntrustRequest { EntrustNo = accepted.EntrustNo, Code = "600000", Market = "1" }, stock);
            Assert.False(cancel.HasError, cancel.ErrorInfo);

            // 11.50 is above the 10.89 upper limit, so the server refuses it, and the reason must
            // come back in ErrorInfo.
            var refused = Buy(11.50);
            Assert.True(refused.HasError);
            Assert.False(string.IsNullOrEmpty(refused.ErrorInfo));
        }

        [Fact]
        public void OptionOrderAcceptedByTheServerIsReportedAccepted()
        {
            var option = new TriggerInfos(new Account { AccountID = "70001", AccountType = OptionGroupAccountType.STOCKOPTION });

            var response = s_data.StockOptionEntrust(new StockOptionEntrustRequest
            {
                ExchangeType = "1", OptionCode = "600000", EntrustBS = EntrustBS.EntrustBuy, EntrustAmount = 100, EntrustPrice = 9.50,
            }, option);

            Assert.False(response.HasError, response.ErrorInfo);
            Assert.Equal(EntrustStatus.Comitted, response.EntrustStatus);
        }

        [Fact]
        public void OptionOrdersSentTogetherAreEachReportedByTheirOwnAnswer()
        {
            var option = new TriggerInfos(new Account { AccountID = "70001", AccountType = OptionGroupAccountType.STOCKOPTION });
            StockOptionEntrustResponse Buy(double price) => s_data.StockOptionEntrust(new StockOptionEntrustRequest
            {
                ExchangeType = "1", OptionCode = "600000", EntrustBS = EntrustBS.EntrustBuy, EntrustAmount = 100, EntrustPrice = price,
            }, option);

            // The two orders run at once, so each response must be matched to its own request. If
            // they were swapped, the 9.50 order would show an error and the 11.50 order would not.
            var accepted = Task.Run(() => Buy(9.50));
            var refused = Task.Run(() => Buy(11.50));

            // Result blocks until that task's order has been answered.
            Assert.False(accepted.Result.HasError, accepted.Result.ErrorInfo);
            Assert.True(refused.Result.HasError);
        }

        [Fact]
        public void EtfRelationsListTheSnapshotsWhoseUnderlyingIsAnEtf()
        {
            var adapter = new OptionAdapter(s_user);
            // Puts three snapshots into the private field that QueryETFCode reads. 510050 is an
            // ETF, and 10008001's underlying is 510050, so both are listed. 600000 has no
            // underlying and is left out.
            typeof(OptionAdapter).GetField("rspQryHQSnapshots", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(adapter, new ObservableCollection<RspQryHQSnapshot>
            {
                new RspQryHQSnapshot { Code = "510050", UnderlyingCode = "510050", BusiType = BusiType.E_TF },
                new RspQryHQSnapshot { Code = "10008001", UnderlyingCode = "510050" },
                new RspQryHQSnapshot { Code = "600000" },
            });

            Assert.Equal(new[] { "510050>510050", "10008001>510050" }, adapter.QueryETFCode().Select(e => e.FundCode + ">" + e.StockCode));
        }

        [Fact]
        public void AnOptionOrderRecordKeepsItsCodeAsContractCode()
        {
            // Converts a queried order record, whose code must end up in ContractCode.
            var item = Prironor.Adapter.Converts.OptionConvert.ConvertToOptionEntrust(new RspQryOrder { EntrustCode = "10008009", CodeName = "50ETF购3月2600" });

            Assert.Equal(("10008009", "50ETF购3月2600"), (item.ContractCode, item.OptionName));
        }

        [Fact]
        public void FuturesHoldsCarryTheirContractCode()
        {
            // Creates the class only to run its constructor before account 8001's user is looked
            // up.
            new FuturesLoginTests();
            var holds = new OptionAdapter(ClientService.GetInstance().GetUserBaseByStrAcount("8001")).QueryFutureHold("F80001");

            Assert.Contains(holds, h => h.ContractCode == "IF2612");
        }

        [Fact]
        public void StockOrderRefusedByAPushWhileItIsBeingSentReportsTheRefusal()
        {
            // A separate TradeData, so the proxy does not replace the adapter the other tests
            // share.
            var data = new TradeData();
            // Every IDataApi call on this proxy goes to RefusingCounter.Invoke.
            data.SetDataApi(DispatchProxy.Create<IDataApi, RefusingCounter>());
            var reported = new TaskCompletionSource<StockEntrustResponse>();
            // TrySetResult keeps only the first report that reaches the callback.
            data.StockEntrustAsyc(new StockEntrustRequest { ExchangeType = "1", StockCode = "600000", EntrustAmount = 100, EntrustPrice = 9.50 },
                new TriggerInfos(new Account { AccountID = "70001", AccountType = OptionGroupAccountType.STOCK }), true, r => reported.TrySetResult(r));

            // The five-second wait makes a lost refusal fail the test instead of hanging it.
            Assert.True(reported.Task.Wait(TimeSpan.FromSeconds(5)), "the refusal was not reported");
            Assert.Equal((true, "refused"), (reported.Task.Result.HasError, reported.Task.Result.ErrorInfo));
        }

        /// <summary>A counter that refuses request 7 from its push thread before the send returns.</summary>
        public class RefusingCounter : DispatchProxy
        {
            /// <summary>
            /// Collects the handlers that subscribe to SecuErrorResponse. The event's add accessor
            /// reaches Invoke as a method named add_SecuErrorResponse.
            /// </summary>
            private SecuErrorEventHandler refused;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == "add_SecuErrorResponse") refused += (SecuErrorEventHandler)args[0];
                // Any call other than StockEntrustAsync gets a default result. Value types get a
                // new instance, such as 0 for int or false for bool, while void and reference
                // types get null.
                if (method.Name != nameof(IDataApi.StockEntrustAsync))
                    return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
                // The refusal for request 7 is raised on another thread before Invoke returns 7.
                // TradeData therefore receives the error before it learns the request id of the
                // order it sent.
                var push = new Thread(() => refused(new StockErrorResponse { RequestId = 7, ErrorInfo = "refused" }));
                push.Start();
                // Waits up to 500 ms so the push usually arrives before the send returns.
                push.Join(500);
                return 7;
            }
        }
    }
}
