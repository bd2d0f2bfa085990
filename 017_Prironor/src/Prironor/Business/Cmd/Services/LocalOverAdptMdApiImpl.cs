/*
 * Adapts the application's quote, exchange-status, risk and connection events into the bridge's
 * market-data callbacks for an external strategy. RegisterSpi stores the callback target, and Init
 * creates the QuoteSubscriber and hooks every event. Both must run before any event fires or
 * SubscribeQuote is called: the handlers call mdAdptSpi without a null check, and SubscribeQuote
 * passes QuoteSubscriber to the client service. Each Ntf method builds a fresh bridge struct from
 * the incoming model and forwards it to mdAdptSpi synchronously. Calculated account risk and
 * server risk warnings both feed the same OnRtnTradingAccountRisk callback.
 */
using CMDBridge;
using System.Collections.Generic;
using System;
using Prironor.DataModel.Hq;

namespace Prironor.Business.Cmd.Services
{
    internal class LocalOverAdptMdApiImpl : CCLRMdAdapterApi, IQuoteSubscriber
    {
        /// <summary>
        /// Callback target set by RegisterSpi; every notification in this class ends in one of its
        /// methods.
        /// </summary>
        public CCLRMdAdapterSpi mdAdptSpi;
        /// <summary>
        /// A new instance is created on each Init call; its two events drive NtfMarket and
        /// NtfExpDepthMarketData.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }


		public void RegisterSpi(CCLRMdAdapterSpi pSpi)
        {
            mdAdptSpi = pSpi;
        }

        /// <summary>
        /// Each subscription on the singleton services is removed before it is added, so calling
        /// Init again does not attach the same handler twice there; the QuoteSubscriber itself is
        /// replaced on each call.
        /// </summary>
        public void Init()
        {
            Core.Services.ClientService.GetInstance().CmdConnectStatusNotify -= new Action<DataModel.Common.ConnectStatus>(OnRtnCmdConnectStatus);
            Core.Services.ClientService.GetInstance().CmdConnectStatusNotify += new Action<DataModel.Common.ConnectStatus>(OnRtnCmdConnectStatus);
            QuoteSubscriber = new QuoteSubscriber { Subscriber = "LocalOverAdptMdApiImpl", Priority = DataModel.Hq.SubscribePriority.OUTSIDE };//初始化行情适配器实现类，添加子持订阅者ID。
            QuoteSubscriber.OnRtnCalcDepthMarketDataNotify -= new Action<DataModel.TradeCalc.CalcDepthMarketData>(NtfMarket);
            QuoteSubscriber.OnRtnCalcDepthMarketDataNotify += new Action<DataModel.TradeCalc.CalcDepthMarketData>(NtfMarket);//行情订阅
            Core.Services.PublicDataService.GetInstance().ExchangeStatusNotify -= new Action<DataModel.Rsponse.RspExchangeStatus, bool>(NtfInstrumentStatus);
            Core.Services.PublicDataService.GetInstance().ExchangeStatusNotify += new Action<DataModel.Rsponse.RspExchangeStatus, bool>(NtfInstrumentStatus);
            Core.Services.ClientService.GetInstance().RiskWarnningNotify -= new Action<DataModel.Rsponse.RspRiskWarnningInfo, bool>(NtfTradingAccountRisk);
            Core.Services.ClientService.GetInstance().RiskWarnningNotify += new Action<DataModel.Rsponse.RspRiskWarnningInfo, bool>(NtfTradingAccountRisk);
            // This handler and the RiskWarnningNotify one share the name NtfTradingAccountRisk;
            // the delegate type selects the CalcTradingAccountRisk overload here.
            Core.Services.CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify -= new Action<DataModel.TradeCalc.CalcTradingAccountRisk>(NtfTradingAccountRisk);
            Core.Services.CoreCalcService.GetInstance().OnRtnTradingAccountRiskNotify += new Action<DataModel.TradeCalc.CalcTradingAccountRisk>(NtfTradingAccountRisk);
            QuoteSubscriber.QuotePushReceived -= new Action<DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>(NtfExpDepthMarketData);
            QuoteSubscriber.QuotePushReceived += new Action<DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>(NtfExpDepthMarketData);
        }

        public int SubscribeTrade(List<CSHSSubscribeTradeField> reqData)
        {
            return 0;
        }

        public int UnSubscribeTrade(List<CSHSSubscribeTradeField> reqData)
        {
            return 0;
        }

        /// <summary>
        /// Subscribes each requested instrument in list order and returns 0. An exchange ID
        /// containing the text User is treated as a user combination and subscribed under the fixed
        /// exchange UserComb; any other ID goes through the fast subscription.
        /// </summary>
        public int SubscribeQuote(List<CSHSSubscribeMarketField> reqData)
        {
            foreach (var item in reqData)
            {
                if (item.ExchangeID.Contains("User"))
                {
                    Core.Services.ClientService.GetInstance().ReqSubHq(QuoteSubscriber, item.InstrumentID, "UserComb");
                }
                else
                {
                    Core.Services.ClientService.GetInstance().ReqFastSubHq(QuoteSubscriber, item.InstrumentID, item.ExchangeID);
                    // The fast pushes carry no limit prices for securities: the engine first gets the
                    // held snapshot, whose day's limits come with the code table.
                    var last = Core.Services.PublicDataService.GetInstance().GetLastHQ(item.InstrumentID, item.ExchangeID);
                    // With no held snapshot, nothing is sent for this instrument until a push
                    // arrives through QuotePushReceived.
                    if (last != null)
                    {
                        // The held snapshot goes through the same conversion as pushes; the isPush
                        // value does not change the result.
                        NtfExpDepthMarketData(last, false);
                    }
                }
            }
            return 0;
        }

