/*
 * Converts market snapshots, K-line bars and trend points between the internal Prironor data
 * models and the IUV quote models, in both directions. The two snapshot converters fill a
 * QuoteSnapshot field by field and build its bid/offer ladders. They also attach trading sessions
 * from GetSection and compute TradeMinutes from the stamp time. GetSection turns exchange
 * trading-time tables into minute offsets and caches each result in a static dictionary keyed by
 * snapshot, so later conversions of the same snapshot reuse one list. Most double-to-decimal
 * conversions go through ToDecimalSafe, so out-of-range prices become zero instead of throwing.
 */
using IUV.Adapter.Quote;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using IUV.Common.Models;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using Prironor.Common.Extend;
using System.Collections.Generic;
using Prironor.Common.Public;

namespace Prironor.Adapter.Converts
{
    /// <summary>
    /// Stateless static converter; its only shared state is the session cache below, which every
    /// snapshot conversion reads and fills through GetSection.
    /// </summary>
    public class IUVConvert
    {
        /// <summary>
        /// Cache of trading sessions per snapshot, using RspQryHQSnapshot's own equality as the
        /// key. Entries are only added, never removed, and the same list instance is handed to
        /// every quote built from that key, so changing a returned list changes it for all later
        /// callers.
        /// </summary>
        private static ConcurrentDictionary<RspQryHQSnapshot, List<TradeSection>> _modelSections = new ConcurrentDictionary<RspQryHQSnapshot, List<TradeSection>>();



