/*
 * Hosts a volatility-spine analysis plugin and loads daily K-line history for every option class.
 * OptionVolatilityVertebral is a WPF plugin control whose region property is read and written
 * through its Dispatcher, so a background task started on Loaded can assign a newly built region.
 * GetBaseData gets every option class from SELLAFENOptionHelper and pages each class's daily bars
 * backward from the end date through IuvContext.QuoteAdapter until an empty batch comes back.
 * Results go into two dictionaries keyed by class name, one for each class's own series and one
 * for the A888-prefixed series, and a repeat call replaces a class's entry.
 */
using SELLAFEN.OptionBase;
using SELLAFEN.OptionVolatilityVertebral;
using HSUCF.WPF.Core;
using IUV.Adapter;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
namespace SELLAFEN.OptionVolatilityVertebral
{
    public class OptionVolatilityVertebral : PluginBase
    {

        /// <summary>
        /// 波动率脊梁分析区域
        /// </summary>
        public static readonly DependencyProperty OptionVolatilityVertebralRegionProperty = DependencyProperty.Register("OptionVolatilityVertebralRegionProperty", typeof(OptionVolatilityVertebralRegion), typeof(OptionVolatilityVertebral));
        /// <summary>
        /// Points DefaultStyleKey at this type so the control takes the style defined for it rather
        /// than its base class's style.
        /// </summary>
        static OptionVolatilityVertebral()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionVolatilityVertebral), new FrameworkPropertyMetadata(typeof(OptionVolatilityVertebral)));
        }
        /// <summary>
        /// OptionVolatilityVertebral
        /// </summary>
        public OptionVolatilityVertebralRegion OptionVolatilityVertebralRegion
        {
            // Reads through Dispatcher.Invoke at Send priority, so the getter blocks until the UI
            // thread returns the value and can be called from background threads.
            get
            {
                OptionVolatilityVertebralRegion general = null;
                this.Dispatcher.Invoke(() =>
                {
                    general = (OptionVolatilityVertebralRegion)GetValue(OptionVolatilityVertebralRegionProperty);
                }, System.Windows.Threading.DispatcherPriority.Send);
                return general;
            }
            set
            {
                // Marshals the write to the UI thread, which the Loaded task relies on because it
                // assigns the region from a thread-pool thread.
                this.Dispatcher.Invoke(() =>
                {
                    SetValue(OptionVolatilityVertebralRegionProperty, value);
                });

            }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The null check skips creation on later Loaded events once a region has been set.
            Loaded += (sender, args) =>
            {
                if (this.OptionVolatilityVertebralRegion == null)
                {
                    base.PluginTitle = "期权波动率脊梁分析";
                    // The region is constructed off the UI thread, and only the assignment goes
                    // back through the Dispatcher.
                    Task.Factory.StartNew(() =>
                    {
                        this.OptionVolatilityVertebralRegion = new OptionVolatilityVertebralRegion() { };
                    });
                }
            };
        }
        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            // Forces a full collection after the plugin closes, then waits for the finalizers that
            // collection queued.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }



    }
    public class GetBaseData
    {
        /// <summary>
        /// Prefix that GetbyClass puts before each class symbol, whose series are then queried
        /// under market CZCE025.
        /// </summary>
        public string AMCode = "A888";

        /// <summary>
        /// Filled by GetAllSubjectAMKLine and keyed by OptionClassInfo.Name; entries persist across
        /// calls.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> AllSubjectAMKLine = new Dictionary<string, IList<KLineInfo>>();
        public Dictionary<string, IList<KLineInfo>> AllSubjectKLine = new Dictionary<string, IList<KLineInfo>>();
        /// <summary>
        /// Loads the prefixed series for each option class over startdate to enddate and returns
        /// the shared field itself, not a copy.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectAMKLine(long startdate, long enddate, string Code = "")
        {
            var a = SELLAFENOptionHelper.Instance.GetOptionInfos();
            foreach (var i in a)
            {
                var ClassKLineinfos = GetbyClass(i, startdate, enddate);
                if (!AllSubjectAMKLine.ContainsKey(i.Name))
                {
                    AllSubjectAMKLine.Add(i.Name, ClassKLineinfos);
                }
                else
                {
                    AllSubjectAMKLine[i.Name] = ClassKLineinfos;
                }

            };
            return AllSubjectAMKLine;
        }
        /// <summary>
        /// Same walk as GetAllSubjectAMKLine, but fills AllSubjectKLine from each class's own
        /// symbol on its CTP market.
        /// </summary>
        public Dictionary<string, IList<KLineInfo>> GetAllSubjectKLine(long startdate, long enddate, string Code = "")
        {
            var a = SELLAFENOptionHelper.Instance.GetOptionInfos();
            foreach (var i in a)
            {
                var ClassKLineinfos = GetSubjectKLine(i, startdate, enddate);
                if (!AllSubjectKLine.ContainsKey(i.Name))
                {
                    AllSubjectKLine.Add(i.Name, ClassKLineinfos);
                }
                else
                {
                    AllSubjectKLine[i.Name] = ClassKLineinfos;
                }

            };
            return AllSubjectKLine;
        }

        private List<KLineInfo> GetSubjectKLine(OptionClassInfo sellaFenOption, long startdate, long enddate)
        {
            var list = new List<KLineInfo>();
            var dataListAll = new List<IList<KLineInfo>>();
            while (true)
            {
                IList<KLineInfo> kLinInfos = null;
                // CZCE classes are queried by the uppercased name alone; on other markets the name
                // is padded, so "a" becomes "A0000" and "cu" becomes "CU000".
                if (sellaFenOption.CTPMarketCode == "CZCE")
                {
                    kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(sellaFenOption.Name.ToUpper(), sellaFenOption.CTPMarketCode, startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                }
                else
                {
                    if (sellaFenOption.Name.Length == 1)
                    {
                        kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(sellaFenOption.Name.ToUpper() + "0000", sellaFenOption.CTPMarketCode, startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                    }
                    else
                    {
                        kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(sellaFenOption.Name.ToUpper() + "000", sellaFenOption.CTPMarketCode, startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                    }
                }
                // A null or empty batch ends the walk; if the first request is empty, the method
                // returns an empty list.
                if (kLinInfos == null || kLinInfos.Count == 0)
                {
                    break;
                }
                // Treats the batch's first bar as its earliest and moves the window to the day
                // before it, e.g. a batch starting 20230601 gives the next enddate 20230531.
                enddate = long.Parse(kLinInfos.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                dataListAll.Add(kLinInfos);
            }
            // Batches were collected newest first, so reversing them before flattening yields one
            // list in oldest-batch-first order.
            dataListAll.Reverse();
            foreach (var i in dataListAll)
            {
                foreach (var j in i)
                {
                    list.Add(j);
                }
            }
            return list;
        }

        private List<KLineInfo> GetbyClass(OptionClassInfo sellaFenOption, long startdate, long enddate)
        {

            var list = new List<KLineInfo>();
            var dataListAll = new List<IList<KLineInfo>>();
            while (true)
            {
                IList<KLineInfo> kLinInfos = null;
                if (sellaFenOption.CTPMarketCode == "CZCE")
                {
                    // Unlike GetSubjectKLine, every class, CZCE or not, is queried on CZCE025 with
                    // AMCode in front, so "cu" becomes "A888CU000".
                    kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + sellaFenOption.Name.ToUpper(), "CZCE025", startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                }
                else
                {
                    if (sellaFenOption.Name.Length == 1)
                    {
                        kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + sellaFenOption.Name.ToUpper() + "0000", "CZCE025", startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                    }
                    else
                    {
                        kLinInfos = IuvContext.QuoteAdapter.GetKLineByRange(AMCode + sellaFenOption.Name.ToUpper() + "000", "CZCE025", startdate, enddate, KLinePeriod.Daily, RightRecoveryMode.ForwardWithVolume);
                    }
                }
                if (kLinInfos == null || kLinInfos.Count == 0)
                {
                    break;
                }
                // Same backward paging as GetSubjectKLine: the next request ends the day before
                // this batch's first bar.
                enddate = long.Parse(kLinInfos.FirstOrDefault()?.DateTime.AddDays(-1).ToString("yyyyMMdd"));
                dataListAll.Add(kLinInfos);
            }
            dataListAll.Reverse();
            foreach (var i in dataListAll)
            {
                foreach (var j in i)
                {
                    list.Add(j);
                }
            }
            return list;

        }
    }
}
