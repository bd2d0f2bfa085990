/*
 * Folds incoming quotes into the last bar of a caller-owned bar list, either appending a new bar
 * or widening the current one. CalculateKLineData handles intraday periods: it maps each quote's
 * date and time to a bar key and compares that key with the last bar's Time.
 * CalculateDateKLineData handles daily, weekly, monthly and yearly bars by comparing trading dates
 * instead. Both methods change baseList and the returned bar in place. Both use kFrontInfo as
 * shared state holding the last amount and balance seen, so volume can be added as an increase
 * rather than a full value; the same kFrontInfo must be passed across successive calls for one
 * list.
 */
using Prironor.Business.Core.MDDataInfo.Service;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.MDDataInfo.CalFunc
{
    /// <summary>
    /// Holds no state of its own: both methods are static and work only on the objects passed in.
    /// </summary>
    public class CCalKLineData
    {
        /// <summary>
        /// Returns the bar that obj was merged into or that obj started. baseList must keep its
        /// open bar last, since only baseList.Last() is compared. IsCurrent switches volume
        /// handling from plain addition to adding the increase since kFrontInfo.
        /// </summary>
        public static KLineInfo CalculateKLineData(List<KLineInfo> baseList, KLinesType kType, KLineInfo obj, KLineInfo kFrontInfo, bool IsCurrent = false)
        {
            // Bar length in seconds; any type not listed here, including the daily ones, falls
            // back to 60.
            int num = 0;
            if (kType == KLinesType.EnumMinute1)
            {
                num = 60;
            }
            else if (kType == KLinesType.EnumMinute5)
            {
                num = 300;
            }
            else if (kType == KLinesType.EnumMinute15)
            {
                num = 900;
            }
            else if (kType == KLinesType.EnumMinute30)
            {
                num = 1800;
            }
            else if (kType == KLinesType.EnumHour)
            {
                num = 3600;
            }
            else
            {
                num = 60;
            }
            KLineInfo tmpKInfo = null;
            //获取本Tick的Time处于哪个K线Range之中，该计算出K线Range的最后一秒
            int modTime = Util.GetModTime((int)obj.Time, num);
            // Adding num minus the remainder moves the tick forward to its window boundary; with
            // num 300 and modTime 120 the time advances by 180 seconds, so every tick in that
            // window yields the same kTime, which then serves as the bar's key.
            DateTime tmp = Util.IntToDateTime((int)obj.Date, (int)obj.Time);
            tmp = tmp.AddSeconds(num - modTime);
            // kTime keeps only the time of day, so bars are matched by time alone and the date
            // plays no part in the key comparison.
            uint kTime = (uint)Util.TimeToInt(tmp);
            // The first quote seeds a bar whose prices, amount and balance are copied from obj;
            // kFrontInfo is not touched on this path.
            if (baseList.Count == 0)
            {
                tmpKInfo = new KLineInfo();
                tmpKInfo.KLineType = kType;
                tmpKInfo.ExchangeType = obj.ExchangeType;
                tmpKInfo.Code = obj.Code;
                tmpKInfo.TradingDate = obj.TradingDate;
                tmpKInfo.Date = obj.Date;
                tmpKInfo.Time = kTime;
                tmpKInfo.OpenPx = obj.OpenPx;
                tmpKInfo.HighPx = obj.HighPx;
                tmpKInfo.LowPx = obj.LowPx;
                tmpKInfo.ClosePx = obj.ClosePx;
                tmpKInfo.BusinessAmount = obj.BusinessAmount;
                tmpKInfo.BusinessBalance = obj.BusinessBalance;
                baseList.Add(tmpKInfo);
            }
            else 
            {
                if(baseList.Count == 0)
                {
                    return new KLineInfo();
                }
                tmpKInfo = baseList.Last();
                // A different key means obj falls in a later window, so a new bar starts from
                // obj's values; for current data kFrontInfo is reset to obj's figures so that a
                // following quote with the same Time adds only its growth.
                if (tmpKInfo.Time != kTime)
                {
                    tmpKInfo = new KLineInfo();
                    tmpKInfo.KLineType = kType;
                    tmpKInfo.ExchangeType = obj.ExchangeType;
                    tmpKInfo.Code = obj.Code;
                    tmpKInfo.TradingDate = obj.TradingDate;
                    tmpKInfo.Date = obj.Date;
                    tmpKInfo.Time = kTime;
                    tmpKInfo.OpenPx = obj.OpenPx;
                    tmpKInfo.HighPx = obj.HighPx;
                    tmpKInfo.LowPx = obj.LowPx;
                    tmpKInfo.ClosePx = obj.ClosePx;
                    tmpKInfo.BusinessAmount = obj.BusinessAmount;
                    tmpKInfo.BusinessBalance = obj.BusinessBalance;
                    baseList.Add(tmpKInfo);
                    if (IsCurrent)
                    {
                        kFrontInfo.BusinessAmount = obj.BusinessAmount;
                        kFrontInfo.BusinessBalance = obj.BusinessBalance;
                        kFrontInfo.Time = obj.Time;
                    }
                }
                else
                {
                    // Same window: high and low only widen, close always takes the latest quote,
                    // and open stays as set by the bar's first quote.
                    if (obj.HighPx > tmpKInfo.HighPx)
                    {
                        tmpKInfo.HighPx = obj.HighPx;
                    }

                    if (obj.LowPx < tmpKInfo.LowPx)
                    {
                        tmpKInfo.LowPx = obj.LowPx;
                    }
                    tmpKInfo.ClosePx = obj.ClosePx;

                    if (IsCurrent)
                    {
                        // Same Time as the previous quote: only the growth is added, e.g. stored
                        // amount 100 and new amount 130 add 30; a different Time adds obj's amount
                        // in full. kFrontInfo is overwritten with obj's figures either way.
                        if (kFrontInfo.Time == obj.Time)
                        {
                            tmpKInfo.BusinessAmount += obj.BusinessAmount - kFrontInfo.BusinessAmount;
                            tmpKInfo.BusinessBalance += obj.BusinessBalance - kFrontInfo.BusinessBalance;
                        }
                        else
                        {
                            tmpKInfo.BusinessAmount += obj.BusinessAmount;
                            tmpKInfo.BusinessBalance += obj.BusinessBalance;
                        }
                        kFrontInfo.BusinessAmount = obj.BusinessAmount;
                        kFrontInfo.BusinessBalance = obj.BusinessBalance;
                        kFrontInfo.Time = obj.Time;
                    }
                    else
                    {
                        // Without IsCurrent each obj's amount and balance count as a separate
                        // portion and are summed into the bar.
                        tmpKInfo.BusinessAmount += obj.BusinessAmount;
                        tmpKInfo.BusinessBalance += obj.BusinessBalance;
                    }
                }
            }
            return tmpKInfo;
        }

        /// <summary>
        /// Same fold as CalculateKLineData for daily and longer periods, but the bar key is the
        /// trading date rather than a time window, and Time is copied from kInfo unchanged. Whether
        /// volume is added as a difference depends on kInfo's trading date matching
        /// KLineDataService's current trading date, not on a flag.
        /// </summary>
        public static KLineInfo CalculateDateKLineData(List<KLineInfo> baseList, KLinesType KLineType, KLineInfo kInfo, KLineInfo kFrontInfo)
        {
            KLineInfo tmpKInfo = null;
            if (baseList.Count == 0)
            {
                tmpKInfo = new KLineInfo();
                tmpKInfo.KLineType = KLineType;
                tmpKInfo.ExchangeType = kInfo.ExchangeType;
                tmpKInfo.Code = kInfo.Code;
                tmpKInfo.TradingDate = kInfo.TradingDate;
                tmpKInfo.Date = kInfo.Date;
                tmpKInfo.Time = kInfo.Time;
                tmpKInfo.OpenPx = kInfo.OpenPx;
                tmpKInfo.HighPx = kInfo.HighPx;
                tmpKInfo.LowPx = kInfo.LowPx;
                tmpKInfo.ClosePx = kInfo.ClosePx;
                tmpKInfo.BusinessAmount = kInfo.BusinessAmount;
                tmpKInfo.BusinessBalance = kInfo.BusinessBalance;
                baseList.Add(tmpKInfo);
            }
            else
            {
                tmpKInfo = baseList[baseList.Count - 1];
                // preDate and currDate come from TradingDate, while the daily case compares Date
                // instead.
                DateTime preDate = Util.IntToDate((int)tmpKInfo.TradingDate);
                DateTime currDate = Util.IntToDate((int)kInfo.TradingDate);
                bool bTheValue = false;
                // bTheValue marks the start of a new period; for any KLineType not listed it stays
                // false, so kInfo always merges into the last bar.
                if (KLineType == KLinesType.EnumDate)
                {
                    if (kInfo.Date > tmpKInfo.Date)
                    {
                        bTheValue = true;
                    }
                }
                else if (KLineType == KLinesType.EnumWeek)
                {
                    // A new week starts when the weekday number drops (Sunday is 0, so Friday 5
                    // followed by Monday 1) or when seven or more days separate the two trading
                    // dates.
                    int currWeek = (int)currDate.DayOfWeek;
                    int preWeek = (int)preDate.DayOfWeek;
                    if (currWeek < preWeek || (currDate - preDate).TotalDays >= 7)
                    {
                        bTheValue = true;
                    }
                }
                else if (KLineType == KLinesType.EnumMonth)
                {
                    // A later month or a later year starts a new bar.
                    if (currDate.Month > preDate.Month || currDate.Year > preDate.Year)
                    {
                        bTheValue = true;
                    }
                }
                else if (KLineType == KLinesType.EnumYear)
                {
                    if (currDate.Year > preDate.Year)
                    {
                        bTheValue = true;
                    }
                }
                if (bTheValue)
                {
                    tmpKInfo = new KLineInfo();
                    tmpKInfo.KLineType = KLineType;
                    tmpKInfo.ExchangeType = kInfo.ExchangeType;
                    tmpKInfo.Code = kInfo.Code;
                    tmpKInfo.TradingDate = kInfo.TradingDate;
                    tmpKInfo.Date = kInfo.Date;
                    tmpKInfo.Time = kInfo.Time;
                    tmpKInfo.OpenPx = kInfo.OpenPx;
                    tmpKInfo.HighPx = kInfo.HighPx;
                    tmpKInfo.LowPx = kInfo.LowPx;
                    tmpKInfo.ClosePx = kInfo.ClosePx;
                    tmpKInfo.BusinessAmount = kInfo.BusinessAmount;
                    tmpKInfo.BusinessBalance = kInfo.BusinessBalance;
                    baseList.Add(tmpKInfo);

                    // For the current trading date kFrontInfo is seeded with kInfo's figures so
                    // later updates in this period add only their increase.
                    if (kInfo.TradingDate == KLineDataService.GetInstance().GetTradingDate())
                    {
                        kFrontInfo.BusinessAmount = kInfo.BusinessAmount;
                        kFrontInfo.BusinessBalance = kInfo.BusinessBalance;
                    }
                }
                else
                {
                    // Merging moves the bar's dates and time forward to the latest kInfo, so the
                    // next comparison is made against them.
                    tmpKInfo.TradingDate = kInfo.TradingDate;
                    tmpKInfo.Date = kInfo.Date;
                    tmpKInfo.Time = kInfo.Time;
                    if (kInfo.HighPx > tmpKInfo.HighPx)
                    {
                        tmpKInfo.HighPx = kInfo.HighPx;
                    }

                    if (kInfo.LowPx < tmpKInfo.LowPx)
                    {
                        tmpKInfo.LowPx = kInfo.LowPx;
                    }                  
                    tmpKInfo.ClosePx = kInfo.ClosePx;

                    if (kInfo.TradingDate == KLineDataService.GetInstance().GetTradingDate())
                    {
                        // Current trading date: add the increase over kFrontInfo and store the new
                        // figures, e.g. stored balance 500 and new balance 650 add 150. Older
                        // trading dates add kInfo's values in full.
                        tmpKInfo.BusinessAmount += kInfo.BusinessAmount - kFrontInfo.BusinessAmount;
                        tmpKInfo.BusinessBalance += kInfo.BusinessBalance - kFrontInfo.BusinessBalance;
                        kFrontInfo.BusinessAmount = kInfo.BusinessAmount;
                        kFrontInfo.BusinessBalance = kInfo.BusinessBalance;
                    }
                    else
                    {
                        tmpKInfo.BusinessAmount += kInfo.BusinessAmount;
                        tmpKInfo.BusinessBalance += kInfo.BusinessBalance;
                    }
                }
            }
            return tmpKInfo;

        }
    }
}