        /// <summary>
        /// 行情数据转 IUV 行情快照
        /// </summary>
        public static QuoteSnapshot ConvertToQuoteShot(RspQryHQSnapshot snapshot)
        {

            // Copies every field, including the full depth ladders, unlike
            // ConvertToCustomQuoteShot, which keeps only the best bid and offer.
            QuoteSnapshot quote = new QuoteSnapshot();
            quote.ProdCode = snapshot.Code.ToUpper();
            quote.MarketCode = Util.SelfTypeToH5(snapshot.ExchangeType);
            quote.MarketDate = PBoxContext.TradeDate;
            quote.Name = snapshot.CodeName;
            quote.TradeStatus = TradeStatus.NoTrading;
            quote.PreClose = ToDecimalSafe(snapshot.PreClosePx);
            quote.OpenPrice = ToDecimalSafe(snapshot.OpenPx);
            quote.LastPrice = ToDecimalSafe( snapshot.LastPx);
            quote.HighPrice = ToDecimalSafe(snapshot.HighPx);
            quote.LowPrice = ToDecimalSafe(snapshot.LowPx);
            quote.BPS = (int)snapshot.Bps;
            // Plain (decimal) casts of a double throw OverflowException for values outside
            // decimal's range or NaN, whereas the ToDecimalSafe calls around them return zero
            // instead.
            quote.EntrustDiff = (decimal)snapshot.EntrustDiff;
            quote.Amplitude = ToDecimalSafe(snapshot.Amplitude);
            quote.TotalShares = (decimal)snapshot.TotalShares;
            quote.CirculationShares = (decimal)snapshot.CirculationAmount;
            quote.InAmount = (decimal)snapshot.BusinessAmountIn;
            quote.OutAmount = (decimal)snapshot.BusinessAmountOut;
            quote.ClosePrice = ToDecimalSafe(snapshot.ClosePx);
            quote.TimeStamp = (long)snapshot.DataTimestamp;
            // Convert.ToDecimal also throws on out-of-range input, so this field does not get the
            // zero fallback either.
            quote.TotalAmount = System.Convert.ToDecimal(snapshot.BusinessAmount);
            quote.TotalBalance = ToDecimalSafe(snapshot.BusinessBalance);
            quote.AvgPrice = ToDecimalSafe(snapshot.AvgPx);
            quote.WAvgPrice = ToDecimalSafe(snapshot.AvgPx);
            quote.CurrentAmount = ToDecimalSafe(snapshot.DeltaBusinessAmount);
            // AmountDelta is assigned again further down from snapshot.AmountDelta, so this value
            // does not reach the returned quote.
            quote.AmountDelta = (long)snapshot.DeltaBusinessAmount;
            quote.UpPrice = ToDecimalSafe(snapshot.UpPx);
            quote.DownPrice = ToDecimalSafe(snapshot.DownPx);
            quote.EntrustRate = ToDecimalSafe(snapshot.EntrustRate);
            quote.Change = ToDecimalSafe(snapshot.PxChange);
            quote.ChangePct = ToDecimalSafe(snapshot.PxChangeRate);
            quote.MarketValue = (decimal)snapshot.MarketValue;
            quote.VolRatio = ToDecimalSafe(snapshot.VolRatio);
            quote.TurnoverRatio = ToDecimalSafe(snapshot.TurnoverRatio);
            quote.Position = snapshot.HoldAmount;
            quote.AmountDelta = snapshot.AmountDelta;
            quote.PreSettlementPrice = ToDecimalSafe(snapshot.PrevSettlement);
            quote.SettlementPrice = ToDecimalSafe(snapshot.Settlement);
            quote.PB = (decimal)snapshot.DynPbRate;
            quote.PE = ToDecimalSafe(snapshot.PeRate);
            quote.TickSize = (int)snapshot.TickSize;
            quote.CirculationValue = (decimal)snapshot.CirculationValue;
            quote.ContractUnit = (int)snapshot.ContractUnit;
            quote.ExerciseType = snapshot.ExerciseType;
            quote.TotalOffer = (decimal)snapshot.TotalOfferqty;
            quote.TotalBid = (decimal)snapshot.TotalBidqty;
            quote.ChangePctMin5 = ToDecimalSafe(snapshot.Speed);
            quote.SharesPerHand = snapshot.SharesPerHand;
            quote.EPS = (int)snapshot.Eps;
            quote.BuyPrice = ToDecimalSafe(snapshot.BuyPx);
            quote.BuySize = ToDecimalSafe(snapshot.BuyAmount);
            quote.SellSize = ToDecimalSafe(snapshot.SaleAmount);

            // For these two exchange types the sizes set just above are overwritten with the
            // amount divided by 100; for example, a BuyAmount of 2500 becomes a BuySize of 25.
            if (snapshot.ExchangeType == "NE8" || snapshot.ExchangeType == "LYX")
            {
                quote.BuySize = ToDecimalSafe(snapshot.BuyAmount / 100d);
                quote.SellSize = ToDecimalSafe(snapshot.SaleAmount / 100d);
            }


            quote.SellPrice = ToDecimalSafe(snapshot.SalePx);
            quote.BidInfos = new List<BidOfferInfo>();

            // Call/put is read from the display name with a case-sensitive Contains. A name
            // containing both words ends as "P" because that check runs second, and a name with
            // neither leaves CallPut unset.
            if (snapshot.ExchangeType == "OVS" || snapshot.ExchangeType == "SN")
            {
                if (snapshot.CodeName.Contains("Call"))
                {
                    quote.CallPut = "C";
                }
                if (snapshot.CodeName.Contains("Put"))
                {
                    quote.CallPut = "P";
                }
            }
            quote.Underlying = snapshot.UnderlyingCode;
            // TimeStamp is read as HHmmssfff, left-padded to nine digits: 93015500 becomes
            // "093015500", giving 09:30:15.500 on today's local date from DateTime.Now, not on the
            // trade date. A stamp longer than nine digits, or one with an invalid hour or minute,
            // fails to parse and the quote falls back to the current time.
            try
            {
                quote.DataTime = DateTime.ParseExact(DateTime.Now.ToString("yyyyMMdd") + quote.TimeStamp.ToString().PadLeft(9, '0'), "yyyyMMddHHmmssfff", CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("解析time有问题===" + quote.TimeStamp + ex, "");
                quote.DataTime = DateTime.Now;
            }

            quote.MarketInfo = new MarketInfo();
            // Sessions come from the shared cache, so repeated conversions of the same snapshot do
            // not recompute them.
            quote.MarketInfo.TradeSections = GetSection(snapshot);
            // The reference point is 21:00 on the day before the trade date (midnight minus three
            // hours). A DataTime of 09:30 on the trade date gives 180 + 570 = 750 minutes.
            // TradeDate must format as an eight-digit yyyyMMdd value; otherwise ParseExact throws,
            // and nothing here catches it.
            DateTime dt = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).AddHours(-3);
            quote.TradeMinutes = (int)(quote.DataTime - dt).TotalMinutes;
            quote.MarketInfo.PricePrecision = snapshot.Digits;

            // Each depth level becomes one BidOfferInfo numbered from 1 in list order. The level's
            // EntrustCount fills Count, Amount and the single-item EntrustAmount list alike.
            if (snapshot.BidGrd != null)
            {
                int gearsCount = snapshot.BidGrd.Count;
                for (int k = 0; k < gearsCount; k++)
                {
                    BidOfferInfo bidOfferInfo = new BidOfferInfo();
                    bidOfferInfo.EntrustCount = snapshot.BidGrd[k].EntrustCount;
                    bidOfferInfo.Amount = snapshot.BidGrd[k].EntrustCount;
                    bidOfferInfo.EntrustAmount = new List<uint> { snapshot.BidGrd[k].EntrustCount };
                    bidOfferInfo.Price = ToDecimalSafe(snapshot.BidGrd[k].EntrustPx);
                    bidOfferInfo.No = k + 1;
                    quote.BidInfos.Add(bidOfferInfo);
                }
            }
            // Offer levels follow the same layout as the bid levels. They are appended to
            // OfferInfos, which this method reads from the new QuoteSnapshot without assigning it
            // first.
            if (snapshot.OfferGrp != null)
            {
                int gearsCount = snapshot.OfferGrp.Count;
                for (int i = 0; i < gearsCount; i++)
                {
                    BidOfferInfo bidOfferInfo = new BidOfferInfo();
                    bidOfferInfo.EntrustCount = snapshot.OfferGrp[i].EntrustCount;
                    bidOfferInfo.Amount = snapshot.OfferGrp[i].EntrustCount;
                    bidOfferInfo.EntrustAmount = new List<uint> { snapshot.OfferGrp[i].EntrustCount };
                    bidOfferInfo.Price = ToDecimalSafe(snapshot.OfferGrp[i].EntrustPx);
                    bidOfferInfo.No = i + 1;
                    quote.OfferInfos.Add(bidOfferInfo);

                }
            }
            return quote;
        }


