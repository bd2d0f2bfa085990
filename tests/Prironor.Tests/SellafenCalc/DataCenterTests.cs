using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SELLAFEN;
using SELLAFEN.DataCenter;
using Xunit;

namespace Prironor.Tests.SellafenCalc
{
    /// <summary>
    /// Futures orders through the data center (TradeData) to a trading adapter and the adapter's
    /// order reports back to the data center's listeners. Account F1 starts with a long holding of
    /// 1 lot IF2603.
    /// </summary>
    public class DataCenterTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly CounterApi api = new CounterApi();
        private readonly TradeData trade = new TradeData();
        private readonly Account account = new Account { AccountID = "F1", AccountType = OptionGroupAccountType.Futu };
        private readonly ManualResetEventSlim loaded = new ManualResetEventSlim();

        public DataCenterTests()
        {
            trade.SetDataApi(api);
            trade.AllFutuHoldUpdate = (holds, acc) => loaded.Set();
        }

        private FutureEntrustResponse BuyOpen(int lots)
        {
            return trade.FutuEntrust(new FutureEntrustRequest
            {
                ContractCode = "IF2603",
                ExchangeType = "CFFEX",
                EntrustBS = EntrustBS.Buy,
                FuturesDirection = FuturesDirection.Open,
                EntrustAmount = lots,
                EntrustPrice = 3500,
            }, new TriggerInfos(account) { ModelId = "M1", StrategyID = "S1" });
        }

        [Fact]
        public void FuturesOrderReachesTheAdapterAndItsFillComesBack()
        {
            trade.AddAccount(account);
            Assert.True(loaded.Wait(Wait));
            var listener = new Listener();
            trade.AddSubscriber(account.AccountID, listener, SubscriberLevel.Account);

            var response = BuyOpen(2);

            Assert.False(response.HasError);
            var order = Assert.Single(api.Orders);
            Assert.Equal("F1", order.Account);
            Assert.Equal("M1", order.ModelID);

            api.Report(order, response, EntrustStatus.Dealed, 2);

            var update = Assert.IsType<FutureEntrustQueryResponse>(listener.Next());
            Assert.Equal(EntrustStatus.Dealed, update.EntrustStatus);
            Assert.Equal(response.OrderRef, update.OrderRef);
            Assert.Equal(3, trade.GetFutuHoldInfos(account).Single(h => h.EntrustBS == EntrustBS.Buy).HoldAmount);
        }

        [Fact]
        public void OrderForAnAccountOfAnotherKindNeverReachesTheAdapter()
        {
            var stock = new Account { AccountID = "S1", AccountType = OptionGroupAccountType.Stock };

            var response = trade.FutuEntrust(new FutureEntrustRequest { ContractCode = "IF2603", EntrustAmount = 1 }, new TriggerInfos(stock));

            Assert.True(response.HasError);
            Assert.Empty(api.Orders);
        }

        [Fact]
        public void UnsubscribedAccountDropsReportsUntilItIsSubscribedAgain()
        {
            trade.SubscribeAccount(account);
            Assert.True(loaded.Wait(Wait));
            var listener = new Listener();
            trade.AddSubscriber(account.AccountID, listener, SubscriberLevel.Account);
            var dropped = BuyOpen(1);

            trade.UnSubscribeAccount(account);
            api.Report(api.Orders[0], dropped, EntrustStatus.Dealed, 1);
            loaded.Reset();
            trade.SubscribeAccount(account);
            Assert.True(loaded.Wait(Wait));
            var kept = BuyOpen(1);
            api.Report(api.Orders[1], kept, EntrustStatus.Dealed, 1);

            // One listener gets its updates in order, so the first one it sees is the kept fill.
            Assert.Equal(kept.OrderRef, ((FutureEntrustQueryResponse)listener.Next()).OrderRef);
            Assert.Equal(2, trade.GetFutuHoldInfos(account).Single().HoldAmount);
            Assert.Equal(2, api.Loads);
        }

        private sealed class Listener : IUpdateResponse
        {
            private readonly BlockingCollection<QueryResponse> updates = new BlockingCollection<QueryResponse>();

            public void UpdateResponse(QueryResponse response)
            {
                updates.Add(response);
            }

            public QueryResponse Next()
            {
                Assert.True(updates.TryTake(out var response, Wait), "no update reached the listener");
                return response;
            }
        }

        /// <summary>
        /// The far side: a futures counter that takes orders and sends order reports when told to.
        /// </summary>
        private sealed class CounterApi : IDataApi
        {
            private int orderRef;

            public List<FutureEntrustRequest> Orders { get; } = new List<FutureEntrustRequest>();

            public int Loads;

            public FutureEntrustResponse FutureEntrust(FutureEntrustRequest request)
            {
                Orders.Add(request);
                return new FutureEntrustResponse { FrontId = 1, SessionId = 7, OrderRef = (++orderRef).ToString(), AccountID = request.Account, EntrustStatus = EntrustStatus.Comitted };
            }

            public void Report(FutureEntrustRequest order, FutureEntrustResponse accepted, EntrustStatus status, int filled)
            {
                FutuEntrustReturn?.Invoke(new FutureEntrustQueryResponse
                {
                    AccountID = order.Account,
                    ContractCode = order.ContractCode,
                    ExchangeType = order.ExchangeType,
                    EntrustBS = order.EntrustBS,
                    FuturesDirection = order.FuturesDirection,
                    EntrustAmount = order.EntrustAmount,
                    EntrustPrice = order.EntrustPrice,
                    BusinessAmount = filled,
                    BusinessPrice = order.EntrustPrice,
                    EntrustStatus = status,
                    FrontId = accepted.FrontId,
                    SessionId = accepted.SessionId,
                    OrderRef = accepted.OrderRef,
                });
            }

