/*
 * Builds a volatility cone chart, a WPF view model drawn with OxyPlot, for the underlying of the
 * selected option class, and overlays one line per option expiration. The constructor calls Init,
 * which loads market types, option classes, underlyings and option snapshots, and fills the lookup
 * dictionaries in a fixed order. Two background tasks then run. One loads each option's daily
 * K-lines into bard and picks four bracketing options per underlying bar into KeyValues. The other
 * interpolates a level per entry into ShowKeyValue. OnExpirationChanged rebuilds the chart: six
 * statistic series first, then expiration series, which OnChartChecked shows or hides. The locker
 * object and the string flags "0"/"1" coordinate the tasks with the UI commands, and ExportData
 * writes the series to CSV.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
namespace SELLAFEN.OptionVolatilityVertebral
{
    /// <summary>
    /// Most properties keep their values through the base class GetValue/SetValue, using an
    /// expression that names the property. The chart's series layout is an invariant shared by
    /// several methods: indexes 0 to 5 hold maximum, minimum, average, the 0.25-index value, the
    /// 0.75-index value and the median, and one series per expiration follows.
    /// </summary>
    public class OptionVolatilityVertebralRegion : Region
    {
        //小数位数
        private readonly int DecimalPlace = 4;
        //误差0.01
        private readonly double Tolerance = 0.01;
        //保留两位小数
        private readonly int LeastPossibleTicks = 2;
        /// <summary>
        /// Taken by both CalcIVDataAsync, which also runs CalcIVAsync, and CalcShowValueData, so
        /// the two background tasks never touch KeyValues, bard and InitOptionData at the same
        /// time. Which task enters first depends on task scheduling.
        /// </summary>
        private object locker = new object();
        //内存中key为标的物id，value为该id下所有的K线数据（多月份）
        private readonly ConcurrentDictionary<string, IList<KLineInfo>> tickerIdDict = new ConcurrentDictionary<string, IList<KLineInfo>>();
        /// <summary>
        /// Filled only by getIVId, keyed by subject code, for subjects whose MarketType differs
        /// from the first entry of MarketTypeList. TryAdd keeps the first list stored for a code.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<KLineInfo>> tickerIdDict2 = new ConcurrentDictionary<string, IList<KLineInfo>>();
        /// <summary>
        /// Filled by InitKeyValue with the key UnderlyingCode + Name and the value IUVMarketCode. A
        /// repeated key makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
        //最终显示的（波动率锥形图）点的集合
        public ConcurrentDictionary<string, List<OptionMessage>> KeyValues = new ConcurrentDictionary<string, List<OptionMessage>>();
        public Dictionary<string, List<OptionMessage>> FutureKeyValues = new Dictionary<string, List<OptionMessage>>();
        /// <summary>
        /// Key has the same "EndTradeDate+class name+bar date" format as KeyValues. The value holds
        /// the days to expiry (Count) and the interpolated level (Value). CalcShowValueData writes
        /// it, and the option branch of OnExpirationChanged turns it into chart points.
        /// </summary>
        public ConcurrentDictionary<string, CountValueMessage> ShowKeyValue = new ConcurrentDictionary<string, CountValueMessage>();
        /// <summary>
        /// Read by the non-option branch of OnExpirationChanged, with the same key format as
        /// ShowKeyValue.
        /// </summary>
        public Dictionary<string, CountValueMessage> FutureShowKeyValue = new Dictionary<string, CountValueMessage>();
        /// <summary>
        /// 所有标的物代码（金融类）。
        /// </summary>
        private ObservableCollection<HSQCOTSubjectCode> AllSublectCodeNames = new ObservableCollection<HSQCOTSubjectCode>();

        /// <summary>
        /// Three levels: InitOptionData market key, then bucket key, then an inner dictionary.
        /// CalcIVDataAsync creates each level empty before loading K-lines. CalcIVAsync looks up
        /// the market level of the current underlying, and that lookup throws KeyNotFoundException
        /// when the market had no InitOptionData entry.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>> iv
        {
            get;
            set;
        }
        /// <summary>
        /// Option code mapped to that option's daily K-lines keyed by their Date value.
        /// LoadOptionKLine fills it from parallel threads, which is why it is concurrent.
        /// CalcShowValueData reads close prices from it by bar date, and TryAdd keeps the first
        /// load when an option code repeats.
        /// </summary>
        private ConcurrentDictionary<string, Dictionary<int, KLineInfo>> bard = new ConcurrentDictionary<string, Dictionary<int, KLineInfo>>();
        /// <summary>
        /// Legend最大值
        /// </summary>
        public string MaxValueName
        {
            get { return GetValue<string>(() => MaxValueName); }
            set { SetValue(() => MaxValueName, value); }
        }
        /// <summary>
        /// Legend最小值
        /// </summary>
        public string MinValueName
        {
            get { return GetValue<string>(() => MinValueName); }
            set { SetValue(() => MinValueName, value); }
        }
        /// <summary>
        /// Legend平均值
        /// </summary>
        public string AVGValueName
        {
            get { return GetValue<string>(() => AVGValueName); }
            set { SetValue(() => AVGValueName, value); }
        }
        /// <summary>
        /// Legend75%
        /// </summary>
        public string FirstQuartileName
        {
            get { return GetValue<string>(() => FirstQuartileName); }
            set { SetValue(() => FirstQuartileName, value); }
        }
        /// <summary>
        /// Legend25%
        /// </summary>
        public string ThirdQuartileName
        {
            get { return GetValue<string>(() => ThirdQuartileName); }
            set { SetValue(() => ThirdQuartileName, value); }
        }
        /// <summary>
        /// Legend中位数
        /// </summary>
        public string MedianName
        {
            get { return GetValue<string>(() => MedianName); }
            set { SetValue(() => MedianName, value); }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValueData
        {
            get { return GetValue<double>(() => MaxValueData); }
            set { SetValue(() => MaxValueData, value); }
        }
        /// <summary>
        /// 最小值
        /// </summary>
        public double MinValueData
        {
            get { return GetValue<double>(() => MinValueData); }
            set { SetValue(() => MinValueData, value); }
        }
        /// <summary>
        /// 平均值
        /// </summary>
        public double AVGValueData
        {
            get { return GetValue<double>(() => AVGValueData); }
            set { SetValue(() => AVGValueData, value); }
        }
        /// <summary>
        /// 初始化期权属性数据（合约类型 -> 每个月的到期日 -> 期权合约信息）
        /// </summary>
        public Dictionary<string, Dictionary<string, List<OptionMessage>>> InitOptionData
        {
            get { return GetValue<Dictionary<string, Dictionary<string, List<OptionMessage>>>>(() => InitOptionData); }
            set { SetValue(() => InitOptionData, value); }
        }
        /// <summary>
        /// 初始化Legend颜色
        /// </summary>
        public List<ColorValue> ColorValuesList
        {
            get { return GetValue<List<ColorValue>>(() => ColorValuesList); }
            set { SetValue(() => ColorValuesList, value); }
        }
        public double FirstQuartileData
        {
            get { return GetValue<double>(() => FirstQuartileData); }
            set { SetValue(() => FirstQuartileData, value); }
        }
        public double ThirdQuartileData
        {
            get { return GetValue<double>(() => ThirdQuartileData); }
            set { SetValue(() => ThirdQuartileData, value); }
        }
        public double MedianData
        {
            get { return GetValue<double>(() => MedianData); }
            set { SetValue(() => MedianData, value); }
        }
        /// <summary>
        /// Legend最大值是否勾选
        /// </summary>
        public bool MaxValueChecked
        {
            get { return GetValue<bool>(() => MaxValueChecked); }
            set { SetValue(() => MaxValueChecked, value); }
        }
        /// <summary>
        /// Legend最小值是否勾选
        /// </summary>
        public bool MinValueChecked
        {
            get { return GetValue<bool>(() => MinValueChecked); }
            set { SetValue(() => MinValueChecked, value); }
        }
        /// <summary>
        /// Legend平均值是否勾选
        /// </summary>
        public bool AVGValueChecked
        {
            get { return GetValue<bool>(() => AVGValueChecked); }
            set { SetValue(() => AVGValueChecked, value); }
        }
        /// <summary>
        /// Legend75%是否勾选
        /// </summary>
        public bool FirstQuartileChecked
        {
            get { return GetValue<bool>(() => FirstQuartileChecked); }
            set { SetValue(() => FirstQuartileChecked, value); }
        }
        /// <summary>
        /// Legend25%是否勾选
        /// </summary>
        public bool ThirdQuartileChecked
        {
            get { return GetValue<bool>(() => ThirdQuartileChecked); }
            set { SetValue(() => ThirdQuartileChecked, value); }
        }
        /// <summary>
        /// Legend中位数是否勾选
        /// </summary>
        public bool MedianChecked
        {
            get { return GetValue<bool>(() => MedianChecked); }
            set { SetValue(() => MedianChecked, value); }
        }
        public bool FlatImpliedVolatilityChecked
        {
            get { return GetValue<bool>(() => FlatImpliedVolatilityChecked); }
            set { SetValue(() => FlatImpliedVolatilityChecked, value); }
        }
        /// <summary>
        /// Legend最大值颜色
        /// </summary>
        public Color MaxValueColor
        {
            get { return GetValue<Color>(() => MaxValueColor); }
            set { SetValue(() => MaxValueColor, value); }
        }

        /// <summary>
        /// Legend最小值颜色
        /// </summary>
        public Color MinValueColor
        {
            get { return GetValue<Color>(() => MinValueColor); }
            set { SetValue(() => MinValueColor, value); }
        }

        /// <summary>
        /// Legend平均值颜色
        /// </summary>
        public Color AVGValueColor
        {
            get { return GetValue<Color>(() => AVGValueColor); }
            set { SetValue(() => AVGValueColor, value); }
        }
        /// <summary>
        /// Legend75%颜色
        /// </summary>
        public Color FirstQuartileColor
        {
            get { return GetValue<Color>(() => FirstQuartileColor); }
            set { SetValue(() => FirstQuartileColor, value); }
        }
        /// <summary>
        /// Legend25%颜色
        /// </summary>
        public Color ThirdQuartileColor
        {
            get { return GetValue<Color>(() => ThirdQuartileColor); }
            set { SetValue(() => ThirdQuartileColor, value); }
        }
        /// <summary>
        /// Legend中位数颜色
        /// </summary>
        public Color MedianColor
        {
            get { return GetValue<Color>(() => MedianColor); }
            set { SetValue(() => MedianColor, value); }
        }
        public Color FlatImpliedVolatilityColor
        {
            get { return GetValue<Color>(() => FlatImpliedVolatilityColor); }
            set { SetValue(() => FlatImpliedVolatilityColor, value); }
        }
        /// <summary>
        /// 波动率锥形图
        /// </summary>
        public PlotModel VolatilityCone
        {
            // Replaced by ChartInit, and by an empty PlotModel when OnExpirationChanged cannot
            // load the underlying's K-lines. Callers check for null, but they index Series by
            // position, so they rely on the layout described on the class.
            get { return GetValue<PlotModel>(() => VolatilityCone); }
            private set { SetValue(() => VolatilityCone, value); }
        }
        /// <summary>
        /// Legend 集合
        /// </summary>
        public List<string> Lines
        {
            // Set by SetLinesName to the six placeholder legend names, in the same order as the
            // statistic series.
            get { return GetValue<List<string>>(() => Lines); }
            private set { SetValue(() => Lines, value); }
        }
        /// <summary>
        /// 线上最大值
        /// </summary>
        public double MaxY { get; set; }
        /// <summary>
        /// 线上最小值
        /// </summary>
        public double MinY { get; set; }
        /// <summary>
        /// 是否是大宗商品
        /// </summary>
        public bool isCommodity
        {
            get { return GetValue<bool>(() => isCommodity); }
            set { SetValue(() => isCommodity, value); }
        }
        /// <summary>
        /// 颜色集合
        /// </summary>
        public List<Color> ColorList
        {
            // Palette from SELLAFENCommonHelper.InitAllColors. The n-th expiration series added by
            // OnExpirationChanged takes ColorList[n], so more expirations than colors throws
            // inside that method's try block and stops adding lines.
            get { return GetValue<List<Color>>(() => ColorList); }
            set { SetValue(() => ColorList, value); }
        }
        /// <summary>
        /// 获取期权品种下所有期权
        /// </summary>
        [JsonIgnore]
        public IList<QuoteSnapshot> ProductOptionList
        {
            // Init throws when this comes back null or empty, so every later step can assume at
            // least one option snapshot.
            get { return GetValue<IList<QuoteSnapshot>>(() => ProductOptionList); }
            set { SetValue(() => ProductOptionList, value); }
        }
        /// <summary>
        /// 所有Underlying
        /// </summary>
        public List<QuoteSnapshot> AllSublectCodes
        {
            get
            {
                return GetValue<List<QuoteSnapshot>>(() => AllSublectCodes);
            }
            set
            {
                SetValue(() => AllSublectCodes, value);
            }
        }
        /// <summary>
        /// 所有到期日
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> OptionExpirations
        {
            // Expirations of the current option class, rebuilt by InitOptionDic and sorted by
            // Month. Its order decides which series index each expiration line gets in
            // OnExpirationChanged, OnChartChecked and ExportData.
            get { return GetValue<ObservableCollection<SELLAFENOptionExpiration>>(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }
        public Dictionary<string, ObservableCollection<SELLAFENOptionExpiration>> OptionExpirationsDict
        {
            get
            {
                // Keyed by the option snapshot's MarketCode followed directly by its Underlying,
                // with no separator. GetEveryMonth fills it with one entry per distinct
                // ExpireDate, and InitOptionDic looks it up with IUVMarketCode + Name.
                return GetValue<Dictionary<string, ObservableCollection<SELLAFENOptionExpiration>>>(() => OptionExpirationsDict);
            }
            set
            {
                SetValue(() => OptionExpirationsDict, value);
            }
        }
        /// <summary>
        /// 所有已勾选（选中）的到期日
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> CurOptionExpirations
        {
            // Expirations the user has ticked. OnChartChecked makes an expiration series visible
            // only when its entry is in this collection, and ExportData writes only these lines.
            get { return GetValue<ObservableCollection<SELLAFENOptionExpiration>>(() => CurOptionExpirations); }
            set { SetValue(() => CurOptionExpirations, value); }
        }
        /// <summary>
        /// 市场
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return GetValue<ObservableCollection<MarketTranslate>>(() => MarketTypeList); }
            set { SetValue(() => MarketTypeList, value); }
        }
        /// <summary>
        /// 当前市场
        /// </summary>
        public MarketTranslate MarketType
        {
            get { return GetValue<MarketTranslate>(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }
        /// <summary>
        /// 起始日
        /// </summary>
        public DateTime StartDateTime
        {
            // Defaults to one year before construction. OnExpirationChanged passes it as a
            // yyyyMMdd long when fetching the underlying's K-lines.
            get { return GetValue<DateTime>(() => StartDateTime); }
            set { SetValue(() => StartDateTime, value); }
        }
        /// <summary>
        /// 截至日
        /// </summary>
        public DateTime EndDateTime
        {
            get { return GetValue<DateTime>(() => EndDateTime); }
            set { SetValue(() => EndDateTime, value); }
        }
        /// <summary>
        /// 期权类
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos { get; set; }

        /// <summary>
        /// subjectMarketCode
        /// </summary>
        public Dictionary<string, string> SubjectAndSubjectMarketDict { get; set; }
        /// <summary>
        /// subjectMarketCode
        /// </summary>
        public Dictionary<string, string> SubjectAndOptionMarketDict { get; set; }
        /// <summary>
        /// Key "market+bucket" mapped to the earliest StartTradeDate among that bucket's options,
        /// built by InitMinStartDate. FliterKLines uses it as the first day to request.
        /// </summary>
        public Dictionary<string, long> MinStartDateTimeDict { get; set; }
        /// <summary>
        /// 初始化是否第一次勾选到期日
        /// </summary>
        public bool IsFirstCheck { get; set; }
        /// <summary>
        /// 初始化参数
        /// </summary>
        public bool IsInitOver { get; set; }
        /// <summary>
        /// IV参数
        /// </summary>
        public string IsInitCalcIVOver { get; set; }
        /// <summary>
        /// 数据是否加载完成
        /// </summary>
        public string IsGetDataOver { get; set; }
        /// <summary>
        /// 基础数据
        /// </summary>
        public GetBaseData CalcBaseData { get; set; }
        /// <summary>
        /// ShowParamFlag
        /// </summary>
        public bool ShowPramFlag
        {
            // Set to true in CalcShowValueData's finally block, whether or not the calculation
            // succeeded.
            get { return GetValue<bool>(() => ShowPramFlag); }
            set { SetValue(() => ShowPramFlag, value); }
        }
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss
        {
            get
            {
                // Option classes of the current MarketType. GetOptionClass fills it at startup,
                // and OnMarketTypeSelected refilters it from AllOptionClasss.
                return GetValue<List<HSQCOTOptionClass>>(() => OptionClasss);
            }
            set
            {
                SetValue(() => OptionClasss, value);
            }
        }

        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss
        {
            get
            {
                // Every option class regardless of market. GetOptionClass appends to it without
                // clearing, so a second call would add each class again.
                return GetValue<List<HSQCOTOptionClass>>(() => AllOptionClasss);
            }
            set
            {
                SetValue(() => AllOptionClasss, value);
            }
        }

        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass
        {
            get
            {
                // Most chart and calculation methods dereference this without a null check.
                // OnOptionClassSelected is the only shown caller that guards against null.
                return GetValue<HSQCOTOptionClass>(() => CurOptionClass);
            }
            set
            {
                SetValue(() => CurOptionClass, value);
            }
        }
        /// <summary>
        /// The constructor sets every collection and default before Init, because Init's steps read
        /// them: FliterKLines and LoadOptionKLine use EndDateTime, and InitMinStartDate fills
        /// MinStartDateTimeDict. Any exception, including Init's empty-option error, is logged and
        /// shown, and the object stays only partly initialised.
        /// </summary>
        public OptionVolatilityVertebralRegion()
        {
            try
            {
                AllOptionClasss = new List<HSQCOTOptionClass>();
                InitOptionData = new Dictionary<string, Dictionary<string, List<OptionMessage>>>();
                OptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>();
                CurOptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>();
                ColorList = new List<Color>();
                OptionExpirationsDict = new Dictionary<string, ObservableCollection<SELLAFENOptionExpiration>>();
                SubjectAndSubjectMarketDict = new Dictionary<string, string>();
                SubjectAndOptionMarketDict = new Dictionary<string, string>();
                MinStartDateTimeDict = new Dictionary<string, long>();
                iv = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>>();
                // From one year back to yesterday the span is 364 or 365 whole days, so the
                // defaults pass the minimum-span check in ChangeStartDateTime.
                StartDateTime = DateTime.Now.AddYears(-1);
                EndDateTime = DateTime.Now.AddDays(-1);
                IsFirstCheck = true;
                // These flags are strings compared with "0" and "1". CalcShowValueData sets
                // IsInitCalcIVOver to "1", CalcIVAsync sets IsGetDataOver to "1", and
                // OnChartChecked reads both to decide whether to warn.
                IsInitCalcIVOver = "0";
                IsGetDataOver = "0";
                ShowPramFlag = false;
                // Replaces the empty list created a few lines above with the shared palette.
                ColorList = SELLAFENCommonHelper.InitAllColors();
                CalcBaseData = new GetBaseData();
                Init();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
            }
        }
        /// <summary>
        /// 初始化所有参数
        /// </summary>
        public void Init()
        {
            // The order of these steps matters. MarketType must be set before GetOptionClass
            // filters by it. InitMembers must create the InitOptionData buckets that InitData
            // fills. InitData must run before InitMinStartDate reads the buckets, and that must
            // run before GetSubjectCode calls FliterKLines. InitParams must run before
            // ColorValueInit, and ChartInit must run before OnExpirationChanged.
            MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            MarketType = MarketTypeList.FirstOrDefault();
            OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            InitKeyValue(); //下拉框和subjectMarketCode映射
            AllSublectCodes = SELLAFENOptionHelper.Instance.GetAllSublectCodes();//查询所有标的物
            ProductOptionList = SELLAFENOptionHelper.Instance.InitProductOptionList();
            // Caught by the constructor's handler, so no chart is built when there are no option
            // snapshots.
            if(ProductOptionList == null || ProductOptionList.Count == 0)
            {
                throw new Exception("获取期权数据为空！！！");
            }
            // Also sets CurOptionClass to the first class of the current market and fills
            // AllOptionClasss.
            OptionClasss = GetOptionClass();
            InitMembers();
            InitParams();
            ColorValueInit();
            InitData();
            InitMinStartDate();
            GetSubjectCode();
            // InitIVData and InitShowValueData start background tasks and return at once. The
            // OnExpirationChanged call below does not wait for them and only adds expiration lines
            // once IsInitOver and IsInitCalcIVOver report completion.
            InitIVData();
            InitOptionDic();
            InitShowValueData();
            ChartInit();
            OnExpirationChanged();
        }
        #region 指令
        /// <summary>
        /// 选择市场指令
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand. Exceptions from the handler
                // are logged and shown in a message box instead of reaching the UI dispatcher.
                return new RelayCommand(() =>
                {
                    try
                    {
                        OnMarketTypeSelected();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
                    }
                });
            }
        }
        /// <summary>
        /// 选择显示线指令
        /// </summary>
        public ICommand SelectLineCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        OnChartChecked();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
                    }
                });
            }
        }
        public ICommand OptionClassSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        OnOptionClassSelected();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
                    }
                });
            }
        }
        /// <summary>
        /// 期权到期日指令
        /// </summary>
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        ChangeOptionExpiration();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
                    }
                });
            }
        }
        /// <summary>
        /// 确认指令
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Unlike the commands above, failures here and in Export are only logged,
                        // with no message box.
                        ChangeStartDateTime();
                    }
                    catch (Exception ex)
                    {
                        HSUCF.WPF.Core.UcfContext.LogException(ex);
                    }
                });
            }
        }
        /// <summary>
        /// 导出指令
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        Export();
                    }
                    catch (Exception ex)
                    {
                        HSUCF.WPF.Core.UcfContext.LogException(ex);
                    }
                });
            }
        }
        #endregion
        /// <summary>
        /// 市场发生变化时触发的时间
        /// 筛选出对应市场的期权类型集合
        /// </summary>
        public void OnMarketTypeSelected()
        {
            // The filter compares each class's MarketType with the selected market's Value.
            // CurOptionClass becomes null when no class matches, and OnOptionClassSelected then
            // does nothing.
            OptionClasss =
                AllOptionClasss.Where(a => a.MarketType == MarketType.Value)
                .ToList();
            CurOptionClass = OptionClasss.FirstOrDefault();
        }
        /// <summary>
        /// 当期权类发生变化时触发的事件
        /// 根据期权类型改变对应期权月份集合
        /// </summary>
        public void OnOptionClassSelected()
        {
            // Clearing the current collection does not touch OptionExpirationsDict, because
            // InitOptionDic replaces OptionExpirations with a new collection instead of reusing
            // it.
            if (CurOptionClass != null)
            {
                OptionExpirations.Clear();
                InitOptionDic();
                OnExpirationChanged();
            }
        }
        /// <summary>
        /// 改变起始日
        /// </summary>
        private void ChangeStartDateTime()
        {
            // The checks run in order and stop at the first failure, leaving the chart as it was.
            // A start after the end is rejected first, then any date later than this moment minus
            // one day, then a span too short.
            if (StartDateTime > EndDateTime)
            {
                MessageBox.Show($"起始日不能超过截止日。");
                return;
            }

            if (StartDateTime > System.DateTime.Now.AddDays(-1) || EndDateTime > System.DateTime.Now.AddDays(-1))
            {
                MessageBox.Show($"起始日或截止日不能超过昨日。");
                return;
            }

            // TimeSpan.Days truncates, so a span of 363 days and 23 hours counts as 363 and is
            // rejected. A span of 364 days passes even though the message speaks of a year.
            if (EndDateTime.Subtract(StartDateTime).Days < 364)
            {
                MessageBox.Show($"计算波动锥时您选择的数据少于一年，目前算法支持一年期以上的数据计算，仅选择一年数据可能导致计算结果不准确。");
                return;
            }
            OnExpirationChanged();
        }
        /// <summary>
        /// 导出csv
        /// </summary>
        private void Export()
        {
            // ExportData runs only when the dialog returns true. Cancelling writes nothing.
            var dialog = new SaveFileDialog();
            dialog.Filter = $"CSV文件|*.csv";
            if (dialog.ShowDialog() == true)
            {
                var fileName = dialog.FileName;
                ExportData(fileName);
            }
        }
        /// <summary>
        /// 期权到期日发生变化触发的事件
        /// </summary>
        public void OnChartChecked()
        {
            //显示隐藏最大值，最小值，平均值，75%，25%，中间值的图
            if (VolatilityCone == null)
            {
                return;
            }

            // Expects the six statistic series at indexes 0 to 5. If OnExpirationChanged returned
            // early before adding them, Series[0] throws, and the command handlers and
            // OnExpirationChanged's own try blocks catch that.
            lock (VolatilityCone.SyncRoot)
            {
                (VolatilityCone.Series[0] as LineSeries).IsVisible = MaxValueChecked;
                (VolatilityCone.Series[1] as LineSeries).IsVisible = MinValueChecked;
                (VolatilityCone.Series[2] as LineSeries).IsVisible = AVGValueChecked;
                (VolatilityCone.Series[3] as LineSeries).IsVisible = FirstQuartileChecked;
                (VolatilityCone.Series[4] as LineSeries).IsVisible = ThirdQuartileChecked;
                (VolatilityCone.Series[5] as LineSeries).IsVisible = MedianChecked;

                // Runs once, the first time this is called after the level calculation finishes,
                // so the expiration lines get added. The flag is cleared before the call because
                // OnExpirationChanged calls back into this method. The Monitor lock on SyncRoot is
                // re-entrant, so the nested call on the same thread does not block.
                if (IsInitCalcIVOver == "1" && this.IsFirstCheck == true)
                {
                    this.IsFirstCheck = false;
                    OnExpirationChanged();
                }

                bool isCalcFinsh = true;
                // When K-line loading is unfinished and some expiration is selected, the user is
                // warned and the expiration series stay untouched. Unfinished level data only
                // produces a warning, and the visibility update still runs.
                if (this.IsGetDataOver == "0" && this.CurOptionExpirations.Count > 0)
                {
                    isCalcFinsh = false;
                    MessageBox.Show("此类型标的物性资料正在加载中，请等待");
                }
                if (isCalcFinsh)
                {
                    if (IsInitCalcIVOver == "0" && this.CurOptionExpirations.Count > 0)
                    {
                        MessageBox.Show("此类型标的物IV资料正在加载中，请等待");
                    }
                }
                else
                {
                    return;
                }
                try
                {
                    // Expiration series start right after the statistic series, one per entry of
                    // OptionExpirations in order. The index advances for hidden months as well, so
                    // each month keeps its slot. When those series were not added yet, the
                    // indexing throws and the empty catch skips the remaining toggles.
                    int curIndex = ColorValuesList.Count;
                    foreach (var month in OptionExpirations)
                    {
                        if (CurOptionExpirations.Contains(month))
                        {
                            (VolatilityCone.Series[curIndex] as LineSeries).IsVisible = true;
                            curIndex++;
                        }
                        else
                        {
                            (VolatilityCone.Series[curIndex] as LineSeries).IsVisible = false;
                            curIndex++;
                        }
                    }
                }
                catch (Exception ex) { }
            }
            // Called outside the lock. The argument true makes OxyPlot refresh the series data as
            // well as redraw.
            VolatilityCone.InvalidatePlot(true);
        }
        /// <summary>
        /// 切换期权到期日触发的时间
        /// </summary>
        public void ChangeOptionExpiration()
        {
            // Visibility changes are skipped while the option snapshot list is missing.
            if (this.ProductOptionList != null)
                OnChartChecked();
        }
        #region 方法
        /// <summary>
        /// 根据期权类型年月集合
        /// </summary>
        private void InitOptionDic()
        {
            try
            {
                // The lookup key is IUVMarketCode + Name, while GetEveryMonth builds keys from
                // MarketCode + Underlying. Only classes whose values produce the same string find
                // their list. A missing key, or a null CurOptionClass, lands in the catch and
                // leaves an empty expiration list.
                var expirations = OptionExpirationsDict[CurOptionClass.IUVMarketCode + CurOptionClass.Name];
                foreach (var item in ProductOptionList)
                {
                    // Adds to the stored collection in place, so expirations found here stay in
                    // OptionExpirationsDict for later selections. Only snapshots whose market code
                    // and name both match the current class are considered, and each ExpireDate is
                    // added once.
                    if (expirations.Where(o => o.ExpireDate == item.ExpireDate).FirstOrDefault() == null
                    && item.MarketCode == CurOptionClass.IUVMarketCode && item.Name == CurOptionClass.Name)
                    {
                        var temp = new SELLAFENOptionExpiration();
                        temp.ExpireDate = item.ExpireDate;
                        // Takes the four characters starting at index 2 of the expiry's text: for
                        // digits d0 to d7 the result is d2d3d4d5. Text shorter than six characters
                        // throws, which the catch turns into an empty list.
                        temp.Month = item.ExpireDate.ToString().Substring(2, 4);
                        expirations.Add(temp);
                    }
                }
                // Sorted by the Month string. This order fixes the series index of each expiration
                // line in OnExpirationChanged, OnChartChecked and ExportData.
                OptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>(expirations.OrderBy(o => o.Month).ToList());
            }
            catch (Exception ex)
            {
                OptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>();
            }
        }
        /// <summary>
        /// 初始化期权类型和subjectMarketCode的映射
        /// </summary>
        private void InitKeyValue()
        {
            // The dictionary is cleared first so the method can run again. A repeated
            // UnderlyingCode + Name among OptionClassInfos makes Add throw, and Init then fails.
            keyValuePairs.Clear();
            foreach (var item in OptionClassInfos)
            {
                keyValuePairs.Add(item.UnderlyingCode + item.Name, item.IUVMarketCode);
            }
        }
        /// <summary>
        /// 初始化参数初始值
        /// </summary>
        private void InitMembers()
        {
            // For every underlying, this records its market code (the first code seen for a
            // ProdCode wins) and makes sure InitOptionData has a market bucket with an empty list
            // for that product. InitData relies on the market bucket existing when it adds options
            // under the underlying's market.
            foreach (var item in AllSublectCodes)
            {
                if (!SubjectAndSubjectMarketDict.Keys.Contains(item.ProdCode))
                {
                    SubjectAndSubjectMarketDict.Add(item.ProdCode, item.MarketCode);
                }

                if (!InitOptionData.ContainsKey(item.MarketCode))
                {
                    InitOptionData.Add(item.MarketCode, new Dictionary<string, List<OptionMessage>>());
                }

                if (!InitOptionData[item.MarketCode].ContainsKey(item.ProdCode))
                {
                    InitOptionData[item.MarketCode].Add(item.ProdCode, new List<OptionMessage>());
                }
            }
        }
        /// <summary>
        /// 获取期权类型
        /// </summary>
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            // Every info is wrapped in an HSQCOTOptionClass and appended to AllOptionClasss. Only
            // those whose MarketType equals the current market go into the returned list.
            // MarketType must be set first, otherwise MarketType.Value throws.
            List<HSQCOTOptionClass> optionClassInfos1 = new List<HSQCOTOptionClass>();
            foreach (var item in OptionClassInfos)
            {
                var tempOption = new HSQCOTOptionClass(item);
                if (item.MarketType == MarketType.Value)
                {
                    optionClassInfos1.Add(tempOption);
                }
                AllOptionClasss.Add(tempOption);
            }
            CurOptionClass = optionClassInfos1.FirstOrDefault();
            return optionClassInfos1;
        }
        /// <summary>
        /// 初始化绘图charts
        /// </summary>
        private void ChartInit()
        {
            // Axes[0] is the horizontal axis, holding window lengths or days to expiry, and
            // Axes[1] is the vertical axis that SetYAxis sizes. Zoom and pan are off on both. A
            // new PlotModel has no series, so OnExpirationChanged builds them.
            VolatilityCone = new PlotModel();//波锥图
            VolatilityCone.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, MajorGridlineStyle = LineStyle.Solid, MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255), IsZoomEnabled = false, IsPanEnabled = false, TickStyle = TickStyle.None });

            VolatilityCone.Axes.Add(new LinearAxis { Position = AxisPosition.Left, MajorGridlineStyle = LineStyle.Solid, MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255), MaximumPadding = 0.3, MinimumPadding = 0.3, IsZoomEnabled = false, IsPanEnabled = false, TickStyle = TickStyle.None });

            VolatilityCone.PlotAreaBackground = OxyColor.Parse("#FF1B1D26");//背景色
            VolatilityCone.PlotAreaBorderColor = OxyColor.Parse("#00000000");//线框颜色
            VolatilityCone.TextColor = OxyColor.Parse(Colors.White.ToString());//文字
            VolatilityCone.Background = OxyColor.Parse("#FF1B1D26");
            VolatilityCone.TitleColor = OxyColor.Parse(Colors.White.ToString());
        }
        /// <summary>
        /// 核心方法
        /// 1计算出legend所有线的数值及位置
        /// 2计算点的数值及位置
        /// 3绘图 
        /// </summary>
        public void OnExpirationChanged()
        {
            //表现为当用户变化标的物或者变换期权类时触发该方法
            MaxY = double.NegativeInfinity;
            // The extremes start at opposite infinities so that the first plotted maximum and
            // minimum replace them.
            MinY = double.PositiveInfinity;
            IList<KLineInfo> temp = null;
            try
            {
                // GetAllSubjectKLine receives the date range as yyyyMMdd longs, and its result is
                // indexed by the class name. A missing name or a null CurOptionClass throws. The
                // catch clears the chart to an empty model and passes the exception on to the
                // caller.
                temp = this.CalcBaseData.GetAllSubjectKLine(long.Parse(StartDateTime.ToString("yyyyMMdd")), long.Parse(EndDateTime.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
            }
            catch (Exception ex)
            {
                //清空绘图面板
                VolatilityCone = new PlotModel();
                throw ex;
            }

            // Each value is both the window length handed to the volatility estimator and the x
            // position of that window's points. With fewer K-lines than the first window, 10, the
            // method returns before touching the series, so the previous chart stays.
            int[] lines = new int[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 140, 160, 180, 200, 270 };
            //判断标的物是否为空或者有交易日不满足最小计算日
            if (temp == null || temp.Count < lines[0])
            {
                return;
            }
            try
            {
                // The series are rebuilt in ColorValuesList order, which puts maximum, minimum,
                // average and the three quantile series at indexes 0 to 5. Entries whose IsChecked
                // was false when ColorValueInit ran are drawn in dim gray instead of their own
                // color.
                if (VolatilityCone.Series.Count() != 0)//还原
                {
                    VolatilityCone.Series.Clear();
                }
                int k = 0;
                foreach (var item in ColorValuesList)//依次添加线
                {
                    VolatilityCone.Series.Add(new LineSeries { Title = item.Name, MarkerType = MarkerType.Diamond, LineStyle = LineStyle.Solid, StrokeThickness = 1.5, CanTrackerInterpolatePoints = false });
                    if (item.IsChecked)
                    {
                        (VolatilityCone.Series[k] as LineSeries).Color = OxyColor.FromRgb(item.Color.R, item.Color.G, item.Color.B);
                        (VolatilityCone.Series[k] as LineSeries).MarkerStroke = OxyColor.FromRgb(item.Color.R, item.Color.G, item.Color.B);
                    }
                    else
                    {
                        (VolatilityCone.Series[k] as LineSeries).Color = OxyColor.FromRgb(Colors.DimGray.R, Colors.DimGray.G, Colors.DimGray.B);
                        (VolatilityCone.Series[k] as LineSeries).MarkerStroke = OxyColor.FromRgb(Colors.DimGray.R, Colors.DimGray.G, Colors.DimGray.B);
                    }
                    k++;
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Prices are copied into four parallel lists in the order the K-lines came back,
                // as the estimator takes separate open, close, high and low series.
                List<double> openPrices = new List<double>();
                List<double> closePrice = new List<double>();
                List<double> highPrice = new List<double>();
                List<double> lowPrice = new List<double>();
                foreach (var item in temp)
                {
                    openPrices.Add(Convert.ToDouble(item.OpenPrice));
                    closePrice.Add(Convert.ToDouble(item.ClosePrice));
                    highPrice.Add(Convert.ToDouble(item.HighPrice));
                    lowPrice.Add(Convert.ToDouble(item.LowPrice));
                }
                foreach (int item in lines)
                {
                    // Returns one volatility value per position of the rolling window, using the
                    // named estimator and the constant 245 as given. A window with no results is
                    // skipped, so its x position gets no point on any statistic line.
                    List<double> temp2 = RealizedVolCalculator.GetLowFreqHisVol(openPrices, closePrice, highPrice, lowPrice, item, LFHVEstimator.FiveMinuteCloseCloseLFHV, 245);
                    if (temp2.Count < 1)
                    {
                        continue;
                    }
                    // After sorting ascending, each value becomes a percentage rounded to two
                    // places: 0.234567 becomes 23.46.
                    temp2.Sort();
                    temp2 = temp2.Select(a => Math.Round(100 * a, LeastPossibleTicks, MidpointRounding.AwayFromZero)).ToList();
                    lock (VolatilityCone.SyncRoot)
                    {
                        (VolatilityCone.Series[0] as LineSeries).Points.Add(new DataPoint(item, temp2[temp2.Count - 1], ""));//添加最大值
                        (VolatilityCone.Series[1] as LineSeries).Points.Add(new DataPoint(item, temp2[0], ""));//添加最小值
                        (VolatilityCone.Series[2] as LineSeries).Points.Add(new DataPoint(item, Math.Round(temp2.Average(), 2), ""));
                        (VolatilityCone.Series[3] as LineSeries).Points.Add(new DataPoint(item, temp2[(int)(temp2.Count * 0.25)], ""));
                        (VolatilityCone.Series[4] as LineSeries).Points.Add(new DataPoint(item, temp2[(int)(temp2.Count * 0.75)], ""));
                        (VolatilityCone.Series[5] as LineSeries).Points.Add(new DataPoint(item, temp2[temp2.Count / 2], ""));
                    }

                    // MaxY and MinY collect the overall range of the plotted maxima and minima for
                    // SetYAxis. The average and the indexed values of a sorted list lie between
                    // its two ends, so they need no check.
                    if (temp2[temp2.Count - 1] > MaxY)
                    {
                        MaxY = temp2[temp2.Count - 1];
                    }

                    if (temp2[0] > MaxY)
                    {
                        MaxY = temp2[0];
                    }

                    if (temp2[temp2.Count - 1] < MinY)
                    {
                        MinY = temp2[temp2.Count - 1];
                    }

                    if (temp2[0] < MinY)
                    {
                        MinY = temp2[0];
                    }
                }
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Expiration series are appended after the six statistic series. They are added
                // only when CalcIVAsync has finished (IsInitOver) and CalcShowValueData has set
                // IsInitCalcIVOver to "1".
                int curIndex = ColorValuesList.Count;
                if (IsInitOver)
                {
                    if (IsInitCalcIVOver == "1")
                    {
                        int curIndex1 = curIndex;
                        //期权
                        if (CurOptionClass.MarketType == MarketTypeList.FirstOrDefault()?.Value)
                        {
                            try
                            {
                                //期权
                                foreach (var month in OptionExpirations)
                                {
                                    // Contains narrows the candidates to keys that mention the
                                    // expiry and the class name. The check on the first key
                                    // segment below then keeps only exact expiry matches. Every
                                    // expiration gets a series even with no points, so series
                                    // indexes stay aligned with OptionExpirations.
                                    var temp9 = ShowKeyValue.Where(a => a.Key.Contains(month.ExpireDate.ToString()) && a.Key.Contains(CurOptionClass.Name)).ToList();
                                    if (temp9 == null)
                                    {
                                        continue;
                                    }
                                    // The color is taken from ColorList by position among the
                                    // expirations: the first expiration line uses ColorList[0],
                                    // the second ColorList[1], and so on.
                                    VolatilityCone.Series.Add(new LineSeries { Title = month.Month + "合约", MarkerType = MarkerType.None, LineStyle = LineStyle.Solid, StrokeThickness = 2, CanTrackerInterpolatePoints = false });
                                    (VolatilityCone.Series[curIndex1] as LineSeries).Color = OxyColor.FromRgb(ColorList[curIndex1 - curIndex].R, ColorList[curIndex1 - curIndex].G, ColorList[curIndex1 - curIndex].B);
                                    (VolatilityCone.Series[curIndex1] as LineSeries).MarkerStroke = OxyColor.FromRgb(ColorList[curIndex1 - curIndex].R, ColorList[curIndex1 - curIndex].G, ColorList[curIndex1 - curIndex].B);

                                    month.IsChecked = true;
                                    // Entries are sorted by Count, the days left to expiry, so the
                                    // line runs left to right. Each point's y is the interpolated
                                    // level × 100, rounded to two places.
                                    var sortedResult = temp9.OrderBy(o => o.Value.Count).ToList();
                                    foreach (var ShowKeyValueItem in sortedResult)
                                    {
                                        var temp32 = ShowKeyValueItem.Key.Split('+');
                                        if (temp32[0] != $"{month.ExpireDate}")
                                        {
                                            continue;
                                        }
                                        (VolatilityCone.Series[curIndex1] as LineSeries).Points.Add(new DataPoint(ShowKeyValueItem.Value.Count, Math.Round(ShowKeyValueItem.Value.Value * 100, 2), ""));//添加点
                                    }
                                    curIndex1++;
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            try
                            {
                                //期货
                                foreach (var month in CurOptionExpirations)
                                {
                                    var temp9 = FutureShowKeyValue.Where(a => a.Key.Contains(month.ExpireDate.ToString()) && a.Key.Contains(CurOptionClass.Name)).ToList();

                                    if (temp9 != null && temp9.Count > 0)
                                    {
                                        // The title is the expiry text itself. Points use Count as
                                        // x and Value × 100 without rounding, in dictionary order.
                                        // curIndex1 advances for each selected expiration, even
                                        // when no series was added for it.
                                        VolatilityCone.Series.Add(new LineSeries { Title = month.ExpireDate.ToString(), MarkerType = MarkerType.None, LineStyle = LineStyle.Solid, StrokeThickness = 2, CanTrackerInterpolatePoints = false });

                                        (VolatilityCone.Series[curIndex1] as LineSeries).Color = OxyColor.FromRgb(ColorList[curIndex1 - curIndex].R, ColorList[curIndex1 - curIndex].G, ColorList[curIndex1 - curIndex].B);
                                        (VolatilityCone.Series[curIndex1] as LineSeries).MarkerStroke = OxyColor.FromRgb(ColorList[curIndex1 - curIndex].R, ColorList[curIndex1 - curIndex].G, ColorList[curIndex1 - curIndex].B);
                                        foreach (var ShowKeyValueItem in temp9.ToList())
                                        {
                                            (VolatilityCone.Series[curIndex1] as LineSeries).Points.Add(new DataPoint(ShowKeyValueItem.Value.Count, ShowKeyValueItem.Value.Value * 100, ""));//添加点
                                        }
                                    }
                                    curIndex1++;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // The axis is sized from MaxY and MinY, the legend is styled, and OnChartChecked then
            // applies the checkbox visibility to the series just built.
            try
            {
                //添加坐标轴及格式化坐标轴
                SetYAxis();

                VolatilityCone.LegendOrientation = LegendOrientation.Horizontal;
                VolatilityCone.LegendPlacement = LegendPlacement.Inside;
                VolatilityCone.LegendPosition = LegendPosition.TopRight;
                VolatilityCone.LegendBackground = OxyColor.FromAColor(50, OxyColors.White);
                VolatilityCone.LegendBorder = OxyColors.Black;
                OnChartChecked();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 设置Legend显示的参数
        /// </summary>
        public void SetLinesName()
        {
            // All six names start as the same placeholder text. ColorValueInit copies them into
            // ColorValuesList, where they become the statistic series titles.
            Lines = new List<string>();
            MaxValueName = "未勾选任何合约类型";
            MinValueName = "未勾选任何合约类型";
            AVGValueName = "未勾选任何合约类型";
            FirstQuartileName = "未勾选任何合约类型";
            ThirdQuartileName = "未勾选任何合约类型";
            MedianName = "未勾选任何合约类型";
            Lines.Add(MaxValueName);
            Lines.Add(MinValueName);
            Lines.Add(AVGValueName);
            Lines.Add(FirstQuartileName);
            Lines.Add(ThirdQuartileName);
            Lines.Add(MedianName);
        }
        /// <summary>
        /// 初始化是否点选checkbox参数
        /// </summary>
        public void InitChecks()
        {
            // All six statistic lines start ticked. ColorValueInit copies these flags into
            // IsChecked, which decides their starting color.
            MaxValueChecked = true;
            MinValueChecked = true;
            AVGValueChecked = true;
            FirstQuartileChecked = true;
            ThirdQuartileChecked = true;
            MedianChecked = true;
        }
        /// <summary>
        /// 初始化颜色参数
        /// </summary>
        public void InitColors()
        {
            // Starting colors for the six statistic lines, copied by ColorValueInit into
            // ColorValuesList.
            MaxValueColor = Colors.Yellow;
            MinValueColor = Colors.Red;
            AVGValueColor = Colors.Green;
            FirstQuartileColor = Colors.Purple;
            ThirdQuartileColor = Colors.Orange;
            MedianColor = Colors.Wheat;
        }
        /// <summary>
        /// 初始化各种参数
        /// </summary>
        public void InitParams()
        {
            // Checks, colors and names must all be set before ColorValueInit reads them.
            InitChecks();
            InitColors();
            SetLinesName();
        }
        /// <summary>
        /// 设置Y轴范围
        /// </summary>
        private void SetYAxis()
        {
            //误差0.01
            if (MaxY == MinY)
            {
                // With MaxY and MinY both 0 the axis spans -0.01 to 0.01 in one step. With both
                // equal to 25 the step is max(0.01, 25) = 25 and the axis spans 0 to 50.
                if (MaxY == 0)
                {
                    VolatilityCone.Axes[1].MajorStep = Tolerance;
                    VolatilityCone.Axes[1].Maximum = Tolerance;
                    VolatilityCone.Axes[1].Minimum = -Tolerance;
                }
                else
                {
                    VolatilityCone.Axes[1].MajorStep = Math.Max(Tolerance, Math.Abs(MaxY));
                    VolatilityCone.Axes[1].Maximum = MaxY + VolatilityCone.Axes[1].MajorStep;
                    VolatilityCone.Axes[1].Minimum = MaxY - VolatilityCone.Axes[1].MajorStep;
                }
            }
            else
            {
                // With MaxY 40 and MinY 20 the step is 20 / 4 = 5, the top is max(45, 40.01) = 45
                // and the bottom is min(15, 19.99) = 15. With 20.01 and 20.00 the step rounds to
                // 0, so it falls back to 0.01 and the axis spans 19.99 to 20.02.
                var temp = Math.Round(Math.Abs(MaxY - MinY) / DecimalPlace, LeastPossibleTicks, MidpointRounding.AwayFromZero);
                if (temp <= 0)
                {
                    VolatilityCone.Axes[1].MajorStep = Tolerance;
                }
                else
                {
                    VolatilityCone.Axes[1].MajorStep = temp;
                }
                VolatilityCone.Axes[1].Maximum = Math.Max(MaxY + VolatilityCone.Axes[1].MajorStep, MaxY + Tolerance);
                VolatilityCone.Axes[1].Minimum = Math.Min(MinY - VolatilityCone.Axes[1].MajorStep, MinY - Tolerance);
            }
        }
        /// <summary>
        /// 获取该市场所有标的物
        /// </summary>
        public void GetSubjectCode()
        {
            // Appends a copy of every underlying to AllSublectCodeNames without clearing it, so
            // each call adds the underlyings again.
            foreach (var items in AllSublectCodes)
            {
                HSQCOTSubjectCode hSQCOTSubjectCodeClone = new HSQCOTSubjectCode
                {
                    SubjectName = items.Name,
                    SubjectCode = items.ProdCode,
                    MarketCode = items.MarketCode,
                };
                AllSublectCodeNames.Add(hSQCOTSubjectCodeClone);
            }
            try
            {
                IList<KLineInfo> KLines1 = null;
                foreach (var items in AllSublectCodeNames)
                {
                    // The key has the "market+subject" shape that FliterKLines looks up in
                    // MinStartDateTimeDict. start1 begins at long.MaxValue so that the first
                    // candidate date replaces it.
                    string key1 = items.MarketCode + "+" + items.SubjectCode;
                    long start1 = long.MaxValue;

                    // A substring test: the subject's market code has to contain the current
                    // class's MarketType. Matching subjects have their daily K-lines stored in
                    // tickerIdDict under the subject code. CalcIVAsync looks these up by the
                    // option class Name, and the catch may leave the dictionary partly filled.
                    if (items.MarketCode.Contains(CurOptionClass.MarketType))
                    {
                        KLines1 = FliterKLines(items, key1, ref start1);
                        tickerIdDict.TryAdd(items.SubjectCode, KLines1);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs the same K-line load as GetSubjectCode on a thread-pool task, but for subjects
        /// whose MarketType differs from the first market type, and stores the results in
        /// tickerIdDict2. Any failure shows a fixed message box from that task.
        /// </summary>
        private void getIVId()
        {
            //  委托线程统计
            var handler2 = new Action(() => {
                try
                {
                    IList<KLineInfo> KLines1 = null;
                    foreach (var items in AllSublectCodeNames)
                    {
                        string key1 = items.MarketCode + "+" + items.SubjectCode;
                        long start1 = long.MaxValue;

                        if (items.MarketType != MarketTypeList.FirstOrDefault().Value)
                        {
                            KLines1 = FliterKLines(items, key1, ref start1);
                            tickerIdDict2.TryAdd(items.SubjectCode, KLines1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("init finish in 00");
                }
            });

            Task.Factory.StartNew(handler2).ContinueWith(t => {
            });
        }
        /// <summary>
        /// 筛选需要的KLine数据
        /// </summary>
        /// <param name="item"></param>
        /// <param name="key1"></param>
        /// <param name="start1"></param>
        /// <returns></returns>
        private IList<KLineInfo> FliterKLines(HSQCOTSubjectCode item, string key1, ref long start1)
        {
            // When the exact "market+subject" key exists, K-lines are requested from its start
            // date. Otherwise start1 becomes the smallest start among keys containing the market
            // code: keys worth 100 and 90 give 90. If no key matches, start1 keeps its initial
            // long.MaxValue and that value is passed as the start. The range always ends at
            // EndDateTime.
            IList<KLineInfo> list = new List<KLineInfo>();

            if (MinStartDateTimeDict.ContainsKey(key1))
            {
                list = IuvContext.QuoteAdapter.GetKLineByRange(item.SubjectCode, item.MarketCode, MinStartDateTimeDict[key1], DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day);
            }
            else
            {
                var key2s = MinStartDateTimeDict.Keys.ToList<string>().Where(a => a.Contains(item.MarketCode)).ToList();
                foreach (var key2 in key2s)
                {
                    start1 = Math.Min(start1, MinStartDateTimeDict[key2]);
                }
                list = IuvContext.QuoteAdapter.GetKLineByRange(item.SubjectCode, item.MarketCode, start1, DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day);
            }
            return list;
        }
        /// <summary>
        /// 筛选出需要的期权信息集合
        /// </summary>
        private void InitData()
        {
            // Each option snapshot registers its expiration and its underlying's option market
            // code (the first one seen wins). Only snapshots whose own market code is not an
            // InitOptionData key and equals "M156" are grouped as OptionMessages.
            foreach (var item in ProductOptionList)
            {
                GetEveryMonth(item);
                if (!SubjectAndOptionMarketDict.Keys.Contains(item.Underlying))
                {
                    SubjectAndOptionMarketDict.Add(item.Underlying, item.MarketCode);
                }

                if (!InitOptionData.ContainsKey(item.MarketCode))
                {
                    if (item.MarketCode == "M156")
                    {
                        // When the underlying has no subject market code, optionMarketCode stays
                        // null, which the check below catches.
                        string optionMarketCode;
                        SubjectAndSubjectMarketDict.TryGetValue(item.Underlying, out optionMarketCode);
                        if (optionMarketCode == null)
                        {
                            continue;
                        }

                        // The market bucket exists because InitMembers created one for each
                        // underlying's market code, which is where optionMarketCode comes from.
                        // Options are grouped by the text of their EndTradeDate, so each inner key
                        // collects one expiry's calls and puts.
                        if (!InitOptionData[optionMarketCode].ContainsKey(item.EndTradeDate.ToString()))
                        {
                            InitOptionData[optionMarketCode].Add(item.EndTradeDate.ToString(), new List<OptionMessage>());
                        }
                        var temp = new OptionMessage
                        {
                            OptionCode = item.ProdCode,
                            MarketCode = item.MarketCode,
                            StartTradeDate = item.StartTradeDate,
                            EndTradeDate = item.EndTradeDate,
                            CallPut = item.CallPut,
                            ExercisePrice = Convert.ToDouble(item.ExercisePrice)
                        };
                        InitOptionData[optionMarketCode][item.EndTradeDate.ToString()].Add(temp);
                    }
                }
            }
        }
        /// <summary>
        /// 是否符合条件的期权
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public bool IsExercisePrice(QuoteSnapshot snapshot)
        {
            // True for any SharesPerHand that is a multiple of 10, including 0: a value of 10000
            // gives true and 5 gives false.
            if (snapshot.SharesPerHand % 10 != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 计算期权的IV
        /// </summary>
        private void InitIVData()
        {
            // Fire-and-forget: CalcIVDataAsync reports its own failures, and completion is
            // signalled only through IsInitOver and IsGetDataOver.
            Task.Factory.StartNew(CalcIVDataAsync);
        }
        /// <summary>
        /// 默认为3年前
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private int DefaultNumber(int a)
        {
            // A value of 0 is replaced by the date three years before now, in DateTimeToLongDate
            // form cast to int. Any other value is returned unchanged.
            return a == 0 ? (int)DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-3)) : a;
        }
        /// <summary>
        /// 初始化期权的最小起始时间
        /// </summary>
        private void InitMinStartDate()
        {
            // Empty buckets, such as the product lists InitMembers creates, add no entry. Only the
            // first minimum for a key is stored.
            foreach (var market in InitOptionData.Keys)
            {
                var subDict = InitOptionData[market];
                foreach (var productNo in subDict.Keys)
                {
                    var monthOPts = subDict[productNo];

                    if (monthOPts.Count == 0) //可能存在的情况 某个期权合约没有数据。
                    {
                        continue;
                    }

                    var minStart = monthOPts.Select(o => o.StartTradeDate).Min();
                    if (!MinStartDateTimeDict.ContainsKey(market + "+" + productNo))
                    {
                        MinStartDateTimeDict.Add(market + "+" + productNo, minStart);
                    }
                }
            }
        }
        /// <summary>
        /// 根据期权合约的交易所名称和日期进行分组
        /// </summary>
        /// <param name="item"></param>
        private void GetEveryMonth(QuoteSnapshot item)
        {
            // One entry per distinct ExpireDate under the MarketCode + Underlying key. Month holds
            // four characters of the expiry text taken from index 2, the same rule as
            // InitOptionDic.
            if (!OptionExpirationsDict.Keys.Contains(item.MarketCode + item.Underlying))
            {
                OptionExpirationsDict.Add(item.MarketCode + item.Underlying, new ObservableCollection<SELLAFENOptionExpiration>());
            }
            if (OptionExpirationsDict[item.MarketCode + item.Underlying].Where(o => o.ExpireDate == item.ExpireDate).FirstOrDefault() == null)
            {
                var temp = new SELLAFENOptionExpiration
                {
                    ExpireDate = item.ExpireDate,
                    Month = item.ExpireDate.ToString().Substring(2, 4)
                };
                OptionExpirationsDict[item.MarketCode + item.Underlying].Add(temp);
            }
        }
        /// <summary>
        /// 多线程计算期权的IV
        /// </summary>
        private void CalcIVDataAsync()
        {
            // Holds locker for the whole load and for CalcIVAsync, so CalcShowValueData cannot
            // read bard or KeyValues halfway through. Parallel.ForEach blocks until every option
            // of a bucket is loaded. Its failures arrive as an AggregateException, which the catch
            // shows.
            lock (locker)
            {
                try
                {
                    //获取波动锥所需数据
                    //遍历所有产品品种
                    foreach (var productNo in InitOptionData.Keys)
                    {
                        //初始化iv
                        iv[productNo] = new ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>();
                        //获取每个品种下所有合约以及每种合约下所有月份
                        foreach (var optionNo in InitOptionData[productNo].Keys)
                        {
                            iv[productNo][optionNo] = new ConcurrentDictionary<string, List<KLineInfo>>();
                            Parallel.ForEach(InitOptionData[productNo][optionNo], optionMessage => LoadOptionKLine(optionMessage));
                        }
                    }
                    CalcIVAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex));
                }
            }
        }
        /// <summary>
        /// 获取期权合约的日K线，按日期缓存
        /// </summary>
        /// <param name="optionMessage"></param>
        private void LoadOptionKLine(OptionMessage optionMessage)
        {
            // Requests daily K-lines for the option code prefixed with "op" in market "M156", from
            // the option's StartTradeDate to EndDateTime. ToDictionary throws on two bars with the
            // same Date, and that exception surfaces through the Parallel.ForEach.
            var result = IuvContext.QuoteAdapter.GetKLineByRange("op" + optionMessage.OptionCode, "M156", optionMessage.StartTradeDate, DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day).OrderByDescending(o => o.Date).ToList();
            bard.TryAdd(optionMessage.OptionCode, result.ToDictionary(o => o.Date));
        }
        /// <summary>
        ///核心计算语句，计算结果放入KeyValues
        /// </summary>
        private void CalcIVAsync()
        {
            // IsInitOver stays false while this runs, so OnExpirationChanged adds no expiration
            // lines in the meantime. The class Name must also be a subject code in tickerIdDict.
            // Otherwise the method returns with both flags unchanged, and OnChartChecked keeps
            // reporting that data is loading.
            IsInitOver = false;
            var id = CurOptionClass.Name;
            if (!tickerIdDict.ContainsKey(id))
            {
                return;
            }
            // Each daily bar of the underlying, newest first, is matched against every option
            // bucket under the underlying's market.
            foreach (var code in tickerIdDict[id].OrderByDescending(o => o.Date))
            {
                var marketIv = iv[SubjectAndSubjectMarketDict[id]];
                foreach (var noPosList in InitOptionData[SubjectAndSubjectMarketDict[id]].Values)
                {
                    if (noPosList.Count == 0)
                    {
                        continue;
                    }
                    // The shared OptionMessage objects are stamped with the bar's time, so only
                    // options already listed by that day pass the filter below.
                    foreach (OptionMessage optionMessage in noPosList)
                    {
                        optionMessage.DateTime = code.DateTime;
                    }
                    OptionMessage item11 = new OptionMessage();
                    OptionMessage item22 = new OptionMessage();
                    OptionMessage item33 = new OptionMessage();
                    OptionMessage item44 = new OptionMessage();
                    var temp1 = noPosList.Where(a => DateTimeHelper.DateTimeToLongDate(a.DateTime) >= a.StartTradeDate).ToList();
                    // Picks the nearest call and put with strike at or above the bar's close, and
                    // the nearest call and put below it. With close 3.05 and strikes 2.9, 3.0, 3.1
                    // and 3.2, the upper pair uses 3.1 and the lower pair 3.0. A bucket missing
                    // any of the four is skipped for this bar.
                    item11 = temp1.OrderBy(o => o.ExercisePrice).Where(a => a.CallPut == "C" && a.ExercisePrice >= (double)code.ClosePrice).FirstOrDefault();
                    item22 = temp1.OrderBy(o => o.ExercisePrice).Where(a => a.CallPut == "P" && a.ExercisePrice >= (double)code.ClosePrice).FirstOrDefault();
                    item33 = temp1.OrderByDescending(o => o.ExercisePrice).Where(a => a.CallPut == "C" && a.ExercisePrice < (double)code.ClosePrice).FirstOrDefault();
                    item44 = temp1.OrderByDescending(o => o.ExercisePrice).Where(a => a.CallPut == "P" && a.ExercisePrice < (double)code.ClosePrice).FirstOrDefault();
                    if (item11 == null || item22 == null || item33 == null || item44 == null)
                    {
                        continue;
                    }
                    try
                    {
                        OptionMessage item1 = OptionMessageClone(item11);
                        OptionMessage item2 = OptionMessageClone(item22);
                        OptionMessage item3 = OptionMessageClone(item33);
                        OptionMessage item4 = OptionMessageClone(item44);
                        // Days from each option's listing to the bar. A negative value leaves the
                        // bucket loop for this bar, and processing continues with the next bar.
                        int temp2 = (code.DateTime - DateTimeHelper.IntToDate(item1.StartTradeDate)).Days;
                        int temp3 = (code.DateTime - DateTimeHelper.IntToDate(item2.StartTradeDate)).Days;
                        int temp5 = (code.DateTime - DateTimeHelper.IntToDate(item3.StartTradeDate)).Days;
                        int temp6 = (code.DateTime - DateTimeHelper.IntToDate(item4.StartTradeDate)).Days;
                        if (temp2 < 0)
                        {
                            break;
                        }

                        if (temp3 < 0)
                        {
                            break;
                        }

                        if (temp5 < 0)
                        {
                            break;
                        }

                        if (temp6 < 0)
                        {
                            break;
                        }
                        // Count holds the calendar days from the bar to each option's last trading
                        // day, and becomes the x value of the expiration line. A call and put pair
                        // with different counts only raises a message box; the entry is still
                        // stored.
                        item1.Count = (DateTimeHelper.IntToDate(item1.EndTradeDate) - code.DateTime).Days;
                        item2.Count = (DateTimeHelper.IntToDate(item2.EndTradeDate) - code.DateTime).Days;
                        if (item1.Count != item2.Count)
                            MessageBox.Show("计算点数不相等！！！");
                        item3.Count = (DateTimeHelper.IntToDate(item3.EndTradeDate) - code.DateTime).Days;
                        item4.Count = (DateTimeHelper.IntToDate(item4.EndTradeDate) - code.DateTime).Days;
                        if (item3.Count != item4.Count)
                            MessageBox.Show("计算点数不相等！！！");
                        // Position matters: 0 is call above, 1 is put above, 2 is a placeholder
                        // whose ExercisePrice is the underlying close, 3 is call below and 4 is
                        // put below. CalcShowValueData reads the entries by these indexes.
                        List<OptionMessage> tempList = new List<OptionMessage>();
                        tempList.Add(item1);
                        tempList.Add(item2);
                        OptionMessage tempMessage1 = new OptionMessage();
                        tempMessage1.ExercisePrice = (double)code.ClosePrice;
                        tempMessage1.DateTime = code.DateTime;
                        tempList.Add(tempMessage1);
                        tempList.Add(item3);
                        tempList.Add(item4);
                        // Key "upper call EndTradeDate+class name+bar Date". The first entry
                        // stored for a key is kept.
                        string keyValue = $"{item1.EndTradeDate}" + "+" + id + "+" + code.Date;
                        if (!this.KeyValues.Keys.Contains(keyValue))
                        {
                            KeyValues[keyValue] = tempList;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // The flags are set only after every bar is processed.
            IsInitOver = true;
            IsGetDataOver = "1";
        }
        /// <summary>
        /// 多线程计算IV中用到
        /// </summary>
        private void InitShowValueData()
        {
            // Started right after InitIVData. Both take locker, so this task waits while the other
            // holds it.
            Task.Factory.StartNew(CalcShowValueData);
        }
        /// <summary>
        /// 计算各到期月份的波动率水平，结果放入ShowKeyValue
        /// </summary>
        private void CalcShowValueData()
        {
            try
            {
                lock (locker)
                {
                    // Only classes of the first market type are calculated. For other classes the
                    // finally block still marks the calculation done.
                    if (CurOptionClass.MarketType == MarketTypeList.FirstOrDefault()?.Value)
                    {
                        foreach (var month in OptionExpirations)
                        {
                            foreach (var keyValueItem in KeyValues)
                            {
                                // The key splits into expiry, class name and bar date, the format
                                // CalcIVAsync used to build it.
                                var keys = keyValueItem.Key.Split('+');
                                var endTradeDate = keys[0];
                                var optionName = keys[1];
                                var date = keys[2];
                                if (optionName == CurOptionClass.Name && month.ExpireDate.ToString() == endTradeDate)
                                {
                                    var countValue = new CountValueMessage();
                                    var callAbove = keyValueItem.Value.First();
                                    var putAbove = keyValueItem.Value.ElementAt(1);
                                    var callBelow = keyValueItem.Value.ElementAt(3);
                                    var putBelow = keyValueItem.Value.LastOrDefault();
                                    try
                                    {
                                        decimal callAbovePrice = 0;
                                        decimal putAbovePrice = 0;
                                        decimal callBelowPrice = 0;
                                        decimal putBelowPrice = 0;
                                        int dateKey = int.Parse(date);
                                        Dictionary<int, KLineInfo> kLines;
                                        // The close price on the bar date is needed for all four
                                        // options. If an option's K-lines exist but lack that
                                        // date, the whole entry is skipped. If bard has no K-lines
                                        // for the option, its price stays 0 and the calculation
                                        // still runs.
                                        if (bard.TryGetValue(callAbove.OptionCode, out kLines))
                                        {
                                            if (kLines.ContainsKey(dateKey))
                                            {
                                                callAbovePrice = kLines[dateKey].ClosePrice;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        if (bard.TryGetValue(putAbove.OptionCode, out kLines))
                                        {
                                            if (kLines.ContainsKey(dateKey))
                                            {
                                                putAbovePrice = kLines[dateKey].ClosePrice;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        if (bard.TryGetValue(callBelow.OptionCode, out kLines))
                                        {
                                            if (kLines.ContainsKey(dateKey))
                                            {
                                                callBelowPrice = kLines[dateKey].ClosePrice;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        if (bard.TryGetValue(putBelow.OptionCode, out kLines))
                                        {
                                            if (kLines.ContainsKey(dateKey))
                                            {
                                                putBelowPrice = kLines[dateKey].ClosePrice;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        // The x values are the strikes of the upper and lower
                                        // calls. Each y value is the mean of the call and put
                                        // close at that strike. The target is the underlying close
                                        // held in the placeholder entry, so the result is that
                                        // mean interpolated to the underlying's price.
                                        double value = LinearInterpolation(callAbove.ExercisePrice, callBelow.ExercisePrice, (double)(callAbovePrice + putAbovePrice) / 2, (double)(callBelowPrice + putBelowPrice) / 2, keyValueItem.Value.ElementAt(2).ExercisePrice);
                                        // Count is carried over from the upper call and becomes
                                        // the x position of the point. The first key segment is
                                        // kept as the date.
                                        countValue.Count = callAbove.Count;
                                        countValue.Date = keys[0];
                                        countValue.Value = value;
                                        countValue.DateTime = callAbove.DateTime;
                                        if (!ShowKeyValue.ContainsKey(keyValueItem.Key))
                                        {
                                            ShowKeyValue.TryAdd(keyValueItem.Key, countValue);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs even when the calculation failed. It unlocks expiration drawing and, when
                // expirations are selected, refreshes the chart from this background task.
                IsInitCalcIVOver = "1";
                ShowPramFlag = true;
                if (CurOptionExpirations.Count > 0)
                {
                    OnChartChecked();
                }
            }
        }
        /// <summary>
        /// 计算用来初始化颜色checkbox参数
        /// </summary>
        private void ColorValueInit()
        {
            // The six entries are added in a fixed order, Perior 1 to 6. OnExpirationChanged
            // builds series 0 to 5 from this list and fills them by position, so moving an entry
            // would put another statistic under its title. Colors, names and flags are copied as
            // they are at call time.
            ColorValuesList = new List<ColorValue>();
            var max = new ColorValue { Perior = 1, Color = MaxValueColor, Name = MaxValueName, IsChecked = MaxValueChecked };
            ColorValuesList.Add(max);

            var min = new ColorValue { Perior = 2, Color = MinValueColor, Name = MinValueName, IsChecked = MinValueChecked };
            ColorValuesList.Add(min);

            var avg = new ColorValue { Perior = 3, Color = AVGValueColor, Name = AVGValueName, IsChecked = AVGValueChecked };
            ColorValuesList.Add(avg);

            var first = new ColorValue { Perior = 4, Color = FirstQuartileColor, Name = FirstQuartileName, IsChecked = FirstQuartileChecked };
            ColorValuesList.Add(first);

            var third = new ColorValue { Perior = 5, Name = ThirdQuartileName, Color = ThirdQuartileColor, IsChecked = ThirdQuartileChecked };
            ColorValuesList.Add(third);

            var medium = new ColorValue { Perior = 6, Color = MedianColor, Name = MedianName, IsChecked = MedianChecked };
            ColorValuesList.Add(medium);

        }
        /// <summary>
        /// 线性插值法
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="y1"></param>
        /// <param name="y2"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private double LinearInterpolation(double x1, double x2, double y1, double y2, double target)
        {
            // With points (3.1, 0.085) and (3.0, 0.07), the slope is (0.07 - 0.085) / (3.0 - 3.1)
            // = 0.15. The value at 3.05 is 0.085 + 0.15 × (3.05 - 3.1) = 0.0775, drawn as 7.75.
            // Equal x values make the slope infinite or NaN.
            double k = (y2 - y1) / (x2 - x1);//计算斜率
            return (y1 + k * (target - x1));
        }
        /// <summary>
        /// 复制期权信息
        /// </summary>
        /// <param name="optionMessage"></param>
        /// <returns></returns>
        public OptionMessage OptionMessageClone(OptionMessage optionMessage)
        {
            // Copies the eight fields into a new object. Setting Count on the copy leaves the
            // shared InitOptionData entry unchanged, and the copy keeps this bar's DateTime even
            // after the shared entry is stamped with the next bar.
            OptionMessage item = new OptionMessage();
            item.CallPut = optionMessage.CallPut;
            item.Count = optionMessage.Count;
            item.EndTradeDate = optionMessage.EndTradeDate;
            item.ExercisePrice = optionMessage.ExercisePrice;
            item.OptionCode = optionMessage.OptionCode;
            item.MarketCode = optionMessage.MarketCode;
            item.DateTime = optionMessage.DateTime;
            item.StartTradeDate = optionMessage.StartTradeDate;
            return item;
        }
        #region csv
        /// <summary>
        /// 导出csv
        /// </summary>
        /// <param name="path"></param>
        private void ExportData(string path)
        {
            try
            {
                // The target folder is created when missing, and FileMode.Create overwrites an
                // existing file.
                FileInfo info = new FileInfo(path);
                if (!info.Directory.Exists)
                    info.Directory.Create();

                using (var sw = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter sw1 = new StreamWriter(sw, Encoding.UTF8))
                    {
                        sw1.WriteLine($"HSQC终端：波动率锥形图");
                        string initLine = String.Format("{0},{1},{2},{3},{4},{5}", "最大波动率", "最小波动率", "平均波动率", "1/4分位数", "3/4分位数", "中位数");
                        sw1.WriteLine(initLine);
                        // Every statistic series gets one point per window in OnExpirationChanged,
                        // so their point counts match and row i reads point i of all six. GetY
                        // leaves the cells of hidden series empty.
                        int index = ColorValuesList.Count;
                        int maxIndex = 0;
                        for (int i = 0; i < index; i++)
                        {
                            maxIndex = Math.Max(maxIndex, (VolatilityCone.Series[i] as LineSeries).Points.Count);
                        }
                        for (int i = 0; i < maxIndex; i++)
                        {
                            var item1 = (VolatilityCone.Series[0] as LineSeries).Points;
                            var item2 = (VolatilityCone.Series[1] as LineSeries).Points;
                            var item3 = (VolatilityCone.Series[2] as LineSeries).Points;
                            var item4 = (VolatilityCone.Series[3] as LineSeries).Points;
                            var item5 = (VolatilityCone.Series[4] as LineSeries).Points;
                            var item6 = (VolatilityCone.Series[5] as LineSeries).Points;
                            string initLine1 = String.Format("{0},{1},{2},{3},{4},{5}", GetY(0, item1[i].Y), GetY(1, item2[i].Y), GetY(2, item3[i].Y), GetY(3, item4[i].Y), GetY(4, item5[i].Y), GetY(5, item6[i].Y));
                            sw1.WriteLine(initLine1);
                        }
                        sw1.WriteLine();
                        sw1.WriteLine($"合约类型，剩余到期日天数，波动率水平");
                        // index starts after the statistic series and advances for every
                        // expiration, selected or not, matching the series layout. Each selected
                        // month writes its Month text, a row of x values and a row of y values,
                        // and each row starts with a comma.
                        foreach (var month in OptionExpirations)
                        {
                            if (CurOptionExpirations.Contains(month))
                            {
                                string ss = month.Month;
                                sw1.WriteLine(ss);
                                string x = "";
                                string y = "";
                                foreach (var I1 in (VolatilityCone.Series[index] as LineSeries).Points)
                                {
                                    x += ",";
                                    x += I1.X.ToString();
                                    y += ",";
                                    y += I1.Y.ToString();
                                }
                                sw1.WriteLine(x);
                                sw1.WriteLine(y);
                            }
                            index++;
                        }
                    }
                }
                MessageBox.Show($"{path}导出CSV成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (IOException ex)
            {
                // An IOException, for example a file held open by another program, gets a message
                // naming the path. Other exceptions are only logged.
                MessageBox.Show($"{path}已被其他程序占用，请关闭已打开的{path}再试！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }
        /// <summary>
        /// 获取显示数值
        /// </summary>
        /// <param name="i"></param>
        /// <param name="yDoubleValue"></param>
        /// <returns></returns>
        private string GetY(int i, double yDoubleValue)
        {
            // Hidden statistic series export as empty cells, so the CSV reflects the legend
            // checkboxes at export time.
            string yRes = "";
            yRes = (VolatilityCone.Series[i] as LineSeries).IsVisible ? yDoubleValue.ToString() : "";
            return yRes;
        }
        #endregion
        #endregion
    }
}