        /// <summary>
        /// 行情数据转 IUV 行情快照，买卖盘只取买一卖一
        /// </summary>
        /// <param name="snapshot">行情数据</param>
        /// <param name="isFromCache">是不是来自缓存</param>
        /// <returns>IUV 数据类型</returns>
        public static QuoteSnapshot ConvertToCustomQuoteShot(RspQryHQSnapshot snapshot, bool isFromCache = true)
        {
            // Builds a lighter quote. OpenPrice and ClosePrice both take LastPx, ProdCode keeps
            // its original case, and the depth is a single level taken from the top-of-book
            // fields.
            QuoteSnapshot quote = new QuoteSnapshot();
            quote.ProdCode = snapshot.Code;
            quote.MarketCode = Util.SelfTypeToH5(snapshot.ExchangeType);
            quote.MarketDate = PBoxContext.TradeDate;
            quote.Name = snapshot.CodeName;
            quote.TradeStatus = TradeStatus.NoTrading;
            quote.PreClose = ToDecimalSafe(snapshot.PreClosePx);
            quote.OpenPrice = ToDecimalSafe(snapshot.LastPx);
            quote.LastPrice = ToDecimalSafe(snapshot.LastPx);
            quote.BPS = (int)snapshot.Bps;
            quote.EntrustDiff = (decimal)snapshot.EntrustDiff;
            quote.Amplitude = ToDecimalSafe(snapshot.Amplitude);
            quote.TotalShares = (decimal)snapshot.TotalShares;
            quote.CirculationShares = (decimal)snapshot.CirculationAmount;
            quote.InAmount = (decimal)snapshot.BusinessAmountIn;
            quote.OutAmount = (decimal)snapshot.BusinessAmountOut;
            quote.ClosePrice = ToDecimalSafe(snapshot.LastPx);
            quote.TimeStamp = (long)snapshot.DataTimestamp;
            quote.TotalAmount = ToDecimalSafe(snapshot.BusinessAmount);
            quote.TotalBalance = ToDecimalSafe(snapshot.BusinessBalance);
            quote.AvgPrice = ToDecimalSafe(snapshot.AvgPx);
            quote.WAvgPrice = ToDecimalSafe(snapshot.AvgPx);
            quote.CurrentAmount = ToDecimalSafe(snapshot.DeltaBusinessAmount);
            quote.AmountDelta = (long)snapshot.DeltaBusinessAmount;
            quote.UpPrice = ToDecimalSafe(snapshot.UpPx);
            quote.DownPrice = ToDecimalSafe(snapshot.DownPx);
            quote.EntrustRate = ToDecimalSafe(snapshot.EntrustRate);
            quote.Change = ToDecimalSafe(snapshot.PxChange);
            quote.ChangePct = ToDecimalSafe(snapshot.PxChangeRate);
            quote.MarketValue = (decimal)snapshot.MarketValue;
            quote.VolRatio = ToDecimalSafe(snapshot.VolRatio);
            quote.TurnoverRatio = ToDecimalSafe(snapshot.TurnoverRatio);
            quote.Position = snapshot.HoldAmount;
            quote.AmountDelta = snapshot.AmountDelta;
            quote.PreSettlementPrice = ToDecimalSafe(snapshot.PrevSettlement);
            quote.SettlementPrice = ToDecimalSafe(snapshot.Settlement);
            quote.PB = (decimal)snapshot.DynPbRate;
            quote.PE = ToDecimalSafe(snapshot.PeRate);
            quote.TickSize = (int)snapshot.TickSize;
            quote.CirculationValue = (decimal)snapshot.CirculationValue;
            quote.ContractUnit = (int)snapshot.ContractUnit;
            quote.ExerciseType = snapshot.ExerciseType;
            quote.TotalOffer = (decimal)snapshot.TotalOfferqty;
            quote.TotalBid = (decimal)snapshot.TotalBidqty;
            quote.ChangePctMin5 = ToDecimalSafe(snapshot.Speed);
            quote.SharesPerHand = snapshot.SharesPerHand;
            quote.EPS = (int)snapshot.Eps;
            quote.BuyPrice = ToDecimalSafe(snapshot.BuyPx);
            quote.BuySize = ToDecimalSafe(snapshot.BuyAmount);
            quote.SellPrice = ToDecimalSafe(snapshot.SalePx);
            quote.SellSize = ToDecimalSafe(snapshot.SaleAmount);
            quote.BidInfos = new List<BidOfferInfo>();
            // ChangeBasePrice is set from the best bid price.
            quote.ChangeBasePrice = ToDecimalSafe(snapshot.BuyPx);
            // Parses the stamp the same way as ConvertToQuoteShot: nine-digit HHmmssfff on today's
            // date, with the current time as the fallback.
            try
            {
                quote.DataTime = DateTime.ParseExact(DateTime.Now.ToString("yyyyMMdd") + quote.TimeStamp.ToString().PadLeft(9, '0'), "yyyyMMddHHmmssfff", CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError("解析time有问题===" + quote.TimeStamp + ex, "");
                quote.DataTime = DateTime.Now;
            }
            // Cached snapshots are back-dated by one minute. Because this runs before TradeMinutes
            // is computed, TradeMinutes also drops by one.
            if (isFromCache)
            {
                quote.DataTime = quote.DataTime.AddMinutes(-1);
            }
            //用于获取该产品的交易时间
            quote.MarketInfo = new MarketInfo();
            quote.MarketInfo.TradeSections = GetSection(snapshot);
            DateTime dt = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).AddHours(-3);
            quote.TradeMinutes = (int)(quote.DataTime - dt).TotalMinutes;

            quote.MarketInfo.PricePrecision = snapshot.Digits;
            // The null checks only decide whether a level is produced. The level itself always
            // comes from BuyPx and BuyAmount, not from BidGrd, and the (uint) cast drops any
            // fraction, so 1500.7 becomes 1500.
            if (snapshot.BidGrd != null)
            {
                int gearsCount = 1;
                for (int k = 0; k < gearsCount; k++)
                {
                    BidOfferInfo bidOfferInfo = new BidOfferInfo();
                    bidOfferInfo.EntrustCount = (uint)snapshot.BuyAmount;
                    bidOfferInfo.Amount = (uint)snapshot.BuyAmount;
                    bidOfferInfo.EntrustAmount = new List<uint> { (uint)snapshot.BuyAmount };
                    bidOfferInfo.Price = ToDecimalSafe(snapshot.BuyPx);
                    bidOfferInfo.No = k + 1;
                    quote.BidInfos.Add(bidOfferInfo);
                }
            }
            // Mirrors the bid side using SalePx and SaleAmount, and produces a single offer level
            // numbered 1 when OfferGrp is present.
            if (snapshot.OfferGrp != null)
            {
                int gearsCount = 1;
                for (int i = 0; i < gearsCount; i++)
                {
                    BidOfferInfo bidOfferInfo = new BidOfferInfo();
                    bidOfferInfo.EntrustCount = (uint)snapshot.SaleAmount;
                    bidOfferInfo.Amount = (uint)snapshot.SaleAmount;
                    bidOfferInfo.EntrustAmount = new List<uint> { (uint)snapshot.SaleAmount };
                    bidOfferInfo.Price = ToDecimalSafe(snapshot.SalePx);
                    bidOfferInfo.No = i + 1;
                    quote.OfferInfos.Add(bidOfferInfo);

                }
            }

            return quote;
        }

