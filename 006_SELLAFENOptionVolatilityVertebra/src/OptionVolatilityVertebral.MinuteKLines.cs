/*
 * Hosts an option-volatility view as a WPF plugin and fetches minute K-lines for every option
 * class the helper lists. On first load the control shows a start-up title, builds its region on a
 * background task, and stores the region through a property that always goes through the
 * dispatcher. GetBaseData pages backward through IuvContext.QuoteAdapter: each window ends the day
 * before the earliest bar of the previous one, until an empty batch comes back, and then the
 * batches are joined oldest first. The AM variant queries AM@-prefixed codes on market "A", while
 * the other queries plain codes on the option's own CTP market. Results are cached per option name
 * in two public dictionaries that later calls overwrite.
 */
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using IUV.Common.Models;
using IUV.Core;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SELLAFEN.OptionVolatilityVertebral
{
    public class OptionVolatilityVertebral : PluginBase
    {
        /// <summary>
        /// Registered without metadata, so its default is null; the Loaded handler treats null as
        /// "region not built yet".
        /// </summary>
        public static readonly DependencyProperty OptionVolatilityVertebralRegionProperty = DependencyProperty.Register("OptionVolatilityVertebralRegion", typeof(OptionVolatilityVertebralRegion), typeof(OptionVolatilityVertebral));

        static OptionVolatilityVertebral()
        {
            // Points the default style key at this type so its template is looked up in the theme
            // dictionary of this assembly.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionVolatilityVertebral), new FrameworkPropertyMetadata(typeof(OptionVolatilityVertebral)));
        }

        public OptionVolatilityVertebralRegion OptionVolatilityVertebralRegion
        {
            get
            {
                OptionVolatilityVertebralRegion general = null;
                // Invoke runs the read on the UI thread at Send priority and blocks until it
                // finishes, so callers on any thread, such as the background task, get the value.
                base.Dispatcher.Invoke(new Action(() => general = (OptionVolatilityVertebralRegion)GetValue(OptionVolatilityVertebralRegionProperty)), DispatcherPriority.Send, new object[0]);
                return general;
            }
            set
            {
                // Writes also go through the dispatcher, which lets the thread-pool task below
                // assign the region it created.
                base.Dispatcher.Invoke(new Action(() => SetValue(OptionVolatilityVertebralRegionProperty, value)), new object[0]);

            }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The handler is added each time the template is applied; the null check skips a
            // rebuild once a region has been set.
            this.Loaded += (sender, e) => 
            {
                if (OptionVolatilityVertebralRegion == null)
                {
                    PluginTitle = StartInit.RegisterPluginStartInitInform.InformMsg;
                    // The region is constructed off the UI thread; only its assignment is
                    // marshalled back, through the setter.
                    Task.Factory.StartNew(delegate
                    {
                        OptionVolatilityVertebralRegion = new OptionVolatilityVertebralRegion();
                    });
                }
            };
        }
        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
    public class GetBaseData
    {
        /// <summary>
        /// Prefix for the AM codes: an SHFE name "cu" queries "AM@CU", and a name "m" on another
        /// market queries "AM@M9999".
        /// </summary>
        public string AMCode = "AM@";

        /// <summary>
        /// Keyed by option name; an entry is replaced on each fetch, and names no longer listed
        /// keep their old data.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectAMKLine = new Dictionary<string, IList<KLineInfo>>();
        /// <summary>
        /// Same keying and replacement as the AM cache, filled by GetAllSubjectKLine.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectKLine = new Dictionary<string, IList<KLineInfo>>();
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectAMKLine(long startdate,long enddate,string Code="")
        {

            foreach (var item in SELLAFENOptionHelper.Instance.GetOptionInfos())
            { 
                var klines = GetKLine(item, startdate, enddate);
                if (!AllSubjectAMKLine.ContainsKey(item.Name))
                {
                    AllSubjectAMKLine.Add(item.Name, klines);
                }
                else
                {
                    AllSubjectAMKLine[item.Name] = klines;
                }
            }
            return AllSubjectAMKLine;
        }
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectKLine(long startdate, long enddate, string Code = "")
        {
            foreach (var item in SELLAFENOptionHelper.Instance.GetOptionInfos())
            {
                var klines = GetKLineYesDay(item, startdate, enddate);
                if (!AllSubjectKLine.ContainsKey(item.Name))
                {
                    AllSubjectKLine.Add(item.Name, klines);
                }
                else
                {
                    AllSubjectKLine[item.Name] = klines;
                }
            }
            return AllSubjectKLine;
        }


        #region 获取K线

        /// <summary>
        /// 获取K线数据
        /// </summary>
        /// <param name="optionInfo">期权类实例</param>
        /// <param name="startdate">开始时间</param>
        /// <param name="enddate"></param>
        /// <returns></returns>
        private List<KLineInfo> GetKLine(OptionClassInfo optionInfo, long startdate, long enddate)
        {
            List<KLineInfo> lstKLineInfos = new List<KLineInfo>();
            List<IList<KLineInfo>> lstTemp = new List<IList<KLineInfo>>();
            // Each pass fetches one window ending at enddate; startdate stays fixed, and the loop
            // ends only on a null or empty batch.
            while (true)
            {
                IList<KLineInfo> localLst = null;
                if (optionInfo.CTPMarketCode == "SHFE" || optionInfo.CTPMarketCode == "CZCE" || optionInfo.CTPMarketCode == "CFFEX")
                {
                    localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(AMCode, optionInfo.Name.ToUpper()), "A", startdate, enddate, KLinePeriod.Minute);
                }
                else
                {
                    if (optionInfo.Name.Length == 1)
                        localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(AMCode, optionInfo.Name.ToUpper(),"9999"),"A", startdate, enddate, KLinePeriod.Minute);
                    else
                        localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(AMCode, optionInfo.Name.ToUpper(),"9999"),"A", startdate, enddate, KLinePeriod.Minute);
                }
                if (localLst == null || localLst.Count == 0)
                    break;
                // The next window ends the day before this batch's first bar: a first bar on the
                // 10th gives the 9th, written as yyyyMMdd. The first element is taken as the
                // batch's earliest bar.
                enddate = long.Parse(localLst.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                lstTemp.Add(localLst);
            }
            // Batches were gathered newest first; reversing and then flattening them yields one
            // list in forward time order.
            lstTemp.Reverse();
            foreach (var item in lstTemp)
            {
                foreach (var i in item)
                {
                    lstKLineInfos.Add(i);
                }
            }
            return lstKLineInfos;
        }

        private List<KLineInfo> GetKLineYesDay(OptionClassInfo optionInfo, long startdate, long enddate)
        {
            List<KLineInfo> lstKLineInfos = new List<KLineInfo>();
            List<IList<KLineInfo>> lstTemp = new List<IList<KLineInfo>>();
            while (true)
            {
                IList<KLineInfo> localLst = null;
                // SHFE and CZCE use the bare upper-cased name on the option's own market.
                if (optionInfo.CTPMarketCode == "SHFE" || optionInfo.CTPMarketCode == "CZCE")
                {
                    localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(optionInfo.Name.ToUpper()), optionInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Minute);
                }
                else if (optionInfo.CTPMarketCode == "CFFEX")
                {
                    // Within CFFEX only "IF" is fetched, and on market "CZCE"; any other CFFEX
                    // name leaves the batch null, so the loop exits on its first pass and the
                    // result is empty.
                    if (optionInfo.Name == "IF")
                    {
                        localLst = IuvContext.QuoteAdapter.GetKLineByRange(optionInfo.Name.ToUpper(), "CZCE", startdate, enddate, KLinePeriod.Minute);
                    }
                }
                else
                {
                    // Other markets append 9999 to the upper-cased name.
                    if (optionInfo.Name.Length == 1)
                        localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(optionInfo.Name.ToUpper(),"9999"), optionInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Minute);
                    else
                        localLst = IuvContext.QuoteAdapter.GetKLineByRange(string.Concat(optionInfo.Name.ToUpper(),"9999"), optionInfo.CTPMarketCode, startdate, enddate, KLinePeriod.Minute);
                }
                if (localLst == null || localLst.Count == 0)
                    break;
                enddate = long.Parse(localLst.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                lstTemp.Add(localLst);
            }
            lstTemp.Reverse();
            foreach (var item in lstTemp)
            {
                foreach (var i in item)
                {
                    lstKLineInfos.Add(i);
                }
            }
            return lstKLineInfos;
        }
        #endregion

    }
}
