/*
 * Static, stateless helpers for a stock and futures order strategy, with no fields and so no
 * shared state. Quote snapshots go in and come out as a single price, a limit-up/limit-down/halt
 * status, a cumulative book depth, or an estimated cost or marginal price from walking the
 * opposite side of the book. The order-price overloads take the tick size from GetMinOffset, pass
 * it with an offset to QuoteHelper.GetHandicapPrice, and then, in the Handicap overloads only,
 * pass the result through QuoteHelper.CorrectPrice. Entrust responses are converted, copied in
 * place, cloned and ranked by status, so a stored record is replaced only when a newer one does
 * not move backwards.
 */
using IUV.Common.Models;
using IUV.Tool.SimulateTradeTool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
    public static class ArbitrageHelper
    {
        /// <summary>
        /// Picks one price from a snapshot for a futures handicap choice. A first-level bid or
        /// offer is read only when that side has at least one entry. An empty side, or an enum
        /// value other than the three handled, returns 0, so callers should read 0 as "no price"
        /// rather than as a real quote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Futu_GetPrice(QuoteSnapshot snapshot, FutureHandicap handicap)
        {
            double price = 0;
            switch (handicap)
            {
                case FutureHandicap.LastPrice:
                    price = (double)snapshot.LastPrice;
                    break;
                case FutureHandicap.BuyPrice1:
                    if (snapshot.BidInfos.Count>0)
                    {
                        price = (double)snapshot.BidInfos[0].Price;
                    }
                    break;
                case FutureHandicap.SellPrice1:
                    if (snapshot.OfferInfos.Count>0)
                    {
                        price = (double)snapshot.OfferInfos[0].Price;
                    }
                    break;
            }
            return price;
        }

        /// <summary>
        /// 返回的将来的时间长度，-1表示是交易时间，-10表示不需要睡眠
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double EntrustSleepTime(DateTime time)
        {
            // Packs the clock time into an HHMM integer, so 10:15 becomes 1015 and 13:05 becomes
            // 1305. This lets each trading window be tested with plain integer comparisons.
            int timeSpan = time.Hour * 100 + time.Minute;

            // Both bounds are strict, so exactly 9:00, 11:30, 13:00 and 15:00 are inside neither
            // window. 11:30 and 13:00 also miss the midday test below, so those minutes return
            // -10.
            if ((timeSpan > 900 && timeSpan < 1130) || (timeSpan > 1300 && timeSpan < 1500))
            {
                return -1;
            }

            if (timeSpan > 1130 && timeSpan < 1300)
            {
                // The wait runs to 13:00 of the current day and is measured from DateTime.Now, not
                // from the time argument. At 12:00:00 it gives 3,600,000 ms, and at 12:59:30 it
                // gives 30,000 ms.
                return (DateTime.Now.Date.AddHours(13)     - DateTime.Now).TotalMilliseconds;
            }

            // Reached before 9:00, after 15:00, and on any of the exact boundary minutes.
            return -10;
        }

        /// <summary>
        /// Overwrites the value when the key exists and adds it otherwise. It returns the same
        /// dictionary instance so calls can be chained, for example dict.AddOrPeplace(a,
        /// 1).AddOrPeplace(b, 2).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<TKey, TValue> AddOrPeplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (dict.ContainsKey(key))
            {
                dict[key] = value;
            }
            else
            {
                dict.Add(key, value);
            }
            return dict;
        }


        /// <summary>
        /// 获取委托数量的四舍五入真实数量(沪股1手是100股)
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStockHalfEntrustAmount(int amount)
        {
            // woc is the part below one hundred. 250 has woc 50 and rounds up to 300, 249 has woc
            // 49 and rounds down to 200, and 300 is returned unchanged. C# keeps the dividend's
            // sign in %, so -30 gives woc -30, which takes the lower branch and yields 0.
            int woc=(amount%100);
            if (woc==0)return amount;
            else if (woc >= 50) return amount+100-woc;
            else  return  amount-woc;

        }

        /// <summary>
        /// Joins FrontId, SessionId and OrderRef with dashes, so 1, 42 and "7" become "1-42-7".
        /// Both overloads build the string from the same three fields. A submit response and a
        /// query response for the same order therefore produce equal keys and can share one
        /// dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFutureKey(FutureEntrustQueryResponse requset)
        {
            return requset.FrontId + "-" + requset.SessionId + "-" + requset.OrderRef;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFutureKey(FutureEntrustResponse requset)
        {
            return requset.FrontId + "-" + requset.SessionId + "-" + requset.OrderRef;
        }

        /// <summary>
        /// Overwrites the target in place, so every holder of that reference sees the new state.
        /// Only the listed fields are copied. EntrustDate, HasError and ErrorInfo on obj keep their
        /// old values, whereas FutureEntrustClone does copy EntrustDate into a new object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloneFutureResponse(this FutureEntrustQueryResponse obj, FutureEntrustQueryResponse response)
        {
            obj.BusinessAmount = response.BusinessAmount;
            obj.BusinessBalance = response.BusinessBalance;
            obj.BusinessPrice = response.BusinessPrice;
            obj.CancleInfo = response.CancleInfo;
            obj.ContractCode = response.ContractCode;
            obj.EntrustAmount = response.EntrustAmount;
            obj.EntrustBS = response.EntrustBS;
            obj.EntrustNo = response.EntrustNo;
            obj.EntrustPrice = response.EntrustPrice;
            obj.EntrustStatus = response.EntrustStatus;
            obj.EntrustSubmitStatus = response.EntrustSubmitStatus;
            obj.EntrustTime = response.EntrustTime;
            obj.ExchangeType = response.ExchangeType;
            obj.FrontId = response.FrontId;
            obj.FuturesDirection = response.FuturesDirection;
            obj.OrderRef = response.OrderRef;
            obj.SessionId = response.SessionId;
        }

        /// <summary>
        /// Builds a query-shaped record from a just-submitted order. The identity fields that
        /// GetFutureKey uses (FrontId, SessionId, OrderRef) come from the response. Contract,
        /// amount, direction, exchange and price come from the request. The response's ErrorInfo
        /// fills both CancleInfo and ErrorInfo. Status and fill fields stay at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        //futureresponse => queryresponse
        public static FutureEntrustQueryResponse ConvertFutureResponse(FutureEntrustResponse response, FutureEntrustRequest request)
        {
            return new FutureEntrustQueryResponse()
            {
                CancleInfo = response.ErrorInfo,
                ContractCode = request.ContractCode,
                EntrustAmount = request.EntrustAmount,
                EntrustBS = request.EntrustBS,
                ExchangeType = request.ExchangeType,
                FrontId = response.FrontId,
                HasError = response.HasError,
                SessionId = response.SessionId,
                OrderRef = response.OrderRef,
                FuturesDirection = request.FuturesDirection,
                EntrustPrice = request.EntrustPrice,
                ErrorInfo = response.ErrorInfo
            };
        }

        /// <summary>
        /// Merges an option submit result with its request. Numbers, direction, batch and error
        /// state come from the response. The open/close flag, contract code and exchange, which the
        /// response is not read for, come from the request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OptionEntrustItem ConvertStockOptionResponse(StockOptionEntrustResponse response, StockOptionEntrustRequest request)
        {
            return new OptionEntrustItem()
            {
                EntrustAmount = response.EntrustAmount,
                BatchNo = response.BatchNo,
                EntrustBS = response.EntrustBS,
                EntrustNo = response.EntrustNo,
                ErrorInfo = response.ErrorInfo,
                HasError = response.HasError,
                EntrustOC = request.EntrustOC,
                ContractCode = request.ContractCode,
                ExchangeType = request.ExchangeType
            };
        }

        /// <summary>
        ///克隆一个response至对象中去
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="response"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloneStockResponse(this StockEntrustQueryResponse obj, StockEntrustQueryResponse response)
        {
            // In-place copy for stock records. Only the listed properties are overwritten, and any
            // other property on obj keeps its current value. This differs from StockEntrustClone,
            // which builds a new object and does not copy InitDate.
            obj.BusinessAmount = response.BusinessAmount;
            obj.BusinessBalance = response.BusinessBalance;
            obj.BusinessPrice = response.BusinessPrice;
            obj.BatchNo = response.BatchNo;
            obj.CancelInfo = response.CancelInfo;
            obj.EntrustAmount = response.EntrustAmount;
            obj.EntrustBS = response.EntrustBS;
            obj.EntrustNo = response.EntrustNo;
            obj.EntrustPrice = response.EntrustPrice;
            obj.EntrustStatus = response.EntrustStatus;
            obj.CostPrice = response.CostPrice;
            obj.EntrustTime = response.EntrustTime;
            obj.EntrustDate = response.EntrustDate;
            obj.InitDate = response.InitDate;
            obj.ReportTime = response.ReportTime;
            obj.RequestId = response.RequestId;
            obj.StockCode = response.StockCode;
            obj.StockName = response.StockName;
            obj.WithdrawAmount = response.WithdrawAmount;
        }

        /// <summary>
        /// 获取当前行情快照（股票）是涨停、跌停、normal、停盘
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Common.SecurityStatusEnum SnapshotState(QuoteSnapshot snapshot)
        {
            // The halt-type trading statuses are tested first, so a halted security sitting at a
            // price limit reports Stop. Limit down is then checked before limit up. Index 0 of
            // BidInfos and OfferInfos is read without a count check, so both sides need at least
            // one level for a non-halted snapshot.
            if (snapshot.TradeStatus == TradeStatus.ClosingTrade || snapshot.TradeStatus == TradeStatus.PreHalt || snapshot.TradeStatus == TradeStatus.Halt)
                return Common.SecurityStatusEnum.Stop;

            // Both conditions must hold. If the last price equals DownPrice but buyers are still
            // queued at the first bid level, the result falls through and is not LimitDown. The
            // limit-up test mirrors this on the offer side.
            if ((snapshot.BidInfos[0].Amount == 0 && snapshot.LastPrice == snapshot.DownPrice))
                return Common.SecurityStatusEnum.LimitDown;

            if (snapshot.OfferInfos[0].Amount == 0 && snapshot.LastPrice == snapshot.UpPrice)
                return Common.SecurityStatusEnum.LimitUp;

            return Common.SecurityStatusEnum.Normal;
        }

        /// <summary>
        /// 为普通委托计算委托价格
        /// </summary>
        /// <param name="quoteSnapshot"></param>
        /// <param name="direction"></param>
        /// <param name="handicap"></param>
        /// <param name="offSet">偏移几分</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetEntrustPrice(QuoteSnapshot snapshot, EntrustBS direction, Handicap handicap, int offSet)
        {
            // The integer offset is passed as a tick count in Value mode, together with the tick
            // size from GetMinOffset. The result is then handed by ref to CorrectPrice, which may
            // change it before it is returned.
            var lowLimit = GetMinOffset(snapshot);
            var entrustPrice = QuoteHelper.GetHandicapPrice(
              snapshot
              , handicap
              , direction, OffsetType.Value, offSet, lowLimit);
            QuoteHelper.CorrectPrice(snapshot, ref entrustPrice);
            return entrustPrice;
        }

        /// <summary>
        /// 获取委托价格
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="direction"></param>
        /// <param name="handicap"></param>
        /// <param name="offSet"></param>
        /// <param name="offsetType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetEntrustPrice(QuoteSnapshot snapshot, EntrustBS direction, Handicap handicap, double offSet,OffsetType offsetType)
        {
            var lowLimit = GetMinOffset(snapshot);
            var entrustPrice = 0.0;

            // Percent mode turns the offset into a tick count before the call. With LastPrice 10,
            // offSet 0.02 and tick 0.01, this gives 10 × 0.02 / 0.01 = 20 ticks. The count stays a
            // double here, unlike the CommissionType overload, which truncates it.
            if (OffsetType.Percent == offsetType)
            {
                // price_offSet converts the percent into ticks and is passed with
                // OffsetType.Value.
                var price_offSet = ((double)snapshot.LastPrice * offSet) / lowLimit;

                entrustPrice = QuoteHelper.GetHandicapPrice(
                    snapshot
                    , handicap
                    , direction, OffsetType.Value,price_offSet, lowLimit);

            }
            else
            {
                // Value mode passes offSet through unchanged as the tick count.
                entrustPrice = QuoteHelper.GetHandicapPrice(
                                     snapshot
                                     , handicap
                                     , direction, OffsetType.Value, offSet, lowLimit);
            }
            QuoteHelper.CorrectPrice(snapshot, ref entrustPrice);
            return entrustPrice;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetEntrustPrice(QuoteSnapshot snapshot, EntrustBS direction, CommissionType handicap, double offSet, OffsetType offsetType)
        {
            // Converts the offset to a whole tick count and delegates to the int overload. Neither
            // path calls CorrectPrice, so the result is not adjusted the way the Handicap
            // overloads adjust theirs.
            var lowLimit = GetMinOffset(snapshot);
            double entrustPrice = 0.0;

            if (OffsetType.Percent == offsetType)
            {
                // Same percent-to-ticks conversion as above. The (int) cast then truncates toward
                // zero, so 2.9 ticks becomes 2 and -2.9 becomes -2.
                var price_offSet = ((double)snapshot.LastPrice * offSet) / lowLimit;

                int worker = (int)price_offSet;
                return GetEntrustPrice(snapshot, direction, handicap, worker);
            }

            return GetEntrustPrice(snapshot, direction, handicap, (int)offSet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetEntrustPrice(QuoteSnapshot snapshot, EntrustBS direction, CommissionType handicap, int offSet)
        {
            // Maps a commission type and direction onto a book level. Counter types use the
            // opposite side, so a buy prices off the sell levels. Self types use the own side.
            // Every other type, LatestPrice included, uses the last price. This matches
            // GetHandicpByEntrustBs, and the QuoteHelper result is returned as is.
            double lowLimit = GetMinOffset(snapshot);
            if (EntrustBS.Buy == direction)
            {
                switch (handicap)
                {
                    case CommissionType.CounterFirstPrice://卖一价
                        return QuoteHelper.GetHandicapPrice(
                           snapshot
                           , Handicap.SellPrice1
                           , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.CounterSecondPrice://卖二价

                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.SellPrice2
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.CounterThreePrice://卖三价
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.SellPrice3
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfFirstPrice://买一
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.BuyPrice1
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfSecondPrice:
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.BuyPrice2
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfThreePrice:
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.BuyPrice3
                          , direction, OffsetType.Value, offSet, lowLimit);
                    default:
                        return QuoteHelper.GetHandicapPrice(
                         snapshot
                         , Handicap.LastPrice
                         , direction, OffsetType.Value, offSet, lowLimit);

                }
            }
            else
            {
                // Any direction other than Buy takes this branch, where Counter types read bid
                // levels and Self types read offer levels.
                switch (handicap)
                {
                    case CommissionType.CounterFirstPrice://买一价
                        return QuoteHelper.GetHandicapPrice(
                           snapshot
                           , Handicap.BuyPrice1
                           , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.CounterSecondPrice://买二价

                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.BuyPrice2
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.CounterThreePrice://买三价
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.BuyPrice3
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfFirstPrice://卖一
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.SellPrice1
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfSecondPrice:
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.SellPrice2
                          , direction, OffsetType.Value, offSet, lowLimit);
                    case CommissionType.SelfThreePrice:
                        return QuoteHelper.GetHandicapPrice(
                          snapshot
                          , Handicap.SellPrice3
                          , direction, OffsetType.Value, offSet, lowLimit);
                    default:
                        return QuoteHelper.GetHandicapPrice(
                         snapshot
                         , Handicap.LastPrice
                         , direction, OffsetType.Value, offSet, lowLimit);

                }
            }

        }

        /// <summary>
        /// Only the three futures choices have a counterpart. Any other value maps to LastPrice, as
        /// does an unmatched switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Handicap ConvertFutureHandicap(FutureHandicap handicap)
        {
            switch (handicap)
            {
                case FutureHandicap.LastPrice:
                    return Handicap.LastPrice;
                case FutureHandicap.SellPrice1:
                    return Handicap.SellPrice1;
                case FutureHandicap.BuyPrice1:
                    return Handicap.BuyPrice1;
            }

            return Handicap.LastPrice;
        }

        /// <summary>
        /// Counter types flip the side by direction, and Self types keep it. The Counter arm tests
        /// bs == Buy while the Self arm tests bs == Sell. A direction that is neither Buy nor Sell
        /// therefore lands on the bid side in both arms. LatestPrice and unknown types give
        /// LastPrice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Handicap GetHandicpByEntrustBs(CommissionType commissionType, EntrustBS bs)
        {
            switch (commissionType)
            {
                case CommissionType.CounterFirstPrice:
                    return bs == EntrustBS.Buy ? Handicap.SellPrice1 : Handicap.BuyPrice1;
                case CommissionType.CounterSecondPrice:
                    return bs == EntrustBS.Buy ? Handicap.SellPrice2 : Handicap.BuyPrice2;
                case CommissionType.CounterThreePrice:
                    return bs == EntrustBS.Buy ? Handicap.SellPrice3 : Handicap.BuyPrice3;
                case CommissionType.LatestPrice:
                    return Handicap.LastPrice;
                case CommissionType.SelfFirstPrice:
                    return bs == EntrustBS.Sell ? Handicap.SellPrice1 : Handicap.BuyPrice1;
                case CommissionType.SelfSecondPrice:
                    return bs == EntrustBS.Sell ? Handicap.SellPrice2 : Handicap.BuyPrice2;
                case CommissionType.SelfThreePrice:
                    return bs == EntrustBS.Sell ? Handicap.SellPrice3 : Handicap.BuyPrice3;
                default:
                    return Handicap.LastPrice;
            }
        }

        /// <summary>
        /// 获取某品种的最小委托价格
        /// </summary>
        /// <param name="shot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetMinOffset(QuoteSnapshot shot)
        {
            // Substring tests run in order and match anywhere in MarketCode, so a code containing
            // both "5" and "300" returns 0.2. No branch returns zero, so the percent-to-tick
            // divisions in GetEntrustPrice always have a non-zero divisor.
            if (shot.MarketCode.Contains("5")) return 0.2;
            if (shot.MarketCode.Contains("300")) return 0.001;
            return 0.01;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFutuEntrustFinished(FutureEntrustQueryResponse response)
        {
            // A null response returns false. Dealed, PartWithDrawed and WithDrawed also return
            // false, and every other status returns true, including statuses not named here.
            if (response == null)
                return false;

            switch (response.EntrustStatus)
            {
                case EntrustStatus.Dealed:
                    return false;
                case EntrustStatus.PartWithDrawed:
                    return false;
                case EntrustStatus.WithDrawed:
                    return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsStockOnTrading(StockEntrustQueryResponse response)
        {
            // Null, the two withdrawn states, Dealed and Invalid all return false. Pending,
            // committed and partly filled orders, and any unlisted status, return true.
            if (response == null)
                return false;

            switch (response.EntrustStatus)
            {
                case EntrustStatus.PartWithDrawed:
                    return false;
                case EntrustStatus.WithDrawed:
                    return false;
                case EntrustStatus.Dealed:
                    return false;
                case EntrustStatus.Invalid:
                    return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsStockOnTrading(EntrustStatus response)
        {
            // Applies the same rule as the overload above, but to a bare status value. Both case
            // lists must be kept identical so the two overloads agree.
            switch (response)
            {
                case EntrustStatus.PartWithDrawed:
                    return false;
                case EntrustStatus.WithDrawed:
                    return false;
                case EntrustStatus.Dealed:
                    return false;
                case EntrustStatus.Invalid:
                    return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanRedeem(QueryResponse response)
        {
            // Only the two withdrawn states qualify. A fully dealt or Invalid order returns false.
            if (response.EntrustStatus == EntrustStatus.WithDrawed || response.EntrustStatus == EntrustStatus.PartWithDrawed)
            {
                return true;
            }
            return false;
        }

        #region response克隆方法
        /// <summary>
        /// Creates a new object with the same field set as CloneFutureResponse plus EntrustDate.
        /// HasError and ErrorInfo stay at their defaults on the copy. Reference-typed values such
        /// as strings are shared, not duplicated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FutureEntrustQueryResponse FutureEntrustClone(FutureEntrustQueryResponse response)
        {
            return new FutureEntrustQueryResponse()
            {
                BusinessAmount = response.BusinessAmount,
                BusinessBalance = response.BusinessBalance,
                BusinessPrice = response.BusinessPrice,
                CancleInfo = response.CancleInfo,
                ContractCode = response.ContractCode,
                EntrustAmount = response.EntrustAmount,
                EntrustBS = response.EntrustBS,
                EntrustDate = response.EntrustDate,
                EntrustNo = response.EntrustNo,
                EntrustPrice = response.EntrustPrice,
                EntrustStatus = response.EntrustStatus,
                EntrustSubmitStatus = response.EntrustSubmitStatus,
                EntrustTime = response.EntrustTime,
                ExchangeType = response.ExchangeType,
                FrontId = response.FrontId,
                FuturesDirection = response.FuturesDirection,
                OrderRef = response.OrderRef,
                SessionId = response.SessionId,
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StockEntrustQueryResponse StockEntrustClone(StockEntrustQueryResponse entrust)

        {
            // Creates a new object holding the same fields that CloneStockResponse copies, except
            // InitDate, which stays at its default.
            return new StockEntrustQueryResponse()
            {
                BatchNo = entrust.BatchNo,
                EntrustNo = entrust.EntrustNo,
                StockCode = entrust.StockCode,
                StockName = entrust.StockName,
                EntrustBS = entrust.EntrustBS,
                EntrustPrice = entrust.EntrustPrice,
                EntrustAmount = entrust.EntrustAmount,
                BusinessAmount = entrust.BusinessAmount,
                BusinessPrice = entrust.BusinessPrice,
                BusinessBalance = entrust.BusinessBalance,
                ReportTime = entrust.ReportTime,
                EntrustStatus = entrust.EntrustStatus,
                EntrustTime = entrust.EntrustTime,
                EntrustDate = entrust.EntrustDate,
                CancelInfo = entrust.CancelInfo,
                CostPrice = entrust.CostPrice,
                RequestId = entrust.RequestId,
                WithdrawAmount = entrust.WithdrawAmount,
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StockEntrustQueryResponse ConvertStockResponse(StockEntrustResponse response)
        {
            // Turns a submit response into a query record with nothing filled yet. BusinessAmount
            // is set to 0 explicitly. EntrustStatus, business price and balance are not set.
            return new StockEntrustQueryResponse()
            {
                BatchNo = response.BatchNo,
                BusinessAmount = 0,
                EntrustBS = response.EntrustBS,
                EntrustDate = response.EntrustDate,
                EntrustAmount = response.EntrustAmount,
                EntrustNo = response.EntrustNo,
                EntrustPrice = response.EntrustPrice,
                EntrustTime = response.EntrustTime,
                StockCode = response.StockCode,
                StockName = response.StockName
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StockEntrustResponse ConvertToStockResponse(StockEntrustQueryResponse response)
        {
            // The reverse direction keeps only the order's identity, price, amount and timing.
            // Fill amounts and status are dropped.
            return new StockEntrustResponse()
            {
                BatchNo = response.BatchNo,
                EntrustBS = response.EntrustBS,
                EntrustDate = response.EntrustDate,
                EntrustNo = response.EntrustNo,
                EntrustPrice = response.EntrustPrice,
                EntrustTime = response.EntrustTime,
                StockCode = response.StockCode,
                StockName = response.StockName,
                EntrustAmount = response.EntrustAmount
            };
        }
        #endregion

        /// <summary>
        /// 涨跌停状态下可以进行委托
        /// </summary>
        /// <param name="limitMode"></param>
        /// <param name="entrustBS"></param>
        /// <param name="shot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanEntrust(LimitHandleMode limitMode, EntrustBS entrustBS, QuoteSnapshot shot)
        {
            // None always allows the order. Every other mode asks SnapshotState, so it carries
            // that method's need for a first bid and offer level. A Stop (halt) status is blocked
            // by no mode here, because only LimitUp and LimitDown are ever denied. An unknown mode
            // also returns true.
            switch (limitMode)
            {
                case LimitHandleMode.None:
                    return true;
                // Stop denies both directions whenever the security is at either limit.
                case LimitHandleMode.Stop:
                    var securityStatus = SnapshotState(shot);
                    return !(securityStatus == Common.SecurityStatusEnum.LimitUp || securityStatus == Common.SecurityStatusEnum.LimitDown);
                case LimitHandleMode.Reversal://多头涨停不能买入，空头跌停不能卖出
                    var reversalState = SnapshotState(shot);
                    if (reversalState == Common.SecurityStatusEnum.LimitUp)
                    {
                        if (entrustBS == EntrustBS.Buy)
                        {
                            return false;
                        }
                    }
                    else if (reversalState == Common.SecurityStatusEnum.LimitDown)
                    {
                        if (EntrustBS.Sell == entrustBS)
                        {
                            return false;
                        }
                    }
                    return true;
                // The reverse of Reversal: at limit up a sell is refused, and at limit down a buy
                // is refused.
                case LimitHandleMode.Syntropy://简言之跌停板不能买入，涨停板不能卖出
                    var syntropyState = SnapshotState(shot);
                    if (syntropyState == Common.SecurityStatusEnum.LimitUp)
                    {
                        if (EntrustBS.Sell == entrustBS)
                        {
                            return false;
                        }
                    }
                    else if (syntropyState == Common.SecurityStatusEnum.LimitDown)
                    {
                        if (entrustBS == EntrustBS.Buy)
                        {
                            return false;
                        }
                    }
                    return true;

            }
            return true;
        }

        /// <summary>
        /// 获取对价下的数量
        /// </summary>
        /// <param name="type"></param>
        /// <param name="shot"></param>
        /// <param name="entrustBS"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetTotalHandicapAmout(CommissionType type, QuoteSnapshot shot, EntrustBS entrustBS)
        {
            // Returns cumulative depth in shares. Each level's lot count is multiplied by 100 and
            // summed from level one down to the chosen level by recursion. With offers of 5, 3 and
            // 2 lots, a buy at CounterThreePrice gives 200 + 300 + 500 = 1000. Levels 0 to 2 are
            // indexed without a count check.
            switch (type)
            {
                case CommissionType.CounterFirstPrice:
                    return entrustBS == EntrustBS.Buy ? shot.OfferInfos[0].Amount * 100 : shot.BidInfos[0].Amount * 100;
                case CommissionType.CounterSecondPrice:
                    return entrustBS == EntrustBS.Buy ? shot.OfferInfos[1].Amount * 100 + GetTotalHandicapAmout(CommissionType.CounterFirstPrice, shot, entrustBS) : shot.BidInfos[1].Amount * 100 + GetTotalHandicapAmout(CommissionType.CounterFirstPrice, shot, entrustBS);
                case CommissionType.CounterThreePrice:
                    return entrustBS == EntrustBS.Buy ? shot.OfferInfos[2].Amount * 100 + GetTotalHandicapAmout(CommissionType.CounterSecondPrice, shot, entrustBS) : shot.BidInfos[2].Amount * 100 + GetTotalHandicapAmout(CommissionType.CounterSecondPrice, shot, entrustBS);
                case CommissionType.LatestPrice:
                    // When the last trade sits on the best counter price, the depth of that first
                    // level is returned. Otherwise the call goes to SelfFirstPrice, which has no
                    // case and so comes back as int.MaxValue, meaning no depth limit.
                    if (entrustBS == EntrustBS.Buy && shot.LastPrice == shot.OfferInfos[0].Price)
                    {
                        return GetTotalHandicapAmout(CommissionType.CounterFirstPrice, shot, entrustBS);
                    }
                    else if (entrustBS == EntrustBS.Sell && shot.LastPrice == shot.BidInfos[0].Price)
                    {
                        return GetTotalHandicapAmout(CommissionType.CounterFirstPrice, shot, entrustBS);
                    }
                    else
                    {
                        return GetTotalHandicapAmout(CommissionType.SelfFirstPrice, shot, entrustBS);
                    }
                default:
                    // Self types and unknown types return int.MaxValue, widened to long, so
                    // callers never cap the amount on them.
                    return int.MaxValue;
            }
        }

        /// <summary>
        /// 根据盘口信息合计价格
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="amount"></param>
        /// <param name="snapshot"></param>
        /// <param name="HandicapList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetBalanceByHandicap(EntrustBS entrustBS, int amount, QuoteSnapshot snapshot, List<double> HandicapList = null, double offset = 0, int mutiplier = 100)
        {
            // Estimates the total cost of filling amount against the opposite side of the book.
            // The MarketCode text before the first '.' is looked up in QuoteHelper.FuturesFilter.
            // For a match, each book unit counts as one. Otherwise each unit counts as mutiplier,
            // default 100.
            int orderAmountMultiplier = 0;
            //如果剥下来的是期货,还原盘口信息为#手
            if (QuoteHelper.FuturesFilter.Contains(snapshot.MarketCode.Split(new char[] { '.' })[0])) orderAmountMultiplier = 1;
            else orderAmountMultiplier = mutiplier;

            //总报单金额
            double totalDealBalance = 0;
            //取提供下来的盘口信息，买则取卖盘，卖则取买盘
            List<BidOfferInfo> orderList = new List<BidOfferInfo>();

            // A buy consumes offers and a sell consumes bids. The list is the snapshot's own, not
            // a copy.
            if (entrustBS == EntrustBS.Buy)// 买入找卖盘
            {
                orderList = snapshot.OfferInfos;
            }
            else//卖出找买盘
            {
                orderList = snapshot.BidInfos;
            }

            //如果涨停,买不入
            if (entrustBS == EntrustBS.Buy)
            {
                // At a limit with the first level empty, the whole amount is priced at the limit
                // price without walking the book. Index 0 is read without a count check, so the
                // side needs at least one level.
                if (orderList[0].Amount == 0 && snapshot.LastPrice == snapshot.UpPrice)
                {
                    totalDealBalance = amount * (double)snapshot.UpPrice;
                    return totalDealBalance;
                }
            }
            //如果跌停,卖不出
            else
            {
                if (orderList[0].Amount == 0 && snapshot.LastPrice == snapshot.DownPrice)
                {
                    totalDealBalance = amount * (double)snapshot.DownPrice;
                    return totalDealBalance;
                }
            }

            // price starts at LastPrice. If the first level already has price 0, any unfilled
            // remainder is priced from the last trade.
            int amountToMeet = amount;
            decimal price = (decimal)snapshot.LastPrice;
            int handicapCount = 0;
            foreach (BidOfferInfo order in orderList)
            {
                // A zero price marks the end of the filled levels, so the walk stops there even if
                // later entries exist.
                if (order.Price == 0)
                    break;

                if (amountToMeet == 0) break;
                price = order.Price;
                double handicapMultiplier = 1;//盘口系数
                //盘口系数带入
                if (HandicapList != null && HandicapList.Count - 1 >= handicapCount)
                {
                    // A coefficient applies only while HandicapList still has an entry for this
                    // level. Deeper levels use 1. With list [0.5], a first level of 5 lots counts
                    // as 5 × 100 × 0.5 = 250 shares.
                    handicapMultiplier = HandicapList[handicapCount];
                    handicapCount += 1;
                }
                // 本次盘口的熟料
                int currentAmount = (order.Amount * orderAmountMultiplier * handicapMultiplier < amountToMeet ? (int)(order.Amount * orderAmountMultiplier * handicapMultiplier) : amountToMeet);
                // The capacity of a level is units × multiplier × coefficient, truncated to int.
                // The smaller of that capacity and the remaining need is taken, so amountToMeet
                // never goes below zero.
                amountToMeet -= currentAmount;
                //1.累加金额 委托价*委托量
                totalDealBalance += (double)order.Price * currentAmount;
            }



            // Any remainder is priced at the last level reached, moved by offset percent (offset 1
            // means 1%). The result is rounded to 2 decimals and clamped to DownPrice for sells
            // and UpPrice for buys. For example, buying 1000 against 10.00×5 and 10.01×3 with
            // offset 1 and UpPrice 11 gives 5000 + 3003 + 200 × 10.11 = 10025.
            if (amountToMeet == 0)
            {
                return totalDealBalance;
            }
            else
            {
                if (entrustBS == EntrustBS.Sell)
                    price = Math.Round(Math.Max(snapshot.DownPrice, price * (decimal)(1 - offset / 100)), 2);
                else
                    price = Math.Round(Math.Min(snapshot.UpPrice, price * (decimal)(1 + offset / 100)), 2);

                totalDealBalance += (double)(price * amountToMeet);
            }
            return totalDealBalance;
        }

        /// <summary>
        /// 根据盘口信息合计价格
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="amount"></param>
        /// <param name="snapshot"></param>
        /// <param name="HandicapList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetHandicapPrice(EntrustBS entrustBS, int amount, QuoteSnapshot snapshot, List<double> HandicapList = null, double offset = 0)
        {
            //取提供下来的盘口信息，买则取卖盘，卖则取买盘
            List<BidOfferInfo> orderList = new List<BidOfferInfo>();
            // Returns the marginal price, meaning the price of the deepest level needed to fill
            // amount, not a total. Every book unit counts as a fixed 100 shares, with no futures
            // check, unlike GetBalanceByHandicap.
            int mutiplier = 100;
            if (entrustBS == EntrustBS.Buy)// 买入找卖盘
            {
                orderList = snapshot.OfferInfos;
            }
            else//卖出找买盘
            {
                orderList = snapshot.BidInfos;
            }

            //如果涨停,买不入
            if (entrustBS == EntrustBS.Buy)
            {
                // At a limit with an empty first level, the limit price itself is returned. Index
                // 0 is read without a count check.
                if (orderList[0].Amount == 0 && snapshot.LastPrice == snapshot.UpPrice)
                {
                    return (double)snapshot.UpPrice;
                }
            }
            //如果跌停,卖不出
            else
            {
                if (orderList[0].Amount == 0 && snapshot.LastPrice == snapshot.DownPrice)
                {
                    return (double)snapshot.DownPrice;
                }
            }

            int amountToMeet = amount;
            decimal price = (decimal)snapshot.LastPrice;
            int handicapCount = 0;
            foreach (BidOfferInfo order in orderList)
            {
                // A zero price ends the walk, as in GetBalanceByHandicap.
                if (order.Price == 0)
                    break;

                if (amountToMeet == 0) break;
                price = order.Price;
                double handicapMultiplier = 1;//盘口系数
                //盘口系数带入
                if (HandicapList != null && HandicapList.Count - 1 >= handicapCount)
                {
                    // Coefficients apply level by level until HandicapList runs out, after which 1
                    // is used.
                    handicapMultiplier = HandicapList[handicapCount];
                    handicapCount += 1;
                }
                // 本次盘口的熟料
                int currentAmount = (order.Amount * mutiplier * handicapMultiplier < amountToMeet ? (int)(order.Amount * mutiplier * handicapMultiplier) : amountToMeet);
                // Only quantities are tracked here. After the loop, price holds the last level
                // visited.
                amountToMeet -= currentAmount;
            }

            // Buying 600 against offers 10.00×5 and 10.01×3 uses up the first level and 100 shares
            // of the second, so this returns 10.01.
            if (amountToMeet == 0)
            {
                return (double)price;
            }
            else
            {
                // Here offset is applied as a plain fraction, so 0.01 means 1%, and it is not
                // rounded. GetBalanceByHandicap divides offset by 100 and rounds instead. With
                // 10.01 and offset 0.01, a buy gives 10.1101, capped at UpPrice.
                if (entrustBS == EntrustBS.Sell)
                    price = Math.Max(snapshot.DownPrice, price * (decimal)(1 - offset));
                else
                    price = Math.Min(snapshot.UpPrice, price * (decimal)(1 + offset));

                return (double)price;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanResponseReplace(StockEntrustQueryResponse before, StockEntrustQueryResponse after)
        {
            // A stored response with no value is always replaced. A missing new response never
            // replaces one. Otherwise the status rank and BusinessAmount must not decrease.
            // Replacing PartDealed (rank 5) with Comitted (rank 2) is refused, while the same
            // status with a larger filled amount is accepted.
            if (before == null)
                return true;
            if (after == null) return false;
            var beforeStatus = GetStockStatusLevel(before);
            var afterStatus = GetStockStatusLevel(after);

            //状态变化节点是否顺序
            if (beforeStatus > afterStatus)
                return false;

            //成交量的节点是否顺序:未成交到部成交到全部成交
            if (before.BusinessAmount > after.BusinessAmount)
                return false;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStockStatusLevel(QueryResponse response)
        {
            // Ranks order progress for CanResponseReplace. No status maps to 4. PartDealed and
            // PartDealWaitWithDraw share rank 5. The four end states share rank 6, so moving
            // between them is allowed. Any unlisted status also ranks 5.
            switch (response.EntrustStatus)
            {
                case EntrustStatus.UnCommit:
                    return 0;
                case EntrustStatus.WaitCommit:
                    return 1;
                case EntrustStatus.Comitted:
                    return 2;
                case EntrustStatus.ComittedAndWaitWithDraw:
                    return 3;
                case EntrustStatus.PartDealWaitWithDraw:
                    return 5;
                case EntrustStatus.PartWithDrawed:
                    return 6;
                case EntrustStatus.WithDrawed:
                    return 6;
                case EntrustStatus.PartDealed:
                    return 5;
                case EntrustStatus.Dealed:
                    return 6;
                case EntrustStatus.Invalid:
                    return 6;
            }
            return 5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EntrustBS GetFutureImpactHoldDirection(FutureEntrustQueryResponse response)
        {
            // The result is Sell when a Buy entrust carries a FuturesDirection other than Buy, or
            // when a Sell entrust carries FuturesDirection Buy. Every other combination keeps Buy.
            EntrustBS hold = EntrustBS.Buy;
            if ((response.EntrustBS == EntrustBS.Buy && response.FuturesDirection != FuturesDirection.Buy) ||
                (response.EntrustBS == EntrustBS.Sell && response.FuturesDirection == FuturesDirection.Buy)
                )
            {
                hold = EntrustBS.Sell;
            }

            return hold;
        }

        /// <summary>
        /// 通过反射深拷贝对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="temp"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Clone<T>(T temp) where T : class
        {
            // Builds the copy from the runtime type, which needs a public parameterless
            // constructor. Source and result properties are paired by index, because both arrays
            // come from the same runtime type. Properties marked CloneIgnore are skipped. Every
            // value goes through GetValue, which recurses into lists and nested objects.
            try
            {
                object ResultValue = new object();
                ResultValue = Activator.CreateInstance(temp.GetType());
                if (temp.GetType().IsValueType)
                {
                    return temp;
                }
                else
                {
                    PropertyInfo[] oProperties = temp.GetType().GetProperties();
                    PropertyInfo[] ResultProperties = ResultValue.GetType().GetProperties();
                    for (int i = 0; i < oProperties.Length; i++)
                    {
                        // A skipped property keeps whatever the new instance's constructor set.
                        if (oProperties[i].GetCustomAttributes(typeof(CloneIgnore), false).Length == 0)
                        {
                            object oValue = GetValue(oProperties[i].GetValue(temp, null), oProperties[i].PropertyType);
                            // Null results are not written, so the copy keeps its constructor
                            // default for those properties.
                            if (oValue != null)
                            {
                                ResultProperties[i].SetValue(ResultValue, oValue, null);
                            }
                        }
                    }
                    return ResultValue as T;
                }
            }
            catch
            {
                // Any exception raised inside this call, from an unconstructible type to a
                // property without a setter, discards the partial copy and returns null. An
                // exception from nested GetValue work also ends here.
                return default(T);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetValue(object Obj, Type PropertyType)
        {
            // A DBNull value becomes null, which the calling Clone then skips.
            if (Obj == DBNull.Value)
            {
                Obj = null;
            }
            else if (PropertyType != typeof(object) && Type.GetTypeCode(PropertyType) == TypeCode.Object)
            {
                // Types with TypeCode.Object, except object itself, are either list-like or nested
                // objects. Primitives, strings, decimals and DateTime take the ChangeType branch
                // below.
                if ((PropertyType.GetInterface("IList") != null))
                {
                    System.Collections.IList oList = Obj as System.Collections.IList;
                    // A null or empty list is returned as the original reference, so the clone
                    // shares that same list instance with the source.
                    if (oList != null && oList.Count != 0)
                    {
                        // Creates a new list of the same runtime type, which needs a parameterless
                        // constructor. An array has none, so an array-typed property makes the
                        // enclosing Clone call return null.
                        System.Collections.IList Results = Activator.CreateInstance(oList.GetType()) as System.Collections.IList;
                        foreach (var item in oList)
                        {
                            // Each element is copied by its own runtime type, and null elements
                            // stay null in the new list.
                            object oV = item == null ? null : GetValue(item, item.GetType());
                            Results.Add(oV);
                        }
                        Obj = Results;
                    }
                }
                else
                {
                    // Nested objects are cloned by recursion. A failure at that level returns
                    // null, and the property is then left unset rather than failing the outer
                    // clone.
                    Obj = ArbitrageHelper.Clone<object>(Obj);
                }
            }
            else
            {
                // Converts the value to the declared property type.
                Obj = Convert.ChangeType(Obj, PropertyType);
            }
            return Obj;
        }


        /// <summary>
        /// 自动复制，子类复制父类字段
        /// </summary>
        /// <typeparam name="TParent"></typeparam>
        /// <typeparam name="TChild"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TChild AutoCopy<TParent, TChild>(TParent parent) where TChild : TParent, new()
        {
            // Copies each public property on TParent, inherited ones included, that is both
            // readable and writable into a new TChild. Values are assigned as they are, so nested
            // objects and lists end up shared between parent and child. Properties that exist only
            // on TChild keep their defaults.
            TChild child = new TChild();

            foreach (var propertyInfo in typeof(TParent).GetProperties())
            {
                if (!propertyInfo.CanRead || !propertyInfo.CanWrite)
                    continue;

                propertyInfo.SetValue(child, propertyInfo.GetValue(parent, null), null);
            }

            return child;
        }
    }
}