            public List<FutureEntrustQueryResponse> QueryFutureEntrust(string AccountID)
            {
                Interlocked.Increment(ref Loads);
                return new List<FutureEntrustQueryResponse>();
            }

            public FutureQryBalanceResponse QueryFutureBalance(string AccountID) => new FutureQryBalanceResponse();

            public List<FutureHoldInfoQueryResponse> QueryFutureHold(string AccountID) => new List<FutureHoldInfoQueryResponse>
            {
                new FutureHoldInfoQueryResponse { ContractCode = "IF2603", EntrustBS = EntrustBS.Buy, HoldAmount = 1, EnableAmount = 1, OldHoldAmount = 1, OldEnableAmount = 1 },
            };

            public List<ETFCodeQueryResponse> QueryETFCode() => new List<ETFCodeQueryResponse>();

            public event SecuEntrustReturnEventHandler SecuEntrustReturn { add { } remove { } }
            public event SecuErrorEventHandler SecuErrorResponse { add { } remove { } }
            public event FutuEntrustReturnEventHandler FutuEntrustReturn;
            public event OptionEntrustReturnEventHandler OptionEntrustReturn { add { } remove { } }
            public event ControlCloseHandler ControlClosed { add { } remove { } }

            // Not reached by these tests.
            public List<ContractTypeQueryResponse> QueryIndexType() => throw new NotSupportedException();
            public List<ContractCodeQueryResponse> QueryContractCode() => throw new NotSupportedException();
            public List<ContractCodeQueryResponse> QueryAllContractCode() => throw new NotSupportedException();
            public List<ETFDetailInfoResponse> QueryEtfDetail(ETFDetailInfoRequest eTF) => throw new NotSupportedException();
            public List<StockEntrustQueryResponse> QueryStockEntrust(string AccountID) => throw new NotSupportedException();
            public List<StockHistEntrustQueryResponse> QueryHistStockEntrust(int start, int end, string AccountID) => throw new NotSupportedException();
            public List<StockEntrustQueryResponse> QueryStockEntrustByBatchNo(int? BatchNo = null, int? EntrustNo = null) => throw new NotSupportedException();
            public List<StockEntrustQueryResponse> QueryStockDeal(int EntrustNo) => throw new NotSupportedException();
            public List<StockHoldInfoQueryResponse> QueryStockHold(string AccountID) => throw new NotSupportedException();
            public FutureEntrustQueryResponse QueryFutureEntrustByEntrustNo(FutureQryEntrustRequest request) => throw new NotSupportedException();
            public List<ContractCodeQueryResponse> QueryCommodityFuturesContract() => throw new NotSupportedException();
            public StockEntrustResponse StockEntrust(StockEntrustRequest request) => throw new NotSupportedException();
            public StockWithdrawResponse StockWithdrawEntrust(StockWithdrawEntrustRequest request) => throw new NotSupportedException();
            public ComStockEntrustResponse ComStockBatchEntrust(List<StockEntrustRequest> OrderNormalStocks, int ComStockEntrustSeriesNo) => throw new NotSupportedException();
            public ComStockWithdrawResponse ComStockWithdrawEntrust(List<StockWithdrawEntrustRequest> request) => throw new NotSupportedException();
            public FutureWithdrawResponse FutureWithdrawEntrust(FutureWithdrawRequset requset) => throw new NotSupportedException();
            public ETFApplyResonse ETFApply(ETFApplyRequest requset) => throw new NotSupportedException();
            public ETFRedeemResponse ETFRedeem(ETFRedeemRequest request) => throw new NotSupportedException();
            public StockQryBalanceResponse QueryStockBalance(string AccountID) => throw new NotSupportedException();
            public List<OptionExeassignResponse> QueryOptionExeassigns(string AccountID) => throw new NotSupportedException();
            public int StockEntrustAsync(StockEntrustRequest request) => throw new NotSupportedException();
            public int StockWithdrawAsync(int entrustNo) => throw new NotSupportedException();
            public bool CheckAccount(OptionGroupAccountType type, bool needLogin = true) => throw new NotSupportedException();
            public List<OptionCodeItem> QueryOptionCodes() => throw new NotSupportedException();
            public OptionAssetItem QueryOptionAsset(string account) => throw new NotSupportedException();
            public List<OptionHoldItem> QueryOptionHolds(string account) => throw new NotSupportedException();
            public List<OptionEntrustItem> QueryOptionEntrusts(string account) => throw new NotSupportedException();
            public StockOptionEntrustResponse QueryOptioneEntrustByEntrustNo(int entrustNo) => throw new NotSupportedException();
            public StockOptionEntrustResponse StockOptionEntrust(StockOptionEntrustRequest entrust) => throw new NotSupportedException();
            public StockOptionWithDrawResponse StockOptionWithdrawEntrust(StockOptionWithdrawRequest request) => throw new NotSupportedException();
            public DateTime GetTradeServiceTime() => throw new NotSupportedException();
            public DateTime GetQuoteServiceTime() => throw new NotSupportedException();
            public void Save(string AccountID, string ModelName, string Name, string objectJson) => throw new NotSupportedException();
            public T Load<T>(string AccountID, string ModelName, string Name) where T : class => throw new NotSupportedException();
            public StockCoveredLockResponse StockCoveredLock(StockCoveredLockRequest request) => throw new NotSupportedException();
            public StockCoveredAvalibleAmountQueryResponse StockCoveredAvalibleAmountQuery(StockCoveredAvalibleAmountQueryRequest request) => throw new NotSupportedException();
            public OptionEnableAmountResponse OptionEnableAmountQuery(OptionEnableAmountRequest request) => throw new NotSupportedException();
        }
    }
}
