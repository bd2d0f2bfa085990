/*
 * Builds and refreshes a chart of implied volatility against expiry for one option class. The
 * chart has one ATM implied-volatility line, one line per common strike averaging call and put
 * implied volatility, and text labels between expiries from CalcTremStruct forward-volatility
 * results. Init and OnOptionClassSelected run the same chain: GetMonth fills expiries and the
 * strike list, StackCurves turns strikes into curves, the snapshot loaders and FilterAtmSnapshots
 * fill per-expiry data, CreatePlotModel makes a fresh PlotModel, and
 * OnUpdateVolatilityTermStructure fills its series and labels. Values are kept in dictionaries
 * keyed by the class's market code plus a curve name, and OnChartChecked reads them to set
 * visibility and refit the Y axis. A three-second timer repeats the rebuild during trading
 * sections, and the timer handler, the curve commands, StackCurves and the series rebuild all take
 * chartLock.
 */
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Legends;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SELLAFEN.OptionVolatilityTermStructure
{
    /// <summary>
    /// 期权波智Region
    /// </summary>
    public class OptionVolatilityTermStructureRegion : Region
    {
        /// <summary>
        /// Y-axis tuning used by UpdateYAxisRange: the spread is split into four steps, each
        /// rounded to two decimals, and no step is smaller than 0.01.
        /// </summary>
        private readonly int yAxisStepCount = 4;
        private readonly double minYAxisStep = 0.01;
        private readonly int yAxisStepDigits = 2;
        /// <summary>
        /// Held by GetSubjectCode while it scans AllSublectCodes, so calls to that method run one
        /// at a time.
        /// </summary>
        private readonly object subjectCodeLock = new object();
        /// <summary>
        /// Serialises chart rebuilds: theout, OnUpdateVolatilityTermStructure, StackCurves and the
        /// curve commands lock it. Monitor locks are reentrant, so theout calling
        /// OnUpdateVolatilityTermStructure, or CurveSelectedCommand calling OnCurveSelected, does
        /// not deadlock.
        /// </summary>
        private readonly object chartLock = new object();
        /// <summary>
        /// IV snapshots of the current class keyed by their full product code; FilterAtmSnapshots
        /// looks contracts up here with the IV topic prefix added.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> atmSnapshots = new Dictionary<string, QuoteSnapshot>();
        /// <summary>
        /// Last successfully fetched ATM snapshot map per option class name, read when a fetch
        /// throws in OnOptionClassSelected.
        /// </summary>
        private Dictionary<string, Dictionary<string, QuoteSnapshot>> atmSnapshotCache = new Dictionary<string, Dictionary<string, QuoteSnapshot>>();
        /// <summary>
        /// Same snapshot source as atmSnapshots, but keyed by product code minus its first two
        /// characters, so BuildCallValues and BuildPutValues can index it with a plain contract
        /// code.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> ivSnapshots = new Dictionary<string, QuoteSnapshot>();
        /// <summary>
        /// Last good ivSnapshots map per class name; LoadIVSnapshot falls back to it when fetching
        /// or keying throws.
        /// </summary>
        private Dictionary<string, Dictionary<string, QuoteSnapshot>> ivSnapshotCache = new Dictionary<string, Dictionary<string, QuoteSnapshot>>();
        /// <summary>
        /// Product and market code pairs appended by InitQuoteCodes, one per listed contract.
        /// </summary>
        private List<IUV.Common.Models.QuoteCode> quoteCodes = new List<IUV.Common.Models.QuoteCode>();

        /// <summary>
        /// Every collection is created before Init runs, because Init and the methods it calls add
        /// to AllOptionClasss, PointList and the value dictionaries straight away.
        /// </summary>
        public OptionVolatilityTermStructureRegion()
        {
            try
            {
                RefreshTimer = new System.Timers.Timer();
                AllOptionClasss = new List<HSQCOTOptionClass>();
                StackingCurves = new ObservableCollection<Curves>();
                SelectStackingCurves = new ObservableCollection<Curves>();
                OptionExpirations = new ObservableCollection<OROptionExpiration>();
                AllSublectCodes = new List<QuoteSnapshot>();
                quoteSnapshot = new Dictionary<int, QuoteSnapshot>();
                ShowChartValueList = new ObservableCollection<ShowChartValue>();
                CallAtmIVChecked = true;
                PointList = new Dictionary<string, List<PointAnnotation>>();
                lastOptionClass = new HSQCOTOptionClass(null);

                IVDict = new Dictionary<string, List<ShowChartValue>>();
                CallIVDict = new Dictionary<string, List<ShowChartValue>>();
                PutIVDict = new Dictionary<string, List<ShowChartValue>>();
                IVYDict = new Dictionary<string, List<double>>();
                CallIVYDict = new Dictionary<string, List<double>>();

                this.Init();
            }
            catch (Exception ex)
            {
                // Any failure in Init, including the empty-contract-list exception, ends here as a
                // message box, and the region keeps whatever Init had set before the failure.
                MessageBox.Show(ex.ConvertToStringMessageAndSetLog("页面加载失败。"));
            }
        }

        /// <summary>
        /// 刷新定时器
        /// </summary>
        public System.Timers.Timer RefreshTimer { get; set; }
        /// <summary>
        /// 平值曲线名称
        /// </summary>
        public string CallAtmIVName
        {
            // Set to a fixed name by CreatePlotModel; the ATM curve's entries in IVDict, IVYDict
            // and PointList are keyed by market code plus this name.
            get { return base.GetValue(() => CallAtmIVName); }
            set { base.SetValue(() => CallAtmIVName, value); }
        }
        /// <summary>
        /// 平值曲线是否选中
        /// </summary>
        public bool CallAtmIVChecked
        {
            // True on construction. OnChartChecked shows or hides the ATM series and its labels
            // from this flag, and export writes the ATM values only when it is set.
            get { return base.GetValue(() => CallAtmIVChecked); }
            set { base.SetValue(() => CallAtmIVChecked, value); }
        }
        /// <summary>
        /// 平值曲线颜色
        /// </summary>
        public Color CallAtmIVColor
        {
            get { return base.GetValue(() => CallAtmIVColor); }
            set { base.SetValue(() => CallAtmIVColor, value); }
        }
        /// <summary>
        /// 到期月份
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            // Sorted by Month in GetMonth. Position k (counting from 1) places the expiry at X =
            // 2k - 1 on the bottom axis, and BuildAtmValues pairs it with quoteSnapshot by the
            // same position.
            get { return base.GetValue(() => OptionExpirations); }
            set { base.SetValue(() => OptionExpirations, value); }
        }
        /// <summary>
        /// 波智图
        /// </summary>
        public PlotModel VolatilityTermStructure
        {
            // Replaced with a new PlotModel on each CreatePlotModel call, so the view receives a
            // fresh model rather than a cleared one.
            get { return base.GetValue(() => VolatilityTermStructure); }
            private set { base.SetValue(() => VolatilityTermStructure, value); }
        }
        /// <summary>
        /// 横轴标签
        /// </summary>
        public Dictionary<double, string> BottomAxisDic
        {
            // Bottom-axis label for each whole X value. Odd keys carry expiry dates, and even keys
            // stay blank so forward-volatility labels sit between expiries.
            get { return base.GetValue(() => BottomAxisDic); }
            private set { base.SetValue(() => BottomAxisDic, value); }
        }
        /// <summary>
        /// Y轴最大值
        /// </summary>
        public double MaxY { get; set; }
        /// <summary>
        /// Y轴最小值
        /// </summary>
        public double MinY { get; set; }
        /// <summary>
        /// 是否正在切换期权品种
        /// </summary>
        public bool IsFirstChangedOptionClass { get; set; }
        /// <summary>
        /// 选中的曲线
        /// </summary>
        public ObservableCollection<Curves> SelectStackingCurves
        {
            // Curves whose series and labels are visible; StackCurves resets it to the first curve
            // alone.
            get { return base.GetValue(() => SelectStackingCurves); }
            set { base.SetValue(() => SelectStackingCurves, value); }
        }
        /// <summary>
        /// 全部曲线
        /// </summary>
        public ObservableCollection<Curves> StackingCurves
        {
            // One curve per strike in ExercisePriceList. List position i is also the index of that
            // strike's series in the plot, so the two must be rebuilt together.
            get { return base.GetValue(() => StackingCurves); }
            set { base.SetValue(() => StackingCurves, value); }
        }
        /// <summary>
        /// 曲线标签
        /// </summary>
        public Dictionary<string, List<PointAnnotation>> PointList
        {
            // Forward-volatility labels per key (market code plus curve name); OnChartChecked adds
            // them to the plot or removes them to match the selection.
            get { return base.GetValue(() => PointList); }
            set { base.SetValue(() => PointList, value); }
        }
        /// <summary>
        /// 全部期权品种
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss
        {
            // Every option class from OptionClassInfos, whatever its market type; GetMonth
            // searches it to map a contract's market code to its class.
            get { return base.GetValue(() => AllOptionClasss); }
            set { base.SetValue(() => AllOptionClasss, value); }
        }
        /// <summary>
        /// 当前期权品种
        /// </summary>
        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass
        {
            // Drives every lookup key and filter. It is null when the chosen market type has no
            // classes, and then OnOptionClassSelected does nothing.
            get { return base.GetValue(() => CurOptionClass); }
            set { base.SetValue(() => CurOptionClass, value); }
        }
        /// <summary>
        /// 上一个期权品种
        /// </summary>
        public HSQCOTOptionClass lastOptionClass
        {
            get { return base.GetValue(() => lastOptionClass); }
            set { base.SetValue(() => lastOptionClass, value); }
        }
        /// <summary>
        /// 市场类型列表
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return base.GetValue(() => MarketTypeList); }
            set { base.SetValue(() => MarketTypeList, value); }
        }
        /// <summary>
        /// 执行价列表
        /// </summary>
        private ObservableCollection<ExercisePriceStringClass> ExercisePriceList
        {
            // Strikes shown as curves, set by BuildExercisePriceList while GetMonth runs.
            get { return base.GetValue(() => ExercisePriceList); }
            set { base.SetValue(() => ExercisePriceList, value); }
        }
        /// <summary>
        /// 当前市场类型
        /// </summary>
        public MarketTranslate MarketType
        {
            get { return base.GetValue(() => MarketType); }
            set { base.SetValue(() => MarketType, value); }
        }
        /// <summary>
        /// 期权品种信息
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos { get; set; }
        /// <summary>
        /// 到期月对应的快照
        /// </summary>
        public Dictionary<int, QuoteSnapshot> quoteSnapshot { get; set; }
        /// <summary>
        /// 平值波动率
        /// </summary>
        public Dictionary<string, List<ShowChartValue>> IVDict { get; set; }
        /// <summary>
        /// 看涨波动率
        /// </summary>
        public Dictionary<string, List<ShowChartValue>> CallIVDict { get; set; }
        /// <summary>
        /// 看跌波动率
        /// </summary>
        public Dictionary<string, List<ShowChartValue>> PutIVDict { get; set; }
        /// <summary>
        /// 平值曲线的Y值
        /// </summary>
        public Dictionary<string, List<double>> IVYDict { get; set; }
        /// <summary>
        /// 执行价曲线的Y值
        /// </summary>
        public Dictionary<string, List<double>> CallIVYDict { get; set; }
        /// <summary>
        /// 颜色列表
        /// </summary>
        public List<Color> ColorList
        {
            get { return base.GetValue(() => ColorList); }
            set { base.SetValue(() => ColorList, value); }
        }
        /// <summary>
        /// 当前市场的期权品种
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss
        {
            get { return base.GetValue(() => OptionClasss); }
            set { base.SetValue(() => OptionClasss, value); }
        }
        /// <summary>
        /// 期权合约列表
        /// </summary>
        [JsonIgnore]
        public IList<QuoteSnapshot> ProductOptionList
        {
            get { return base.GetValue(() => ProductOptionList); }
            set { base.SetValue(() => ProductOptionList, value); }
        }
        /// <summary>
        /// 全部标的
        /// </summary>
        public List<QuoteSnapshot> AllSublectCodes
        {
            get { return base.GetValue(() => AllSublectCodes); }
            set { base.SetValue(() => AllSublectCodes, value); }
        }
        /// <summary>
        /// 标的信息
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<HSQCOTSubjectCode> SubjectCodeInfos
        {
            get { return base.GetValue(() => SubjectCodeInfos); }
            set { base.SetValue(() => SubjectCodeInfos, value); }
        }
        /// <summary>
        /// 图表值列表
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<ShowChartValue> ShowChartValueList
        {
            get { return base.GetValue(() => ShowChartValueList); }
            set { base.SetValue(() => ShowChartValueList, value); }
        }
        /// <summary>
        /// 更改市场类型选择
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get
            {
                // A new RelayCommand is made on each get, and exceptions from the market filter
                // are dropped without a message.
                return new RelayCommand(() =>
                {
                    try
                    {
                        this.OnMarketTypeSelected();
                    }
                    catch (Exception)
                    {

                    }
                }
                    );
            }
        }
        /// <summary>
        /// 更改期权品种选择
        /// </summary>
        public ICommand OptionClassSelectedCommand
        {
            get
            {
                // On failure, a fresh empty plot replaces the half-built one before the message is
                // shown.
                return new RelayCommand(() =>
                {
                    try
                    {
                        this.OnOptionClassSelected();
                    }
                    catch (Exception ex)
                    {
                        this.CreatePlotModel();
                        MessageBox.Show(ex.ConvertToStringMessageAndSetLog("更改期权品种选择失败，请重启界面或联系技术支持。"));
                    }
                }
                    );
            }
        }
        /// <summary>
        /// 更改当前曲线
        /// </summary>
        [JsonIgnore]
        public ICommand CurveSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Skipped while a class switch is in progress, during which StackCurves
                        // resets the selection and the series are being rebuilt.
                        if (!this.IsFirstChangedOptionClass)
                        {
                            lock (chartLock)
                            {
                                this.OnCurveSelected();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ConvertToStringMessageAndSetLog("更改当前曲线失败，请重启界面或联系技术支持。"));
                    }
                }
                    );
            }
        }

        /// <summary>
        /// 执行曲线选择和标签显示
        /// </summary>
        public ICommand SelectLineCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Taking chartLock keeps this redraw from interleaving with the timer's
                        // rebuild.
                        lock (chartLock)
                        {
                            this.OnChartChecked();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ConvertToStringMessageAndSetLog("修改曲线和标签显示失败，请重启界面或联系技术支持。"));
                    }
                }
                    );
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Shows a save dialog first and writes on a background task only if the
                        // user confirms.
                        DataTXT();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ConvertToStringMessageAndSetLog("更改期权品种选择失败，请重启界面或联系技术支持。"));
                    }
                }
                    );
            }
        }
        /// <summary>
        /// 市场类型选择方法
        /// </summary>
        public void OnMarketTypeSelected()
        {
            // Only narrows the class list and picks its first class; the chart is not rebuilt
            // here.
            FilterOptionClassesByMarket();
        }
        /// <summary>
        /// 期权选择改变事件
        /// </summary>
        public void OnOptionClassSelected()
        {
            if (this.CurOptionClass != null)
            {
                // The timer is stopped first so a timed rebuild does not start while the class's
                // data is being replaced; StartRefreshTimer turns it back on at the end.
                this.RefreshTimer.Stop();
                // Seeds an empty cache entry so the fallback below has a map to read on the first
                // failed fetch for this class.
                if (!this.atmSnapshotCache.ContainsKey(this.CurOptionClass.Name))
                {
                    this.atmSnapshotCache.Add(this.CurOptionClass.Name, new Dictionary<string, QuoteSnapshot>());
                }
                this.IsFirstChangedOptionClass = true;
                // Clears the Y range so the axis is fitted to the new class instead of being
                // compared with the old one.
                ResetYRange();
                this.SubjectCodeInfos = this.GetSubjectCode();
                // GetMonth also rebuilds ExercisePriceList, which StackCurves reads next, so this
                // order must hold.
                this.OptionExpirations = this.GetMonth();
                this.StackCurves();
                try
                {
                    // A fetch that throws falls back to the last map cached for this class, which
                    // is empty the first time. This includes ToDictionary throwing on a repeated
                    // product code.
                    atmSnapshots = OptionShotManager.Instance.GetIVSnapShot(this.CurOptionClass.Name, this, -1).ToDictionary(item => item.ProdCode);
                    atmSnapshotCache[this.CurOptionClass.Name] = atmSnapshots;
                }
                catch (Exception)
                {
                    atmSnapshots = atmSnapshotCache[this.CurOptionClass.Name];
                }
                // Order matters: FilterAtmSnapshots needs atmSnapshots, the Build methods need
                // ivSnapshots, and OnUpdateVolatilityTermStructure draws into the model
                // CreatePlotModel has just made.
                this.FilterAtmSnapshots();
                this.LoadIVSnapshot();
                CreatePlotModel();
                this.OnUpdateVolatilityTermStructure();
                StartRefreshTimer();
                // Clearing the flag lets CurveSelectedCommand act again.
                this.IsFirstChangedOptionClass = false;

            }
        }
        /// <summary>
        /// 曲线选择
        /// </summary>
        public void OnCurveSelected()
        {
            // Reentrant: CurveSelectedCommand already holds chartLock when it calls here.
            lock (chartLock)
            {
                this.OnChartChecked();
            }
        }
        /// <summary>
        /// 图表选择
        /// </summary>
        public void OnChartChecked()
        {
            // Does nothing until a plot model exists. The local bounds start at opposite
            // infinities and collect only values of shown curves that have labels.
            if (VolatilityTermStructure != null)
            {
                var i = 0;
                var maxY = double.NegativeInfinity;
                var minY = double.PositiveInfinity;
                // SyncRoot is the model's own lock, so changes to series and annotations here do
                // not run while OxyPlot renders.
                lock (this.VolatilityTermStructure.SyncRoot)
                {
                    // An unchecked ATM curve loses its labels here; its series is hidden after the
                    // strike loop.
                    if (this.CallAtmIVChecked == false)
                    {
                        //更改曲线
                        foreach (var item in this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName])
                        {
                            this.VolatilityTermStructure.Annotations.Remove(item);
                        }
                    }
                    else
                    {
                        var indext = 0;
                        try
                        {
                            // Labels and IVYDict values are walked with the same index. A curve
                            // with n ≥ 2 expiries has n labels and n values, so they line up; a
                            // one-expiry curve has no labels and adds nothing to the bounds.
                            foreach (var item in this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName])
                            {
                                if (!this.VolatilityTermStructure.Annotations.Contains(item))
                                {
                                    this.VolatilityTermStructure.Annotations.Add(item);
                                }
                                maxY = Math.Max(maxY, this.IVYDict[CurOptionClass.IUVMarketCode + this.CallAtmIVName].ElementAt(indext));
                                minY = Math.Min(minY, this.IVYDict[CurOptionClass.IUVMarketCode + this.CallAtmIVName].ElementAt(indext));
                                indext++;
                            }
                        }
                        catch 
                        {
                            // A missing IVYDict entry or a short value list ends the redraw here,
                            // before strike visibility and the Y range are set.
                            MessageBox.Show("计算波动率出错");
                            return;

                        }

                    }
                    //更改标签显示
                    foreach (var item in StackingCurves)
                    {
                        var indexy = 0;
                        // i tracks the curve's position, which is also its series index as set up
                        // in OnUpdateVolatilityTermStructure.
                        if (this.SelectStackingCurves.Contains(item))
                        {
                            (this.VolatilityTermStructure.Series[i] as LineSeries).IsVisible = true;
                            // Contains guards against adding a label twice, since
                            // OnUpdateVolatilityTermStructure has already put every label on the
                            // plot before calling here.
                            foreach (var item2 in this.PointList[CurOptionClass.IUVMarketCode + item.Name])
                            {
                                if (!this.VolatilityTermStructure.Annotations.Contains(item2))
                                {
                                    this.VolatilityTermStructure.Annotations.Add(item2);
                                }
                                maxY = Math.Max(maxY, this.CallIVYDict[CurOptionClass.IUVMarketCode + item.Name].ElementAt(indexy));
                                minY = Math.Min(minY, this.CallIVYDict[CurOptionClass.IUVMarketCode + item.Name].ElementAt(indexy));
                                indexy++;
                            }
                        }
                        else
                        {
                            (this.VolatilityTermStructure.Series[i] as LineSeries).IsVisible = false;
                            // Removing the labels of unselected curves undoes what
                            // OnUpdateVolatilityTermStructure added.
                            foreach (var item2 in this.PointList[CurOptionClass.IUVMarketCode + item.Name])
                            {
                                this.VolatilityTermStructure.Annotations.Remove(item2);
                            }
                        }
                        i++;
                    }
                    // After the loop, i equals the curve count, which is the ATM series index; an
                    // exception from a missing series is ignored.
                    try
                    {
                        (this.VolatilityTermStructure.Series[i] as LineSeries).IsVisible = CallAtmIVChecked;
                    }
                    catch (Exception)
                    {

                    }
                }
                // The axis is refitted when it is unset, or when a shown value lies outside the
                // stored bounds; both bounds then take the shown values. Example: with stored
                // 20–30, shown 22–28 keeps the axis, while shown 22–31 refits it to 22–31.
                if ((this.MaxY == double.NegativeInfinity && this.MinY == double.PositiveInfinity) || maxY > this.MaxY || minY < this.MinY)
                {
                    this.MaxY = maxY;
                    this.MinY = minY;
                    UpdateYAxisRange();
                }

                // Passing true makes OxyPlot update its data as well as redraw, so the changed
                // visibility and labels take effect.
                this.VolatilityTermStructure.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// 将最大值和最小值设为空
        /// </summary>
        private void ResetYRange()
        {
            // The infinities mark the range as unset, and OnChartChecked treats that pair as a
            // reason to refit.
            this.MaxY = double.NegativeInfinity;
            this.MinY = double.PositiveInfinity;
        }
        /// <summary>
        /// 导出txt
        /// </summary>
        private void DataTXT()
        {
            // Only .txt is offered.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "文本数据|*.txt";//导出文件的格式和名称
            // A cancelled dialog exports nothing.
            if (saveFileDialog1.ShowDialog() == true)
            {
                string path = saveFileDialog1.FileName;
                ExportToFile(path);
            }
        }
        /// <summary>
        /// 得到波智图数据
        /// </summary>
        private void LoadIVSnapshot()
        {
            // Seeds an empty cache entry so the catch below has a map to fall back to.
            if (!ivSnapshotCache.ContainsKey(CurOptionClass.Name))
            {
                ivSnapshotCache.Add(CurOptionClass.Name, new Dictionary<string, QuoteSnapshot>());
            }
            try
            {
                // Dropping the first two characters makes the key the bare contract code. A
                // duplicate stripped code, or a code shorter than two characters, throws, and the
                // cached map is used instead.
                ivSnapshots = OptionShotManager.Instance.GetIVSnapShot(CurOptionClass.Name, this, -1).ToDictionary(item => item.ProdCode.Substring(2));
                ivSnapshotCache[CurOptionClass.Name] = ivSnapshots;
            }
            catch
            {
                // The cached map may be older than the current contract list.
                ivSnapshots = ivSnapshotCache[CurOptionClass.Name];
            }
        }
        /// <summary>
        /// 添加productcode的key
        /// </summary>
        private void InitQuoteCodes()
        {
            // Appends without clearing, so each call adds another entry per contract.
            foreach (var item in ProductOptionList)
            {
                var code = new IUV.Common.Models.QuoteCode();
                code.ProdCode = item.ProdCode;
                code.MarketCode = item.MarketCode;
                quoteCodes.Add(code);
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        public void OnUpdateVolatilityTermStructure()
        {
            // The whole rebuild runs under chartLock, and the two SyncRoot sections keep OxyPlot
            // from rendering half-built series.
            lock (chartLock)
            {
                List<string> legend = new List<string>();
                lock (this.VolatilityTermStructure.SyncRoot)
                {
                // Series and labels are rebuilt from scratch on every call; PointList entries are
                // replaced below rather than reused.
                if (VolatilityTermStructure.Series.Count() != 0)
                {
                    VolatilityTermStructure.Series.Clear();
                }
                if (this.VolatilityTermStructure.Annotations.Count() != 0)
                {
                    this.VolatilityTermStructure.Annotations.Clear();
                }
                foreach (var item in StackingCurves)
                {
                    legend.Add(item.DisplayName);
                }
                foreach (string s in legend)
                {
                    // One series per strike curve, in StackingCurves order, so the series index
                    // equals the curve index.
                    VolatilityTermStructure.Series.Add(new LineSeries()
                    {
                        Title = s + "IV%",
                        MarkerType = MarkerType.Square,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 2,
                        CanTrackerInterpolatePoints = false,
                    });
                }
                for (int i = 0; i < this.StackingCurves.Count; i++)
                {
                    // Value is position plus one from StackCurves, so this picks curve i for
                    // series i; a missing match leaves the default series colour.
                    var item = this.StackingCurves.Where(q => q.Value == i + 1).FirstOrDefault();
                    if (item != null)
                    {
                        (this.VolatilityTermStructure.Series[i] as LineSeries).Color = OxyColor.FromRgb(item.Color.R, item.Color.G, item.Color.B);
                        (this.VolatilityTermStructure.Series[i] as LineSeries).MarkerStroke = OxyColor.FromRgb(item.Color.A, item.Color.G, item.Color.B);
                    }
                }
                }
                // Exceptions anywhere in this block are swallowed and the chart stays as far as it
                // got; the legend and OnChartChecked still run afterwards.
                try
                {
                    lock (this.VolatilityTermStructure.SyncRoot)
                    {
                        OxyPlot.VerticalAlignment verticalAlignment = OxyPlot.VerticalAlignment.Middle;
                        OxyPlot.HorizontalAlignment horizontalAlignment = OxyPlot.HorizontalAlignment.Center;
                        // With no expiries the method returns here and skips the legend and
                        // OnChartChecked.
                        if (this.OptionExpirations != null)
                        {
                            int otcount1 = 1;
                            // The ATM series goes right after the strike series, at index
                            // StackingCurves.Count; OnChartChecked and the export rely on that
                            // index.
                            int i = legend.Count;
                            VolatilityTermStructure.Series.Add(new LineSeries()
                            {
                                Title = this.CallAtmIVName,
                                MarkerType = MarkerType.Square,
                                LineStyle = LineStyle.Solid,
                                StrokeThickness = 2,
                                CanTrackerInterpolatePoints = false,
                            });
                            (VolatilityTermStructure.Series[i] as LineSeries).Color = OxyColor.FromRgb(this.CallAtmIVColor.A, this.CallAtmIVColor.G, this.CallAtmIVColor.B);
                            (VolatilityTermStructure.Series[i] as LineSeries).MarkerStroke = OxyColor.FromRgb(this.CallAtmIVColor.A, this.CallAtmIVColor.G, this.CallAtmIVColor.B);
                            List<double> forwardVolatility = new List<double>();
                            List<double> atmNum = new List<double>();
                            // GetValue builds ATM values only when no entry exists yet. For a
                            // class shown before, the old values are reused here until the timer's
                            // BuildAtmValues replaces them.
                            GetValue();
                            List<ShowChartValue> value = this.IVDict[CurOptionClass.IUVMarketCode + this.CallAtmIVName];
                            if (!this.PointList.ContainsKey(CurOptionClass.IUVMarketCode + this.CallAtmIVName))
                            {
                                this.PointList.Add(CurOptionClass.IUVMarketCode + this.CallAtmIVName, new List<PointAnnotation>());
                            }
                            foreach (var otexpration in this.OptionExpirations)
                            {
                                // Points are matched to expiries by Month. If an expiry has no
                                // value, data is null and the exception jumps past the rest of the
                                // block to the outer catch.
                                var data = value.FirstOrDefault(f => f.Month == otexpration.Month);
                                ((((LineSeries)VolatilityTermStructure.Series[i]).Points)).Add(new OxyPlot.DataPoint(2 * otcount1 - 1, data.Value));
                                atmNum.Add(data.Value);
                                otcount1++;
                            }
                            // Labels are recreated on each update; the old ones were cleared from
                            // the plot above.
                            this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName] = new List<PointAnnotation>();
                            // Each pass also reads the next expiry, so the last pass fails on
                            // value[otcount2 + 1] and adds nothing. With three expiries this
                            // yields labels at X 1, 2 and 4; a single expiry yields none.
                            for (int otcount2 = 0; otcount2 < value.Count; otcount2++)
                            {
                                try
                                {
                                    var startdate = value[otcount2].Date;
                                    var enddate = value[otcount2 + 1].Date;
                                    var startvolatiliy = value[otcount2].Value;
                                    var endvolatiliy = value[otcount2 + 1].Value;

                                    if (otcount2 == 0)
                                    {
                                        // The first interval adds two results:
                                        // CalcDiffCurrentNextVol, shown at the first expiry's
                                        // point, and CalcForwardVolatility, shown between the
                                        // first two expiries. Each later interval adds one forward
                                        // value, so forwardVolatility[k + 1] belongs to interval
                                        // k.
                                        var start = CalcTremStruct.CalcDiffCurrentNextVol(endvolatiliy, startvolatiliy, enddate, startdate);
                                        forwardVolatility.Add(start);
                                        var lag = CalcTremStruct.CalcForwardVolatility(endvolatiliy, startvolatiliy, enddate, startdate);
                                        forwardVolatility.Add(lag);
                                    }
                                    else
                                    {
                                        var lag = CalcTremStruct.CalcForwardVolatility(endvolatiliy, startvolatiliy, enddate, startdate);
                                        forwardVolatility.Add(lag);
                                    }
                                    if (otcount2 == 0)
                                    {
                                        // Labels have zero size, so only text shows. A label
                                        // between two expiries sits at the even X between their
                                        // points, at the mean of their values; for example, ATM
                                        // values 20 and 24 at X 1 and 3 put the label at X 2, Y
                                        // 22.
                                        var annotation = new PointAnnotation() { X = 1, Y = atmNum[otcount2], Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility[otcount2], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                        this.VolatilityTermStructure.Annotations.Add(annotation);
                                        var annotation2 = new PointAnnotation() { X = 2, Y = (atmNum[otcount2] + atmNum[otcount2 + 1]) / 2, Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility[otcount2 + 1], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                        this.VolatilityTermStructure.Annotations.Add(annotation2);
                                        this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName].Add(annotation);
                                        this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName].Add(annotation2);
                                    }
                                    else
                                    {
                                        // For interval k the label goes to X = 2k + 2, midway
                                        // between the points at 2k + 1 and 2k + 3.
                                        var annotation2 = new PointAnnotation() { X = 2 * otcount2 + 2, Y = (atmNum[otcount2] + atmNum[otcount2 + 1]) / 2, Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility[otcount2 + 1], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                        this.VolatilityTermStructure.Annotations.Add(annotation2);
                                        this.PointList[CurOptionClass.IUVMarketCode + this.CallAtmIVName].Add(annotation2);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // IVYDict keeps the plotted ATM values in expiry order, and
                            // OnChartChecked pairs them with PointList by index.
                            this.IVYDict[CurOptionClass.IUVMarketCode + this.CallAtmIVName] = atmNum;
                            // Like GetValue, these build only when their dictionary lacks the key
                            // made from the first listed strike.
                            GetCallValue();
                            GetPutValue();
                            var indext = 0;
                            var indext2 = 1;
                            // indext follows the StackingCurves position, so each strike draws
                            // into its own series even when some strikes have no data.
                            foreach (var item in this.StackingCurves)
                            {
                                // The entry is reset first, so a strike without call values still
                                // has an empty label list for OnChartChecked to iterate.
                                this.PointList[CurOptionClass.IUVMarketCode + item.Name] = new List<PointAnnotation>();
                                List<double> forwardVolatility2 = new List<double>();
                                List<double> atmNum2 = new List<double>();
                                if (this.CallIVDict.Keys.Contains(CurOptionClass.IUVMarketCode + item.Name))
                                {
                                    // Call and put values are each sorted by Month and then paired
                                    // by position, so the average assumes both lists cover the
                                    // same months. A missing put entry or a shorter put list
                                    // throws from the point loop into the outer catch.
                                    var callshow = this.CallIVDict[CurOptionClass.IUVMarketCode + item.Name].OrderBy(f => f.Month).ToList();
                                    var putshow = this.PutIVDict[CurOptionClass.IUVMarketCode + item.Name].OrderBy(f => f.Month).ToList();
                                    indext2 = 1;
                                    for (int otcount = 0; otcount < callshow.Count; otcount++)
                                    {
                                        // The plotted strike value is the mean of call and put
                                        // implied volatility in percent; for example, call 21.0
                                        // and put 23.0 give 22.0.
                                        double data = (callshow.ElementAt(otcount).Value + putshow.ElementAt(otcount).Value) / 2;
                                        ((((LineSeries)VolatilityTermStructure.Series[indext]).Points)).Add(new OxyPlot.DataPoint(2 * indext2 - 1, data));
                                        atmNum2.Add(data);
                                        indext2++;
                                    }
                                    // Uses the same labelling scheme as the ATM curve, with the
                                    // averaged volatilities as inputs; a strike with one month
                                    // gets no labels.
                                    for (int otcount = 0; otcount < callshow.Count - 1; otcount++)
                                    {
                                        try
                                        {
                                            var startdate = callshow[otcount].Date;
                                            var enddate = callshow[otcount + 1].Date;
                                            var startvolatiliy = (callshow[otcount].Value + putshow.ElementAt(otcount).Value) / 2;
                                            var endvolatiliy = (callshow[otcount + 1].Value + putshow.ElementAt(otcount + 1).Value) / 2;
                                            if (otcount == 0)
                                            {
                                                var start = CalcTremStruct.CalcDiffCurrentNextVol(endvolatiliy, startvolatiliy, enddate, startdate);
                                                forwardVolatility2.Add(start);
                                                var lag = CalcTremStruct.CalcForwardVolatility(endvolatiliy, startvolatiliy, enddate, startdate);
                                                forwardVolatility2.Add(lag);
                                            }
                                            else
                                            {
                                                var lag = CalcTremStruct.CalcForwardVolatility(endvolatiliy, startvolatiliy, enddate, startdate);
                                                forwardVolatility2.Add(lag);
                                            }
                                            if (otcount == 0)
                                            {
                                                var annotation = new PointAnnotation() { X = 1, Y = atmNum2[otcount], Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility2[otcount], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                                this.VolatilityTermStructure.Annotations.Add(annotation);
                                                this.PointList[CurOptionClass.IUVMarketCode + item.Name].Add(annotation);
                                                var annotation2 = new PointAnnotation() { X = 2, Y = (atmNum2[otcount] + atmNum2[otcount + 1]) / 2, Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility2[otcount + 1], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                                this.VolatilityTermStructure.Annotations.Add(annotation2);
                                                this.PointList[CurOptionClass.IUVMarketCode + item.Name].Add(annotation2);
                                            }
                                            else
                                            {
                                                var annotation2 = new PointAnnotation() { X = 2 * otcount + 2, Y = (atmNum2[otcount] + atmNum2[otcount + 1]) / 2, Size = 0, FontSize = 20, Text = Math.Round(forwardVolatility2[otcount + 1], 2).ToString(), TextHorizontalAlignment = horizontalAlignment, TextVerticalAlignment = verticalAlignment };
                                                this.VolatilityTermStructure.Annotations.Add(annotation2);
                                                this.PointList[CurOptionClass.IUVMarketCode + item.Name].Add(annotation2);
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                                // Incremented for every curve, with or without data, to keep
                                // series indices aligned.
                                indext++;
                                // Stores the plotted values, empty when there is no call data, for
                                // OnChartChecked's Y bounds.
                                this.CallIVYDict[CurOptionClass.IUVMarketCode + item.Name] = atmNum2;
                            }
                        }
                        else { return; }
                    }
                }
                catch (Exception)
                {
                }
                // Replaces the legend from CreatePlotModel with one inside the top-right corner on
                // a translucent white background.
                this.VolatilityTermStructure.Legends.Clear();
                this.VolatilityTermStructure.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal, LegendPlacement = LegendPlacement.Inside, LegendPosition = LegendPosition.TopRight, LegendBackground = OxyPlot.OxyColor.FromAColor(50, OxyPlot.OxyColors.White), LegendBorder = OxyPlot.OxyColors.Black });
                // Applies the current selection and Y range to the freshly built series and
                // labels; this call takes the model's SyncRoot again.
                OnChartChecked();

            }
        }
        /// <summary>
        /// 创建plotmodel
        /// </summary>
        private void CreatePlotModel()
        {
            // The bottom-axis labels are filled first because the axis's LabelFormatter reads
            // BottomAxisDic for every tick.
            this.InitBottomAxis();
            // Resets the Y range the same way ResetYRange does.
            this.MaxY = double.NegativeInfinity;
            this.MinY = double.PositiveInfinity;
            // Fixes the ATM curve's name and colour; the name is part of every ATM dictionary key.
            this.CallAtmIVName = "ATM-CALL";
            this.CallAtmIVColor = System.Windows.Media.Colors.Red;
            // Series, annotations and legends start empty on the new model.
            this.VolatilityTermStructure = new PlotModel();
            // Ticks run over whole numbers from 0 to 2n + 1 for n expiries, matching the keys
            // InitBottomAxis creates. OptionExpirations must not be null here.
            this.VolatilityTermStructure.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Minimum = 0,
                Maximum = this.OptionExpirations.Count * 2 + 1,
                MajorStep = 1,
                MinorStep = 1,
                MaximumPadding = 0.5, MinimumPadding = 0.5,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = OxyPlot.Axes.TickStyle.None,
                MajorGridlineStyle = LineStyle.Solid,
                LabelFormatter = value =>
                {
                    // The lookup throws for a tick value with no key; only the whole values 0 to
                    // 2n + 1 are present.
                    return this.BottomAxisDic[value];
                },
            });
            // The left axis must stay second in Axes, because UpdateYAxisRange addresses it as
            // Axes[1].
            this.VolatilityTermStructure.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = OxyPlot.Axes.TickStyle.None
            }
                );
            // Set the-colors
            this.VolatilityTermStructure.PlotAreaBackground = OxyPlot.OxyColor.Parse("#1D1E24");
            this.VolatilityTermStructure.PlotAreaBorderColor = OxyPlot.OxyColor.Parse("#1D1E24");
            this.VolatilityTermStructure.TextColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
            this.VolatilityTermStructure.Background = OxyPlot.OxyColor.Parse("#1D1E24");
            this.VolatilityTermStructure.TitleColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
            this.VolatilityTermStructure.SubtitleColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
            // A plain horizontal legend until OnUpdateVolatilityTermStructure swaps it.
            this.VolatilityTermStructure.Legends.Clear();
            this.VolatilityTermStructure.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });
        }
        /// <summary>
        /// 洗出相对期权品种的QuoteSnapShot,<到期月&QuoteSnapShot>
        /// </summary>
        private void FilterAtmSnapshots()
        {
            // Maps each expiry month, as a number, to one ATM snapshot for the current class; the
            // first matching contract for a month supplies it.
            this.quoteSnapshot.Clear();
            foreach (var item in this.ProductOptionList)
            {
                // A contract belongs to the class when its market code matches and its underlying
                // contains the class name, ignoring case.
                if (CurOptionClass.IUVMarketCode == item.MarketCode && item.Underlying.ToUpper().Contains(CurOptionClass.Name.ToUpper()))
                {
                    // The month is the four characters after the first two of the expiry text,
                    // parsed as an integer; BuildAtmValues sorts these keys numerically.
                    var month = int.Parse(item.ExpireDate.ToString().Substring(2, 4));
                    //获得这个月的波动率
                    if (!this.quoteSnapshot.Keys.Contains(month))
                    {
                        // Throws if the ATM snapshot set has no IV entry ("IV" and the code) for the contract.
                        this.quoteSnapshot[month] = atmSnapshots[IVManager.TopicString_IV + item.ProdCode];
                    }
                }
            }
        }
        /// <summary>
        /// 得到值
        /// </summary>
        public void GetValue()
        {
            // Builds only when no ATM entry exists for this market code, so cached values are
            // reused; the timer calls BuildAtmValues directly to refresh them.
            if (!this.IVDict.Keys.Contains(CurOptionClass.IUVMarketCode + this.CallAtmIVName))
            {
                BuildAtmValues();
            }
        }
        /// <summary>
        /// 计算平值波动率
        /// </summary>
        private void BuildAtmValues()
        {
            List<ShowChartValue> showChartValues = new List<ShowChartValue>();
            var i = 0;
            // The quoteSnapshot months, sorted ascending, are paired with OptionExpirations by
            // position, so both must hold the same months in the same order. Fewer snapshot months
            // than expiries makes ElementAt throw.
            var key = this.quoteSnapshot.OrderBy(q => q.Key).Select(q => q.Key).ToList();
            foreach (var otexpration in this.OptionExpirations)
            {
                var showChartValue = new ShowChartValue();
                showChartValue.Month = otexpration.Month;
                var key1 = key.ElementAt(i);
                QuoteSnapshot quote = quoteSnapshot[key1];
                // ATMIV is scaled by 100 for display in percent; an ATMIV of 0.235 becomes 23.5.
                showChartValue.Value = quote.ATMIV * 100;
                showChartValue.Date = otexpration.ExpireDate;
                showChartValues.Add(showChartValue);
                i++;
            }
            // Replacing the list keeps the entry current on timer refreshes.
            if (this.IVDict.Keys.Contains(CurOptionClass.IUVMarketCode + CallAtmIVName))
            {
                this.IVDict[CurOptionClass.IUVMarketCode + CallAtmIVName] = showChartValues;
            }
            else
            {
                this.IVDict.Add(CurOptionClass.IUVMarketCode + CallAtmIVName, showChartValues);
            }
        }
        /// <summary>
        ///  加载看涨的Value
        /// </summary>
        public void GetCallValue()
        {
            // The build is skipped when a call entry exists under the first listed strike's text;
            // BuildCallValues itself updates existing entries in place.
            if (!this.CallIVDict.Keys.Contains(CurOptionClass.IUVMarketCode + this.ExercisePriceList.FirstOrDefault().ToString()))
            {
                BuildCallValues();
            }
        }
        /// <summary>
        /// 计算看涨的波动率
        /// </summary>
        private void BuildCallValues()
        {
            // Builds one list per strike, keyed by market code plus strike text and appended in
            // expiry order. A strike without a call contract for an expiry gets no value for that
            // month.
            foreach (var otexpration in this.OptionExpirations)
            {
                foreach (var exerciseprice in this.ExercisePriceList)
                {
                    // The strike comparison uses the ExercisePriceList value, which was parsed
                    // from display text rounded to three decimals, so a contract matches only when
                    // its strike equals that value.
                    var snapshot = this.ProductOptionList.FirstOrDefault(p => p.MarketCode == CurOptionClass.IUVMarketCode && p.CallPut == "C" && (double)p.ExercisePrice == exerciseprice.ExercisePrice && p.ExpireDate == otexpration.ExpireDate);
                    if (snapshot != null)
                    {
                        // TheoIV is read from ivSnapshots and scaled to percent; a contract absent
                        // from ivSnapshots throws KeyNotFoundException to the caller.
                        var volatiliy = ivSnapshots[snapshot.ProdCode].TheoIV * 100;
                        // The first value for a strike creates its list.
                        if (!this.CallIVDict.Keys.Contains(CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()))
                        {
                            this.CallIVDict.Add(CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString(), new List<ShowChartValue>());
                            this.CallIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].Add(new ShowChartValue() { Date = otexpration.ExpireDate, Month = otexpration.Month, Value = volatiliy });
                        }
                        else
                        {
                            // An existing entry for the same expiry is updated in place rather
                            // than duplicated.
                            var data = this.CallIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].FirstOrDefault(a => a.Date == otexpration.ExpireDate && a.Month == otexpration.Month);
                            if (data != null)
                            {
                                data.Date = otexpration.ExpireDate;
                                data.Month = otexpration.Month;
                                data.Value = volatiliy;
                            }
                            else
                            {
                                this.CallIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].Add(new ShowChartValue() { Date = otexpration.ExpireDate, Month = otexpration.Month, Value = volatiliy });
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 计算看跌的波动率
        /// </summary>
        public void GetPutValue()
        {
            // Uses the same skip rule as GetCallValue, for puts.
            if (!this.PutIVDict.Keys.Contains(CurOptionClass.IUVMarketCode + this.ExercisePriceList.FirstOrDefault().ToString()))
            {
                BuildPutValues();
            }
        }
        /// <summary>
        /// 计算看跌波动率
        /// </summary>
        private void BuildPutValues()
        {
            // Mirrors BuildCallValues with put contracts and PutIVDict; entries are matched by
            // expiry and updated in place.
            foreach (var otexpration in this.OptionExpirations)
            {
                foreach (var exerciseprice in this.ExercisePriceList)
                {
                    // As with the call lookup, the put for this strike and expiry is matched.
                    var snapshot = this.ProductOptionList.FirstOrDefault(p => p.MarketCode == CurOptionClass.IUVMarketCode && p.CallPut == "P" && (double)p.ExercisePrice == exerciseprice.ExercisePrice && p.ExpireDate == otexpration.ExpireDate);
                    if (snapshot != null)

                    {
                        // Uses the same percent scaling, and throws the same KeyNotFoundException
                        // for a contract missing from ivSnapshots.
                        var volatiliy = ivSnapshots[snapshot.ProdCode].TheoIV * 100;
                        // The first value for a strike creates its list.
                        if (!this.PutIVDict.Keys.Contains(CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()))
                        {
                            this.PutIVDict.Add(CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString(), new List<ShowChartValue>());
                            this.PutIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].Add(new ShowChartValue() { Date = otexpration.ExpireDate, Month = otexpration.Month, Value = volatiliy });
                        }
                        else if (this.PutIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].FirstOrDefault(a => a.Date == otexpration.ExpireDate && a.Month == otexpration.Month) != null)
                        {
                            var showd = this.PutIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].FirstOrDefault(a => a.Date == otexpration.ExpireDate && a.Month == otexpration.Month);
                            showd.Date = otexpration.ExpireDate;
                            showd.Month = otexpration.Month;
                            showd.Value = volatiliy;
                        }
                        else
                        {
                            this.PutIVDict[CurOptionClass.IUVMarketCode + exerciseprice.ExercisePrice.ToString()].Add(new ShowChartValue() { Date = otexpration.ExpireDate, Month = otexpration.Month, Value = volatiliy });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置波动率的Y的最大、小值
        /// </summary>
        private void UpdateYAxisRange()
        {
            // Equal bounds (one value, or all values equal) need their own step because the spread
            // is zero.
            if (this.MaxY == this.MinY)
            {
                // All-zero data gets a fixed span from −0.01 to 0.01 with a 0.01 step.
                if (this.MaxY == 0.0)
                {
                    this.VolatilityTermStructure.Axes[1].MajorStep = this.minYAxisStep;
                    this.VolatilityTermStructure.Axes[1].Maximum = minYAxisStep;
                    this.VolatilityTermStructure.Axes[1].Minimum = -minYAxisStep;
                }
                else
                {
                    // Otherwise the step is the value's size, at least 0.01; for example, 25 gives
                    // a step of 25 and an axis from 0 to 50.
                    this.VolatilityTermStructure.Axes[1].MajorStep = Math.Max(this.minYAxisStep, Math.Abs(this.MaxY));
                    this.VolatilityTermStructure.Axes[1].Maximum = this.MaxY + this.VolatilityTermStructure.Axes[1].MajorStep;
                    this.VolatilityTermStructure.Axes[1].Minimum = this.MaxY - this.VolatilityTermStructure.Axes[1].MajorStep;
                }
            }
            else
            {
                // The spread is cut into four steps rounded to two decimals; for example, 20 to 30
                // gives 2.5, so the axis spans 17.5 to 32.5.
                double v = Math.Round(Math.Abs(this.MaxY - this.MinY) / this.yAxisStepCount, this.yAxisStepDigits, MidpointRounding.AwayFromZero);
                if (v <= 0.0)
                {
                    // A spread under 0.02 rounds its quarter to zero (0.019 / 4 = 0.00475 → 0.00),
                    // so the minimum step is used.
                    this.VolatilityTermStructure.Axes[1].MajorStep = this.minYAxisStep;
                }
                else
                {
                    this.VolatilityTermStructure.Axes[1].MajorStep = v;
                }
                // Padding is at least 0.01 on each side even when the step is small.
                this.VolatilityTermStructure.Axes[1].Maximum = Math.Max(this.MaxY + this.VolatilityTermStructure.Axes[1].MajorStep, this.MaxY + this.minYAxisStep);
                this.VolatilityTermStructure.Axes[1].Minimum = Math.Min(this.MinY - this.VolatilityTermStructure.Axes[1].MajorStep, this.MinY - this.minYAxisStep);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The first market type is selected, and GetOptionClass then takes the first class of
            // that market as CurOptionClass.
            this.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            this.MarketType = this.MarketTypeList.FirstOrDefault();
            this.OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            this.ColorList = SELLAFENCommonHelper.InitAllColors();
            this.AllSublectCodes = SELLAFENOptionHelper.Instance.GetAllSublectCodes();
            // Must follow OptionClassInfos and MarketType, since it reads both and sets the
            // CurOptionClass used by later calls.
            this.OptionClasss = this.GetOptionClass();
            this.SubjectCodeInfos = this.GetSubjectCode();
            this.ProductOptionList = SELLAFENOptionHelper.Instance.InitProductOptionList();
            // Without contracts nothing can be charted, so Init stops here and the constructor
            // reports it.
            if (ProductOptionList == null || ProductOptionList.Count == 0)
            {
                throw new Exception("行情断线，请联系IT！");
            }
            // Records a code pair for each contract just loaded.
            this.InitQuoteCodes();
            // Sets OptionExpirations and ExercisePriceList, which StackCurves and the chart
            // methods below both need.
            this.OptionExpirations = this.GetMonth();
            ResetYRange();
            // Unlike OnOptionClassSelected, a failed fetch here has no cache fallback and aborts
            // Init.
            this.atmSnapshots = OptionShotManager.Instance.GetIVSnapShot(this.CurOptionClass.Name, this, -1).ToDictionary(item => item.ProdCode);
            this.StackCurves();
            // Needs both atmSnapshots and ProductOptionList, so it comes after both are set.
            this.FilterAtmSnapshots();
            // Loads the shared main-code snapshots before the timer starts, because each tick
            // reads their trading sections.
            EnsureMainCodeSnapshot();
            // Started before the plot exists; the first tick comes three seconds later.
            this.StartRefreshTimer();
            // These three calls supply ivSnapshots and a new model before the first series
            // rebuild.
            this.LoadIVSnapshot();
            this.CreatePlotModel();
            this.OnUpdateVolatilityTermStructure();
        }
        /// <summary>
        /// 加载期权
        /// </summary>
        /// <returns></returns>
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            // Every class is added to AllOptionClasss, but only those of the current market type
            // are returned.
            List<HSQCOTOptionClass> classNames = new List<HSQCOTOptionClass>();
            foreach (var item in this.OptionClassInfos)
            {
                HSQCOTOptionClass info = new HSQCOTOptionClass(item);
                if (item.MarketType == this.MarketType.Value)
                {
                    classNames.Add(info);
                }
                this.AllOptionClasss.Add(info);
            }
            // CurOptionClass is null when the market type has no classes.
            CurOptionClass = classNames.FirstOrDefault();
            return classNames;
        }
        /// <summary>
        /// 加载月份
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<OROptionExpiration> GetMonth()
        {
            // dic gathers strikes per month for BuildExercisePriceList, and months gathers one
            // expiry per month.
            Dictionary<string, List<ExercisePriceStringClass>> dic = new Dictionary<string, List<ExercisePriceStringClass>>();
            ObservableCollection<OROptionExpiration> months = new ObservableCollection<OROptionExpiration>();
            foreach (var item in this.ProductOptionList)
            {
                // A contract's class is the first in AllOptionClasss with the same market code;
                // that class must also match the current market type and the current class name,
                // ignoring case.
                var o = this.AllOptionClasss.Where(f => f.IUVMarketCode == item.MarketCode).FirstOrDefault();
                if (o != null && o.MarketType == MarketType.Value && (o.Name).ToUpper() == CurOptionClass.Name.ToUpper())

                {
                    // Month text is the four characters after the first two of the expiry text;
                    // the first contract seen for a month sets that month's ExpireDate.
                    var month = item.ExpireDate.ToString().Substring(2, 4);
                    OROptionExpiration otexpration = new OROptionExpiration() { };
                    if (months.Where(e => e.Month == month).FirstOrDefault() == null)
                    {
                        dic.Add(month, new List<ExercisePriceStringClass>());
                        otexpration.Month = month;
                        otexpration.ExpireDate = item.ExpireDate;
                        months.Add(otexpration);
                    }

                    if ((dic[month].Where(a => a.ExercisePrice == (double)item.ExercisePrice)) != null)
                    {
                        ExercisePriceStringClass exerciseprice = new ExercisePriceStringClass();
                        exerciseprice.ExercisePrice = (double)item.ExercisePrice;
                        // The display text comes from GetExercisePriceString, and
                        // BuildExercisePriceList later counts it and parses it back.
                        exerciseprice.DisplayExercisePrice = GetExercisePriceString(item);
                        dic[month].Add(exerciseprice);
                    }
                }
            }
            // Months are sorted as strings.
            months = new ObservableCollection<OROptionExpiration>(months.OrderBy(x => x.Month).ToList());
            // Also rebuilds ExercisePriceList as a side effect.
            BuildExercisePriceList(dic);
            return months;
        }
        /// <summary>
        /// 设置ExercisePriceList
        /// </summary>
        /// <param name="dic"></param>
        private void BuildExercisePriceList(Dictionary<string, List<ExercisePriceStringClass>> dic)
        {
            // The list is replaced even when dic is empty, so a class with no contracts leaves no
            // strikes.
            ExercisePriceList = new ObservableCollection<ExercisePriceStringClass>();
            Dictionary<string, int> dis = new Dictionary<string, int>();
            if (dic.Count == 0) { return; }
            foreach (var values in dic.Values)
            {
                if (values.Count == 0) { continue; }
                foreach (var value in values.OrderBy(a => a.ExercisePrice))
                {
                    // Counts per display text across all months: the first sighting counts 0 and
                    // each later one adds 1.
                    if (!dis.Keys.Contains(value.DisplayExercisePrice))
                    {
                        dis.Add(value.DisplayExercisePrice, 0);
                    }
                    else
                    {
                        dis[value.DisplayExercisePrice] += 1;
                    }
                }
            }
            // Only strikes with the highest count are kept. For example, "2.5" listed in three
            // months counts 2 and "2.6" listed in one month counts 0, so only "2.5" becomes a
            // curve.
            var max = dis.Values.Max();
            foreach (var item in dis)
            {
                if (item.Value == max)
                {
                    var ex = new ExercisePriceStringClass();
                    // The numeric strike is parsed back from the display text with the 元 suffix
                    // removed, so it carries the three-decimal rounding.
                    ex.ExercisePrice = double.Parse(item.Key.Replace("元", ""));
                    ex.DisplayExercisePrice = item.Key.ToString();
                    ExercisePriceList.Add(ex);
                }
            }
        }
        /// <summary>
        /// 得到标的
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<HSQCOTSubjectCode> GetSubjectCode()
        {
            lock (subjectCodeLock)
            {
                ObservableCollection<HSQCOTSubjectCode> subjectCodeInfos = new ObservableCollection<HSQCOTSubjectCode>();
                foreach (var item in AllSublectCodes)
                {
                    // Matches underlyings by the class's underlying MIC and by code containing the
                    // class name, ignoring case.
                    if (CurOptionClass.UnderlyingMarketCode == item.Mic && item.ProdCode.ToUpper().Contains(CurOptionClass.Name.ToUpper()))
                    {
                        HSQCOTSubjectCode subjectCodeInfo = new HSQCOTSubjectCode()
                        {
                            SubjectName = item.Name,
                            SubjectCode = item.ProdCode,
                            MarketCode = item.Mic,
                            ExpireDate = item.ExpireDate,
                        };
                        subjectCodeInfos.Add(subjectCodeInfo);
                    }
                }
                // Results are ordered by ExpireDate.
                subjectCodeInfos = new ObservableCollection<HSQCOTSubjectCode>(subjectCodeInfos.OrderBy(x => x.ExpireDate).ToList());
                return subjectCodeInfos;
            }
        }


        /// <summary>
        /// 刷新ShowBottomAxisEnumerable的方法
        /// </summary>
        public void InitBottomAxis()
        {
            // Key 0 is a blank label for the start of the axis.
            this.BottomAxisDic = new Dictionary<double, string>() { { 0, "" } };
            var i = 1;
            if (this.OptionExpirations != null)
            {
                foreach (var item in OptionExpirations)
                {
                    // Expiry k (counting from 1) labels X = 2k − 1, and X = 2k stays blank for the
                    // forward-volatility label between expiries.
                    this.BottomAxisDic.Add(2 * i - 1, item.ExpireDate.ToString());
                    this.BottomAxisDic.Add(2 * i, "");
                    i++;
                }
                // After the loop the map holds 2n + 1 keys, so this adds a blank key 2n + 1 to
                // match the axis maximum; for example, three expiries give keys 0 to 7 with labels
                // at 1, 3 and 5.
                if (this.BottomAxisDic.Count == OptionExpirations.Count * 2 + 1)
                {
                    this.BottomAxisDic.Add(OptionExpirations.Count * 2 + 1, "");
                }
            }
        }

        /// <summary>
        /// 刷新MonthList
        /// </summary>
        public void StackCurves()
        {
            lock (chartLock)
            {
                // Clearing the collection keeps the same instance bound to the view.
                this.StackingCurves.Clear();
                for (int i = 0; i < this.ExercisePriceList.Count; i++)
                {
                    Curves curve = new Curves();
                    // Name is the strike's number text, which matches the key text used by
                    // BuildCallValues and BuildPutValues.
                    curve.Name = ExercisePriceList.ElementAt(i).ExercisePrice.ToString();
                    curve.DisplayName = ExercisePriceList.ElementAt(i).DisplayExercisePrice;
                    // Value (position plus one) is how OnUpdateVolatilityTermStructure finds each
                    // series' colour.
                    curve.Value = i + 1;
                    // Colours are taken by index, so more strikes than ColorList entries throws.
                    curve.Color = GetCurveColor(i);
                    this.StackingCurves.Add(curve);
                }
                // Only the first curve starts selected; with no strikes the selection holds a
                // single null.
                this.SelectStackingCurves = new ObservableCollection<Curves>()
                {
                    this.StackingCurves.FirstOrDefault()
                };
            }
        }


        /// <summary>
        /// 得到执行价的方法
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public string GetExercisePriceString(QuoteSnapshot snapshot)
        {
            // Rounded to three decimals.
            var exerciseprice = Math.Round(snapshot.ExercisePrice, 3);
            // The 元 suffix is added only when ContractUnit exceeds 10000; for example, 2.45 with a
            // unit of exactly 10000 gives "2.45".
            if (snapshot.ContractUnit > 10000)
            {
                return exerciseprice.ToString() + "元";
            }
            return exerciseprice.ToString();
        }


        /// <summary>
        ///  返回对应颜色
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Color GetCurveColor(int index)
        {
            // ElementAt throws ArgumentOutOfRangeException past the end of ColorList.
            return this.ColorList.ElementAt(index);
        }
        /// <summary>
        /// 按市场类型筛选期权品种
        /// </summary>
        private void FilterOptionClassesByMarket()
        {
            // Does not reload the chart; it only swaps the class list and picks its first class,
            // which is null if there is none.
            this.OptionClasss = this.AllOptionClasss.Where(a => a.MarketType == this.MarketType.Value).ToList();
            this.CurOptionClass = this.OptionClasss.FirstOrDefault();
        }

        /// <summary>
        /// 启动刷新定时器
        /// </summary>
        private void StartRefreshTimer()
        {
            string interval = "3";
            // Three seconds, expressed in milliseconds.
            this.RefreshTimer.Interval = double.Parse(interval) * 1000;
            // Removing the handler before adding it keeps a single subscription when the timer is
            // restarted after a class switch.
            this.RefreshTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.theout);
            this.RefreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.theout);
            // AutoReset makes the timer fire repeatedly until it is stopped.
            RefreshTimer.AutoReset = true;
            RefreshTimer.Enabled = true;
        }
        /// <summary>
        /// 线程方法
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void theout(object source, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so the rebuild takes chartLock to avoid
            // running alongside the curve commands.
            lock (chartLock)
            {
                try
                {

                    // Needs an entry for the class in MainCodeSnapshot; a missing one throws and
                    // is only logged.
                    var isTradeTime = Utility.IsTradeTime(SELLAFENCommonHelper.MainCodeSnapshot[this.CurOptionClass.Name].MarketInfo.TradeSections);
                    // Outside trading sections the tick does nothing.
                    if (isTradeTime == true)
                    {
                        // Unlike the Get methods, these calls rebuild unconditionally, so each
                        // tick replaces cached values with fresh snapshots.
                        this.LoadIVSnapshot();
                        FilterAtmSnapshots();
                        this.BuildAtmValues();
                        this.BuildCallValues();
                        this.BuildPutValues();
                        OnUpdateVolatilityTermStructure();
                    }
                }
                catch (Exception ex)
                {
                    // Timer errors are logged only, and the next tick tries again.
                    QuoteAdapterLogger.Logger.LogError(string.Format("{0}检查更新，历史行情出错，异常信息：{1},Stack:{2}", "期权波智页面", ex.ToString(), ex.StackTrace));
                }
            }
        }

        /// <summary>
        /// 取数据
        /// </summary>
        private static void EnsureMainCodeSnapshot()
        {
            // The shared snapshot map is filled once, on first need.
            if (SELLAFENCommonHelper.MainCodeSnapshot.Count == 0)
            {
                SELLAFENCommonHelper.GetMainCodeSnapshot();
            }
        }
        /// <summary>
        /// 线程暂停
        /// </summary>
        public void CancelThread()
        {
            // Stops ticks and detaches the handler so the timer no longer calls into this region.
            RefreshTimer.Stop();
            RefreshTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.theout);
        }
        /// <summary>
        /// 导出txt文件
        /// </summary>
        /// <param name="path"></param>
        private void ExportToFile(string path)
        {
            // Runs on a background task so writing does not block the caller; BottomAxisDic, the
            // curves and the series are read from that task.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var file = new FileInfo(path);
                    // Creates the target folder if needed.
                    if (!file.Directory.Exists)
                        file.Directory.Create();
                    using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                    using (var fsWriter = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // Fixed marker line that opens the plotted-values section.
                        fsWriter.WriteLine("#0x0058300000010000");
                        var l = 0;
                        var Headers = "#";
                        // Header row: "#" followed by the non-blank axis labels, which are the
                        // expiry labels in order.
                        foreach (var item in BottomAxisDic)
                        {
                            if (!string.IsNullOrWhiteSpace(item.Value))
                                Headers += "," + item.Value;
                        }
                        fsWriter.WriteLine(Headers);
                        // One row per selected curve with its plotted Y values.
                        WriteCurveData(fsWriter, ref l, ref Headers);
                        Headers = "";
                        // The ATM series sits right after the strike series.
                        var m = this.StackingCurves.Count;
                        if (this.CallAtmIVChecked)
                        {
                            Headers += "," + this.CallAtmIVName;
                            foreach (var item in (VolatilityTermStructure.Series[m] as LineSeries).Points)
                            {
                                Headers += "," + item.Y;
                            }
                        }
                        // This row is written in both cases; with the ATM curve unchecked it is
                        // empty.
                        fsWriter.WriteLine(Headers);
                        Headers = "#";
                        fsWriter.WriteLine("");
                        // Marker line that opens the forward-volatility label section, followed by
                        // the same header row.
                        fsWriter.WriteLine("=0x0058420100010000");
                        foreach (var item in this.BottomAxisDic)
                        {
                            if (!string.IsNullOrWhiteSpace(item.Value))
                                Headers += "," + item.Value;
                        }
                        fsWriter.WriteLine(Headers);
                        Headers = "";
                        l = 0;
                        // Walks every PointList key, including other classes' keys, and writes
                        // only those matching a selected curve of the current class.
                        foreach (var item in this.PointList.Keys)
                        {
                            Headers = "";
                            foreach (var witem in this.SelectStackingCurves)
                            {
                                if (item == this.CurOptionClass.IUVMarketCode + witem.Name)
                                {
                                    Headers += "," + witem.DisplayName + "IV%";
                                    foreach (var item3 in this.PointList[item])
                                    {
                                        Headers += "," + item3.Text;
                                    }
                                    fsWriter.WriteLine(Headers);
                                }
                            }
                        }
                        // The ATM label row follows only when the ATM curve is shown.
                        if (this.CallAtmIVChecked)
                        {
                            Headers = "";
                            Headers += "," + this.CallAtmIVName;
                            foreach (var item in this.PointList[this.CurOptionClass.IUVMarketCode + this.CallAtmIVName])
                            {
                                Headers += "," + item.Text;
                            }
                            fsWriter.WriteLine(Headers);
                        }
                    }
                    // Reached only when the whole file was written.
                    MessageBox.Show($"数据已成功导出到{path}路径下！", @"成功", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                catch (IOException)
                {
                    // IO errors get a message naming the path; other errors are only logged.
                    MessageBox.Show($"数据导出失败，请检查{path}路径文件是否未被关闭！", @"失败", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception ex)
                {
                    UcfContext.LogException(ex);
                }
            });
        }
        /// <summary>
        /// 导出叠加曲线数据
        /// </summary>
        /// <param name="fsWriter"></param>
        /// <param name="l"></param>
        /// <param name="Headers"></param>
        private void WriteCurveData(StreamWriter fsWriter, ref int l, ref string Headers)
        {
            // l counts every curve, selected or not, so it stays equal to the series index;
            // ExportToFile passes in 0.
            foreach (var item in this.StackingCurves)
            {
                Headers = "";
                if (this.SelectStackingCurves.Contains(item))
                {
                    Headers += "," + item.DisplayName + "IV%";
                    foreach (var titem in (VolatilityTermStructure.Series[l] as LineSeries).Points)
                    {
                        Headers += "," + titem.Y;
                    }
                    fsWriter.WriteLine(Headers);
                }
                // Incremented for unselected curves too.
                l = l + 1;
            }
        }
    }
}
