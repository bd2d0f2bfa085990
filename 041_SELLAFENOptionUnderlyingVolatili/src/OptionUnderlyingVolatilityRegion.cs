/*
 * Loads daily bars for the selected underlying and date range, computes realized volatility over
 * eight window lengths, and plots them with an implied-volatility line and the close price. It
 * also draws a bar chart of the gap between implied volatility and one chosen realized window.
 * Init sets defaults, builds the ten-entry ColorValuesList, loads market types and underlyings,
 * then calls OnExpirationChanged. That method rebuilds TempSubjectHistoryVolatility, publishes it
 * as SubjectHistoryVolatility, stores every plotted volatility series in SubjectIndexDict and
 * rebuilds the gap chart through JustVolume. The ten chart series, the ColorValuesList entries and
 * IndexCycle share one positional order: eight realized windows, then implied volatility, then
 * close price. SetTempIsVisible, WriteToCSV and GetPerior all index series by that position, and
 * bars cached in CalcBaseData are reused only while the dates, the underlying and the flag/amflag
 * guards still match.
 */
using SELLAFEN.Common;
using SELLAFEN.OptionBase;
using SELLAFEN.CalculateModule;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Helpers;
using IUV.Common.Models;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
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
using System.Windows.Threading;

namespace SELLAFEN.OptionUnderlyingVolatility
{
    /// <summary>
    /// 标的历史波动率Model
    /// </summary>
    public class OptionUnderlyingVolatilityRegion : Region
    {
        /// <summary>
        /// RealizedVolatility五日名称
        /// </summary>
        public string RealizedVolFiveName
        {
            // Each Name property holds the title of one chart series. SetLinesName fills them and
            // InitColorValuesList copies them into ColorValuesList, where they become LineSeries
            // titles in OnExpirationChanged.
            get
            {
                return GetValue<string>(() => RealizedVolFiveName);
            }
            set
            {
                SetValue<string>(() => RealizedVolFiveName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility十日名称
        /// </summary>
        public string RealizedVolTenName
        {
            get
            {
                return GetValue<string>(() => RealizedVolTenName);
            }
            set
            {
                SetValue<string>(() => RealizedVolTenName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二十日名称
        /// </summary>
        public string RealizedVolTwentyName
        {
            get
            {
                return GetValue<string>(() => RealizedVolTwentyName);
            }
            set
            {
                SetValue<string>(() => RealizedVolTwentyName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility四五日名称
        /// </summary>
        public string RealizedVolFortyFiveName
        {
            get
            {
                return GetValue<string>(() => RealizedVolFortyFiveName);
            }
            set
            {
                SetValue<string>(() => RealizedVolFortyFiveName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility九十日名称
        /// </summary>
        public string RealizedVolNintyName
        {
            get
            {
                return GetValue<string>(() => RealizedVolNintyName);
            }
            set
            {
                SetValue<string>(() => RealizedVolNintyName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility一百二十日名称
        /// </summary>
        public string RealizedVolOneTwentyName
        {
            get
            {
                return GetValue<string>(() => RealizedVolOneTwentyName);
            }
            set
            {
                SetValue<string>(() => RealizedVolOneTwentyName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二百五十日名称
        /// </summary>
        public string RealizedVolTwoTwentyFiveName
        {
            get
            {
                return GetValue<string>(() => RealizedVolTwoTwentyFiveName);
            }
            set
            {
                SetValue<string>(() => RealizedVolTwoTwentyFiveName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility三百日名称
        /// </summary>
        public string RealizedVolThreeHundredName
        {
            get
            {
                return GetValue<string>(() => RealizedVolThreeHundredName);
            }
            set
            {
                SetValue<string>(() => RealizedVolThreeHundredName, value);
            }
        }
        /// <summary>
        /// 标的隐含波动率名称
        /// </summary>
        public string ImpliedVolatilityName
        {
            get
            {
                // Besides titling the series, this value is the SubjectIndexDict key under which
                // OnExpirationChanged stores the implied-volatility list and from which GetSperate
                // reads it. It must therefore stay the same between a redraw and the next
                // JustVolume call.
                return GetValue<string>(() => ImpliedVolatilityName);
            }
            set
            {
                SetValue<string>(() => ImpliedVolatilityName, value);
            }
        }
        /// <summary>
        /// 标的收盘价名称
        /// </summary>
        public string ClosePriceName
        {
            get
            {
                return GetValue<string>(() => ClosePriceName);
            }
            set
            {
                SetValue<string>(() => ClosePriceName, value);
            }
        }
        /// <summary>
        /// RealizedVolatility五日是否被选中
        /// </summary>
        public bool RealizedVolFiveChecked
        {
            // The Checked properties decide which lines show. OnChartChecked copies them into
            // ColorValue.IsChecked through GetChecked, which picks the colour. SetTempIsVisible
            // maps them to series visibility by position, and hidden series leave empty cells in
            // the CSV export.
            get
            {
                return GetValue<bool>(() => RealizedVolFiveChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolFiveChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility十日是否被选中
        /// </summary>
        public bool RealizedVolTenChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolTenChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolTenChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二十日是否被选中
        /// </summary>
        public bool RealizedVolTwentyChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolTwentyChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolTwentyChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility四五日是否被选中
        /// </summary>
        public bool RealizedVolFortyFiveChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolFortyFiveChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolFortyFiveChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility九十日是否被选中
        /// </summary>
        public bool RealizedVolNintyChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolNintyChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolNintyChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility一百二十日是否被选中
        /// </summary>
        public bool RealizedVolOneTwentyChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolOneTwentyChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolOneTwentyChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二百五十日是否被选中
        /// </summary>
        public bool RealizedVolTwoTwentyFiveChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolTwoTwentyFiveChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolTwoTwentyFiveChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility三百日是否被选中
        /// </summary>
        public bool RealizedVolThreeHundredChecked
        {
            get
            {
                return GetValue<bool>(() => RealizedVolThreeHundredChecked);
            }
            set
            {
                SetValue<bool>(() => RealizedVolThreeHundredChecked, value);
            }
        }
        /// <summary>
        /// 标的隐含波动率是否被选中
        /// </summary>
        public bool ImpliedVolatilityChecked
        {
            get
            {
                return GetValue<bool>(() => ImpliedVolatilityChecked);
            }
            set
            {
                SetValue<bool>(() => ImpliedVolatilityChecked, value);
            }
        }
        /// <summary>
        /// 标的收盘价是否被选中
        /// </summary>
        public bool ClosePriceChecked
        {
            get
            {
                return GetValue<bool>(() => ClosePriceChecked);
            }
            set
            {
                SetValue<bool>(() => ClosePriceChecked, value);
            }
        }
        /// <summary>
        /// RealizedVolatility五日颜色
        /// </summary>
        public Color RealizedVolFiveColor
        {
            // Colours reach the chart only through ColorValuesList, which InitColorValuesList
            // fills once from Init. Setting a Color property afterwards does not change the series
            // colours, because OnExpirationChanged reads item.Color from the list.
            get
            {
                return GetValue<Color>(() => RealizedVolFiveColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolFiveColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility十日颜色
        /// </summary>
        public Color RealizedVolTenColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolTenColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolTenColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二十日颜色
        /// </summary>
        public Color RealizedVolTwentyColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolTwentyColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolTwentyColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility四五日颜色
        /// </summary>
        public Color RealizedVolFortyFiveColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolFortyFiveColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolFortyFiveColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility九十日颜色
        /// </summary>
        public Color RealizedVolNintyColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolNintyColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolNintyColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility一百二十日颜色
        /// </summary>
        public Color RealizedVolOneTwentyColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolOneTwentyColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolOneTwentyColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility二百五十日颜色
        /// </summary>
        public Color RealizedVolTwoTwentyFiveColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolTwoTwentyFiveColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolTwoTwentyFiveColor, value);
            }
        }
        /// <summary>
        /// RealizedVolatility三百日颜色
        /// </summary>
        public Color RealizedVolThreeHundredColor
        {
            get
            {
                return GetValue<Color>(() => RealizedVolThreeHundredColor);
            }
            set
            {
                SetValue<Color>(() => RealizedVolThreeHundredColor, value);
            }
        }
        /// <summary>
        /// 标的隐含波动率颜色
        /// </summary>
        public Color ImpliedVolatilityColor
        {
            get
            {
                return GetValue<Color>(() => ImpliedVolatilityColor);
            }
            set
            {
                SetValue<Color>(() => ImpliedVolatilityColor, value);
            }
        }
        /// <summary>
        /// 标的收盘价颜色
        /// </summary>
        public Color ClosePriceColor
        {
            get
            {
                return GetValue<Color>(() => ClosePriceColor);
            }
            set
            {
                SetValue<Color>(() => ClosePriceColor, value);
            }
        }
        /// <summary>
        /// 曲线名称（左右坐标轴）
        /// </summary>
        public List<string> Lines
        {
            // Lines is created as an empty list by SetLinesName. OnExpirationChanged calls Clear
            // on it, so SetLinesName (through Init) must run before the first redraw.
            get
            {
                return GetValue<List<string>>(() => Lines);
            }
            private set
            {
                SetValue<List<string>>(() => Lines, value);
            }
        }
        /// <summary>
        /// 阶段开始时间
        /// </summary>
        public DateTime StartDate
        {
            // StartDate and EndDate bound the bars requested from CalcBaseData. Each is formatted
            // as yyyyMMdd and parsed to a long for the request. CheckDate enforces their order,
            // the 30-day minimum span and the latest allowed date.
            get
            {
                return GetValue<DateTime>(() => StartDate);
            }
            set
            {
                SetValue<DateTime>(() => StartDate, value);
            }
        }
        /// <summary>
        /// 阶段结束时间
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return GetValue<DateTime>(() => EndDate);
            }
            set
            {
                SetValue<DateTime>(() => EndDate, value);
            }
        }
        /// <summary>
        /// 波动率的计算方法
        /// </summary>
        public LFHVEstimator CalcType
        {
            // Passed unchanged to RealizedVolCalculator.GetLowFreqHisVol for every window. The
            // constructor defaults it to CloseToClose, and a change takes effect only on the next
            // OnExpirationChanged.
            get
            {
                return GetValue<LFHVEstimator>(() => CalcType);
            }
            set
            {
                SetValue<LFHVEstimator>(() => CalcType, value);
            }
        }
        /// <summary>
        /// 标的历史波动率
        /// </summary>
        public PlotModel SubjectHistoryVolatility
        {
            get
            {
                return GetValue<PlotModel>(() => SubjectHistoryVolatility);
            }
            private set
            {
                SetValue<PlotModel>(() => SubjectHistoryVolatility, value);
            }
        }

        /// <summary>
        /// Scratch model that OnExpirationChanged creates anew on each redraw. At the end of a
        /// successful redraw it is assigned to SubjectHistoryVolatility, so both properties refer
        /// to the same PlotModel instance until the next redraw builds another.
        /// </summary>
        public PlotModel TempSubjectHistoryVolatility
        {
            get
            {
                return GetValue<PlotModel>(() => TempSubjectHistoryVolatility);
            }
            private set
            {
                SetValue<PlotModel>(() => TempSubjectHistoryVolatility, value);
            }
        }

        /// <summary>
        /// 偏离曲线
        /// </summary>
        public PlotModel DeviationCurveVolatility
        {
            // Replaced by a fresh JustVolume result after every completed redraw and after a
            // change of deviation window. It becomes an empty PlotModel when loading or drawing
            // fails in the handlers that catch errors.
            get
            {
                return GetValue<PlotModel>(() => DeviationCurveVolatility);
            }
            private set
            {
                SetValue<PlotModel>(() => DeviationCurveVolatility, value);
            }
        }

        /// <summary>
        /// Rv最大值
        /// </summary>
        public double MaxY { get; set; }
        /// <summary>
        /// Rv最小值
        /// </summary>
        public double MinY { get; set; }

        /// <summary>
        /// Number of intervals the value range is split into when a MajorStep is derived in
        /// SetTempYAxes and JustVolume. For example, a range from 12 to 60 gives a step of 48 / 4 =
        /// 12.
        /// </summary>
        private int YPart = 4;

        /// <summary>
        /// Smallest step and padding for the volatility axes. It is used when the range is flat,
        /// when the rounded step comes out as zero or less, and as a lower bound on the headroom
        /// above the top value.
        /// </summary>
        private double YMajorStep = 0.01;

        /// <summary>
        /// Decimal places for rounding plotted volatilities, close prices, deviation values and
        /// derived axis steps, always with midpoint values rounded away from zero.
        /// </summary>
        private int YAxisDigit = 2;

        /// <summary>
        /// 记录空的StartDate
        /// </summary>
        public DateTime tempstartdate
        {
            // tempstartdate, tempenddate and tempcuroptionclass record the parameters of the last
            // implied-volatility fetch. OnExpirationChanged compares them with StartDate, EndDate
            // and CurOptionClass.Name for both bar sources to decide whether CalcBaseData's cached
            // dictionaries can be reused instead of requesting the range again.
            get;
            set;
        }

        /// <summary>
        /// 记录空的EndDate
        /// </summary>
        public DateTime tempenddate
        {
            get;
            set;
        }

        /// <summary>
        /// 记录输入标的年月的变量
        /// </summary>
        public string tempcuroptionclass
        {
            get;
            set;
        }

        /// <summary>
        /// 控制折线显示与隐藏的变量
        /// </summary>
        public bool amflag
        {
            // amflag and flag become true after the first fetch of the implied-volatility bars and
            // the underlying bars respectively. While false, OnExpirationChanged always fetches,
            // even when the recorded dates and underlying match. This matters right after
            // construction, when the recorded dates already equal the defaults but nothing has
            // been loaded.
            get;
            set;
        }

        public bool flag
        {
            get;
            set;
        }

        /// <summary>
        /// Window lengths, in bars, of the eight realized-volatility series. They are in the same
        /// order as the first eight ColorValuesList entries and chart series. Their string forms
        /// are the SubjectIndexDict keys and the choices offered in VolatilityDeviationItems.
        /// </summary>
        private int[] IndexCycle =new int[] { 5, 10, 20, 45, 90, 120, 252, 300 };
        /// <summary>
        /// 记录标的离散指数集
        /// </summary>
        public Dictionary<string, Dictionary<string, List<double>>> SubjectIndexDict
        {
            // Keyed first by underlying name, then by series key: a window length as text such as
            // "20", or ImpliedVolatilityName. GetIndex front-pads each list with zeros so that a
            // shorter series lines up with SubjectDatas bar by bar, which GetSperate relies on
            // when it subtracts the lists index by index.
            get;
            set;
        }

        /// <summary>
        /// 颜色线条对象集合
        /// </summary>
        public List<ColorValue> ColorValuesList
        {
            // Ten entries built by InitColorValuesList. Perior identifies each series: a window
            // length, 0 for implied volatility or 1 for close price. OnExpirationChanged creates
            // exactly one series per entry in list order, so list index equals series index.
            get
            {
                return GetValue<List<ColorValue>>(() => ColorValuesList);
            }
            set
            {
                SetValue<List<ColorValue>>(() => ColorValuesList, value);
            }
        }

        /// <summary>
        /// 标的列表
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> AllOptionClasss
        {
            // Every underlying from OptionClassInfos, regardless of market; OnMarketTypeSelected
            // filters it into OptionClasss. JsonIgnore keeps it out of Newtonsoft serialization,
            // and GetOptionClass appends to it without clearing.
            get
            {
                return GetValue<List<HSQCOTOptionClass>>(() => AllOptionClasss);
            }
            set
            {
                SetValue<List<HSQCOTOptionClass>>(() => AllOptionClasss, value);
            }
        }

        /// <summary>
        /// 当前标的
        /// </summary>
        [JsonIgnore]
        public HSQCOTOptionClass CurOptionClass
        {
            // Its Name is the key into CalcBaseData's bar dictionaries and into SubjectIndexDict.
            // OnExpirationChanged and Init read CurOptionClass.Name without a null check, so a
            // redraw needs a selected underlying.
            get
            {
                return GetValue<HSQCOTOptionClass>(() => CurOptionClass);
            }
            set
            {
                SetValue<HSQCOTOptionClass>(() => CurOptionClass, value);
            }
        }

        /// <summary>
        /// 标的类型集合
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get
            {
                return GetValue<ObservableCollection<MarketTranslate>>(() => MarketTypeList);
            }
            set
            {
                SetValue<ObservableCollection<MarketTranslate>>(() => MarketTypeList, value);
            }
        }

        /// <summary>
        /// 波动率偏离的数集
        /// </summary>
        public ObservableCollection<string> VolatilityDeviationItems
        {
            get
            {
                return GetValue<ObservableCollection<string>>(() => VolatilityDeviationItems);
            }
            set
            {
                SetValue<ObservableCollection<string>>(() => VolatilityDeviationItems, value);
            }
        }

        /// <summary>
        /// 波动率偏离波动率比较的周期
        /// </summary>
        public string VolatilityDeviationItem
        {
            get
            {
                // Chooses which realized window GetSperate subtracts from implied volatility. The
                // value must be one of the IndexCycle strings so that the SubjectIndexDict lookup
                // finds a stored list.
                return GetValue<string>(() => VolatilityDeviationItem);
            }
            set
            {
                SetValue<string>(() => VolatilityDeviationItem, value);
            }
        }

        /// <summary>
        /// 标的类型
        /// </summary>
        public MarketTranslate MarketType
        {
            get
            {
                return GetValue<MarketTranslate>(() => MarketType);
            }
            set
            {
                // Null is ignored, so MarketType keeps its previous value. OnMarketTypeSelected
                // and GetOptionClass read MarketType.Value without a null check of their own.
                if (value == null)
                {
                    return;
                }
                SetValue<MarketTranslate>(() => MarketType, value);
            }
        }

        /// <summary>
        /// 标的信息集合
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos { get; set; }

        /// <summary>
        /// 标的列表
        /// </summary>
        [JsonIgnore]
        public List<HSQCOTOptionClass> OptionClasss
        {
            get
            {
                // Subset of AllOptionClasss whose MarketType equals the current MarketType.Value;
                // it is rebuilt by GetOptionClass and by OnMarketTypeSelected.
                return GetValue<List<HSQCOTOptionClass>>(() => OptionClasss);
            }
            set
            {
                SetValue<List<HSQCOTOptionClass>>(() => OptionClasss, value);
            }
        }

        /// <summary>
        /// 折线图左轴线数据绑定key
        /// </summary>
        public string VolatilityLeftAxisKey { get; set; }

        /// <summary>
        /// 折线图右轴线数据绑定key
        /// </summary>
        public string VolatilityRightAxisKey { get; set; }

        /// <summary>
        /// 标的价格集合
        /// </summary>
        private IList<KLineInfo> SubjectDatas;

        /// <summary>
        /// 取得数据类 
        /// </summary>
        public GetBaseData CalcBaseData { get; set; }

        /// <summary>
        /// 横坐标
        /// </summary>
        public Dictionary<double, string> BottomAxisDic
        {
            // Maps position 0 to an empty label and positions 1..n to values taken from a volume
            // series; it is filled by InitBottomAxis.
            get
            {
                return GetValue<Dictionary<double, string>>(() => BottomAxisDic);
            }
            private set
            {
                SetValue<Dictionary<double, string>>(() => BottomAxisDic, value);
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionUnderlyingVolatilityRegion()
        {
            // Defaults cover the two years up to yesterday. The recorded temp dates are set equal
            // to those defaults, while flag and amflag start false, so the first
            // OnExpirationChanged still fetches both bar sources. Collections, both PlotModels and
            // CalcBaseData are created before Init because Init and the redraw it triggers read
            // them.
            try
            {
                AllOptionClasss = new List<HSQCOTOptionClass>();
                StartDate = DateTime.Now.AddYears(-2);
                EndDate = DateTime.Now.AddDays(-1);
                tempstartdate = StartDate;
                tempenddate = EndDate;
                CalcType = LFHVEstimator.CloseToClose;
                VolatilityLeftAxisKey = "VolatilityLeftAxisKey";
                VolatilityRightAxisKey = "VolatilityRightAxisKey";
                amflag = false;
                flag = false;
                VolatilityDeviationItems = new ObservableCollection<string>();
                SubjectIndexDict = new Dictionary<string, Dictionary<string, List<double>>>();
                SubjectHistoryVolatility = new PlotModel();
                TempSubjectHistoryVolatility = new PlotModel();
                CalcBaseData = new GetBaseData();
                Init();
            }
            catch (Exception ex)
            {
                // The exception is logged and shown but not rethrown, so the object is still
                // constructed when Init stops partway.
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OptionUnderlyingVolatilityRegion构造函数出错！"));
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            //初始化参数
            InitParams();

            //初始化颜色线条对象集合
            InitColorValuesList();
            //得到全部标的类型
            MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            // MarketType must be set before GetOptionClass, which keeps only underlyings whose
            // MarketType equals MarketType.Value and selects the first match as CurOptionClass.
            MarketType = MarketTypeList.FirstOrDefault();



            //得到本地的标的信息集合
            OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();

            //取得所有标的
            OptionClasss = GetOptionClass();

            //初始化记录输入标的年月的变量
            tempcuroptionclass = CurOptionClass.Name;

            //得到波动率偏离标的
            GetVolatilityDeviationItems();

            //绘制并显示图像
            OnExpirationChanged();

            //绘制偏离曲线
            DeviationCurveVolatility = JustVolume();
        }

        /// <summary>
        /// 取离散指数
        /// </summary>
        /// <param name="CurOptionClass"></param>
        /// <param name="flag"></param>
        /// <param name="temp"></param>
        private void GetIndex(string CurOptionClass, string key, List<double> temp, bool flag)
        {
            // Stores one series under SubjectIndexDict[CurOptionClass][key] (the parameter is an
            // underlying name and hides the property) as a list front-padded with zeros to the bar
            // count. For example, with 500 bars and 481 values, 19 zeros come first and the list
            // has 500 entries. When temp is as long as SubjectDatas or longer, the loop does not
            // run and nothing is padded.
            Dictionary<string, List<double>> temps = new Dictionary<string, List<double>>();//暂存SubjectIndexDict
            if (SubjectIndexDict.ContainsKey(CurOptionClass))
            {
                temps = SubjectIndexDict[CurOptionClass];
            }
            else
            {
                // For a new underlying an empty inner dictionary is registered so the indexer
                // below succeeds. temps then remains a separate dictionary that replaces it when
                // flag is true, and with flag false the key is left holding an empty list.
                SubjectIndexDict.Add(CurOptionClass, new Dictionary<string, List<double>>());
            }
            List<double> temp4 = new List<double>();
            SubjectIndexDict[CurOptionClass][key] = new List<double>();
            if (flag)
            {
                List<double> temp1 = new List<double>();
                for (int i = 0; i < SubjectDatas.Count - temp.Count; i++)
                {
                    temp1.Add(0);//填充多余空白部分
                }
                temp4.AddRange(temp1);
                temp4.AddRange(temp);
                temps[key] = temp4;
                SubjectIndexDict[CurOptionClass] = temps;
            }
        }


        /// <summary>
        /// Builds the deviation series for JustVolume. For each bar it subtracts the selected
        /// realized window from implied volatility, rounded to two places, giving for example 25.37
        /// - 20.12 = 5.25. The result is 0 when either side is 0, which includes the zero padding
        /// before a window has enough bars. Both lists must hold at least SubjectDatas.Count
        /// entries, so they and SubjectDatas must come from the same OnExpirationChanged run.
        /// </summary>
        private List<double> GetSperate()
        {
            List<double> temp = new List<double>();
            List<double> temp1 = SubjectIndexDict[CurOptionClass.Name][ImpliedVolatilityName];
            List<double> temp2 = SubjectIndexDict[CurOptionClass.Name][VolatilityDeviationItem];
            for (int i = 0; i < SubjectDatas.Count; i++)
            {
                if (temp2[i] != 0 && temp1[i] != 0)
                {
                    temp.Add(Math.Round(temp1[i] - temp2[i], 2, MidpointRounding.AwayFromZero));
                }
                else
                {
                    temp.Add(0);
                }
            }
            return temp;
        }

        #region 命令

        /// <summary>
        /// Each command getter returns a new RelayCommand on every read and simply forwards to a
        /// handler. This one catches nothing, so an exception from OnMarketTypeSelected is not
        /// handled here.
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    this.OnMarketTypeSelected();
                });
            }
        }

        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // CheckDate shows its own message, so an invalid range just returns without
                    // touching the charts. On failure the deviation chart is reset here; when the
                    // bar fetch itself failed, OnExpirationChanged has already cleared both charts
                    // and shown a message before rethrowing.
                    try
                    {
                        //检测日期不选择会引发的错误
                        if (!CheckDate())
                        {
                            return;
                        }
                        this.OnExpirationChanged();
                    }
                    catch (Exception ex)
                    {
                        DeviationCurveVolatility = new PlotModel();
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OnExpirationChanged出错！"));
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
                        // Unlike the date command, an invalid range here also clears both charts,
                        // which OnOptionClassSelected does before returning.
                        this.OnOptionClassSelected();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OnOptionClassSelected出错！"));
                    }
                });
            }
        }

        public ICommand SelectLineCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // OnChartChecked rebuilds the whole chart rather than only toggling
                    // visibility, so an error here can come from loading bars as well as from
                    // drawing; the deviation chart is reset in either case.
                    try
                    {
                        this.OnChartChecked();
                    }
                    catch (Exception ex)
                    {
                        DeviationCurveVolatility = new PlotModel();
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "OnLineChecked出错！"));
                    }
                });
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // ExportToLocal returns as soon as the dialog closes and the write has been
                    // started on a background task, which reports its own results. This catch
                    // therefore sees only failures raised before the task runs.
                    try
                    {
                        ExportToLocal();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "ExportCommand出错！"));
                    }
                });
            }
        }

        public ICommand VolatilityDeviationSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Only the deviation chart is rebuilt, from the lists already stored in
                        // SubjectIndexDict, so changing the window fetches no bars and leaves the
                        // main chart unchanged.
                        OnVolatilityDeviationItemSelectedCommand();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "VolatilityDeviationSelectedCommand出错！"));
                    }
                });
            }
        }

