using System.Collections.Generic;
using CCalcMgrBridge;
using Xunit;

namespace Prironor.Tests.Engines
{
    public class TradeCalcEngineTests
    {
        private class Adapter : CCLRTradeCalcAdapterApi
        {
            public CCLRTradeCalcAdapterSpi Spi;
            public void RegisterSpi(CCLRTradeCalcAdapterSpi pSpi) { Spi = pSpi; }
            public int ReqQueryMaxOrderVolume(CSCalcReqQueryMaxOrderVolumeField r, int id) => 0;
        }

        private class CalcSpi : CSTradeCalcSpi
        {
            public List<CSCalcOrderFrozenField> Refused = new List<CSCalcOrderFrozenField>();
            public void OnRtnDepthMarketData(CSCalDepthMarketDataField p) { }
            public void OnRtnTradingAccount(CSCalcTradingAccountField p) { }
            public void OnRtnInvestorPosition(CSCalcInvestorPositionField p) { }
            public void OnRtnOrderPreFrozenError(CSCalcOrderFrozenField p) { Refused.Add(p); }
            public void OnRtnOrder(CSCalcOrderField p) { }
            public void OnRtnTrade(CSCalcTradeField p) { }
            public void OnRtnTradingAccountRisk(CSCalcTradingAccountRiskField p) { }
        }

        private static CSCalcOrderFrozenField SellToClose(int volume, string orderRef) => new CSCalcOrderFrozenField
        {
            FundAccount = "A1", ExchangeID = "F1", InstrumentID = "IF1", Direction = '2', OffsetFlag = '2', HedgeType = '0', OrderVolume = volume, OrderRef = orderRef
        };

        [Fact]
        public void CloseOrdersFreezeThePositionAndAreRefusedBeyondIt()
        {
            var api = new CSTradeCalcApi();
            var adapter = new Adapter();
            var spi = new CalcSpi();
            api.RegisterSpi(spi);
            api.RegisterAdapter(adapter);
            api.Init(new CSCalcInitField { TradingDay = 20261213 });
            adapter.Spi.OnRtnInvestorPosition(new CSCalcInvestorPositionField
            {
                FundAccount = "A1", ExchangeID = "F1", InstrumentID = "IF1", Direction = '1', HedgeType = '0', PositionVolume = 3
            });

            Assert.Equal(0, api.OrderPreFrozen(SellToClose(2, "r1")));
            Assert.NotEqual(0, api.OrderPreFrozen(SellToClose(2, "r2")));
            Assert.Equal("r2", Assert.Single(spi.Refused).OrderRef);

            var positions = new List<CSCalcInvestorPositionField>();
            api.GetCalcInvestorPosition(null, "A1", positions);
            Assert.Equal(1, Assert.Single(positions).AvailablePositionVolume);
        }
    }
}
