/*
 * Drives two OxyPlot charts for the selected option class and expiry months: a call chart and a
 * put chart, with strike on the X axis and a per-option value on the Y axis. Init loads the option
 * classes, underlyings, products and months, builds one OptionTCode per product, then fills those
 * entries from cached snapshots before the charts are drawn. In "IV" mode each selected month gets
 * three series (ask, bid and theoretical IV scaled by 100); in any other mode it gets one series
 * of the value GetPriceByIndex picks. A System.Timers.Timer redraws and then refetches the
 * snapshots during trading time, and quote events update the OptionTCode entries in between. The
 * Y-axis range fields persist across redraws and only widen until InitValues resets them; Export
 * writes the series points to CSV.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionVolatilitySmile;
using HSUCF.Core;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Legends;

namespace SELLAFEN.OptionVolatilitySmile
{
    /// <summary>
    /// 期权波动率微笑区域
    /// </summary>
    public class OptionVolatilitySmileRegion : Region
    {
        #region 本地字段


        /// <summary>
        /// Taken by OnOptionClassChanged and by the timer handler theout, so a class switch and a
        /// timer refresh never rebuild the charts or the snapshot caches at the same time.
        /// </summary>
        private System.Object lockObject;
        /// <summary>
        /// Held by OnIndexClassSelected for the whole chart rebuild. Because C# locks are reentrant
        /// on one thread, the nested call into OnExpirationChanged in IV mode does not block on it.
        /// </summary>
        private System.Object SocketRequestObject;
        /// <summary>
        /// Taken by OnExpirationChanged and OnCallChartChecked. Onexpir calls OnCallChartChecked
        /// while OnExpirationChanged already holds it; this works because the same thread may
        /// re-enter the lock. OnPutChartChecked does not take this lock.
        /// </summary>
        private System.Object RegionStateLockObj;
        /// <summary>
        /// 用于存储SubjectCode对应的k线
        /// </summary>
        private ConcurrentDictionary<string, List<KLineInfo>> K_list;
        /// <summary>
        /// Y轴最大刻度
        /// </summary>
        private Double callMaxY;
        /// <summary>
        /// Y轴最小刻度
        /// </summary>
        private Double putMinY;
        /// <summary>
        /// Y轴最大刻度
        /// </summary>
        private Double putMaxY;
        /// <summary>
        /// Y轴最小刻度
        /// </summary>
        private Double callMinY;
        /// <summary>
        /// 刻度分段数
        /// </summary>
        private int argumentAccuracy;
        /// <summary>
        /// 默认Major间隔
        /// </summary>
        private Double defaultMajorStep;
        /// <summary>
        /// 小数点后位数
        /// </summary>
        private int magnificationPower;
        /// <summary>
        /// 保存期权下面的基础合约
        /// </summary>
        private List<QuoteCode> baseOptionQuoteList;
        /// <summary>
        /// 保存期权下面的IV期权
        /// </summary>
        private List<QuoteCode> optionIVQuoteList;
        /// <summary>
        /// 保存品种对应的行情
        /// </summary>
        private Dictionary<string, Dictionary<string, QuoteSnapshot>> allBaseOptionQuoteDict;
        /// <summary>
        /// 保存品种对应的行情
        /// </summary>
        private Dictionary<string, Dictionary<string, QuoteSnapshot>> allOptionIVQuoteDict;
        /// <summary>
        /// 保存基础合约的行情
        /// </summary>
        private Dictionary<string, QuoteSnapshot> subjectQuoteDict;
        /// <summary>
        /// 保存期权下面的IV期权，以及该期权代码对应的期权行情
        /// </summary>
        private Dictionary<string, QuoteSnapshot> iVOptionQuoteDict;
        /// <summary>
        /// 保存Option对应的Avg
        /// </summary>
        private Dictionary<string, List<AvgClass>> avgDict;
        /// <summary>
        /// Set to true only while OnExpirationChanged rebuilds the IV series, and set back to false
        /// when that rebuild ends.
        /// </summary>
        private bool isfirstSmile = false;
        /// <summary>
        /// isFirstload
        /// </summary>
        bool isFirstload;
        /// <summary>
        /// option类型
        /// </summary>
        private List<OptionClassInfo> optionClassInfos;
        /// <summary>
        /// 定时器
        /// </summary>
        private System.Timers.Timer refreshTimer;
        /// <summary>
        /// 是否已加载完成
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Set by SetLinesName. The call and put names also prefix the IV series titles through
        /// CallLines and PutLines, and they become the CSV column headers when IV data is exported.
        /// </summary>
        public string CallBIVName { get => GetValue(() => CallBIVName); set => SetValue(() => CallBIVName, value); }
        public string CallAIVName { get => GetValue(() => CallAIVName); set => SetValue(() => CallAIVName, value); }
        public string PutBIVName { get => GetValue(() => PutBIVName); set => SetValue(() => PutBIVName, value); }
        public string PutAIVName { get => GetValue(() => PutAIVName); set => SetValue(() => PutAIVName, value); }
        public string TheoreticalIVCallName { get => GetValue(() => TheoreticalIVCallName); set => SetValue(() => TheoreticalIVCallName, value); }
        public string TheoreticalIVPutName { get => GetValue(() => TheoreticalIVPutName); set => SetValue(() => TheoreticalIVPutName, value); }

        /// <summary>
        /// In IV mode these flags set the visibility of the three series per month: bid, ask and
        /// theoretical. The same flags choose which of those series WriteCsv exports. InitChecks
        /// turns all six on.
        /// </summary>
        public bool CallBIVChecked { get => GetValue(() => CallBIVChecked); set => SetValue(() => CallBIVChecked, value); }
        public bool CallAIVChecked { get => GetValue(() => CallAIVChecked); set => SetValue(() => CallAIVChecked, value); }
        public bool PutBIVChecked { get => GetValue(() => PutBIVChecked); set => SetValue(() => PutBIVChecked, value); }
        public bool PutAIVChecked { get => GetValue(() => PutAIVChecked); set => SetValue(() => PutAIVChecked, value); }
        public bool TheoreticalIVCallChecked { get => GetValue(() => TheoreticalIVCallChecked); set => SetValue(() => TheoreticalIVCallChecked, value); }
        public bool TheoreticalIVPutChecked { get => GetValue(() => TheoreticalIVPutChecked); set => SetValue(() => TheoreticalIVPutChecked, value); }

        /// <summary>
        /// Only the R, G and B channels are copied into OxyColor when the IV series are coloured,
        /// so any alpha in these WPF colours has no effect on the chart.
        /// </summary>
        public Color CallBIVColor { get => GetValue(() => CallBIVColor); set => SetValue(() => CallBIVColor, value); }
        public Color CallAIVColor { get => GetValue(() => CallAIVColor); set => SetValue(() => CallAIVColor, value); }
        public Color PutBIVColor { get => GetValue(() => PutBIVColor); set => SetValue(() => PutBIVColor, value); }
        public Color PutAIVColor { get => GetValue(() => PutAIVColor); set => SetValue(() => PutAIVColor, value); }
        public Color TheoreticalIVCallColor { get => GetValue(() => TheoreticalIVCallColor); set => SetValue(() => TheoreticalIVCallColor, value); }
        public Color TheoreticalIVPutColor { get => GetValue(() => TheoreticalIVPutColor); set => SetValue(() => TheoreticalIVPutColor, value); }

        #endregion
        #region 属性


        /// <summary>
        /// VolatilityCallSmile
        /// </summary>
        public PlotModel VolatilityCallSmile { get => GetValue(() => VolatilityCallSmile); private set => SetValue(() => VolatilityCallSmile, value); }
        /// <summary>
        /// VolatilityPutSmile
        /// </summary>
        public PlotModel VolatilityPutSmile { get => GetValue(() => VolatilityPutSmile); private set => SetValue(() => VolatilityPutSmile, value); }
        /// <summary>
        /// CallLines
        /// </summary>
        public List<string> CallLines { get => GetValue(() => CallLines); private set => SetValue(() => CallLines, value); }
        /// <summary>
        /// PutLines
        /// </summary>
        public List<string> PutLines { get => GetValue(() => PutLines); private set => SetValue(() => PutLines, value); }
        /// <summary>
        /// RefreshClass刷新周期
        /// </summary>
        public ObservableCollection<string> RefreshClass { get => GetValue(() => RefreshClass); set => SetValue(() => RefreshClass, value); }
        /// <summary>
        /// CurRefreshClass刷新周期
        /// </summary>
        public string CurRefreshClass { get => GetValue(() => CurRefreshClass); set => SetValue(() => CurRefreshClass, value); }
        /// <summary>
        /// 五日线数据
        /// </summary>
        public List<double> FiveDaysList { get => GetValue(() => FiveDaysList); set => SetValue(() => FiveDaysList, value); }
        /// <summary>
        ///十日线数据
        /// </summary>
        public List<double> TenDaysList { get => GetValue(() => TenDaysList); set => SetValue(() => TenDaysList, value); }
        /// <summary>
        ///二十日线数据
        /// </summary>
        public List<double> TwentyDaysList { get => GetValue(() => TwentyDaysList); set => SetValue(() => TwentyDaysList, value); }
        /// <summary>
        /// 看涨选择Y轴最大刻度
        /// </summary>
        public Double CallMaxY
        {
            // Holds the call chart's current Y range. InitValues sets it to the pair
            // NegativeInfinity/PositiveInfinity to mean "not set yet", and the redraw methods test
            // for exactly that pair.
            get { return this.callMaxY; }
            set { this.callMaxY = value; }
        }
        /// <summary>
        /// 看跌选择Y轴最小刻度
        /// </summary>
        public Double PutMinY
        {
            get { return this.putMinY; }
            set { this.putMinY = value; }
        }
        /// <summary>
        /// 看跌选择Y轴最大刻度
        /// </summary>
        public Double PutMaxY
        {
            get { return this.putMaxY; }
            set { this.putMaxY = value; }
        }
        /// <summary>
        /// 看涨选择Y轴最小刻度
        /// </summary>
        public Double CallMinY
        {
            get { return this.callMinY; }
            set { this.callMinY = value; }
        }
        /// <summary>
        /// 保存期权下面的基础合约
        /// </summary>
        public List<IUV.Common.Models.QuoteCode> BaseOptionQuoteList { get => this.baseOptionQuoteList; set => this.baseOptionQuoteList = value; }
        /// <summary>
        /// 期权合约行情
        /// </summary>
        private Dictionary<string, QuoteSnapshot> BaseOptionQuoteDict { get => GetValue(() => BaseOptionQuoteDict); set => SetValue(() => BaseOptionQuoteDict, value); }
        /// <summary>
        /// 保存期权下面的IV期权
        /// </summary>
        public List<QuoteCode> OptionIVQuoteList { get => this.optionIVQuoteList; set => this.optionIVQuoteList = value; }
        /// <summary>
        /// 保存品种对应的行情
        /// </summary>
        public Dictionary<string, Dictionary<string, QuoteSnapshot>> AllBaseOptionQuoteDict { get => this.allBaseOptionQuoteDict; set => this.allBaseOptionQuoteDict = value; }
        /// <summary>
        /// 保存品种对应的IV行情
        /// </summary>
        public Dictionary<string, Dictionary<string, QuoteSnapshot>> AllOptionIVQuoteDict { get => this.allOptionIVQuoteDict; set => this.allOptionIVQuoteDict = value; }
        /// <summary>
        /// 保存IV期权的行情
        /// </summary>
        private Dictionary<string, QuoteSnapshot> IVOptionQuoteDict { get => this.iVOptionQuoteDict; set => this.iVOptionQuoteDict = value; }
        /// <summary>
        /// 保存基础合约的行情
        /// </summary>
        private Dictionary<string, QuoteSnapshot> SubjectQuoteDict { get => this.subjectQuoteDict; set => this.subjectQuoteDict = value; }
        /// <summary>
        /// 保存Option对应的Avg
        /// </summary>
        private Dictionary<string, List<AvgClass>> AvgQuoteDict { get => this.avgDict; set => this.avgDict = value; }
        /// <summary>
        /// 是否是第一个微笑
        /// </summary>
        public bool IsFirstSmile { get => isfirstSmile; set => isfirstSmile = value; }
        /// <summary>
        /// 是否是微笑的刷新
        /// </summary>
        public bool IsSmileIndex { get => GetValue(() => IsSmileIndex); set => SetValue(() => IsSmileIndex, value); }
        /// <summary>
        /// isFirstload
        /// </summary>
        public bool isFirstLoad { get => isFirstload; set => isFirstload = value; }
        /// <summary>
        /// option类型
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos { get => this.optionClassInfos; set => this.optionClassInfos = value; }
        /// <summary>
        /// 产品列表
        /// </summary>
        [JsonIgnore]
        public IList<QuoteSnapshot> ProductOptionList { get => GetValue(() => ProductOptionList); set => SetValue(() => ProductOptionList, value); }
        /// <summary>
        /// AllSublectCodes
        /// </summary>
        public List<QuoteSnapshot> AllSublectCodes { get => GetValue(() => AllSublectCodes); set => SetValue(() => AllSublectCodes, value); }
        /// <summary>
        /// 报价合约类型
        /// </summary>
        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass { get => GetValue(() => CurOptionClass); set => SetValue(() => CurOptionClass, value); }

        /// <summary>
        /// 市场类型
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList { get => GetValue(() => MarketTypeList); set => SetValue(() => MarketTypeList, value); }
        /// <summary>
        /// 市场类型
        /// </summary>
        public MarketTranslate MarketType { get => GetValue(() => MarketType); set => SetValue(() => MarketType, value); }

        /// <summary>
        /// 所有期权合约类型
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss { get => GetValue(() => AllOptionClasss); set => SetValue(() => AllOptionClasss, value); }
        /// <summary>
        /// 期权合约类型集合
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss { get => GetValue(() => OptionClasss); set => SetValue(() => OptionClasss, value); }
        /// <summary>
        /// 期权月份列表
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> OptionExpirations { get => GetValue(() => OptionExpirations); set => SetValue(() => OptionExpirations, value); }
        /// <summary>
        /// 当前期权月份
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> CurOptionExpirations { get => GetValue(() => CurOptionExpirations); set => SetValue(() => CurOptionExpirations, value); }
        /// <summary>
        /// 标的代码集合
        /// </summary>

        [JsonIgnore]
        public ObservableCollection<HSQCOTSubjectCode> SubjectCodeInfos { get => GetValue(() => SubjectCodeInfos); set => SetValue(() => SubjectCodeInfos, value); }
        /// <summary>
        /// 指数类型集合
        /// </summary>
        public ObservableCollection<string> IndexClass
        {
            get => GetValue(() => IndexClass); set => SetValue(() => IndexClass, value);
        }
        /// <summary>
        /// 当前指数类型
        /// </summary>
        public string CurIndexClass { get => GetValue(() => CurIndexClass); set => SetValue(() => CurIndexClass, value); }
        /// <summary>
        /// 当前买卖类型集合
        /// </summary>

        public ObservableCollection<BuySellClass> BuySellClass { get => GetValue(() => BuySellClass); set => SetValue(() => BuySellClass, value); }
        /// <summary>
        /// 当前买卖类型
        /// </summary>
        public BuySellClass CurBuySellClass { get => GetValue(() => CurBuySellClass); set => SetValue(() => CurBuySellClass, value); }
        /// <summary>
        /// 所有期权信息
        /// </summary>
        public ObservableCollection<OptionTCode> AllOptionCode { get => GetValue(() => AllOptionCode); set => SetValue(() => AllOptionCode, value); }
        /// <summary>
        /// KeyValue
        /// </summary>
        public Dictionary<string, List<OptionTCode>> AllOptionCodeDcit { get => GetValue(() => AllOptionCodeDcit); set => SetValue(() => AllOptionCodeDcit, value); }
        /// <summary>
        /// 颜色集合
        /// </summary>
        public List<Color> ColorList { get => GetValue(() => ColorList); set => SetValue(() => ColorList, value); }
        /// <summary>
        ///  定义Timer类
        /// </summary>
        public System.Timers.Timer RefreshTimer { get => this.refreshTimer; set => this.refreshTimer = value; }

        /// <summary>
        /// 期权月份选择改变
        /// </summary>
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            // Each read builds a new RelayCommand. The handler does nothing until Init has set
            // isLoaded, so selections the view raises during loading are ignored.
            get { return new RelayCommand(OptionExpirationSelected); }
        }


        /// <summary>
        /// Reapplies the three call-side check flags to the IV series. Bind it to the checkboxes so
        /// a toggle takes effect without rebuilding the points.
        /// </summary>
        public ICommand CallSelectLineCommand => new RelayCommand(OnCallChartChecked);

        /// <summary>
        /// The put-side counterpart. It applies PutBIVChecked, PutAIVChecked and
        /// TheoreticalIVPutChecked to each month's three put series.
        /// </summary>
        public ICommand PutSelectLineCommand => new RelayCommand(OnPutChartChecked);

        /// <summary>
        /// 指数类型改变
        /// </summary>
        public ICommand IndexClassSelectedCommand
        {
            get { return new RelayCommand(IndexClassSelected); }
        }
        /// <summary>
        /// 市场类型改变
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get { return new RelayCommand(MarketTypeSelected); }
        }
        /// <summary>
        /// 期权类型改变
        /// </summary>
        [JsonIgnore]
        public ICommand OptionClassSelectedCommand
        {
            get { return new RelayCommand(OptionClassSelected); }
        }
        /// <summary>
        /// 买卖类型改变
        /// </summary>
        [JsonIgnore]
        public ICommand BuySellClassSelectedCommand
        {
            // This command's delegate is empty, so selecting a buy/sell type changes
            // CurBuySellClass through its binding and nothing else.
            get { return new RelayCommand(delegate { }); }
        }
        /// <summary>
        /// 定时
        /// </summary>
        [JsonIgnore]
        public ICommand TimingCommand
        {
            // Runs OnTiming through Timing, which restarts the refresh timer with the currently
            // selected interval. Any exception is reported in a message box.
            get { return new RelayCommand(Timing); }
        }
        /// <summary>
        /// 导出
        /// </summary>
        public ICommand ExportCommand
        {
            // Opens the save dialog and writes the current chart points as CSV. Errors not handled
            // inside WriteCsv are shown through Export's message box.
            get { return new RelayCommand(Export); }
        }

        #endregion
        #region 方法
        /// <summary>
        /// Offers only *.csv files. ShowDialog returns a nullable bool, and the file is written
        /// only when it is true, meaning the user confirmed a name; cancel or close writes nothing.
        /// </summary>
        private void ShowExportDialog()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = $"csv(*.csv)|*.csv";
            var isOk = saveFileDialog.ShowDialog();
            if (isOk == true)
            {
                var path = saveFileDialog.FileName;
                WriteCsv(path);
            }
        }
        /// <summary>
        /// 点击勾选
        /// </summary>
        public void OnCallChartChecked()
        {
            // The same lock that OnExpirationChanged holds while it rebuilds the series, so a
            // checkbox toggle cannot change visibility on a half-built set of series.
            lock (RegionStateLockObj)
            {
                try
                {

                    // The three series for a month sit at consecutive positions. For example, with
                    // two selected months, month 0 uses series 0, 1 and 2 and month 1 uses series
                    // 3, 4 and 5. A cast or index that fails here throws into the empty catch, and
                    // the finally still repaints.
                    if (this.VolatilityCallSmile != null)
                    {
                        var index = 0;
                        foreach (var date in this.CurOptionExpirations)
                        {
                            (this.VolatilityCallSmile.Series[3 * index] as LineSeries).IsVisible = CallBIVChecked;
                            (this.VolatilityCallSmile.Series[3 * index + 1] as LineSeries).IsVisible = CallAIVChecked;
                            (this.VolatilityCallSmile.Series[3 * index + 2] as LineSeries).IsVisible = TheoreticalIVCallChecked;
                            index++;
                        }
                    }



                }
                catch (Exception e)
                {

                }

                finally
                {
                    // Runs even when the try block throws, so the chart repaints with whatever
                    // visibility was already applied; before Init has made the chart there is none.
                    this.VolatilityCallSmile?.InvalidatePlot(true);
                }
            }
        }

        /// <summary>
        /// Puts the chart checked.
        /// </summary>
        public void OnPutChartChecked()
        {
            // Same layout as OnCallChartChecked, applied to the put chart. It runs without
            // RegionStateLockObj; when Addo calls it, that lock is already held by
            // OnExpirationChanged.
            try
            {
                if (this.VolatilityPutSmile != null)
                {
                    var index = 0;
                    foreach (var date in this.CurOptionExpirations)
                    {
                        (this.VolatilityPutSmile.Series[3 * index] as LineSeries).IsVisible = PutBIVChecked;
                        (this.VolatilityPutSmile.Series[3 * index + 1] as LineSeries).IsVisible = PutAIVChecked;
                        (this.VolatilityPutSmile.Series[3 * index + 2] as LineSeries).IsVisible = TheoreticalIVPutChecked;
                        index++;
                    }
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                this.VolatilityPutSmile?.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// 期权月份改变,刷新曲线图的点
        /// </summary>
        public void OnExpirationChanged()
        {
            // IV mode rebuilds both charts here. Any other mode hands over to
            // OnIndexClassSelected, which calls back into this method only for IV, so the two
            // methods recurse at most one level.
            if (CurIndexClass == "IV")
            {
                lock (RegionStateLockObj)
                {
                    // The timer reaches this on a pool thread too, so the series are rebuilt
                    // under the models' SyncRoot as well.
                    lock (this.VolatilityCallSmile.SyncRoot)
                    lock (this.VolatilityPutSmile.SyncRoot)
                    {
                        // Stays true for exactly the duration of this rebuild.
                        this.IsFirstSmile = true;
                        // Existing series are cleared first because the IV series are addressed by
                        // position 3 * month index; leftovers from an earlier layout would shift
                        // every index.
                        if (this.VolatilityCallSmile.Series.Count() != 0)
                        {
                            this.VolatilityCallSmile.Series.Clear();
                        }


                        // Adds three empty call series per selected month. Onexpir then colours
                        // them, fills their points and applies the check flags.
                        AddmLineSeriesByMul(CurOptionExpirations);
                        // IV mode hides the legend. OnIndexClassSelected turns it back on for the
                        // one-series-per-month modes.
                        this.VolatilityCallSmile.IsLegendVisible = false;
                        // Fills the call series and may widen the call Y axis.
                        Onexpir();

                        // The put chart is cleared only after the call chart has been fully
                        // filled, so the two rebuilds run one after the other under both SyncRoot
                        // locks.
                        if (this.VolatilityPutSmile.Series.Count() != 0)
                        {
                            this.VolatilityPutSmile.Series.Clear();
                        }
                        // Adds the three put series per month in PutLines order, which must match
                        // the 3i, 3i+1, 3i+2 offsets Addo writes to.
                        AddMLineSeriesByMul(CurOptionExpirations);
                        this.VolatilityPutSmile.IsLegendVisible = false;
                        // Fills the put series. Addo finishes through OnPutChartChecked, whose
                        // finally repaints the put chart.
                        Addo();
                        // Cleared only on normal completion. If the rebuild throws, the flag stays
                        // true until the next successful rebuild.
                        this.IsFirstSmile = false;
                    }
                }

            }
            else
                OnIndexClassSelected();

        }
        /// <summary>
        /// Colours the call IV series from the current colour properties, then appends one point
        /// per call contract and month. Each value is multiplied by 100; for example, an IV of
        /// 0.2534 is plotted at 25.34.
        /// </summary>
        private void Onexpir()
        {
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;
            var index = 0;
            foreach (var date in this.CurOptionExpirations)
            {
                (this.VolatilityCallSmile.Series[3 * index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);
                (this.VolatilityCallSmile.Series[3 * index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);

                (this.VolatilityCallSmile.Series[3 * index + 1] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);
                (this.VolatilityCallSmile.Series[3 * index + 1] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);


                (this.VolatilityCallSmile.Series[3 * index + 2] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(TheoreticalIVCallColor.R, TheoreticalIVCallColor.G, TheoreticalIVCallColor.B);
                (this.VolatilityCallSmile.Series[3 * index + 2] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(TheoreticalIVCallColor.R, TheoreticalIVCallColor.G, TheoreticalIVCallColor.B);
                index++;
            }
            // Sorting by strike makes each series' points run left to right, so the line joins
            // neighbouring strikes. Filtering by market code keeps only the current option class.
            var optionCodeSet = AllOptionCode.Where(s => s.MarketCode == CurOptionClass.IUVMarketCode).ToList().OrderBy(s => s.ExercisePrice).ToList();
            // Held while points are added so a plot view rendering under the same SyncRoot never
            // sees a series half filled.
            lock (this.VolatilityCallSmile.SyncRoot)
            {
                // 保证在多个MonthIndex下面数据都被赋值
                var temp_index = 0;
                // temp_index follows the order of CurOptionExpirations, the same order the series
                // were created in, so month k writes to series 3k, 3k+1 and 3k+2.
                foreach (var date in this.CurOptionExpirations)
                {
                    foreach (var optioncode in optionCodeSet)
                    {
                        // A contract is plotted under a month only when its ExpireMonth equals
                        // that month's ExpireDate exactly. Series 3i receives CallAskIV, 3i+1
                        // receives CallBidIV and 3i+2 receives CallTHIV, each times 100.
                        if (optioncode.CallPut == "C" && date.ExpireDate == optioncode.ExpireMonth)
                        {
                            (this.VolatilityCallSmile.Series[3 * temp_index] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.CallAskIV * 100));
                            (this.VolatilityCallSmile.Series[3 * temp_index + 1] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.CallBidIV * 100));
                            (this.VolatilityCallSmile.Series[3 * temp_index + 2] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.CallTHIV * 100));

                            // Tracks the extremes over all three values of every plotted call. For
                            // example, ask 0.25, bid 0.22 and theoretical 0.24 give 25, 22 and 24,
                            // so max is at least 25 and min at most 22.
                            max = Math.Max(Math.Max(Math.Max(max, optioncode.CallAskIV * 100), optioncode.CallBidIV * 100), optioncode.CallTHIV * 100);
                            min = Math.Min(Math.Min(Math.Min(min, optioncode.CallAskIV * 100), optioncode.CallBidIV * 100), optioncode.CallTHIV * 100);
                        }
                    }
                    // Incremented once per month, even when the month had no matching contracts,
                    // so the series offsets stay aligned with the month order.
                    temp_index++;
                }
            }

            // The axis is rescaled only when no range is set yet or the new data lies outside it,
            // so the range can only widen until InitValues resets it. For example, a range of
            // 20..30 with new data 22..28 stays unchanged, while new data 18..28 sets 18..28.
            if ((this.CallMaxY == Double.NegativeInfinity && this.CallMinY == Double.PositiveInfinity) || (max > this.CallMaxY || min < this.CallMinY))
            {
                // With no matching call contracts, max and min are still the infinities they
                // started as, and they are stored as such.
                this.CallMaxY = max;
                this.CallMinY = min;
                ChangeCallYXAxisLineScale();
            }
            // New LineSeries are visible by default, so the check flags must be reapplied after
            // every rebuild. This call re-enters RegionStateLockObj on the same thread.
            OnCallChartChecked();
            this.VolatilityCallSmile.InvalidatePlot(true);
            
        }
        /// <summary>
        /// Put counterpart of Onexpir: colours the put IV series, then plots PutAskIV, PutBidIV and
        /// PutTHIV times 100 at positions 3i, 3i+1 and 3i+2 for each month's put contracts.
        /// </summary>
        private void Addo()
        {
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;
            var index = 0;
            foreach (var date in this.CurOptionExpirations)
            {
                (this.VolatilityPutSmile.Series[3 * index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);
                (this.VolatilityPutSmile.Series[3 * index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);

                (this.VolatilityPutSmile.Series[3 * index + 1] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);
                (this.VolatilityPutSmile.Series[3 * index + 1] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);

                (this.VolatilityPutSmile.Series[3 * index + 2] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(TheoreticalIVPutColor.R, TheoreticalIVPutColor.G, TheoreticalIVPutColor.B);
                (this.VolatilityPutSmile.Series[3 * index + 2] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(TheoreticalIVPutColor.R, TheoreticalIVPutColor.G, TheoreticalIVPutColor.B);
                index++;
            }
            // Same market-code filter and strike ordering as the call side, so call and put points
            // line up on the same X values.
            var optionCodeSet = AllOptionCode.Where(s => s.MarketCode == CurOptionClass.IUVMarketCode).ToList().OrderBy(s => s.ExercisePrice).ToList();
            lock (this.VolatilityPutSmile.SyncRoot)
            {
                // 保证在多个MonthIndex下面数据都被赋值
                var temp_index = 0;
                foreach (var date in this.CurOptionExpirations)
                {
                    foreach (var optioncode in optionCodeSet)
                    {
                        // Only contracts whose CallPut is "P" and whose ExpireMonth equals the
                        // month's ExpireDate are drawn.
                        if (optioncode.CallPut == "P" && date.ExpireDate == optioncode.ExpireMonth)
                        {
                            (this.VolatilityPutSmile.Series[3 * temp_index] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.PutAskIV * 100));
                            (this.VolatilityPutSmile.Series[3 * temp_index + 1] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.PutBidIV * 100));
                            (this.VolatilityPutSmile.Series[3 * temp_index + 2] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, optioncode.PutTHIV * 100));

                            // For example, ask 0.31, bid 0.28 and theoretical 0.30 give 31, 28 and
                            // 30, so the put range covers at least 28..31.
                            max = Math.Max(Math.Max(Math.Max(max, optioncode.PutAskIV * 100), optioncode.PutBidIV * 100), optioncode.PutTHIV * 100);
                            min = Math.Min(Math.Min(Math.Min(min, optioncode.PutAskIV * 100), optioncode.PutBidIV * 100), optioncode.PutTHIV * 100);
                        }
                    }
                    temp_index++;
                }
            }

            // Widen-only rule, as on the call side: a tighter new range leaves PutMaxY and PutMinY
            // untouched.
            if ((this.PutMaxY == Double.NegativeInfinity && this.PutMinY == Double.PositiveInfinity) || (max > this.PutMaxY || min < this.PutMinY))
            {
                this.PutMaxY = max;
                this.PutMinY = min;
                ChangePutYXAxisLineScale();
            }
            // Besides reapplying the put check flags, this is where the put chart is repainted,
            // through the finally in OnPutChartChecked.
            OnPutChartChecked();
        }
        /// <summary>
        /// 序列选择改变
        /// </summary>
        public void OnIndexClassSelected()
        {
            // The whole mode switch and rebuild runs under this lock, so a timer tick and a user
            // selection cannot interleave their series clears and adds.
            lock (SocketRequestObject)
            {
                // IsSmileIndex tells bindings which layout is active: true for the three-series IV
                // layout, false for one series per month.
                if (CurIndexClass == "IV")
                {
                    IsSmileIndex = true;
                    OnExpirationChanged();
                    return;
                }
                IsSmileIndex = false;
                // The timer runs this on a pool thread, so the series are rebuilt under the
                // models' SyncRoot, the lock the plot views render under.
                lock (this.VolatilityCallSmile.SyncRoot)
                lock (this.VolatilityPutSmile.SyncRoot)
                {
                    // Cleared because the one-series-per-month layout indexes series by month
                    // position starting at 0.
                    if (this.VolatilityCallSmile.Series.Count() != 0)
                    {
                        this.VolatilityCallSmile.Series.Clear();
                    }
                    if (this.VolatilityPutSmile.Series.Count() != 0)
                    {
                        this.VolatilityPutSmile.Series.Clear();
                    }
                    // One call series per selected month, coloured from ColorList by month
                    // position. ColorList needs at least as many entries as selected months, or
                    // the indexing throws.
                    AddLineSeriesByMul(CurOptionExpirations);
                    this.VolatilityCallSmile.IsLegendVisible = true;
                    // Fills the call series with the value GetPriceByIndex picks for CurIndexClass
                    // and may widen the call axis. It does not reset the range first;
                    // IndexClassSelected and OnOptionClassChanged do that.
                    OnCallIndexChanged();
                    // Same construction for the put chart; titles end in "-Put" and colours come
                    // from the same ColorList positions as the call side.
                    AddLineSeriesByMuls(CurOptionExpirations);
                    this.VolatilityPutSmile.IsLegendVisible = true;

                    OnPutIndexChanged();
                }

            }
        }

        /// <summary>
        /// 定时
        /// </summary>
        public void OnTiming()
        {
            // Stopping first and then re-running RefreshInterval applies the interval currently
            // chosen in CurRefreshClass. The timer starts counting again from now.
            RefreshTimer.Stop();
            RefreshInterval();

        }
        /// <summary>
        /// Stops ticks and detaches theout. A new ElapsedEventHandler for the same instance method
        /// compares equal to the attached one, so the removal matches.
        /// </summary>
        public void StopThread()
        {
            RefreshTimer.Stop();
            RefreshTimer.Elapsed -= new ElapsedEventHandler(theout);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionVolatilitySmileRegion()
        {
            // The three locks must exist before any command, timer tick or quote event can reach
            // the methods that take them.
            lockObject = new System.Object();
            RegionStateLockObj = new System.Object();
            SocketRequestObject = new System.Object();
            // argumentAccuracy 4 divides the Y range into four major steps, defaultMajorStep 0.001
            // is the fallback step, and magnificationPower 2 is the number of decimals the step is
            // rounded to.
            this.argumentAccuracy = 4;
            this.defaultMajorStep = 0.001;
            this.magnificationPower = 2;
            K_list = new ConcurrentDictionary<string, List<KLineInfo>>();
            // Every collection and cache is created here, before Init runs, so the Init methods
            // can add to them without null checks. A failure is logged and shown rather than
            // thrown.
            try
            {
                this.RefreshTimer = new System.Timers.Timer();
                this.AllOptionClasss = new List<HSQCOTOptionClass>();
                this.OptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>();
                this.CurOptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>();
                this.IndexClass = new ObservableCollection<string>();
                this.AllOptionCode = new ObservableCollection<OptionTCode>();
                this.IsSmileIndex = false;
                this.ColorList = new List<Color>();
                this.BaseOptionQuoteList = new List<QuoteCode>();
                this.OptionIVQuoteList = new List<QuoteCode>();
                this.BaseOptionQuoteDict = new Dictionary<string, QuoteSnapshot>();
                this.IVOptionQuoteDict = new Dictionary<string, QuoteSnapshot>();
                this.SubjectQuoteDict = new Dictionary<string, QuoteSnapshot>();
                this.AvgQuoteDict = new Dictionary<string, List<AvgClass>>();
                this.RefreshClass = new ObservableCollection<string>();
                this.AllOptionCodeDcit = new Dictionary<string, List<OptionTCode>>();
                this.AllBaseOptionQuoteDict = new Dictionary<string, Dictionary<string, QuoteSnapshot>>();
                this.AllOptionIVQuoteDict = new Dictionary<string, Dictionary<string, QuoteSnapshot>>();
                // InitValues puts both Y ranges into the unset state; InitRefreshClass fills the
                // interval choices and selects "10".
                this.InitValues();
                this.InitRefreshClass();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "波动率微笑初始化失败"));
            }

        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Init must run once the region is shown. Its steps depend on order: option classes
            // before products, products before months and OptionTCodes, snapshots before the
            // OptionTCodes are filled, and the plot models before any drawing.
            try
            {
                var currentTime1 = DateTime.Now;


                //总行情通知处理
                IuvContext.QuoteAdapter.OnPublished -= MAdapter_OnTotalPublished;
                // The handler is removed before it is added, so calling Init more than once leaves
                // a single subscription instead of duplicate updates per quote.
                IuvContext.QuoteAdapter.OnPublished += MAdapter_OnTotalPublished;

                // The first market type becomes current; GetOptionClass and GetMonth filter by it.
                this.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
                this.MarketType = this.MarketTypeList.FirstOrDefault();
                //初始化HSQCOptionHelper中的OptionClassInfos
                this.OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
                //初始化颜色和线条
                this.InitParams();
                // Fills IndexClass and picks its first entry, so the region starts in the non-IV
                // layout.
                this.InitParolisis();
                // Colours for the one-series-per-month layout, indexed by month position in
                // AddLineSeriesByMul and AddLineSeriesByMuls.
                this.ColorList = SELLAFENCommonHelper.InitAllColors();
                // Needs OptionClassInfos and MarketType already set; it also fills AllOptionClasss
                // and sets CurOptionClass, which everything after this depends on.
                this.OptionClasss = GetOptionClass();
                // Sets AllSublectCodes, which InitialProductOptionList reads through
                // GetQuoteCodes, so it has to come first.
                this.GetSubjectCode();
                // Underlying prices for the intrinsic-value calculation in
                // RefreshOptionTCodesBaseInitalOption.
                this.InitSubjectQuoteDict();
                // Loads the option products for the underlyings and market codes; months and
                // OptionTCodes are derived from this list.
                this.InitialProductOptionList();
                // An empty list ends Init through the catch below. isLoaded then stays false, so
                // the selection commands keep doing nothing.
                if (ProductOptionList == null || ProductOptionList.Count == 0)
                {
                    throw new Exception("获取选择权列表失败！请检查你的行情Session");
                }
                //初始化option月份
                this.OptionExpirations = GetMonth();
                // Logs how many distinct months GetMonth found for the current class.
                HSUCF.Core.UcfContext.LogInfo(string.Format("初始Option月份个数：{0}", OptionExpirations.Count));
                //初始化OptionClasss中的OptionExpirations
                OptionClasss.Where(s => s.MarketType == MarketType.Value).FirstOrDefault().OptionExpirations = OptionExpirations.ToList();
                //控制显示多少个月的option月份的信息
                if (OptionExpirations.FirstOrDefault() != null)
                {
                    // Only the earliest month is selected at start, so the charts begin with a
                    // single month.
                    this.CurOptionExpirations.Add(OptionExpirations.FirstOrDefault());

                    HSUCF.Core.UcfContext.LogInfo(string.Format("时间控件选中的Option月份个数：{0}", CurOptionExpirations.Count));
                }

                //初始化期权行情
                AllOptionCode = InitOptionTCodes();

                // An empty set happens when no month is selected or no products came back; Init
                // logs it and goes on with empty charts.
                if (AllOptionCode.Count == 0)
                {
                    HSUCF.Core.UcfContext.LogInfo(string.Format("初始化所选期权信息错误！"));
                }


                // Must run before RefreshOptionTCodesBaseInitalOption, which reads the IV and base
                // snapshot dictionaries this call fills.
                this.RefreshBaseInitalOptionIVSnapShot();
                // Fills each OptionTCode of the current market code with prices, Greeks and IVs
                // from those snapshots.
                this.RefreshOptionTCodesBaseInitalOption();

                // InitPlotView builds a model only when given null, so a second Init keeps the
                // existing models and their axes.
                this.VolatilityCallSmile = this.InitPlotView(VolatilityCallSmile);
                this.VolatilityPutSmile = this.InitPlotView(VolatilityPutSmile);
                // 初始化买卖类型
                this.InitVolatilityBarsChart();
                // Loads the main-code snapshots that theout needs for its trading-time check.
                InitK_LIst();
                // Starts the refresh timer; with the default "10" the first tick comes after 10000
                // ms.
                this.RefreshInterval();
                // From here on the selection commands act instead of being ignored.
                this.isLoaded = true;
                // Recomputes the class list and resets CurOptionClass to the first class of the
                // current market type.
                this.DefaultValue();
                // Does the first full load and draw: cache entries, months, snapshots,
                // OptionTCodes, reset ranges and charts.
                this.OnOptionClassChanged();
                var currentTime2 = DateTime.Now;
                HSUCF.Core.UcfContext.LogInfo(string.Format("加载完成，开始时间:{0},结束时间:{1},花费总时间{2}ms",
                    currentTime1.ToString("yyyy年MM月dd日 HH:mm:ss:ffff"),
                    currentTime2.ToString("yyyy年MM月dd日 HH:mm:ss:ffff"),
                    (currentTime2 - currentTime1).TotalMilliseconds));
            }
            catch (Exception e)
            {
                // Any failure during loading, including the empty product list, is logged and
                // shown, and isLoaded may be left false.
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "波动率微笑初始化失败"));
            }
        }

        /// <summary>
        /// 获取IV合约的K线
        /// </summary>
        private void RefreshBaseOptionQuote()
        {
            // One request per product of the current class's market code. Only ProdCode and
            // MarketCode are copied into each QuoteCode.
            var request = new List<QuoteCode>();
            foreach (var item in this.ProductOptionList)
            {
                if (item.MarketCode == this.CurOptionClass.IUVMarketCode)
                {
                    var one = new QuoteCode();
                    one.ProdCode = item.ProdCode;
                    one.MarketCode = item.MarketCode;
                    request.Add(one);
                }

            }

            // The fetches run in parallel and each writes its own key in the ConcurrentDictionary.
            // If a code appears twice, the last fetch to finish wins.
            Parallel.ForEach(request, item =>
            {
                // K-line keys are the IV codes ("IV" and the option code). Thirty daily bars are requested, going
                // backward.
                var prodCode = IVManager.TopicString_IV + item.ProdCode;
                var newKlines = IuvContext.QuoteAdapter.GetKLineByOffset(prodCode, IVManager.MarketCode_IV, KLinePeriod.Day, 0, -1, 30, SearchDirection.Backward, RightRecoveryMode.NoRecovery, null).ToList();
                // The check followed by the indexer or TryAdd replaces the bars of a known code
                // and adds a new code; an existing entry is always overwritten.
                if (K_list.ContainsKey(prodCode))
                    K_list[prodCode] = newKlines;
                else
                    K_list.TryAdd(prodCode, newKlines);
            });
        }

        /// <summary>
        /// 设置各条线的名称
        /// </summary>
        public void SetLinesName()
        {
            // The order of CallLines and PutLines fixes the series offsets: entry 0 (BIV) becomes
            // series 3i, entry 1 (AIV) 3i+1 and entry 2 (theoretical) 3i+2 for month i. WriteCsv
            // and the visibility code rely on that order.
            CallLines = new List<string>();
            PutLines = new List<string>();
            CallBIVName = "CallBIV";
            CallAIVName = "CallAIV";
            PutBIVName = "PutBIV";
            PutAIVName = "PutAIV";
            TheoreticalIVCallName = "TheoreticalIVCall";
            TheoreticalIVPutName = "TheoreticalIVPut";
            CallLines.Add(CallBIVName);
            CallLines.Add(CallAIVName);
            CallLines.Add(TheoreticalIVCallName);
            PutLines.Add(PutBIVName);
            PutLines.Add(PutAIVName);
            PutLines.Add(TheoreticalIVPutName);
        }
        /// <summary>
        /// 初始化勾选状态
        /// </summary>
        public void InitChecks()
        {
            // All six IV series start visible; the visibility code reads these flags after every
            // IV rebuild.
            CallBIVChecked = true;
            CallAIVChecked = true;
            PutBIVChecked = true;
            PutAIVChecked = true;
            TheoreticalIVCallChecked = true;
            TheoreticalIVPutChecked = true;
        }
        /// <summary>
        /// 初始化颜色
        /// </summary>
        public void InitColors()
        {
            // Default colours for the six IV series. Onexpir and Addo reapply them on every IV
            // rebuild, so a change made through the properties shows on the next redraw.
            CallBIVColor = Colors.Wheat;
            CallAIVColor = Colors.Yellow;
            PutBIVColor = Colors.Green;
            PutAIVColor = Colors.Blue;
            TheoreticalIVCallColor = Colors.Red;
            TheoreticalIVPutColor = Colors.White;
        }
        /// <summary>
        /// 初始化颜色和线条
        /// </summary>
        public void InitParams()
        {
            // Checks and colours are set before SetLinesName, and all three must be done before
            // the first IV rebuild builds its series from CallLines and PutLines.
            InitChecks();
            InitColors();
            SetLinesName();
        }
        /// <summary>
        /// 调整看涨Y轴刻度
        /// </summary>
        private void ChangeCallYXAxisLineScale()
        {
            // Axes[1] is the left Y axis, the second axis InitPlotView adds. Equal extremes get a
            // symmetric range: 0 gives -0.001..0.001, and 25 gives step 25 and range 0..50.
            // Otherwise, max 30 and min 20 give step round(10/4, 2) = 2.5, Maximum max(32.5,
            // 30.001) = 32.5 and Minimum 17.5.
            var axis = this.VolatilityCallSmile.Axes[1];
            if (this.CallMaxY == this.CallMinY)
            {
                if (this.CallMaxY == 0)
                {
                    axis.MajorStep = this.defaultMajorStep;
                    axis.Maximum = this.defaultMajorStep;
                    axis.Minimum = -this.defaultMajorStep;
                    return;
                }
                axis.MajorStep = Math.Max(this.defaultMajorStep, Math.Abs(this.CallMaxY));
                axis.Maximum = this.CallMaxY + axis.MajorStep;
                axis.Minimum = this.CallMaxY - axis.MajorStep;
                return;
            }
            // A tiny range can round the step down to zero. For example, max 0.004 and min 0.002
            // give 0.0005, which rounds to 0.00, so the step falls back to 0.001 and the range
            // becomes 0.001..0.005.
            var step = Math.Round(Math.Abs(this.CallMaxY - this.CallMinY) / this.argumentAccuracy, this.magnificationPower, MidpointRounding.AwayFromZero);
            axis.MajorStep = step <= 0 ? this.defaultMajorStep : step;
            axis.Maximum = Math.Max(this.CallMaxY + axis.MajorStep, this.CallMaxY + this.defaultMajorStep);
            axis.Minimum = Math.Min(this.CallMinY - axis.MajorStep, this.CallMinY - this.defaultMajorStep);
        }
        /// <summary>
        /// 调整看跌Y轴刻度
        /// </summary>
        private void ChangePutYXAxisLineScale()
        {
            // Same rules as the call axis, applied to the put chart's left axis with PutMaxY and
            // PutMinY.
            var axis = this.VolatilityPutSmile.Axes[1];
            if (this.PutMaxY == this.PutMinY)
            {
                if (this.PutMaxY == 0)
                {
                    axis.MajorStep = this.defaultMajorStep;
                    axis.Maximum = this.defaultMajorStep;
                    axis.Minimum = -this.defaultMajorStep;
                    return;
                }
                axis.MajorStep = Math.Max(this.defaultMajorStep, Math.Abs(this.PutMaxY));
                axis.Maximum = this.PutMaxY + axis.MajorStep;
                axis.Minimum = this.PutMaxY - axis.MajorStep;
                return;
            }
            var step = Math.Round(Math.Abs(this.PutMaxY - this.PutMinY) / this.argumentAccuracy, this.magnificationPower, MidpointRounding.AwayFromZero);
            axis.MajorStep = step <= 0 ? this.defaultMajorStep : step;
            axis.Maximum = Math.Max(this.PutMaxY + axis.MajorStep, this.PutMaxY + this.defaultMajorStep);
            axis.Minimum = Math.Min(this.PutMinY - axis.MajorStep, this.PutMinY - this.defaultMajorStep);
        }

        /// <summary>
        /// 获取IV及基础合约快照
        /// </summary>
        private void RefreshBaseInitalOptionIVSnapShot()
        {
            // Snapshots are cached per class name in AllOptionIVQuoteDict and
            // AllBaseOptionQuoteDict. A non-empty cached entry is reused; an empty one triggers a
            // fresh fetch, which is how theout forces a reload after clearing them.
            try
            {

                // A cache that has entries but no key for this class throws KeyNotFoundException.
                // The catch then returns with both dictionaries unchanged; OnOptionClassChanged
                // adds empty entries first to avoid this.
                if (AllOptionIVQuoteDict.Count != 0 && AllOptionIVQuoteDict[CurOptionClass.Name].Count != 0)
                {
                    IVOptionQuoteDict = AllOptionIVQuoteDict[CurOptionClass.Name];
                }
                else
                {
                    IVOptionQuoteDict = null;
                    // ToDictionary throws on a repeated ProdCode, which also lands in the catch
                    // and skips the base snapshot fetch.
                    IVOptionQuoteDict = OptionShotManager.Instance.GetIVSnapShot(CurOptionClass.Name, this, -1).ToDictionary(s => s.ProdCode);
                    AllOptionIVQuoteDict[CurOptionClass.Name] = this.IVOptionQuoteDict;
                }
                // The base snapshot follows the same reuse-or-fetch rule and is keyed by the plain
                // option code. The IV dictionary above is keyed by "IV" plus the code.
                if (AllBaseOptionQuoteDict.Count != 0 && AllBaseOptionQuoteDict[CurOptionClass.Name].Count != 0)
                {
                    BaseOptionQuoteDict = AllBaseOptionQuoteDict[CurOptionClass.Name];
                }
                else
                {
                    BaseOptionQuoteDict = null;
                    BaseOptionQuoteDict = OptionShotManager.Instance.GetSnapShot(CurOptionClass.Name, this, -1).ToDictionary(s => s.ProdCode);
                    AllBaseOptionQuoteDict[CurOptionClass.Name] = BaseOptionQuoteDict;
                }
            }

            catch (Exception e)
            {
                return;
            }

        }
        /// <summary>
        /// 获取所有期权下标的实时或快照数据
        /// </summary>
        private void RefreshBaseOptionSnapShot()
        {
            // Starts a background task that refetches both snapshot sets for the current class
            // forever, pausing 10 ms between rounds, and writes them into the per-class caches.
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    var value = OptionShotManager.Instance.GetIVSnapShot(CurOptionClass.Name, this, -1).ToDictionary(s => s.ProdCode);
                    AllOptionIVQuoteDict[CurOptionClass.Name] = value;
                    var dictValue = OptionShotManager.Instance.GetSnapShot(CurOptionClass.Name, this, -1).ToDictionary(s => s.ProdCode);
                    AllBaseOptionQuoteDict[CurOptionClass.Name] = dictValue;
                    Thread.Sleep(10);
                }
            });
        }

        /// <summary>
        /// 获取期权合约类型
        /// </summary>
        /// <returns></returns>
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            // Every class goes into AllOptionClasss, which is appended to rather than replaced.
            // Only classes of the current market type are returned, and the first of them becomes
            // CurOptionClass, or null if there is none.
            var optionClasss = new List<HSQCOTOptionClass>();
            foreach (var item in this.OptionClassInfos)
            {
                var a = new HSQCOTOptionClass(item);
                if (item.MarketType == MarketType.Value)
                {
                    optionClasss.Add(a);
                }
                this.AllOptionClasss.Add(a);
            }
            this.CurOptionClass = optionClasss.FirstOrDefault();
            return optionClasss;
        }
        /// <summary>
        /// 获取合约月份集合
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<SELLAFENOptionExpiration> GetMonth()
        {
            // Collects the distinct months of the products whose class matches the current market
            // type and, case-insensitively, the current class name.
            var p = new ObservableCollection<SELLAFENOptionExpiration>();
            foreach (var item in this.ProductOptionList)
            {
                var optionClass = AllOptionClasss.Where(s => s.IUVMarketCode == item.MarketCode).FirstOrDefault();
                if (optionClass != null && optionClass.MarketType == MarketType.Value && optionClass.Name.ToUpper() == this.CurOptionClass.Name.ToUpper())
                {
                    // Takes characters 2 to 5 of ExpireDate's text; for example, the text
                    // "12345678" gives "3456".
                    var month = item.ExpireDate.ToString().Substring(2, 4);
                    var h = new SELLAFENOptionExpiration();
                    // Only the first product seen for a month creates the entry, so that product's
                    // ExpireDate represents the month. The plotting code later matches contracts
                    // on that exact ExpireDate.
                    if (p.Where(e => e.Month == month).FirstOrDefault() == null)
                    {
                        h.Month = month;
                        h.ExpireDate = item.ExpireDate;
                        p.Add(h);
                    }
                }
            }
            // Ordered by the Month text, and the returned collection is rebuilt in that order.
            p = new ObservableCollection<SELLAFENOptionExpiration>(p.OrderBy(x => x.Month).ToList());
            return p;
        }


        /// <summary>
        /// 过滤行情合约类型
        /// </summary>
        private void InitialProductOptionList()
        {
            // Null CallPut and ExpireDate place no call/put or expiry condition on the request;
            // the market codes and underlyings narrow it instead.
            var param = new OptionFilterParam();
            param.CallPut = null;
            param.ExpireDate = null;
            // The same four market codes GetSubjectCode requests underlyings for.
            param.MarketCodes = new List<string>() { "SHSE.OTC", "SHFE.OTC", "DCE.OTC", "DLC.OTC" };
            param.RFVValues = new List<IUV.Common.Models.RFVValue>() { RFVValue.Price, RFVValue.NotHasValue, RFVValue.Volatility };

            // The underlyings come from AllSublectCodes, so GetSubjectCode must have run first.
            param.UnderlyingQuoteModels = GetQuoteCodes();
            this.ProductOptionList = IuvContext.QuoteAdapter.GetProductList(param);
        }
        /// <summary>
        /// 基础合约
        /// </summary>
        /// <returns></returns>
        public IList<QuoteCode> GetQuoteCodes()
        {
            // One QuoteCode per underlying snapshot, with only ProdCode and MarketCode copied. An
            // empty AllSublectCodes gives an empty list.
            var quoteCodes = new List<QuoteCode>();
            foreach (var subject in this.AllSublectCodes)
            {
                QuoteCode quoteCode = new QuoteCode();
                quoteCode.ProdCode = subject.ProdCode;
                quoteCode.MarketCode = subject.MarketCode;
                quoteCodes.Add(quoteCode);
            }
            return quoteCodes;
        }
        /// <summary>
        /// 默认参数
        /// </summary>
        private void DefaultValue()
        {
            // Recomputes the classes for the current market type and selects the first, but draws
            // nothing; the charts change on the next class selection.
            this.OptionClasss = this.AllOptionClasss.Where(s => s.MarketType == MarketType.Value).ToList();
            this.CurOptionClass = this.OptionClasss.FirstOrDefault();
        }
        /// <summary>
        /// 初始化操作
        /// </summary>
        private void InitParolisis()
        {
            // Dispatcher.Invoke runs the block on the application's dispatcher thread and waits
            // for it to finish, so IndexClass and CurIndexClass are set before Init goes on.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var str = "波动率曲面,IV";
                // Two entries: the volatility surface and IV, the smile view.
                string[] strArr = str.Split(',');
                foreach (string s in strArr)
                {
                    this.IndexClass.Add(s);
                }
                this.CurIndexClass = this.IndexClass.FirstOrDefault();
            });

        }
        /// <summary>
        /// 期权类型改变后重新加载
        /// </summary>
        private void OnOptionClassChanged()
        {
            // Holding lockObject keeps a timer tick from refreshing snapshots or redrawing while
            // the class, months and caches are being switched.
            lock (lockObject)
            {
                if (this.CurOptionClass != null)
                {
                    // An empty entry per class name makes sure the cache lookups find a key; being
                    // empty, it also triggers the fetch in RefreshBaseInitalOptionIVSnapShot.
                    if (!AllBaseOptionQuoteDict.ContainsKey(CurOptionClass.Name))
                    {
                        AllBaseOptionQuoteDict.Add(CurOptionClass.Name, new Dictionary<string, QuoteSnapshot>());
                    }
                    if (!AllOptionIVQuoteDict.ContainsKey(CurOptionClass.Name))
                    {
                        AllOptionIVQuoteDict.Add(CurOptionClass.Name, new Dictionary<string, QuoteSnapshot>());
                    }
                    // Months are recomputed for the new class, and only the first is selected.
                    // With no months, FirstOrDefault gives null and that null becomes the only
                    // selected entry.
                    this.OptionExpirations = GetMonth();
                    var expirations = new ObservableCollection<SELLAFENOptionExpiration>();
                    expirations.Add(OptionExpirations.FirstOrDefault());
                    this.CurOptionExpirations = expirations;
                    this.RefreshBaseInitalOptionIVSnapShot();
                    this.RefreshOptionTCodesBaseInitalOption();
                    // The Y ranges are reset before drawing so the new class's values set a fresh
                    // range instead of widening the old class's range.
                    this.InitValues();
                    // Redraws in whichever layout CurIndexClass selects.
                    this.OnIndexClassSelected();
                }
            }
        }
        /// <summary>
        /// 重置Y轴刻度范围
        /// </summary>
        private void InitValues()
        {
            // This exact pair of infinities is what the redraw methods treat as "range not set
            // yet".
            this.PutMaxY = double.NegativeInfinity;
            this.PutMinY = double.PositiveInfinity;
            this.CallMaxY = double.NegativeInfinity;
            this.CallMinY = double.PositiveInfinity;
        }

        /// <summary>
        /// 更新基础合约的价格
        /// </summary>
        private void RefreshOptionTCodesBaseInitalOption()
        {
            // Goes through the OptionTCodes grouped under the current market code. An entry
            // missing from either snapshot dictionary throws into the inner catch, so that option
            // keeps its old values while the loop goes on.
            try
            {
                foreach (var item in this.AllOptionCodeDcit[this.CurOptionClass.IUVMarketCode])
                {
                    try
                    {
                        var quote2 = this.BaseOptionQuoteDict[item.OptionCode];
                        // The mid price is the mean of the top offer and the top bid. For example,
                        // offer 1.20 and bid 1.10 give 1.15. An empty book side throws, and that
                        // option is skipped while the loop goes on.
                        item.MiddleValue = (quote2.OfferInfos[0].Price + quote2.BidInfos[0].Price) / 2;
                        item.ExercisePrice = (double)quote2.ExercisePrice;
                        item.ExerciseDate = quote2.ExerciseDate;
                        item.ExpireMonth = quote2.ExpireDate;
                        item.Volume = quote2.TotalAmount;
                        item.CallPut = quote2.CallPut;
                        // The open position falls back to TotalAmount when Position is zero; for
                        // example, Position 0 with TotalAmount 120 gives 120.
                        item.UnCloseContract = quote2.Position == 0 ? (double)quote2.TotalAmount : quote2.Position;
                        // IV figures are read from the IV snapshot keyed by "IV" plus the option
                        // code, as set in InitOptionTCodes.
                        var quote = IVOptionQuoteDict[item.IVOptionCode];
                        item.Detla = (double)quote.Delta;
                        item.Vega = ((double)quote.Vega);
                        item.Gamma = ((double)quote.Gamma);
                        item.TheoreticalPrice = ((double)quote.TheoPrice);
                        item.Theta = ((double)quote.Theta);
                        item.Rho = ((double)quote.Rho);
                        item.ExtrinsicValue = ((double)quote.TimeValue);
                        // Call ask and bid IVs come from the first IV level only. When a side has
                        // no levels, the previous CallAskIV or CallBidIV is kept.
                        if (quote.IVOfferInfos != null && quote.IVOfferInfos.Count > 0 && item.CallPut == "C")
                        {
                            item.CallAskIV = (double)quote.IVOfferInfos[0].IV;
                        }
                        if (quote.IVBidInfos != null && quote.IVBidInfos.Count > 0 && item.CallPut == "C")
                        {
                            item.CallBidIV = (double)quote.IVBidInfos[0].IV;
                        }
                        // Call intrinsic value is max(0, S - K). For example, an underlying at
                        // 3.10 and strike 3.00 give 0.10, while 2.90 gives 0. A missing underlying
                        // key rethrows, and the inner catch skips the rest of this option.
                        if (item.CallPut == "C")
                        {
                            item.CallTHIV = ((double)quote.TheoIV);
                            try
                            {
                                var pasr = (double)SubjectQuoteDict[item.Underlying.ToUpper()].LastPrice;
                                item.InnerPalue = Math.Max(0, pasr - item.ExercisePrice);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                        if (quote.IVOfferInfos != null && quote.IVOfferInfos.Count > 0 && item.CallPut == "P")
                        {
                            item.PutAskIV = (double)quote.IVOfferInfos[0].IV;
                        }
                        if (quote.IVBidInfos != null && quote.IVBidInfos.Count > 0 && item.CallPut == "P")
                        {
                            item.PutBidIV = (double)quote.IVBidInfos[0].IV;
                        }
                        // Put intrinsic value is max(0, K - S). For example, strike 3.00 and an
                        // underlying at 2.90 give 0.10. The underlying code is upper-cased for the
                        // lookup, so SubjectQuoteDict keys must be upper-case to match.
                        if (item.CallPut == "P")
                        {
                            item.PutTHIV = ((double)quote.TheoIV);
                            try
                            {
                                var pasr = (double)SubjectQuoteDict[item.Underlying.ToUpper()].LastPrice;
                                item.InnerPalue = Math.Max(0, item.ExercisePrice - pasr);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// 获取k线数据
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private List<double> GetDayMa(List<KLineInfo> item, int n)
        {
            // Averages of n consecutive closes, rounded to 4 decimals, one per start index i from
            // 0 to Count - n - 1. For example, 30 bars and n 5 give 25 averages, the last covering
            // bars 24 to 28. A list with Count at most n gives an empty result.
            List<double> Ma_list = new List<double>();
            var refreshedKLine = item.Select(k => k.ClosePrice).ToList();
            for (int i = 0; i < item.Count - n; i++)
            {
                double sum = 0;
                for (int k = 0; k < n; k++)
                {
                    sum += (double)refreshedKLine[i + k];
                }
                Ma_list.Add(Math.Round(sum / n, 4));
            }
            return Ma_list;
        }
        /// <summary>
        /// Fills the current market's OptionTCodes with Greeks, IVs and intrinsic value, then with
        /// prices. Both lookups use BaseOptionQuoteDict, by IVOptionCode first and then by
        /// OptionCode. There is no catch here, so a missing key ends the loop and reaches the
        /// caller.
        /// </summary>
        private void RefreshOptionTCodesBaseInitalOptionDetla()
        {
            foreach (var item in AllOptionCode)
            {
                if (item.MarketCode == CurOptionClass.IUVMarketCode)
                {
                    var quote = BaseOptionQuoteDict[item.IVOptionCode];
                    item.Detla = (double)quote.Delta;
                    item.Vega = ((double)quote.Vega);
                    item.Gamma = ((double)quote.Gamma);
                    item.TheoreticalPrice = ((double)quote.TheoPrice);
                    item.Theta = ((double)quote.Theta);
                    item.Rho = ((double)quote.Rho);
                    item.ExtrinsicValue = ((double)quote.TimeValue);
                    if (quote.IVOfferInfos != null && quote.IVOfferInfos.Count > 0 && item.CallPut == "C")
                    {
                        item.CallAskIV = (double)quote.IVOfferInfos[0].IV;
                    }
                    if (quote.IVBidInfos != null && quote.IVBidInfos.Count > 0 && item.CallPut == "C")
                    {
                        item.CallBidIV = (double)quote.IVBidInfos[0].IV;
                    }
                    // The call/put test uses the item's existing CallPut, because CallPut is
                    // refreshed from quote2 only at the end of this iteration.
                    if (item.CallPut == "C")
                    {
                        item.CallTHIV = ((double)quote.TheoIV);
                        try
                        {
                            var pasr = (double)SubjectQuoteDict[item.Underlying.ToUpper()].LastPrice;
                            item.InnerPalue = Math.Max(0, pasr - item.ExercisePrice);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    if (quote.IVOfferInfos != null && quote.IVOfferInfos.Count > 0 && item.CallPut == "P")
                    {
                        item.PutAskIV = (double)quote.IVOfferInfos[0].IV;
                    }
                    if (quote.IVBidInfos != null && quote.IVBidInfos.Count > 0 && item.CallPut == "P")
                    {
                        item.PutBidIV = (double)quote.IVBidInfos[0].IV;
                    }
                    if (item.CallPut == "P")
                    {
                        item.PutTHIV = ((double)quote.TheoIV);
                        try
                        {
                            var pasr = (double)SubjectQuoteDict[item.Underlying.ToUpper()].LastPrice;
                            item.InnerPalue = Math.Max(0, item.ExercisePrice - pasr);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                    // The mid price, strike, dates and volumes are refreshed after the Greeks; an
                    // empty bid or offer book throws here.
                    var quote2 = BaseOptionQuoteDict[item.OptionCode];
                    item.MiddleValue = (quote2.OfferInfos[0].Price + quote2.BidInfos[0].Price) / 2;
                    item.ExercisePrice = (double)quote2.ExercisePrice;
                    item.ExerciseDate = quote2.ExerciseDate;
                    item.ExpireMonth = quote2.ExpireDate;
                    item.Volume = quote2.TotalAmount;
                    item.CallPut = quote2.CallPut;
                    item.UnCloseContract = quote2.Position == 0 ? (double)quote2.TotalAmount : quote2.Position;
                }
            }
        }

        /// <summary>
        /// 设定初始化主力合约显示区的合约代码
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<HSQCOTSubjectCode> GetSubjectCode()
        {
            // Loads the underlyings for the four market codes into AllSublectCodes, then returns
            // them as HSQCOTSubjectCode entries ordered by ExpireDate.
            var smodelCodes = new ObservableCollection<HSQCOTSubjectCode>();
            this.AllSublectCodes = IuvContext.QuoteAdapter.GetUnderlyingList(new List<string>() { "SHSE.OTC", "SHFE.OTC", "DCE.OTC", "DLC.OTC" }).ToList();
            foreach (var item in this.AllSublectCodes)
            {
                var smodelCode = new HSQCOTSubjectCode();
                smodelCode.SubjectName = item.Name;
                smodelCode.SubjectCode = item.ProdCode;
                smodelCode.MarketCode = item.Mic;
                smodelCode.ExpireDate = item.ExpireDate;
                smodelCodes.Add(smodelCode);
            }

            smodelCodes = new ObservableCollection<HSQCOTSubjectCode>(smodelCodes.OrderBy(x => x.ExpireDate).ToList());
            return smodelCodes;

        }
        /// <summary>
        /// 初始化基础数据
        /// </summary>
        private void InitSubjectQuoteDict()
        {
            // Replaces the whole dictionary. Intrinsic values are computed from its LastPrice
            // entries.
            this.SubjectQuoteDict = SELLAFENOptionHelper.Instance.GetSubjectQuoteDict();
        }
        /// <summary>
        /// 初始化期权合约集合
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<OptionTCode> InitOptionTCodes()
        {

            // Returns an empty set without touching AllOptionCodeDcit when no month is selected.
            // Otherwise it builds one OptionTCode per product of every class and month; the month
            // filter is applied only when plotting.
            var modelCodes = new ObservableCollection<OptionTCode>();
            if (CurOptionExpirations.Count() == 0)
            {
                HSUCF.Core.UcfContext.LogInfo(string.Format("期权合约所选月份个数必须大于0"));
                return modelCodes;
            }

            foreach (var item in ProductOptionList)
            {
                // Products are grouped by market code, so RefreshOptionTCodesBaseInitalOption can
                // walk just the current class's contracts. Entries are appended to existing
                // groups, never replaced.
                if (!AllOptionCodeDcit.Keys.Contains(item.MarketCode))
                {
                    AllOptionCodeDcit.Add(item.MarketCode, new List<OptionTCode>());
                }
                var modelCode = new OptionTCode();
                modelCode.OptionCode = item.ProdCode;
                modelCode.IVMarketCode = IVManager.MarketCode_IV;
                // The IV quote for an option lives under the code prefixed with "IV", and the
                // IV snapshot lookups rely on this key.
                modelCode.IVOptionCode = IVManager.TopicString_IV + item.ProdCode;
                modelCode.MarketCode = item.MarketCode;
                modelCode.OptionName = item.Name;
                modelCode.ExercisePrice = (double)item.ExercisePrice;
                modelCode.ExerciseDate = item.ExerciseDate;
                modelCode.ExpireMonth = item.ExpireDate;
                modelCode.Volume = item.TotalAmount;
                modelCode.CallPut = item.CallPut;
                // A starting mid from the product list's buy and sell prices; for example, 0.50
                // and 0.56 give 0.53. Snapshot refreshes and quote events replace it later.
                modelCode.MiddleValue = (item.BuyPrice + item.SellPrice) / 2;
                modelCode.Underlying = item.Underlying;
                modelCodes.Add(modelCode);
                AllOptionCodeDcit[item.MarketCode].Add(modelCode);
            }
            // AllOptionCodeDcit.Count() is the number of market-code groups, not the number of
            // contracts.
            HSUCF.Core.UcfContext.LogInfo(string.Format("期权合约集合数量为:{0}", AllOptionCodeDcit.Count()));
            return modelCodes;
        }
        /// <summary>
        /// 根据指数类型获取值
        /// </summary>
        /// <param name="optionCode"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private double GetPriceByIndex(OptionTCode optionCode, string index)
        {
            // Maps the selected index name to one OptionTCode field. An index name with no case,
            // such as the first entry InitParolisis adds, yields 0, so every point of that series
            // lies at zero.
            switch (index)
            {
                case "Argrt希腊字母Delta": return optionCode.Detla;
                case "Argrt希腊字母Vega": return ((double)optionCode.Vega);
                case "Argrt希腊字母Gamma": return ((double)optionCode.Gamma);
                case "Argrt希腊字母Theta": return ((double)optionCode.Theta);
                case "Argrt希腊字母Rho": return ((double)optionCode.Rho);
                case "Argrt理论价格": return ((double)optionCode.TheoreticalPrice);
                case "Argrt剩余数量": return (double)optionCode.Volume;
                case "Argrt未平仓数量": return (double)optionCode.UnCloseContract;
                case "Calc实值": return ((double)optionCode.InnerPalue);
                case "Calc时间价值": return ((double)optionCode.ExtrinsicValue);
                case "Calc中间价": return ((double)optionCode.MiddleValue);
                default: return 0;
            }
        }
        /// <summary>
        /// 计算看涨期权IV微笑
        /// </summary>
        public void OnCallIndexChanged()
        {
            // Non-IV layout: month k's call contracts go into series k. The values are not scaled,
            // unlike the IV layout's times 100.
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;
            //过滤期权代码
            var optionCodeSet = AllOptionCode.Where(s => s.MarketCode == CurOptionClass.IUVMarketCode).ToList().OrderBy(s => s.ExercisePrice).ToList();
            lock (this.VolatilityCallSmile.SyncRoot)
            {
                // 保证在多个MonthIndex下面数据都被赋值
                var index = 0;
                foreach (var date in this.CurOptionExpirations)
                {
                    //过滤出Call的合约
                    foreach (var optioncode in optionCodeSet)
                    {
                        if (optioncode.CallPut == "C" && date.ExpireDate == optioncode.ExpireMonth)
                        {
                            // The value follows CurIndexClass, as read when this redraw runs.
                            var point = GetPriceByIndex(optioncode, CurIndexClass);
                            (this.VolatilityCallSmile.Series[index] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, point));
                            max = Math.Max(max, point);
                            min = Math.Min(min, point);
                        }
                    }
                    index++;
                }
                // Same widen-only rule as the IV path, here evaluated while the call chart's
                // SyncRoot is held.
                if ((this.CallMaxY == Double.NegativeInfinity && this.CallMinY == Double.PositiveInfinity) || (max > this.CallMaxY || min < this.CallMinY))
                {
                    this.CallMaxY = max;
                    this.CallMinY = min;
                    ChangeCallYXAxisLineScale();
                }
                // InvalidatePlot(true) tells the view the data changed, so the new points and axis
                // range show on the next render.
                this.VolatilityCallSmile.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// 计算看跌期权IV微笑
        /// </summary>
        public void OnPutIndexChanged()
        {
            // Put counterpart of OnCallIndexChanged: month k's put contracts go into series k, and
            // the put range widens only when the new values fall outside it.
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;
            var optionCodeSet = AllOptionCode.Where(s => s.MarketCode == CurOptionClass.IUVMarketCode).ToList().OrderBy(s => s.ExercisePrice).ToList();
            lock (this.VolatilityPutSmile.SyncRoot)
            {
                var index = 0;
                foreach (var date in this.CurOptionExpirations)
                {
                    //过滤出Put的合约
                    foreach (var optioncode in optionCodeSet)
                    {
                        // Only contracts with CallPut "P" whose ExpireMonth matches the month's
                        // ExpireDate are drawn.
                        if (optioncode.CallPut == "P" && date.ExpireDate == optioncode.ExpireMonth)
                        {
                            var point = GetPriceByIndex(optioncode, CurIndexClass);
                            (this.VolatilityPutSmile.Series[index] as LineSeries).Points.Add(new DataPoint(optioncode.ExercisePrice, point));
                            max = Math.Max(max, point);
                            min = Math.Min(min, point);
                        }
                    }
                    index++;
                }
                if ((this.PutMaxY == Double.NegativeInfinity && this.PutMinY == Double.PositiveInfinity) || (max > this.PutMaxY || min < this.PutMinY))
                {
                    this.PutMaxY = max;
                    this.PutMinY = min;
                    ChangePutYXAxisLineScale();
                }
                this.VolatilityPutSmile.InvalidatePlot(true);
            }

        }

        /// <summary>
        /// 初始化PlotView
        /// </summary>
        private PlotModel InitPlotView(PlotModel a)
        {
            // A model is created only for a null argument. Axes[0] is the bottom strike axis and
            // Axes[1] the left value axis that the rescale methods address; zoom and pan are off
            // on both.
            if (a == null)
            {
                a = new PlotModel();
                var xlinearAxis = new OxyPlot.Axes.LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    MajorGridlineStyle = LineStyle.Solid,//网格线样式 
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = OxyPlot.Axes.TickStyle.None
                };
                a.Axes.Add(xlinearAxis);
                var ylinearAxis = new OxyPlot.Axes.LinearAxis()
                {
                    Position = AxisPosition.Left,
                    MajorGridlineStyle = LineStyle.Solid,//网格线样式 
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    MaximumPadding = 0.4,
                    MinimumPadding = 0.4,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = OxyPlot.Axes.TickStyle.None
                };

                a.Axes.Add(ylinearAxis);
                // Dark plot area and background with white text, so the light default series
                // colours stay readable.
                a.PlotAreaBackground = OxyPlot.OxyColor.Parse("#202020");
                a.PlotAreaBorderColor = OxyColor.Parse("#4a4a4a");
                a.TextColor = OxyColor.Parse(Colors.White.ToString());
                a.Background = OxyPlot.OxyColor.Parse("#202020");
                a.TitleColor = OxyColor.Parse(Colors.White.ToString());
                a.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
                // Any default legends are replaced by a single horizontal legend, which is shown
                // only in the non-IV layout.
                a.Legends.Clear();
                a.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });
            }
            return a;
        }
        /// <summary>
        /// 添加折线图的线(买时间线)
        /// </summary>
        private void AddLineSeriesByMul(ObservableCollection<SELLAFENOptionExpiration> optionExpirations)
        {
            // One call series per month, titled "<index>-<month>-Call". The fixed dark-blue colour
            // is immediately replaced by ColorList[index]; month position and series position are
            // the same.
            int index = 0;
            foreach (var date in optionExpirations)
            {
                this.VolatilityCallSmile.Series.Add(new LineSeries() { Title = CurIndexClass + "-" + date.Month + "-Call", MarkerType = MarkerType.Square, Color = OxyColor.FromRgb(7, 3, 167), LineStyle = LineStyle.Dash, CanTrackerInterpolatePoints = false });
                (this.VolatilityCallSmile.Series[index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(ColorList[index].R, ColorList[index].G, ColorList[index].B);
                (this.VolatilityCallSmile.Series[index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(ColorList[index].R, ColorList[index].G, ColorList[index].B);
                index++;
            }
        }
        /// <summary>
        /// 添加折线图的线(卖时间线)
        /// </summary>
        private void AddLineSeriesByMuls(ObservableCollection<SELLAFENOptionExpiration> optionExpirations)
        {
            // Put counterpart, titled "<index>-<month>-Put". The same ColorList entry is used for
            // the same month position on both charts.
            int index = 0;
            foreach (var date in optionExpirations)
            {
                this.VolatilityPutSmile.Series.Add(new LineSeries() { Title = CurIndexClass + "-" + date.Month + "-Put", MarkerType = MarkerType.Square, Color = OxyColor.FromRgb(7, 3, 167), LineStyle = LineStyle.Dash, CanTrackerInterpolatePoints = false });
                (this.VolatilityPutSmile.Series[index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(ColorList[index].R, ColorList[index].G, ColorList[index].B);
                (this.VolatilityPutSmile.Series[index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(ColorList[index].R, ColorList[index].G, ColorList[index].B);
                index++;
            }
        }
        /// <summary>
        /// 添加折线图的线(买时间线)
        /// </summary>
        private void AddmLineSeriesByMul(ObservableCollection<SELLAFENOptionExpiration> optionExpirations)
        {
            // Adds one series per CallLines entry per month, then colours positions 3i, 3i+1 and
            // 3i+2. This assumes the chart was empty and CallLines has exactly three entries.
            int index = 0;
            foreach (var date in optionExpirations)
            {
                foreach (var item in CallLines)
                {
                    this.VolatilityCallSmile.Series.Add(new LineSeries() { Title = item + "-" + date.Month + "-Call", MarkerType = MarkerType.Square, Color = OxyColor.FromRgb(7, 3, 167), LineStyle = LineStyle.Dash, CanTrackerInterpolatePoints = false });
                }

                (this.VolatilityCallSmile.Series[3 * index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);
                (this.VolatilityCallSmile.Series[3 * index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);

                (this.VolatilityCallSmile.Series[3 * index + 1] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);
                (this.VolatilityCallSmile.Series[3 * index + 1] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);

                (this.VolatilityCallSmile.Series[3 * index + 2] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(TheoreticalIVCallColor.R, TheoreticalIVCallColor.G, TheoreticalIVCallColor.B);
                (this.VolatilityCallSmile.Series[3 * index + 2] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(TheoreticalIVCallColor.R, TheoreticalIVCallColor.G, TheoreticalIVCallColor.B);

                index++;
            }
        }
        /// <summary>
        /// Builds the put IV series with the same three-per-month layout, titled from PutLines and
        /// coloured from the put colour properties.
        /// </summary>
        private void AddMLineSeriesByMul(ObservableCollection<SELLAFENOptionExpiration> optionExpirations)
        {
            int index = 0;
            foreach (var date in optionExpirations)
            {
                foreach (var item in PutLines)
                {
                    this.VolatilityPutSmile.Series.Add(new LineSeries() { Title = item + "-" + date.Month + "-Put", MarkerType = MarkerType.Square, Color = OxyColor.FromRgb(7, 3, 167), LineStyle = LineStyle.Dash, CanTrackerInterpolatePoints = false });
                }

                (this.VolatilityPutSmile.Series[3 * index] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);
                (this.VolatilityPutSmile.Series[3 * index] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);

                (this.VolatilityPutSmile.Series[3 * index + 1] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);
                (this.VolatilityPutSmile.Series[3 * index + 1] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);

                (this.VolatilityPutSmile.Series[3 * index + 2] as LineSeries).Color = OxyPlot.OxyColor.FromRgb(TheoreticalIVPutColor.R, TheoreticalIVPutColor.G, TheoreticalIVPutColor.B);
                (this.VolatilityPutSmile.Series[3 * index + 2] as LineSeries).MarkerStroke = OxyPlot.OxyColor.FromRgb(TheoreticalIVPutColor.R, TheoreticalIVPutColor.G, TheoreticalIVPutColor.B);
                index++;
            }
        }
        /// <summary>
        /// 初始化买卖类型
        /// </summary>
        private void InitVolatilityBarsChart()
        {
            // Four buy/sell choices, with the first one, Buy, selected at load.
            this.BuySellClass = new ObservableCollection<BuySellClass>();
            this.BuySellClass.Add(new BuySellClass() { Name = "买", Value = "Buy" });
            this.BuySellClass.Add(new BuySellClass() { Name = "卖", Value = "Sell" });
            this.BuySellClass.Add(new BuySellClass() { Name = "买卖", Value = "Both" });
            this.BuySellClass.Add(new BuySellClass() { Name = "中间", Value = "Middle" });
            this.CurBuySellClass = this.BuySellClass.FirstOrDefault();
        }
        /// <summary>
        /// 初始化RefreshClass
        /// </summary>
        private void InitRefreshClass()
        {
            // Refresh intervals in seconds, kept as text; RefreshInterval parses the selected one.
            this.RefreshClass.Add("5");
            this.RefreshClass.Add("10");
            this.RefreshClass.Add("30");
            this.RefreshClass.Add("60");
            // ElementAt(1) selects "10", so the default refresh period is ten seconds.
            this.CurRefreshClass = this.RefreshClass.ElementAt(1);
        }
        /// <summary>
        /// 更改Timer类
        /// </summary>
        private void RefreshInterval()
        {
            // Seconds times 1000 gives milliseconds; for example, "30" gives 30000. Text that is
            // not a number throws FormatException before the handler or timer is touched.
            this.RefreshTimer.Interval = Double.Parse(this.CurRefreshClass) * 1000;
            // Detaching before attaching keeps exactly one handler on the timer however often the
            // interval is changed.
            this.RefreshTimer.Elapsed -= new ElapsedEventHandler(theout);
            this.RefreshTimer.Elapsed += new ElapsedEventHandler(theout);
            // AutoReset keeps ticking at the interval until StopThread or OnTiming stops the
            // timer.
            this.RefreshTimer.AutoReset = true;
            this.RefreshTimer.Enabled = true;
        }
        /// <summary>
        /// 设置Timer类时间结束
        /// </summary>
        public void theout(object source, ElapsedEventArgs e)
        {
            // A System.Timers.Timer with no synchronizing object raises Elapsed on a thread-pool
            // thread. lockObject serialises the tick with class switches, and any exception,
            // including a missing main-code snapshot, is swallowed.
            lock (lockObject)
            {
                try
                {
                    // Outside the class's trading sections a tick does nothing, so the charts and
                    // caches stay as they were.
                    if (Utility.IsTradeTime(SELLAFENCommonHelper.MainCodeSnapshot[CurOptionClass.Name].MarketInfo.TradeSections) == true)
                    {
                        // The chart is redrawn from the current data first, and the snapshots are
                        // fetched afterwards. Each tick therefore shows the data loaded by the
                        // previous tick. The class's cached snapshots are emptied first, so the
                        // tick fetches them afresh instead of reusing those of its first load.
                        this.OnIndexClassSelected();
                        this.AllOptionIVQuoteDict[CurOptionClass.Name].Clear();
                        this.AllBaseOptionQuoteDict[CurOptionClass.Name].Clear();
                        this.RefreshBaseInitalOptionIVSnapShot();
                        this.RefreshOptionTCodesBaseInitalOption();
                    }
                }
                catch (Exception e1)
                {

                }
            }

        }
        /// <summary>
        /// 初始化主力合约快照
        /// </summary>
        private static void InitK_LIst()
        {
            // Static: fetches the shared main-code snapshots once, only when the shared dictionary
            // is still empty.
            if (SELLAFENCommonHelper.MainCodeSnapshot.Count == 0)
            {
                SELLAFENCommonHelper.GetMainCodeSnapshot();
            }
        }
        /// <summary>
        /// 行情通知处理
        /// 更新option的每个产品的最新价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void MAdapter_OnTotalPublished(object sender, QuoteSnapshot snapshot)
        {
            // A quote for a plain option code updates that option's mid value; otherwise a quote
            // for an IV code updates its Greeks. Each event scans AllOptionCode linearly, and the
            // charts show the changes only on their next redraw.
            var temp = AllOptionCode.Where(s => s.OptionCode == snapshot.ProdCode).FirstOrDefault();
            if (temp != null)
            {
                temp.UpdateMiddleValue(snapshot);
            }
            else
            {
                var temp2 = AllOptionCode.Where(s => s.IVOptionCode == snapshot.ProdCode).FirstOrDefault();
                if (temp2 != null)
                {
                    temp2.UpdateDetal(snapshot);
                }
            }

        }
        /// <summary>
        /// 导出期权
        /// </summary>
        private void WriteCsv(string a)
        {
            try
            {
                // The target folder is created when missing, and FileMode.Create overwrites an
                // existing file.
                System.IO.FileInfo f = new System.IO.FileInfo(a);
                if (!f.Directory.Exists)
                {
                    f.Directory.Create();
                }
                using (System.IO.FileStream fs = new System.IO.FileStream(a, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                using (System.IO.StreamWriter strw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                {
                    Dictionary<string, List<DataPoint>> dict = new Dictionary<string, List<DataPoint>>();
                    Dictionary<string, List<DataPoint>> dict2 = new Dictionary<string, List<DataPoint>>();
                    Dictionary<string, Dictionary<string, List<DataPoint>>> dict3 = new Dictionary<string, Dictionary<string, List<DataPoint>>>();
                    List<DataPoint> curpoint = new List<DataPoint>();
                    bool FirtstTime = false;
                    int number = 0, maxpoints = 0;
                    // number is the month's position among the selected months and therefore its
                    // series position. It advances for every month, even a skipped one, so the two
                    // stay aligned.
                    foreach (var expr in this.CurOptionExpirations)
                    {
                        // Only selected months still present in OptionExpirations are exported.
                        if (this.OptionExpirations.Where(t => t.Month == expr.Month).FirstOrDefault() != null)
                        {
                            // In IV mode each month maps the checked series names to their point
                            // lists, so unchecked series are left out of the file.
                            if (CurIndexClass == "IV")
                            {
                                dict3[expr.Month] = new Dictionary<string, List<DataPoint>>();
                                if (this.CallBIVChecked)
                                {
                                    dict3[expr.Month].Add(this.CallBIVName, ((this.VolatilityCallSmile.Series[3 * number] as LineSeries).Points));
                                }
                                if (this.CallAIVChecked)
                                {
                                    dict3[expr.Month].Add(this.CallAIVName, ((this.VolatilityCallSmile.Series[3 * number + 1] as LineSeries).Points));
                                }
                                if (this.TheoreticalIVCallChecked)
                                {
                                    dict3[expr.Month].Add(this.TheoreticalIVCallName, ((this.VolatilityCallSmile.Series[3 * number + 2] as LineSeries).Points));
                                }
                                if (this.PutBIVChecked)
                                {
                                    dict3[expr.Month].Add(this.PutBIVName, ((this.VolatilityPutSmile.Series[3 * number] as LineSeries).Points));
                                }
                                if (this.PutAIVChecked)
                                {
                                    dict3[expr.Month].Add(this.PutAIVName, ((this.VolatilityPutSmile.Series[3 * number + 1] as LineSeries).Points));
                                }
                                if (this.TheoreticalIVPutChecked)
                                {
                                    dict3[expr.Month].Add(this.TheoreticalIVPutName, ((this.VolatilityPutSmile.Series[3 * number + 2] as LineSeries).Points));
                                }
                                // After each month the longest point list seen so far is copied.
                                // Its X values, the strikes, become the rows of the file.
                                foreach (var item in dict3.Keys)
                                {
                                    foreach (var head in dict3[item].Keys)
                                    {
                                        var point = dict3[item][head];
                                        if (maxpoints < point.Count())
                                        {
                                            maxpoints = point.Count();
                                            curpoint = new List<DataPoint>(point);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In the other modes each month contributes its call and put
                                // series at the same position, and only the call side decides
                                // which strike list drives the rows.
                                var dictvalueCall = (this.VolatilityCallSmile.Series[number] as LineSeries).Points;
                                dict.Add(expr.Month, dictvalueCall);
                                var dictvaluePut = (this.VolatilityPutSmile.Series[number] as LineSeries).Points;
                                dict2.Add(expr.Month, dictvaluePut);
                                if (maxpoints < dictvalueCall.Count())
                                {
                                    maxpoints = dictvalueCall.Count();
                                    curpoint = new List<DataPoint>(dictvalueCall);
                                }
                            }
                        }
                        number++;
                    }
                    // Writes a block headed 买 with the call series, a blank line, then a block
                    // headed 卖 with the put series. Both blocks use the call-derived strike rows.
                    if (CurIndexClass != "IV")
                    {
                        strw.WriteLine("买");
                        Writetitle(strw, dict);
                        Writecontent(strw, dict, curpoint);
                        strw.WriteLine();
                        strw.WriteLine("卖");
                        Writetitle(strw, dict2);
                        Writecontent(strw, dict2, curpoint);
                    }
                    else
                    {
                        // WriteHead writes the header only when given false, which is the value
                        // here.
                        WriteHead(strw, dict3, FirtstTime);
                        FirtstTime = true;
                        WriteContent(strw, dict3, curpoint);

                    }

                }
                // Reached only when writing succeeded.
                MessageBox.Show(string.Format("export to {0}\n{1}", a, "export succ"), "Hint", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            catch (IOException)
            {
                // An I/O failure is shown to the user; any other exception is only logged, with no
                // message box.
                MessageBox.Show(string.Format("export to {0}\n{1}", a, "export fail"), "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                HSUCF.WPF.Core.UcfContext.LogException(ex);
            }
        }
        /// <summary>
        /// 写入标题
        /// </summary>

        private static void WriteHead(StreamWriter a, Dictionary<string, Dictionary<string, List<DataPoint>>> dict3, bool headWritten)
        {

            {
                // Writes ",," followed by ",<name>" for each series name of the first month only;
                // the break stops after one month. For example, CallBIV and PutAIV checked give
                // ",,,CallBIV,PutAIV", lining up with WriteContent's empty, strike and month
                // columns.
                if (!headWritten)
                {
                    string str = ",";
                    foreach (var item in dict3.Keys)
                    {
                        str += ",";
                        foreach (var head in dict3[item].Keys)
                        {
                            str += "," + head;
                        }
                        a.WriteLine(str);
                        break;
                    }

                }
            }
        }
        /// <summary>
        /// 写入内容
        /// </summary>


        private static void WriteContent(StreamWriter a, Dictionary<string, Dictionary<string, List<DataPoint>>> dict3, List<DataPoint> curpoint)
        {
            // Writes one row per strike per month: ",<strike>,<month>" then one cell per exported
            // series. A strike missing from a series gives the default point, whose X of 0 leaves
            // that cell empty.
            foreach (var point in curpoint)
            {
                string line = "";
                line += "," + point.X.ToString();
                foreach (var optiontypepoint in dict3.Keys)
                {
                    line += "," + optiontypepoint;
                    foreach (var optionIndex in dict3[optiontypepoint].Keys)
                    {
                        var curpoints = dict3[optiontypepoint][optionIndex].Where(m => m.X == point.X).FirstOrDefault();
                        string tiem = "";
                        if (curpoints.X != 0)
                        {
                            tiem = curpoints.Y.ToString();
                        }
                        line += "," + tiem;
                    }
                    a.WriteLine(line);
                    line = "";
                    line += "," + point.X.ToString();
                }
            }
        }
        /// <summary>
        /// Writes one row per strike: ",&lt;strike&gt;" then one cell per month. A cell is left
        /// empty when the month's series has no point at that exact strike.
        /// </summary>
        private static void Writecontent(StreamWriter a, Dictionary<string, List<DataPoint>> dict, List<DataPoint> curpoint)
        {
            foreach (var point in curpoint)
            {
                string line = "";
                line += "," + point.X.ToString();
                foreach (var optiontypepoint in dict.Keys)
                {
                    var curpoints = dict[optiontypepoint].Where(m => m.X == point.X).FirstOrDefault();
                    string tiem = "";
                    if (curpoints.X != 0)
                    {
                        tiem = curpoints.Y.ToString();
                    }
                    line += "," + tiem;
                }
                a.WriteLine(line);
            }
        }
        /// <summary>
        /// 将标题内容写入
        /// </summary>
        /// <param name="dict"></param>
        private void Writetitle(StreamWriter strw, Dictionary<string, List<DataPoint>> dict)
        {
            // The header is ",," then one column per month, labelled month plus CurIndexClass. For
            // example, months M1 and M2 with index Q give ",,M1Q,M2Q", matching the rows' empty
            // and strike columns.
            string line1 = "";
            line1 += ",";
            foreach (var item in dict.Keys)
            {
                line1 += "," + item + CurIndexClass;
            }
            strw.WriteLine(line1);
        }
        #endregion
        #region 事件处理

        /// <summary>
        /// option月份改变
        /// </summary>
        private void OptionExpirationSelected()
        {
            try
            {
                // Selections that arrive before Init finishes are ignored.
                if (isLoaded)
                    this.OnExpirationChanged();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "日期控件改变或点击查询失败"));
            }
        }
        /// <summary>
        /// 指数类型改变
        /// </summary>
        private void IndexClassSelected()
        {
            try
            {
                // The ranges are reset first so the newly selected index sets its own Y range
                // instead of widening the previous one.
                if (isLoaded)
                {
                    InitValues();
                    this.OnIndexClassSelected();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "指数类型改变或点击查询失败"));
            }
        }
        /// <summary>
        /// 市场改变
        /// </summary>
        private void MarketTypeSelected()
        {
            try
            {
                // Only the class list and the current class change; the charts are redrawn when a
                // class is selected next.
                if (isLoaded)
                    DefaultValue();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "市场类型改变或点击查询失败"));
            }
        }
        /// <summary>
        /// 期权改变
        /// </summary>
        private void OptionClassSelected()
        {
            try
            {
                // A class change reloads months, snapshots and charts under lockObject.
                if (isLoaded)
                    OnOptionClassChanged();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "期权类型改变或点击查询失败"));
            }
        }

        /// <summary>
        /// 定时
        /// </summary>
        private void Timing()
        {
            // Exceptions from restarting the timer, such as an interval that does not parse, are
            // logged and shown.
            try
            {
                this.OnTiming();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "定时查询失败"));
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        private void Export()
        {
            // The dialog and file writing run on the caller's thread, and any exception escaping
            // them is reported here.
            try
            {
                ShowExportDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(e, "期权合约详情导出失败"));
            }
        }

        #endregion
    }

}
