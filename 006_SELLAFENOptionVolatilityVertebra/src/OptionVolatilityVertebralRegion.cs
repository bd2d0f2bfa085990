/*
 * Builds a volatility-cone chart for a selected option class. The underlying's daily K-lines give,
 * for each window length, the max, min, average, quartiles and median of a historical volatility
 * series. One line per expiry is then overlaid: the mean call/put close interpolated at the
 * underlying close. The constructor calls Init, which loads the contract lists, groups options
 * into InitOptionData, fetches the underlying's K-lines and starts background tasks. Those tasks
 * fetch option K-lines, pick strikes on each side of the underlying close and fill KeyValues and
 * ShowKeyValue under asyncLock. String flags tell the UI when this background work has finished,
 * and UI commands redraw the chart or export it to a file.
 */
using SELLAFEN.CalculateModule;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SELLAFEN.OptionBase;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Legends;
using SELLAFEN.Common;
using HSUCF.WPF.Core;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using Newtonsoft.Json;


namespace SELLAFEN.OptionVolatilityVertebral
{
    public class OptionVolatilityVertebralRegion : Region
    {
        /// <summary>
        /// Y坐标轴间隔点数
        /// </summary>
        private readonly int ticks = 4;
        /// <summary>
        /// 极差为零的大小间隔
        /// </summary>
        private readonly double tickError = 0.01d;
        /// <summary>
        /// 数据保留小数点
        /// </summary>
        private readonly int round = 2;
        /// <summary>
        /// 多次请求的锁
        /// </summary>
        private object asyncLock = new object();
        /// <summary>
        /// Underlying daily K-lines keyed by subject code. LoadSubjectKLines fills it with TryAdd,
        /// so the first list fetched for a code is kept. GetStrategyOptionsks looks it up by
        /// CurOptionClass.Name.
        /// </summary>
        private ConcurrentDictionary<string, IList<KLineInfo>> calcSoKLineDict = new ConcurrentDictionary<string, IList<KLineInfo>>();
        /// <summary>
        /// Maps an underlying code to an option market code; OptionQuotationListInit searches it in
        /// reverse, by value, to find a bucket for options not handled by the MIC or same-market
        /// rules.
        /// </summary>
        public Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
        /// <summary>
        /// Keyed "EndTradeDate+className+tradeDate"; each value is the five-entry list built by
        /// GetStrategyOptionsks. Only the first list stored for a key is kept.
        /// </summary>
        public ConcurrentDictionary<string, List<OptionMessage>> KeyValues = new ConcurrentDictionary<string, List<OptionMessage>>();
        public Dictionary<string, List<OptionMessage>> FutureKeyValues = new Dictionary<string, List<OptionMessage>>();
        /// <summary>
        /// Same keys as KeyValues, each holding days to expiry and the interpolated value;
        /// OnExpirationChanged draws from it when the class's market type is the first in
        /// MarketTypeList.
        /// </summary>
        public ConcurrentDictionary<string, CountValueMessage> ShowKeyValue = new ConcurrentDictionary<string, CountValueMessage>();
        /// <summary>
        /// OnExpirationChanged reads this instead of ShowKeyValue when the current class's market
        /// type is not the first in MarketTypeList.
        /// </summary>
        public Dictionary<string, CountValueMessage> FutureShowKeyValue = new Dictionary<string, CountValueMessage>();
        /// <summary>
        /// Subjects built from AllSublectCodes by GetSubjectCode; LoadSubjectKLines filters them by
        /// the class's underlying market.
        /// </summary>
        private ObservableCollection<HSQCOTSubjectCode> SubjectCodeList = new ObservableCollection<HSQCOTSubjectCode>();
        #region 前台控件数据变量
        /// <summary>
        /// The six name properties are set by SetLinesName. HisDynamicInit copies them into the
        /// band series titles, and ExportCalculatedData writes them as the CSV header.
        /// </summary>
        public string MaxValueName
        {
            get => this.GetValue(() => MaxValueName);
            set => this.SetValue(() => MaxValueName, value);
        }
        public string MinValueName
        {
            get => this.GetValue(() => MinValueName);
            set => this.SetValue(() => MinValueName, value);
        }
        public string AVGValueName
        {
            get => this.GetValue(() => AVGValueName);
            set => this.SetValue(() => AVGValueName, value);
        }
        public string FirstQuartileName
        {
            get => this.GetValue(() => FirstQuartileName);
            set => this.SetValue(() => FirstQuartileName, value);
        }
        public string ThirdQuartileName
        {
            get => this.GetValue(() => ThirdQuartileName);
            set => this.SetValue(() => ThirdQuartileName, value);
        }
        public string MedianName
        {
            get => this.GetValue(() => MedianName);
            set => this.SetValue(() => MedianName, value);
        }

        public double MaxValueData
        {
            get => this.GetValue(() => MaxValueData);
            set => this.SetValue(() => MaxValueData, value);
        }
        public double MinValueData
        {
            get => this.GetValue(() => MinValueData);
            set => this.SetValue(() => MinValueData, value);
        }
        public double AVGValueData
        {
            get => this.GetValue(() => AVGValueData);
            set => this.SetValue(() => AVGValueData, value);
        }
        /// <summary>
        /// 所有的期权信息
        /// </summary>
        public Dictionary<string, Dictionary<string, List<OptionMessage>>> InitOptionData
        {
            // Outer key is a market code. An inner key is a ProdCode from
            // SubjectAndSubjectMarketDictInit, an EndTradeDate string, or an Underlying code added
            // by OptionQuotationListInit. InitIvCal fetches K-lines for every option in every
            // list.
            get => this.GetValue(() => InitOptionData);
            set => this.SetValue(() => InitOptionData, value);
        }
        /// <summary>
        /// Six band entries from HisDynamicInit, in series order 0 to 5; its Count is the index of
        /// the first expiry series in VolatilityCone.Series.
        /// </summary>
        public List<ColorValue> ColorValuesList
        {
            get => this.GetValue(() => ColorValuesList);
            set => this.SetValue(() => ColorValuesList, value);
        }
        public double FirstQuartileData
        {
            get => this.GetValue(() => FirstQuartileData);
            set => this.SetValue(() => FirstQuartileData, value);
        }
        public double ThirdQuartileData
        {
            get => this.GetValue(() => ThirdQuartileData);
            set => this.SetValue(() => ThirdQuartileData, value);
        }
        public double MedianData
        {
            get => this.GetValue(() => MedianData);
            set => this.SetValue(() => MedianData, value);
        }

        /// <summary>
        /// OnChartChecked copies these six flags onto the visibility of band series 0 to 5.
        /// </summary>
        public bool MaxValueChecked
        {
            get => this.GetValue(() => MaxValueChecked);
            set => this.SetValue(() => MaxValueChecked, value);
        }
        public bool MinValueChecked
        {
            get => this.GetValue(() => MinValueChecked);
            set => this.SetValue(() => MinValueChecked, value);
        }
        public bool AVGValueChecked
        {
            get => this.GetValue(() => AVGValueChecked);
            set => this.SetValue(() => AVGValueChecked, value);
        }
        public bool FirstQuartileChecked
        {
            get => this.GetValue(() => FirstQuartileChecked);
            set => this.SetValue(() => FirstQuartileChecked, value);
        }
        public bool ThirdQuartileChecked
        {
            get => this.GetValue(() => ThirdQuartileChecked);
            set => this.SetValue(() => ThirdQuartileChecked, value);
        }
        public bool MedianChecked
        {
            get => this.GetValue(() => MedianChecked);
            set => this.SetValue(() => MedianChecked, value);
        }
        public bool FlatImpliedVolatilityChecked
        {
            get => this.GetValue(() => FlatImpliedVolatilityChecked);
            set => this.SetValue(() => FlatImpliedVolatilityChecked, value);
        }

        /// <summary>
        /// Set by InitColors; HisDynamicInit copies the values into ColorValuesList, so a later
        /// change reaches the series only if that list is rebuilt.
        /// </summary>
        public Color MaxValueColor
        {
            get => this.GetValue(() => MaxValueColor);
            set => this.SetValue(() => MaxValueColor, value);
        }
        public Color MinValueColor
        {
            get => this.GetValue(() => MinValueColor);
            set => this.SetValue(() => MinValueColor, value);
        }
        public Color AVGValueColor
        {
            get => this.GetValue(() => AVGValueColor);
            set => this.SetValue(() => AVGValueColor, value);
        }
        public Color FirstQuartileColor
        {
            get => this.GetValue(() => FirstQuartileColor);
            set => this.SetValue(() => FirstQuartileColor, value);
        }
        public Color ThirdQuartileColor
        {
            get => this.GetValue(() => ThirdQuartileColor);
            set => this.SetValue(() => ThirdQuartileColor, value);
        }
        public Color MedianColor
        {
            get => this.GetValue(() => MedianColor);
            set => this.SetValue(() => MedianColor, value);
        }
        public Color FlatImpliedVolatilityColor
        {
            get => this.GetValue(() => FlatImpliedVolatilityColor);
            set => this.SetValue(() => FlatImpliedVolatilityColor, value);
        }