        #endregion

        #region 改变事件
        /// <summary>
        /// 变换标的类型
        /// </summary>
        public void OnMarketTypeSelected()
        {
            //当标的类型更改，同步到标的下拉列表
            OptionClasss = AllOptionClasss.Where(x => x.MarketType == MarketType.Value).ToList();
            //选择第一个
            CurOptionClass = OptionClasss.FirstOrDefault();
        }

        /// <summary>
        /// 变换标的
        /// </summary>
        public void OnOptionClassSelected()
        {
            // Nothing happens while no underlying is selected, for example after a market change
            // that left OptionClasss empty. Any exception from the redraw is swallowed here; the
            // bar fetch has already shown its own message by then.
            if (CurOptionClass != null)
            {
                try
                {
                    //检测是否选择了日期
                    if (!CheckDate())
                    {
                        SubjectHistoryVolatility = new PlotModel();
                        DeviationCurveVolatility = new PlotModel();
                        return;
                    }
                    this.OnExpirationChanged();
                }
                catch (Exception)
                {
                }

            }
        }
        /// <summary>
        /// 改变计算条件
        /// </summary>
        public void OnExpirationChanged()
        {
            // MaxY and MinY start at opposite infinities so the first plotted value sets both.
            // They collect realized and implied volatility values only, not close prices, and
            // SetTempYAxes scales the left axis from them.
            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;

            try
            {
                // Cached bars are reused only if the dates and underlying equal those recorded at
                // the last implied-volatility fetch and a fetch has already happened. Otherwise
                // the range is requested again and the entry for the current underlying is taken
                // from the returned dictionary.
                if (tempstartdate == StartDate && tempenddate == EndDate && tempcuroptionclass == CurOptionClass.Name && flag)
                {
                    SubjectDatas = CalcBaseData.AllSubjectKLine[CurOptionClass.Name];
                }
                else
                {
                    // The indexer throws when the underlying is missing from the returned
                    // dictionary; that lands in the catch below like any other fetch error.
                    SubjectDatas = CalcBaseData.GetAllSubjectKLine(long.Parse(StartDate.ToString("yyyyMMdd")), long.Parse(EndDate.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                // A failed fetch clears both charts and is rethrown, so the rest of the redraw is
                // skipped and the caller's handler decides what else to show.
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(ex, "获取K线数据出错！"));
                SubjectHistoryVolatility = new PlotModel();
                DeviationCurveVolatility = new PlotModel();
                throw ex;
            }

            // With no bars, the method returns before building anything, leaving the previously
            // published chart and SubjectIndexDict lists as they were.
            if (SubjectDatas == null || SubjectDatas.Count < 1) return;
            // A new model is built rather than clearing the old one, so the chart on screen keeps
            // its data until the finished model is assigned at the end.
            TempSubjectHistoryVolatility = new PlotModel();
            //时间轴转换
            double mina = DateTimeAxis.ToDouble(SubjectDatas?.Min(x => x.DateTime));
            double maxa = DateTimeAxis.ToDouble(SubjectDatas?.Max(x => x.DateTime));
            //时间轴
            TempSubjectHistoryVolatility.Axes.Add(new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                Minimum = mina,
                Maximum = maxa,
                StringFormat = "yyyy-MM-dd",
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None
            });
            // Axis order matters later: Axes[0] is the date axis, Axes[1] this left volatility
            // axis and Axes[2] the right close-price axis. Series choose an axis through YAxisKey,
            // which must equal VolatilityLeftAxisKey or VolatilityRightAxisKey.
            TempSubjectHistoryVolatility.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                Key = VolatilityLeftAxisKey,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None
            });
            //右轴
            TempSubjectHistoryVolatility.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Right,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                Key = VolatilityRightAxisKey,
                TickStyle = TickStyle.None
            });
            // The built-in legend is hidden on a dark plot area with white text, while a
            // horizontal Legend object is still attached to the model.
            TempSubjectHistoryVolatility.IsLegendVisible = false;
            TempSubjectHistoryVolatility.PlotAreaBackground = OxyColor.Parse("#17202f");
            TempSubjectHistoryVolatility.PlotAreaBorderColor = OxyColor.Parse("#c1c7d0");
            TempSubjectHistoryVolatility.TextColor = OxyColor.Parse(Colors.White.ToString());
            TempSubjectHistoryVolatility.Background = OxyColor.Parse("#17202f");
            TempSubjectHistoryVolatility.TitleColor = OxyColor.Parse(Colors.White.ToString());
            TempSubjectHistoryVolatility.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
            TempSubjectHistoryVolatility.Legends.Clear();
            TempSubjectHistoryVolatility.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });
            //初始化坐标轴数据
            TempSubjectHistoryVolatility.Axes[0].Minimum = mina;
            TempSubjectHistoryVolatility.Axes[0].Maximum = maxa;
            //清空下方Legends
            Lines.Clear();
            //对颜色线条对象选中
            int count = 0;
            // One series is added per ColorValuesList entry in list order: indices 0 to 7 are the
            // realized windows, 8 implied volatility and 9 close price. Only Perior 1 (close
            // price) uses the right axis, whose limits come from the close-price range. Unchecked
            // entries get DimGray, and SetTempIsVisible later hides them.
            foreach (var item in ColorValuesList)
            {
                //绘制相应的线条
                if (item.Perior == 1)
                {
                    TempSubjectHistoryVolatility.Series.Add(new LineSeries
                    {
                        Title = item.Name,
                        MarkerType = MarkerType.None,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.5,
                        YAxisKey = VolatilityRightAxisKey,
                        CanTrackerInterpolatePoints = false
                    });
                }
                else
                {
                    TempSubjectHistoryVolatility.Series.Add(new LineSeries
                    {
                        Title = item.Name,
                        MarkerType = MarkerType.None,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.5,
                        YAxisKey = VolatilityLeftAxisKey,
                        CanTrackerInterpolatePoints = false
                    });
                }
                //设置颜色
                if (item.IsChecked)
                {
                    (TempSubjectHistoryVolatility.Series[count] as LineSeries).Color = OxyColor.FromRgb(item.Color.R, item.Color.G, item.Color.B);
                }
                else
                {
                    (TempSubjectHistoryVolatility.Series[count] as LineSeries).Color = OxyColor.FromRgb(Colors.DimGray.R, Colors.DimGray.G, Colors.DimGray.B);
                }
                count++;
            }
            //绘制已实现波动率折线
            int count1 = 0;
            // count1 advances with IndexCycle, so IndexCycle must list the windows in the same
            // order as the first eight ColorValuesList entries for each result to land in the
            // matching series.
            foreach (int item1 in IndexCycle)
            {
                //波动率计算
                List<double> rv = new List<double>();
                // Open, close, high and low prices go in as parallel lists, together with the
                // window length, the chosen estimator and the constant 245. The returned list can
                // be shorter than the bars and is treated below as aligned with the most recent
                // bars.
                rv = RealizedVolCalculator.GetLowFreqHisVol(SubjectDatas.Select(x => (double)x.OpenPrice).ToList<double>(),
                SubjectDatas.Select(x => (double)x.ClosePrice).ToList<double>(), SubjectDatas.Select(x => (double)x.HighPrice).ToList<double>(), SubjectDatas.Select(x => (double)x.LowPrice).ToList<double>(), item1, CalcType, 245);
                // Dates come from the tail of SubjectDatas. With 500 bars and 481 values, the
                // first 19 bars are skipped, so the last value pairs with the last bar.
                List<DateTime> temp = new List<DateTime>();
                //波动率计算的日期集合
                temp = SubjectDatas.Skip(SubjectDatas.Count - rv.Count).Select(e => e.DateTime).ToList<DateTime>();
                //折线点数据
                List<DateValue> rvValues = new List<DateValue>();
                //数据ocnversion
                lock (TempSubjectHistoryVolatility.SyncRoot)
                {

                    // Points are added under the model's SyncRoot, the OxyPlot lock that rendering
                    // also takes. Values are converted to percent and rounded to two places, so
                    // 0.23456 becomes 23.46.
                    for (int j = 0; j < temp.Count; j++)
                    {
                        double temp1 = Math.Round(rv[j] * 100, YAxisDigit, MidpointRounding.AwayFromZero);
                        (TempSubjectHistoryVolatility.Series[count1] as LineSeries).Points.Add(new DataPoint(DateTimeAxis.ToDouble(temp[j]), temp1));
                        //MaxY，MinY值 
                        MaxY = Math.Max(MaxY, temp1);
                        MinY = Math.Min(MinY, temp1);
                        DateValue d1 = new DateValue();
                        d1.DateTime = temp[j];
                        d1.Value = temp1;
                        rvValues.Add(d1);

                    }
                }

                // The plotted percent values are stored for this underlying under the window
                // length as text, for example "20". GetIndex pads them to the bar count, and
                // VolatilityDeviationItem later selects them by that same string.
                var temp3 = (TempSubjectHistoryVolatility.Series[count1] as LineSeries).Points.Select(e => e.Y).ToList<double>();
                GetIndex(CurOptionClass.Name, item1.ToString(), temp3, true);
                count1++;
            }
            //每天对应的隐含波动率


            IList<KLineInfo> rvos = null;
            try
            {
                // Same cache rule as for the underlying bars, guarded by amflag. After a fresh
                // fetch, the recorded underlying and dates are updated here, and both cache checks
                // compare against these values on the next redraw.
                if (tempstartdate == StartDate && tempenddate == EndDate && tempcuroptionclass == CurOptionClass.Name && amflag)
                {
                    rvos = CalcBaseData.AllSubjectAMKLine[CurOptionClass.Name];
                }
                else
                {
                    rvos = CalcBaseData.GetAllSubjectAMKLine(long.Parse(StartDate.ToString("yyyyMMdd")), long.Parse(EndDate.ToString("yyyyMMdd")), "")[CurOptionClass.Name];
                    tempcuroptionclass = CurOptionClass.Name;
                    tempstartdate = StartDate;
                    tempenddate = EndDate;
                    amflag = true;

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The second bar source's close prices form the implied-volatility line. Like the
            // realized series they are scaled by 100, they go into series 8 and they widen MaxY
            // and MinY.
            List<decimal> rvo = rvos.Select(x => x.ClosePrice).ToList<decimal>();
            //隐波折线
            List<DateTime> temp4 = new List<DateTime>();
            for (int j = 0; j < rvo.Count; j++)
            {
                // rvo is projected from rvos, so both counts are equal and the offset is zero:
                // each value takes the date of its own bar.
                int num = rvos.Count - rvo.Count;
                if (num < 0)
                {
                    num = 0;
                }
                temp4.Add(rvos[j + num].DateTime);

            }
            for (int kk = 0; kk < rvo.Count; kk++)
            {
                double temp1 = Math.Round((double)rvo[kk] * 100, YAxisDigit, MidpointRounding.AwayFromZero);

                (TempSubjectHistoryVolatility.Series[count1] as LineSeries).Points.Add(new DataPoint(DateTimeAxis.ToDouble(temp4[kk]), temp1));
                MaxY = Math.Max(MaxY, temp1);
                MinY = Math.Min(MinY, temp1);
            }
            //获得计算出来的隐波数据
            var temp5 = (TempSubjectHistoryVolatility.Series[count1] as LineSeries).Points.Select(e => e.Y).ToList<double>();
            //将隐波数据加入字典并填补空白
            GetIndex(CurOptionClass.Name, ImpliedVolatilityName, temp5, true);


            //标的价格折线
            List<decimal> temp6 = SubjectDatas.Select(x => x.ClosePrice).ToList<decimal>();
            //设置右轴最小值
            var mind = SubjectDatas?.Min(x => x.ClosePrice);
            var maxd = SubjectDatas?.Max(x => x.ClosePrice);
            var zhou1 = DateTimeAxis.ToDouble(mind);
            var zhou2 = DateTimeAxis.ToDouble(maxd);
            // The right axis gets 10 % headroom either side of the close range. For example,
            // closes from 2.50 to 3.20 give an axis from 2.25 to 3.52.
            TempSubjectHistoryVolatility.Axes[2].Minimum = zhou1 * 0.9;
            TempSubjectHistoryVolatility.Axes[2].Maximum = zhou2 * 1.1;
            List<DateTime> temp7 = new List<DateTime>();
            for (int j = 0; j < temp6.Count; j++)
            {
                int num = SubjectDatas.Count - temp6.Count;
                if (num < 0)
                {
                    num = 0;
                }
                temp7.Add(SubjectDatas[j + num].DateTime);
            }
            // count1 moves from 8 (implied volatility) to 9, the close-price series. Close prices
            // are plotted rounded to two places and, unlike the volatility series, are not stored
            // in SubjectIndexDict.
            count1++;
            for (int kk = 0; kk < temp6.Count; kk++)
            {
                double temp8 = Math.Round((double)temp6[kk], YAxisDigit, MidpointRounding.AwayFromZero);

                (TempSubjectHistoryVolatility.Series[count1] as LineSeries).Points.Add(new DataPoint(DateTimeAxis.ToDouble(temp7[kk]), temp8));
            }
            // SetTempYAxes needs the MaxY and MinY gathered above, and SetTempIsVisible needs all
            // ten series to exist, so both run only after every point has been added.
            SetTempYAxes();
            SetTempIsVisible();

            // The finished model is published only now, and InvalidatePlot(true) requests a redraw
            // with updated data. The deviation chart is then rebuilt from the SubjectIndexDict
            // lists written during this run.
            SubjectHistoryVolatility = new PlotModel();
            SubjectHistoryVolatility = TempSubjectHistoryVolatility;
            SubjectHistoryVolatility.InvalidatePlot(true);
            DeviationCurveVolatility = JustVolume();
        }
        /// <summary>
        /// 保存到本地
        /// </summary>
        private void ExportToLocal()
        {
            // Shows a save dialog limited to .csv files. ShowDialog returning false or null means
            // the dialog was cancelled, and then nothing is written.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV文件|*.csv";

            bool? isok = saveFileDialog.ShowDialog();

            if (isok == true)
            {
                string path = saveFileDialog.FileName;
                WriteToCSV(path);
            }
        }

        /// <summary>
        /// 勾选曲线
        /// </summary>
        public void OnChartChecked()
        {
            // Copies each Checked property into its ColorValue through GetChecked so the colours
            // follow the selection, then redraws. With unchanged dates and underlying, the cached
            // bars are reused. Nothing happens while SubjectHistoryVolatility is null.
            if (SubjectHistoryVolatility != null)
            {
                foreach (ColorValue item in ColorValuesList)
                {
                    item.IsChecked = GetChecked(item.Perior);
                }
                OnExpirationChanged();
                SetTempIsVisible();
            }
        }

        /// <summary>
        /// 变换波动率偏离周期
        /// </summary>
        private void OnVolatilityDeviationItemSelectedCommand()
        {
            DeviationCurveVolatility = JustVolume();
        }

        /// <summary>
        /// Every line starts visible; InitColorValuesList copies these flags into the list entries.
        /// </summary>
        public void InitChecks()
        {
            RealizedVolFiveChecked = true;
            RealizedVolTenChecked = true;
            RealizedVolTwentyChecked = true;
            RealizedVolFortyFiveChecked = true;
            RealizedVolNintyChecked = true;
            RealizedVolOneTwentyChecked = true;
            RealizedVolTwoTwentyFiveChecked = true;
            RealizedVolThreeHundredChecked = true;
            ImpliedVolatilityChecked = true;
            ClosePriceChecked = true;
        }
        /// <summary>
        /// 初始化播放线条颜色
        /// </summary>
        public void InitColors()
        {
            RealizedVolFiveColor = Colors.Yellow;
            RealizedVolTenColor = Colors.Red;
            RealizedVolTwentyColor = Colors.Green;
            RealizedVolFortyFiveColor = Colors.Purple;
            RealizedVolNintyColor = Colors.Orange;
            RealizedVolOneTwentyColor = Colors.DeepPink;
            RealizedVolTwoTwentyFiveColor = Colors.Blue;
            RealizedVolThreeHundredColor = Colors.Brown;
            ImpliedVolatilityColor = Colors.Ivory;
            ClosePriceColor = Colors.Aqua;
        }
        /// <summary>
        /// Creates Lines, which OnExpirationChanged later clears, and assigns the titles used by
        /// the series and the SubjectIndexDict key for implied volatility.
        /// </summary>
        public void SetLinesName()
        {
            Lines = new List<string>();
            RealizedVolFiveName = "Rv5";
            RealizedVolTenName = "Rv10";
            RealizedVolTwentyName = "Rv20";
            RealizedVolFortyFiveName = "Rv45";
            RealizedVolNintyName = "Rv90";
            RealizedVolOneTwentyName = "Rv120";
            RealizedVolTwoTwentyFiveName = "Rv250";
            RealizedVolThreeHundredName = "Rv300";
            ImpliedVolatilityName = "Rw";
            ClosePriceName = "收盘价";
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        public void InitParams()
        {
            // Checks, colours and names must be set before InitColorValuesList runs, because it
            // copies their current values into the list.
            InitChecks();
            InitColors();
            SetLinesName();
        }

        /// <summary>
        /// The order of the Add calls defines series indices 0 to 9, which OnExpirationChanged,
        /// SetTempIsVisible, GetPerior and the CSV columns all rely on. Perior 0 marks implied
        /// volatility and 1 close price, and the other values are window lengths matching
        /// IndexCycle.
        /// </summary>
        private void InitColorValuesList()
        {
            ColorValuesList = new List<ColorValue>();
            ColorValue t = new ColorValue();
            t.Perior = 5;
            t.Color = RealizedVolFiveColor;
            t.Name = RealizedVolFiveName;
            t.IsChecked = RealizedVolFiveChecked;
            ColorValuesList.Add(t);
            ColorValue t1 = new ColorValue();
            t1.Perior = 10;
            t1.Color = RealizedVolTenColor;
            t1.Name = RealizedVolTenName;
            t1.IsChecked = RealizedVolTenChecked;
            ColorValuesList.Add(t1);
            ColorValue t2 = new ColorValue();
            t2.Perior = 20;
            t2.Color = RealizedVolTwentyColor;
            t2.Name = RealizedVolTwentyName;
            t2.IsChecked = RealizedVolTwentyChecked;
            ColorValuesList.Add(t2);
            ColorValue t3 = new ColorValue();
            t3.Perior = 45;
            t3.Color = RealizedVolFortyFiveColor;
            t3.Name = RealizedVolFortyFiveName;
            t3.IsChecked = RealizedVolFortyFiveChecked;
            ColorValuesList.Add(t3);
            ColorValue t4 = new ColorValue();
            t4.Perior = 90;
            t4.Name = RealizedVolNintyName;
            t4.Color = RealizedVolNintyColor;
            t4.IsChecked = RealizedVolNintyChecked;
            ColorValuesList.Add(t4);
            ColorValue t5 = new ColorValue();
            t5.Perior = 120;
            t5.Color = RealizedVolOneTwentyColor;
            t5.Name = RealizedVolOneTwentyName;
            t5.IsChecked = RealizedVolOneTwentyChecked;
            ColorValuesList.Add(t5);
            ColorValue t6 = new ColorValue();
            t6.Perior = 252;
            t6.Color = RealizedVolTwoTwentyFiveColor;
            t6.Name = RealizedVolTwoTwentyFiveName;
            t6.IsChecked = RealizedVolTwoTwentyFiveChecked;
            ColorValuesList.Add(t6);
            ColorValue t7 = new ColorValue();
            t7.Perior = 300;
            t7.Color = RealizedVolThreeHundredColor;
            t7.Name = RealizedVolThreeHundredName;
            t7.IsChecked = RealizedVolThreeHundredChecked;
            ColorValuesList.Add(t7);
            ColorValue t9 = new ColorValue();
            t9.Perior = 0;
            t9.Name = ImpliedVolatilityName;
            t9.Color = ImpliedVolatilityColor;
            t9.IsChecked = ImpliedVolatilityChecked;
            ColorValuesList.Add(t9);
            ColorValue t10 = new ColorValue();
            t10.Perior = 1;
            t10.Name = ClosePriceName;
            t10.Color = ClosePriceColor;
            t10.IsChecked = ClosePriceChecked;
            ColorValuesList.Add(t10);
        }
        /// <summary>
        /// 通过周期寻找ChecKed属性
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private bool GetChecked(int t)
        {
            // Maps a Perior back to its Checked property. 1 is close price, and any value not
            // listed, including 0, falls through to implied volatility.
            switch (t)
            {
                case 5:
                    return RealizedVolFiveChecked;
                case 10:
                    return RealizedVolTenChecked;
                case 20:
                    return RealizedVolTwentyChecked;
                case 45:
                    return RealizedVolFortyFiveChecked;
                case 90:
                    return RealizedVolNintyChecked;
                case 120:
                    return RealizedVolOneTwentyChecked;
                case 252:
                    return RealizedVolTwoTwentyFiveChecked;
                case 300:
                    return RealizedVolThreeHundredChecked;
                case 1:
                    return ClosePriceChecked;
                default:
                    return ImpliedVolatilityChecked;
            }
        }
        /// <summary>
        /// 改变TempStockHitoryVolatilityView左轴坐标轴
        /// </summary>
        private void SetTempYAxes()
        {
            // For a flat range where every value is 0, the axis runs from 0 to 0.01. Otherwise the
            // step is the larger of 0.01 and |MaxY| and the axis runs from 0 to MaxY plus that
            // step, so values that are all 30 give an axis from 0 to 60.
            if (MaxY == MinY)
            {
                if (MaxY == 0)
                {
                    TempSubjectHistoryVolatility.Axes[1].MajorStep = YMajorStep;
                    TempSubjectHistoryVolatility.Axes[1].Maximum = YMajorStep;
                    TempSubjectHistoryVolatility.Axes[1].Minimum = 0;
                }
                else
                {
                    TempSubjectHistoryVolatility.Axes[1].MajorStep = Math.Max(YMajorStep, Math.Abs(MaxY));
                    TempSubjectHistoryVolatility.Axes[1].Maximum = MaxY + TempSubjectHistoryVolatility.Axes[1].MajorStep;
                    TempSubjectHistoryVolatility.Axes[1].Minimum = 0;
                }
            }
            else
            {
                // The step is a quarter of the range rounded to two places, falling back to 0.01
                // when rounding gives zero or less. The top is MaxY plus the larger of the step
                // and 0.01; for example, MaxY 60 and MinY 12 give a step of 12 and an axis from 0
                // to 72. The bottom is fixed at 0 in every branch.
                double majorStep = Math.Round(Math.Abs(MaxY - MinY) / YPart, YAxisDigit, MidpointRounding.AwayFromZero);
                if (majorStep <= 0)
                {
                    TempSubjectHistoryVolatility.Axes[1].MajorStep = YMajorStep;
                }
                else
                {
                    TempSubjectHistoryVolatility.Axes[1].MajorStep = majorStep;
                }
                TempSubjectHistoryVolatility.Axes[1].Maximum = Math.Max(MaxY + TempSubjectHistoryVolatility.Axes[1].MajorStep, MaxY + YMajorStep);
                TempSubjectHistoryVolatility.Axes[1].Minimum = 0;
            }
            // Date-axis tick spacing is the bar count divided by 13.22.
            TempSubjectHistoryVolatility.Axes[0].MajorStep = SubjectDatas.Count / 13.22;
        }

        /// <summary>
        /// 改变TempStockHitoryVolatilityView数据类型是否为可见
        /// </summary>
        private void SetTempIsVisible()
        {
            // Indices 0 to 9 assume the ten series created in ColorValuesList order. The Checked
            // properties are read directly, not ColorValue.IsChecked, and the update runs under
            // SyncRoot like the point additions.
            lock (TempSubjectHistoryVolatility.SyncRoot)
            {
                (TempSubjectHistoryVolatility.Series[0] as LineSeries).IsVisible = RealizedVolFiveChecked;
                (TempSubjectHistoryVolatility.Series[1] as LineSeries).IsVisible = RealizedVolTenChecked;
                (TempSubjectHistoryVolatility.Series[2] as LineSeries).IsVisible = RealizedVolTwentyChecked;
                (TempSubjectHistoryVolatility.Series[3] as LineSeries).IsVisible = RealizedVolFortyFiveChecked;
                (TempSubjectHistoryVolatility.Series[4] as LineSeries).IsVisible = RealizedVolNintyChecked;
                (TempSubjectHistoryVolatility.Series[5] as LineSeries).IsVisible = RealizedVolOneTwentyChecked;
                (TempSubjectHistoryVolatility.Series[6] as LineSeries).IsVisible = RealizedVolTwoTwentyFiveChecked;
                (TempSubjectHistoryVolatility.Series[7] as LineSeries).IsVisible = RealizedVolThreeHundredChecked;
                (TempSubjectHistoryVolatility.Series[8] as LineSeries).IsVisible = ImpliedVolatilityChecked;
                (TempSubjectHistoryVolatility.Series[9] as LineSeries).IsVisible = ClosePriceChecked;
            }

        }

        /// <summary>
        /// 获取标的
        /// </summary>
        public List<HSQCOTOptionClass> GetOptionClass()
        {
            // Wraps every OptionClassInfo in an HSQCOTOptionClass and appends each wrapper to
            // AllOptionClasss, so both lists share the same instances. It returns only those whose
            // MarketType equals MarketType.Value and sets CurOptionClass to the first match, or to
            // null when none matches.
            List<HSQCOTOptionClass> res = new List<HSQCOTOptionClass>();
            foreach (var item in OptionClassInfos)
            {
                //创建标的
                HSQCOTOptionClass optionClass = new HSQCOTOptionClass(item);
                if (item.MarketType == MarketType.Value)
                {
                    res.Add(optionClass);
                }
                AllOptionClasss.Add(optionClass);
            }
            //初始化第一个class的参数
            CurOptionClass = res.FirstOrDefault();
            return res;
        }
        /// <summary>
        /// 写CSV文件
        /// </summary>
        /// <param name="path"></param>
        private void WriteToCSV(string path)
        {
            // The write runs on a thread-pool task. Message boxes are sent back to the UI thread
            // through Application.Current.Dispatcher.Invoke.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    FileInfo file = new FileInfo(path);
                    // Missing parent folders are created, and FileMode.Create replaces any
                    // existing file at the path.
                    if (file.Directory.Exists == false)
                    {
                        file.Directory.Create();
                    }
                    using (FileStream fs = new FileStream(path, FileMode.Create,
                    FileAccess.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(fs, Encoding.UTF8))
                        {
                            // A line holding a single space comes before the header. The header
                            // lists the date and then the ten series in their fixed order, eleven
                            // columns in all.
                            writer.WriteLine(" ");
                            string heads = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", "日期", "Rv5", "Rv10", "Rv20", "Rv45", "Rv90", "Rv120", "Rv250",
                                "Rv300", "Rw", "收盘价");
                            //列标题
                            writer.WriteLine(heads);

                            //输出每一行
                            int num = this.ColorValuesList.Count;
                            List<KLineInfo> orderLines = null;
                            // Points are copied from the published chart, so the file reflects the
                            // last completed redraw rather than one in progress.
                            List<DataPoint> line1 = (this.SubjectHistoryVolatility.Series[0] as LineSeries).Points.ToList();
                            List<DataPoint> line2 = (this.SubjectHistoryVolatility.Series[1] as LineSeries).Points.ToList();
                            List<DataPoint> line3 = (this.SubjectHistoryVolatility.Series[2] as LineSeries).Points.ToList();
                            List<DataPoint> line4 = (this.SubjectHistoryVolatility.Series[3] as LineSeries).Points.ToList();
                            List<DataPoint> line5 = (this.SubjectHistoryVolatility.Series[4] as LineSeries).Points.ToList();
                            List<DataPoint> line6 = (this.SubjectHistoryVolatility.Series[5] as LineSeries).Points.ToList();
                            List<DataPoint> line7 = (this.SubjectHistoryVolatility.Series[6] as LineSeries).Points.ToList();
                            List<DataPoint> line8 = (this.SubjectHistoryVolatility.Series[7] as LineSeries).Points.ToList();
                            List<DataPoint> line9 = (this.SubjectHistoryVolatility.Series[8] as LineSeries).Points.ToList();
                            List<DataPoint> line10 = (this.SubjectHistoryVolatility.Series[9] as LineSeries).Points.ToList();
                            // Reverse works on copies of the Points lists of the displayed series,
                            // so the chart's own data keeps its order. Rows are written
                            // newest first to match orderLines.
                            line1.Reverse();
                            line2.Reverse();
                            line3.Reverse();
                            line4.Reverse();
                            line5.Reverse();
                            line6.Reverse();
                            line7.Reverse();
                            line8.Reverse();
                            line9.Reverse();
                            line10.Reverse();
                            int count = 0;
                            //确定行事数据点数目的最大值
                            for (int j = 0; j < num; j++)
                            {
                                // The row count is capped by both the longest series and the bar
                                // count. For example, 500 bars with a 500-point close series give
                                // 500 rows.
                                count = Math.Max(count, (this.SubjectHistoryVolatility.Series[j] as LineSeries).Points.Count);
                            }
                            //确定行数
                            orderLines = SubjectDatas.OrderByDescending(i => i.Date).ToList();
                            int count1 = Math.Min(count, orderLines.Count());
                            for (int i = 0; i < count1; i++)
                            {

                                // Row i pairs the i-th newest bar date with the i-th newest point
                                // of each reversed series. Series that start late run out first
                                // and leave empty cells in the oldest rows: with 500 bars, the
                                // 20-bar window's 481 points leave the last 19 rows blank in that
                                // column.
                                int temp = orderLines.ElementAt(i).Date;//日期
                                string temp1 = GetYString(i, line1);
                                string temp2 = GetYString(i, line2);
                                string temp3 = GetYString(i, line3);
                                string temp4 = GetYString(i, line4);
                                string temp5 = GetYString(i, line5);
                                string temp6 = GetYString(i, line6);
                                string temp7 = GetYString(i, line7);
                                string temp8 = GetYString(i, line8);
                                string temp9 = GetYString(i, line9);
                                string temp10 = GetYString(i, line10);
                                // GetPerior empties the cells of hidden series, so every row keeps
                                // eleven columns even when lines are switched off.
                                string temp11 = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", temp, GetPerior(0, temp1), GetPerior(1, temp2), GetPerior(2, temp3), GetPerior(3, temp4), GetPerior(4, temp5), GetPerior(5, temp6), GetPerior(6, temp7), GetPerior(7, temp8), GetPerior(8, temp9), GetPerior(9, temp10)); //换行
                                writer.WriteLine(temp11);

                            }
                        }
                    }
                    // Success is reported only after both using blocks have disposed the writer
                    // and stream and the file is closed.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show(string.Format("文件保存到：{0} 成功。", path), "波动率", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }));

                }
                catch (IOException)
                {
                    // IO failures show an error box naming the path. Any other exception is only
                    // logged, and the user sees no message.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show(string.Format("文件保存到：{0} 失败。", path), "波动率", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                    return;
                }
                catch (Exception ex)
                {
                    UcfContext.LogException(ex, null);
                    return;
                }
            });
        }

        /// <summary>
        /// 曲线隐藏时不输出数据
        /// </summary>
        /// <param name="i"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        private string GetPerior(int i, string temp)
        {
            // i is a series index from 0 to 9 in the published chart; a series hidden there yields
            // an empty cell.
            if (!(this.SubjectHistoryVolatility.Series[i] as LineSeries).IsVisible)
            {
                return "";
            }
            return temp;
        }

        /// <summary>
        /// 判断是否需要出现多余线条数据
        /// </summary>
        /// <param name="i"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        private string GetYString(int i, List<DataPoint> line)
        {
            // An empty list gives an empty string. An index past the end, or a null list, throws
            // inside the try and also gives an empty string. Y is formatted with the default
            // ToString of the current culture.
            string temp = "";
            if (line != null && line.Count == 0)
            {
                return temp;
            }
            //防止越界
            try
            {
                temp = line[i].Y.ToString();

            }
            catch
            {

            }

            return temp;
        }

        /// <summary>
        /// 检测是否选择了起始终止日期
        /// </summary>
        /// <returns></returns>
        private bool CheckDate()
        {
            // Both dates must be no later than this moment one day ago, the start must not be
            // after the end, and the span must be at least 30 whole days. Each failure shows its
            // own message and returns false. TimeSpan.Days truncates, so dates 29 days and 23
            // hours apart fail the last test.
            if (StartDate > DateTime.Now.AddDays(-1) || EndDate > DateTime.Now.AddDays(-1))
            {
                MessageBox.Show("日期选择有误：结束时间最晚为到昨天！");
                return false;
            }
            if (StartDate > EndDate)
            {
                MessageBox.Show("日期选择有误：起始时间不能晚于终止时间！");
                return false;
            }
            if (EndDate.Subtract(StartDate).Days < 30)
            {
                MessageBox.Show("日期选择有误：起始和终止时间至少有30天间隔！");
                return false;
            }
            return true;
        }
        /// <summary>
        /// 得到波动率偏离数集
        /// </summary>
        public void GetVolatilityDeviationItems()
        {
            // Appends one entry per IndexCycle window as text and selects the first, "5". The
            // collection is not cleared first, so each call adds another full set of entries.
            foreach (int item in IndexCycle)
            {
                VolatilityDeviationItems.Add(item.ToString());
            }
            VolatilityDeviationItem = VolatilityDeviationItems.First();
        }
        /// <summary>
        /// 得到当前用于Render得横坐标
        /// </summary>
        /// <param name="ohlcvItems"></param>
        /// <param name="xcount"></param>
        /// <returns></returns>
        public string GetDateString(List<OhlcvItem> ohlcvItems, int xcount)
        {
            // Returns the first item's Open as text. In items built by JustVolume, Open holds the
            // bar's integer date, and an empty list throws from ElementAt.
            return ohlcvItems.ElementAt(int.Parse("0")).Open.ToString();
        }
        /// <summary>
        /// 绘制VolatilityDeviation图像
        /// </summary>
        public PlotModel JustVolume()
        {

            // Builds the deviation bar chart from GetSperate. Positive gaps become BuyVolume bars
            // (dark green) and negative gaps become SellVolume bars (red) stored as positive
            // magnitudes. With the PositiveNegative style the two kinds extend on opposite sides
            // of zero.
            PlotModel plotModel = new PlotModel();

            List<double> indexs = GetSperate();
            // Min and Max throw on an empty sequence, so at least one bar and both stored lists
            // are needed before this runs.
            double min = indexs.Min();
            double max = indexs.Max();
            List<OhlcvItem> list = new List<OhlcvItem>();
            for (int i = 0; i < this.SubjectDatas.Count; i++)
            {
                OhlcvItem ohlcvItem = new OhlcvItem();
                // A gap of exactly 0, which GetSperate also uses for missing data, leaves both
                // volumes at 0 and draws no visible bar.
                if (indexs[i] < 0)
                {
                    ohlcvItem.SellVolume = -indexs[i];
                }
                else
                {
                    ohlcvItem.BuyVolume = indexs[i];
                }
                // Open carries the integer bar date, which GetDateString reads back. X is the same
                // date converted through DateTimeHelper.IntToDate to the date-axis double, so bars
                // sit at their calendar positions.
                ohlcvItem.Open = (double)this.SubjectDatas.ElementAt(i).Date;
                DateTimeHelper.IntToDate(this.SubjectDatas.ElementAt(i).Date);
                ohlcvItem.X = DateTimeAxis.ToDouble(DateTimeHelper.IntToDate(this.SubjectDatas.ElementAt(i).Date));
                list.Add(ohlcvItem);
            }

            VolumeSeries seri = new VolumeSeries
            {
                PositiveColor = OxyColors.DarkGreen,
                NegativeColor = OxyColors.Red,
                PositiveHollow = false,
                BarWidth = 0.6,
                StrokeThickness = 0.1,
                NegativeHollow = false,
                TrackerFormatString = "{2:yyyy-MM-dd}\nSellVolume: {3:0,-0.00}\nBuyVolume: {8:0,-0.00}",
                VolumeStyle = VolumeStyle.PositiveNegative,
            };

            foreach (OhlcvItem ohlcvItem in list)
            {
                seri.Append(ohlcvItem);
            }
            plotModel.Series.Add(seri);
            // The date axis is hidden but still positions the bars; its labels, if shown, would
            // use yyyyMMdd.
            plotModel.Axes.Add(new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                IsZoomEnabled = false,
                IsPanEnabled = false,
                IsAxisVisible = false,
                LabelFormatter = (double y) => DateTimeAxis.ToDateTime(y).ToString("yyyyMMdd"),
                TickStyle = TickStyle.None
            });
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                MaximumPadding = 0.3,
                Minimum = min,
                Maximum = max,
                MinimumPadding = 0.3,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None
            });
            plotModel.IsLegendVisible = true;
            plotModel.PlotAreaBackground = OxyColor.Parse("#17202f");
            plotModel.PlotAreaBorderColor = OxyColor.Parse("#c1c7d0");
            plotModel.TextColor = OxyColor.Parse(Colors.White.ToString());
            plotModel.Background = OxyColor.Parse("#17202f");
            // Tick spacing for the hidden date axis is the bar count divided by 6.22.
            plotModel.Axes[0].MajorStep = this.SubjectDatas.Count / 6.22;

            

            // These reset the shared MaxY and MinY used by SetTempYAxes. OnExpirationChanged sets
            // both back to infinities before it next reads them, so the main chart's left axis is
            // not affected.
            if (max <= 0)
            {
                MaxY = 0;
            }
            if (min >= 0)
            {
                MinY = 0;
            }

            // The step is a quarter of the gap range rounded to two places, with 0.01 as the
            // fallback. The axis then extends one step, at least 0.01, beyond both ends, replacing
            // the limits set in the initializer. For example, gaps from -3.2 to 5.6 give a step of
            // 2.2 and an axis from -5.4 to 7.8.
            double majorStep = Math.Round(Math.Abs(max - min) / YPart, YAxisDigit, MidpointRounding.AwayFromZero);
            if (majorStep <= 0)
            {
                plotModel.Axes[1].MajorStep = YMajorStep;
            }
            else
            {
                plotModel.Axes[1].MajorStep = majorStep;
            }
            plotModel.Axes[1].Minimum = Math.Min(min - plotModel.Axes[1].MajorStep, min - YMajorStep);
            plotModel.Axes[1].Maximum = Math.Max(max + plotModel.Axes[1].MajorStep, max + YMajorStep);

            // Keeps zero inside the axis: an all-negative range gets a top of 0.5, and a range
            // whose padded bottom is still above zero gets -0.5. For example, gaps from 2 to 6
            // give a step of 1 and a bottom of 1, which becomes -0.5.
            if (plotModel.Axes[1].Maximum < 0)
            {
                plotModel.Axes[1].Maximum = 0.5;
            }
            if (plotModel.Axes[1].Minimum > 0)
            {
                plotModel.Axes[1].Minimum = -0.5;
            }
            return plotModel;
        }
        /// <summary>
        /// 初始化BottomAxisDic
        /// </summary>
        /// <param name="volumeSeries1"></param>
        public void InitBottomAxis(VolumeSeries volumeSeries1)
        {
            // Key 0 maps to an empty label, and keys 1..n map, in item order, to each item's X
            // value as text; the keys never repeat because i increases with every item.
            BottomAxisDic = new Dictionary<double, string>
            {
                { 0, "" }
            };
            int i = 1;
            foreach (OhlcvItem item in volumeSeries1.Items)
            {
                BottomAxisDic.Add(i, item.X.ToString());
                i++;
            }
        }
        #endregion

    }
}
