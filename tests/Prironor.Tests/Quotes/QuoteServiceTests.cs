using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using H5Sdk;
using HSInsSDK;
using Prironor.Api.H5Link;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Impl;
using Prironor.Api.HQAPI.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using SolsaRio;
using Xunit;

namespace Prironor.Tests.Quotes
{
    /// <summary>
    /// Quotes through HQServiceMgr from the shipped H5 server (Config/ServerConfig.xml, SystemType
    /// H5): the H5 implementation (046, loaded from MtLib/Prironor.Api) over the H5 SDK
    /// stand-in's quote book (H5Quotes.json); also the gateway quote API's adapter and where
    /// K-line queries go.
    /// </summary>
    [Collection("SqlQueueService")]
    public class QuoteServiceTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly object gate = new object();
        private static QuoteApi h5;

        private static QuoteApi Connected(QuoteApi api)
        {
            Assert.NotNull(api);
            Assert.True(SpinWait.SpinUntil(() => api.Info.Status == ApiStatus.Connected, Wait), "quote API not connected");
            return api;
        }

        /// <summary>The business type the shipped H5 server's quote API is kept under.</summary>
        private static BusiType H5Key { get { return H5Server().SysType.SystemType2BusiType(); } }

        private static ServerConfig H5Server()
        {
            return ConfigManager.GetInstance().ServerXmlConfig.ExtQuoteServer.Single(s => s.ServerKey == "h5");
        }

        /// <summary>The quote API of the shipped H5 server (ExtQuoteServer "h5"), started as a login starts it.</summary>
        private static QuoteApi H5()
        {
            lock (gate)
            {
                if (h5 == null)
                {
                    HQServiceMgr.GetInstance().InitExtHqService(H5Server());
                    h5 = Connected(HQServiceMgr.GetInstance().GetQuoteApiNullrable(H5Key));
                }
                return h5;
            }
        }

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>A quote connection answering K-line queries with a fixed result.</summary>
        private sealed class KLinesApi : QuoteApi
        {
            private readonly int answer;
            public KLinesApi(int answer) : base(new ServerConfig()) { this.answer = answer; }
            public override int QryKLines(ReqKLinesStruct req, Action<RspKLines> callbackAction) { return answer; }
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
            var rsp = Query(H5Key, "2", "000001");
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
        public void H5TickSnapshotsReportEachMinuteOfTheTrend()
        {
            // 6008 for SZ Bank from 9:30 to 9:32: one tick a minute, with the day's volume so far.
            var api = H5();
            var got = new BlockingCollection<List<RspQryHistickSearchDatetime>>();
            Action<List<RspQryHistickSearchDatetime>> onTicks = got.Add;
            api.OnRspTickSnapshot += onTicks;
            try
            {
                api.ReqTickSnapshot(new ReqTickSnapshot { Code = "000001", HqTypeCode = "XSHE", StartMin = 930, EndMin = 932 });
                List<RspQryHistickSearchDatetime> ticks;
                Assert.True(got.TryTake(out ticks, Wait), "no ticks");
                Assert.Equal(new uint[] { 93000000, 93100000, 93200000 }, ticks.Select(t => t.BusinessTime));
                Assert.All(ticks, t => Assert.Equal("000001", t.Code));
                Assert.Equal(new ulong[] { 90000, 150000, 225000 }, ticks.Select(t => t.BusinessAmount));
            }
            finally
            {
                api.OnRspTickSnapshot -= onTicks;
            }
        }

        [Fact]
        public void H5BatchReplyKeepsEachSubPacket()
        {
            // 1006 over a link to the shipped H5 server, made as QuoteApiH5Impl makes its own.
            var link = new CH5Link("", "", H5Server());
            var req = new Req1006();
            req.batch_grp.Add(new Req1006_1 { sub_packet = "a" });
            req.batch_grp.Add(new Req1006_1 { sub_packet = "b" });
            var got = new BlockingCollection<Rsp1006>();
            Rsp1006 rsp = null;
            Assert.True(SpinWait.SpinUntil(() => link.Request1006(req, (r, isEnd) => got.Add(r)) && got.TryTake(out rsp, 200), Wait), "no 1006 reply");
            Assert.Equal(new[] { "a", "b" }, rsp.batch_grp.Select(b => b.sub_packet));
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
                mgr.ReqSubHq(H5Key, "1", "600000", true);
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
        public void AV3QuoteServerOpensTheHSQuoteAdapter()
        {
            // SystemType v (the V3 quote API) takes the HS quote adapter, as HSMd and HSMdAPi2 do, at the gateway's quote front.
            var api = new QuoteApiRenreFenImpl(new UserBase { AccountID = "90001" }, new ServerConfig { SysType = SystemType.HSMdApiV3, IP = "127.0.0.1:9004" });
            try
            {
                var session = (MdSession)typeof(CSolsaRio).GetField("session", Private).GetValue(typeof(QuoteApiRenreFenImpl).GetField("api", Private).GetValue(api));
                Assert.Equal("adpt_HSMdApi", session.Adapter);
            }
            finally { api.Release(); }
        }

        [Fact]
        public void KLinesGoToTheHistoryServerBesideAMasterLiveConnection()
        {
            // A manager of its own, holding a master live connection (no K-lines: -1) and the history connection (0).
            var mgr = (HQServiceMgr)Activator.CreateInstance(typeof(HQServiceMgr), true);
            ((ConcurrentDictionary<BusiType, QuoteApi>)typeof(HQServiceMgr).GetField("HqApiDic", Private).GetValue(mgr)).TryAdd(BusiType.MasterHq, new KLinesApi(-1));
            typeof(HQServiceMgr).GetField("HisHqApi", Private).SetValue(mgr, new KLinesApi(0));
            Assert.Equal(0, mgr.QryKLines(new ReqKLinesStruct { Code = "510050" }, r => { }));
        }
    }
}