        /// <summary>
        /// Series 0 to 5 are the bands; any series after them belong to expiries. OneInit creates
        /// the model, and OnExpirationChanged replaces it with an empty one when fetching
        /// underlying data fails.
        /// </summary>
        public PlotModel VolatilityCone
        {
            get => this.GetValue(() => VolatilityCone);
            private set => this.SetValue(() => VolatilityCone, value);
        }
        /// <summary>
        /// Band names in series order, rebuilt as a new list by SetLinesName.
        /// </summary>
        public List<string> Lines
        {
            get => this.GetValue(() => Lines);
            private set => this.SetValue(() => Lines, value);
        }
        /// <summary>
        /// OnExpirationChanged resets these to negative and positive infinity and narrows them from
        /// each window's band values; SetNumberAxis reads them.
        /// </summary>
        public double MaxY { get; set; }
        public double MinY { get; set; }
        public bool isCommodity
        {
            get => this.GetValue(() => isCommodity);
            set => this.SetValue(() => isCommodity, value);
        }

        /// <summary>
        /// Expiry series colours, indexed by the series position minus the band count, so there
        /// must be at least as many colours as expiry series drawn.
        /// </summary>
        public List<Color> ColorList
        {
            get { return this.GetValue(() => ColorList); }
            set { this.SetValue(() => ColorList, value); }
        }
        /// <summary>
        /// Every option contract from the helper; Init throws when it is null or empty.
        /// </summary>
        [JsonIgnore]
        public IList<QuoteSnapshot> ProductOptionList
        {
            get { return this.GetValue(() => ProductOptionList); }
            set { this.SetValue(() => ProductOptionList, value); }
        }