        /// <summary>
        /// 行情数据转实时交易信息
        /// </summary>
        /// <param name="shot"></param>
        /// <returns></returns>
        public static TickInfo ConvertToTickInfo(RspQryHQSnapshot shot)
        {
            // A null snapshot yields an empty TickInfo with default values instead of an
            // exception.
            TickInfo info = new TickInfo();
            if (shot != null)
            {
                // The (long) casts drop the fraction of volume and turnover. PreClosePrice is
                // filled from LastPx, the same source as Price.
                info.Count = (long)shot.BusinessAmount;
                info.Balance = (long)shot.BusinessBalance;
                info.Price = ToDecimalSafe(shot.LastPx);
                info.PreClosePrice = ToDecimalSafe(shot.LastPx);
            }
            return info;
        }
        /// <summary>
        /// 行情数据转实时走势信息
        /// </summary>
        /// <param name="shot"></param>
        /// <returns></returns>
        public static TrendInfo ConvertToTrendInfo(RspQryHQSnapshot shot)
        {
            // A null snapshot returns a default TrendInfo.
            TrendInfo info = new TrendInfo();
            if (shot != null)
            {
                info.ProdCode = shot.Code;
                info.MarketCode = shot.ExchangeType;
                // Each point is a single-unit entry. TotalBalance, AvgPrice and PreClosePrice all
                // reuse LastPx, and MarketCode keeps the raw exchange type without going through
                // Util.SelfTypeToH5.
                info.Amount = 1;
                info.TotalAmount = ToDecimalSafe(shot.BusinessAmount);
                info.TotalBalance = ToDecimalSafe(shot.LastPx);
                info.Price = ToDecimalSafe(shot.LastPx);
                info.AvgPrice = ToDecimalSafe(shot.LastPx);
                info.PreClosePrice = ToDecimalSafe(shot.LastPx);
                info.Date = PBoxContext.TradeDate;
                // Padding "yyyyMMdd" to 17 characters with zeros gives today at 00:00:00.000;
                // subtracting one minute stamps the point at 23:59 of the previous local day.
                info.DateTime = DateTime.ParseExact(DateTime.Now.ToString("yyyyMMdd").PadRight(17, '0'), "yyyyMMddHHmmssfff", CultureInfo.CurrentCulture).AddMinutes(-1);
                info.PricePricesion = GetPricePrecision(shot);
            }
            return info;
        }

