/*
 * Translates between the application's quote, K-line, trend and user-combination models and the
 * field structures of the calculation bridge, in both directions. Snapshots become bridge depth
 * records when quotes arrive, and come back from them once the bridge has computed combination
 * quotes. User combinations become bridge instrument requests for create, modify and delete. For
 * K-line and trend calculation, per-leg histories keyed by leg contract are packed into one list
 * per leg, and the bridge's single result list is unpacked into model rows. Every method is static
 * and keeps no state, building new objects on each call.
 */
using CExpCalcMgrBridge;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.UserComb;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Prironor.Business.ExpCalc.Common
{
    /// <summary>
    /// 交易行情字段转换类
    /// </summary>
    public class CMDMarketDataConvert
    {
        /// <summary>
        /// Builds a snapshot from a bridge depth record. A null input yields an empty snapshot
        /// rather than null, so callers can forward the result without a check. Each ladder gets
        /// five entries, level 1 first, which meets the five-entry test in
        /// ConvertToCalcedMarketData when a snapshot is converted back.
        /// </summary>
        public static Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot ConvertFormCalcedMarketData(CSExpDepthMarketDataField marketData)
        {
            var tickSnapshot = new RspQryHQSnapshot();
            if (marketData != null)
            {
                tickSnapshot.Code = marketData.InstrumentID ; 
                tickSnapshot.ExchangeType = marketData.ExchangeID ;
                tickSnapshot.LastPx = marketData.LastPrice;
                tickSnapshot.OpenPx = marketData.OpenPrice;
                tickSnapshot.HighPx = marketData.HighestPrice;
                tickSnapshot.LowPx = marketData.LowestPrice;
                tickSnapshot.AvgPx = marketData.AveragePrice;
                tickSnapshot.BusinessAmount = marketData.Volume;

                tickSnapshot.UpPx = marketData.UpperLimitPrice;
                tickSnapshot.DownPx = marketData.LowerLimitPrice;
                tickSnapshot.PreClosePx = marketData.PreClosePrice;
                tickSnapshot.PrevSettlement = marketData.PreSettlementPrice;
                tickSnapshot.PreOpenInterest = (int)marketData.PreOpenInterest;
                tickSnapshot.ClosePx = marketData.ClosePrice;
                tickSnapshot.Settlement = marketData.SettlementPrice;
                tickSnapshot.HoldAmount = (int)marketData.OpenInterest;

                // Time is packed as UpdateTime times 1000 plus milliseconds: UpdateTime 93000 with
                // UpdateMillisec 250 gives 93000250. DataTimestamp takes the same value through a
                // uint cast, and UpdateTime keeps it without a cast.
                tickSnapshot.DataTimestamp = (uint)(marketData.UpdateTime * 1000 + marketData.UpdateMillisec);
                tickSnapshot.UpdateTime = marketData.UpdateTime * 1000 + marketData.UpdateMillisec;

                //针对计算后的行情是否需要进行转换
                tickSnapshot.BuyPx = marketData.BidPrice1;
                // The best bid and ask appear twice: as the top-of-book fields here, and again as
                // the first entry of each ladder below.
                tickSnapshot.BuyAmount = marketData.BidVolume1;
                tickSnapshot.SalePx = marketData.AskPrice1;
                tickSnapshot.SaleAmount = marketData.AskVolume1;

                // Levels are appended in order, so BidGrd[0] is the best bid and BidGrd[4] the
                // fifth level. Volumes are cast to uint for EntrustCount.
                tickSnapshot.BidGrd.Add(new FiveRangeHQ { EntrustPx = marketData.BidPrice1, EntrustCount = (uint)marketData.BidVolume1 });
                tickSnapshot.BidGrd.Add(new FiveRangeHQ { EntrustPx = marketData.BidPrice2, EntrustCount = (uint)marketData.BidVolume2 });
                tickSnapshot.BidGrd.Add(new FiveRangeHQ { EntrustPx = marketData.BidPrice3, EntrustCount = (uint)marketData.BidVolume3 });
                tickSnapshot.BidGrd.Add(new FiveRangeHQ { EntrustPx = marketData.BidPrice4, EntrustCount = (uint)marketData.BidVolume4 });
                tickSnapshot.BidGrd.Add(new FiveRangeHQ { EntrustPx = marketData.BidPrice5, EntrustCount = (uint)marketData.BidVolume5 });

                // The ask ladder is built the same way, starting from AskPrice1.
                tickSnapshot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = marketData.AskPrice1, EntrustCount = (uint)marketData.AskVolume1 });
                tickSnapshot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = marketData.AskPrice2, EntrustCount = (uint)marketData.AskVolume2 });
                tickSnapshot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = marketData.AskPrice3, EntrustCount = (uint)marketData.AskVolume3 });
                tickSnapshot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = marketData.AskPrice4, EntrustCount = (uint)marketData.AskVolume4 });
                tickSnapshot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = marketData.AskPrice5, EntrustCount = (uint)marketData.AskVolume5 });
            }
            return tickSnapshot;
        }

        /// <summary>
        /// Reverse of ConvertFormCalcedMarketData, run on every incoming quote before it reaches
        /// the calculation SPI. A null input returns a default-constructed record. Level 1 comes
        /// from the top-of-book fields, not from the ladders.
        /// </summary>
        public static CSExpDepthMarketDataField ConvertToCalcedMarketData(RspQryHQSnapshot snapshot)
        {
            var csDepthApi = new CSExpDepthMarketDataField();
            if (snapshot != null)
            {
                csDepthApi.InstrumentID = snapshot.Code;
                csDepthApi.ExchangeID = snapshot.ExchangeType;
                csDepthApi.AskPrice1 = snapshot.SalePx;
                csDepthApi.AskVolume1 = (int)snapshot.SaleAmount;
                csDepthApi.BidPrice1 = snapshot.BuyPx;
                csDepthApi.BidVolume1 = (int)snapshot.BuyAmount;
                // Levels 2 to 5 are copied only when both ladders hold at least five entries. If
                // either has fewer, those levels keep the record's default values. Index 0 of the
                // ladders is never read.
                if (snapshot.OfferGrp.Count >= 5 && snapshot.BidGrd.Count >= 5)
                {
                    csDepthApi.AskPrice2 = snapshot.OfferGrp[1].EntrustPx;
                    csDepthApi.AskVolume2 = (int)snapshot.OfferGrp[1].EntrustCount;
                    csDepthApi.BidPrice2 = snapshot.BidGrd[1].EntrustPx;
                    csDepthApi.BidVolume2 = (int)snapshot.BidGrd[1].EntrustCount;
                    csDepthApi.AskPrice3 = snapshot.OfferGrp[2].EntrustPx;
                    csDepthApi.AskVolume3 = (int)snapshot.OfferGrp[2].EntrustCount;
                    csDepthApi.BidPrice3 = snapshot.BidGrd[2].EntrustPx;
                    csDepthApi.BidVolume3 = (int)snapshot.BidGrd[2].EntrustCount;
                    csDepthApi.AskPrice4 = snapshot.OfferGrp[3].EntrustPx;
                    csDepthApi.AskVolume4 = (int)snapshot.OfferGrp[3].EntrustCount;
                    csDepthApi.BidPrice4 = snapshot.BidGrd[3].EntrustPx;
                    csDepthApi.BidVolume4 = (int)snapshot.BidGrd[3].EntrustCount;
                    csDepthApi.AskPrice5 = snapshot.OfferGrp[4].EntrustPx;
                    csDepthApi.AskVolume5 = (int)snapshot.OfferGrp[4].EntrustCount;
                    csDepthApi.BidPrice5 = snapshot.BidGrd[4].EntrustPx;
                    csDepthApi.BidVolume5 = (int)snapshot.BidGrd[4].EntrustCount;
                }
                // The remaining price and session fields map one to one. Volume is the only one
                // narrowed with a cast.
                csDepthApi.LastPrice = snapshot.LastPx;
                csDepthApi.OpenPrice = snapshot.OpenPx;
                csDepthApi.HighestPrice = snapshot.HighPx;
                csDepthApi.LowestPrice = snapshot.LowPx;
                csDepthApi.AveragePrice = snapshot.AvgPx;
                csDepthApi.Volume = (int)snapshot.BusinessAmount;
                csDepthApi.OpenInterest = snapshot.HoldAmount;
                csDepthApi.UpperLimitPrice = snapshot.UpPx;
                csDepthApi.LowerLimitPrice = snapshot.DownPx;
                csDepthApi.PreClosePrice = snapshot.PreClosePx;
                csDepthApi.ClosePrice = snapshot.ClosePx;
                csDepthApi.PreSettlementPrice = snapshot.PrevSettlement;
                csDepthApi.SettlementPrice = snapshot.Settlement;
                csDepthApi.PreOpenInterest = snapshot.PreOpenInterest;
            }
            return csDepthApi;
        }

        /// <summary>
        /// Turns a user combination into the bridge instrument request used for create, modify and
        /// delete alike; callers set ActionFlagType afterwards. A null input returns null, so the
        /// callers check the combination first.
        /// </summary>
        public static CSExpReqUserInstrumentField ConvertFromUserCombContrast(UserCombContractModel userComb)
        {
            if (userComb == null)
            {
                return null;
            }
            // LocalID as text is the key the bridge knows the combination by. The same string is
            // the reference-count key in CMDExpCalcService and the UserInstrumentID of K-line and
            // trend requests. OperatorNo and TradeAddress are sent empty, and VolumeMultiple takes
            // MaxBatchNum through an int cast.
            var csUserInsAPI = new CSExpReqUserInstrumentField()
            {
                UserInstrumentID = userComb.LocalID.ToString(),
                ExchangeID = userComb.ExchangeType,
                ExpireDate = userComb.ExpireDate,
                InstrumentID = userComb.CombCode,
                LegInstrument = new List<CSExpLegInstrumentField>(),
                OperatorNo = string.Empty,
                PriceTick = userComb.MinPriceStep,
                ProductID = userComb.ProductID,
                SpreadFormula = userComb.SpreadFormula,
                TradeAddress = string.Empty,
                VolumeMultiple = (int)userComb.MaxBatchNum
            };
            // A null leg list leaves LegInstrument empty. Otherwise each leg adds one record, in
            // list order, with BaseSize as its volume multiple.
            var legs = userComb.GetUserCombLegList();
            if (legs != null)
            {
                foreach (var leg in legs)
                {
                    var csExpLegInfo = new CSExpLegInstrumentField
                    {
                        Direction = leg.Direction,
                        ExchangeID = leg.ExchangeType,
                        InstrumentID = leg.Contract,
                        VolumeMultiple = leg.BaseSize
                    };
                    csUserInsAPI.LegInstrument.Add(csExpLegInfo);
                }
            }

            return csUserInsAPI;
        }

        /// <summary>
        /// Packs per-leg K-line histories into one calculation request. KLineList gets one entry
        /// per leg in leg-list order, and each entry keeps that leg's bars in their original order.
        /// Preconditions: userComb and its leg list are non-null, and legKines has a key for every
        /// leg contract, since the dictionary indexer throws KeyNotFoundException for a missing
        /// key.
        /// </summary>
        public static CSExpReqCalcKLineField ConvertToCSExpReqCalcKLineField(UserCombContractModel userComb, ConcurrentDictionary<string, List<KLineData>> legKines)
        {
            var csExpReqCalcKLine = new CSExpReqCalcKLineField();
            csExpReqCalcKLine.UserInstrumentID = userComb.LocalID.ToString();
            csExpReqCalcKLine.ExchangeID = userComb.ExchangeType;
            csExpReqCalcKLine.InstrumentID = userComb.CombCode;
            csExpReqCalcKLine.KLineList = new List<CSExpKLineListField>();
            foreach (var leg in userComb.GetUserCombLegList())
            {
                var kLineList = new CSExpKLineListField();
                kLineList.KLineData = new List<CSExpKLineDataField>();
                // With legs A and B, legKines must contain keys A and B. An extra key C is
                // ignored. An empty list for A still adds an empty entry at position 0.
                foreach (var KLineData in legKines[leg.Contract])
                {
                    // TradingDay travels as the decimal text of UpdateDate, which
                    // ConvertFromCSExpReqCalcKLineField parses back with int.Parse.
                    var KLinedata = new CSExpKLineDataField
                    {
                        ExchangeID = leg.ExchangeType,
                        InstrumentID = leg.Contract,
                        ClosePrice = KLineData.ClosePx,
                        HighestPrice = KLineData.HighPx,
                        LowestPrice = KLineData.LowPx,
                        OpenPrice = KLineData.OpenPx,
                        Volume = KLineData.BusinessAmount,
                        UpdateTime = KLineData.UpdateTime,
                        TradingDay = KLineData.UpdateDate.ToString(),
                        SettlementPrice = KLineData.Settlement,
                        Turnover = KLineData.TurnoverRatio,
                        PreClosePrice = KLineData.PreClosePx
                    };
                    kLineList.KLineData.Add(KLinedata);
                }
                csExpReqCalcKLine.KLineList.Add(kLineList);
            }
            return csExpReqCalcKLine;
        }

        /// <summary>
        /// Unpacks the bridge's single K-line list into model bars, one per row, in order. Only
        /// code, exchange, OHLC, volume, time and date are read back. Settlement, turnover and
        /// pre-close, which the request carries, are not set on the result.
        /// </summary>
        public static List<KLineData> ConvertFromCSExpReqCalcKLineField(CSExpKLineListField CSExpKLine)
        {
            var combkLine = new List<KLineData>();
            foreach (var kldata in CSExpKLine.KLineData)
            {
                // Each TradingDay must be integer text. int.Parse throws FormatException for empty
                // or non-numeric text and ArgumentNullException for null, and the whole conversion
                // then fails with no partial list.
                combkLine.Add(new KLineData
                {
                    Code = kldata.InstrumentID,
                    ExchangeType = kldata.ExchangeID,
                    ClosePx = kldata.ClosePrice,
                    HighPx = kldata.HighestPrice,
                    LowPx = kldata.LowestPrice,
                    OpenPx = kldata.OpenPrice,
                    BusinessAmount = kldata.Volume,
                    UpdateTime = kldata.UpdateTime,
                    UpdateDate = int.Parse(kldata.TradingDay)
                });
            }
            return combkLine;
        }

        /// <summary>
        /// Trend counterpart of ConvertToCSExpReqCalcKLineField, with the same preconditions: a
        /// non-null combination and leg list, and a legTrends key for every leg contract. TrendList
        /// gets one entry per leg in leg order, and each point's Date is sent as text.
        /// </summary>
        public static CSExpReqCalcTrendField ConvertToCSExpReqCalcTrendField(UserCombContractModel userComb, ConcurrentDictionary<string, List<TrendData>> legTrends)
        {
            var csExpReqCalcTrend = new CSExpReqCalcTrendField();
            csExpReqCalcTrend.UserInstrumentID = userComb.LocalID.ToString();
            csExpReqCalcTrend.ExchangeID = userComb.ExchangeType;
            csExpReqCalcTrend.InstrumentID = userComb.CombCode;
            csExpReqCalcTrend.TrendList = new List<CSExpTrendListField>();
            foreach (var leg in userComb.GetUserCombLegList())
            {
                var trendList = new CSExpTrendListField();
                trendList.TrendData = new List<CSExpTrendDataField>();
                foreach (var trendData in legTrends[leg.Contract])
                {
                    var Trenddata = new CSExpTrendDataField
                    {
                        ExchangeID = leg.ExchangeType,
                        InstrumentID = leg.Contract,
                        AveragePrice = trendData.AvgPrice,
                        BusinessPrice = trendData.Price,
                        Volume = trendData.Amount,
                        UpdateTime = trendData.Time,
                        TradingDay = trendData.Date.ToString(),
                        TotalVolume = trendData.TotalAmount,
                        TotalTurnover = trendData.TotalBalance,
                        PreClosePrice = trendData.PreClosePrice
                    };
                    trendList.TrendData.Add(Trenddata);
                }
                csExpReqCalcTrend.TrendList.Add(trendList);
            }
            return csExpReqCalcTrend;
        }

        /// <summary>
        /// Unpacks the bridge's trend result into model points, in order. Change and ChangePct are
        /// taken from the bridge as given. Date is parsed from TradingDay with int.Parse, so text
        /// that is not an integer throws and no list is returned.
        /// </summary>
        public static List<TrendData> ConvertFromCSExpReqCalcTrendField(CSExpTrendListField CSExpTrend)
        {
            var combTrend = new List<TrendData>();
            foreach (var trend in CSExpTrend.TrendData)
            {
                combTrend.Add(new TrendData
                {
                    Code = trend.InstrumentID,
                    ExchangeType = trend.ExchangeID,
                    Price = trend.BusinessPrice,
                    AvgPrice = trend.AveragePrice,
                    PreClosePrice = trend.PreSettlementPrice,
                    PreSettlePrice = trend.PreSettlementPrice,
                    Change = trend.Change,
                    ChangePct = trend.ChangePct,
                    Amount = trend.Volume,
                    TotalAmount = trend.TotalVolume,
                    TotalBalance = trend.TotalTurnover,
                    Time = trend.UpdateTime,
                    Date = int.Parse(trend.TradingDay)
                });
            }
            return combTrend;
        }

    }
}
