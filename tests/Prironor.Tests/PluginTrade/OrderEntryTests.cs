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
    }
}
