using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Xunit;

namespace Prironor.Tests.Ufx
{
    /// <summary>
    /// An order that fills at once, sent through 015 on the shipped "secu" server (the T2 stand-in:
    /// 70001 / 111111, 600000 asked at 10.01): its order push (Push23) carries the traded amount
    /// the command engine counts.
    /// </summary>
    public class UfxOrderPushTests
    {
        private static bool WaitUntil(Func<bool> done) => SpinWait.SpinUntil(done, TimeSpan.FromSeconds(10));

        [Fact]
        public void PushOfAFilledOrderCarriesItsTradedAmount()
        {
            var cfg = new UfxServerConfig { IP = Prironor.Common.Config.ServerXmlConfig.GetInstance().TradeServer.First(s => s.ServerKey == "secu").IP };
            var comm = T2Factory.Instance().GetT2Comm("ufx-order-" + Guid.NewGuid().ToString("N"), cfg);
            Assert.True(comm.IsConnected(), comm.LastErrorInfo);
            Rsp331100 login = null;
            new RequestHelper<Req331100, Rsp331100>(new Req331100 { OpEntrustWay = '7', InputContent = '1', ContentType = "0", AccountContent = "70001", Password = "111111" },
                (obj, last) => login = (Rsp331100)obj).Execute(comm);
            Assert.True(WaitUntil(() => login != null), "no login answer");

            var events = new ConcurrentQueue<Push23>();
            var suber = new SubscriberHelper(comm);
            suber.InitSubscriber(comm.GetT2Name());
            Assert.True(suber.Subscriber<Push23>(new Sub23 { BranchNo = login.BranchNo, FundAccount = login.AccountID }, push => events.Enqueue((Push23)push)) > 0);
            Rsp333002 answer = null;
            new RequestHelper<Req333002, Rsp333002>(new Req333002
            {
                OpEntrustWay = '7', BranchNo = login.BranchNo, TradeUnit = login.AccountID, Password = "111111", UserToken = login.UserToken,
                ExchangeType = "1", StockCode = "600000", EntrustAmount = 100, EntrustPrice = 10.01, EntrustBs = '1', EntrustProp = "0",
            }, (obj, last) => answer = (Rsp333002)obj).Execute(comm);

            Assert.True(WaitUntil(() => events.Any(p => p.EntrustNo == answer?.EntrustNo && p.EntrustStatus == '8')), "no push of the fill");
            Assert.Equal(100, events.Single(p => p.EntrustNo == answer.EntrustNo && p.EntrustStatus == '8').BusinessAmount);
            comm.Release();
        }
    }
}
