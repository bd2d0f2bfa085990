/*
 * Holds the view-model and control types for an option quote and offer screen, built on
 * change-notifying GetValue/SetValue properties that the UI binds to. OptionTPortfolio runs a
 * two-list column chooser: InitParam fills the left list with twenty preset columns, and the add
 * and remove commands move one column at a time between the left and right lists while keeping a
 * current selection in each. OptionExpiration holds one expiry month and keeps its MonthInfo text
 * rebuilt whenever the underlying code or the remaining days change.
 * OptionTOfferOptionQuoteMonitor is a templated control whose jump command publishes its quote
 * code through the event aggregator. Members marked JsonIgnore stay out of saved JSON.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.Log;
using HSUCF.WPF.Core;
using SELLAFEN.OptionBase;
using IUV.Common.Models;
using Newtonsoft.Json;

namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>
    /// 期权做市组合界面
    /// </summary>
    public class OptionTPortfolio : Region
    {
        #region 构造方法

        /// <summary>
        /// Every new portfolio gets a fresh Guid, and both lists start empty but non-null, so
        /// bindings and Add/Remove work before InitParam runs; LeftSelectedMonitor starts as a
        /// blank column rather than null.
        /// </summary>
        public OptionTPortfolio()
        {
            Id = Guid.NewGuid();

            LeftMonitors = new ObservableCollection<ColumnSubject>();
            LeftSelectedMonitor = new ColumnSubject();

            RightMonitors = new ObservableCollection<ColumnSubject>();
        }

        #endregion

        #region 属性

        /// <summary>
        /// Owner is not written to JSON, so a deserialized portfolio comes back with Owner null and
        /// it must be set again.
        /// </summary>
        [JsonIgnore]
        public object Owner { get; set; }
        /// <summary>
        /// Id is serialized, so loading saved JSON replaces the Guid made in the constructor with
        /// the saved one.
        /// </summary>
        public Guid Id { get; set; }
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// Add takes items out of this list and Remove puts them back, so a column moved by either
        /// command leaves one list as it enters the other.
        /// </summary>
        public ObservableCollection<ColumnSubject> LeftMonitors
        {
            get { return GetValue(() => LeftMonitors); }
            set { SetValue(() => LeftMonitors, value); }
        }

        public ColumnSubject LeftSelectedMonitor
        {
            get { return GetValue(() => LeftSelectedMonitor); }
            set { SetValue(() => LeftSelectedMonitor, value); }
        }
        public ObservableCollection<ColumnSubject> RightMonitors
        {
            get { return GetValue(() => RightMonitors); }
            set { SetValue(() => RightMonitors, value); }
        }

        /// <summary>
        /// This is the selection in RightMonitors, and Remove acts on it rather than on the command
        /// argument.
        /// </summary>
        public ColumnSubject SelectedMonitors
        {
            get { return GetValue(() => SelectedMonitors); }
            set { SetValue(() => SelectedMonitors, value); }
        }

        #endregion

        #region 指令

        /// <summary>
        /// Each read of a command property builds a new RelayCommand, so the UI gets a different
        /// command instance every time it reads it.
        /// </summary>
        [JsonIgnore]
        public ICommand AddCommand
        {
            get
            {
                return new RelayCommand<ColumnSubject>(Add);
            }
        }


        [JsonIgnore]
        public ICommand RemoveCommand
        {
            get
            {
                return new RelayCommand<ColumnSubject>(Remove);
            }
        }

        /// <summary>
        /// Double-clicking a left item does the same as AddCommand, and double-clicking on the
        /// right (below) does the same as RemoveCommand.
        /// </summary>
        [JsonIgnore]
        public ICommand DoubleClickCommand
        {
            get
            {
                return new RelayCommand<ColumnSubject>(Add);
            }
        }
        [JsonIgnore]
        public ICommand RightDoubleClickCommand
        {
            get
            {
                return new RelayCommand<ColumnSubject>(Remove);
            }
        }

        /// <summary>
        /// Null arguments are ignored. The left selection moves to the first remaining left item
        /// because the item just taken out may have been the selected one. For example, with left
        /// [A,B,C] and B added, left becomes [A,C], LeftSelectedMonitor becomes A, and B is
        /// appended on the right and selected.
        /// </summary>
        private void Add(ColumnSubject obj)
        {
            if (obj == null) return;

            // Exceptions are logged and swallowed, so the command never throws into the UI, but
            // any step done before the failure stays done.
            try
            {
                LeftMonitors.Remove(obj);
                LeftSelectedMonitor = LeftMonitors.FirstOrDefault();

                RightMonitors.Add(obj);
                SelectedMonitors = obj;
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// The argument is overwritten with SelectedMonitors, so whatever row the UI passes, the
        /// current right selection is what moves. For example, with right [X,Y] and Y selected, Y
        /// is appended to the left list, right becomes [X], and X is selected. When the right list
        /// empties, SelectedMonitors becomes null and the next Remove returns early.
        /// </summary>
        private void Remove(ColumnSubject obj)
        {
            if (RightMonitors == null) return;
            obj = SelectedMonitors;

            if (obj == null) return;

            try
            {
                LeftMonitors.Add(obj);
                LeftSelectedMonitor = LeftMonitors.FirstOrDefault();

                RightMonitors.Remove(obj);
                SelectedMonitors = RightMonitors.FirstOrDefault();
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Only the left list is rebuilt; RightMonitors, SelectedMonitors and LeftSelectedMonitor
        /// are left as they were.
        /// </summary>
        public void InitParam()
        {
            GetColumnClass();
        }

        /// <summary>
        /// 初始化列下拉框
        /// </summary>
        public void GetColumnClass()
        {
            // A new collection is assigned rather than the old one cleared, so SetValue reports
            // the change and bindings switch to the new list. ColumnLocation runs 0 to 19 in list
            // order. Columns already on the right are not filtered out, so calling this again can
            // put the same column name in both lists.
            LeftMonitors = new ObservableCollection<ColumnSubject>
            {
                new ColumnSubject {ColumnName = "种类", ColumnCode = "Variety", ColumnLocation = 0},
                new ColumnSubject {ColumnName = "名称", ColumnCode = "StockName", ColumnLocation = 1},
                new ColumnSubject {ColumnName = "买卖权", ColumnCode = "OptionType", ColumnLocation = 2},
                new ColumnSubject {ColumnName = "行权价", ColumnCode = "OptionStrikeP", ColumnLocation = 3},
                new ColumnSubject {ColumnName = "持仓量", ColumnCode = "OpenInt",ColumnLocation = 4},
                new ColumnSubject {ColumnName = "买价", ColumnCode = "买价",ColumnLocation = 5},
                new ColumnSubject {ColumnName = "买量", ColumnCode = "买量",ColumnLocation = 6},
                new ColumnSubject {ColumnName = "卖价", ColumnCode = "卖价",ColumnLocation = 7},
                new ColumnSubject {ColumnName = "卖量", ColumnCode = "卖量",ColumnLocation = 8},
                new ColumnSubject {ColumnName = "最新价", ColumnCode = "最新价",ColumnLocation = 9},
                new ColumnSubject {ColumnName = "昨收", ColumnCode = "昨收",ColumnLocation = 10},
                new ColumnSubject {ColumnName = "涨跌", ColumnCode = "涨跌",ColumnLocation = 11},
                new ColumnSubject {ColumnName = "涨幅", ColumnCode = "涨幅",ColumnLocation = 12},
                new ColumnSubject {ColumnName = "振幅", ColumnCode = "振幅",ColumnLocation = 13},
                new ColumnSubject {ColumnName = "今开", ColumnCode = "今开",ColumnLocation = 14},
                new ColumnSubject {ColumnName = "最高", ColumnCode = "最高",ColumnLocation = 15},
                new ColumnSubject {ColumnName = "最低", ColumnCode = "最低",ColumnLocation = 16},
                new ColumnSubject {ColumnName = "成交量", ColumnCode = "DealVol",ColumnLocation = 17},
                new ColumnSubject {ColumnName = "成交额", ColumnCode = "DealMoney",ColumnLocation = 18},
                new ColumnSubject {ColumnName = "合约状态", ColumnCode = "OptionStatus", ColumnLocation = 19}
            };
        }
    }

    /// <summary>
    /// Pairs one list of columns with a selected column; the constructor makes the list empty and
    /// non-null.
    /// </summary>
    public class ColumnSubjectList : ViewModelBase
    {
        #region 构造方法

        public ColumnSubjectList()
        {
            Monitors = new ObservableCollection<ColumnSubject>();
        }

        #endregion

        #region 属性
        public ObservableCollection<ColumnSubject> Monitors
        {
            get { return GetValue(() => Monitors); }
            set { SetValue(() => Monitors, value); }
        }
        public ColumnSubject SelectedMonitors
        {
            get { return GetValue(() => SelectedMonitors); }
            set { SetValue(() => SelectedMonitors, value); }
        }
        #endregion
    }

    public class ColumnSubject : ViewModelBase
    {
        #region 构造方法

        /// <summary>
        /// Every new column, including the preset ones from GetColumnClass, starts with IsVisible
        /// false, since nothing there sets it.
        /// </summary>
        public ColumnSubject()
        {
            IsVisible = false;
        }

        #endregion

        #region 属性
        public string ColumnName
        {
            get { return GetValue(() => ColumnName); }
            set { SetValue(() => ColumnName, value); }
        }
        public string ColumnCode
        {
            get { return GetValue(() => ColumnCode); }
            set { SetValue(() => ColumnCode, value); }
        }
        public int ColumnLocation
        {
            get { return GetValue(() => ColumnLocation); }
            set { SetValue(() => ColumnLocation, value); }
        }
        public bool IsVisible
        {
            get { return GetValue(() => IsVisible); }
            set { SetValue(() => IsVisible, value); }
        }
        /// <summary>The column's display name: saved groups and the preset lists name columns by it.</summary>
        [JsonIgnore]
        public string Name { get { return ColumnName; } }
        /// <summary>
        /// Also mirrors ColumnName; neither alias is written to JSON, so after loading both come
        /// from the restored ColumnName.
        /// </summary>
        [JsonIgnore]
        public string PropertyName { get { return ColumnName; } }
        #endregion
    }


    /// <summary>
    /// 期权到期月
    /// </summary>
    public class OptionExpiration : ViewModelBase
    {
        public OptionExpiration()
        {
        }
        /// <summary>
        /// 到期月
        /// </summary>
        public string Month
        {
            get { return GetValue(() => Month); }
            set { SetValue(() => Month, value); }
        }
        /// <summary>
        /// 最后交易日
        /// </summary>
        public int LastedExpireDate
        {
            get { return GetValue(() => LastedExpireDate); }
            set { SetValue(() => LastedExpireDate, value); }
        }
        /// <summary>
        /// 是否为最后一天
        /// </summary>
        public bool isLastTradeDay
        {
            get { return GetValue(() => isLastTradeDay); }
            set { SetValue(() => isLastTradeDay, value); }
        }
        /// <summary>
        /// 代码
        /// </summary>
        public HSQCOTSubjectCode UnderlyingCode
        {
            get { return GetValue(() => UnderlyingCode); }
            // After storing the value, MonthInfo is rebuilt as the subject code, three spaces and
            // the days remaining, so code "ABC" with 12 days gives "ABC   12". Setting null leaves
            // the old MonthInfo in place.
            set
            {
                SetValue(() => UnderlyingCode, value);

                if (UnderlyingCode != null)
                {
                    MonthInfo = UnderlyingCode.SubjectCode + "   " + CalendarDaysRemaining;
                }
            }
        }
        /// <summary>
        /// 期权合约组合
        /// </summary>
        private List<OTOptionTCode> _optionTCodes;
        /// <summary>
        /// Uses a plain field with no change notification, so bindings are not told when the list
        /// is replaced.
        /// </summary>
        public List<OTOptionTCode> OptionTCodes
        {
            get { return _optionTCodes; }
            set { _optionTCodes = value; }
        }
        /// <summary>
        /// 剩余天数
        /// </summary>
        public int CalendarDaysRemaining
        {
            get { return GetValue(() => CalendarDaysRemaining); }
            // Rebuilds MonthInfo the same way as the UnderlyingCode setter, so MonthInfo ends up
            // the same whichever of the two is set last. It only changes once UnderlyingCode is
            // non-null.
            set
            {
                SetValue(() => CalendarDaysRemaining, value);

                if (UnderlyingCode != null)
                {
                    MonthInfo = UnderlyingCode.SubjectCode + "   " + CalendarDaysRemaining;
                }
            }
        }
        /// <summary>
        /// 到期月 
        /// </summary>
        public string MonthInfo
        {
            get { return GetValue(() => MonthInfo); }
            set { SetValue(() => MonthInfo, value); }
        }
        /// <summary>The expiry month text (yyMM) the strike filters compare with.</summary>
        public string ExpirationDateStr { get { return Month; } }
        /// <summary>Exercise range, contract class flag, end time and request key of the month's contracts (set by GetMonth).</summary>
        public string ShowName { get { return GetValue(() => ShowName); } set { SetValue(() => ShowName, value); } }
        public int ProdBelongType { get { return GetValue(() => ProdBelongType); } set { SetValue(() => ProdBelongType, value); } }
        public int EndTime { get { return GetValue(() => EndTime); } set { SetValue(() => EndTime, value); } }
        public string OptionClassKey { get { return GetValue(() => OptionClassKey); } set { SetValue(() => OptionClassKey, value); } }
    }


    /// <summary>
    /// 挂牌标的代码快照图形监控
    /// </summary>
    public class OptionTOfferOptionQuoteMonitor : PluginBase
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public OptionTOfferOptionQuoteMonitor()
        {

        }
        /// <summary>
        /// Overriding the default style key makes WPF look up this control's template by its own
        /// type instead of by the PluginBase style.
        /// </summary>
        static OptionTOfferOptionQuoteMonitor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionTOfferOptionQuoteMonitor), new FrameworkPropertyMetadata(typeof(OptionTOfferOptionQuoteMonitor)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The Loaded handler is attached on every template application, so applying the
            // template again adds another subscription.
            Loaded += OptionTOfferOptionQuoteMonitor_Loaded;
        }

        void OptionTOfferOptionQuoteMonitor_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 期权代码关键字
        /// </summary>
        [CloneIgnore]
        [JsonIgnore]
        public QuoteCode StockCodeKey
        {
            // A plain CLR property, kept out of cloning and JSON, so setting it raises no
            // property-change notification for bindings.
            get { return _stockCodeKeyl; }
            set { _stockCodeKeyl = value; }
        }
        private QuoteCode _stockCodeKeyl;

        /// <summary>
        /// 自定义品种
        /// </summary>
        public List<VarietyInfo> CustomerVarietyInfos
        {
            get { return (List<VarietyInfo>)GetValue(CustomerVarietyInfosProperty); }
            set { SetValue(CustomerVarietyInfosProperty, value); }
        }

        /// <summary>
        /// Registered with a null default and no change callback, so setting it only stores the
        /// list and updates bindings.
        /// </summary>
        public static readonly DependencyProperty CustomerVarietyInfosProperty
            = DependencyProperty.Register("CustomerVarietyInfos", typeof(List<VarietyInfo>), typeof(OptionTOfferOptionQuoteMonitor),
                new PropertyMetadata(null));

        /// <summary>
        /// 标的代码（关键字）
        /// </summary>
        public QuoteCode IVStockCodeKey
        {
            get { return (QuoteCode)GetValue(IVStockCodeKeyProperty); }
            set { SetValue(IVStockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Registered like CustomerVarietyInfos, with a null default and no callback; the jump
        /// command below reads StockCodeKey, not this key.
        /// </summary>
        public static readonly DependencyProperty IVStockCodeKeyProperty
            = DependencyProperty.Register("IVStockCodeKey", typeof(QuoteCode), typeof(OptionTOfferOptionQuoteMonitor),
                new PropertyMetadata(null));

        #region 交互指令

        /// <summary>
        /// 关闭快照窗口
        /// </summary>
        [JsonIgnore]
        public ICommand CloseSnapshotChartCommand
        {
            get
            {
                return new RelayCommand(CloseSnapshotChart);
            }
        }

        /// <summary>
        /// 关闭快照窗口
        /// </summary>
        private void CloseSnapshotChart()
        {
        }

        [JsonIgnore]
        public ICommand JumpToTimeSharingGraphCommand
        {
            get { return new RelayCommand(JumpToTimeSharingGraph); }
        }

        private void JumpToTimeSharingGraph()
        {
            // Sends a TOfferQuoteCode built from StockCodeKey's product and market codes to
            // whatever subscribes to that message type. StockCodeKey must be set first, because a
            // null key throws here before anything is published.
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode() { Code = StockCodeKey.ProdCode, MarketCode = StockCodeKey.MarketCode });
        }


        #endregion
    }
}
