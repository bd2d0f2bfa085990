using System.Collections.Generic;
using CExpCalcMgrBridge;
using Xunit;

namespace Prironor.Tests.Engines
{
    public class ExpCalcSpreadTests
    {
        private class MdAdapter : CCLRExpMdAdptApi
        {
            public CCLRExpMdAdptSpi Spi;
            public List<string> Subscribed = new List<string>();
            public void RegisterSpi(CCLRExpMdAdptSpi pSpi) { Spi = pSpi; }
            public int SubscribeQuote(List<CSExpReqDepthMarketDataField> reqData) { reqData.ForEach(r => Subscribed.Add(r.InstrumentID)); return 0; }
            public int UnSubscribeQuote(List<CSExpReqDepthMarketDataField> reqData) { reqData.ForEach(r => Subscribed.Remove(r.InstrumentID)); return 0; }
            public int ReqQryMarketData(CSExpReqQryDepthMarketDataField pReqQryDepthMarketData) => 0;
        }

        private class CalcSpi : CCLRExpCalcSpi
        {
            public List<CSExpDepthMarketDataField> Quotes = new List<CSExpDepthMarketDataField>();
            public CSExpRspInfoField LastAction;
            public void OnRspCreateUserInstrument(CSExpRspUserInstrumentField p, CSExpRspInfoField r, int id, bool last) { }
            public void OnRspActionUserInstrument(CSExpRspUserInstrumentField p, CSExpRspInfoField r, int id, bool last) { LastAction = r; }
            public void OnRspQryUserDepthMarketData(CSExpDepthMarketDataField p, CSExpRspInfoField r, int id, bool last) { }
            public void OnRspCalcUserInstrumentKLine(CSExpKLineListField p, CSExpRspInfoField r, int id, bool last) { }
            public void OnRspCalcUserInstrumentTrend(CSExpTrendListField p, CSExpRspInfoField r, int id, bool last) { }
            public void OnRtnMarketData(CSExpDepthMarketDataField p) { Quotes.Add(p); }
        }

        private static (CCLRExpCalcApi, MdAdapter, CalcSpi) Start()
        {
            var api = new CCLRExpCalcApi();
            var md = new MdAdapter();
            var spi = new CalcSpi();
            api.Init();
            api.RegisterAdapter(md);
            api.RegisterSpi(spi);
            return (api, md, spi);
        }

        private static CSExpReqUserInstrumentField Spread(char action) => new CSExpReqUserInstrumentField
        {
            UserInstrumentID = "7", ExchangeID = "F4", InstrumentID = "SPD", ActionFlagType = action,
            LegInstrument = new List<CSExpLegInstrumentField>
            {
                new CSExpLegInstrumentField { ExchangeID = "F1", InstrumentID = "A", Direction = '1', VolumeMultiple = 1 },
                new CSExpLegInstrumentField { ExchangeID = "F1", InstrumentID = "B", Direction = '2', VolumeMultiple = 2 },
            }
        };

        private static CSExpDepthMarketDataField Leg(string code, double last, double bid, double bidVol, double ask, double askVol) => new CSExpDepthMarketDataField
        {
            ExchangeID = "F1", InstrumentID = code, LastPrice = last, BidPrice1 = bid, BidVolume1 = bidVol, AskPrice1 = ask, AskVolume1 = askVol
        };

        [Fact]
        public void SpreadQuoteIsTheWeightedSumOfLegQuotes()
        {
            var (api, md, spi) = Start();
            api.ReqCreateUserInstrument(Spread('0'), 1);
            Assert.Equal(new[] { "A", "B" }, md.Subscribed);

            md.Spi.OnRtnMarketData(Leg("A", 100, 99, 10, 101, 6));
            Assert.Empty(spi.Quotes);
            md.Spi.OnRtnMarketData(Leg("B", 30, 29, 8, 31, 4));

            var q = Assert.Single(spi.Quotes);
            Assert.Equal("SPD", q.InstrumentID);
            Assert.Equal(100 - 2 * 30, q.LastPrice);
            Assert.Equal(99 - 2 * 31, q.BidPrice1);   // buy A at its bid, sell B at its ask
            Assert.Equal(101 - 2 * 29, q.AskPrice1);
            Assert.Equal(2, q.BidVolume1);            // min(10, 4 / 2)
            Assert.Equal(4, q.AskVolume1);            // min(6, 8 / 2)
            api.Release();
        }

        [Fact]
        public void DeletedSpreadStopsQuotingAndUnknownOneIsAnError()
        {
            var (api, md, spi) = Start();
            api.ReqCreateUserInstrument(Spread('0'), 1);
            api.ReqActionUserInstrument(Spread('1'), 2);
            Assert.Equal(0, spi.LastAction.ErrorID);
            Assert.Empty(md.Subscribed);
            md.Spi.OnRtnMarketData(Leg("A", 100, 99, 10, 101, 6));
            md.Spi.OnRtnMarketData(Leg("B", 30, 29, 8, 31, 4));
            Assert.Empty(spi.Quotes);

            api.ReqActionUserInstrument(Spread('2'), 3);
            Assert.NotEqual(0, spi.LastAction.ErrorID);
            api.Release();
        }
    }
}
