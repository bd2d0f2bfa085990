using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using H5Sdk;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace Prironor.Tests.Quotes
{
    /// <summary>
    /// Quotes through HQServiceMgr: the H5 implementation (046, loaded from MtLib/Prironor.Api)
    /// over the H5 SDK stand-in's quote book (H5Quotes.json), and the T2 securities
    /// implementation over the T2 stand-in's trading server (T2Server.json).
    /// </summary>
    [Collection("SqlQueueService")]
    public class QuoteServiceTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly object gate = new object();
        private static QuoteApi h5, t2;

        private static QuoteApi Connected(QuoteApi api)
        {
            Assert.NotNull(api);
            Assert.True(SpinWait.SpinUntil(() => api.Info.Status == ApiStatus.Connected, Wait), "quote API not connected");
            return api;
        }

        /// <summary>The H5 quote API, under BusiCustom (SystemType H5 = 'm').</summary>
        private static QuoteApi H5()
        {
            lock (gate)
            {
                if (h5 == null)
                {
                    var cfg = new ServerConfig { ServerKey = "h5", IP = "127.0.0.1:7710" };
                    cfg.AddParams("SystemType", ((char)SystemType.H5).ToString());
                    h5 = Connected(HQServiceMgr.GetInstance().InitHq(BusiType.BusiCustom, null, cfg));
                }
                return h5;
            }
        }

        /// <summary>The T2 securities quote API, under BusiSecu.</summary>
        private static QuoteApi T2()
        {
            lock (gate)
            {
                if (t2 == null)
                {
                    var cfg = new ServerConfig { ServerKey = "t2quote", IP = "127.0.0.1:9100" };
                    cfg.AddParams("SystemType", ((char)SystemType.UfxSecu).ToString());
                    t2 = Connected(HQServiceMgr.GetInstance().InitHq(BusiType.BusiSecu, null, cfg));
                }
                return t2;
            }
        }

        private static RspQryHQSnapshot Query(BusiType key, string exchangeType, string code)
        {
            var got = new BlockingCollection<RspQryHQSnapshot>();
            HQServiceMgr.GetInstance().QryCodeQuote(key, exchangeType, code, got.Add);
            RspQryHQSnapshot rsp;
            Assert.True(got.TryTake(out rsp, Wait), "no snapshot for " + code);
            return rsp;
        }

        [Fact]
        public void H5SnapshotComesFromTheQuoteBook()
        {
            Assert.Equal("Prironor.Api.H5Impl.QuoteApiH5Impl", H5().GetType().FullName);
            var rsp = Query(BusiType.BusiCustom, "2", "000001");
            Assert.Equal("000001", rsp.Code);
            Assert.Equal("2", rsp.ExchangeType);
            Assert.Equal(12.50, rsp.LastPx, 3);
            Assert.Equal(12.40, rsp.PreClosePx, 3);
            Assert.Equal(12.50, rsp.HighPx, 3);
            Assert.Equal(12.49, rsp.BuyPx, 3);
            Assert.Equal(12.51, rsp.SalePx, 3);
            Assert.Equal(5, rsp.BidGrd.Count);
        }

        [Fact]
        public void H5SubscriptionPushesTheSnapshotAndEachTrade()
        {
            H5();
            var mgr = HQServiceMgr.GetInstance();
            var pushed = new BlockingCollection<RspQryHQSnapshot>();
            Action<RspQryHQSnapshot> onPush = s => { if (s.Code == "600000") pushed.Add(s); };
            mgr.OnFastDepthMarketData += onPush;
            try
            {
                mgr.ReqSubHq(BusiType.BusiCustom, "1", "600000", true);
                RspQryHQSnapshot first, next;
                Assert.True(pushed.TryTake(out first, Wait), "no push after subscribing");
                Assert.Equal(10.00, first.LastPx, 3);
                Assert.True(QuoteServer.Instance.Trade("XSHG", "600000", 10.06, 500));
                // A connect may send the subscription again, so the unchanged snapshot can come twice.
                do
                    Assert.True(pushed.TryTake(out next, Wait), "no push after the trade");
                while (next.LastPx == first.LastPx);
                Assert.Equal(10.06, next.LastPx, 3);
                Assert.Equal(10.06, next.HighPx, 3);
                Assert.Equal(first.BusinessBalance + 10.06 * 500, next.BusinessBalance, 3);
            }
            finally
            {
                mgr.OnFastDepthMarketData -= onPush;
            }
        }

        [Fact]
        public void T2SnapshotAnswersFunction400()
        {
            T2();
            var rsp = Query(BusiType.BusiSecu, "1", "600000");
            Assert.Equal("600000", rsp.Code);
            Assert.Equal(9.90, rsp.PreClosePx, 3);
            Assert.Equal(9.99, rsp.BuyPx, 3);
            Assert.Equal(10.01, rsp.SalePx, 3);
        }

        [Fact]
        public void T2SubscriptionPushesTheSnapshot()
        {
            T2();
            var mgr = HQServiceMgr.GetInstance();
            var pushed = new BlockingCollection<RspQryHQSnapshot>();
            Action<RspQryHQSnapshot> onPush = s => { if (s.Code == "000001") pushed.Add(s); };
            mgr.OnFastDepthMarketData += onPush;
            try
            {
                mgr.ReqSubHq(BusiType.BusiSecu, "2", "000001", true);
                RspQryHQSnapshot first;
                Assert.True(pushed.TryTake(out first, Wait), "no push after subscribing");
                Assert.Equal(12.50, first.LastPx, 3);
            }
            finally
            {
                mgr.OnFastDepthMarketData -= onPush;
            }
        }

        [Fact]
        public void RM2SubscriptionIsAcknowledgedPerCode()
        {
            var cfg = new ServerConfig { ServerKey = "rm2", IP = "127.0.0.1:9100", Version = "2" };
            cfg.AddParams("SystemType", ((char)SystemType.RM).ToString());
            var api = Connected(HQServiceMgr.GetInstance().InitHq(BusiType.BusiFutu, null, cfg));
            Assert.Equal("Prironor.Api.HQAPI.Impl.QuoteApiRM2Impl", api.GetType().FullName);
            var acks = new BlockingCollection<RspInfoField>();
            api.OnRspDepthMarketDataSubscribe += (r, last) => acks.Add(r);
            Assert.Equal(0, api.ReqDepthMarketDataSubscribe(new List<ReqDepthMarketDataField> { new ReqDepthMarketDataField { ExchangeID = "F4", InstrumentID = "IF2612" } }));
            RspInfoField ack;
            Assert.True(acks.TryTake(out ack, Wait), "no answer to the subscription");
            Assert.Equal(0, ack.ErrorNo);
            Assert.Equal("IF2612", ack.InstrumentID);
        }
    }
}
