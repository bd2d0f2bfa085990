using System.Collections.Generic;
using CMDBridge;
using Xunit;

namespace Prironor.Tests.Engines
{
    public class TradeCmdEngineTests
    {
        private class TradeAdapter : CCLRTradeAdapterApi
        {
            public CCLRTradeAdapterSpi Spi;
            public List<KeyValuePair<CSHSReqEntrustField, int>> Orders = new List<KeyValuePair<CSHSReqEntrustField, int>>();
            public int UserConnection(CSHSUserInfoField pUser) => 0;
            public int GetUserConnectionSessionID(CSHSUserInfoField pUser) => 1;
            public void RegisterSpi(CCLRTradeAdapterSpi pSpi) { Spi = pSpi; }
            public int ReqQryMarketData(CSHSReqMarketSnapshotField pReqMarket) => 0;
            public int ReqOrderInsert(CSHSReqEntrustField pReqEntrust, int nRequestID) { Orders.Add(new KeyValuePair<CSHSReqEntrustField, int>(pReqEntrust, nRequestID)); return 0; }
            public int ReqOrderAction(CSHSReqWithdrawField pReqWithdraw, int nRequestID) => 0;
        }

        private class MdAdapter : CCLRMdAdapterApi
        {
            public void RegisterSpi(CCLRMdAdapterSpi pSpi) { }
            public int SubscribeTrade(List<CSHSSubscribeTradeField> reqData) => 0;
            public int UnSubscribeTrade(List<CSHSSubscribeTradeField> reqData) => 0;
            public int SubscribeQuote(List<CSHSSubscribeMarketField> reqData) => 0;
            public int UnSubscribeQuote(List<CSHSSubscribeMarketField> reqData) => 0;
        }

        private class CmdSpi : CSCMDSpi
        {
            public CSSTRspCmdInsertField Inserted;
            public CSSTCmdField LastCmd;
            public void OnRspCmdInsert(CSSTRspCmdInsertField p, CSHSAnsInfoField r, int id, bool last) { Inserted = p; }
            public void OnRspCmdAction(CSSTRspCmdActionField p, CSHSAnsInfoField r, int id, bool last) { }
            public void OnRtnCmd(CSSTCmdField p, CSHSAnsInfoField r) { LastCmd = p; }
            public void OnRtnTradeCmdRisk(CSSTCmdField p, CSHSCmdRiskField r) { }
            public void OnRspCmdStatusAction(CSSTCmdStatusField p, CSHSAnsInfoField r, int id, bool last) { }
            public void OnRtnCmdOrder(CSSTCmdOrderField p) { }
        }

        [Fact]
        public void RunningCommandSendsItsOrderAndEndsWhenFilled()
        {
            var api = new CSCMDApi();
            var trade = new TradeAdapter();
            var spi = new CmdSpi();
            api.Init(new CSHSInitCmdField { TradingDay = 20261213 });
            api.RegisterSpi(spi);
            api.RegisterAdapter(trade, new MdAdapter());

            api.ReqCmdInsert(new CSSTReqCmdInsertField
            {
                UserID = "u1", AccountID = "A1", ExchangeID = "F1", InstrumentID = "IF1", Direction = (sbyte)'1', OrderPrice = 10, OrderVolume = 5
            }, true, 1);

            var order = Assert.Single(trade.Orders);
            Assert.Equal(5, order.Key.EntrustAmount);
            Assert.Equal(10, order.Key.EntrustPrice);
            trade.Spi.OnRspOrderInsert(new CSHSEntrustAns { EntrustNo = 77 }, new CSHSAnsInfoField(), order.Value, true);
            trade.Spi.OnRtnTrade(new CSHSFillRsp { EntrustNo = 77, FutuBusinessPrice = 10, BusinessAmount = 5 });

            Assert.Equal(spi.Inserted.CmdID, spi.LastCmd.CmdID);
            Assert.Equal(5, spi.LastCmd.TradeAmount);
            Assert.Equal((sbyte)'2', spi.LastCmd.CmdRunStatus);
            var fills = new List<CSHSFill>();
            Assert.Equal(1, api.QryFills("u1", spi.Inserted.CmdID, fills));
            api.Dispose();
        }
    }
}
