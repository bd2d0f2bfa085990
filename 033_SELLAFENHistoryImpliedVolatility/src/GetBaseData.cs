/*
 * Fetches bar history for every option class listed by SELLAFENOptionHelper from
 * IuvContext.QuoteAdapter and keeps one concatenated list per class name in two public
 * dictionaries, one for the plain symbol and one for the AM-prefixed symbol. Each public method
 * loops over the option classes, calls a private pager that walks the requested range backwards in
 * chunks, and stores the result under the class name. The dictionaries persist across calls, so a
 * later call replaces the lists for the names it sees and leaves other entries in place.
 */
namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    using SELLAFEN.OptionBase;

    using IUV.Adapter.Quote;
    using IUV.Common.Models;
    using IUV.Core;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds the loaded daily bars (KLinePeriod.Min1, a spelling of the day) per underlying name
    /// for the main series and the "AM" series.
    /// </summary>
    public class GetBaseData
    {
        /// <summary>
        /// Prefix put in front of every symbol requested by GetKLineInfo_Night.
        /// </summary>
        public const string AMCode = "AM";

        /// <summary>
        /// Keyed by OptionClassInfo.Name and filled by GetAllSubjectAMKLine, which returns this
        /// same instance, so callers holding it see later refills.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectAMKLine = new Dictionary<string, IList<KLineInfo>>();

        /// <summary>
        /// Same keying as AllSubjectAMKLine, filled and returned by GetAllSubjectKLine.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectKLine = new Dictionary<string, IList<KLineInfo>>();

        public Dictionary<string, IList<KLineInfo>> GetAllSubjectAMKLine(long startdate, long enddate, string Code = "")
        {
            // A class whose fetch yields nothing is still stored, with an empty list.
            foreach (var optionClassInfo in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                var list = GetKLineInfo_Night(optionClassInfo, startdate, enddate);

                // Add-or-replace: a name seen again, in this call or a later one, keeps only the
                // list fetched last.
                if (!AllSubjectAMKLine.ContainsKey(optionClassInfo.Name))
                {
                    AllSubjectAMKLine.Add(optionClassInfo.Name, list);
                }
                else
                {
                    AllSubjectAMKLine[optionClassInfo.Name] = list;

                }
            }
            return AllSubjectAMKLine;
        }


        public Dictionary<string, IList<KLineInfo>> GetAllSubjectKLine(long startdate, long enddate, string Code = "")
        {
            foreach (var optionClassInfo in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                var list = KLineInfolist_All(optionClassInfo, startdate, enddate);

                if (!AllSubjectKLine.ContainsKey(optionClassInfo.Name))
                {
                    AllSubjectKLine.Add(optionClassInfo.Name, list);
                }
                else
                {
                    AllSubjectKLine[optionClassInfo.Name] = list;

                }
            }
            return AllSubjectKLine;
        }


        /// <summary>
        /// Requests bars from startdate to enddate, then keeps pulling earlier chunks by moving
        /// enddate back until the adapter returns nothing, and joins the chunks in time order.
        /// </summary>
        private List<KLineInfo> KLineInfolist_All(OptionClassInfo optionClassInfo, long startdate, long enddate)
        {
            List<KLineInfo> result = new List<KLineInfo>();
            List<IList<KLineInfo>> lstEleven = new List<IList<KLineInfo>>();
            while (true)
            {
                IList<KLineInfo> list = null;
                // For ZCE the upper-cased name is the symbol as is; other markets get a suffix.
                if (optionClassInfo.CTPMarketCode == "ZCE")
                {
                    list = IuvContext.QuoteAdapter.GetKLineByRange(optionClassInfo.Name.ToUpper(), optionClassInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                }
                else
                {
                    // A one-character name gets "001" and a longer one "01", e.g. "a" becomes
                    // "A001" and "cu" becomes "CU01".
                    if (optionClassInfo.Name.Length == 1)
                    {
                        list = IuvContext.QuoteAdapter.GetKLineByRange(optionClassInfo.Name.ToUpper() + "001", optionClassInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                    }
                    else
                    {
                        list = IuvContext.QuoteAdapter.GetKLineByRange(optionClassInfo.Name.ToUpper() + "01", optionClassInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                    }
                }
                // This is the loop's only exit, so it ends only when the adapter returns null or
                // an empty list for the shrinking window.
                if (list == null || list.Count == 0)
                {
                    break;
                }
                // The chunk's first bar is taken as its earliest point.
                var lastKLineInfo = list.FirstOrDefault();
                // Sets the next window to end the day before that bar, as a yyyyMMdd number: a
                // chunk starting on 2020-06-01 makes the next request end at 20200531, while
                // startdate stays fixed.
                enddate = long.Parse(lastKLineInfo?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                lstEleven.Add(list);
            }
            // Chunks were gathered newest first; reversing before flattening puts the oldest chunk
            // first while each chunk keeps its own order.
            lstEleven.Reverse();
            foreach (var item in lstEleven)
            {
                foreach (var data in item)
                {
                    result.Add(data);
                }
            }
            return result;
        }



        /// <summary>
        /// Same backward paging as KLineInfolist_All, but with AM-prefixed symbols and the market
        /// argument fixed to "510050" for every class.
        /// </summary>
        private List<KLineInfo> GetKLineInfo_Night(OptionClassInfo optionClassInfo, long startdate, long enddate)
        {
            List<KLineInfo> result = new List<KLineInfo>();
            List<IList<KLineInfo>> lstEleven = new List<IList<KLineInfo>>();
            while (true)
            {
                IList<KLineInfo> list = null;
                if (optionClassInfo.CTPMarketCode == "ZCE")
                {
                    list = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + optionClassInfo.Name.ToUpper(), "510050", startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                }
                else
                {
                    if (optionClassInfo.Name.Length == 1)
                    {
                        // A one-character name becomes e.g. "AMA1001"; longer names take "101"
                        // instead, as in "AMCU101".
                        list = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + optionClassInfo.Name.ToUpper() + "1001", "510050", startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                    }
                    else
                    {
                        list = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + optionClassInfo.Name.ToUpper() + "101", "510050", startdate, enddate, KLinePeriod.Min1, RightRecoveryMode.None);
                    }
                }
                if (list == null || list.Count == 0)
                {
                    break;
                }
                var lastKLineInfo = list.FirstOrDefault();
                enddate = long.Parse(lastKLineInfo?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                lstEleven.Add(list);
            }
            lstEleven.Reverse();
            foreach (var item in lstEleven)
            {
                foreach (var data in item)
                {
                    result.Add(data);
                }
            }
            return result;
        }


    }
}
