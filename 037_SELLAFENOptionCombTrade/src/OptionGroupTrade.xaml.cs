/*
 * Hosts the option-combination trading screen as a WPF control. Once accounts are chosen, it loads
 * per-account panel settings from JSON, queries futures and stock option contracts, turns them
 * into pricing base data and links every panel back to itself through SetContainer. OnOpened runs
 * setup in a fixed order: common parameters, option manager, contract queries, panel construction,
 * account binding, then InitStyle, which feeds contracts to the manager and resets subscriptions.
 * Three account slots filled by AccountChanged decide which queries run and whose settings folder
 * is read. OnClosed saves the JSON-backed panels, and a market initialisation for the current
 * underlying market closes and reopens the control.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using SELLAFEN.OptionCombTrade.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Core;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合交易主控件。
    /// </summary>
    public partial class OptionGroupTrade : QCControl
    {
        /// <summary>
        /// Lock object taken by InitContractCodeInfo while ContractCodes is replaced and
        /// UnderlyingTypeDict is rebuilt from it.
        /// </summary>
        private readonly object _tableLocker;

        /// <summary>
        /// 是否已完成初始化
        /// </summary>
        private bool isInit;

        #region Constructors

        /// <summary>
        /// Only the lock is created here. Contract lists, panels, parameters and the option manager
        /// stay null until OnOpened runs after accounts are selected.
        /// </summary>
        public OptionGroupTrade()
        {
            _tableLocker = new object();
        }

        static OptionGroupTrade()
        {
            // Points WPF's default style lookup at this type, so the control's template is
            // resolved by the OptionGroupTrade key instead of the base QCControl style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionGroupTrade), new FrameworkPropertyMetadata(typeof(OptionGroupTrade)));
        }

        #endregion Constructors

        #region Proptery

        /// <summary>
        /// Each read of the property builds a new RelayCommand. Running it opens a modal parameter
        /// dialog on an editable copy of commonParam, so cancelling leaves the live settings
        /// untouched.
        /// </summary>
        public ICommand CommonParamSetCommand
        {
            get
            {
                RelayCommand command = new RelayCommand(() =>
                {
                    // The window options are carried in an ExpandoObject and handed to
                    // WindowHelper.ShowDialog together with the page, its template key, the window
                    // type and the owner.
                    dynamic newWindow = new ExpandoObject();
                    newWindow.ResizeMode = ResizeMode.NoResize;
                    newWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    newWindow.Title = "组合交易参数设置";
                    OTCommonParamSetting pageRegion = new OTCommonParamSetting();
                    pageRegion.SetContainer(this);
                    // The dialog page is filled from the current settings rather than sharing the
                    // object, so edits only reach commonParam after confirmation.
                    pageRegion.CopyFrom(commonParam);

                    dynamic result = WindowHelper.ShowDialog(WindowType, pageRegion, OptionCombTradeThemeKeys.OTCommonParamRegionTemplateKey, newWindow, Owner);
                    // The dynamic result is tested as a boolean, and only a true result copies the
                    // edited values back.
                    if (result)
                    {
                        // Values are copied into the existing commonParam instance instead of
                        // replacing it.
                        commonParam.CopyFrom(pageRegion);
                        // After a confirmed change, quotes for every code of the currently
                        // selected option class are subscribed again. The Geek subscription is
                        // then removed before being added, the same remove-then-add order
                        // InitStyle uses.
                        List<QuoteCode> subList = OptionManager.SelOptionClass.QuoteCodes.Values.ToList();
                        OptionManager.QuoteSubscribe(subList);
                        OptionManager.GeekRemoveSubscribe();
                        OptionManager.GeekAddSubscribe();
                    }
                });

                return command;
            }
        }

        /// <summary>
        /// 当前资金账户
        /// </summary>
        private Account _fundAccount;

        /// <summary>
        /// 当前证券账户
        /// </summary>
        private Account _futuAccount;

        /// <summary>
        /// 当前硬件绑定账户
        /// </summary>
        private Account _stockAccount;

        /// <summary>
        /// 当前用户参数设置
        /// </summary>
        public OTCommonParamSetting commonParam
        {
            // Assigned only by InitCommonParamSetting. The settings dialog writes into this
            // instance through CopyFrom.
            get; private set;
        }

        /// <summary>
        /// 市场类型列表
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList
        {
            get; set;
        }

        /// <summary>
        /// 合约代码具体信息
        /// </summary>
        public List<ContractCodeQueryResponse> ContractCodes
        {
            // Null until InitContractCodeInfo completes. After that it holds only option and
            // future contracts, or an empty list when the query returned nothing. OnOpened treats
            // null as not yet loaded.
            get; private set;
        }

        /// <summary>
        /// 股票期权合约信息
        /// </summary>
        public List<OptionCodeItem> StockOptionCodes
        {
            // Null until InitCCPOptionCodes runs. After that it is never null, because a failed or
            // empty query stores an empty list.
            get; private set;
        }

        /// <summary>
        /// 期权管理类
        /// </summary>
        public OTOptionManager OptionManager
        {
            // Created once by InitOptionManager and kept across close/reopen cycles, so its state
            // outlives OnClosed.
            get; private set;
        }

        /// <summary>
        /// 资金监控界面内容
        /// </summary>
        public OTFundMonitor FundMonitorRegion
        {
            // Dispatcher.Invoke blocks the caller until the UI thread has read the dependency
            // property. This lets background code read the panel. On the UI thread the delegate
            // runs directly.
            get
            {
                OTFundMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    monitor = (OTFundMonitor)GetValue(FundMonitorRegionProperty);
                }), null);

                return monitor;
            }
            set
            {
                // Writes are marshalled the same way, so the template sees the new panel through
                // the dependency property whichever thread assigns it.
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(FundMonitorRegionProperty, value);
                }), null);
            }
        }

        /// <summary>
        /// Backing store for the panel. The CLR wrapper must keep going through GetValue/SetValue
        /// on the dispatcher rather than a plain field.
        /// </summary>
        public static readonly DependencyProperty FundMonitorRegionProperty =
            DependencyProperty.Register(nameof(FundMonitorRegion), typeof(OTFundMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 标的监控界面内容
        /// </summary>
        public OTSubjectMonitor SubjectMonitorRegion
        {
            // Same dispatcher-marshalled read as FundMonitorRegion, but with
            // DispatcherPriority.Send. Every region getter below uses Send as well.
            get
            {
                OTSubjectMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel that InitSubjectMonitor deserialises from the subject
                    // settings file. OnClosed saves it back.
                    monitor = (OTSubjectMonitor)GetValue(SubjectMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(SubjectMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty SubjectMonitorRegionProperty =
            DependencyProperty.Register(nameof(SubjectMonitorRegion), typeof(OTSubjectMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 期权交易界面内容
        /// </summary>
        public OTOptionTMonitor OptionTMonitorRegion
        {
            get
            {
                OTOptionTMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel restored by InitOptionTMonitor from the option-trade
                    // settings file. OnClosed saves it.
                    monitor = (OTOptionTMonitor)GetValue(OptionTMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionTMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty OptionTMonitorRegionProperty =
            DependencyProperty.Register(nameof(OptionTMonitorRegion), typeof(OTOptionTMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 组合管理界面内容
        /// </summary>
        public OTGroupMonitor GroupMonitorRegion
        {
            get
            {
                OTGroupMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel restored by InitGroupMonitor. It is also one of the five
                    // panels saved by OnClosed.
                    monitor = (OTGroupMonitor)GetValue(GroupMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(GroupMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty GroupMonitorRegionProperty =
            DependencyProperty.Register(nameof(GroupMonitorRegion), typeof(OTGroupMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 组合交易界面内容
        /// </summary>
        public OTGroupTradeMonitor GroupTradeMonitorRegion
        {
            get
            {
                OTGroupTradeMonitor monitor = null;
                
                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel restored by InitGroupTradeMonitor. GetAccount(Account)
                    // pushes accounts into it.
                    monitor = (OTGroupTradeMonitor)GetValue(GroupTradeMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(GroupTradeMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty GroupTradeMonitorRegionProperty =
            DependencyProperty.Register(nameof(GroupTradeMonitorRegion), typeof(OTGroupTradeMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 持仓监控界面内容
        /// </summary>
        public OTHoldMonitor HoldMonitorRegion
        {
            get
            {
                OTHoldMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the hold panel, rebuilt empty on every OnOpened. RefreshControl calls
                    // QueryHolds on it.
                    monitor = (OTHoldMonitor)GetValue(HoldMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(HoldMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty HoldMonitorRegionProperty =
            DependencyProperty.Register(nameof(HoldMonitorRegion), typeof(OTHoldMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 委托回报界面内容
        /// </summary>
        public OTEntrustMonitor EntrustMonitorRegion
        {
            get
            {
                OTEntrustMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the entrust panel, rebuilt empty on every OnOpened. It receives
                    // accounts from GetAccount(Account) and requeries in RefreshControl.
                    monitor = (OTEntrustMonitor)GetValue(EntrustMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(EntrustMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty EntrustMonitorRegionProperty =
            DependencyProperty.Register(nameof(EntrustMonitorRegion), typeof(OTEntrustMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 组合持仓明细
        /// </summary>
        public OTGroupHoldDetailMonitor GroupHoldDetailMonitorRegion
        {
            get
            {
                OTGroupHoldDetailMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel created fresh by InitGroupHoldDetailMonitor, with no
                    // settings file behind it.
                    monitor = (OTGroupHoldDetailMonitor)GetValue(GroupHoldDetailMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(GroupHoldDetailMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty GroupHoldDetailMonitorRegionProperty =
            DependencyProperty.Register(nameof(GroupHoldDetailMonitorRegion), typeof(OTGroupHoldDetailMonitor), typeof(OptionGroupTrade));

        public OTHedgingUnderlyingMonitor HedgingUnderlyingMonitorRegion
        {
            get
            {
                OTHedgingUnderlyingMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel created fresh by InitHedgingUnderlyingMonitor on each open.
                    monitor = (OTHedgingUnderlyingMonitor)GetValue(HedgingUnderlyingMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(HedgingUnderlyingMonitorRegionProperty, value);
                }), null);
            }
        }

        public static readonly DependencyProperty HedgingUnderlyingMonitorRegionProperty =
    DependencyProperty.Register(nameof(HedgingUnderlyingMonitorRegion), typeof(OTHedgingUnderlyingMonitor), typeof(OptionGroupTrade));

        /// <summary>
        /// 组合对冲设置
        /// </summary>
        public OTGroupHedgingSetting GroupHedgingSettingRegion
        {
            get
            {
                OTGroupHedgingSetting monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel created fresh by InitGroupHedgingSetting, without persisted
                    // settings.
                    monitor = (OTGroupHedgingSetting)GetValue(GroupHedgingSettingRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(GroupHedgingSettingRegionProperty, value);
                }), null);
            }
        }
        public static readonly DependencyProperty GroupHedgingSettingRegionProperty =
            DependencyProperty.Register(nameof(GroupHedgingSettingRegion), typeof(OTGroupHedgingSetting), typeof(OptionGroupTrade));

        /// <summary>
        /// 组合对冲交易界面内容
        /// </summary>
        public OTGroupHedgingTradeMonitor GroupHedgingTradeMonitorRegion
        {
            get
            {
                OTGroupHedgingTradeMonitor monitor = null;

                Dispatcher.Invoke(new Action(() =>
                {
                    // Holds the panel restored by InitGroupHedgingTradeMonitor. It receives
                    // accounts from GetAccount(Account) and is saved in OnClosed.
                    monitor = (OTGroupHedgingTradeMonitor)GetValue(GroupHedgingTradeMonitorRegionProperty);
                }), DispatcherPriority.Send, null);

                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(GroupHedgingTradeMonitorRegionProperty, value);
                }), null);
            }
        }
        public static readonly DependencyProperty GroupHedgingTradeMonitorRegionProperty =
    DependencyProperty.Register(nameof(GroupHedgingTradeMonitorRegion), typeof(OTGroupHedgingTradeMonitor), typeof(OptionGroupTrade));

        /// <summary>
        ///组合的波动图
        /// </summary>
        public IuvQuoteSpreadsChartByTick GroupVolatilityChart
        {
            get; set;
        }

        /// <summary>
        /// 行权的X轴
        /// </summary>
        public TextBlock Payoff_X
        {
            get; set;
        }

        /// <summary>
        /// 行权的Y轴
        /// </summary>
        public TextBlock Payoff_Y
        {
            get; set;
        }

        /// <summary>
        /// Y轴坐标的格式化器
        /// </summary>
        public Func<double, string> Payoff_Y_Formatter
        {
            get; set;
        }

        /// <summary>
        /// 组合的持续盈亏图
        /// </summary>
        public IuvQuoteSpreadsChartByTick GroupContinuousPayoffChart
        {
            get; set;
        }

        /// <summary>
        /// 组合的价差走势图
        /// </summary>
        public IuvQuoteSpreadsChartByTick GroupPriceSpreadChart
        {
            get; set;
        }
        #endregion Proptery

        #region Private Method

        /// <summary>
        /// 获取当前数据账户
        /// </summary>
        /// <returns>当前交易账户</returns>
        private string GetCurrentDataAccount()
        {
            // The settings folder is keyed on the hardware-bound account's ID. With no such
            // account, an empty string is passed on to GetRootPath.
            string account = "";

            if (GetAccount(OptionGroupAccountType.HardWareAccount) != null)
            {
                account = GetAccount(OptionGroupAccountType.HardWareAccount).AccountID;
            }

            return account;
        }

        /// <summary>
        /// 初始化交易参数
        /// </summary>
        private void InitCommonParamSetting()
        {
            // Loads the user's common parameters from the per-account JSON file and falls back to
            // a new default object.
            try
            {
                //读取配置文件
                string strUserAccount = GetCurrentDataAccount();

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.CommonParamFileName);
                // A deserialised object does not get SetContainer here. InitStyle calls
                // commonParam.SetContainer(this) later, so commonParam must exist before InitStyle
                // runs.
                this.commonParam = JsonHelper.Read<OTCommonParamSetting>(path);
                if (this.commonParam == null)
                {
                    // A missing or empty file yields null. That case silently creates defaults,
                    // without the message box shown for a read error.
                    this.commonParam = new OTCommonParamSetting();
                    this.commonParam.SetContainer(this);
                }
            }
            catch(Exception ex)
            {
                // Only an exception during reading shows the reset notice to the user. The
                // defaults are then wired to this control just like the null case.
                UcfContext.LogError($"[OptionGroupTrade]InitCommonParamSetting:{ex.Message},{ex.StackTrace},{ex.Source}");

                MessageBox.Show("初始化配置参数为空，已重置为默认参数","提示");
                //配置文件读取出错
                this.commonParam = new OTCommonParamSetting();
                this.commonParam.SetContainer(this);
                UcfContext.LogInfo($"[OptionGroupTrade] 初始化配置参数完成。");
            }
        }

        /// <summary>
        /// 初始化资金账户
        /// </summary>
        private void InitFundMonitor()
        {
            // The fund panel has no settings file and is rebuilt empty on every open.
            this.FundMonitorRegion = new OTFundMonitor();
        }

        /// <summary>
        /// 初始化当前持仓账户
        /// </summary>
        private void InitHoldMonitor()
        {
            this.HoldMonitorRegion = new OTHoldMonitor();
        }

        /// <summary>
        /// 初始化委托记录
        /// </summary>
        private void InitEntrustMonitor()
        {
            this.EntrustMonitorRegion = new OTEntrustMonitor();
        }

        /// <summary>
        /// 初始化标的配置参数
        /// </summary>
        private void InitSubjectMonitor()
        {
            // Restores the subject panel itself from JSON. The settings file holds the panel's
            // serialised state, not a separate settings object.
            try
            {
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateSubjectControl;

                //读取配置文件
                string strUserAccount = GetCurrentDataAccount();

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.SubjectParamFileName);
                // SetContainer is not called here. InitStyle links the panel later, so a freshly
                // read panel is not yet connected to this control.
                this.SubjectMonitorRegion = JsonHelper.Read<OTSubjectMonitor>(path);
                if (this.SubjectMonitorRegion == null)
                {
                    this.SubjectMonitorRegion = new OTSubjectMonitor();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogError($"[OptionGroupTrade]InitSubjectMonitor:{ex.Message},{ex.StackTrace},{ex.Source}");
                // Any read or parse error leaves the user with a default panel. The failure is
                // only logged, not shown.
                this.SubjectMonitorRegion = new OTSubjectMonitor();
            }
        }

        /// <summary>
        ///初始化期权交易界面控件
        /// </summary>
        private void InitOptionTMonitor()
        {
            // Same read-or-default pattern as InitSubjectMonitor, using the option-trade settings
            // file in the same per-account folder.
            try
            {
                //获取当前数据账户
                string strUserAccount = GetCurrentDataAccount();
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionTradeControl;

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.OptionTradeParamFileName);
                this.OptionTMonitorRegion = JsonHelper.Read<OTOptionTMonitor>(path);
                if (this.OptionTMonitorRegion == null)
                {
                    this.OptionTMonitorRegion = new OTOptionTMonitor();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogError($"[OptionGroupTrade] InitOptionTMonitor {ex.Message},{ex.StackTrace},{ex.Source}");
                this.OptionTMonitorRegion = new OTOptionTMonitor();
            }
        }

        /// <summary>
        /// 初始化组合管理控件
        /// </summary>
        private void InitGroupMonitor()
        {
            // Same read-or-default pattern for the group panel's settings file.
            try
            {
                //获取当前数据账户
                string strUserAccount = GetCurrentDataAccount();
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionGroupControl;

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.OptionGroupParamFileName);
                this.GroupMonitorRegion = JsonHelper.Read<OTGroupMonitor>(path);
                if (this.GroupMonitorRegion == null)
                {
                    this.GroupMonitorRegion = new OTGroupMonitor();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogError($"[OptionGroupTrade] InitGroupMonitor {ex.Message},{ex.StackTrace},{ex.Source}");
                this.GroupMonitorRegion = new OTGroupMonitor();
            }
        }

       
        /// <summary>
        /// 初始化组合交易配置参数
        /// </summary>
        private void InitGroupTradeMonitor()
        {
            // Same read-or-default pattern for the group-trade panel's settings file.
            try
            {
                //获取当前数据账户
                string strUserAccount = GetCurrentDataAccount();
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionGroupTradeControl;

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.GroupTradeParamFileName);
                this.GroupTradeMonitorRegion = JsonHelper.Read<OTGroupTradeMonitor>(path);
                if (this.GroupTradeMonitorRegion == null)
                {
                    this.GroupTradeMonitorRegion = new OTGroupTradeMonitor();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogError($"[OptionGroupTrade] InitGroupTradeMonitor {ex.Message},{ex.StackTrace},{ex.Source}");
                this.GroupTradeMonitorRegion = new OTGroupTradeMonitor();
            }
        }

        /// <summary>
        /// 初始化组合持仓明细
        /// </summary>
        private void InitGroupHoldDetailMonitor()
        {
            // Rebuilt empty on every open. No file is read or saved for this panel.
            GroupHoldDetailMonitorRegion = new OTGroupHoldDetailMonitor();
        }

        private void InitHedgingUnderlyingMonitor()
        {
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionHedgeControl;
            // Sets the busy text and creates a fresh hedging-underlying panel, with no persisted
            // settings.
            this.HedgingUnderlyingMonitorRegion = new OTHedgingUnderlyingMonitor();
        }

        private void InitGroupHedgingSetting()
        {
            // Fresh panel on every open. Its SetContainer call happens in InitStyle.
            this.GroupHedgingSettingRegion = new OTGroupHedgingSetting();
        }

        /// <summary>
        /// 初始化组合交易对冲配置参数
        /// </summary>
        private void InitGroupHedgingTradeMonitor()
        {
            // Read-or-default pattern for the hedging-trade panel. Unlike the other readers, this
            // one leaves BusyText unchanged.
            try
            {
                //获取当前数据账户
                string strUserAccount = GetCurrentDataAccount();

                //读取和配置文件
                string path = Path.Combine(GetRootPath(strUserAccount), GroupFilePath.GroupHedgingTradeParamFileName);
                this.GroupHedgingTradeMonitorRegion = JsonHelper.Read<OTGroupHedgingTradeMonitor>(path);
                if (this.GroupHedgingTradeMonitorRegion == null)
                {
                    this.GroupHedgingTradeMonitorRegion = new OTGroupHedgingTradeMonitor();
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogError($"[OptionGroupTrade] InitGroupHedgingTradeMonitor {ex.Message},{ex.StackTrace},{ex.Source}");
                this.GroupHedgingTradeMonitorRegion = new OTGroupHedgingTradeMonitor();
            }
        }
     

        /// <summary>
        /// 获取合约代码基本信息
        /// </summary>
        private void InitContractCodeInfo()
        {
            // Queries all contracts once, keeps the option and future ones, and rebuilds the
            // underlying-type dictionary from them.
            try
            {
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_GetContractInfo;
                //控制查询次数
                List<ContractCodeQueryResponse> tmpContractCodes = null;
                // The loop body runs exactly once, because i starts at 0 and the bound is 1. The
                // result is one query followed by a 100 ms pause. A higher bound retries until a
                // non-empty list arrives or the count runs out.
                for(int i = 0; (tmpContractCodes == null || tmpContractCodes.Count == 0) && i < 1; i++)
                {
                    tmpContractCodes = SELLAFENContext.EntrustData.QueryAllContractCode();
                    Thread.Sleep(100);
                }
              
                if ((tmpContractCodes != null) && (tmpContractCodes.Count > 0))
                {
                    lock (_tableLocker)
                    {
                        // Both option and future contracts are kept. Futures are needed by
                        // GetFutuCodesByMarket and GetUnderlyingTypeDict, and options feed
                        // InitFutuOptionCodes.
                        this.ContractCodes = tmpContractCodes.Where(p =>
                            (p.ProductClass == ProductClassType.PT_OPTION || p.ProductClass == ProductClassType.PT_FUTURE)).ToList();
                        if (ContractCodes == null)
                        {
                            ContractCodes = new List<ContractCodeQueryResponse>();
                        }
                        //更新标的类型字典
                        if (this.ContractCodes.Count != 0)
                        {
                            // When the filter leaves no contracts, the previous UnderlyingTypeDict
                            // is kept rather than cleared.
                            this.UnderlyingTypeDict = OptionHelper.GetUnderlyingTypeDict(this.ContractCodes);
                        }
                    }

                    this.BusyText = string.Empty;
                }
                else
                {
                    // An empty query result stores an empty list. It is not null, so OnOpened will
                    // not query again on its next run.
                    this.ContractCodes = new List<ContractCodeQueryResponse>();
                    this.UnderlyingTypeDict = OptionHelper.GetUnderlyingTypeDict(this.ContractCodes);

                    LogMessage(OptionCombTradeResources.GroupOptionTrade_GetOptionInfoFailed, HSLogLevel.Info);
                }
            }
            catch (Exception ex)
			{
                // On an exception ContractCodes keeps its previous value, which is null on the
                // first run. A later OnOpened or InitFutuOptionCodes will then query again.
                UcfContext.LogError($"[OptionGroupTrade] InitContractCodeInfo {ex.Message},{ex.StackTrace},{ex.Source}");
            }
        }

        /// <summary>
        /// 根据期货合约生成标的类型字典
        /// </summary>
        public void GetUnderlyingTypeDict()
        {
            // Groups future contract codes by ContractType, skipping duplicates. For example,
            // futures F1 and F2 of type T plus F1 repeated give {T: [F1, F2]}. ContractCodes must
            // be non-null, because Where throws on a null source.
            UnderlyingTypeDict = new Dictionary<string, List<string>>();
            foreach (ContractCodeQueryResponse contract in ContractCodes.Where(p => p.ProductClass == ProductClassType.PT_FUTURE).ToList())
            {
                if (!UnderlyingTypeDict.ContainsKey(contract.ContractType))
                {
                    List<string> codes = new List<string> { contract.ContractCode };
                    UnderlyingTypeDict.Add(contract.ContractType, codes);
                }
                else if (!UnderlyingTypeDict[contract.ContractType].Contains(contract.ContractCode))
                {
                    UnderlyingTypeDict[contract.ContractType].Add(contract.ContractCode);
                }
            }
        }

        /// <summary>
        /// 输出日志到日志区域
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="level">日志级别</param>
        private void LogMessage(string message, HSLogLevel level)
        {
            // Writes to the control's on-screen log region, not to the UcfContext log file.
            LogRegion.AddLog(message, level);
        }

        public Dictionary<string, List<string>> UnderlyingTypeDict
        {
            get; set;
        }

        /// <summary>
		/// 根据标的代码类型获取期权T型报价显示的相关合约列表
		/// </summary>
		/// <param name="subjectCode">标的合约</param>
		/// <returns></returns>
		public List<ContractCodeQueryResponse> GetOptionCodesBySubjectCode(string subjectCode)
        {
            // Both sides are upper-cased, so the match ignores case. ContractCodes holds futures
            // as well as options, so any contract whose underlying equals subjectCode is returned.
            // It returns null before contracts are loaded.
            return ContractCodes != null ?
                ContractCodes
                .Where(p => (p.UnderlyingContractCode).ToUpper() == subjectCode.ToUpper())
                .ToList()
                : null;
        }

        /// <summary>
        /// 根据标的代码类型获取前列表
        /// </summary>
        /// <param name="StockCode">标的合约</param>
        /// <returns></returns>
        public List<OptionCodeItem> GetOptionCodesByStockCode(string StockCode)
        {
            // Only the item side is upper-cased, so StockCode must already be upper case. For
            // example, "abc" never matches an item "ABC".
            return StockOptionCodes != null ?
                StockOptionCodes
                .Where(p => p.StockCode.ToUpper() == StockCode)
                .ToList() : null;
        }

        /// <summary>
        /// 根据市场类型获取合约列表
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public List<ContractCodeQueryResponse> GetContractCodesByMarket(string marketType)
        {
            // marketType is compared against the upper-cased ExchangeType, so callers must pass it
            // in upper case.
            return ContractCodes != null ?
                ContractCodes.Where(p => p.ExchangeType.ToUpper() == marketType).ToList() : null;
        }

        /// <summary>
        /// 根据市场类型获取期权代码列表
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public List<OptionCodeItem> GetOptionCodesByMarket(string marketType)
        {
            // Exact, case-sensitive comparison on ExchangeType, unlike the contract-based lookups.
            return StockOptionCodes != null ?
                StockOptionCodes.Where(p => p.ExchangeType == marketType).ToList() : null;
        }

        /// <summary>
        /// 根据市场类型获取期货代码列表
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public List<ContractCodeQueryResponse> GetFutuCodesByMarket(string marketType)
        {
            // Returns only futures for the market, and marketType must be upper case. The result
            // is null before ContractCodes is loaded.
            return ContractCodes != null ?
                ContractCodes.Where(p => p.ExchangeType.ToUpper() == marketType && p.ProductClass == ProductClassType.PT_FUTURE).ToList() : null;
        }

        /// <summary>
        /// 根据合约代码查询出TradeCode
        /// </summary>
        /// <param name="QuoteCode"></param>
        /// <returns></returns>
        public ContractCodeQueryResponse GetTradeCodeByQuoteCode(string QuoteCode)
        {
            // Case-insensitive match on ContractCode. It returns the first hit, or null when
            // nothing matches or contracts are not loaded.
            return ContractCodes != null ?
                ContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == QuoteCode.ToUpper()) : null;
        }

        #endregion Private Method

        #region QCControl Virtual Function

        /// <summary>
        /// 当账户选择完成之后，需要的操作，可能为读取配置文件，之前的绑定对象可能已经失效
        /// </summary>
        protected override void OnOpened()
        {
            // Reruns on every reopen, replacing all panels. Contract queries only happen while
            // their lists are still null, so a reopen reuses contracts already loaded.
            try
            {
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_Initializing;

                // Common parameters come first, because InitStyle later calls
                // commonParam.SetContainer.
                InitCommonParamSetting();

                // AccountNeeded is only called for an account type whose contract list has not
                // been loaded yet.
                if (ContractCodes == null) AccountNeeded(OptionGroupAccountType.TradeAccount);
                if (StockOptionCodes == null) AccountNeeded(OptionGroupAccountType.CCPAccount);

                // The manager must exist before InitStockOptionInfo(true) and InitStyle, which
                // both hand contract data to it.
                InitOptionManager();

                // Futures contracts are queried only when a trade account is set. Stock options
                // are queried only when a CCP account is set.
                if (ContractCodes == null && GetAccount(OptionGroupAccountType.TradeAccount) != null)
                    InitContractCodeInfo();

                if (StockOptionCodes == null && GetAccount(OptionGroupAccountType.CCPAccount) != null)
                {
                    this.BusyText = OptionCombTradeResources.GroupOptionTrade_GetOptionInfo;
                    InitStockOptionInfo(true);
                }

                // Panels are built after the contract queries. On a reopen each one replaces the
                // previous instance, which OnClosed has already saved.
                InitEntrustMonitor();
                InitHoldMonitor();
                InitFundMonitor();
                InitSubjectMonitor();
                InitOptionTMonitor();
                InitGroupMonitor();
                InitGroupTradeMonitor();
                InitGroupHoldDetailMonitor();
                InitHedgingUnderlyingMonitor();
                InitGroupHedgingSetting();
                InitGroupHedgingTradeMonitor();


                // Binds each non-null account to the entrust, group-trade and hedging-trade
                // panels. This has to follow panel construction, because GetAccount(Account) skips
                // panels that are still null.
                GetAccount(_stockAccount);
                GetAccount(_futuAccount);
                GetAccount(_fundAccount);
                InitStyle();

                // isInit is set only when the whole sequence succeeds. Until then, AccountChanged
                // stores first accounts without triggering a reopen.
                this.IsBusy = false;
                isInit = true;
            }
            catch (Exception ex)
            {
                // After an exception IsBusy is not cleared here and isInit keeps its previous
                // value.
                UcfContext.LogError(string.Format("[OptionGroupTrade][OnOpened]{0},{1},{2}", ex.Message, ex.StackTrace, ex.Source));
            }
        }
       
        /// <summary>
        /// 当注销账户前，需要的操作
        /// </summary>
        protected override void OnClosed()
        {
            try
            {
                // Saves exactly the five panels that OnOpened restores from JSON, so their state
                // survives the reopen. Freshly built panels are not saved.
                GroupTradeMonitorRegion?.Save();
                SubjectMonitorRegion?.Save();
                OptionTMonitorRegion?.Save();
                GroupHedgingTradeMonitorRegion?.Save();
                GroupMonitorRegion?.Save();
                // If OnOpened never created OptionManager, this call throws and the catch below
                // logs it.
                OptionManager.GeekRemoveSubscribe();
            }
            catch (Exception ex)
            {
                UcfContext.LogError(string.Format("[OptionGroupTrade][OnClosed]{0},{1},{2}", ex.Message, ex.StackTrace, ex.Source));
            }
        }

        #endregion QCControl Virtual Function

        #region Init Option Code

        /// <summary>
        /// 初始化期权信息
        /// </summary>
        public void InitStockOptionInfo(bool isStockOptionAccount)
        {
            // Loads stock option codes, hands them to the manager, refreshes fund, entrust and
            // hold data, builds pricing data for the stock options and subscribes their codes.
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_GetOptionInfo;
            // With isStockOptionAccount false, this stores an empty list. The following
            // parameterless overload sees Count 0 and queries the codes anyway.
            InitCCPOptionCodes(isStockOptionAccount);
            InitStockOptionInfo();

            //初始化页面信息
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateFundInfo;
            FundMonitorRegion?.QueryOptionFund();
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateHoldInfo;
            EntrustMonitorRegion?.QueryOptionEntrusts();
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOrderInfo;
            HoldMonitorRegion?.QueryOptionHolds();
            this.BusyText = string.Empty;

            // Only stock options are added to the pricing cache here. Futures go through
            // InitFutuOptionInfo.
            AddContractInfo(StockOptionCodes, null);

            System.Collections.Generic.IList<string> codes = new System.Collections.Generic.List<string>();
            if (StockOptionCodes != null)
            {
                foreach (OptionCodeItem tmpOptionCodeItem in StockOptionCodes)
                {
                    codes.Add(tmpOptionCodeItem.OptionCode);
                }
            }

            // Subscription needs both a manager and a QuotationsManager. If either is null, codes
            // are collected but nothing is subscribed.
            if (OptionManager != null)
            {
                CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(codes, this);
            }
        }

        /// <summary>
        /// 查询期货期权的合约信息
        /// </summary>
        public void InitFutuOptionInfo()
        {
            // Unlike OnOpened, this always re-queries contracts before handing them to the
            // manager. InitFutuOptionCodes then skips its own query because the list is no longer
            // null.
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_GetOptionInfo;
            //获取期权交易合约信息
            InitContractCodeInfo();

            //初始化合约基本信息 
            InitFutuOptionCodes();


            //初始化页面信息
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateFundInfo;
            FundMonitorRegion?.QueryFutuFund();
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateHoldInfo;
            EntrustMonitorRegion?.QueryFutuEntrusts();
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOrderInfo;
            HoldMonitorRegion?.QueryFutuHolds();
            this.BusyText = string.Empty;

            // Passes every kept contract, futures included. AddContractInfo skips those without an
            // expiry date or a matching option class.
            AddContractInfo(null, ContractCodes);

            System.Collections.Generic.IList<string> codes = new System.Collections.Generic.List<string>();
            if (ContractCodes != null)
            {
                foreach (ContractCodeQueryResponse tmpOptionCodeItem in ContractCodes)
                {
                    // Subscribes every contract code in ContractCodes, options and futures alike.
                    codes.Add(tmpOptionCodeItem.ContractCode);
                }
            }

            if (OptionManager != null)
            {
                CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(codes, this);
            }
        }

        /// <summary>
        /// 初始化期权合约列表
        /// </summary>
        private void InitCCPOptionCodes(bool isStockOptionAccount)
        {
            // The query result is used only when it holds at least one code. Null or empty stores
            // an empty list and logs to the log region.
            List<OptionCodeItem> tmpOptionCodes = null;
            if (isStockOptionAccount)
            {
                tmpOptionCodes = SELLAFENContext.EntrustData.QueryOptionCodes();
            }
            else
            {
                tmpOptionCodes = new List<OptionCodeItem>();
            }
            if (tmpOptionCodes == null || tmpOptionCodes.Count() == 0)
            {
                this.StockOptionCodes = new List<OptionCodeItem>();
                LogMessage(OptionCombTradeResources.GroupOptionTrade_ReadingOptionCodeFailed, HSLogLevel.Info);
            }
            else
            {
                this.StockOptionCodes = tmpOptionCodes;
            }
        }

        /// <summary>
        /// 判断组合合约当前是否可交易
        /// </summary>
        public bool GetOneOptionStatus(OTGroupCode groupcode)
        {
            // A contract with no trading-phase code is treated as tradable. Otherwise the helper's
            // result must hold at least four entries, because indexes 0 to 3 are read.
            if (groupcode.GroupSnap.Tradingphasecode == null)
            {
                return true;
            }
            List<string> strOut = OptionHelper.GetOptionTradeStatus(groupcode.GroupSnap.Tradingphasecode);

            // The checks run in order and the first match logs and returns false. For example, a
            // first entry of "-2" reports the quote line down even if the later entries would
            // allow trading.
            if (strOut[0] == "-1")//交易线路断开
            {
                LogMessage("合约[" + groupcode.GroupCode + "]交易线路断开", HSLogLevel.Info);
                return false;
            }
            if (strOut[0] == "-2")//行情线路断开
            {
                LogMessage("合约[" + groupcode.GroupCode + "]行情线路断开", HSLogLevel.Info);
                return false;
            }
            if (strOut[0] == "-3")//集中撮合时段
            {
                LogMessage("合约[" + groupcode.GroupCode + "]集中撮合时段", HSLogLevel.Info);
                return false;
            }
            // Index 1 is checked only after index 0 passed. A value of "0" there rejects the
            // contract.
            if (strOut[1] == "0")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]非交易时段", HSLogLevel.Info);
                return false;
            }
            // Index 2 rejects the contract for any of the four literals tested below, each with
            // its own log text.
            if (strOut[2] == "5")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]夜间交易时段", HSLogLevel.Info);
                return false;
            }
            if (strOut[2] == "8")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]收盘校正", HSLogLevel.Info);
                return false;
            }
            if (strOut[2] == "9")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]夜盘后校正", HSLogLevel.Info);
                return false;
            }

            if (strOut[2] == "B")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]已收盘", HSLogLevel.Info);
                return false;
            }

            // Index 3 is the last check. Only "T" rejects the contract, and anything that passes
            // every check is tradable.
            if (strOut[3] == "T")
            {
                LogMessage("合约[" + groupcode.GroupCode + "]盘中停牌", HSLogLevel.Info);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化期货期权合约
        /// </summary>
        private void InitFutuOptionCodes()
        {
            // Queries contracts only if none are loaded. Exceptions from that query are discarded
            // here, and the null check below handles the outcome.
            try
            {
                if (ContractCodes == null) InitContractCodeInfo();
            }
            catch { }

            if (ContractCodes != null && ContractCodes.Count != 0)
            {
                // Locks the current list instance while the option subset is taken and passed on.
                // The manager receives both the options and the full list, futures included.
                lock (ContractCodes)
                {
                    List<ContractCodeQueryResponse> optionContractCodes = ContractCodes
                        .Where(p => p.ProductClass == ProductClassType.PT_OPTION).ToList();
                    if (optionContractCodes != null)
                    {
                        //组合管理初始化合约代码基础信息
                        OptionManager.InitOptionInfo(optionContractCodes, ContractCodes);
                    }
                }
            }
            else
            {
                // Empty or missing contracts leave the manager without option info and only write
                // an error log.
                UcfContext.LogError(OptionCombTradeResources.GroupOptionTrade_OptionInfoClear, null);
            }
        }

        /// <summary>
        /// 初始化股票期权合约
        /// </summary>
        private void InitStockOptionInfo()
        {
            try
            {
                // Re-queries whenever the list is null or empty, so an earlier empty result gets
                // another attempt. Exceptions are discarded.
                if (StockOptionCodes == null || StockOptionCodes.Count == 0) InitCCPOptionCodes(true);
            }
            catch { }

            if (StockOptionCodes != null)
            {
                // ContractCodes may still be null here when no trade account is set. It is passed
                // to the manager as it is.
                this.OptionManager?.InitStockOptionInfo(this.StockOptionCodes,this.ContractCodes);
            }
        }

        #endregion

        /// <summary>
        /// 初始化期权管理模块
        /// </summary>
        private void InitOptionManager()
        {
            // Creates the manager only once. Later opens reuse it, so subscriptions and option
            // info held there persist between reopens.
            if (this.OptionManager == null)
            {
                this.OptionManager = new OTOptionManager();
            }
        }

        /// <summary>
        /// Links every panel and the manager to this control, loads contract info into the manager
        /// for each account type present, caches pricing data and resets subscriptions. All panels
        /// must already exist, which OnOpened's Init calls ensure.
        /// </summary>
        private void InitStyle()
        {
            commonParam.SetContainer(this);
            //初始化资金账户
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateFundFunction;
            // Each region access goes through the dispatcher getter, so this works from non-UI
            // threads too.
            FundMonitorRegion.SetContainer(this);

            //初始化委托记录
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateHoldFunction;
            EntrustMonitorRegion.SetContainer(this);

            //初始化当前持仓账户
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOrderFunction;
            HoldMonitorRegion.SetContainer(this);

            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionFunction;
            // The manager is linked before it receives contract info below.
            OptionManager.SetContainer(this);

            if (GetAccount(OptionGroupAccountType.TradeAccount) != null)
            {
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateFutureControl;
                // Only runs with a trade account. When the futures list is already loaded, this
                // just passes it to the manager again.
                InitFutuOptionCodes();
            }

            if (GetAccount(OptionGroupAccountType.CCPAccount) != null)
            {
                this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionControl;
                // With a CCP account, OnOpened's InitStockOptionInfo(true) has already passed
                // these codes to the manager. This call passes them again.
                InitStockOptionInfo();
            }

            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateSubjectFunction;
            SubjectMonitorRegion.SetContainer(this);

            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionTradeFunction;
            OptionTMonitorRegion.SetContainer(this);

            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateGroupStrategy;
            GroupMonitorRegion.SetContainer(this);

            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateGroupTrade;
            GroupTradeMonitorRegion.SetContainer(this);
            GroupHoldDetailMonitorRegion.SetContainer(this);
            HedgingUnderlyingMonitorRegion.SetContainer(this);
            GroupHedgingSettingRegion.SetContainer(this);
            GroupHedgingTradeMonitorRegion.SetContainer(this);

            // Rebuilds pricing data from both lists. Either list may be null and is then skipped.
            AddContractInfo(this.StockOptionCodes, this.ContractCodes);

            // The Geek subscription is removed before being added, so a reopen does not leave an
            // earlier subscription alongside the new one.
            OptionManager.GeekRemoveSubscribe();
            OptionManager.GeekAddSubscribe();

            // BusyText is left set here. OnOpened clears IsBusy afterwards, and the reopen paths
            // clear BusyText.
            this.BusyText = OptionCombTradeResources.GroupOptionTrade_UpdateOptionPriceSpreadGraph;
        }

        #region Init Model

        private void OnMarketClosed(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Reacts only when the initialised market's Mic equals the current option class's
            // underlying market code. Events for any other market, or with no subject or class
            // selected, are ignored.
            if (this.SubjectMonitorRegion == null || this.SubjectMonitorRegion.CurOptionClass == null
                || !marketInfo.Mic.Equals(this.SubjectMonitorRegion.CurOptionClass.UnderlyingMarketCode))
            {
                return;
            }

            // Closing first saves the JSON-backed panels, so the reopen restores them from disk.
            OnClosed();
            OnOpened();
            this.BusyText = string.Empty;
        }

        /// <summary>
        /// 关闭再打开
        /// </summary>
        public void OnOpenClosedLocker()
        {
            // Same close-then-reopen cycle as OnMarketClosed, without the market check.
            OnClosed();
            OnOpened();
            this.BusyText = string.Empty;
        }

        /// <summary>
        /// 刷新查询账户相关信息
        /// </summary>
        public void RefreshControl()
        {
            // Both panels must already exist. This is reached from AccountChanged when an account
            // ID changes.
            this.EntrustMonitorRegion.QueryEntrusts();
            this.HoldMonitorRegion.QueryHolds();
        }
    
        /// <summary>
        /// 将期权底层的合约对象生成并加入到缓存中
        /// </summary>
        /// <param name="items">股票期权合约</param>
        /// <param name="itemsContracts">期货期权合约</param>
        private void AddContractInfo(List<OptionCodeItem> items, List<ContractCodeQueryResponse> itemsContracts)
        {
            // Builds one pricing record per stock option and per futures contract with a known
            // option class, then loads them all into CMOptionBaseDataCache.
            List<CMOptionContractInfo> optionContractList = new List<CMOptionContractInfo>();
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    DateTime endDate = DateTime.Now;
                    DateTime optionEndDate = new DateTime(items[i].EndDate / 10000, items[i].EndDate / 100 % 100, items[i].EndDate % 100, endDate.Hour, endDate.Minute, endDate.Second);
                    optionEndDate = optionEndDate.AddMinutes(1);

                    // Fixed pricing inputs: 0.05 risk-free rate, zero dividend and a 0.0001 tick.
                    // Any type other than PUT becomes CALL, and any style other than A becomes E.
                    CMOptionContractInfo tempBaseData = new CMOptionContractInfo
                    {
                        Multiplier = items[i].AmountPerHand,
                        OptionCode = items[i].OptionCode,
                        StrikePrice = items[i].ExercisePrice,
                        RiskFreeRate = 0.05,
                        Type = items[i].OptionType == OptionType.PUT ? OptionType.PUT : OptionType.CALL,
                        Style = items[i].OptionMode == OptionStyle.A ? OptionStyle.A : OptionStyle.E, //期权类型
                        ImpliedDividend = 0,
                        UnderlyingCode = items[i].StockCode,//标的代码
                        PriceTick = 0.0001,//最小变动价位
                        UnderlyingMarketCode = items[i].ExchangeType,//标的交易市场代码
                        OptionMarketCode = "H2SE",//期权交易市场代码
                    };
                    // Stock options on the one exchange code tested here get the alternative
                    // option market code. All others keep the default set above.
                    if (items[i].ExchangeType == "H1SB")
                    {
                        tempBaseData.OptionMarketCode = "H1SF";
                    }
                    // Today is passed as a yyyyMMdd integer. A result of 3 becomes 4, while 0 or a
                    // negative result becomes 1, so the value is never below 1.
                    int remainDay = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), items[i].EndDate);
                    tempBaseData.CalendarDaysRemaining = remainDay <= 0 ? 1 : remainDay + 1;
                    optionContractList.Add(tempBaseData);
                }
            }
            if (itemsContracts != null)
            {
                for (int i = 0; i < itemsContracts.Count; i++)
                {
                    // Contracts without an expiry date are skipped. A non-numeric date makes
                    // int.Parse throw, which is not caught in this method.
                    if (string.IsNullOrEmpty(itemsContracts[i].ExpireDate)) continue;

                    int endDate = int.Parse(itemsContracts[i].ExpireDate);

                    DateTime contractEndDate = DateTime.Now;
                    DateTime contractContractEndDate = new DateTime(endDate / 10000, endDate % 10000 / 100, endDate % 100, contractEndDate.Hour, contractEndDate.Minute, contractEndDate.Second);
                    contractContractEndDate = contractContractEndDate.AddMinutes(1);

                    // Takes the first option class whose CTPMarketCode equals the contract's
                    // exchange. With no match, FirstOrDefault yields a default pair whose Value is
                    // null, and the contract is skipped.
                    OTOptionClass optionClass = this.OptionManager.OptionClassAllInfo.Where(p =>
                         (p.Value.CTPMarketCode == itemsContracts[i].ExchangeType)).FirstOrDefault().Value;

                    if (optionClass != null)
                    {
                        // Futures records always use style A and take their tick from the
                        // contract. Their underlying and option market codes come from the matched
                        // option class.
                        CMOptionContractInfo tempBaseData = new CMOptionContractInfo
                        {
                            Multiplier = itemsContracts[i].Multiplier,
                            OptionCode = itemsContracts[i].ContractCode,
                            StrikePrice = itemsContracts[i].StrikePrice,
                            RiskFreeRate = 0.05,
                            Type = itemsContracts[i].OptionsType == OptionType.PUT ? OptionType.PUT : OptionType.CALL,
                            Style = OptionStyle.A, //期权类型
                            ImpliedDividend = 0,
                            UnderlyingCode = itemsContracts[i].UnderlyingContractCode,//标的代码
                            PriceTick = itemsContracts[i].PriceTick,//最小变动价位
                            UnderlyingMarketCode = optionClass.MainMarketCode,//标的交易市场代码
                            OptionMarketCode = optionClass.IUVMarketCode,//期权交易市场代码

                        };
                        // Same remaining-days rule as the stock branch, using the parsed
                        // ExpireDate integer.
                        int remainDay = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), endDate);
                        tempBaseData.CalendarDaysRemaining = remainDay <= 0 ? 1 : remainDay + 1;
                        optionContractList.Add(tempBaseData);
                    }
                }
            }
            try
            {
                // Any exception from loading the cache is discarded without logging, so the cache
                // simply lacks these records.
                CMOptionBaseDataCache.InitAddBaseData(optionContractList, 0.05, true, SELLAFEN.CalculateModule.Common.Enum.ContractCodeType.Option);
            }
            catch (Exception)
            {

            }
        }

        #endregion Init Model

        #region Control Association

        /// <summary>
        /// 控件模板应用时，将关联对象关联起来
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Removing before adding keeps exactly one handler on the adapter event, even when the
            // template is applied more than once.
            IuvContext.QuoteAdapter.OnMarketInitialized -= OnMarketClosed;
            IuvContext.QuoteAdapter.OnMarketInitialized += OnMarketClosed;
        }

        /// <summary>
        /// 根据老化接口返回的账户类型，设置对应的账户属性
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public override Account GetAccount(OptionGroupAccountType accountType)
        {
            // HardWareAccount maps to _stockAccount, TradeAccount to _futuAccount and CCPAccount
            // to _fundAccount. Any other type logs a warning and returns null.
            switch (accountType)
            {
                case OptionGroupAccountType.HardWareAccount:
                    {
                        return this._stockAccount;
                    }
                case OptionGroupAccountType.TradeAccount:
                    {
                        return this._futuAccount;
                    }
                case OptionGroupAccountType.CCPAccount:
                    {
                        return this._fundAccount;
                    }
                default:
                    {
                        LogRegion.AddLog("获取的账户类型不正确。", HSLogLevel.Warn);
                        return null;
                    }
            }
        }

        /// <summary>
        /// 当账户改变时需要的处理
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        protected override Response AccountChanged(Account account)
        {
            // A null account is rejected without changing any slot.
            if (account == null)
            {
                return new Response() { HasError = true, ErrorInfo = "账户为空" };
            }

            switch (account.AccountType)
            {
                case OptionGroupAccountType.TradeAccount:
                    {
                        // The first account of a type triggers a full reopen, but only after
                        // initialisation has finished. Switching to a different account ID rebinds
                        // the regions and requeries the entrusts and holds. The same ID again does nothing.
                        if (this._futuAccount == null)
                        {
                            // The slot is filled before OnOpened runs, so GetAccount(type) inside
                            // OnOpened already sees the new account.
                            this._futuAccount = account;

                            if (isInit)
                            {
                                this.OnOpened();
                            }
                        }
                        else if (this._futuAccount.AccountID != account.AccountID)
                        {
                            this._futuAccount = account;
                            // Only the new account is pushed to the panels, and then entrusts and
                            // holds are requeried.
                            this.GetAccount(account);
                            this.RefreshControl();
                        }
                    }
                    break;
                // Same first-account and changed-ID rules as the trade account, applied to the CCP
                // slot.
                case OptionGroupAccountType.CCPAccount:
                    {
                        if (this._fundAccount == null)
                        {
                            this._fundAccount = account;

                            if (isInit)
                            {
                                this.OnOpened();
                            }
                        }
                        else if (this._fundAccount.AccountID != account.AccountID)
                        {
                            this._fundAccount = account;
                            this.GetAccount(account);
                            this.RefreshControl();
                        }
                    }
                    break;
                // Same rules again for the hardware-bound slot. This account also selects the
                // settings folder that a reopen reads.
                case OptionGroupAccountType.HardWareAccount:
                    {
                        if (this._stockAccount == null)
                        {
                            this._stockAccount = account;

                            if (isInit)
                            {
                                this.OnOpened();
                            }
                        }
                        else if (this._stockAccount.AccountID != account.AccountID)
                        {
                            this._stockAccount = account;
                            this.GetAccount(account);
                            this.RefreshControl();
                        }
                    }
                    break;
                default:
                    {
                        // Unknown account types return an error and are not stored.
                        return new Response() { HasError = true, ErrorInfo = "账户信息有误，不能刷新控件" };
                    }
            }

            // Also returned when the same account ID arrives again, in which case nothing was
            // changed.
            return new Response();
        }

        /// <summary>
        /// 将账户信息绑定到相应的控件上
        /// </summary>
        /// <param name="account"></param>
        public void GetAccount( Account account)
        {
            // A null account is ignored. Non-null accounts go only to the entrust, group-trade and
            // hedging-trade panels, and each is skipped while still null.
            if (account == null)
            {
                return;
            }

            if (EntrustMonitorRegion != null)
            {
                EntrustMonitorRegion.SetAccount( account);
            }
            if (GroupTradeMonitorRegion != null)
            {
                GroupTradeMonitorRegion.SetAccount( account);
            }
            if (GroupHedgingTradeMonitorRegion != null)
            {
                GroupHedgingTradeMonitorRegion.SetAccount( account);
            }
              
        }

        
        #endregion Control Association
    }
}
