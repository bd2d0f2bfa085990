/*
 * Code-behind for the option arbitrage screen. It holds one account of each type (exchange,
 * future, stock) and loads contract and option code lists from SELLAFENContext.EntrustData. It
 * builds the entrust monitor, hold monitor, option manager, parameter settings, strategy settings
 * and strategy monitor, and publishes the regions as dependency properties. OnOpened loads the
 * code lists once the matching accounts exist, then InitDataType creates the parts and InitOther
 * links them to this container and to each other. AccountChanged stores incoming accounts and
 * reopens the screen when an account ID changes, and OnClosed saves the settings and strategy
 * regions. The region properties go through Dispatcher.Invoke so worker threads can read and set
 * them.
 */
using SELLAFEN.DataCenter;
using HSUCF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary> 
    /// 期权套利主界面
    /// </summary>
    public class OptionArbitrage : QCControl
    {
        /// <summary>
        /// Found by name in the control template during InitOther. Its IsEnabled follows the
        /// strategy monitor's IsSubOrdering, and its Click runs the strategy monitor's CalcDiffSum.
        /// </summary>
        Button button退出;

        /// <summary>
        /// Set to true only after OnOpened completes without an exception, and nothing here sets it
        /// back to false. Until then, AccountChanged just stores a first account of each type
        /// without opening. After that, a first account of a type triggers OnOpened again.
        /// </summary>
        private bool _isLoadingAccounts;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        static OptionArbitrage()
        {
            OAStrategyMonitorRegionProperty = DependencyProperty.Register(nameof(OAStrategyMonitorRegion), typeof(OAStrategyMonitor), typeof(OptionArbitrage));
            ParameterSettingRegionProperty = DependencyProperty.Register(nameof(ParameterSettingRegion), typeof(OAParameterSetting), typeof(OptionArbitrage));
            StrategySettingRegionProperty = DependencyProperty.Register(nameof(StrategySettingRegion), typeof(OAStrategySetting), typeof(OptionArbitrage));
            HoldMonitorRegionProperty = DependencyProperty.Register(nameof(HoldMonitorRegion), typeof(OAHoldMonitor), typeof(OptionArbitrage));
            EntrustMonitorRegionProperty = DependencyProperty.Register(nameof(EntrustMonitorRegion), typeof(OAEntrustMonitor), typeof(OptionArbitrage));
            LoadPercentProperty = loadPercentPropertyKey.DependencyProperty;
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionArbitrage), new FrameworkPropertyMetadata(typeof(OptionArbitrage)));
        }
        #endregion

        #region 属性依赖项

        /// <summary>
        /// OA策略监控
        /// </summary>
        public static readonly DependencyProperty OAStrategyMonitorRegionProperty;
        /// <summary> 
        /// OA策略监控 
        /// </summary> 
        public OAStrategyMonitor OAStrategyMonitorRegion
        {
            // Dispatcher.Invoke runs the read synchronously on the UI thread and blocks the caller
            // until it finishes, so the captured local holds the value when it is returned. When
            // called from the UI thread, the delegate runs directly. The other region properties
            // follow the same pattern.
            get
            {
                OAStrategyMonitor monitor = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    monitor = (OAStrategyMonitor)GetValue(OptionArbitrage.OAStrategyMonitorRegionProperty);
                }));
                return monitor;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionArbitrage.OAStrategyMonitorRegionProperty, value);
                }));
            }
        }

        /// <summary>
        /// OA参数设置
        /// </summary>
        public static readonly DependencyProperty ParameterSettingRegionProperty;
        /// <summary> 
        /// OA参数设置 
        /// </summary> 
        public OAParameterSetting ParameterSettingRegion
        {
            get
            {
                OAParameterSetting manager = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    manager = (OAParameterSetting)GetValue(OptionArbitrage.ParameterSettingRegionProperty);
                }));
                return manager;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionArbitrage.ParameterSettingRegionProperty, value);
                }));
            }
        }

        /// <summary>
        /// OA策略设置
        /// </summary>
        public static readonly DependencyProperty StrategySettingRegionProperty;
        /// <summary> 
        /// OA策略设置 
        /// </summary> 
        public OAStrategySetting StrategySettingRegion
        {
            get
            {
                OAStrategySetting manager = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    manager = (OAStrategySetting)GetValue(OptionArbitrage.StrategySettingRegionProperty);
                }));
                return manager;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionArbitrage.StrategySettingRegionProperty, value);
                }));
            }
        }
        /// <summary>
        /// Returned by GetAccount for EXCHANGE_ACCOUNT. GetPath uses its AccountID to choose the
        /// folder for the saved settings files.
        /// </summary>
        private Account _OptionAccount;
        private Account OptionAccount
        {
            get
            {
                return this._OptionAccount;
            }

            set
            {
                this._OptionAccount = value;
            }
        }

        private Account _FutureAccount;
        private Account FutureAccount
        {
            get
            {
                return this._FutureAccount;
            }

            set
            {
                this._FutureAccount = value;
            }
        }

        private Account _StockAccount;
        private Account StockAccount
        {
            get
            {
                return this._StockAccount;
            }

            set
            {
                this._StockAccount = value;
            }
        }

        private ObservableCollection<MarketTranslate> marketTypeList;
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get
            {
                return marketTypeList;
            }
            set
            {
                marketTypeList = value;
            }
        }

        /// <summary>
        /// Rebuilt by LoadContractCodes from the filtered contract list, but only when that list is
        /// non-empty. Otherwise it keeps its previous value, which may be null.
        /// </summary>
        private Dictionary<string, List<string>> underlyingTypeDict;
        public Dictionary<string, List<string>> UnderlyingTypeDict
        {
            get
            {
                return underlyingTypeDict;
            }
            set
            {
                underlyingTypeDict = value;
            }
        }

        /// <summary>
        /// Holds only OPTION and FUTURES contracts. Null means the list has not been loaded, and
        /// OnOpened uses that to decide whether to request the future account and fetch codes. An
        /// empty list counts as loaded, so OnOpened does not fetch it again.
        /// </summary>
        private List<ContractCodeQueryResponse> _contractCodes;
        /// <summary>
        /// 代码特征
        /// </summary>
        public List<ContractCodeQueryResponse> ContractCodes
        {
            get { return _contractCodes; }
            private set { _contractCodes = value; }
        }

        /// <summary>
        /// Null means the list has not been loaded yet. OnOpened and
        /// LoadOptionCodeInfoToOptionManager fetch it only in that case.
        /// </summary>
        private List<OptionCodeItem> _optionCodes;
        /// <summary>
        /// 实体期权
        /// </summary>
        public List<OptionCodeItem> OptionCodes
        {
            get { return _optionCodes; }
            private set { _optionCodes = value; }
        }

        private OAOptionManager _optionManager;
        /// <summary>
        /// OA业务类
        /// </summary>
        public OAOptionManager OptionManager
        {
            get { return _optionManager; }
            private set { _optionManager = value; }
        }

        /// <summary>
        /// OA持仓监控
        /// </summary>
        public static readonly DependencyProperty HoldMonitorRegionProperty;
        /// <summary> 
        /// OA持仓监控 
        /// </summary> 
        public OAHoldMonitor HoldMonitorRegion
        {
            get
            {
                OAHoldMonitor monitor = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    monitor = (OAHoldMonitor)GetValue(OptionArbitrage.HoldMonitorRegionProperty);
                }));
                return monitor;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionArbitrage.HoldMonitorRegionProperty, value);
                }));
            }
        }

        /// <summary>
        /// OA委托监控
        /// </summary>
        public static readonly DependencyProperty EntrustMonitorRegionProperty;
        /// <summary> 
        /// OA委托监控 
        /// </summary> 
        public OAEntrustMonitor EntrustMonitorRegion
        {
            get
            {
                OAEntrustMonitor monitor = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    monitor = (OAEntrustMonitor)GetValue(OptionArbitrage.EntrustMonitorRegionProperty);
                }));
                return monitor;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionArbitrage.EntrustMonitorRegionProperty, value);
                }));
            }
        }

        /// <summary>
        /// Registered read-only, so outside code can only read the value. Writes go through the key
        /// inside the protected LoadPercent setter, and every change goes through
        /// LoadPercentPropertyChanged.
        /// </summary>
        private static readonly DependencyPropertyKey loadPercentPropertyKey = DependencyProperty.RegisterReadOnly(nameof(LoadPercent), typeof(double), typeof(QCControl), new FrameworkPropertyMetadata(LoadPercentPropertyChanged));
        public static readonly DependencyProperty LoadPercentProperty;
        /// <summary>
        /// 消息处理控件的百分比, 取值在 0-1 之间
        /// </summary>
        public double LoadPercent
        {
            get { return (double)GetValue(LoadPercentProperty); }
            // Writes through the key because the property is read-only, and marshals to the UI
            // thread so loaders running on other threads can report progress.
            protected set
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(loadPercentPropertyKey, value);
                }));
            }
        }
        #endregion

        #region 公有方法

        /// <summary>
        /// 方法扩展点
        /// </summary>
        protected override void OnOpened()
        {
            // Steps in order: ask for the future account if contract codes are missing and the
            // stock account if option codes are missing; fetch each code list only if its account
            // now exists; then build the parts and connect them. A missing account leaves its list
            // null, so the next OnOpened tries again. On an exception, the busy state is still
            // cleared and _isLoadingAccounts stays as it was.
            try
            {
                if (ContractCodes == null)
                {
                    this.AccountNeeded(OptionGroupAccountType.FUTURE_ACCOUNT);
                }
                if (OptionCodes == null)
                {
                    this.AccountNeeded(OptionGroupAccountType.STOCK_ACCOUNT);
                }
                if (OptionCodes == null && GetAccount(OptionGroupAccountType.STOCK_ACCOUNT) != null)
                {
                    this.LoadOptionCodes();
                }
                if (ContractCodes == null && GetAccount(OptionGroupAccountType.FUTURE_ACCOUNT) != null)
                {
                    this.LoadContractCodes();
                }

                this.InitDataType();
                this.InitOther();
                this.IsBusy = false;
                this._isLoadingAccounts = true;
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                UcfContext.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// OA退出后当前界面关闭，又打开
        /// </summary>
        public void OnClosedAndOnOpen()
        {
            // OnClosed saves the current strategy monitor and settings first, because the
            // InitDataType call inside OnOpened replaces every region with new objects read from
            // files. Code lists that are already loaded are kept, because OnOpened fetches only
            // lists that are still null.
            this.OnClosed();
            //再调用方法
            this.OnOpened();
            this.BusyText = string.Empty;
        }
        /// <summary>
        /// 手动查询
        /// </summary>
        public void ManualOnOpen()
        {
            // The hold and entrust monitors must already exist, which means OnOpened has run;
            // before that these calls would hit null regions.
            this.HoldMonitorRegion.QueryHolds();
            this.EntrustMonitorRegion.QueryEntrusts();
        }
        #endregion


        #region 加载数据类

        /// <summary>
        /// 加载数据类
        /// </summary>
        private void InitDataType()
        {
            // The entrust monitor, hold monitor and option manager have to exist before InitOther
            // links them. The two settings loaders read files under GetPath, so their result
            // depends on whether the exchange account has arrived.
            this.InitEntrustMonitorRegion();

            this.InitHoldMonitorRegion();

            this.InitOptionManager();

            this.InitParameterSettingRegion();

            this.InitOAStrategyMonitorRegion();
        }


        /// <summary>
        /// Fetches the contract codes again even if they are already loaded, then passes the
        /// futures pairs to OptionManager, which must already exist. The monitor queries are
        /// null-conditional, so they are skipped if the regions have not been created. BusyText
        /// shows each stage and is cleared at the end.
        /// </summary>
        public void InitFutuOptionInfo()
        {
            //前期准备
            this.BusyText = "正在加载证券信息.......";
            //添加数据
            this.LoadContractCodes();
            //加载策略配置
            this.LoadOptionPairInfoToOptionManager();
            //加载完成
            this.BusyText = "加载委托监控.......";
            this.EntrustMonitorRegion?.QueryFutuEntrusts();
            this.BusyText = "加载持仓监控.......";
            this.HoldMonitorRegion?.QueryFutuHolds();
            this.BusyText = "";
        }

        /// <summary>
        /// Only the strategy monitor and the two settings regions are saved; the hold and entrust
        /// monitors are not. Null-conditional calls let this run before OnOpened has created
        /// anything.
        /// </summary>
        protected override void OnClosed()
        {
            OAStrategyMonitorRegion?.Save();
            ParameterSettingRegion?.Save();
            StrategySettingRegion?.Save();
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// 根据账户类型获取到相应的账户
        /// </summary>
        /// <param name="accountType">账户类型</param>
        /// <returns>账户</returns>
        public override Account GetAccount(OptionGroupAccountType accountType)
        {
            // Any account type other than these three logs an error and returns null. Callers such
            // as OnOpened and GetPath treat null as "account not available yet".
            switch (accountType)
            {
                case OptionGroupAccountType.EXCHANGE_ACCOUNT:
                    return this.OptionAccount;
                case OptionGroupAccountType.FUTURE_ACCOUNT:
                    return this.FutureAccount;
                case OptionGroupAccountType.STOCK_ACCOUNT:
                    return this.StockAccount;
                default:
                    this.LogRegion.AddLog("账户类型错误：", HSUCF.Log.HSLogLevel.ERROR);
                    return null;
            }
        }

        /// <summary>
        /// 账户改变事件
        /// </summary>
        /// <param name="account">账户</param>
        /// <returns></returns>
        protected override Response AccountChanged(Account account)
        {
            // Rules for each account type: the first account is stored, and opens the screen only
            // after the first full open. An account with a different AccountID replaces the stored
            // one and closes and reopens the screen. An account with the same AccountID is
            // ignored. Example: future account A arrives before opening and is only stored; after
            // opening, future account B arrives, so FutureAccount becomes B and OnClosedAndOnOpen
            // runs. A null account or an unknown type returns an error Response.
            if (account == null)
            {
                return new Response
                {
                    HasError = true,
                    ErrorInfo = "账户错误"
                };
            }

            switch (account.AccountType)
            {
                case OptionGroupAccountType.FUTURE_ACCOUNT:
                    if (FutureAccount == null)
                    {
                        this.FutureAccount = account;
                        if (_isLoadingAccounts)
                        {
                            this.OnOpened();
                        }
                    }
                    else if (FutureAccount.AccountID != account.AccountID)
                    {
                        this.FutureAccount = account;
                        this.OnClosedAndOnOpen();
                    }
                    break;
                case OptionGroupAccountType.EXCHANGE_ACCOUNT:
                    if (OptionAccount == null)
                    {
                        this.OptionAccount = account;
                        if (_isLoadingAccounts)
                        {
                            this.OnOpened();
                        }
                    }
                    else if (OptionAccount.AccountID != account.AccountID)
                    {
                        this.OptionAccount = account;
                        this.OnClosedAndOnOpen();
                    }
                    break;
                case OptionGroupAccountType.STOCK_ACCOUNT:
                    if (StockAccount == null)
                    {
                        this.StockAccount = account;
                        if (_isLoadingAccounts)
                        {
                            this.OnOpened();
                        }
                    }
                    else if (StockAccount.AccountID != account.AccountID)
                    {
                        this.StockAccount = account;
                        this.OnClosedAndOnOpen();
                    }
                    break;
                default:
                    return new Response
                    {
                        HasError = true,
                        ErrorInfo = "账户类型错误"
                    };
            }
            return new Response();
        }
        #endregion

        #region 加载

        /// <summary> 
        /// 加载代码 
        /// </summary>
        private void LoadContractCodes()
        {
            // Queries up to 5 times, stopping at the first non-empty result, and sleeps 500 ms
            // after every query, including the successful one. That blocks the calling thread for
            // between 0.5 and 2.5 seconds. If every attempt returns null, ContractCodes keeps its
            // old value; if the last result is an empty list, ContractCodes becomes empty and
            // UnderlyingTypeDict is not rebuilt.
            this.BusyText = "正在加载证券信息.......";
            int count = 0;
            List<ContractCodeQueryResponse> contracts = null;
            while ((contracts == null || contracts.Count == 0) && count < 5)
            {
                contracts = SELLAFENContext.EntrustData.QueryAllContractCode();
                System.Threading.Thread.Sleep(500);
                count++;
            }
            if (contracts != null)
            {
                this.ContractCodes = contracts.Where(p => p.ProductClass == ProductClassType.OPTION || p.ProductClass == ProductClassType.FUTURES).ToList();
            }
            if (this.ContractCodes != null && this.ContractCodes.Count != 0)
            {
                this.UnderlyingTypeDict = OptionHelper.GetUnderlyingTypeDict(this.ContractCodes);
            }
        }

        /// <summary>
        /// 加载期权期货证券持仓监控
        /// </summary>
        private void InitHoldMonitorRegion()
        {
            // Creates a new monitor on every open, so any previous monitor's state is not carried
            // over.
            this.HoldMonitorRegion = new OAHoldMonitor();
        }

        /// <summary>
        /// 加载期权期货证券委托监控
        /// </summary>
        private void InitEntrustMonitorRegion()
        {
            this.EntrustMonitorRegion = new OAEntrustMonitor();
        }

        /// <summary>
        /// 加载OA业务
        /// </summary>
        private void InitOptionManager()
        {
            this.OptionManager = new OAOptionManager();
        }

        /// <summary>
        /// 加载OA策略
        /// </summary>
        private void InitOAStrategyMonitorRegion()
        {
            // Reads the saved strategy monitor from a folder chosen by the exchange account ID. A
            // file that is missing or cannot be read gives null, and then a default monitor is
            // used.
            var path = this.GetPath();
            OAStrategyMonitor strategyMonitor =
               JsonHelper.Read<OAStrategyMonitor>(
                   System.IO.Path.Combine(this.GetRootPath(path), "OAStrategyMonitor.xml"));
            if (strategyMonitor == null)
            {
                strategyMonitor = new OAStrategyMonitor();
            }
            this.OAStrategyMonitorRegion = strategyMonitor;
        }

        /// <summary>
        /// 加载OA设置
        /// </summary>
        private void InitParameterSettingRegion()
        {
            // Uses the same per-account folder as the strategy monitor. Each of the two settings
            // objects falls back to a new default object separately when its file does not give a
            // value.
            var path = this.GetPath();
            OAParameterSetting pars =
                JsonHelper.Read<OAParameterSetting>(
                    System.IO.Path.Combine(this.GetRootPath(path), "OAParameterSetting.xml"));
            if (pars == null)
            {
                pars = new OAParameterSetting();
            }
            this.ParameterSettingRegion = pars;

            OAStrategySetting par =
                JsonHelper.Read<OAStrategySetting>(
                    System.IO.Path.Combine(this.GetRootPath(path), "OAStrategySetting.xml"));
            if (par == null)
            {
                par = new OAStrategySetting();
            }
            this.StrategySettingRegion = par;
        }

        /// <summary>
        /// Matching ignores case because both sides are upper-cased. Example: "io2406-c-3500"
        /// matches a contract stored as "IO2406-C-3500". Returns the first match, or null when the
        /// codes are not loaded or nothing matches. QuoteCode must not be null.
        /// </summary>
        public ContractCodeQueryResponse GetTradeCodeByQuoteCode(string QuoteCode)
        {
            if (ContractCodes != null)
            {
                return ContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == QuoteCode.ToUpper());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 初始化其他设置
        /// </summary>
        private void InitOther()
        {
            // The entrust and hold-risk callbacks are registered with the option manager before
            // the monitors get their container. Pair information and option code information are
            // both loaded into the manager, and each loads its own code list if that list is still
            // null. The exit button is wired only when the applied template contains it.
            this.BusyText = "正在加加载风控委托.......";
            this.OptionManager.InitEntrustCallBack(EntrustMonitorRegion);
            this.EntrustMonitorRegion.SetContainer(this);
            this.BusyText = "正在加载OA业务实例.......";
            this.OptionManager.SetContainer(this);
            this.LoadOptionPairInfoToOptionManager();
            this.LoadOptionCodeInfoToOptionManager();
            this.BusyText = "正在加载业务....";
            this.OptionManager.InitHoldRiskCallBack(HoldMonitorRegion);
            this.HoldMonitorRegion.SetContainer(this);
            this.BusyText = "正在加载策略监控....";
            this.StrategySettingRegion.SetContainer(this);
            this.ParameterSettingRegion.SetContainer(this);
            this.OAStrategyMonitorRegion.SetContainer(this);
            button退出 = this.Template.FindName("button退出", this) as Button;
            if (button退出 != null)
            {
                // One-way binding: the button is enabled or disabled from the monitor's
                // IsSubOrdering, and nothing flows back to the monitor. SetBinding and the Click
                // subscription run through the Dispatcher because they change a UI element.
                Binding binding = new Binding
                {
                    Source = this.OAStrategyMonitorRegion,
                    Path = new PropertyPath("IsSubOrdering"),
                    Mode = BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                this.Dispatcher.Invoke(new Action(() =>
                {
                    button退出.SetBinding(Button.IsEnabledProperty, binding);
                    this.button退出.Click += new RoutedEventHandler(this.OAStrategyMonitorRegion.CalcDiffSum);
                }));
            }
        }
        #endregion

        #region 载入后加载期权代码

        /// <summary>
        /// Fetches the option codes again even if they are already loaded and passes them to the
        /// option manager together with the current contract codes, which may be null. The monitor
        /// queries are skipped when the regions do not exist yet.
        /// </summary>
        public void InitStockOptionInfo()
        {

            this.BusyText = "正在加载证券信息.......";
            //添加数据
            this.LoadOptionCodes();
            //加载策略配置
            this.LoadOptionCodeInfoToOptionManager();
            //加载完成
            this.BusyText = "加载委托监控.......";
            this.EntrustMonitorRegion?.QueryOptionEntrusts();
            this.BusyText = "加载持仓监控.......";
            this.HoldMonitorRegion?.QueryOptionHolds();
            this.BusyText = "";
        }

        //加载期权代码
        private void LoadOptionCodes()
        {
            // Replaces the list with whatever the query returns, including null, so a null result
            // makes later callers treat the list as not loaded.
            this.OptionCodes = SELLAFENContext.EntrustData.QueryOptionCodes();
        }

        /// <summary>
        /// Passes the futures contracts as one argument and the full option-and-futures list as the
        /// other. OptionManager must already exist, because it is called without a null check.
        /// </summary>
        private void LoadOptionPairInfoToOptionManager()
        {
            if (ContractCodes == null)
            {
                LoadContractCodes();
            }
            if (ContractCodes != null)
            {
                var temp = ContractCodes.Where(p => p.ProductClass == ProductClassType.FUTURES).ToList();
                if (temp != null)
                {
                    OptionManager.InitOptionInfo(temp, ContractCodes);
                }
            }
        }

        /// <summary>
        /// OptionManager is null-conditional here, so nothing happens if it has not been created.
        /// ContractCodes is passed through as it is and may be null.
        /// </summary>
        private void LoadOptionCodeInfoToOptionManager()
        {
            if (OptionCodes == null)
            {
                this.LoadOptionCodes();
            }
            if (OptionCodes != null)
            {
                this.OptionManager?.InitStockOptionInfo(OptionCodes, ContractCodes);
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Returns the exchange account's AccountID, or an empty string when there is no exchange
        /// account. In that case the settings files are read from the root path itself.
        /// </summary>
        private string GetPath()
        {
            string path = "";
            if (GetAccount(OptionGroupAccountType.EXCHANGE_ACCOUNT) != null)
            {
                path = GetAccount(OptionGroupAccountType.EXCHANGE_ACCOUNT).AccountID;
            }
            return path;
        }
        #endregion

        #region 返回当前加载进度
        /// <summary>
        /// 加载进度改变事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件</param>
        private static void LoadPercentPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // 转换异常处理
            double value = 0.0;
            // The new value is converted through its string form. A value that parses is written
            // back only when NewValue and OldValue are different objects, since the != test on
            // object compares references. A value that does not parse is replaced with 0.
            if (double.TryParse(e.NewValue.ToString(), out value))
            {
                if (e.NewValue != e.OldValue)
                {
                    sender.SetValue(loadPercentPropertyKey, value);
                }
            }
            else
            {
                sender.SetValue(loadPercentPropertyKey, 0);
            }
        }
        #endregion
    }

}