        public int UnSubscribeQuote(List<CSHSSubscribeMarketField> reqData)
        {
            return 0;
        }

        /// <summary>
        /// Reacts only to status changes whose SysEffect is TRADEHQ. Any ApiStatus other than
        /// CONNECT, not just an explicit disconnect, is reported as disconnected.
        /// </summary>
        public void OnRtnCmdConnectStatus(DataModel.Common.ConnectStatus status)
        {
            if (DataModel.Common.ConstDefine.SystemEffect.TRADEHQ == status.SysEffect)
            {
                if (DataModel.Common.ApiStatus.CONNECT == status.ApiStatus)
                {
                    mdAdptSpi.OnCmdMdConnected();//连接成功处理
                }
                else
                {
                    mdAdptSpi.OnCmdMdDisConnected();//断开连接处理
                }

            }
        }

        /// <summary>
        /// 挂接提供行情通知给外接策略；
        /// </summary>
        /// <param name="value"></param>
        public void NtfMarket(DataModel.TradeCalc.CalcDepthMarketData value)
        {
            // Field-by-field copy into the bridge snapshot: Volume maps to TradeVolume and
            // Turnover to TradeBalance, and the data type and trade status are narrowed to sbyte.
            var data = new CSHSMarketSnapshot
            {
                DataType = (sbyte)value.DataType,
                TradingDay = value.TradingDay,
                ExchangeID = value.ExchangeID,
                InstrumentID = value.InstrumentID,
                LastPrice = value.LastPrice,
                PreSettlementPrice = value.PreSettlementPrice,
                PreOpenInterest = value.PreOpenInterest,
                PreClosePrice = value.PreClosePrice,
                OpenPrice = value.OpenPrice,
                HighestPrice = value.HighestPrice,
                LowestPrice = value.LowestPrice,
                TradeVolume = value.Volume,
                TradeBalance = value.Turnover,
                OpenInterest = value.OpenInterest,
                ClosePrice = value.ClosePrice,
                SettlementPrice = value.SettlementPrice,
                UpperLimitPrice = value.UpperLimitPrice,
                LowerLimitPrice = value.LowerLimitPrice,
                PreDelta = value.PreDelta,
                CurrDelta = value.CurrDelta,
                UpdateTime = value.UpdateTime,
                BidPrice1 = value.BidPrice1,
                BidVolume1 = value.BidVolume1,
                AskPrice1 = value.AskPrice1,
                AskVolume1 = value.AskVolume1,
                BidPrice2 = value.BidPrice2,
                BidVolume2 = value.BidVolume2,
                AskPrice2 = value.AskPrice2,
                AskVolume2 = value.AskVolume2,
                BidPrice3 = value.BidPrice3,
                BidVolume3 = value.BidVolume3,
                AskPrice3 = value.AskPrice3,
                AskVolume3 = value.AskVolume3,
                BidPrice4 = value.BidPrice4,
                BidVolume4 = value.BidVolume4,
                AskPrice4 = value.AskPrice4,
                AskVolume4 = value.AskVolume4,
                BidPrice5 = value.BidPrice5,
                BidVolume5 = value.BidVolume5,
                AskPrice5 = value.AskPrice5,
                AskVolume5 = value.AskVolume5,
                AveragePrice = value.AveragePrice,
                ProductID = value.ProductID,
                InstrumentTradeStatus = (sbyte)value.InstrumentTradeStatus,
                MinLimitedAmount = value.MinLimitOrderVolume,//下单手数
                TickSize = value.PriceTick,//最小变动单位
            };
            mdAdptSpi.OnRtnMarketData(data);
        }

