using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Tests.OptionLogin;
using SELLAFEN;
using SELLAFEN.DataCenter;
using Xunit;
using EntrustStatus = SELLAFEN.EntrustStatus;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.SellafenCalc
{
    /// <summary>
    /// Option orders of the strategy screens through the data center as App.cs wires it after the
    /// option login (SELLAFENContext.EntrustData with 044's OptionAdapter of account 90001 on the
    /// shipped "opt" server), on through ClientService to the gateway stand-in, and the gateway's
    /// order reports back to the data center's listeners. HSInsGateway.json: the put 10008009
    /// offered at 0.1076 and bid 0.1066, the put 10008010 bid 0.1738, neither held by 90001.
    /// </summary>
    [Collection("SqlQueueService")]
    public class DataCenterTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly Account Option = new Account { AccountID = "90001", AccountType = OptionGroupAccountType.STOCKOPTION };

        private readonly TradeData trade;
        private readonly UserBase user;

        public DataCenterTests()
        {
            // The login and the steps App.cs runs after it, the data center's adapter among them.
            new OptionLoginTests();
            trade = (TradeData)SELLAFENContext.EntrustData;
            user = ClientService.GetInstance().GetUserBaseByStrAcount(Option.AccountID);
        }

        private StockOptionEntrustResponse Buy(string code, double price, Account account)
        {
            return trade.StockOptionEntrust(new StockOptionEntrustRequest
            {
                ExchangeType = "10", OptionCode = code, EntrustBS = EntrustBS.EntrustBuy, EntrustOC = FuturesDirection.Open, EntrustAmount = 1, EntrustPrice = price,
            }, new TriggerInfos(account) { ModelId = "M1", StrategyID = "S1" });
        }

        /// <summary>Subscribes the account and waits until its orders and holdings are loaded.</summary>
        private void Subscribe()
        {
            var loaded = new ManualResetEventSlim();
            trade.AllOptionHoldUpdate = (holds, acc) => { if (acc.AccountID == Option.AccountID) loaded.Set(); };
            // An account already in the data center is not loaded again.
            trade.UnSubscribeAccount(Option);
            trade.SubscribeAccount(Option);
            Assert.True(loaded.Wait(Wait), "the account was not loaded");
        }

        [Fact]
        public void OptionOrderReachesTheGatewayAndItsFillComesBackToTheListeners()
        {
            Subscribe();
            var listener = new Listener();
            trade.AddSubscriber(Option.AccountID, listener, SubscriberLevel.Account);
            try
            {
                Func<int> held = () => trade.GetOptionHoldInfos(Option).Where(h => h.OptionCode == "10008009").Sum(h => h.HoldAmount);
                int before = held();
                var response = Buy("10008009", 0.1076, Option);

                Assert.False(response.HasError, response.ErrorInfo);
                var fill = listener.Next(e => e.OptionCode == "10008009" && e.EntrustStatus == EntrustStatus.Dealed);
                Assert.Equal((response.EntrustNo, 1, 0.1076), (fill.EntrustNo, fill.BusinessAmount, fill.BusinessPrice));
                // The order's own report of the fill, after the fill's, is not delivered again.
                listener.None(TimeSpan.FromSeconds(1));
                // A filled opening order adds its holding, or its amount to the one held.
                Assert.Contains(trade.GetOptionHoldInfos(Option), h => h.ContractCode == fill.ContractCode);
                Assert.Equal(before + 1, held());
            }
            finally { trade.CancelSubscriber(Option.AccountID, listener, SubscriberLevel.Account); }
        }

        [Fact]
        public void OrderForAnAccountOfAnotherKindNeverReachesTheGateway()
        {
            int before = ClientService.GetInstance().GetOrderByUserBase(user).Count;

            var response = Buy("10008009", 0.1076, new Account { AccountID = Option.AccountID, AccountType = OptionGroupAccountType.STOCK });

            Assert.True(response.HasError);
            Assert.Equal(before, ClientService.GetInstance().GetOrderByUserBase(user).Count);
        }

        [Fact]
        public void OrderForAnInstrumentTheGatewayDoesNotHoldIsRefusedWithItsReason()
        {
            foreach (var code in new[] { "", "10009999" })
            {
                var response = Buy(code, 0.1076, Option);

                Assert.Equal((true, "no such instrument"), (response.HasError, response.ErrorInfo));
            }
        }

        [Fact]
        public void UnsubscribedAccountDropsReportsAndSubscribingAgainLoadsWhatItMissed()
        {
            Subscribe();
            var listener = new Listener();
            trade.AddSubscriber(Option.AccountID, listener, SubscriberLevel.Account);
            try
            {
                // Below the bid the order rests; its cancel is reported while the account is out.
                var resting = Buy("10008010", 0.1700, Option);
                Assert.False(resting.HasError, resting.ErrorInfo);
                Assert.Equal(EntrustStatus.Comitted, listener.Next(e => e.EntrustNo == resting.EntrustNo).EntrustStatus);
                trade.UnSubscribeAccount(Option);
                var cancel = trade.StockOptionWithDraw(new StockOptionWithdrawRequest { EntrustNo = resting.EntrustNo, Code = "10008010", ExchangeType = "10" }, new TriggerInfos(Option) { ModelId = "M1", StrategyID = "S1" });
                Assert.False(cancel.HasError, cancel.ErrorInfo);
                // A cancel the gateway refuses carries its reason.
                var refused = trade.StockOptionWithDraw(new StockOptionWithdrawRequest { EntrustNo = 999999, Code = "10008010", ExchangeType = "10" }, new TriggerInfos(Option) { ModelId = "M1", StrategyID = "S1" });
                Assert.Equal((true, "order not found"), (refused.HasError, refused.ErrorInfo));
                Assert.True(WaitUntil(() => ClientService.GetInstance().GetOrderByUserBase(user).Any(o => o.EntrustNo == resting.EntrustNo && o.WithdrawAmount == 1)), "the order was not cancelled");
                listener.None(TimeSpan.FromSeconds(1));

                Subscribe();
                Assert.Equal(EntrustStatus.WithDrawed, listener.Next(e => e.EntrustNo == resting.EntrustNo).EntrustStatus);
            }
            finally { trade.CancelSubscriber(Option.AccountID, listener, SubscriberLevel.Account); }
        }

        [Fact]
        public void ContractListGivesEachContractTheMonthOfItsExpiryAsItsDeliveryMonth()
        {
            // The DCE option m2701-C-3000 of HSInsGateway.json, contract unit 10, expires in the near month.
            var contract = trade.QueryAllContractCode().Single(c => c.ContractCode == "m2701-C-3000");

            Assert.Equal(10, contract.Multiplier);
            Assert.Equal(DateTime.ParseExact(contract.ExpireDate, "yyyyMMdd", null).Month, contract.DeliverMonth);
        }

        private sealed class Listener : IUpdateResponse
        {
            private readonly BlockingCollection<QueryResponse> updates = new BlockingCollection<QueryResponse>();

            public void UpdateResponse(QueryResponse response)
            {
                updates.Add(response);
            }

            public OptionEntrustItem Next(Func<OptionEntrustItem, bool> wanted)
            {
                var end = DateTime.Now + Wait;
                while (updates.TryTake(out var response, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
                {
                    if (response is OptionEntrustItem item && wanted(item)) return item;
                }
                Assert.Fail("no such update reached the listener");
                return null;
            }

            public void None(TimeSpan wait)
            {
                Assert.False(updates.TryTake(out var response, wait), "an update reached the listener: " + response?.GetEntrustKey());
            }
        }
    }
}