        public List<QuoteSnapshot> AllSublectCodes
        {
            get { return this.GetValue(() => AllSublectCodes); }
            set { this.SetValue(() => AllSublectCodes, value); }
        }
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> OptionExpirations
        {
            // The current class's expiries sorted by Month. The expiry series, OnChartChecked's
            // visibility pass and the export all walk this list by position.
            get { return this.GetValue(() => OptionExpirations); }
            set { this.SetValue(() => OptionExpirations, value); }
        }
        /// <summary>
        /// 期权到期月
        /// </summary>
        public Dictionary<string, ObservableCollection<SELLAFENOptionExpiration>> OptionExpirationsDict
        {
            // Expiries per option market code, filled by OptionExpirationsDictInit.
            // OptionExpirationInit adds to these same collections in place.
            get { return this.GetValue(() => OptionExpirationsDict); }
            set { this.SetValue(() => OptionExpirationsDict, value); }
        }
        [JsonIgnore]
        public ObservableCollection<SELLAFENOptionExpiration> CurOptionExpirations
        {
            // The selected expiries, matched with Contains against OptionExpirations entries; a
            // nonzero Count enables the data-status messages in OnChartChecked and the redraw at
            // the end of CalcShowKeyValue.
            get { return this.GetValue(() => CurOptionExpirations); }
            set { this.SetValue(() => CurOptionExpirations, value); }
        }
        /// <summary>
        /// The first entry's Value chooses the ShowKeyValue branch in CalcShowKeyValue and
        /// OnExpirationChanged; MarketType filters the option classes.
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return this.GetValue(() => MarketTypeList); }
            set { this.SetValue(() => MarketTypeList, value); }
        }
        public MarketTranslate MarketType
        {
            get { return this.GetValue(() => MarketType); }
            set { this.SetValue(() => MarketType, value); }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDateTime
        {
            // Start of the underlying K-line range used for the bands; defaults to one year before
            // construction.
            get { return this.GetValue(() => StartDateTime); }
            set { this.SetValue(() => StartDateTime, value); }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDateTime
        {
            // End of every K-line fetch, for the bands, the underlying and the options; defaults
            // to the day before construction.
            get { return this.GetValue(() => EndDateTime); }
            set { this.SetValue(() => EndDateTime, value); }
        }

        /// <summary>
        /// 获取期权类型信息
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos { get; set; }
        /// <summary>
        /// 获取标的与标的市场字典
        /// </summary>
        public Dictionary<string, string> SubjectAndSubjectMarketDict { get; set; }
        /// <summary>
        /// 获取标的与期权市场字典
        /// </summary>
        public Dictionary<string, string> SubjectAndOptionMarketDict { get; set; }
        /// <summary>
        /// 获取最早合约的时间
        /// </summary>
        public Dictionary<string, long> MinStartDateTimeDict { get; set; }

        /// <summary>
        /// When true, OnChartChecked calls OnExpirationChanged once after the IV pass finishes,
        /// then clears it; OnOptionClassSelected sets it again.
        /// </summary>
        public bool IsFirstCheck { get; set; }
        /// <summary>
        /// 判断是否完成初始化
        /// </summary>
        public bool IsInitOver { get; set; }
        /// <summary>
        /// 判断是否完成IV计算
        /// </summary>
        public string IsInitCalcIVOver { get; set; }
        /// <summary>
        /// 判断绘图是否拿到数据完毕
        /// </summary>
        public string IsGetDataOver { get; set; }
        /// <summary>
        /// Source of the underlying K-lines for the bands; OnExpirationChanged indexes its result
        /// by CurOptionClass.Name.
        /// </summary>
        public GetBaseData CalcBaseData { get; set; }
        /// <summary>
        /// Becomes true in CalcShowKeyValue's finally block, whether or not the calculation
        /// succeeded.
        /// </summary>
        public bool ShowPramFlag
        {
            get => this.GetValue(() => ShowPramFlag);
            set => this.SetValue(() => ShowPramFlag, value);
        }

        /// <summary>
        /// 获取标的行权价的市场数据合集
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>> subjectOptionsks { get; set; }

        /// <summary>
        /// 获取合约代码对应的交易日期与日K线数据
        /// </summary>
        private ConcurrentDictionary<string, Dictionary<int, KLineInfo>> dataToKLineDict
            = new ConcurrentDictionary<string, Dictionary<int, KLineInfo>>();
        /// <summary>
        /// 获取期权类型
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss
        {
            // Classes of the current market type; GetOptionClass fills it at start, and
            // GetOptionClasss refilters it when the market type changes.
            get { return this.GetValue(() => OptionClasss); }
            set { this.SetValue(() => OptionClasss, value); }
        }
        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss
        {
            // Every class from OptionClassInfos whatever its market type; GetOptionClass appends
            // to it, so each call adds one more copy of each class.
            get { return this.GetValue(() => AllOptionClasss); }
            set { this.SetValue(() => AllOptionClasss, value); }
        }

        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass
        {
            // Selected class. Its Name keys the band K-lines, calcSoKLineDict,
            // SubjectAndSubjectMarketDict and part of each KeyValues key; its IUVMarketCode keys
            // OptionExpirationsDict.
            get { return this.GetValue(() => CurOptionClass); }
            set { this.SetValue(() => CurOptionClass, value); }
        }
        #endregion
        #region 构造函数

        /// <summary>
        /// The collections and flags are set before Init because Init reads them. Any exception,
        /// including the empty-contract error, is logged and shown, leaving the region partly set
        /// up.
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
                subjectOptionsks = new ConcurrentDictionary<string, ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>>();
                // The defaults are about one year apart, which passes RefreshDate's check: a
                // 365-day year minus one day gives 364, and 364 is not below 364.
                StartDateTime = DateTime.Now.AddYears(-1);
                EndDateTime = DateTime.Now.AddDays(-1);
                IsFirstCheck = true;
                // Background work flips these flags: GetStrategyOptionsks sets IsGetDataOver and
                // CalcShowKeyValue sets IsInitCalcIVOver.
                IsInitCalcIVOver = CommonText.CALCULATED_FALSE;
                IsGetDataOver = CommonText.CALCULATED_FALSE;
                ShowPramFlag = false;
                // Replaces the empty list assigned above with the helper's palette.
                ColorList = SELLAFENCommonHelper.InitAllColors();
                CalcBaseData = new GetBaseData();
                Init();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OptionVolatilityVertebralRegion.Init()："));
            }
        }
        #endregion

        /// <summary>
        /// Order matters. GetOptionClass sets CurOptionClass, which later steps use.
        /// SubjectAndSubjectMarketDictInit creates the InitOptionData buckets that
        /// OptionQuotationListInit fills. InitParams runs before HisDynamicInit copies names,
        /// colours and checks. MinStartDateTimeDictInit runs before GetSubjectCode uses it as a
        /// fetch start. OptionExpirationInit runs before CalcShowKeyValueAsync reads
        /// OptionExpirations. OneInit runs before OnExpirationChanged draws.
        /// </summary>
        public void Init()
        {
            MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            // GetOptionClass filters classes by this first market type.
            MarketType = MarketTypeList.FirstOrDefault();
            OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
            //获取期权类型对应的市场字典
            SubjectMarketDictBycommon();
            //获取所有的标的合约
            AllSublectCodes = SELLAFENOptionHelper.Instance.GetAllSublectCodes();
            //获取所有期权合约
            ProductOptionList = SELLAFENOptionHelper.Instance.InitProductOptionList();
            if (ProductOptionList == null || ProductOptionList.Count == 0)
            {
                throw new Exception("请确认合约接口已经成功返回数据！");
            }
            // Also sets CurOptionClass to the first class of that market type, or null when there
            // is none.
            OptionClasss = GetOptionClass();

            //获取到标的合约代码与所在市场
            SubjectAndSubjectMarketDictInit();

            InitParams();

            HisDynamicInit();

            OptionQuotationListInit();

            //获取合约编码最小的期权合约时间
            MinStartDateTimeDictInit();

            //异步获取期权日K线行情
            InitIvCalAsync();

            //获取标的代码
            GetSubjectCode();

            //获取到期月
            OptionExpirationInit();
            // Queued now, it waits on asyncLock if InitIvCal holds it; whichever takes the lock
            // first runs first.
            CalcShowKeyValueAsync();

            OneInit();
            OnExpirationChanged();

        }


        /// <summary>
        /// Each get returns a new RelayCommand; the handlers catch their own exceptions and either
        /// show them or log them.
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get
            {
                return new RelayCommand(MarketTypeSelectedAction);
            }
        }
        public ICommand SelectLineCommand
        {
            get
            {
                return new RelayCommand(SelectLineAction);
            }
        }
        public ICommand OptionClassSelectedCommand
        {
            get
            {
                return new RelayCommand(OptionClassSelectedAction);
            }
        }
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get
            {
                return new RelayCommand(OptionExpirationSelectAction);
            }
        }
        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(RefreshTimeAction);
            }
        }
        public ICommand ExportCommand
        {
            get
            {
                return new RelayCommand(ExportAction);
            }
        }
        /// <summary>
        /// Refilters the classes and resets CurOptionClass. Neither expirations nor the chart are
        /// rebuilt here.
        /// </summary>
        public void OnMarketTypeSelected()
        {
            GetOptionClasss();
        }
        public void OnOptionClassSelected()
        {
            if (CurOptionClass != null)
            {
                // Cleared right away so the list is empty until OptionExpirationInit assigns a new
                // sorted collection.
                OptionExpirations.Clear();
                // 初始化期权到期日
                OptionExpirationInit();
                // A recalculation starts only when the previous IV pass has finished; while one is
                // still running, no second task is queued.
                if (IsInitCalcIVOver == CommonText.CALCULATED_TRUE)
                {
                    IsInitCalcIVOver = CommonText.CALCULATED_FALSE;
                    // Makes OnChartChecked redraw once when the new ShowKeyValue entries are
                    // ready.
                    IsFirstCheck = true;
                    Task.Factory.StartNew(RecalcOptionClassData);
                }
                // Draws now with whatever ShowKeyValue already holds; the expiry overlay is
                // skipped while IsInitOver or IsInitCalcIVOver shows work in progress.
                OnExpirationChanged();
            }
        }
        /// <summary>
        /// 重新计算当前期权类型的标的K线、行权价组合与插值数据
        /// </summary>
        private void RecalcOptionClassData()
        {
            try
            {
                // Holds the lock across both steps, so KeyValues for the new class is complete
                // before any CalcShowKeyValue can read it.
                lock (asyncLock)
                {
                    LoadSubjectKLines();
                    // GetStrategyOptionsks adds only keys that are absent; entries built for
                    // earlier classes stay in KeyValues.
                    GetStrategyOptionsks();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
            // Called after the lock is released. CalcShowKeyValue takes the lock itself, and its
            // finally sets IsInitCalcIVOver back to true even if loading failed.
            CalcShowKeyValue();
        }
        /// <summary>
        /// 更新查询日期
        /// </summary>
        private void RefreshDate()
        {
            if (StartDateTime > EndDateTime)
            {
                MessageBox.Show("开始时间大于结束时间！");
                return;
            }
            if (StartDateTime > DateTime.Now.AddDays(-1) || EndDateTime > DateTime.Now.AddDays(-1))
            {
                MessageBox.Show("当前时间无法获取该段数据！");
                return;
            }
            // Compares whole days: an end 363 days after the start is rejected, while 364 days is
            // accepted.
            if (EndDateTime.Subtract(StartDateTime).Days < 364)
            {
                MessageBox.Show("无法获取当前时间段数据，最少需要365个自然日！");
                return;
            }
            // Only the band part is recomputed over the new range; option K-lines and KeyValues
            // come from the startup fetch and are not fetched again here.
            OnExpirationChanged();
        }
        /// <summary>
        /// 导出数据另存为。
        /// </summary>
        private void SaveAsAction()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "(*.csv)|*.csv|(*.txt)|*.txt";

            // ShowDialog returns a nullable bool; cancel or close gives false or null, and nothing
            // is written.
            bool? dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == true)
            {
                string filename = saveFileDialog.FileName;
                ExportCalculatedData(filename);
            }
        }
        /// <summary>
        /// 导出计算后的结果数据
        /// </summary>
        /// <param name="filename"></param>
        void ExportCalculatedData(string filename)
        {
            try
            {
                var file = new System.IO.FileInfo(filename);
                if (!file.Directory.Exists)
                {
                    // Creates the parent directory if it does not exist; FileMode.Create below
                    // overwrites an existing file.
                    file.Directory.Create();
                }
                using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, Encoding.UTF8))
                    {

                        writer.WriteLine("横轴为期限（自然日），纵轴为年化波动率（%）。");
                        string headLine = string.Format("{0},{1},{2},{3},{4},{5}", MaxValueName, MinValueName, AVGValueName, FirstQuartileName, ThirdQuartileName, MedianName);
                        writer.WriteLine(headLine);
                        // Six band series; expiry series start at this index.
                        int max = ColorValuesList.Count;
                        int minCount = 0;
                        // OnExpirationChanged adds a point to all six band series together for
                        // each window, so this count is the shared length: one row per window that
                        // had any volatility values.
                        for (int i = 0; i < max; i++)
                        {
                            minCount = Math.Max(minCount, (VolatilityCone.Series[i] as LineSeries).Points.Count);
                        }
                        for (int i = 0; i < minCount; i++)
                        {
                            List<DataPoint> maxPoints = (VolatilityCone.Series[0] as LineSeries).Points;
                            List<DataPoint> minPoints = (VolatilityCone.Series[1] as LineSeries).Points;
                            List<DataPoint> avgPoints = (VolatilityCone.Series[2] as LineSeries).Points;
                            List<DataPoint> firstQuartilePoints = (VolatilityCone.Series[3] as LineSeries).Points;
                            List<DataPoint> thirdQuartilePoints = (VolatilityCone.Series[4] as LineSeries).Points;
                            List<DataPoint> medianPoints = (VolatilityCone.Series[5] as LineSeries).Points;
                            string line = string.Format("{0},{1},{2},{3},{4},{5}",
                                GetSingleData(0, maxPoints[i].Y), GetSingleData(1, minPoints[i].Y), GetSingleData(2, avgPoints[i].Y), GetSingleData(3, firstQuartilePoints[i].Y), GetSingleData(4, thirdQuartilePoints[i].Y), GetSingleData(5, medianPoints[i].Y));
                            writer.WriteLine(line);
                        }
                        writer.WriteLine();
                        writer.WriteLine("横轴为期限（自然日），纵轴为年化波动率（%）。");
                        // Index max moves one series per month in OptionExpirations, whether or
                        // not that month is selected, which matches the one-series-per-month
                        // layout of the first-market-type branch.
                        foreach (var month in OptionExpirations)
                        {
                            if (CurOptionExpirations.Contains(month))
                            {
                                string monthy = month.Month;
                                writer.WriteLine(monthy);

                                string countValueM = "";
                                string doubleValueM = "";
                                foreach (var item in (VolatilityCone.Series[max] as LineSeries).Points)
                                {
                                    // Writes two rows per selected month: the X values (days to
                                    // expiry) and then the Y values, each row starting with a
                                    // comma.
                                    countValueM += "," + item.X;
                                    doubleValueM += "," + item.Y;
                                }
                                writer.WriteLine(countValueM);
                                writer.WriteLine(doubleValueM);
                            }
                            max++;
                        }
                    }
                }
                // The success message and the IOException message use the same text template; only
                // the caption and icon differ. Any other exception is only logged.
                MessageBox.Show(string.Format(CommonText.EXCEL_TEMPLATE_1, filename),
                        CommonText.GENERATE_REPORT_RESULT, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show(string.Format(CommonText.EXCEL_TEMPLATE_1, filename),
                        CommonText.GENERATE_REPORT, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }
        string GetSingleData(int index, double value)
        {
            // Blanks hidden band series; index is the series position, 0 to 5.
            if (!(VolatilityCone.Series[index] as LineSeries).IsVisible)
            {
                return "";
            }
            return value.ToString();
        }
        /// <summary>
        /// 折线图线条显示
        /// </summary>
        public void OnChartChecked()
        {
            // Does nothing until OneInit has created the model.
            if (VolatilityCone != null)
            {
                // OnExpirationChanged adds band points under the same SyncRoot lock. Monitor is
                // re-entrant, so the nested OnExpirationChanged call below does not block.
                lock (VolatilityCone.SyncRoot)
                {
                    #region Lines
                    (VolatilityCone.Series[0] as LineSeries).IsVisible = this.MaxValueChecked;
                    (VolatilityCone.Series[1] as LineSeries).IsVisible = this.MinValueChecked;
                    (VolatilityCone.Series[2] as LineSeries).IsVisible = this.AVGValueChecked;
                    (VolatilityCone.Series[3] as LineSeries).IsVisible = this.FirstQuartileChecked;
                    (VolatilityCone.Series[4] as LineSeries).IsVisible = this.ThirdQuartileChecked;
                    (VolatilityCone.Series[5] as LineSeries).IsVisible = this.MedianChecked;
                    #endregion
                    if (IsInitCalcIVOver == CommonText.CALCULATED_TRUE && IsFirstCheck)
                    {
                        // Cleared before the call because OnExpirationChanged ends by calling
                        // OnChartChecked; otherwise that nested call would take this branch again.
                        IsFirstCheck = false;
                        OnExpirationChanged();
                    }

                    bool notAddFlag = true;

                    // When K-line data never arrived and expiries are selected, this shows a
                    // message and returns. The return also skips InvalidatePlot, leaving the
                    // expiry lines as they were.
                    if (IsGetDataOver == CommonText.CALCULATED_FALSE && CurOptionExpirations.Count > 0)
                    {
                        notAddFlag = false;
                        MessageBox.Show("当前合约未能成功拿取历史行情，无法绘制期限结构隐含波动率峰顶图！");
                    }

                    if (notAddFlag)
                    {
                        // While the IV pass is still running, it only shows a notice and goes on
                        // to apply the expiry visibility.
                        if (IsInitCalcIVOver == CommonText.CALCULATED_FALSE && CurOptionExpirations.Count > 0)
                        {
                            MessageBox.Show("期限结构隐含波动率峰顶图数据正在初始化，请耐心等待");
                        }
                    }
                    else
                    {
                        return;
                    }
                    try
                    {
                        // Series index runs from 6 up, one per OptionExpirations entry; a selected
                        // month becomes visible. An index past the last series throws, and the
                        // empty catch leaves the remaining months unchanged.
                        int max = ColorValuesList.Count;
                        foreach (var month in this.OptionExpirations)
                        {
                            if (CurOptionExpirations.Contains(month))
                            {
                                (VolatilityCone.Series[max] as LineSeries).IsVisible = true;
                                max++;
                            }
                            else
                            {
                                (VolatilityCone.Series[max] as LineSeries).IsVisible = false;
                                max++;
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                // Passing true tells OxyPlot to refresh data as well as redraw.
                this.VolatilityCone.InvalidatePlot(true);
            }
        }
        public void ChangeOptionExpiration()
        {
            // Only redraws once the contract list has loaded.
            if (this.ProductOptionList != null)
            {
                OnChartChecked();
            }
        }

        /// <summary>
        /// 获取当前期权类型的期权到期日
        /// </summary>
        private void OptionExpirationInit()
        {
            // Throws KeyNotFoundException if no option carries the class's market code, because
            // only OptionExpirationsDictInit creates these entries.
            var OptionExpiration = OptionExpirationsDict[CurOptionClass.IUVMarketCode];
            foreach (var item in ProductOptionList)
            {
                var temItem = OptionExpiration.Where(o => o.ExpireDate == item.ExpireDate).FirstOrDefault();
                // Adds expiries of this market absent from the shared collection, so the
                // dictionary's list grows in place.
                if (temItem == null && item.MarketCode == CurOptionClass.IUVMarketCode)
                {
                    SELLAFENOptionExpiration optionExpiration = new SELLAFENOptionExpiration();
                    optionExpiration.ExpireDate = item.ExpireDate;
                    // Takes four characters starting at index 2 of the number's text; for an
                    // eight-digit yyyyMMdd value that is yyMM. Text shorter than six characters
                    // throws.
                    optionExpiration.Month = item.ExpireDate.ToString().Substring(2, 4);
                    OptionExpiration.Add(optionExpiration);
                }
            }
            // Sorting on the yyMM string puts expiries in calendar order, provided they fall
            // within one century.
            this.OptionExpirations = new ObservableCollection<SELLAFENOptionExpiration>(OptionExpiration.OrderBy(o => o.Month).ToList());
        }

        /// <summary>
        /// 获取期权类型对应的市场字典
        /// </summary>
        private void SubjectMarketDictBycommon()
        {
            // Rebuilds the map from OptionClassInfos; Add throws on a duplicate key.
            keyValuePairs.Clear();
            foreach (var item in OptionClassInfos)
            {
                // For these three underlying codes the class Name is appended, which keeps keys
                // distinct when several classes share one of these codes.
                if (item.UnderlyingCode == "hs300" || item.UnderlyingCode == "sz50" || item.UnderlyingCode == "zz500")
                {
                    keyValuePairs.Add(item.UnderlyingCode + item.Name, item.IUVMarketCode);
                }
                else
                {
                    keyValuePairs.Add(item.UnderlyingCode, item.IUVMarketCode);
                }
            }
        }

        private void SubjectAndSubjectMarketDictInit()
        {
            // The first market seen for a ProdCode is kept. Each subject gets an empty
            // InitOptionData bucket, and these buckets decide which markets
            // OptionQuotationListInit accepts.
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
        /// 筛选期权类型
        /// </summary>
        void GetOptionClasss()
        {
            // If no class has the chosen market type, CurOptionClass becomes null, and later uses
            // of its Name throw.
            this.OptionClasss = AllOptionClasss.Where(a => a.MarketType == MarketType.Value).ToList();
            this.CurOptionClass = this.OptionClasss.FirstOrDefault();
        }
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            // Every class goes into AllOptionClasss; only those matching the current market type
            // are returned.
            var list = new List<HSQCOTOptionClass>();
            foreach (var item in OptionClassInfos)
            {
                var op = new HSQCOTOptionClass(item);
                if (item.MarketType == MarketType.Value)
                {
                    list.Add(op);
                }
                AllOptionClasss.Add(op);
            }
            // Side effect: selects the first class of the current market type.
            this.CurOptionClass = list.FirstOrDefault();
            return list;
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        void OneInit()
        {
            // Axes[0] is the bottom axis and Axes[1] the left one; SetNumberAxis sets Axes[1] by
            // index. Zoom and pan are off on both.
            this.VolatilityCone = new PlotModel();

            VolatilityCone.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = OxyPlot.Axes.TickStyle.None
            });

            // the vertical axis is a value axis, based on double numbers
            VolatilityCone.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = OxyPlot.Axes.TickStyle.None
            });
            this.VolatilityCone.PlotAreaBackground = OxyColor.Parse("#1F2021");
            this.VolatilityCone.PlotAreaBorderColor = OxyColor.Parse("#505153");
            this.VolatilityCone.TextColor = OxyColor.Parse(Colors.White.ToString());
            this.VolatilityCone.Background = OxyColor.Parse("#1F2021");
            this.VolatilityCone.TitleColor = OxyColor.Parse(Colors.White.ToString());
        }
        /// <summary>
        /// 期权到期日切换
        /// </summary>
        public void OnExpirationChanged()
        {
            // Starting from these infinities, the first window with values replaces both bounds.
            this.MaxY = double.NegativeInfinity;
            this.MinY = double.PositiveInfinity;

            //当前标的 获得标的 交易日期 获得交易日期的K线
            IList<KLineInfo> kLineInfoList;
            try
            {
                // Dates are passed as yyyyMMdd numbers. An absent class name makes the indexer
                // throw: the chart is reset to an empty model and the exception goes to the
                // caller.
                kLineInfoList = CalcBaseData.GetAllSubjectKLine(long.Parse(StartDateTime.ToString("yyyyMMdd")), long.Parse(EndDateTime.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
            }
            catch (Exception exe)
            {
                this.VolatilityCone = new PlotModel();
                throw exe;
            }

            // Window lengths for the volatility calculation; each is also the X coordinate of that
            // window's band points.
            int[] countValues =
                        new int[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 110, 120, 140, 160, 180, 200, 270 };

            // With fewer than 10 bars, no window can be computed, so this returns and the previous
            // chart stays as it is.
            if (kLineInfoList == null || kLineInfoList.Count < countValues[0])
            {
                return;
            }

            try
            {
                // Rebuilds the six band series in ColorValuesList order. Colour follows
                // ColorValue.IsChecked, grey when false, while visibility comes later from the
                // Checked properties in OnChartChecked.
                if (VolatilityCone.Series.Count() != 0)
                {
                    VolatilityCone.Series.Clear();
                }
                int colorCount = 0;
                foreach (var colorValue in ColorValuesList)
                {
                    VolatilityCone.Series.Add(new LineSeries
                    {
                        Title = colorValue.Name,
                        MarkerType = OxyPlot.MarkerType.Diamond,
                        LineStyle = OxyPlot.LineStyle.Solid,
                        StrokeThickness = 1.5,
                        CanTrackerInterpolatePoints = false
                    });
                    if (colorValue.IsChecked)
                    {
                        (VolatilityCone.Series[colorCount] as LineSeries).Color = OxyColor.FromRgb(colorValue.Color.R, colorValue.Color.G, colorValue.Color.B);
                        (VolatilityCone.Series[colorCount] as LineSeries).MarkerStroke = OxyColor.FromRgb(colorValue.Color.R, colorValue.Color.G, colorValue.Color.B);
                    }
                    else
                    {
                        (VolatilityCone.Series[colorCount] as LineSeries).Color = OxyColor.FromRgb(Colors.DimGray.R, Colors.DimGray.G, Colors.DimGray.B);
                        (VolatilityCone.Series[colorCount] as LineSeries).MarkerStroke = OxyColor.FromRgb(Colors.DimGray.R, Colors.DimGray.G, Colors.DimGray.B);
                    }
                    colorCount++;
                }
            }
            catch (Exception)
            {

            }
            try
            {
                // Copies the decimal prices into double lists, keeping the order of the K-lines.
                List<double> openPrices = new List<double>();
                List<double> closePrices = new List<double>();
                List<double> highPrices = new List<double>();
                List<double> lowPrices = new List<double>();
                foreach (var kLine in kLineInfoList)
                {
                    openPrices.Add((double)kLine.OpenPrice);
                    closePrices.Add((double)kLine.ClosePrice);
                    highPrices.Add((double)kLine.HighPrice);
                    lowPrices.Add((double)kLine.LowPrice);
                }

                foreach (int countValue in countValues)
                {
                    // Called with the window length, the parkinson estimator choice and 245; an
                    // empty result skips that window, so its X value is absent from all six bands.
                    var hisVols = RealizedVolCalculator.GetLowFreqHisVol(openPrices, closePrices, highPrices, lowPrices,
                           countValue, LFHVEstimator.parkinson, 245);
                    if (hisVols.Count < 1)
                    {
                        continue;
                    }
                    // Sorts first, then converts each value to a percentage with two decimals.
                    // Rounding keeps the order, so indexes still give ranks: 0.23456 becomes
                    // 23.46.
                    hisVols.Sort();
                    hisVols = hisVols.Select(d => GetRoundData(d)).ToList();
                    // Bands by rank in the sorted list of n values. With n = 10: max is [9], min
                    // is [0], first quartile [(int)2.5] = [2], third quartile [(int)7.5] = [7],
                    // median [10/2] = [5]. The average of the rounded values is rounded again.
                    lock (VolatilityCone.SyncRoot)
                    {
                        (VolatilityCone.Series[0] as LineSeries).Points.Add(new DataPoint(countValue, hisVols[hisVols.Count - 1]));
                        (VolatilityCone.Series[1] as LineSeries).Points.Add(new DataPoint(countValue, hisVols[0]));
                        (VolatilityCone.Series[2] as LineSeries).Points.Add(new DataPoint(countValue, Math.Round(hisVols.Average(), round)));
                        (VolatilityCone.Series[3] as LineSeries).Points.Add(new DataPoint(countValue, hisVols[(int)(hisVols.Count * 0.25)]));
                        (VolatilityCone.Series[4] as LineSeries).Points.Add(new DataPoint(countValue, hisVols[(int)(hisVols.Count * 0.75)]));
                        (VolatilityCone.Series[5] as LineSeries).Points.Add(new DataPoint(countValue, hisVols[hisVols.Count / 2]));
                    }
                    // Because the list is sorted, the last value is the window's maximum and the
                    // first its minimum, so these four checks widen MaxY and MinY to cover every
                    // band point.
                    if (hisVols[hisVols.Count - 1] > MaxY)
                    {
                        MaxY = hisVols[hisVols.Count - 1];
                    }
                    if (hisVols[0] > MaxY)
                    {
                        MaxY = hisVols[0];
                    }
                    if (hisVols[hisVols.Count - 1] < MinY)
                    {
                        MinY = hisVols[hisVols.Count - 1];
                    }
                    if (hisVols[0] < MinY)
                    {
                        MinY = hisVols[0];
                    }
                }
            }
            catch (Exception)
            {

            }

            #region 实时IV

            try
            {
                // Expiry series are appended after the six band series.
                int max = ColorValuesList.Count;
                // The overlay needs both the KeyValues build (IsInitOver) and the interpolation
                // pass (IsInitCalcIVOver) to have finished.
                if (IsInitOver && IsInitCalcIVOver == CommonText.CALCULATED_TRUE)
                {
                    int i = max;
                    if (this.CurOptionClass.MarketType == this.MarketTypeList.FirstOrDefault()?.Value)
                    {
                        try
                        {
                            foreach (var month in OptionExpirations)
                            {
                                // Picks entries whose key text contains both the expiry and the
                                // class name; the exact first-segment check further down narrows
                                // them.
                                var itemCounts = ShowKeyValue.Where(a => a.Key.Contains(month.ExpireDate.ToString()) && a.Key.Contains(this.CurOptionClass.Name)).ToList();
                                // ToList never returns null, so every month gets a series, even an
                                // empty one. That keeps one series per month for OnChartChecked
                                // and the export.
                                if (itemCounts != null)
                                {
                                    VolatilityCone.Series.Add(new LineSeries
                                    {
                                        Title = month.Month + "-累积绘图Vol(%)",
                                        MarkerType = OxyPlot.MarkerType.None,
                                        LineStyle = OxyPlot.LineStyle.Solid,
                                        StrokeThickness = 2,
                                        CanTrackerInterpolatePoints = false
                                    });
                                    (VolatilityCone.Series[i] as LineSeries).Color = OxyColor.FromRgb(ColorList[i - max].R, ColorList[i - max].G, ColorList[i - max].B);
                                    (VolatilityCone.Series[i] as LineSeries).MarkerStroke = OxyColor.FromRgb(ColorList[i - max].R, ColorList[i - max].G, ColorList[i - max].B);
                                    month.IsChecked = true;
                                    // Sorting by Count (days to expiry) makes X increase along the
                                    // line.
                                    var itemCounts1 = itemCounts.OrderBy(a => a.Value.Count).ToList();
                                    foreach (var itemCount in itemCounts1)
                                    {
                                        // Keeps only keys whose expiry segment matches exactly;
                                        // the point is days to expiry against value times 100,
                                        // rounded to two decimals.
                                        if (itemCount.Key.Split('+')[0] == month.ExpireDate.ToString())
                                        {
                                            (VolatilityCone.Series[i] as LineSeries).Points.Add(new DataPoint(itemCount.Value.Count, Math.Round(itemCount.Value.Value * 100, 2)));
                                        }
                                    }
                                }
                                i++;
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
                            // This branch walks only the selected months and adds a series only
                            // when there are entries, so i advances per drawn series, not per
                            // month.
                            foreach (var month in CurOptionExpirations)
                            {

                                var itemCounts = FutureShowKeyValue.Where(a => a.Key.Contains(month.ExpireDate.ToString()) && a.Key.Contains(this.CurOptionClass.Name)).ToList();
                                if (itemCounts != null && itemCounts.Count > 0)
                                {
                                    VolatilityCone.Series.Add(new LineSeries
                                    {
                                        Title = month.ExpireDate.ToString(),
                                        MarkerType = OxyPlot.MarkerType.None,
                                        LineStyle = OxyPlot.LineStyle.Solid,
                                        StrokeThickness = 2,
                                        CanTrackerInterpolatePoints = false
                                    });
                                    (VolatilityCone.Series[i] as LineSeries).Color = OxyColor.FromRgb(ColorList[i - max].R, ColorList[i - max].G, ColorList[i - max].B);
                                    (VolatilityCone.Series[i] as LineSeries).MarkerStroke = OxyColor.FromRgb(ColorList[i - max].R, ColorList[i - max].G, ColorList[i - max].B);
                                    foreach (var itemCount in itemCounts)
                                    {
                                        (VolatilityCone.Series[i] as LineSeries).Points.Add(new DataPoint(itemCount.Value.Count, itemCount.Value.Value * 100));
                                    }
                                    i++;
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                }
            }
            catch (Exception)
            {
            }
            #endregion
            try
            {
                // SetNumberAxis uses the MaxY and MinY gathered above; the legend is rebuilt, and
                // OnChartChecked applies visibility and invalidates the plot.
                SetNumberAxis();
                this.VolatilityCone.Legends.Clear();
                this.VolatilityCone.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal, LegendPlacement = LegendPlacement.Inside, LegendPosition = LegendPosition.TopRight, LegendBackground = OxyColor.FromAColor(50, OxyColors.White), LegendBorder = OxyColors.Black });
                OnChartChecked();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 设置名称
        /// </summary>
        public void SetLinesName()
        {
            // A new list in band order, max, min, average, first quartile, third quartile, median,
            // matching series 0 to 5 and the export header.
            this.Lines = new List<string>();
            this.MaxValueName = CommonText.MAXVALUENAME;
            this.MinValueName = CommonText.MINVALUENAME;
            this.AVGValueName = CommonText.AVGVALUENAME;
            this.FirstQuartileName = CommonText.FIRSTQUARTILENAME;
            this.ThirdQuartileName = CommonText.THIRDQUARTILENAME;
            this.MedianName = CommonText.MEDIANNAME;
            this.Lines.Add(this.MaxValueName);
            this.Lines.Add(this.MinValueName);
            this.Lines.Add(this.AVGValueName);
            this.Lines.Add(this.FirstQuartileName);
            this.Lines.Add(this.ThirdQuartileName);
            this.Lines.Add(this.MedianName);
        }
        public void InitChecks()
        {
            // Every band starts visible.
            this.MaxValueChecked = true;
            this.MinValueChecked = true;
            this.AVGValueChecked = true;
            this.FirstQuartileChecked = true;
            this.ThirdQuartileChecked = true;
            this.MedianChecked = true;
        }
        public void InitColors()
        {
            // Default band colours in series order.
            this.MaxValueColor = Colors.Yellow;
            this.MinValueColor = Colors.Red;
            this.AVGValueColor = Colors.Green;
            this.FirstQuartileColor = Colors.Purple;
            this.ThirdQuartileColor = Colors.Orange;
            this.MedianColor = Colors.Wheat;
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        public void InitParams()
        {

            // All three run before HisDynamicInit, which copies the checks, colours and names into
            // ColorValuesList.
            InitChecks();
            InitColors();
            SetLinesName();
        }
        /// <summary>
        /// 设置纵坐标
        /// </summary>
        private void SetNumberAxis()
        {
            // A zero range gets a fixed band around the value. Both at 0 gives -0.01 to 0.01 with
            // step 0.01. Both at 30 gives a step of max(0.01, 30) = 30, so 0 to 60.
            if (MaxY == MinY)
            {
                if (MaxY == 0)
                {
                    VolatilityCone.Axes[1].MajorStep = tickError;
                    VolatilityCone.Axes[1].Maximum = tickError;
                    VolatilityCone.Axes[1].Minimum = -tickError;
                }
                else
                {
                    VolatilityCone.Axes[1].MajorStep = Math.Max(tickError, Math.Abs(MaxY));
                    VolatilityCone.Axes[1].Maximum = MaxY + VolatilityCone.Axes[1].MajorStep;
                    VolatilityCone.Axes[1].Minimum = MaxY - VolatilityCone.Axes[1].MajorStep;
                }
            }
            else
            {
                // Example: MaxY 40, MinY 20 gives a step of 20 / 4 = 5, so max(45, 40.01) = 45 and
                // min(15, 19.99) = 15. A range of 0.01 gives 0.0025, which rounds to 0; the step
                // then falls back to 0.01.
                var tick = Math.Round(Math.Abs(MaxY - MinY) / ticks, round, MidpointRounding.AwayFromZero);
                if (tick <= 0)
                {
                    VolatilityCone.Axes[1].MajorStep = tickError;
                }
                else
                {
                    VolatilityCone.Axes[1].MajorStep = tick;
                }
                VolatilityCone.Axes[1].Maximum = Math.Max(MaxY + VolatilityCone.Axes[1].MajorStep, MaxY + tickError);
                VolatilityCone.Axes[1].Minimum = Math.Min(MinY - VolatilityCone.Axes[1].MajorStep, MinY - tickError);
            }

        }
        /// <summary>
        /// 获取标的
        /// </summary>
        public void GetSubjectCode()
        {
            // Appends to SubjectCodeList, so this relies on being called once.
            foreach (var snapshot in AllSublectCodes)
            {
                HSQCOTSubjectCode subjectCode = new HSQCOTSubjectCode()
                {
                    SubjectName = snapshot.Name,
                    SubjectCode = snapshot.ProdCode,
                    MarketCode = snapshot.MarketCode
                };
                SubjectCodeList.Add(subjectCode);
            }
            try
            {
                // Load errors are swallowed; a subject whose fetch failed is simply absent from
                // calcSoKLineDict.
                LoadSubjectKLines();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Fetches the daily K-lines of the subjects that have none yet. The "market+subject" form
        /// matches the MinStartDateTimeDict keys. Only subjects in the current class's underlying
        /// market are fetched (as the term structure matches them), and a subject keeps the first
        /// list fetched for it.
        /// </summary>
        private void LoadSubjectKLines()
        {
            // Snapshots the subjects to load with ToList, taking only codes of the class's
            // underlying market that have no K-lines yet.
            foreach (var subjectCode in SubjectCodeList.Where(s => s.MarketCode == this.CurOptionClass.UnderlyingMarketCode && !calcSoKLineDict.ContainsKey(s.SubjectCode)).ToList())
            {
                string marketCode = subjectCode.MarketCode + "+" + subjectCode.SubjectCode;
                // GetDayKlineInfoList lowers this from matching MinStartDateTimeDict keys; if
                // nothing matches, long.MaxValue is passed as the start.
                long MinstartDateTime = long.MaxValue;
                calcSoKLineDict.TryAdd(subjectCode.SubjectCode, GetDayKlineInfoList(subjectCode, marketCode, ref MinstartDateTime));
            }
        }
        /// <summary>
        /// 初始化期权行权价
        /// </summary>
        void OptionQuotationListInit()
        {
            // Options of the three listed MICs are grouped by EndTradeDate under the market from
            // the helper, so each bucket holds one expiry, and so are options listed in their
            // underlying's market, under that market. Other options are grouped by Underlying
            // under the first keyValuePairs key mapped to their market code. An option whose
            // derived key is not already in InitOptionData is dropped.
            var initOption = InitOptionData;
            // Each option also registers its expiry under its market code, and the first market
            // seen per underlying in SubjectAndOptionMarketDict.
            foreach (var item in ProductOptionList)
            {
                OptionExpirationsDictInit(item);
                //获取所有市场
                if (!SubjectAndOptionMarketDict.Keys.Contains(item.Underlying))
                {
                    SubjectAndOptionMarketDict.Add(item.Underlying, item.MarketCode);
                }
                string market = null;
                // An option listed in its underlying's market (the platform's quote source names
                // both by MIC) goes under that market by expiry, as the three MICs' options do.
                bool listedWithUnderlying = SubjectAndSubjectMarketDict.TryGetValue(item.Underlying ?? "", out market) && market == item.MarketCode;
                if (item.Mic == "XSHG_OPT" || item.Mic == "XSGE_OPT" || item.Mic == "XDCE_OPT")
                {
                    market = IUVMarketHelper.IUVInterchangeMarket(item.Mic);
                }
                else if (!listedWithUnderlying)
                {
                    // The default KeyValuePair has a null Key, so an option whose market code has
                    // no match is dropped by the check below.
                    market = keyValuePairs.FirstOrDefault(q => q.Value == item.MarketCode).Key;
                }

                // The derived key must already be an outer key of InitOptionData; only
                // SubjectAndSubjectMarketDictInit creates those keys.
                if (market != null && initOption.ContainsKey(market))
                {
                    string Key;
                    if (item.Mic == "XSHG_OPT" || item.Mic == "XSGE_OPT" || item.Mic == "XDCE_OPT" || listedWithUnderlying)
                    {

                        // Groups by last trading date, so each of these buckets holds one expiry;
                        // the stored dates are taken as given.
                        Key = item.EndTradeDate.ToString();
                        if (!initOption[market].ContainsKey(Key))
                        {
                            initOption[market].Add(Key, new List<OptionMessage>());
                        }
                        OptionMessage optionMessage = new OptionMessage()
                        {
                            OptionCode = item.ProdCode,
                            MarketCode = market,
                            StartTradeDate = item.StartTradeDate,
                            EndTradeDate = item.EndTradeDate,
                            CallPut = item.CallPut,
                            ExercisePrice = (double)item.ExercisePrice
                        };
                        initOption[market][item.EndTradeDate.ToString()].Add(optionMessage);
                    }
                    else
                    {
                        // Groups by underlying, using ExpireDate as the end date and GetStartDate
                        // for a start date of 0.
                        Key = item.Underlying;
                        if (!initOption[market].ContainsKey(Key))
                        {
                            initOption[market].Add(Key, new List<OptionMessage>());
                        }
                        OptionMessage optionMessage = new OptionMessage()
                        {
                            OptionCode = item.ProdCode,
                            MarketCode = market,
                            StartTradeDate = GetStartDate(item.StartTradeDate),
                            EndTradeDate = item.ExpireDate,
                            CallPut = item.CallPut,
                            ExercisePrice = (double)item.ExercisePrice
                        };
                        initOption[market][Key].Add(optionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// 判断每手数量是否为10的倍数
        /// </summary>
        public bool IsExercisePrice(QuoteSnapshot snapshot)
        {
            // Any lot size divisible by 10 passes, including 0.
            if (snapshot.SharesPerHand % 10 != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 异步获取期权日K线行情
        /// </summary>
        void InitIvCalAsync()
        {
            // Fire and forget; InitIvCal catches and reports its own exceptions.
            Task.Factory.StartNew(InitIvCal);
        }

        /// <summary>
        /// 获取合约开始交易日期，为空时取三年前
        /// </summary>
        int GetStartDate(int startTradeDate)
        {
            // A start date of 0 is replaced by today minus three years, as a yyyyMMdd-style
            // integer computed at call time.
            if (startTradeDate != 0)
            {
                return startTradeDate;
            }
            return (int)DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-3));
        }

        /// <summary>
        /// 获取所有期权到期月
        /// </summary>
        void OptionExpirationsDictInit(QuoteSnapshot item)
        {
            // One expiry collection per option market code, with expiries deduplicated by
            // ExpireDate using a linear search.
            if (!OptionExpirationsDict.Keys.Contains(item.MarketCode))
            {
                OptionExpirationsDict.Add(item.MarketCode, new ObservableCollection<SELLAFENOptionExpiration>());
            }

            var temItem = OptionExpirationsDict[item.MarketCode].Where(o => o.ExpireDate == item.ExpireDate).FirstOrDefault();
            if (temItem == null)
            {
                SELLAFENOptionExpiration optionExpiration = new SELLAFENOptionExpiration();
                optionExpiration.ExpireDate = item.ExpireDate;
                optionExpiration.Month = item.ExpireDate.ToString().Substring(2, 4);
                OptionExpirationsDict[item.MarketCode].Add(optionExpiration);
            }
        }
        /// <summary>
        /// 获取合约编码最小的期权合约时间
        /// </summary>
        void MinStartDateTimeDictInit()
        {
            // Key is "outer+inner". For a bucket of options starting on days a < b < c the value
            // is a. Empty buckets are skipped because Min throws on an empty sequence.
            foreach (var item1 in InitOptionData.Keys)
            {
                var item2 = InitOptionData[item1];
                foreach (var item3 in item2.Keys)
                {
                    var item4 = item2[item3];
                    if (item4.Count == 0)
                    {
                        continue;
                    }
                    var minValue = item4.Min(t => t.StartTradeDate);
                    if (!MinStartDateTimeDict.ContainsKey(item1 + "+" + item3))
                    {
                        MinStartDateTimeDict.Add(item1 + "+" + item3, minValue);
                    }
                }
            }
        }

        void GetStrategyOptionsks()
        {
            // Stays false while the map is built, so OnExpirationChanged skips the expiry overlay
            // meanwhile.
            IsInitOver = false;
            string optionClassName = CurOptionClass.Name;

            // Returning here leaves IsInitOver false and IsGetDataOver unchanged; OnChartChecked
            // reports this when expiries are selected.
            if (!calcSoKLineDict.ContainsKey(optionClassName))
            {
                return;
            }
            // Walks the underlying's trading days from newest to oldest.
            var subjectCodes = calcSoKLineDict[optionClassName].OrderByDescending(a => a.Date);
            // 取到每一天

            foreach (var subjectCode in subjectCodes)
            {
                // Every bucket of the class's subject market is tried for each day; an unknown
                // class name makes the indexer throw, and the caller's catch takes it.
                foreach (var item in InitOptionData[SubjectAndSubjectMarketDict[optionClassName]].Values)
                {
                    if (item.Count == 0)
                    {
                        continue;
                    }
                    foreach (var optionMessage in item)
                    {
                        // Stamps the shared OptionMessage objects with the current day; the clones
                        // below freeze these values for the entries that are stored.
                        optionMessage.DateTime = subjectCode.DateTime;
                    }
                    OptionMessage oakClose = new OptionMessage();
                    OptionMessage falseOakClose = new OptionMessage();
                    OptionMessage lClose = new OptionMessage();
                    OptionMessage falseTClose = new OptionMessage();

                    // Keeps options already listed on that day; an option whose StartTradeDate is
                    // after the day is excluded.
                    var filterItem = item.Where(a => DateTimeHelper.DateTimeToLongDate(a.DateTime) >= a.StartTradeDate).ToList();//过滤获取的合约信息不合常理
                    var orderPriceEInstrumentDIdList = filterItem.OrderBy(o => o.ExercisePrice);
                    var oDescendinglDIdList = filterItem.OrderBy(o => o.ExercisePrice);
                    var tDescendinglDIdList = filterItem.OrderByDescending(o => o.ExercisePrice);
                    // Strikes equal to the close count as upper. With strikes 2.9, 3.0 and 3.1 and
                    // a close of 3.05, the upper call and put are at 3.1 and the lower ones at
                    // 3.0.
                    oakClose = orderPriceEInstrumentDIdList.Where(o => o.CallPut == "C" && o.ExercisePrice >= (double)subjectCode.ClosePrice).FirstOrDefault();
                    falseOakClose = oDescendinglDIdList.Where(o => o.CallPut == "P" && o.ExercisePrice >= (double)subjectCode.ClosePrice).FirstOrDefault();
                    lClose = tDescendinglDIdList.Where(o => o.CallPut == "C" && o.ExercisePrice < (double)subjectCode.ClosePrice).FirstOrDefault();
                    falseTClose = tDescendinglDIdList.Where(o => o.CallPut == "P" && o.ExercisePrice < (double)subjectCode.ClosePrice).FirstOrDefault();

                    // The day is used for this bucket only when all four contracts exist;
                    // otherwise it is skipped.
                    if (oakClose != null && falseOakClose != null && lClose != null && falseTClose != null)
                    {
                        try
                        {
                            OptionMessage O = OptionMessageClone(oakClose);
                            OptionMessage falseO = OptionMessageClone(falseOakClose);
                            OptionMessage T = OptionMessageClone(lClose);
                            OptionMessage falseT = OptionMessageClone(falseTClose);
                            // A day before any chosen option's start breaks out of the bucket
                            // loop, so the remaining buckets are skipped for this day.
                            if ((subjectCode.DateTime - DateTimeHelper.IntToDate(O.StartTradeDate)).Days < 0)
                            {
                                break;
                            }
                            if ((subjectCode.DateTime - DateTimeHelper.IntToDate(falseO.StartTradeDate)).Days < 0)
                            {
                                break;
                            }
                            if ((subjectCode.DateTime - DateTimeHelper.IntToDate(T.StartTradeDate)).Days < 0)
                            {
                                break;
                            }
                            if ((subjectCode.DateTime - DateTimeHelper.IntToDate(falseT.StartTradeDate)).Days < 0)
                            {
                                break;
                            }
                            // Calendar days from the trading day to expiry: an option expiring 30
                            // days later gets Count 30, which becomes the chart's X value.
                            O.Count = (DateTimeHelper.IntToDate(O.EndTradeDate) - subjectCode.DateTime).Days;
                            falseO.Count = (DateTimeHelper.IntToDate(falseO.EndTradeDate) - subjectCode.DateTime).Days;
                            // A mismatch only shows a message box; the pair is still stored.
                            if (O.Count != falseO.Count)
                            {
                                MessageBox.Show("远程合约与近月合约到期日数据不一致");
                            }

                            T.Count = (DateTimeHelper.IntToDate(T.EndTradeDate) - subjectCode.DateTime).Days;
                            falseT.Count = (DateTimeHelper.IntToDate(falseT.EndTradeDate) - subjectCode.DateTime).Days;
                            if (T.Count != falseT.Count)
                            {
                                MessageBox.Show("同行权申购远程合约与近月合约到期日数据不一致");
                            }


                            // The order is what CalcShowKeyValue reads: [0] upper call, [1] upper
                            // put, [2] an entry whose ExercisePrice holds the underlying close,
                            // [3] lower call, [4] lower put.
                            List<OptionMessage> optionMessages = new List<OptionMessage>();
                            optionMessages.Add(O);
                            optionMessages.Add(falseO);

                            OptionMessage timp = new OptionMessage();
                            timp.ExercisePrice = (double)subjectCode.ClosePrice;
                            timp.DateTime = subjectCode.DateTime;
                            optionMessages.Add(timp);

                            optionMessages.Add(T);
                            optionMessages.Add(falseT);

                            // When two buckets give the same key for one day, the first list
                            // stored wins.
                            string key = O.EndTradeDate.ToString() + "+" + optionClassName + "+" + subjectCode.Date;
                            if (!KeyValues.Keys.Contains(key))
                            {
                                KeyValues[key] = optionMessages;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            // Marks the build done, which enables the overlay and silences the no-data message.
            IsInitOver = true;
            IsGetDataOver = CommonText.CALCULATED_TRUE;
        }

        /// <summary>
        /// 异步计算各到期月的平值隐含波动率
        /// </summary>
        private void CalcShowKeyValueAsync()
        {
            // Fire and forget; the method catches errors and sets the done flag in finally.
            Task.Factory.StartNew(CalcShowKeyValue);
        }

        /// <summary>
        /// 按平值两侧合约的收盘价插值计算各到期月的数据
        /// </summary>
        private void CalcShowKeyValue()
        {
            try
            {
                lock (asyncLock)
                {
                    // Only the first market type computes anything; for the others the method goes
                    // straight to the finally block.
                    if (CurOptionClass.MarketType == MarketTypeList.FirstOrDefault()?.Value)
                    {
                        foreach (var month in OptionExpirations)
                        {
                            foreach (var keyValue in KeyValues)
                            {
                                // Splits the key back into expiry, class name and trading day; the
                                // day is then parsed to look up option K-lines.
                                string[] keys = keyValue.Key.Split('+');
                                string endTradeDate = keys[0];
                                string optionClassName = keys[1];
                                string tradeDate = keys[2];
                                if (optionClassName == CurOptionClass.Name)
                                {
                                    if (month.ExpireDate.ToString() == endTradeDate)
                                    {
                                        CountValueMessage countValue = new CountValueMessage();
                                        // Reads the entries by the positions GetStrategyOptionsks
                                        // fixed; index 2 is the underlying close.
                                        OptionMessage upperCall = keyValue.Value.First();
                                        OptionMessage upperPut = keyValue.Value.ElementAt(1);
                                        OptionMessage lowerCall = keyValue.Value.ElementAt(3);
                                        OptionMessage lowerPut = keyValue.Value.LastOrDefault();
                                        try
                                        {
                                            decimal upperCallClose = 0m;
                                            decimal upperPutClose = 0m;
                                            decimal lowerCallClose = 0m;
                                            decimal lowerPutClose = 0m;
                                            int date = int.Parse(tradeDate);
                                            Dictionary<int, KLineInfo> kLines;
                                            // No K-line on that day skips the whole key. An option
                                            // code absent from dataToKLineDict leaves its close at
                                            // 0, and that 0 is used.
                                            if (dataToKLineDict.TryGetValue(upperCall.OptionCode, out kLines))
                                            {
                                                if (kLines.ContainsKey(date))
                                                {
                                                    upperCallClose = kLines[date].ClosePrice;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            if (dataToKLineDict.TryGetValue(upperPut.OptionCode, out kLines))
                                            {
                                                if (kLines.ContainsKey(date))
                                                {
                                                    upperPutClose = kLines[date].ClosePrice;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            if (dataToKLineDict.TryGetValue(lowerCall.OptionCode, out kLines))
                                            {
                                                if (kLines.ContainsKey(date))
                                                {
                                                    lowerCallClose = kLines[date].ClosePrice;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            if (dataToKLineDict.TryGetValue(lowerPut.OptionCode, out kLines))
                                            {
                                                if (kLines.ContainsKey(date))
                                                {
                                                    lowerPutClose = kLines[date].ClosePrice;
                                                }
                                                else
                                                {
                                                    continue;
                                                }
                                            }
                                            // A line through (upper strike, mean of upper call and
                                            // put close) and (lower strike, mean of lower closes),
                                            // read at the underlying close. Upper 3.1 with 0.08,
                                            // lower 3.0 with 0.10 and close 3.05 give a slope of
                                            // -0.2 and a value of 0.09.
                                            double value = LinearInterpolate(upperCall.ExercisePrice, lowerCall.ExercisePrice,
                                                (double)(upperCallClose + upperPutClose) / 2d, (double)(lowerCallClose + lowerPutClose) / 2d,
                                                keyValue.Value.ElementAt(2).ExercisePrice);
                                            countValue.Count = upperCall.Count;
                                            countValue.Date = keys[0];
                                            countValue.Value = value;
                                            countValue.DateTime = upperCall.DateTime;
                                            // An existing key is never overwritten, so a rerun
                                            // adds only new keys.
                                            if (!ShowKeyValue.ContainsKey(keyValue.Key))
                                            {
                                                ShowKeyValue.TryAdd(keyValue.Key, countValue);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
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
                // Runs on success, on failure and for non-first market types alike, then redraws
                // when expiries are selected.
                IsInitCalcIVOver = CommonText.CALCULATED_TRUE;
                ShowPramFlag = true;
                if (CurOptionExpirations.Count > 0)
                {
                    OnChartChecked();
                }
            }
        }

        private void InitIvCal()
        {
            // Held for the whole fetch and build, so CalcShowKeyValue and RecalcOptionClassData
            // wait until KeyValues is ready.
            lock (asyncLock)
            {
                try
                {
                    foreach (var item1 in InitOptionData.Keys)
                    {
                        var market = item1;
                        // Creates an empty entry for each market and each inner key.
                        subjectOptionsks[market] = new ConcurrentDictionary<string, ConcurrentDictionary<string, List<KLineInfo>>>();
                        foreach (var item2 in InitOptionData[market].Keys)
                        {
                            subjectOptionsks[market][item2] = new ConcurrentDictionary<string, List<KLineInfo>>();
                            var items = item2;
                            // Fetches each option's daily K-lines in parallel, from its
                            // StartTradeDate to EndDateTime, with the code prefixed "OPT". A
                            // failure ends the loop with an AggregateException, which skips
                            // GetStrategyOptionsks.
                            Parallel.ForEach(InitOptionData[market][items], item =>
                            {
                                // 获取合约行情
                                var upQueryKlines = IuvContext.QuoteAdapter.GetKLineByRange("OPT" + item.OptionCode, item.MarketCode, item.StartTradeDate,
                                    DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day);
                                var list = upQueryKlines.OrderByDescending(a => a.Date).ToList();
                                // Keyed by trading day; ToDictionary throws on a duplicate date,
                                // and TryAdd keeps the first dictionary when an option code
                                // appears in more than one bucket.
                                dataToKLineDict.TryAdd(item.OptionCode, list.ToDictionary(a => a.Date));
                            }
                            );
                        }
                    }
                    // Runs only after every option fetch has finished.
                    GetStrategyOptionsks();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "InitIvCal()"));
                }
            }
        }

        public OptionMessage OptionMessageClone(OptionMessage optionMessage)
        {
            // Copies these eight members into a new object, so stamping DateTime on the shared
            // original does not change a stored entry.
            return new OptionMessage
            {
                CallPut = optionMessage.CallPut,
                Count = optionMessage.Count,
                EndTradeDate = optionMessage.EndTradeDate,
                ExercisePrice = optionMessage.ExercisePrice,
                OptionCode = optionMessage.OptionCode,
                MarketCode = optionMessage.MarketCode,
                DateTime = optionMessage.DateTime,
                StartTradeDate = optionMessage.StartTradeDate,
            };
        }

        /// <summary>
        /// 获取标的日K线行情
        /// </summary>
        IList<KLineInfo> GetDayKlineInfoList(HSQCOTSubjectCode code, string typeCode, ref long minStartDateTime)
        {
            IList<KLineInfo> kLineInfoList = null;
            // With an exact "market+subject" key, the fetch starts at that bucket's earliest
            // option start.
            if (MinStartDateTimeDict.ContainsKey(typeCode))
            {
                kLineInfoList = IuvContext.QuoteAdapter.GetKLineByRange(code.SubjectCode, code.MarketCode, MinStartDateTimeDict[typeCode],
                    DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day);
            }
            else
            {
                // Otherwise uses the smallest start among keys whose text contains the subject's
                // market code; the ref parameter hands that value back to the caller.
                foreach (var key in MinStartDateTimeDict.Keys.ToList().Where(k => k.Contains(code.MarketCode)).ToList())
                {
                    minStartDateTime = Math.Min(minStartDateTime, MinStartDateTimeDict[key]);
                }
                kLineInfoList = IuvContext.QuoteAdapter.GetKLineByRange(code.SubjectCode, code.MarketCode, minStartDateTime,
                    DateTimeHelper.DateTimeToLongDate(EndDateTime), KLinePeriod.Day);
            }
            return kLineInfoList;
        }

        double LinearInterpolate(double x1, double x2, double y1, double y2, double x)
        {
            // Straight line through (x1, y1) and (x2, y2); equal x values divide by zero and give
            // Infinity or NaN rather than throwing.
            double slope = (y2 - y1) / (x2 - x1);
            return y1 + slope * (x - x1);
        }

        /// <summary>
        /// 波动率转为百分比并保留小数
        /// </summary>
        double GetRoundData(double value)
        {
            // 0.123456 becomes 12.3456, which rounds to 12.35.
            return Math.Round(100d * value, round, MidpointRounding.AwayFromZero);
        }

        void HisDynamicInit()
        {
            // Six entries, Perior 1 to 6, in the order of series 0 to 5; each copies the current
            // name, colour and check.
            ColorValuesList = new List<ColorValue>();
            ColorValue mv = new ColorValue()
            {
                Perior = 1,
                Color = this.MaxValueColor,
                Name = this.MaxValueName,
                IsChecked = this.MaxValueChecked
            };
            ColorValuesList.Add(mv);

            ColorValue miV = new ColorValue()
            {
                Perior = 2,
                Color = this.MinValueColor,
                Name = this.MinValueName,
                IsChecked = this.MinValueChecked
            };
            ColorValuesList.Add(miV);

            ColorValue aV = new ColorValue()
            {
                Perior = 3,
                Color = this.AVGValueColor,
                Name = this.AVGValueName,
                IsChecked = this.AVGValueChecked
            };
            ColorValuesList.Add(aV);

            ColorValue fQ = new ColorValue()
            {
                Perior = 4,
                Color = this.FirstQuartileColor,
                Name = this.FirstQuartileName,
                IsChecked = this.FirstQuartileChecked
            };
            ColorValuesList.Add(fQ);

            ColorValue tQ = new ColorValue()
            {
                Perior = 5,
                Name = this.ThirdQuartileName,
                Color = this.ThirdQuartileColor,
                IsChecked = this.ThirdQuartileChecked
            };
            ColorValuesList.Add(tQ);

            ColorValue med = new ColorValue()
            {
                Perior = 6,
                Color = this.MedianColor,
                Name = this.MedianName,
                IsChecked = this.MedianChecked
            };
            ColorValuesList.Add(med);
        }

        private void MarketTypeSelectedAction()
        {
            try
            {
                // Errors are logged and shown in a message box.
                OnMarketTypeSelected();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "MarketTypeSelectedAction()"));
            }
        }

        private void SelectLineAction()
        {
            try
            {
                OnChartChecked();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "SelectLineAction()"));
            }
        }

        private void OptionClassSelectedAction()
        {
            try
            {
                OnOptionClassSelected();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OptionClassSelectedAction()"));
            }
        }

        private void OptionExpirationSelectAction()
        {
            try
            {
                ChangeOptionExpiration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OptionExpirationSelectAction()"));
            }
        }

        private void RefreshTimeAction()
        {
            try
            {
                // Errors here are only logged, not shown.
                RefreshDate();
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }

        private void ExportAction()
        {
            try
            {
                // Errors here are only logged; ExportCalculatedData reports its own outcome in
                // message boxes.
                SaveAsAction();
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex);
            }
        }
    }
}