        /// <summary>
        /// Converts a quote snapshot. A null snapshot still produces a call with a default
        /// CSHSMarketSnapshot, so the strategy receives an empty record rather than nothing. Level
        /// 1 comes from the best sale and buy fields, not from the depth groups.
        /// </summary>
        public void NtfExpDepthMarketData(DataModel.Hq.Rsponse.RspQryHQSnapshot snapshot, bool isPush)
        {
            var data = new CSHSMarketSnapshot();
            if (snapshot != null)
            {
                data.InstrumentID = snapshot.Code;
                data.ExchangeID = snapshot.ExchangeType;
                data.AskPrice1 = snapshot.SalePx;
                // Volume fields are narrowed to int with an explicit cast.
                data.AskVolume1 = (int)snapshot.SaleAmount;
                data.BidPrice1 = snapshot.BuyPx;
                data.BidVolume1 = (int)snapshot.BuyAmount;
                // Levels 2 to 5 are filled only when both sides have at least five entries, read
                // from indexes 1 to 4. With five offers and four bids, for example, levels 2 to 5
                // on both sides keep their defaults while level 1 is still set.
                if (snapshot.OfferGrp.Count >= 5 && snapshot.BidGrd.Count >= 5)
                {
                    data.AskPrice2 = snapshot.OfferGrp[1].EntrustPx;
                    data.AskVolume2 = (int)snapshot.OfferGrp[1].EntrustCount;
                    data.BidPrice2 = snapshot.BidGrd[1].EntrustPx;
                    data.BidVolume2 = (int)snapshot.BidGrd[1].EntrustCount;
                    data.AskPrice3 = snapshot.OfferGrp[2].EntrustPx;
                    data.AskVolume3 = (int)snapshot.OfferGrp[2].EntrustCount;
                    data.BidPrice3 = snapshot.BidGrd[2].EntrustPx;
                    data.BidVolume3 = (int)snapshot.BidGrd[2].EntrustCount;
                    data.AskPrice4 = snapshot.OfferGrp[3].EntrustPx;
                    data.AskVolume4 = (int)snapshot.OfferGrp[3].EntrustCount;
                    data.BidPrice4 = snapshot.BidGrd[3].EntrustPx;
                    data.BidVolume4 = (int)snapshot.BidGrd[3].EntrustCount;
                    data.AskPrice5 = snapshot.OfferGrp[4].EntrustPx;
                    data.AskVolume5 = (int)snapshot.OfferGrp[4].EntrustCount;
                    data.BidPrice5 = snapshot.BidGrd[4].EntrustPx;
                    data.BidVolume5 = (int)snapshot.BidGrd[4].EntrustCount;
                }
                data.LastPrice = snapshot.LastPx;
                data.OpenPrice = snapshot.OpenPx;
                data.HighestPrice = snapshot.HighPx;
                data.LowestPrice = snapshot.LowPx;
                data.AveragePrice = snapshot.AvgPx;
                data.TradeVolume = (int)snapshot.BusinessAmount;
                data.OpenInterest = snapshot.HoldAmount;
                data.UpperLimitPrice = snapshot.UpPx;
                data.LowerLimitPrice = snapshot.DownPx;
                data.PreClosePrice = snapshot.PreClosePx;
                data.ClosePrice = snapshot.ClosePx;
                data.PreSettlementPrice = snapshot.PrevSettlement;
                data.SettlementPrice = snapshot.Settlement;
                data.PreOpenInterest = snapshot.PreOpenInterest;
            }
            mdAdptSpi.OnRtnMarketData(data);
        }

        /// <summary>
        /// Forwards exchange or instrument status. The exchange's code type becomes ProductID, both
        /// flags are narrowed to sbyte, and the push flag does not affect the result.
        /// </summary>
        public void NtfInstrumentStatus(DataModel.Rsponse.RspExchangeStatus value, bool push)
        {
            var data = new CSHSInstrumentStatusField
            {
                ExchangeID = value.ExchangeType,
                ProductID = value.CodeType,
                InstrumentID = value.Code,
                TradingFlag = (sbyte)value.EnTradeFlag,
                InstrumentTradeStatus = (sbyte)value.ExchStatus,
            };
            mdAdptSpi.OnRtnInstrumentStatus(data);
        }

        /// <summary>
        /// Forwards account risk calculated by CoreCalcService, passing RiskFlag through unchanged
        /// apart from the sbyte cast.
        /// </summary>
        public void NtfTradingAccountRisk(DataModel.TradeCalc.CalcTradingAccountRisk value)
        {
            var resultData = new CSHSRtnTradingAccountRiskField
            {
                AccountID = value.FundAccount,
                ExchangeID = value.ExchangeID,
                ProductID = value.ProductID,
                InstrumentID = value.InstrumentID,
                TradingRiskID = value.TradingRiskID,
                RiskFlag = (sbyte)value.RiskFlag,
                TradingRiskType = (sbyte)value.TradingRiskType,
                RiskContent = value.RiskContent,
            };
            mdAdptSpi.OnRtnTradingAccountRisk(resultData);
        }

        /// <summary>
        /// Forwards server risk warnings through the same callback. The flag is inverted into the
        /// bridge's codes: '1' becomes '0', and any other value, such as '0', becomes '1'.
        /// </summary>
        public void NtfTradingAccountRisk(DataModel.Rsponse.RspRiskWarnningInfo value, bool push)
        {
            var data = new CSHSRtnTradingAccountRiskField
            {
                AccountID = value.TraderAccount,
                ExchangeID = value.ExchangeType,
                ProductID = value.FutucodeType,
                InstrumentID = value.FutuCode,
                TradingRiskID = value.FutuRiskId,
                RiskFlag = value.FutuRiskFlag == '1' ? (sbyte) '0' : (sbyte) '1',
                TradingRiskType = (sbyte)value.FutuRiskType,
                RiskContent = value.FutuRiskContent,
            };
            mdAdptSpi.OnRtnTradingAccountRisk(data);
        }



    }
}
