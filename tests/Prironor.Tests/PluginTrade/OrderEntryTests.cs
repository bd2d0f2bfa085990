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
    /// The order panels' sending and withdrawing (OrderEntry, which the order-entry view models
    /// call; the view models themselves need WPF at run time) against the T2 stand-in's trading
    /// server, logged in as the business-core tests do (securities account 70001 / 111111, stock
    /// 600000 quoted 9.99 / 10.01). The order queries read ClientService's order cache.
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

        /// <summary>Sends through OrderEntry and returns the server's order number.</summary>
        private static int Send(ReqEntrustField req)
        {
            var answers = new ConcurrentQueue<RspEntrust>();
            Action<RspEntrust> onAnswer = answers.Enqueue;
            ClientService.GetInstance().RspEntrustNotice += onAnswer;
            try
            {
                Assert.True(OrderEntry.Send(req, s_user));
                RspEntrust answer = null;
                Assert.True(WaitUntil(() => (answer = answers.FirstOrDefault(a => a.EntrustReference == req.EntrustReference)) != null), "no answer to the order");
                Assert.True(answer.ErrorNo == 0, answer.ErrorInfo);
                return answer.EntrustNo;
            }
            finally
            {
                ClientService.GetInstance().RspEntrustNotice -= onAnswer;
            }
        }

        [Fact]
        public void A_panel_order_reaches_the_server_and_shows_in_the_order_query()
        {
            int entrustNo = Send(Order(10.01, 100));

            Assert.True(WaitUntil(() => ClientService.GetInstance().GetOrderByUserBase(s_user)
                .Any(o => o.EntrustNo == entrustNo && o.EntrustCode == "600000" && o.FundAccount == Account)), "order not in the order query");
        }

        [Fact]
        public void A_pending_order_is_withdrawn()
        {
            var client = ClientService.GetInstance();
            int entrustNo = Send(Order(9.50, 100));
            RspQryOrder pending = null;
            Assert.True(WaitUntil(() => (pending = client.GetOrderByUserBase(s_user).FirstOrDefault(o => o.EntrustNo == entrustNo && !o.IsFinalState)) != null), "order not pending");

            Assert.True(OrderEntry.Withdraw(pending, s_user, 0));

            Assert.True(WaitUntil(() => client.GetOrderByUserBase(s_user).Any(o => o.EntrustNo == entrustNo && (o.EntrustStatus == '5' || o.EntrustStatus == '6'))), "order not withdrawn");
        }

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
