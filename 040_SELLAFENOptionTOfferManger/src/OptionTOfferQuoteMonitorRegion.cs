/*
 * Holds the state of a view model that monitors option quotes and positions: the market type,
 * option classes, expiration dates, strike prices, aggregate groups and the quote-code lists used
 * for subscription. Most bindable properties store their value through the base class's
 * GetValue/SetValue, passing a lambda that names the property. The subscription lists, monitor
 * results and option-class info instead sit in plain private fields behind pass-through accessors.
 * Properties marked JsonIgnore are left out when Newtonsoft.Json serializes the object, so only
 * the remaining public ones take part. Commands route UI actions to handler methods of this class,
 * and CancelSubcrib releases the quote subscription for two code lists and detaches the
 * published-snapshot handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Concurrent;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;
using IUV.Adapter.Quote;
using SELLAFEN.OptionBase;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using HSUCF.WPF.Controls;
using SELLAFEN.CalculateModule;
using System.Windows.Input;
using System.Threading;
using Newtonsoft.Json;

namespace SELLAFEN.OptionTOfferManger
{
    #region 辅助类

    //期权报价模块类
    /// <summary>
    /// 期权报价和持仓综合监控区域
    /// </summary>
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        /// <summary>
        /// The three lock objects are readonly, so each can be assigned only in a constructor or
        /// field initializer; they cannot be replaced later, which would let two threads lock
        /// different objects while guarding the same data.
        /// </summary>
        private readonly object initLock;
        private readonly object portfolioLock;
        private readonly object optionLock;
        private string currentMarketCode;
        private CancellationTokenSource refreshCancellation;
        private string reservedText;
        private Dictionary<string, OTMonitorInfo> lastMonitorInfos;
        private List<OptionClassInfo> optionClassInfoList;
        private bool isFirst;
        private List<QuoteCode> baseOptionQuotes;
        private Dictionary<string, QuoteSnapshot> productSnapshots;
        private List<QuoteCode> optionIvQuotes;
        private List<QuoteCode> underlyingQuotes;
        private Window ownerWindow;
        private Dictionary<string, QuoteSnapshot> snapshotsByCode;
        private ObservableCollection<OptionExpiration> lastExpirations;
        private Dictionary<string, OTOptionCode> optionCodesByName;
        private int pendingCount;
        /// <summary>
        /// ConcurrentDictionary permits reads and writes from several threads without an outer
        /// lock; the pending map is keyed by QuoteKey while the latest map is keyed by a code
        /// string.
        /// </summary>
        private ConcurrentDictionary<QuoteKey, QuoteSnapshot> pendingSnapshotsByKey;
        private ConcurrentDictionary<string, QuoteSnapshot> latestSnapshotsByCode;
        /// <summary>
        /// Static, so a single queue is shared by every instance of this class rather than one per
        /// region.
        /// </summary>
        private static OEventQueue eventQueue;
        private object snapshotLock;
        private bool isSubscribed;
        private object subscribeLock;

        /// <summary>
        /// Private get/set method pairs like this one read and write a field directly, bypassing
        /// the base class's GetValue/SetValue storage used by the bindable properties.
        /// </summary>
        private string GetCurrentMarketCode()
        {
            return currentMarketCode;
        }

        private void SetCurrentMarketCode(string value)
        {
            currentMarketCode = value;
        }

        /// <summary>
        /// Hands out and replaces the dictionary reference itself, so a caller that mutates the
        /// returned dictionary changes the state this region holds.
        /// </summary>
        public Dictionary<string, OTMonitorInfo> LastMonitorInfos
        {
            get { return lastMonitorInfos; }
            set { lastMonitorInfos = value; }
        }
        /// <summary>
        /// 行情类型(品种)
        /// </summary>
        public string MarketType
        {
            // Has no JsonIgnore, so the chosen market type is included when the region is
            // serialized, unlike most of the collections that follow.
            get { return this.GetValue<string>(() => MarketType); }
            set { this.SetValue<string>(() => MarketType, value); }
        }
        /// <summary>
        /// 品种集合
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<HSQCOTSubjectCode> SubjectCodeInfos
        {
            get { return this.GetValue<ObservableCollection<HSQCOTSubjectCode>>(() => SubjectCodeInfos); }
            set { this.SetValue<ObservableCollection<HSQCOTSubjectCode>>(() => SubjectCodeInfos, value); }
        }

        /// <summary>
        /// 品种期权集合
        /// </summary>
        [JsonIgnore]
        public IList<QuoteSnapshot> ProductOptionList
        {
            get { return this.GetValue<IList<QuoteSnapshot>>(() => ProductOptionList); }
            set { this.SetValue<IList<QuoteSnapshot>>(() => ProductOptionList, value); }
        }
        /// <summary>
        /// 该品种类型下的期权类型集合
        /// </summary>
        [JsonIgnore]
        public List<OTOptionClass> OptionClasss
        {
            get { return this.GetValue<List<OTOptionClass>>(() => OptionClasss); }
            set { this.SetValue<List<OTOptionClass>>(() => OptionClasss, value); }
        }
        /// <summary>
        /// 所有的期权类型（需要在所有F切换Tab下的期权类型都一样）
        /// </summary>
        [JsonIgnore]
        public List<OTOptionClass> AllOptionClasss
        {
            get { return this.GetValue<List<OTOptionClass>>(() => AllOptionClasss); }
            set { this.SetValue<List<OTOptionClass>>(() => AllOptionClasss, value); }
        }
        /// <summary>
        /// 期权界面当前期权类型
        /// </summary>
        [JsonIgnore]
        public OTOptionClass CurOptionClass
        {
            get { return this.GetValue<OTOptionClass>(() => CurOptionClass); }
            set { this.SetValue<OTOptionClass>(() => CurOptionClass, value); }
        }
        /// <summary>
        /// 接口返回的行情类型（Excel中对应的期权类型集合）
        /// </summary>
        public List<OptionClassInfo> OptionClassInfos
        {
            // Field-backed and not JsonIgnore, so this list is serialized; the getter returns the
            // same list instance rather than a copy.
            get { return optionClassInfoList; }
            set { optionClassInfoList = value; }
        }
        /// <summary>
        /// 首次刷新期权类型界面的标识
        /// </summary>
        public bool IsFirst
        {
            get { return isFirst; }
            set { isFirst = value; }
        }
        /// <summary>
        /// 当前的期权类型接口返回的所有到期日集合
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<OptionExpiration> OptionExpirations
        {
            get { return this.GetValue<ObservableCollection<OptionExpiration>>(() => OptionExpirations); }
            set { this.SetValue<ObservableCollection<OptionExpiration>>(() => OptionExpirations, value); }
        }
        /// <summary>
        /// 当前界面的期权类型的所有到期日集合
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<OptionExpiration> CurOptionExpirations
        {
            get { return this.GetValue<ObservableCollection<OptionExpiration>>(() => CurOptionExpirations); }
            set { this.SetValue<ObservableCollection<OptionExpiration>>(() => CurOptionExpirations, value); }
        }
        /// <summary>
        /// 所有品种
        /// </summary>
        public List<QuoteSnapshot> AllSublectCodes
        {
            // Stored through GetValue/SetValue yet without JsonIgnore, so it is serialized
            // together with MarketType and MarketTypeList.
            get { return this.GetValue<List<QuoteSnapshot>>(() => AllSublectCodes); }
            set { this.SetValue<List<QuoteSnapshot>>(() => AllSublectCodes, value); }
        }
        /// <summary>
        /// 行情类型集合
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get { return this.GetValue<ObservableCollection<MarketTranslate>>(() => MarketTypeList); }
            set { this.SetValue<ObservableCollection<MarketTranslate>>(() => MarketTypeList, value); }
        }
        /// <summary>
        /// 行权价数字集合
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<string> ExercisePriceNumberList
        {
            get { return this.GetValue<ObservableCollection<string>>(() => ExercisePriceNumberList); }
            set { this.SetValue<ObservableCollection<string>>(() => ExercisePriceNumberList, value); }
        }

        /// <summary>
        /// 所有列包含的币种
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<ColumnSubject> AllColumnSubject
        {
            get { return this.GetValue<ObservableCollection<ColumnSubject> >(()=> AllColumnSubject); }
            set { this.SetValue<ObservableCollection<ColumnSubject> >(()=> AllColumnSubject, value); }
        }
        /// <summary>
        /// 行权价数字（期权界面的当前行权价，选择时使用）
        /// </summary>
        [JsonIgnore]
        public string ExercisePriceNumber
        {
            get { return this.GetValue<string>(() => ExercisePriceNumber); }
            set { this.SetValue<string>(() => ExercisePriceNumber, value); }
        }

        /// <summary>
        /// 当前的聚合list
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FiyAggregateClass> ClassfiyAggregates
        {
            get { return this.GetValue<ObservableCollection<FiyAggregateClass>>(() => ClassfiyAggregates); }
            set { this.SetValue<ObservableCollection<FiyAggregateClass>>(() => ClassfiyAggregates, value); }
        }
        /// <summary>
        /// 当前的聚合期权
        /// </summary>
        [JsonIgnore]
        public FiyAggregateClass ClassfiyAggregate
        {
            get { return this.GetValue<FiyAggregateClass>(() => ClassfiyAggregate); }
            // A null assignment falls back to the first entry of ClassfiyAggregates, for example
            // setting null while the collection holds A and B stores A; the property ends up null
            // only when ClassfiyAggregates is itself null or empty.
            set { this.SetValue<FiyAggregateClass>(() => ClassfiyAggregate, value ?? ClassfiyAggregates?.FirstOrDefault()); }
        }

        //--------------------------订阅相关
        /// <summary>
        /// 基础期权代码对象
        /// </summary>
        public List<QuoteCode> BaseOptionQuoteList
        {
            // The three QuoteCode lists are plain fields exposed by reference; they are the lists
            // passed to the quote adapter, as CancelSubcrib does with the base-option and
            // implied-volatility lists.
            get { return baseOptionQuotes; }
            set { baseOptionQuotes = value; }
        }
        /// <summary>
        /// 基础期权报价
        /// </summary>
        private Dictionary<string, QuoteSnapshot> GetProductSnapshots()
        {
            // Private accessor pair, so these snapshots stay out of serialization and cannot be
            // reached from outside the class.
            return productSnapshots;
        }

        private void SetProductSnapshots(Dictionary<string, QuoteSnapshot> value)
        {
            productSnapshots = value;
        }

        /// <summary>
        /// 隐含波幅期权代码对象
        /// </summary>
        public List<QuoteCode> OptionIVQuoteList
        {
            get { return optionIvQuotes; }
            set { optionIvQuotes = value; }
        }
        /// <summary>
        /// 标的物代码对象
        /// </summary>
        public List<QuoteCode> UnderlyingQuoteList
        {
            get { return underlyingQuotes; }
            set { underlyingQuotes = value; }
        }
        /// <summary>
        /// 窗体
        /// </summary>
        private void SetOwnerWindow(Window value)
        {
            ownerWindow = value;
        }

        private Window GetOwnerWindow()
        {
            return ownerWindow;
        }

        /// <summary>
        /// Another private pair, mapping a code string to its QuoteSnapshot; like the product
        /// snapshots, it is only read or replaced from inside the class.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> GetSnapshotsByCode()
        {
            return snapshotsByCode;
        }

        private void SetSnapshotsByCode(Dictionary<string, QuoteSnapshot> value)
        {
            snapshotsByCode = value;
        }
        /// <summary>
        /// 保存之前的当前币种期权集合
        /// </summary>
        public ObservableCollection<OptionExpiration> lastCurOptionExpirations
        {
            // Lower-case public property wrapping lastExpirations; it holds whatever collection
            // reference was assigned, so later changes made to that same collection object are
            // visible through it until a different collection is stored.
            get { return lastExpirations; }
            set { lastExpirations = value; }
        }
        /// <summary>
        /// 取消订阅
        /// </summary>
        public void CancelSubcrib()
        {
            //---------取消订阅标的物和基础期权代码
            IuvContext.QuoteAdapter.Subscribe(BaseOptionQuoteList, this, SubscribeType.Unsubscribe);
            // The implied-volatility list is released the same way, passing
            // SubscribeType.Unsubscribe and this region as the subscriber argument.
            IuvContext.QuoteAdapter.Subscribe(OptionIVQuoteList, this, SubscribeType.Unsubscribe);
            // Removing the handler stops OnPublished from calling OnSnapshotReceived on this
            // instance; since -= removes one registration at a time, a handler attached twice
            // would still fire once after this line.
            IuvContext.QuoteAdapter.OnPublished -= OnSnapshotReceived;
        }

        /// <summary>
        /// OptionTCodeInfos and TemoOptionTCodeInfos are two separate collections of the same
        /// element type; nothing here ties SelOptionTCode to an item in either of them.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<OTOptionTCode> OptionTCodeInfos
        {
            get { return this.GetValue<ObservableCollection<OTOptionTCode>>(() => OptionTCodeInfos); }
            set { this.SetValue<ObservableCollection<OTOptionTCode>>(() => OptionTCodeInfos, value); }
        }

        [JsonIgnore]
        public ObservableCollection<OTOptionTCode> TemoOptionTCodeInfos
        {
            get { return this.GetValue<ObservableCollection<OTOptionTCode>>(() => TemoOptionTCodeInfos); }
            set { this.SetValue<ObservableCollection<OTOptionTCode>>(() => TemoOptionTCodeInfos, value); }
        }

        [JsonIgnore]
        public OTOptionTCode SelOptionTCode
        {
            get { return this.GetValue<OTOptionTCode>(() => SelOptionTCode); }
            set { this.SetValue<OTOptionTCode>(() => SelOptionTCode, value); }
        }

        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand
        {
            // Each read constructs a new RelayCommand, so two reads return different command
            // objects; a binding that reads the property once keeps its own instance for its
            // lifetime.
            get { return new RelayCommand(NotifyMarketTypeChanged); }
        }

        [JsonIgnore]
        public ICommand OptionClassSelectedCommand
        {
            // The option-class, expiration and setting commands follow the same pattern, each
            // forwarding a parameterless execution to its own handler method.
            get { return new RelayCommand(RefreshOptionData); }
        }

        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get { return new RelayCommand(ReloadAndRefresh); }
        }

        [JsonIgnore]
        public ICommand SettingCommand
        {
            get { return new RelayCommand(ApplySettings); }
        }

        /// <summary>
        /// Unlike the neighbouring commands, this one and DCOperatorCommand carry no JsonIgnore, so
        /// a serializer with default Newtonsoft.Json settings treats them as properties to include.
        /// </summary>
        public ICommand ExportCommand
        {
            get { return new RelayCommand(OnExport); }
        }

        public ICommand DCOperatorCommand
        {
            // Typed as RelayCommand<List<object>>, so the bound command parameter is expected to
            // be a List<object> and is passed on to MenuItem_Click.
            get { return new RelayCommand<List<object>>(MenuItem_Click); }
        }

        [JsonIgnore]
        private Dictionary<string, OTOptionCode> OptionCodesByName
        {
            // Private property over optionCodesByName, mapping a name string to its OTOptionCode;
            // it exposes the dictionary reference directly.
            get { return optionCodesByName; }
            set { optionCodesByName = value; }
        }

        [JsonIgnore]
        public ICommand OTOptionTOpenQuoteMoniterCommand
        {
            // Typed as RelayCommand<OTOptionCode>, so the bound command parameter reaches
            // OpenOptionQuoteMonitor as an OTOptionCode instance.
            get { return new RelayCommand<OTOptionCode>(OpenOptionQuoteMonitor); }
        }

        [JsonIgnore]
        public ICommand ExercisePriceNumberSelectedCommand
        {
            // The strike-price, aggregate and VIX commands take no parameter and, like the others,
            // are rebuilt on every read before forwarding to their handler.
            get { return new RelayCommand(OnExercisePriceNumberSelected); }
        }

        [JsonIgnore]
        public ICommand ClassfiyAggregateCommand
        {
            get { return new RelayCommand(OnClassfiyAggregateSelected); }
        }

        [JsonIgnore]
        public ICommand VIXIndexShowCommand
        {
            get { return new RelayCommand(ShowVixIndex); }
        }
        #endregion
    }
}
