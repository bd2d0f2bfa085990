/*
 * Builds month-period K-line histories for every option class that SELLAFENOptionHelper lists, one
 * set for the option series and one for the underlying futures, cached in two dictionaries keyed
 * by class name. Each public method walks the class list and calls a private fetcher. That fetcher
 * pages backwards through IuvContext.QuoteAdapter.GetKLineByRange until a request returns nothing,
 * then joins the pages oldest first. The option fetcher puts AMCode before each symbol and always
 * queries CZCE, while the underlying fetcher picks the market from CTPMarketCode.
 */
using IUV.Common.Models;
using SELLAFEN.OptionBase;
using System.Collections.Generic;
using System.Linq;
using IUV.Core;

namespace SELLAFEN.OptionUnderlyingVolatility
{
    
    public class GetBaseData
    {

        /// <summary>
        /// 品种代码
        /// </summary>
        public string AMCode;
        /// <summary>
        /// 期权种类数据
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectAMKLine;
        /// <summary>
        /// 标的期货品种 日线
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectKLine;


        public GetBaseData()
        {
            // Prefix that GetKLine puts before each upper-cased class name to form the option
            // symbol.
            AMCode = "SH";
            AllSubjectAMKLine = new Dictionary<string, IList<KLineInfo>>();
            AllSubjectKLine = new Dictionary<string, IList<KLineInfo>>();
        }

        /// <summary>
        /// 获取品种K线
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectAMKLine(long startdate, long enddate, string Code = "")
        {

            // Results go into the shared AllSubjectAMKLine field, and that same instance is
            // returned. Entries for names missing from this list stay from earlier calls, and a
            // name that appears twice keeps its last fetch.
            var list = SELLAFENOptionHelper.Instance.GetOptionInfos();
            foreach (var item in list)
            {
                var kLineInfos = GetKLine(item, startdate, enddate);
                if (!AllSubjectAMKLine.ContainsKey(item.Name))
                    AllSubjectAMKLine.Add(item.Name, kLineInfos);
                else
                    AllSubjectAMKLine[item.Name] = kLineInfos;
            }

            return AllSubjectAMKLine;

        }


        /// <summary>
        /// 获取商品K线（标的）
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectKLine(long startdate, long enddate, string Code = "")
        {

            // Same add-or-replace pattern as GetAllSubjectAMKLine, but it fills AllSubjectKLine
            // from the underlying fetcher.
            var list = SELLAFENOptionHelper.Instance.GetOptionInfos();
            foreach (var item in list)
            {
                var kLineInfos = GetUltiKLine(item, startdate, enddate);
                if (!AllSubjectKLine.ContainsKey(item.Name))
                    AllSubjectKLine.Add(item.Name, kLineInfos);
                else
                {
                    AllSubjectKLine[item.Name] = kLineInfos;
                }

            }

            return AllSubjectKLine;

        }



        /// <summary>
        /// 获取商品K线（标的）
        /// </summary>
        private List<KLineInfo> GetUltiKLine(OptionClassInfo item, long start, long end)
        {
            var temp_hd = new List<KLineInfo>();
            var groupKLines = new List<IList<KLineInfo>>();
            // Pages backwards: each request covers start to end, then end moves before the
            // earliest bar received, until a request yields null or no bars.
            while (true)
            {
                IList<KLineInfo> kLineInfos = null;

                // DCE and CFFEX classes query their own market with the bare name. Under SHFE only
                // AU is requested, and from CFFEX, so other SHFE names leave kLineInfos null and
                // get an empty list.
                if (item.CTPMarketCode == "DCE" || item.CTPMarketCode == "CFFEX")
                { kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(item.Name.ToUpper(), item.CTPMarketCode, start, end, KLinePeriod.Month); }
                else if (item.CTPMarketCode == "SHFE")
                {
                    if (item.Name == "AU")
                    {
                        kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(item.Name.ToUpper(), "CFFEX", start, end, KLinePeriod.Month);
                    }                  
                }
                else
                {
                      // Other markets add a pattern suffix: single-letter names get
                      // Perpetual{4,30}, longer names just {4,30}.
                      if (item.Name.Length == 1)
                        kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(item.Name.ToUpper() + "Perpetual{4,30}", item.CTPMarketCode, start, end, KLinePeriod.Month);
                    else
                        kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(item.Name.ToUpper() + "{4,30}", item.CTPMarketCode, start, end, KLinePeriod.Month);
                }

                if (kLineInfos == null || kLineInfos.Count == 0)
                    break;
                else
                {
                    // The first bar is treated as the batch's earliest; its date minus one day, as
                    // a yyyyMMdd number, becomes the next end so that bar is not fetched again.
                    end = long.Parse(kLineInfos.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                    groupKLines.Add(kLineInfos);
                }
            }

            // Pages were collected newest first, so reversing them makes the flattened list run
            // oldest to newest: collected as [latest, older], they are appended older then latest.
            groupKLines.Reverse();
            foreach (var groupKLine in groupKLines)
            {
                foreach (var item2 in groupKLine)
                {
                    temp_hd.Add(item2);
                }
            }

            return temp_hd;

        }

        /// <summary>
        /// 获取品种K线
        /// </summary>
        private List<KLineInfo> GetKLine(OptionClassInfo item, long start, long end)
        {
            var temp_hd = new List<KLineInfo>();

            var groupKLines = new List<IList<KLineInfo>>();


            while (true)
            {
                IList<KLineInfo> kLineInfos = null;

                // Every option request goes to CZCE. For DCE, CFFEX and SHFE classes the symbol is
                // AMCode plus the upper-cased name, so AU with the default prefix becomes SHAU.
                if (item.CTPMarketCode == "DCE" || item.CTPMarketCode == "CFFEX" || item.CTPMarketCode == "SHFE")
                { kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + item.Name.ToUpper(), "CZCE", start, end, KLinePeriod.Month); }
                else
                {
                    // Other classes get the same suffixes as in GetUltiKLine, after the prefixed
                    // name.
                    if (item.Name.Length == 1)
                        kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + item.Name.ToUpper() + "Perpetual{4,30}", "CZCE", start, end, KLinePeriod.Month);
                    else
                        kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + item.Name.ToUpper() + "{4,30}", "CZCE", start, end, KLinePeriod.Month);
                }

                if (kLineInfos == null || kLineInfos.Count == 0)
                    break;
                else
                {
                    // Same backward paging step as GetUltiKLine.
                    end = long.Parse(kLineInfos.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                    groupKLines.Add(kLineInfos);
                }
            }

            groupKLines.Reverse();
            foreach (var groupKLine in groupKLines)
            {
                foreach (var item2 in groupKLine)
                {
                    temp_hd.Add(item2);
                }
            }

            return temp_hd;

        }
    }
}