        /// <summary>
        /// Returns the snapshot's Digits, with 2 as the floor: Digits 4 gives 4, while 0 or 1 gives
        /// 2. A null snapshot throws.
        /// </summary>
        public static int GetPricePrecision(RspQryHQSnapshot hq)
        {
            if (hq.Digits >= 2) 
            {
                return hq.Digits;
            }

            return 2;
        }

        /// <summary>
        /// Converts a double to decimal only when it lies strictly inside decimal's range of about
        /// ±7.9228e28. Anything outside, including infinities and NaN (for which both comparisons
        /// are false), becomes zero. For example, 1e30 returns 0 and 12.5 returns 12.5.
        /// </summary>
        static decimal ToDecimalSafe(double e)
        {
            return ((e < 7.922816251426434e28) && (e > -7.922816251426434e28)) ? ((decimal)e) : decimal.Zero;
        }

        #region kline and trend conversion

        /// <summary>
        /// kline 内部结构转成 IUV 的async 数据结构
        /// 主要用在行情客户端的
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="userComb"></param>
        /// <returns></returns>
        public static List<KLineInfo> ConvertToKlineInfoList(List<KLineData> datas, UserCombContractMarketData userComb)
        {
            List<KLineInfo> info = new List<KLineInfo>();
            // Precision is computed once from the combination contract and applied to every bar.
            int pricePrecision = GetPricePrecision(userComb);
            foreach (KLineData kl in datas)
            {
                KLineInfo kinfo = new KLineInfo();
                kinfo.ClosePrice = ToDecimalSafe(kl.ClosePx);
                kinfo.HighPrice = ToDecimalSafe(kl.HighPx);
                kinfo.LowPrice = ToDecimalSafe(kl.LowPx);
                kinfo.OpenPrice = ToDecimalSafe(kl.OpenPx);
                // The (long) cast truncates any fractional volume.
                kinfo.Amount = (long)kl.BusinessAmount;
                kinfo.Time = kl.UpdateTime;
                kinfo.Date = kl.UpdateDate;
                kinfo.SettlePrice = ToDecimalSafe(kl.Settlement);
                kinfo.TurnoverRatio = ToDecimalSafe(kl.TurnoverRatio);
                kinfo.PreClosePrice = ToDecimalSafe(kl.PreClosePx);
                kinfo.PricePricesion = pricePrecision;
                // Date and time are joined as yyyyMMddHHmm after padding the time to four digits,
                // so a time of 930 becomes "0930" and 5 becomes "0005". A bar whose time has more
                // than four digits, or an invalid hour or minute, makes ParseExact throw and
                // aborts the whole list.
                kinfo.DateTime = DateTime.ParseExact(kl.UpdateDate + kl.UpdateTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                info.Add(kinfo);
            }
            return info;
        }

        /// <summary>
        /// 将服务端命令返回的 IList<KLineInfo> 转成 内部结构 List<KLineData>
        /// 因为IUV 解析的命令是返回这样一个结构，so 这里要解析 IUV 的结构
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        public static List<KLineData> ConvertFromKlineInfoList(string code, string exchange, IList<KLineInfo> infos)
        {
            // Reverse of ConvertToKlineInfoList. Code and exchange come from the arguments because
            // the IUV bars do not carry them, and DateTime and precision are not copied back.
            List<KLineData> data = new List<KLineData>();
            foreach (KLineInfo kl in infos)
            {
                KLineData info = new KLineData();
                info.Code = code;
                info.ExchangeType = exchange;
                info.ClosePx = (double)kl.ClosePrice;
                info.HighPx = (double)kl.HighPrice;
                info.LowPx = (double)kl.LowPrice;
                info.OpenPx = (double)kl.OpenPrice;
                // Explicit numeric conversion to int drops the fraction.
                info.BusinessAmount = (int)kl.Amount;
                info.UpdateTime = kl.Time;
                info.UpdateDate = kl.Date;
                // Decimal-to-double casts can lose precision beyond about 15–17 significant
                // digits.
                info.Settlement = (double)kl.SettlePrice;
                info.TurnoverRatio = (double)kl.TurnoverRatio;
                info.PreClosePx = (double)kl.PreClosePrice;
                data.Add(info);
            }
            return data;
        }


        /// <summary>
        /// 内部的走势数据结构转成 IUV 数据结构 用在行情客户端
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="userComb"></param>
        /// <returns></returns>
        public static List<TrendInfo> ConvertToTrendInfoList(List<TrendData> datas, UserCombContractMarketData userComb)
        {
            List<TrendInfo> info = new List<TrendInfo>();
            // As with K-lines, one precision value from the combination contract is shared by all
            // points.
            int pricePrecision = GetPricePrecision(userComb);
            foreach (TrendData kl in datas)
            {
                TrendInfo kinfo = new TrendInfo();
                kinfo.Price = ToDecimalSafe(kl.Price);
                kinfo.AvgPrice = ToDecimalSafe(kl.AvgPrice);
                // PreClosePrice is taken from the point's PreSettlePrice field.
                kinfo.PreClosePrice = ToDecimalSafe(kl.PreSettlePrice);
                kinfo.Amount = (decimal)kl.Amount;
                kinfo.Change = ToDecimalSafe(kl.Change);
                kinfo.ChangePct = ToDecimalSafe(kl.ChangePct);
                kinfo.TotalAmount = (decimal)kl.TotalAmount;
                kinfo.TotalBalance = ToDecimalSafe(kl.TotalBalance);
                kinfo.Time = kl.Time;
                kinfo.Date = kl.Date;
                kinfo.PricePricesion = pricePrecision;
                // Uses the same four-digit HHmm padding and parse rule as the K-line conversion,
                // so a malformed time throws and stops the whole conversion.
                kinfo.DateTime = DateTime.ParseExact(kl.Date + kl.Time.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                info.Add(kinfo);
            }
            return info;
        }


        /// <summary>
        /// 将服务端命令返回的 IList<TrendInfo> 转成 内部结构 List<TrendData>
        /// 因为IUV 解析的命令是返回这样一个结构，so 这里要解析 IUV 的结构
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        public static List<TrendData> ConvertFromTrendInfoList(string code, string exchange, IList<TrendInfo> infos)
        {
            // Reverse of ConvertToTrendInfoList. Unlike the K-line reverse, it does copy DateTime
            // across, and it fills code and exchange from the arguments.
            List<TrendData> data = new List<TrendData>();
            foreach (TrendInfo kl in infos)
            {
                TrendData info = new TrendData();
                info.Code = code;
                info.ExchangeType = exchange;
                info.Price = (double)kl.Price;
                // Amount and TotalAmount are narrowed to int, dropping fractions.
                info.Amount = (int)kl.Amount;
                info.Change = (double)kl.Change;
                info.ChangePct = (double)kl.ChangePct;
                info.DateTime = kl.DateTime;
                info.Date = kl.Date;
                info.Time = kl.Time;
                info.TotalAmount = (int)kl.TotalAmount;
                info.TotalBalance = (double)kl.TotalBalance;
                info.PreClosePrice = (double)kl.PreClosePrice;
                info.AvgPrice = (double)kl.AvgPrice;
                data.Add(info);
            }
            return data;
        }


        #endregion

        #region evaluate Section
        /// <summary>
        /// Resolves the trading sessions for a snapshot's instrument and converts each HHmm open or
        /// close into minutes from midnight, counting evening times as negative offsets into the
        /// previous day. The result is cached per snapshot.
        /// </summary>
        static List<TradeSection> GetSection(RspQryHQSnapshot hq)
        {
            // ContainsKey followed by the indexer is two separate lookups. Since entries are never
            // removed, a key that is present stays present between them.
            if (_modelSections.ContainsKey(hq))
            {
                return _modelSections[hq];
            }
            List<TradingTimeInfo> sections = null;
            // For this exchange type, sessions are the intersection of the sessions of every leg
            // in a user combination contract. If the snapshot is not such a contract, or it has no
            // contract model, sections stays null and the default table below is used.
            if (hq.ExchangeType == "OVC")
            {

                if (hq is UserCombContractMarketData)
                {
                    UserCombContractMarketData data = hq as UserCombContractMarketData;
                    UserCombContractModel _model = null;
                    if ((_model = data.GetUserCombContract()) != null)
                    {
                        List<UserCombLegModel> legs = _model.GetUserCombLegList();
                        List<System.Tuple<string, string>> tuples = new List<System.Tuple<string, string>>();
                        foreach (UserCombLegModel leg in legs)
                        {
                            // A leg without a ProductID borrows the HqTypeCode of that leg's last
                            // snapshot. The value is written back onto the leg model, so later
                            // lookups see it. If no snapshot exists, the empty ID is still added
                            // to the tuple list.
                            if (string.IsNullOrEmpty(leg.ProductID))
                            {
                                RspQryHQSnapshot instrument = PublicDataService.GetInstance().GetLastHQ(leg.Contract, leg.ExchangeType);
                                if (instrument != null)
                                {
                                    leg.ProductID = instrument.HqTypeCode;
                                }
                            }
                            tuples.Add(new System.Tuple<string, string>(leg.ExchangeType, leg.ProductID));
                        }
                        sections = ExchangeConvert.GetIntersectTradingTimes(tuples);
                    }
                }

            }
            else
            {
                // Every other exchange type looks up sessions by exchange type and instrument type
                // code.
                sections = ExchangeConvert.GetHqTypeTradingTimes(hq.ExchangeType, hq.HqTypeCode);
            }
            List<TradeSection> list;

            if (sections != null && sections.Count > 0)
            {
                list = new List<TradeSection>();
                foreach (TradingTimeInfo section in sections)
                {
                    TradeSection ts = new TradeSection();
                    ts.OpenTime = section.OpenTime;
                    ts.CloseTime = section.CloseTime;
                    // HHmm is split into hours and minutes. Times after 18:00 are shifted back a
                    // day: 2100 gives (21 − 24) × 60 + 0 = −180 and 2300 gives −60, while 0900
                    // gives 540. Evening sessions therefore sort before the morning ones.
                    int hour = section.OpenTime / 100;
                    int min = section.OpenTime % 100;
                    ts.OpenMinutes = section.OpenTime > 1800 ? (hour - 24) * 60 + min : hour * 60 + min;
                    hour = section.CloseTime / 100;
                    min = section.CloseTime % 100;
                    ts.CloseMinutes = section.CloseTime > 1800 ? (hour - 24) * 60 + min : hour * 60 + min;
                    list.Add(ts);
                }

            }
            else
            {
                // Fallback when no sessions are found: an evening session 21:00–23:00 (−180 to
                // −60) plus three day sessions, 09:00–10:15 (540–615), 10:30–11:30 (630–690) and
                // 13:00–15:30 (780–930). The fallback is cached like any other result.
                list = new List<TradeSection>
                {
                    new TradeSection { OpenTime = 2100, OpenMinutes = 1260 - 1440, CloseTime = 2300, CloseMinutes = 1380 - 1440 },
                    new TradeSection { OpenTime = 900, OpenMinutes = 9 * 60, CloseTime = 1015, CloseMinutes = 10 * 60 + 15 },
                    new TradeSection { OpenTime = 1030, OpenMinutes = 10 * 60+ 30, CloseTime = 1130, CloseMinutes = 11 * 60 + 30 },
                    new TradeSection { OpenTime = 1300, OpenMinutes = 13 * 60+ 0, CloseTime = 1530, CloseMinutes = 15 * 60 + 30 }
                };
            }
            // TryAdd keeps the first list stored. If two threads compute the same key at once,
            // each returns its own list, but only one of them is cached.
            _modelSections.TryAdd(hq, list);
            return list;
        }
        #endregion
    }
}
