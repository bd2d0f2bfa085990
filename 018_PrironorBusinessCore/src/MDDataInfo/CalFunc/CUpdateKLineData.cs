/*
 * Converts quote-server candle responses and live snapshots into KLineInfo bars held by the
 * KLineBaseInfo that KLineDataService returns for an exchange, code and period. Intraday and daily
 * responses are copied bar by bar. Each bar goes to the current-day list or to history, depending
 * on whether its date matches the service's current or trading date. UpdateKLineData_Rtn folds one
 * snapshot tick into the last current bar or opens a new one, then rewrites the day summary.
 */
using System;
using System.Collections.Generic;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.MDDataInfo.Service;

namespace Prironor.Business.Core.MDDataInfo.CalFunc
{
    public class CUpdateKLineData
    {
        /// <summary>
        /// Stores one intraday response whose RequestID carries the trading date. It returns true
        /// only when that RequestID is not yet in HisData, which is when an empty entry is created.
        /// It returns false for null input, a zero RequestID or a repeated RequestID.
        /// </summary>
        public static bool UpdateKLineData(RspKLines obj)
        {
            if (obj == null || obj.RequestID==0)
            {
                return false;
            }
            bool ret = false;
            KLinesType kType = (KLinesType)obj.CandlePeriod;
            string ExchangeType = Util.H5TypeToSelf(obj.ExchangeType);
            KLineBaseInfo baseinfo = KLineDataService.GetInstance().GetKBaseInfo(ExchangeType, obj.Code,kType,true);
            if (!baseinfo.HisData.ContainsKey(obj.RequestID))
            {
                baseinfo.HisData[obj.RequestID] = new List<KLineInfo>();
                ret = true;
            }
            foreach (var item in obj.Candle)
            {
                KLineInfo info = new KLineInfo();
                info.ExchangeType = obj.ExchangeType;
                info.Code = obj.Code;
                info.TradingDate = (uint)obj.RequestID;
                info.Date = item.Date;
                // MinTime is scaled by 100 before conversion and one minute is taken off, so each
                // stored Time lies one minute before the candle's own stamp.
                info.Time =(uint) Util.TimeToInt(Util.IntToDateTime((int)item.Date, (int)item.MinTime * 100).AddMinutes(-1));
                info.OpenPx = item.OpenPx;
                info.HighPx = item.HighPx;
                info.LowPx = item.LowPx;
                info.ClosePx = item.ClosePx;
                info.BusinessAmount = item.BusinessAmount;
                info.BusinessBalance = item.BusinessBalance;
                // Bars of the current date update the live list; all others go to history.
                if (info.TradingDate == KLineDataService.GetInstance().GetCurrDate())
                {
                    baseinfo.UpdateCurrKLine(info);
                }
                else
                {
                    baseinfo.UpdateHisKLine(info);
                }
            }
            return ret;
        }

        /// <summary>
        /// Stores daily candles, with Time fixed at 0 and TradingDate equal to the candle date.
        /// Here bars are matched against the service's trading date rather than its current date,
        /// and matching bars update the current daily bar.
        /// </summary>
        public static void UpdateDateKLineData(ReqKLinesField req,RspKLines obj)
        {
            string ExchangeType = Util.H5TypeToSelf(obj.ExchangeType);
            KLineBaseInfo baseinfo = KLineDataService.GetInstance().GetKBaseInfo(ExchangeType, obj.Code,req.KLineType, true);
            if (obj.Candle.Count > 0)
            {
                var item = obj.Candle[0];
                DateTime time = Util.IntToDate((int)req.BeginDate);
                // If the first returned candle is more than 20 days after the requested BeginDate,
                // IsEndQryDateData is set. For example, BeginDate 1 March with a first candle on
                // 25 March is 24 days apart and sets it.
                if ((Util.IntToDate((int)item.Date) - time).TotalDays > 20)
                {
                    baseinfo.IsEndQryDateData = true;
                }
            }
            foreach (var item in obj.Candle)
            {
                KLineInfo info = new KLineInfo();
                info.ExchangeType = obj.ExchangeType;
                info.Code = obj.Code;
                info.TradingDate = item.Date;
                info.Date = item.Date;
                info.Time = 0;
                info.OpenPx = item.OpenPx;
                info.HighPx = item.HighPx;
                info.LowPx = item.LowPx;
                info.ClosePx = item.ClosePx;
                info.BusinessAmount = item.BusinessAmount;
                info.BusinessBalance = item.BusinessBalance;
                if (info.Date == KLineDataService.GetInstance().GetTradingDate())
                {
                    baseinfo.UpdateCurrDateKLine(info);
                }
                else
                {
                    baseinfo.UpdateHisDateKLine(info);
                }
            }
        }

