/*
 * Builds a table of Pearson correlations for one chosen option class, between the underlying's
 * realized volatility and the class's implied volatility over ten look-back windows, with one row
 * per date interval of each saved scene, and draws a chart for a clicked cell. The constructor
 * runs Init, which loads the XML configuration, markets, option classes, the fourteen statistic
 * rows and the two chart choices. It then runs InitSetting, which reads the saved scenes from a
 * JSON file and starts InitData on a pool thread. InitData fills DataSetDict with aligned daily
 * series and CorrelationFieldDict with the rows, while FinishGauge polls the shared AfterNum
 * counter to report progress. Selecting a cell calls OnDCOperator, which reads those dictionaries,
 * builds the implied-minus-realized deviation list, plots one of two charts and fills the
 * statistics; ChangeChart later redraws from the same selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SELLAFEN.CalculateModule;
using SELLAFEN.HistoryImpliedVolatilityCorrelation.Themes;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using MathNet.Numerics.Statistics;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Legends;
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Language = SELLAFEN.HistoryImpliedVolatilityCorrelation.LanguageManager;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    /// <summary>
    /// 历史期权波率相关系数
    /// </summary>
    public class HistoryImpliedVolatilityCorrelationRegion : ViewModelBase
    {
        /// <summary>
        /// Window lengths in trading days. Each one is passed to GetLowFreqHisVol, is used as the
        /// innermost key of DataSetDict, and has a matching case in SetSelectedValue and
        /// GetSelectedValue, so adding a length here also needs a new case in both switches.
        /// </summary>
        readonly int[] DCOperatorType = new[] { 5, 10, 15, 22, 30, 40, 50, 60, 90, 120 };//收益波动率相关系数计算周期

        /// <summary>
        /// Overwritten for every scene in InitData with the underlying's bars inside that scene's
        /// range; after a load it holds the last scene's bars.
        /// </summary>
        private IList<KLineInfo> subjectKLines;

        /// <summary>
        /// Window length of the last clicked cell, set only by OnDCOperator and reused by
        /// ChangeChart to pick the same DataList and column value.
        /// </summary>
        private int selectedPeriod;

        /// <summary>
        /// Number of scenes InitData has finished; FinishGauge divides it by SceneNameList.Count on
        /// another thread to compute FinishPercent.
        /// </summary>
        private int AfterNum;

        /// <summary>
        /// 历史期权波率相关系数
        /// </summary>
        public HistoryImpliedVolatilityCorrelationRegion()
        {
            // The collections must exist before Init runs, because GetOptionClass,
            // InitStatisticsAboutModels and InitChangeChatList append to them. InitSetting must
            // run after Init, because LoadSetting reads XmlConfig and DllName set there. When Init
            // stops early because the XML configuration is missing, XmlConfig stays null, the
            // lookup in LoadSetting throws, and this catch clears isLoading.
            try
            {
                CorrelationValueInfo = new ObservableCollection<CorrelationField>();
                TempCorrelationValueInfo = new List<CorrelationField>();
                CalcType = new LFHVEstimator();
                StaticalClassInfo = new ObservableCollection<StaticalClass>();
                StatisticalClass = new HistoryImpliedVolatilityCorrelationStatistical();
                AllOptionClasss = new List<HSQCOTOptionClass>();
                DiffAbsoluteDeviationList = new List<DateValue>();
                ChangeChatList = new ObservableCollection<string>();
                SelectedCorrelationField = new CorrelationField();
                CalcBaseData = new GetBaseData();
                DataSetDict = new Dictionary<string, Dictionary<string, Dictionary<int, DataList>>>();
                CorrelationFieldDict = new Dictionary<string, List<CorrelationField>>();
                StackingCurvePlot = new PlotModel();
                CorrelationValueInfo = new ObservableCollection<CorrelationField>();
                // Both flags stay raised until the background InitData started by InitSetting
                // clears them in its finally block; OnSetting refuses to open while isLoading is
                // true.
                isLoading = true;
                isEdit = true;
                Init();
                InitSetting();
            }
            catch (Exception)
            {
                isLoading = false;
            }
        }
        #region 变量
        /// <summary>
        /// 市场类型列表
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return GetValue(() => MarketTypeList); }
            set { SetValue(() => MarketTypeList, value); }
        }

        /// <summary>
        /// 当前市场类型
        /// </summary>
        public MarketTranslate MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        /// <summary>
        /// 统计计算类
        /// </summary>
        public HistoryImpliedVolatilityCorrelationStatistical StatisticalClass
        {
            get { return GetValue(() => StatisticalClass); }
            set { SetValue(() => StatisticalClass, value); }
        }

        /// <summary>
        /// 所有期权品种基础动态库类集合
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss
        {
            get { return GetValue(() => OptionClasss); }
            set { SetValue(() => OptionClasss, value); }
        }

        /// <summary>
        /// 当前期权品种
        /// </summary>
        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass
        {
            get { return GetValue(() => CurOptionClass); }
            set { SetValue(() => CurOptionClass, value); }
        }

        /// <summary>
        /// 历史ETF波动率数据源
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<CorrelationField> CorrelationValueInfo
        {
            // Rows shown in the table for the selected scene. Loads replace the whole collection
            // rather than editing it, and it is set to null when a load fails or no scene exists.
            get { return GetValue(() => CorrelationValueInfo); }
            set { SetValue(() => CorrelationValueInfo, value); }
        }
        /// <summary>
        /// 临时ETF波动率
        /// </summary>
        [JsonIgnore]
        public List<CorrelationField> TempCorrelationValueInfo
        {
            // Rebuilt for each scene inside InitData; the same list instance is then stored in
            // CorrelationFieldDict under that scene's name.
            get { return GetValue(() => TempCorrelationValueInfo); }
            set { SetValue(() => TempCorrelationValueInfo, value); }
        }
        /// <summary>
        /// 场景名称下拉列表
        /// </summary>
        public ObservableCollection<OptionTPortfolio> SceneNameList
        {
            get { return GetValue(() => SceneNameList); }
            set { SetValue(() => SceneNameList, value); }
        }
        /// <summary>
        /// 场景名称
        /// </summary>
        public OptionTPortfolio SceneNameType
        {
            get { return GetValue(() => SceneNameType); }
            set { SetValue(() => SceneNameType, value); }
        }

        /// <summary>
        /// 计算类型 
        /// </summary>
        public LFHVEstimator CalcType
        {
            get { return GetValue(() => CalcType); }
            set { SetValue(() => CalcType, value); }
        }

        /// <summary>
        /// 统计
        /// </summary>
        public ObservableCollection<StaticalClass> StaticalClassInfo
        {
            get { return GetValue(() => StaticalClassInfo); }
            set { SetValue(() => StaticalClassInfo, value); }
        }

        /// <summary>
        /// 绝对离差范围
        /// </summary>
        public double AbsoluteRangeOfDeviation
        {
            // Entered as a percentage: OnLostFocus keeps it in (0, 100] with at most four
            // decimals, and StatisticalValues divides it by 100 before comparing it with the raw
            // deviations.
            get { return GetValue(() => AbsoluteRangeOfDeviation); }
            set { SetValue(() => AbsoluteRangeOfDeviation, value); }
        }

        /// <summary>
        /// 堆积曲线图数据源
        /// </summary>
        public PlotModel StackingCurvePlot
        {
            // Shared by both chart kinds; PlotAbsoluteDeviation and PlotStackingCurve each replace
            // it with a new PlotModel, and InitChartData resets it to an empty one.
            get { return GetValue(() => StackingCurvePlot); }
            set { SetValue(() => StackingCurvePlot, value); }
        }

        /// <summary>
        /// Daily implied volatility minus realized volatility for the last clicked cell, as
        /// fractions rather than percentages; built by OnDCOperator and read by the deviation chart
        /// and the statistics.
        /// </summary>
        public List<DateValue> DiffAbsoluteDeviationList { get; set; }


        public GetBaseData CalcBaseData { get; set; }
        
        /// <summary>
        /// PlotAbsoluteDeviation sets MaxY and MinY from the deviation values, clamped so the range
        /// includes zero. PlotStackingCurve only widens them with Math.Max and Math.Min and does
        /// not use them for its axes.
        /// </summary>
        public double MaxY { get; set; }

        public double MinY { get; set; }

        public List<OptionClassInfo> OptionClassInfo { get; set; }

        /// <summary>
        /// Outer key is the assembly name in DllName; LoadSetting reads the "SettingFile" entry
        /// below it to find the JSON settings path.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> XmlConfig { get; set; }

        public string DllName { get; set; }

        public bool isEdit
        {
            get { return GetValue(() => isEdit); }
            set { SetValue(() => isEdit, value); }
        }

        /// <summary>
        /// 选中的相关系数行
        /// </summary>
        public CorrelationField SelectedCorrelationField
        {
            get { return GetValue(() => SelectedCorrelationField); }
            set { SetValue(() => SelectedCorrelationField, value); }
        }

        /// <summary>
        /// 是否显示绝对离差图
        /// </summary>
        public bool IsShowChart
        {
            get { return GetValue(() => IsShowChart); }
            set { SetValue(() => IsShowChart, value); }
        }

        /// <summary>
        /// 图表标题
        /// </summary>
        public string MonitorCode
        {
            get { return GetValue(() => MonitorCode); }
            set { SetValue(() => MonitorCode, value); }
        }

        /// <summary>
        /// 所有期权品种
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss
        {
            get { return GetValue(() => AllOptionClasss); }
            set { SetValue(() => AllOptionClasss, value); }
        }

        /// <summary>
        /// 图表切换列表
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<string> ChangeChatList
        {
            get { return GetValue(() => ChangeChatList); }
            set { SetValue(() => ChangeChatList, value); }
        }

        /// <summary>
        /// 当前图表
        /// </summary>
        [JsonIgnore]
        public string CurChat
        {
            get { return GetValue(() => CurChat); }
            set { SetValue(() => CurChat, value); }
        }

        /// <summary>
        /// 场景-区间-周期数据集
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, Dictionary<string, Dictionary<int, DataList>>> DataSetDict
        {
            // Keyed by scene name, then interval ColumnName, then window length; each DataList
            // holds the aligned realized, implied and close series that the charts read after the
            // load.
            get { return GetValue(() => DataSetDict); }
            set { SetValue(() => DataSetDict, value); }
        }

        [JsonIgnore]
        public Dictionary<string, List<Dictionary<string, Dictionary<string, Dictionary<int, CorrelationField>>>>> AllCorrelationFieldDict
        {
            get { return GetValue(() => AllCorrelationFieldDict); }
            set { SetValue(() => AllCorrelationFieldDict, value); }
        }

        /// <summary>
        /// 场景相关系数集合
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, List<CorrelationField>> CorrelationFieldDict
        {
            // Scene name to the rows built for it, one CorrelationField per interval, each holding
            // ten window correlations.
            get { return GetValue(() => CorrelationFieldDict); }
            set { SetValue(() => CorrelationFieldDict, value); }
        }

        public bool isLoading
        {
            get { return GetValue(() => isLoading); }
            set { SetValue(() => isLoading, value); }
        }

        /// <summary>
        /// 加载完成百分比
        /// </summary>
        public double FinishPercent
        {
            get { return GetValue(() => FinishPercent); }
            set { SetValue(() => FinishPercent, value); }
        }

        /// <summary>
        /// 当前区间名称
        /// </summary>
        public string SanceName
        {
            // ColumnName of the interval whose row was last selected. InitChartData resets it to
            // the scene's first interval, and it is the middle key into DataSetDict.
            get { return GetValue(() => SanceName); }
            set { SetValue(() => SanceName, value); }
        }

        #endregion

        #region Command命令
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get
            {
                // A new RelayCommand is created on every read of the property. The class list is
                // refiltered for the newly selected market only when an option class is already
                // chosen.
                return new RelayCommand(() =>
                {
                    try
                    {
                        if (CurOptionClass != null)
                        {
                            InitSubjectCodes();
                        }
                    }
                    catch (Exception ex)
                    {
                        HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "SubjectCodeTreeChanged:查询期权类品种失败！"));

                    }
                });
            }
        }

        [JsonIgnore]
        public ICommand OptionClassSelectedCommand
        {
            get
            {
                // Errors thrown before the background task starts are shown here; errors inside
                // that task are handled by ChangeOptionClass itself.
                return new RelayCommand(() =>
                {
                    try
                    {
                        ChangeOptionClass();
                    }
                    catch (Exception ex)
                    {
                        HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "期权品种切换失败！"));
                    }
                });
            }
        }

        [JsonIgnore]
        public ICommand SceneNameSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        OnSceneNameSelected();
                    }
                    catch (Exception ex)
                    {
                        HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "日期切换失败！"));
                    }
                });
            }
        }

        [JsonIgnore]
        public ICommand SettingCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        OnSetting();
                    }
                    catch (Exception ex)
                    {
                        HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "参数设置窗口加载失败"));
                    }
                });
            }
        }

        [JsonIgnore]
        public ICommand DCOperatorCommand
        {
            get
            {
                // Unlike the other commands, this one has no try/catch, so an exception in
                // OnDCOperator, such as a bad cast or a missing dictionary key, is not turned into
                // a message box here.
                return new RelayCommand<List<object>>(OnDCOperator);
            }
        }

        [JsonIgnore]
        public ICommand ChangeCharSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        try
                        {
                            ChangeChart();
                        }
                        catch (Exception ex)
                        {
                            HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, Language.转换图表发生异常));
                        }
                    });
            }
        }

        [JsonIgnore]
        public ICommand LostFocusCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        try
                        {
                            OnLostFocus();
                        }
                        catch (Exception ex)
                        {
                            HsMessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, Language.转换图表发生异常));
                        }
                    });
            }
        }
        #endregion

        #region Command的Action

        /// <summary>
        /// 改变期权品种
        /// </summary>
        public void ChangeOptionClass()
        {
            // Nothing happens without a selected class or without any saved scene, since InitData
            // loops over SceneNameList and needs CurOptionClass for every quote request.
            if (this.CurOptionClass != null)
            {
                if (this.SceneNameList == null || SceneNameList.Count == 0)
                {
                    return;
                }
                
                isEdit = true;
                // The reload runs on a pool thread. InitData rebuilds every scene for the new
                // class, OnSceneNameSelected shows the selected scene's rows, and InitChartData
                // clears the chart and statistics, because the old selection no longer matches the
                // data.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        InitData();

                        this.OnSceneNameSelected();

                        InitChartData();
                    }
                    catch (Exception)
                    {
                        // On any failure the table is emptied and the chart reset, so stale rows
                        // from the previous class are not shown.
                        CorrelationValueInfo = null;
                        InitChartData();
                    }
                    finally
                    {
                        // Cleared in finally so the settings button and edit state are released
                        // even when the load throws.
                        isEdit = false;
                        isLoading = false;
                    }
                });
            }
        }

        /// <summary>
        /// 绝对离差范围焦点改变
        /// </summary>
        public void OnLostFocus()
        {
            // Any value outside (0, 100] is replaced by the default 0.5 after the message; for
            // example, entering 0 or 150 both end with 0.5.
            if (AbsoluteRangeOfDeviation <= 0)
            {
                HsMessageBox.Show("绝对离差范围必须大于0！");
                AbsoluteRangeOfDeviation = 0.5;
                return;
            }
            if (AbsoluteRangeOfDeviation > 100)
            {
                HsMessageBox.Show("绝对离差范围必须小于或等于100！");
                AbsoluteRangeOfDeviation = 0.5;
                return;
            }

            // Checks the digits after the decimal point through the text form of the number. For
            // example, 1.23456 gives "23456", five digits, so it is reset to 0.5; 1.2345 passes.
            if (IsDouble(AbsoluteRangeOfDeviation))
            {
                string[] array = AbsoluteRangeOfDeviation.ToString().Split('.');
                if (array[1].Length > 4)
                {
                    HsMessageBox.Show("绝对离差范围为小数点后最多四位！");
                    AbsoluteRangeOfDeviation = 0.5;
                    return;
                }
            }
        }

        /// <summary>
        /// 初始化图表数据
        /// </summary>
        private void InitChartData()
        {
            // Also used after a load or a scene change: it empties the chart, points SanceName
            // back at the first interval, hides the deviation chart and blanks all fourteen
            // statistic values.
            StackingCurvePlot = new PlotModel();
            if (this.SceneNameType != null)
            {
                // FirstOrDefault returns null when the scene has no intervals, so the scene is
                // expected to have at least one.
                SanceName = this.SceneNameType.IntervalItems.FirstOrDefault().ColumnName;
            }

            IsShowChart = false;
            foreach (var staticalClass in StaticalClassInfo)
            {
                staticalClass.Value = double.NaN;
            }
        }

        /// <summary>
        /// 根据市场类型筛选期权品种
        /// </summary>
        public void InitSubjectCodes()
        {
            // Filters the full list gathered by GetOptionClass by the market's Value and selects
            // the first match, or null when the market has none.
            OptionClasss = AllOptionClasss.Where(d => d.MarketType == this.MarketType.Value).ToList();

            CurOptionClass = OptionClasss.FirstOrDefault();
        }

        /// <summary>
        /// 点击设置
        /// </summary>
        public void OnSetting()
        {
            // Blocked while a load is running so the scene list is not replaced under the
            // background InitData loop.
            if (isLoading)
            {
                return;
            }
            // Dialog options are passed as a dynamic object whose property names
            // WindowHelper.ShowDialog reads.
            dynamic dlgStyles = new ExpandoObject();
            dlgStyles.ResizeMode = ResizeMode.CanResizeWithGrip;
            dlgStyles.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlgStyles.Title = Language.设置;
            dlgStyles.Width = 400;
            dlgStyles.Height = 700;
            dlgStyles.WindowStyle = WindowStyle.SingleBorderWindow;

            string path;
            // The settings are read again from the file each time, so edits the dialog made
            // earlier and did not save are not carried over.
            var settingWindow = LoadSetting(out path);
            // Only a true dialog result saves and applies the settings; cancel leaves both the
            // file and the loaded data untouched.
            if (WindowHelper.ShowDialog(typeof(Window), settingWindow, HistoryImpliedVolatilityCorrelationThemeKeys.HistImplVolSettingTemplateKey, dlgStyles) == true)
            {
                JsonHelper.Save(settingWindow, path);
                // With no scenes left, all table data and the scene list are cleared and no load
                // is started.
                if (settingWindow.Portfolios.Count == 0)
                {
                    CorrelationFieldDict.Clear();
                    if (CorrelationValueInfo != null)
                    {
                        CorrelationValueInfo.Clear();
                    }
                    SceneNameType = null;
                    SceneNameList.Clear();
                    return;
                }
                isEdit = true;
                // The first scene becomes selected before the background load, because InitData
                // ends by showing the rows of SceneNameType.
                SceneNameList = settingWindow.Portfolios;
                SceneNameType = SceneNameList?.FirstOrDefault();


                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Errors are swallowed here, so a failed load leaves whatever InitData had
                        // set before it threw.
                        this.InitData();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        isEdit = false;
                        isLoading = false;
                    }
                });
            }
        }

        /// <summary>
        /// 转换图形
        /// </summary>
        private void ChangeChart()
        {
            // Nothing is redrawn without scenes or without a selected interval; the chart choice
            // is applied to the cell last picked through OnDCOperator.
            if (SceneNameList.Count == 0)
            {
                return;
            }
            if (SanceName == "")
            {
                return;
            }
            // A NaN correlation means the window had too little usable data, so the statistics are
            // blanked and the deviation chart is shown empty.
            var val = GetSelectedValue(SelectedCorrelationField, this.selectedPeriod);
            if (SelectedCorrelationField.SceneName == null)
            {
                return;
            }
            if (double.IsNaN(val))
            {
                foreach (var staticalClass in this.StaticalClassInfo)
                {
                    staticalClass.Value = double.NaN;
                }
            }
            var dataList = DataSetDict[SceneNameType.Name][SanceName][this.selectedPeriod];
            // The first entry of ChangeChatList is the deviation chart, as InitChangeChatList adds
            // it first. That chart reuses DiffAbsoluteDeviationList from the last OnDCOperator
            // call rather than rebuilding it.
            if (this.CurChat == this.ChangeChatList.First())
            {
                IsShowChart = true;
                MonitorCode = "Target Volatility("+this.selectedPeriod+"-day) and Option Implied volatility";
                if (double.IsNaN(val))
                {
                    this.StackingCurvePlot = new PlotModel();
                    return;
                }
                this.PlotAbsoluteDeviation(dataList);
            }
            else
            {
                // The volatility chart is drawn even when the correlation is NaN, since it only
                // plots the stored series.
                IsShowChart = false;
                this.PlotStackingCurve(dataList, this.selectedPeriod);
            }
        }

        /// <summary>
        /// 选择场景名称
        /// </summary>
        public void OnSceneNameSelected()
        {
            if (this.SceneNameType == null)
            {
                return;
            }
            // A null dictionary is replaced with an empty one so later loads can add to it; with
            // no loaded scenes nothing changes.
            if (this.CorrelationFieldDict == null)
            {
                this.CorrelationFieldDict = new Dictionary<string, List<CorrelationField>>();
            }
            if (this.CorrelationFieldDict.Count == 0)
            {
                return;
            }
            // A scene not yet loaded leaves the table as it was.
            if (this.CorrelationFieldDict.ContainsKey(this.SceneNameType.Name))
            {
                CorrelationValueInfo = new ObservableCollection<CorrelationField>(this.CorrelationFieldDict[this.SceneNameType.Name]);
                InitChartData();
            }


        }

        /// <summary>
        /// 表格选择
        /// </summary>
        /// <param name="info"></param>
        public void OnDCOperator(List<object> info)
        {
            // Expects exactly two items: the clicked window length and the row. A length of 0 is
            // ignored, and the length must be one of the DCOperatorType values or the DataSetDict
            // lookup fails.
            if (info == null || info.Count != 2)
            {
                return;
            }
            if ((int)info[0] == 0)
            {
                return;
            }
            // Saved so ChangeChart can redraw the same cell when the user switches chart kind.
            selectedPeriod = (int)info[0];
            var field = (CorrelationField)info[1];
            SelectedCorrelationField = field;
            SanceName = field.SceneName;
            var val = GetSelectedValue(field, this.selectedPeriod);

            // The row's SceneName holds the interval ColumnName, which is why it serves as the
            // second key here.
            var dataList = DataSetDict[SceneNameType.Name][SanceName][this.selectedPeriod];
            var closeP = dataList.ImpVolDataList.Select(d => d.ClosePrice).ToList();
            var vol = dataList.VolDataList;
            var close = dataList.ClosePriceDataList.Select(d => d.ClosePrice).ToList();
            // Implied close values are passed first and realized volatility second, so each
            // deviation is implied minus realized; both lists have one entry per close bar of the
            // interval.
            this.DiffAbsoluteDeviationList = this.GetDiffAbsoluteDeviationList(closeP, vol);
            if (this.CurChat == this.ChangeChatList.First())
            {
                IsShowChart = true;
                MonitorCode = "Target Volatility(" + this.selectedPeriod + "-day) and Option Implied volatility";
                if (double.IsNaN(val))
                {
                    this.StackingCurvePlot = new PlotModel();
                }
                else
                {
                    this.PlotAbsoluteDeviation(dataList);
                }
            }
            else
            {
                IsShowChart = false;
                this.PlotStackingCurve(dataList, this.selectedPeriod);
            }
            // Statistics are computed only for a real correlation; otherwise all fourteen values
            // are set to NaN and the method ends.
            if (double.IsNaN(val))
            {
                foreach (var staticalClass in this.StaticalClassInfo)
                {
                    staticalClass.Value = double.NaN;
                }
                return;
            }
            StatisticalValues();
        }

        #endregion

        #region Init初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            FinishPercent = 0;
            // Default deviation range in percent, the same value OnLostFocus restores after
            // invalid input.
            AbsoluteRangeOfDeviation = 0.5;

            // The assembly name selects this module's section of the XML configuration and is also
            // the key LoadSetting uses.
            DllName = Assembly.GetExecutingAssembly().GetName().Name;
            XmlConfig = XmlHelper.getValue(DllName);
            // Without the configuration the rest of the setup is skipped, so no markets, option
            // classes, statistic rows or chart choices are created.
            if (XmlConfig == null)
            {
                HsMessageBox.Show("没有配置相关的Xml文件");
                return;
            }
            //初始化品种类
            MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            MarketType = MarketTypeList.FirstOrDefault();
            OptionClassInfo = SELLAFENOptionHelper.Instance.GetOptionInfos();
            if (OptionClassInfo == null || OptionClassInfo.Count == 0)
            {
                HsMessageBox.Show("获取期权类品种失败！");
                return;
            }
            // Must run after MarketType is set, because GetOptionClass keeps only the classes of
            // that market and selects the first one.
            OptionClasss = this.GetOptionClass();

            InitStatisticsAboutModels();

            InitChangeChatList();
        }

        /// <summary>
        /// 初始化统计信息
        /// </summary>
        private void InitStatisticsAboutModels()
        {
            // Fourteen rows in a fixed order. StatisticalValues copies GetStaticData's results
            // into them by position, so this order has to match the order of the values
            // GetStaticData returns.
            string[] values =
            {
                Language.波动率的标准差, Language.波动率的偏度, Language.波动率的峰度, Language.波动率的均数
                , Language.波动率的极值, Language.低估日, Language.低估日和总天数的比值, Language.均值波动日
                , Language.均值波动日和总天数的比值, Language.高估日, Language.高估日和总天数的比值
                , Language.天的均值绝对离差值, Language.收盘价与波动率的均数之差, Language.波动率的中位数
            };
            foreach (string conventionName in values)
            {
                StaticalClass randRetP = new StaticalClass();
                randRetP.Name = conventionName;
                randRetP.Value = double.NaN;
                StaticalClassInfo.Add(randRetP);
            }
        }

        /// <summary>
        /// 初始化图表切换
        /// </summary>
        public void InitChangeChatList()
        {
            // The deviation chart is added first; ChangeChart and OnDCOperator compare CurChat
            // with ChangeChatList.First() to choose it.
            ChangeChatList.Add(Language.绝对离差系数图);
            ChangeChatList.Add(Language.波动率图);
            CurChat = ChangeChatList.FirstOrDefault();
        }


        /// <summary>
        /// 更新界面的数值
        /// </summary>
        /// <param name="correField"></param>
        /// <param name="val"></param>
        /// <param name="key"></param>
        private void SetSelectedValue(CorrelationField correField, double val, int key)
        {
            // Writes a correlation into the column for one window length; for example, key 22 sets
            // TwentyTwoDay. A key outside DCOperatorType matches no case and changes nothing.
            switch (key)
            {
                case 5:
                    {
                        correField.FiveDay = val;
                        break;
                    }
                case 10:
                    {
                        correField.TenDay = val;
                        break;
                    }
                case 15:
                    {
                        correField.FifteenDay = val;
                        break;
                    }
                case 22:
                    {
                        correField.TwentyTwoDay = val;
                        break;
                    }
                case 30:
                    {
                        correField.ThirtyDay = val;
                        break;
                    }
                case 40:
                    {
                        correField.FortyDay = val;
                        break;
                    }
                case 50:
                    {
                        correField.FiftyDay = val;
                        break;
                    }
                case 60:
                    {
                        correField.SixtyDay = val;
                        break;
                    }
                case 90:
                    {
                        correField.NinetyDay = val;
                        break;
                    }
                case 120:
                    {
                        correField.OneHundredAndtwentyDay = val;
                        break;
                    }

            }
        }


        /// <summary>
        /// 根据关键字返回对应的值
        /// </summary>
        /// <param name="correField"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private double GetSelectedValue(CorrelationField correField, int key)
        {
            // Reverse of SetSelectedValue: a length of 60 returns SixtyDay, and any length outside
            // DCOperatorType returns -10000 instead of throwing.
            switch (key)
            {
                case 5:
                    {
                        return correField.FiveDay;
                    }
                case 10:
                    {
                        return correField.TenDay;
                    }
                case 15:
                    {
                        return correField.FifteenDay;
                    }
                case 22:
                    {
                        return correField.TwentyTwoDay;
                    }
                case 30:
                    {
                        return correField.ThirtyDay;
                    }
                case 40:
                    {
                        return correField.FortyDay;
                    }
                case 50:
                    {
                        return correField.FiftyDay;
                    }
                case 60:
                    {
                        return correField.SixtyDay;
                    }
                case 90:
                    {
                        return correField.NinetyDay;
                    }
                case 120:
                    {
                        return correField.OneHundredAndtwentyDay;
                    }
                default:
                    {
                        return -10000;
                    }
            }
        }

        /// <summary>
        /// 初始化设置数据
        /// </summary>
        public void InitSetting()
        {
            string path;
            // Reads the saved scenes, selects the first one, and loads every scene in the
            // background; load errors are swallowed and both flags are cleared when the task ends.
            var settingWindow = this.LoadSetting(out path);
            SceneNameList = settingWindow.Portfolios;
            SceneNameType = SceneNameList.FirstOrDefault();
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        InitData();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        isEdit = false;
                        isLoading = false;
                    }
                   
                });
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Both dictionaries are rebuilt from scratch on every load. Scene names and each
            // scene's interval names must be unique, because Dictionary.Add throws on a repeated
            // key.
            DataSetDict.Clear();
            CorrelationFieldDict.Clear();
            FinishPercent = 0;
            isLoading = true;
            AfterNum = 0; //为当前加载资产集计数
            // Started before the loop so the progress bar follows AfterNum while scenes are
            // computed.
            FinishGauge();
            foreach (var scense in SceneNameList)
            {
                DataSetDict.Add(scense.Name, new Dictionary<string, Dictionary<int, DataList>>());
                CorrelationFieldDict.Add(scense.Name, new List<CorrelationField>());
                TempCorrelationValueInfo = new List<CorrelationField>();
                var start = scense.StartDateTime;
                var end = scense.EndDateTime;
                //获取相关计算数据
                var octDataList = CalcBaseData.GetAllSubjectAMKLine(long.Parse(start.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
                // Another 120 daily bars of the "IV"-prefixed series, counted back from the scene
                // start, are placed before the in-range bars, so the combined list runs oldest to
                // newest.
                var historyImpVol = IuvContext.QuoteAdapter.GetKLineByOffset("IV" + CurOptionClass.Name, "IV", KLinePeriod.Day, int.Parse(start.ToString("yyyyMMdd")), -1, 120, SearchDirection.Backward, RightRecoveryMode.Forward, null);
                var impVolDataList = new List<KLineInfo>();
                impVolDataList.AddRange(historyImpVol);
                impVolDataList.AddRange(octDataList);

                subjectKLines = CalcBaseData.GetAllSubjectKLine(long.Parse(start.ToString("yyyyMMdd")), long.Parse(end.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
                // The underlying's series is extended the same way with 120 earlier bars. 120
                // matches the longest window in DCOperatorType, so each window has price history
                // before the interval begins.
                var historyClose = IuvContext.QuoteAdapter.GetKLineByOffset(CurOptionClass.Name, CurOptionClass.CTPMarketCode, KLinePeriod.Day, int.Parse(start.ToString("yyyyMMdd")), -1, 120, SearchDirection.Backward, RightRecoveryMode.Forward, null);
                var close = new List<KLineInfo>();
                close.AddRange(historyClose);
                close.AddRange(subjectKLines);
                foreach (var interval in scense.IntervalItems)
                {
                    DataSetDict[scense.Name].Add(interval.ColumnName,
                                                         new Dictionary<int, DataList>());
                    var correlation = new CorrelationField();
                    correlation.SceneName = interval.ColumnName;
                    correlation.PeriodOfTime = interval.StartDate.ToString("yyyyMMdd") + "--" + interval.EndDate.ToString("yyyyMMdd");
                    // Refers to the same list as close; nothing below changes it, so every
                    // interval and window reads the same bars.
                    var newClose = close;       
                    foreach (var type in DCOperatorType)
                    {
                        DataSetDict[scense.Name][interval.ColumnName].Add(type, new DataList());
                        var newVol = new List<DateValue>();

                        // Realized volatility of the whole extended series for one window length,
                        // computed from open, close, high and low with the chosen estimator.
                        var volDataList = RealizedVolCalculator.GetLowFreqHisVol(
                            newClose.Select(d => (double)d.OpenPrice).ToList(),
                            newClose.Select(d => (double)d.ClosePrice).ToList(),
                            newClose.Select(d => (double)d.HighPrice).ToList(),
                            newClose.Select(d => (double)d.LowPrice).ToList(),
                            type, CalcType, 245);

                        var volDataValueList = new List<DateValue>();
                        int index = 0;
                        foreach (var volota in volDataList)
                        {
                            // The value at index i is dated with the bar at position window + i.
                            // For window 5, the first value takes the date of the sixth bar, so
                            // each value is dated after the bars its window covers.
                            var date = new DateValue()
                            {
                                Value = volota
                                ,DateTime = newClose.ElementAt(type + index).DateTime
                            };
                            volDataValueList.Add(date);
                            index++;
                        }
                        // Implied and underlying bars are compared by their yyyyMMdd integer date,
                        // while realized values are compared by calendar date; all three are
                        // limited to the interval, both ends inclusive.
                        var newImpVolDataList = impVolDataList.Where(d => d.Date >= int.Parse(interval.StartDate.ToString("yyyyMMdd")) && d.Date <= int.Parse(interval.EndDate.ToString("yyyyMMdd"))).ToList();
                        var everyDayValList = newClose.Where(d => d.Date >= int.Parse(interval.StartDate.ToString("yyyyMMdd")) && d.Date <= int.Parse(interval.EndDate.ToString("yyyyMMdd"))).ToList();
                        var everyDayVolDataList = volDataValueList.Where(d => d.DateTime >= interval.StartDate.Date && d.DateTime <= interval.EndDate.Date).ToList();
                        var percentage = new List<KLineInfo>();
                        // The close bars are the reference calendar, so percentage gets exactly
                        // one entry per close bar. For example, 10 close bars and 8 implied bars
                        // give offset 2: days 0 and 1 get 0, day 2 gets implied bar 0, and day 9
                        // gets implied bar 7.
                        if (everyDayValList.Count >= newImpVolDataList.Count)
                        {
                            int offset = everyDayValList.Count - newImpVolDataList.Count;
                            int position = 0;
                            foreach (var every in everyDayValList)
                            {
                                var info = new KLineInfo();
                                info.DateTime = every.DateTime;
                                // The first `offset` slots are the unmatched days. Later slots take
                                // IV entry `position - offset`.
                                if (offset > position)
                                {
                                    info.ClosePrice = 0;
                                }
                                else
                                {
                                    info.ClosePrice = newImpVolDataList[position - offset].ClosePrice;
                                }
                                percentage.Add(info);
                                position++;
                            }
                        }
                        else
                        {
                            // Extra IV bars are the oldest ones; they are skipped so both lists
                            // stay aligned by position from the end.
                            int offset = newImpVolDataList.Count - everyDayValList.Count;
                            int position = 0;
                            foreach (var every in everyDayValList)
                            {
                                var info = new KLineInfo();
                                info.DateTime = every.DateTime;
                                info.ClosePrice = newImpVolDataList[position + offset].ClosePrice;
                                percentage.Add(info);
                                position++;
                            }
                        }
                        // Realized volatility is aligned the same way. Missing leading days get 0,
                        // so newVol also ends up with one value per close bar, and the later
                        // filters drop those zero placeholders.
                        if (everyDayValList.Count > everyDayVolDataList.Count)
                        {
                            int offset = everyDayValList.Count - everyDayVolDataList.Count;
                            int position = 0;
                            foreach (var every in everyDayValList)
                            {
                                var date = new DateValue();
                                date.DateTime = every.DateTime;
                                if (offset > position)
                                {
                                    date.Value = 0;
                                }
                                else
                                {
                                    date.Value=everyDayVolDataList[position - offset].Value;
                                }
                                newVol.Add(date);
                                position++;
                                
                            }
                        }
                        else
                        {
                            // When the counts are equal, offset is 0 and nothing is removed.
                            var offset = everyDayVolDataList.Count - everyDayValList.Count;
                            // After trimming, both lists have the same length, and each realized
                            // value takes the date of the close bar at the same position.
                            everyDayVolDataList.RemoveRange(0, offset);
                            int position = 0;
                            foreach (var every in everyDayVolDataList)
                            {
                                var date = new DateValue();
                                date.DateTime = everyDayValList.ElementAt(position).DateTime;
                                date.Value = everyDayVolDataList[position].Value;
                                newVol.Add(date);
                                position++;
                            }
                        }
                        // The three stored series have equal length and share the close bars'
                        // dates; GetDiffAbsoluteDeviationList and the charts rely on this when
                        // they match the series by index.
                        DataSetDict[scense.Name][interval.ColumnName][type].VolDataList = newVol;
                        DataSetDict[scense.Name][interval.ColumnName][type].ImpVolDataList = percentage;
                        DataSetDict[scense.Name][interval.ColumnName][type].ClosePriceDataList = everyDayValList;

                        var clData = percentage.Select(d => d.ClosePrice).ToList();

                        var corrPar = new List<double>();
                        var newVolDataValueList = new List<DateValue>();

                        int k = 0;
                        foreach (var v in newVol)
                        {
                            // Only days with positive realized volatility and nonzero implied
                            // volatility are correlated, so the zero placeholders added during
                            // alignment never enter the result.
                            if (v.Value > 0 && clData.ElementAt(k) != 0)
                            {
                                newVolDataValueList.Add(v);
                                corrPar.Add((double)clData.ElementAt(k));
                            }
                            k++;
                        }
                        // The result is stored even when it is NaN; OnDCOperator and ChangeChart
                        // check for NaN before drawing the deviation chart or filling statistics.
                        var corrValue =
                        MathNet.Numerics.Statistics.Correlation.Pearson(
                        newVolDataValueList.Select(d => d.Value).ToList(), corrPar);
                        SetSelectedValue(correlation, corrValue, type);
                    }
                    TempCorrelationValueInfo.Add(correlation);
                }
                CorrelationFieldDict[scense.Name] = TempCorrelationValueInfo;
                //加载完成，添加个数
                AfterNum++;
            }
            // After all scenes are loaded, the table shows the selected scene's rows, so
            // SceneNameType must name one of the loaded scenes.
            if (CorrelationFieldDict.Count != 0)
            {
                CorrelationValueInfo = new ObservableCollection<CorrelationField>(CorrelationFieldDict[SceneNameType.Name]);
                return;
            }
            // Reached only when SceneNameList was empty, which leaves the table with nothing to
            // show.
            CorrelationValueInfo = null;

        }

        /// <summary>
        /// 加载参数设置
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private HistoryImpliedVolatilityCorrelationSetting LoadSetting(out string path)
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The settings file path is relative to the application's base directory; OnSetting
            // saves back to the same path.
            path = Path.Combine(baseDirectory, XmlConfig[DllName]["SettingFile"]);
            var data = JsonHelper.Read<HistoryImpliedVolatilityCorrelationSetting>(path);
            // A missing or unreadable file gives an empty settings object instead of an error.
            if (data == null)
                return new HistoryImpliedVolatilityCorrelationSetting();
            var setting = new HistoryImpliedVolatilityCorrelationSetting();
            // Each saved interval is replaced by a new item from the portfolio's AddDateTimeItem,
            // copying StartDate, EndDate and ColumnName by position, so the portfolio ends up
            // holding items of the type it creates.
            foreach (var port in data.Portfolios)
            {
                ObservableCollection<ColumnSubject> dateTimeItem = new ObservableCollection<ColumnSubject>();
                for (int i = 0; i < port.IntervalItems.Count(); i++)
                {
                    dateTimeItem.Add(port.AddDateTimeItem());
                }
                int index = 0;
                foreach (var item in dateTimeItem)
                {
                    var layout = port.IntervalItems.ElementAt(index);
                    item.StartDate = layout.StartDate;
                    item.EndDate = layout.EndDate;
                    item.ColumnName = layout.ColumnName;
                    index++;
                }
                port.IntervalItems = dateTimeItem;
            }
            setting.Portfolios = data.Portfolios;
            // The first scene becomes the settings' current portfolio, or null when the file has
            // none.
            setting.Portfolio = data.Portfolios.FirstOrDefault();
            return setting;
        }

        #endregion

        #region 图标切换

        /// <summary>
        /// 计算日绝对离差值
        /// </summary>
        /// <param name="oct"></param>
        /// <param name="money"></param>
        /// <returns></returns>
        private List<DateValue> GetDiffAbsoluteDeviationList(List<decimal> oct, List<DateValue> money)
        {
            var list = new List<DateValue>();
            int i = 0;
            // Walks the realized list and reads the implied list at the same index, so both need
            // the same length, as InitData gives them. For example, implied 0.25 and realized 0.20
            // give 0.05; implied 0 gives 0 whatever the realized value.
            foreach (var moneyItem in money)
            {
                var date = new DateValue()
                {
                    DateTime = moneyItem.DateTime,
                };
                if (oct[i] == 0)//波动率为0
                {
                    date.Value = 0;
                }
                else
                {
                    date.Value = (double)oct[i] - moneyItem.Value;
                }
                list.Add(date);
                i++;
            }
            return list;
        }

        /// <summary>
        /// 绘制绝对离差图
        /// </summary>
        /// <param name="dataList"></param>
        public void PlotAbsoluteDeviation(DataList dataList)
        {
            var priceType = new PlotModel();
            IList<KLineInfo> impVol;
            impVol = dataList.ImpVolDataList;
            var priceItems = new List<OhlcvItem>();
            var dateTimes = new List<DateValue>();
            // Reads the deviations from the last OnDCOperator call; they are scaled by 100 here
            // only for display, while StatisticalValues works on the raw fractions.
            var newDiff = DiffAbsoluteDeviationList;
            foreach (var diffItem in newDiff)
            {
                DateValue date = new DateValue
                {
                    DateTime = diffItem.DateTime,
                    Value = diffItem.Value * 100,

                };
                dateTimes.Add(date);
            }
            var vol = new VolumeSeries()
            {
                PositiveColor = OxyColors.DarkGreen,
                NegativeColor = OxyColors.Red,
                PositiveHollow = false,
                BarWidth = 0.6,
                StrokeThickness = 0.1,
                NegativeHollow = false,
                TrackerFormatString = Language.离差系数图
            };
            // In PositiveNegative style a bar's height comes from BuyVolume when positive and from
            // SellVolume when negative, which is why the sign picks the field below.
            vol.VolumeStyle = VolumeStyle.PositiveNegative;
            var volumeSerie = vol as VolumeSeries;

            #region 数据组装
            for (var i = 0; i < dateTimes.Count; i++)
            {
                var volumeItem = new OhlcvItem();


                if (dateTimes[i].Value < 0)
                {
                    volumeItem.SellVolume = Math.Round(-dateTimes[i].Value, 4, MidpointRounding.AwayFromZero);
                }
                else
                {
                    volumeItem.BuyVolume = Math.Round(dateTimes[i].Value, 4, MidpointRounding.AwayFromZero);
                }
                // Formatting the date and parsing it back drops the time of day, so every bar sits
                // on a calendar day.
                volumeItem.X = DateTimeAxis.ToDouble(dateTimes[i].DateTime.ToString("yyyyMMdd").ToDateTime());
                priceItems.Add(volumeItem);
                volumeSerie.Append(volumeItem);

            }
            // An empty item one day after the last deviation goes only into priceItems, so it
            // widens the date axis by a day without adding a bar; an empty deviation list fails
            // here.
            var volLastItem = new OhlcvItem();
            volLastItem.X = DateTimeAxis.ToDouble(
                dateTimes.LastOrDefault().DateTime.AddDays(1).ToString("yyyyMMdd").ToDateTime());
            priceItems.Add(volLastItem);

            #endregion
            priceType.Series.Add(volumeSerie);
            var minPrices = priceItems.Min(p => p.X);
            var maxPrices = priceItems.Max(p => p.X);

            priceType.Axes.Add(new DateTimeAxis()
            {
                Position = AxisPosition.Bottom,
                Minimum = minPrices,
                Maximum = maxPrices,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                IsAxisVisible = true,
                StringFormat = "yyyy-MM-dd",
                TickStyle = TickStyle.None
            });
            priceType.Axes.Add(new LinearAxis()
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None,
            });

            priceType.Legends.Clear();
            priceType.Legends.Add(new Legend { LegendPosition = LegendPosition.TopRight });
            priceType.PlotAreaBackground = OxyColor.Parse("#242424");
            priceType.PlotAreaBorderColor = OxyColor.Parse("#e3e3e3");
            priceType.TextColor = OxyColor.Parse(Colors.White.ToString());
            priceType.Background = OxyColor.Parse("#242424");
            // Axes[0] is the date axis and Axes[1] the value axis, matching the order in which
            // they were added above.
            priceType.Axes[0].MajorStep = impVol.Count / 6.22;


            MaxY = dateTimes.Select(d => d.Value).Max();
            MinY = dateTimes.Select(d => d.Value).Min();
            // Clamping makes the value range always include zero, so the bars grow from a visible
            // zero line.
            if (MaxY <= 0)
                MaxY = 0;
            if (MinY >= 0)
                MinY = 0;
            // A quarter of the range, rounded to two decimals, with 0.01 as the floor. For
            // example, values from -3 to 5 give step 2, so the axis runs from -5 to 7.
            var step = Math.Round(Math.Abs(MaxY - MinY) / 4, 2, MidpointRounding.AwayFromZero);

            if (step <= 0d)
                priceType.Axes[1].MajorStep = 0.01;
            else
                priceType.Axes[1].MajorStep = step;
            priceType.Axes[1].Minimum = Math.Min(MinY - priceType.Axes[1].MajorStep, MinY - 0.01);
            priceType.Axes[1].Maximum = Math.Max(MaxY + priceType.Axes[1].MajorStep, MaxY + 0.01);
            if (priceType.Axes[1].Maximum < 0)
                priceType.Axes[1].Maximum = 0.5;
            if (priceType.Axes[1].Minimum > 0)
                priceType.Axes[1].Minimum = -0.5;

            StackingCurvePlot = priceType;
            StackingCurvePlot.InvalidatePlot(true);
        }

        /// <summary>
        /// 计算统计值
        /// </summary>
        private void StatisticalValues()
        {
            StatisticalClass = new HistoryImpliedVolatilityCorrelationStatistical();
            // The percentage range is turned into a fraction to match the raw deviations; the
            // default 0.5 becomes 0.005.
            var range = AbsoluteRangeOfDeviation / 100;
            foreach (var date in DiffAbsoluteDeviationList)
            {
                // Each day goes into exactly one bucket. With range 0.005, a deviation of 0.006 is
                // overvalued, -0.007 is undervalued, and 0.001 is average.
                if (date.Value >= range)
                {
                    StatisticalClass.OvervaluedDaysList.Add(date.Value);
                    continue;
                }
                if (date.Value <= -range)
                {
                    StatisticalClass.UnderestimateDaysList.Add(date.Value);
                    continue;
                }
                StatisticalClass.AverageDaysList.Add(date.Value);

            }
            // The three bucket lists are filled on the same StatisticalClass instance before
            // GetStaticData is called, and its results are then copied into the fourteen rows by
            // position.
            var statics = StatisticalClass.GetStaticData(DiffAbsoluteDeviationList, range);
            int index = 0;

            foreach (var staticClass in StaticalClassInfo)
            {
                staticClass.Value = statics.ElementAt(index);
                index++;
            }
        }

        /// <summary>
        /// 绘制堆积曲线图
        /// </summary>
        /// <param name="dataList"> </param>
        /// <param name="num"></param>
        public void PlotStackingCurve(DataList dataList, int num)
        {
            StackingCurvePlot = new PlotModel();
            // Three axes: dates at the bottom, volatility on the left with key "Y", and the
            // underlying price on the right with key "Y1".
            StackingCurvePlot.Axes.Add(new DateTimeAxis()
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None
            });
            StackingCurvePlot.Axes.Add(new LinearAxis()
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                Key = "Y",
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None,
            });
            StackingCurvePlot.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Right,

                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                Key = "Y1",
                TickStyle = TickStyle.None,
            });
            StackingCurvePlot.IsLegendVisible = true;
            StackingCurvePlot.PlotAreaBackground = OxyColor.Parse("#242424");
            StackingCurvePlot.PlotAreaBorderColor = OxyColor.Parse("#e3e3e3");
            StackingCurvePlot.TextColor = OxyColor.Parse(Colors.White.ToString());
            StackingCurvePlot.Background = OxyColor.Parse("#242424");
            StackingCurvePlot.TitleColor = OxyColor.Parse(Colors.White.ToString());
            StackingCurvePlot.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
            StackingCurvePlot.Legends.Clear();
            StackingCurvePlot.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal, LegendPosition = LegendPosition.TopRight });

            // Series are added in this order because the loops below reach them as Series[0],
            // Series[1] and Series[2].
            StackingCurvePlot.Series.Add(new LineSeries
            {
                Title = num + Language.日波动率,
                MarkerType = MarkerType.None,
                LineStyle = LineStyle.Solid,
                StrokeThickness = 1.5,
                YAxisKey = "Y",
                CanTrackerInterpolatePoints = false
            });
            StackingCurvePlot.Series.Add(new LineSeries()
            {
                Title = Language.期权采购价格数据,
                MarkerType = MarkerType.None,
                LineStyle = LineStyle.Solid,
                StrokeThickness = 1.5,
                YAxisKey = "Y",
                CanTrackerInterpolatePoints = false
            });
            StackingCurvePlot.Series.Add(new LineSeries()
            {
                Title = Language.沪深300指数ETF数据,
                MarkerType = MarkerType.None,
                LineStyle = LineStyle.Solid,
                StrokeThickness = 1.5,
                YAxisKey = "Y1",
                CanTrackerInterpolatePoints = false
            });
            var volatilityValueArray = dataList.VolDataList;

            for (int i = 0; i < volatilityValueArray.Count; i++)
            {
                // Only positive realized values are drawn, so the zero placeholders from alignment
                // leave gaps instead of drops to zero; values are shown in percent.
                if (volatilityValueArray[i].Value > 0)
                {
                    var val = Math.Round(volatilityValueArray[i].Value * 100, 2, MidpointRounding.AwayFromZero);

                    ((StackingCurvePlot.Series[0] as LineSeries).Points).Add(new DataPoint(DateTimeAxis.ToDouble(volatilityValueArray[i].DateTime), val));

                    MaxY = Math.Max(MaxY, val);
                    MinY = Math.Min(MinY, val);
                }
            }
            IList<KLineInfo> impVol;
            impVol = dataList.ImpVolDataList;
            var impVolValueArray = impVol.Select(d => d.ClosePrice).ToList();
            for (int i = 0; i < impVolValueArray.Count; i++)
            {
                // Zero implied values are the alignment placeholders and are skipped; the rest are
                // scaled by 100 like the realized line.
                if (impVolValueArray[i] != 0)
                {
                    var val = Math.Round((double)((double)impVolValueArray[i] * 100), 2, MidpointRounding.AwayFromZero);

                    ((StackingCurvePlot.Series[1] as LineSeries).Points).Add(new DataPoint(DateTimeAxis.ToDouble(impVol[i].DateTime), val));

                    MaxY = Math.Max(MaxY, val);
                    MinY = Math.Min(MinY, val);
                }
            }
            List<KLineInfo> closeValueArray;

            closeValueArray = dataList.ClosePriceDataList;
            // The underlying close is drawn unscaled on the right axis, and every bar is plotted,
            // including days with no volatility.
            for (int i = 0; i < closeValueArray.Count; i++)
            {
                var val = Math.Round((double)closeValueArray[i].ClosePrice, 2, MidpointRounding.AwayFromZero);
                ((StackingCurvePlot.Series[2] as LineSeries).Points).Add(new DataPoint(DateTimeAxis.ToDouble(closeValueArray[i].DateTime), val));
            }
            StackingCurvePlot.Axes[0].MajorStep = closeValueArray.Count / 6.22;

            StackingCurvePlot.InvalidatePlot(true);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取期权类
        /// </summary>
        /// <returns></returns>
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            var data = new List<HSQCOTOptionClass>();
            // Every class goes into AllOptionClasss, which is appended to and never cleared here;
            // only classes of the current market are returned, and the first of them becomes
            // CurOptionClass.
            foreach (var optionclassInfo in OptionClassInfo)
            {
                var option = new HSQCOTOptionClass(optionclassInfo);

                if (optionclassInfo.MarketType == MarketType.Value)
                {
                    data.Add(option);
                }
                AllOptionClasss.Add(option);
           }
            CurOptionClass = data.FirstOrDefault();
            return data;
        }

        

        /// <summary>
        /// 判断是否为小数
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private Boolean IsDouble(double input)
        {
            // Reports true when the number's text form contains a '.', which OnLostFocus uses
            // before splitting off the decimal digits.
            string[] array = input.ToString().ToArray().Select(d => d.ToString()).ToArray();
            if (array.Contains('.'.ToString()))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 完成百分比进度条
        private void FinishGauge()
        {
            // Polls on a pool thread every 10 ms, computing the share of finished scenes. For
            // example, 1 of 3 gives 33.33, and 3 of 3 ends the loop.
            Task.Factory.StartNew(() =>
            {
                do
                {
                    // With no scenes the division is 0/0 in double arithmetic, which gives NaN;
                    // NaN < 100 is false, so the loop ends after one pass.
                    FinishPercent = Math.Round((double)AfterNum / SceneNameList.Count * 100, 2, MidpointRounding.AwayFromZero);
                    Thread.Sleep(10);
                }
                while (FinishPercent < 100);
                // The final value is set to exactly 100 once the loop ends, including after the
                // NaN case.
                FinishPercent = 100;
            });
        }
        #endregion
    }
}
