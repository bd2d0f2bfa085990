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
using Prironor.Plugin.Trade.ViewModel;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// The order panels' check before sending (OrderEntry, which the order-entry view models call;
    /// the view models themselves need WPF at run time), logged in as the business-core tests do
    /// (securities account 70001 / 111111, stock 600000 quoted 9.99 / 10.01). Orders that pass it go
    /// through ClientService.Entrust, as ClientServiceTests send them.
    /// </summary>
    [Collection("SqlQueueService")]
    public class OrderEntryTests
    {
        private const string Account = "70001";
        private static readonly object InitLock = new object();
        private static UserBase s_user;

        public OrderEntryTests()
        {
            lock (InitLock)
            {
                if (s_user != null) return;
                s_user = LoginSecu();
            }
        }

        private static ReqEntrustField Order(double price, int amount) => new ReqEntrustField
        {
            ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustKp = '1', Hedge = '0',
            EntrustPrice = price, EntrustAmount = amount, EntrustProp = "0",
        };

        [Fact]
        public void An_order_without_price_or_quantity_is_not_sent()
        {
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                var noPrice = Order(0, 100);
                var noAmount = Order(10.01, 0);

                Assert.False(OrderEntry.Send(noPrice, s_user));
                Assert.False(OrderEntry.Send(noAmount, s_user));

                Thread.Sleep(300);
                Assert.DoesNotContain(answers, a => a.EntrustReference != null && (a.EntrustReference == noPrice.EntrustReference || a.EntrustReference == noAmount.EntrustReference));
                Assert.Null(noPrice.FundAccount);
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }

        /// <summary>
        /// The click-price ladder (ClickPriceVm) sends a stock order as the stock panel does: its sell with
        /// close chosen, above the offer so that it rests, is answered accepted with no refusal first.
        /// </summary>
        [Fact]
        public void The_ladders_stock_close_draws_no_refusal()
        {
            var client = ClientService.GetInstance();
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = a => { if (a.EntrustCode == "600000" && a.EntrustBs == '2') answers.Enqueue(a); };
            var ladder = ClickPriceVm.Instance;
            client.RspEntrustNotice += onAnswer;
            try
            {
                ladder.CurUser = s_user;
                ladder.CurHQ = PublicDataService.GetInstance().GetLastHQ("600000", "1");
                ladder.IsClose = true;
                ladder.Amount = 100;
                ladder.SellCmd.Execute(new Prironor.Plugin.Trade.Model.PriceUnit { Price = 10.50m });
                Assert.True(WaitUntil(() => answers.Any(a => a.ErrorNo == 0)), "no accepted answer to the ladder's sell");
                Assert.All(answers, a => Assert.True(a.ErrorNo == 0, a.ErrorInfo));
            }
            finally
            {
                client.RspEntrustNotice -= onAnswer;
                ladder.UnSubscribe();
                WaitUntil(() => client.GetOrderByUserBase(s_user).Any(o => o.EntrustCode == "600000" && o.EntrustBs == '2' && !o.IsFinalState), 5);
                foreach (var order in client.GetOrderByUserBase(s_user).Where(o => o.EntrustCode == "600000" && o.EntrustBs == '2' && !o.IsFinalState).ToList())
                    OrderEntry.Withdraw(order, s_user, 1);
            }
        }
    }
}
