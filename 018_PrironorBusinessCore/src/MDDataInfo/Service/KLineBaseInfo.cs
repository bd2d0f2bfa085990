/*
 * Caches the K-line bars of one instrument in four stores: the current day's intraday bars, the
 * current day's daily bar, intraday bars grouped by trading date, and a list of past daily bars.
 * The two ordered lists are kept ascending as bars arrive. An incoming bar goes in before the
 * first stored bar with a larger key, replaces a bar with an equal key, or is appended at the end.
 * The getters return the live lists and object, so anything holding them sees later updates, and
 * KLineDataService locks the daily list while it reads it.
 */
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.MDDataInfo.Service
{
    public class KLineBaseInfo
    {
        #region 属性
        /// <summary>
        /// When true, CheckKDataExist in KLineDataService skips its check that the requested begin
        /// date is not earlier than the first cached daily bar.
        /// </summary>
        public bool IsEndQryDateData { get;set; }
        /// <summary>
        /// Set from the type given when the instance is created. KLineDataService keeps one
        /// instance per instrument whatever type is asked for later, so this holds only the first
        /// type.
        /// </summary>
        public KLinesType kType { get; set; }
        private string code { get; set; }
        #endregion

        #region 全局变量
        /// <summary>
        /// The current day's intraday bars, ascending by Time + Date, with at most one bar per key.
        /// </summary>
        private List<KLineInfo> CurrData;
        /// <summary>
        /// Starts as an empty KLineInfo rather than null, and only UpdateCurrDateKLine replaces it.
        /// </summary>
        private KLineInfo CurrDateData;
        /// <summary>
        /// Public. Keyed by trading date cast to int, with each list in arrival order and repeated
        /// bars kept.
        /// </summary>
        public Dictionary<Int32, List<KLineInfo>> HisData;
        /// <summary>
        /// Past daily bars, ascending by TradingDate, with at most one bar per date.
        /// </summary>
        private List<KLineInfo> HisDateData;
        #endregion

        #region 构造函数
        public KLineBaseInfo(string code, KLinesType kType)
        {
            CurrDateData = new KLineInfo();
            CurrData = new List<KLineInfo>();
            HisData = new Dictionary<Int32, List<KLineInfo>>();
            HisDateData = new List<KLineInfo>();
            this.kType = kType;
            this.code = code;
        }

        #endregion

        #region 公有函数
        /// <summary>
        /// 获取最后一条分钟K线
        /// </summary>
        /// <returns></returns>
        public KLineInfo GetLastCurrKLine()
        {
            // An empty list yields null instead of an exception.
            if (CurrData.Count > 0)
                return CurrData.Last();
            return null;
        }

        /// <summary>
        /// 获取历史天级别数据
        /// </summary>
        /// <returns></returns>
        public List<KLineInfo> GetHisDateList()
        {
            return HisDateData;
        }

        /// <summary>
        /// 获取当日分钟数据集合
        /// </summary>
        /// <returns></returns>
        public List<KLineInfo> GetCurrDataList()
        {
            return CurrData;
        }

        /// <summary>
        /// 获取当日的天级别数据
        /// </summary>
        /// <returns></returns>
        public KLineInfo GetCurrData()
        {
            return CurrDateData;
        }

        public void UpdateCurrKLine(KLineInfo value)
        {
            bool isCurrData = false;
            // Linear scan for the insert point. Example with stored keys 100 and 300: a bar with
            // key 200 is inserted at index 1, a bar with key 300 replaces the stored one, and a
            // bar with key 400 falls through and is appended.
            for (int i = 0; i <= CurrData.Count - 1; i ++)
            {
                KLineInfo kInfo = CurrData[i];
                // The sort key is the sum of Time and Date, so bars with the same sum count as the
                // same bar.
                if (value.Time + value.Date < kInfo.Time + kInfo.Date)
                {
                    isCurrData = true;
                    CurrData.Insert(i, value);
                    break;
                }
                else if (value.Time + value.Date == kInfo.Time + kInfo.Date)
                {
                    isCurrData = true;
                    CurrData[i] = value;
                    break;
                }
            }
            if (!isCurrData)
            {
                CurrData.Add(value);
            }
        }

        public void UpdateHisKLine(KLineInfo value)
        {              
            List<KLineInfo> kList = null;
            // The first bar of a trading date creates that date's list.
            if (HisData.ContainsKey((int)value.TradingDate))
            {
                kList = HisData[(int)value.TradingDate];                                       
            }
            else
            {
                kList = new List<KLineInfo>();
                HisData[(int)value.TradingDate] = kList;
            }          
            // No ordering or duplicate check here, unlike the two sorted lists.
            kList.Add(value);
        }

        public void UpdateCurrDateKLine(KLineInfo value)
        {
            // Replaces the reference, so any object a caller got earlier from GetCurrData is no
            // longer the stored one.
            CurrDateData = value;
        }

        public void UpdateHisDateKLine(KLineInfo value)
        {
            bool isCurrData = false;
            for (int i = 0; i <= HisDateData.Count - 1; i ++)
            {
                KLineInfo kInfo = HisDateData[i];
                // Same insert, replace or append rule as UpdateCurrKLine, keyed on TradingDate
                // only. For example, two bars with the same TradingDate leave a single entry, the
                // later one.
                if (value.TradingDate < kInfo.TradingDate)
                {
                    isCurrData = true;
                    HisDateData.Insert(i, value);
                    break;
                }
                else if (value.TradingDate == kInfo.TradingDate)
                {
                    isCurrData = true;
                    HisDateData[i] = value;
                    break;
                }
            }
            if (!isCurrData)
            {
                HisDateData.Add(value);
            }
        }
        #endregion
    }
}