        /// <summary>
        /// Merges one snapshot into the current-day bars. It returns -1 for a snapshot older than
        /// the last bar, in which case nothing is changed. It returns 1 when a new bar opens two or
        /// more minutes after the previous one, and 0 otherwise.
        /// </summary>
        public static int UpdateKLineData_Rtn(KLineBaseInfo baseinfo, RspQryHQSnapshot value)
        {
            int retDeYuag = 0;
            if (baseinfo == null || value == null)
            {
                return retDeYuag;
            }
            KLineInfo info = baseinfo.GetLastCurrKLine();
            uint period = 0;
            uint barTime = 0;
            if (baseinfo.kType == KLinesType.Min1)
            {
                period = 60;
                // Drops the last two digits of DataTimestamp / 1000, for example 93527 becomes
                // 93500.
                barTime = value.DataTimestamp / 1000 - value.DataTimestamp / 1000 % 100;
            }
            else if (baseinfo.kType == KLinesType.Min5)
            {
                period = 300;
            }
            else if (baseinfo.kType == KLinesType.Min15)
            {
                period = 900;
            }
            else if (baseinfo.kType == KLinesType.Min30)
            {
                period = 1800;
            }
            else if (baseinfo.kType == KLinesType.Min60)
            {
                period = 3600;
            }
            else if (baseinfo.kType == KLinesType.Sec10)
            {
                period = 10;
                uint secTime = value.DataTimestamp / 1000;
                // Keeps the digits above the last two and floors the last two to a multiple of 10,
                // for example 93527 gives 93500 + 27 / 10 * 10 = 93520.
                barTime = secTime / 100 * 100 + (secTime - secTime / 100 * 100) / period * period;
            }
            // With no bar yet, the first tick opens one using its last price as open, high, low
            // and close.
            if (info == null)
            {
                KLineInfo currInfo = new KLineInfo();
                currInfo.ExchangeType = value.ExchangeType;
                currInfo.Code = value.Code;
                currInfo.TradingDate = (uint)KLineDataService.GetInstance().GetTradingDate();
                currInfo.Date = (uint)KLineDataService.GetInstance().GetCurrDate();
                currInfo.Time = barTime;
                currInfo.OpenPx = value.LastPx;
                currInfo.HighPx = value.LastPx;
                currInfo.LowPx = value.LastPx;  
                currInfo.ClosePx = value.LastPx;
                currInfo.BusinessAmount = value.LastAmount;
                currInfo.DataTimestamp = value.DataTimestamp;
                baseinfo.GetCurrDataList().Add(currInfo);
            }
            else
            {
                // An out-of-order snapshot returns here, before any bar or day data is touched.
                if (info.DataTimestamp > value.DataTimestamp)
                {
                    return -1;
                }
                if (info.Time != barTime)
                {
                    KLineInfo currInfo = new KLineInfo();
                    currInfo.ExchangeType = value.ExchangeType;
                    currInfo.Code = value.Code;
                    currInfo.TradingDate = (uint)KLineDataService.GetInstance().GetTradingDate();
                    currInfo.Date = (uint)KLineDataService.GetInstance().GetCurrDate();
                    currInfo.Time = barTime;
                    currInfo.OpenPx = value.LastPx;
                    currInfo.HighPx = value.LastPx;
                    currInfo.LowPx = value.LastPx;
                    currInfo.ClosePx = value.LastPx;
                    currInfo.BusinessAmount = value.LastAmount;
                    currInfo.DataTimestamp = value.DataTimestamp;
                    baseinfo.GetCurrDataList().Add(currInfo);
                    DateTime currTime = Util.IntToDateTime((int)currInfo.Date, (int)currInfo.Time);
                    DateTime lastTime = Util.IntToDateTime((int)currInfo.Date, (int)info.Time);
                    // TimeSpan.Minutes is the minutes component, not the total. A 3-minute gap
                    // gives 3, but a gap of 1 hour 1 minute gives 1.
                    if ((currTime - lastTime).Minutes >= 2)
                    {
                        retDeYuag = 1;
                    }
                }
                else
                {
                    // Within the same bar, the tick widens the high/low range, moves the close and
                    // adds its amount to the bar volume.
                    if (value.LastPx > info.HighPx)
                    {
                        info.HighPx = value.LastPx;
                    }
                    if (value.LastPx < info.LowPx)
                    {
                        info.LowPx = value.LastPx;
                    }
                    info.ClosePx = value.LastPx;
                    info.BusinessAmount += value.LastAmount;
                    info.DataTimestamp = value.DataTimestamp;
                }
            }
            // The day summary is overwritten from the snapshot's own daily open, high, low and
            // cumulative BusinessAmount, not built from the bars.
            baseinfo.GetCurrData().TradingDate = (uint)KLineDataService.GetInstance().GetTradingDate();
            baseinfo.GetCurrData().Date = (uint)KLineDataService.GetInstance().GetCurrDate();
            baseinfo.GetCurrData().Time = 0;
            baseinfo.GetCurrData().OpenPx = value.OpenPx;
            baseinfo.GetCurrData().HighPx = value.HighPx;
            baseinfo.GetCurrData().LowPx = value.LowPx;
            baseinfo.GetCurrData().ClosePx = value.LastPx;
            baseinfo.GetCurrData().BusinessAmount = value.BusinessAmount;
            return retDeYuag;
        }
    }
}
