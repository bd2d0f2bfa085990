/*
 * Hosts a WPF multi-portfolio risk management page that keeps three hedge accounts (stock, future,
 * option) and builds its sub-regions from them. On open it creates the general settings,
 * correlation grids, account monitor, hedge monitor, portfolio monitor, manual order region and
 * chart, loads saved state keyed by the hedge stock account ID, and queries the futures and option
 * code lists once. Sub-regions are stored in dependency properties whose wrappers marshal through
 * the Dispatcher, so background tasks can read and set them. AccountChanged stores each account by
 * type and rebuilds the page (OnClosed then OnOpened) when an account first arrives after opening
 * or its ID changes. OnClosed persists the portfolio and hedging trade monitor state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Component.Quote.Events;
using IUV.Component.Quote.Model;
using Newtonsoft.Json;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MultipleCombRiskManager : QCControl
    {
        /// <summary>
        /// Guards the assignment of ContractCodes and UnderlyingTypeDict in QueryAllFutureCode,
        /// which can run off the UI thread during OnOpened.
        /// </summary>
        private readonly object objLock;

        #region DependencyProperty

        /// <summary>
        /// Backing stores for the sub-regions; all are registered in the static constructor with no
        /// metadata, so each starts as null until OnOpened or a setter fills it.
        /// </summary>
        public static readonly DependencyProperty MCombPortfolioMonitorRegionProperty;
        public static readonly DependencyProperty MCombCorrelationCoefficientMatrixRegionProperty;
        public static readonly DependencyProperty DataCenterAdjustOrderRegionProperty;
        public static readonly DependencyProperty MCombHedgeMonitorProperty;
        public static readonly DependencyProperty GeneralProperty;
        public static readonly DependencyProperty MCombPortfolioSettingProperty;
        public static readonly DependencyProperty MCombClassificationSettingProperty;
        public static readonly DependencyProperty MCombPortfolioDetailEditorProperty;
        public static readonly DependencyProperty MCombCorrelationRegionProperty;
        public static readonly DependencyProperty MCombUserDefinedRegionProperty;

        /// <summary>
        /// Besides registering the properties, overrides the default style key so the theme style's
        /// template is applied; OnOpened later looks up the named template parts
        /// "ManualOrderRegion", "MultipleChartX", "RoundChart" and "CoinChart" from it.
        /// </summary>
        static MultipleCombRiskManager()
        {
            MCombPortfolioMonitorRegionProperty = DependencyProperty.Register("MCombPortfolioMonitorRegion", typeof(MCombPortfolioMonitorRegion), typeof(MultipleCombRiskManager));
            MCombCorrelationCoefficientMatrixRegionProperty = DependencyProperty.Register("MCombCorrelationCoefficientMatrixRegion", typeof(MCombCorrelationCoefficientMatrixRegion), typeof(MultipleCombRiskManager));
            DataCenterAdjustOrderRegionProperty = DependencyProperty.Register("DataCenterAdjustOrderRegion", typeof(DataCenterAdjustOrderRegion), typeof(MultipleCombRiskManager));
            MCombHedgeMonitorProperty = DependencyProperty.Register("MCombHedgeMonitor", typeof(MCombHedgeMonitorRegion), typeof(MultipleCombRiskManager));
            GeneralProperty = DependencyProperty.Register("General", typeof(MCombGeneral), typeof(MultipleCombRiskManager));
            MCombPortfolioSettingProperty = DependencyProperty.Register("MCombPortfolioSetting", typeof(MCombPortfolioSetting), typeof(MultipleCombRiskManager));
            MCombClassificationSettingProperty = DependencyProperty.Register("MCombClassificationSetting", typeof(MCombClassificationSetting), typeof(MultipleCombRiskManager));
            MCombPortfolioDetailEditorProperty = DependencyProperty.Register("MCombPortfolioDetailEditor", typeof(MCombPortfolioDetailEditor), typeof(MultipleCombRiskManager));
            MCombCorrelationRegionProperty = DependencyProperty.Register("MCombCorrelationRegion", typeof(MCombCorrelationRegion), typeof(MultipleCombRiskManager));
            MCombUserDefinedRegionProperty = DependencyProperty.Register("MCombUserDefinedRegion", typeof(MCombUserDefinedRegion), typeof(MultipleCombRiskManager));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultipleCombRiskManager), new FrameworkPropertyMetadata(typeof(MultipleCombRiskManager)));
        }

        #endregion

        public MultipleCombRiskManager()
        {
            objLock = new object();
        }

        #region Property

        /// <summary>
        /// 总体设置
        /// </summary>
        public MCombGeneral General
        {
            // Reads through Dispatcher.Invoke at Send priority, so a background caller blocks
            // until the UI thread returns the value; on the UI thread the delegate runs inline.
            get
            {
                MCombGeneral general = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { general = (MCombGeneral)GetValue(GeneralProperty); }
                        ), DispatcherPriority.Send);
                return general;
            }
            set
            {
                // Unlike the getter, the write is queued at the default priority but still blocks
                // the caller until SetValue has run on the UI thread.
                Dispatcher.Invoke(
                    new Action(
                        () => { SetValue(GeneralProperty, value); }
                        ));
            }
        }

        /// <summary>
        /// 下单等设置
        /// </summary>
        public MCombPortfolioSetting TradePrepareSetting
        {
            // Same marshalling pattern as General: the read and write both go through a blocking
            // Dispatcher.Invoke so worker threads can use this property.
            get
            {
                MCombPortfolioSetting setting = null;
                Dispatcher.Invoke(new Action(() => { setting = (MCombPortfolioSetting)GetValue(MCombPortfolioSettingProperty); }));
                return setting;
            }

            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(MCombPortfolioSettingProperty, value); }));
            }
        }

        /// <summary>
        /// 归类设置
        /// </summary>
        public MCombClassificationSetting ClassificationSetting
        {
            // Dispatcher-marshalled wrapper; a worker thread blocks until the UI thread has read
            // the value.
            get
            {
                MCombClassificationSetting setting = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { setting = (MCombClassificationSetting)GetValue(MCombClassificationSettingProperty); }
                        ));
                return setting;
            }
            set
            {
                Dispatcher.Invoke(
                    new Action(
                        () => { SetValue(MCombClassificationSettingProperty, value); }
                        ));
            }
        }

        /// <summary>
        /// 监控区域
        /// </summary>
        public MCombPortfolioMonitorRegion PortfolioMonitorRegion
        {
            // Read by LoadMonitorRegion, OnClosed and the end of OnOpened; marshalled so those
            // calls work from any thread.
            get
            {
                MCombPortfolioMonitorRegion region = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { region = (MCombPortfolioMonitorRegion)GetValue(MCombPortfolioMonitorRegionProperty); }
                        ));
                return region;
            }
            set
            {
                // Assigned in InitMonitorRegion with the region loaded from storage; the write
                // runs on the UI thread.
                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            {
                                SetValue(MCombPortfolioMonitorRegionProperty, value);
                            }
                        }
                        ));
            }
        }

        /// <summary>
        /// 相关性矩阵
        /// </summary>
        public MCombCorrelationRegion MCombCorrelationRegion
        {
            // Dispatcher-marshalled wrapper around MCombCorrelationRegionProperty.
            get
            {
                MCombCorrelationRegion region = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { region = (MCombCorrelationRegion)GetValue(MCombCorrelationRegionProperty); })
                    );
                return region;
            }
            set
            {
                Dispatcher.Invoke(
                    new Action(
                        () => { SetValue(MCombCorrelationRegionProperty, value); })
                    );
            }
        }

        /// <summary>
        /// 图表
        /// </summary>
        public MultipleChart MultipleChart { get; set; }

        /// <summary>
        /// 自定义关系
        /// </summary>
        public MCombUserDefinedRegion MCombUserDefinedRegion
        {
            // Dispatcher-marshalled wrapper around MCombUserDefinedRegionProperty.
            get
            {
                MCombUserDefinedRegion region = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { region = (MCombUserDefinedRegion)GetValue(MCombUserDefinedRegionProperty); })
                    );
                return region;
            }
            set
            {
                Dispatcher.Invoke(
                    new Action(
                        () => { SetValue(MCombUserDefinedRegionProperty, value); })
                    );
            }
        }

        /// <summary>
        /// 相关性系数矩阵
        /// </summary>
        public MCombCorrelationCoefficientMatrixRegion CorrelationCoefficientMatrixRegion
        {
            // Set from a background task started in InitFunctionalRegion, so the marshalled setter
            // is what lets that task write it; readers may see null until that task finishes.
            get
            {
                MCombCorrelationCoefficientMatrixRegion region = null;
                Dispatcher.Invoke(
                    new Action(
                        () => { region = (MCombCorrelationCoefficientMatrixRegion)GetValue(MCombCorrelationCoefficientMatrixRegionProperty); })
                    );
                return region;
            }
            set
            {
                Dispatcher.Invoke(
                    new Action(
                        () => { SetValue(MCombCorrelationCoefficientMatrixRegionProperty, value); })
                    );
            }
        }

        /// <summary>
        /// 相关性矩阵
        /// </summary>
        public HsDataGrid CorrelationGrid { get; set; }

        /// <summary>
        /// 相关性波动率
        /// </summary>
        public HsDataGrid VolCorrelationGrid { get; set; }

        /// <summary>
        /// 套保监控区域
        /// </summary>
        public MCombHedgeMonitorRegion MCombHedgeMonitor
        {
            // The read is marshalled at Send priority like General, so worker threads can fetch
            // the hedge monitor.
            get
            {
                MCombHedgeMonitorRegion general = null;
                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            general =
                                (MCombHedgeMonitorRegion)GetValue(MCombHedgeMonitorProperty);
                        }), DispatcherPriority.Send);
                return general;
            }
            set
            {
                // The write is not marshalled and must happen on the UI thread; OnOpened wraps its
                // assignment in Dispatcher.Invoke for this reason.
                SetValue(MCombHedgeMonitorProperty, value);
            }
        }

        /// <summary>
        /// 手动下单监控区域
        /// </summary>
        public DataCenterAdjustOrderRegion ManualOrderRegion
        {
            // Dispatcher-marshalled read of the manual order region found in the control template.
            get
            {
                DataCenterAdjustOrderRegion region = null;
                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            region = (DataCenterAdjustOrderRegion)GetValue(DataCenterAdjustOrderRegionProperty);
                        }));
                return region;
            }
            set
            {
                // Dispatcher-marshalled write; OnOpened fills it from the template part
                // "ManualOrderRegion".
                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            SetValue(DataCenterAdjustOrderRegionProperty, value);
                        }));
            }
        }

        /// <summary>市场类型列表</summary>
        public ObservableCollection<MarketTranslate> MarketTypeList { get; set; }

        /// <summary>全部合约代码</summary>
        public List<ContractCodeQueryResponse> ContractCodes { get; private set; }

        /// <summary>全部股票代码</summary>
        public List<OptionCodeItem> StockOptionCodes { get; private set; }

        /// <summary>代码底层类型</summary>
        public Dictionary<string, List<string>> UnderlyingTypeDict { get; set; }

        /// <summary>全部标的列表</summary>
        public List<MCombUnderlyingProduct> AllUnderlyingProducts { get; set; }

        /// <summary>全账户持仓监控</summary>
        public McombHoldMonitor AccountHoldMonitor { get; set; }

        /// <summary>
        /// Current hedge stock account; null until AccountChanged delivers one. Its AccountID is
        /// the key for every saved region this control loads.
        /// </summary>
        private Account mHedgeStockAccount { get; set; }

        /// <summary>
        /// Current hedge future account; also passed to the group hedging trade monitor after it is
        /// created.
        /// </summary>
        private Account mHedgeFutureAccount { get; set; }

        /// <summary>
        /// Current hedge option account; its presence gates the option code query in OnOpened.
        /// </summary>
        private Account mHedgeOptionAccount { get; set; }

        #endregion

        #region Event

        /// <summary>
        /// 手动刷新
        /// </summary>
        [JsonIgnore]
        public ICommand ManulaReflushCommand
        {
            // A new RelayCommand is built on each get. Its action runs on a thread-pool task,
            // reloads the three info monitors held by General and refreshes the correlation
            // coefficient matrix if it has been created; the property wrappers marshal the reads
            // to the UI thread.
            get
            {
                return new RelayCommand(
                    delegate
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(
                            delegate
                            {
                                this.General.StockInfoMonitor.OnLoaded();
                                this.General.FutureInfoMonitor.OnLoaded();
                                this.General.OptionInfoMonitor.OnLoaded();
                                CorrelationCoefficientMatrixRegion?.UpdateData();
                            });
                    });
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// 切换账户的时候需要重新启动
        /// </summary>
        private void RestartAccount()
        {
            // Persists and tears down the current state, then rebuilds the whole page with the
            // accounts now stored; BusyText is cleared afterwards.
            OnClosed();
            OnOpened();
            BusyText = string.Empty;
        }


        /// <summary>
        /// Set to false at the start of OnOpened and to true only after every region is built, just
        /// before LoadMonitorRegion.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Becomes true after the first OnOpened attempt, even one that threw; AccountChanged uses
        /// it to decide whether a newly arriving account needs a rebuild.
        /// </summary>
        private bool hasOpened;
        protected override void OnOpened()
        {
            // Each BusyText assignment reports the current load step to the user; the steps run in
            // sequence, and any exception skips all later steps.
            BusyText = "加载中，请稍候...";
            this.loaded = false;
            try
            {
                Console.WriteLine($"组合风控主线程={Thread.CurrentThread.ManagedThreadId}");
                // Turns off DevExpress grid thread checks, since regions filled here may update
                // their grids from worker threads.
                DXGridDataController.DisableThreadingProblemsDetection = true;
                // Must precede InitUnderlyingProduct, which looks up each product's market name in
                // this list.
                MarketTypeList = IUVMarketHelper.GetIuvMarketType();

                BusyText = "加载账户信息中，请稍候...";
                InitUnderlyingProduct();

                #region Account

                BusyText = "加载并发监控账户中，请稍候...";
                // For each account type still missing, AccountNeeded is called; a missing account
                // leaves later account-keyed loads to fall back to empty regions.
                if (GetAccount(OptionGroupAccountType.HedgeStock) == default(Account))
                {
                    AccountNeeded(OptionGroupAccountType.HedgeStock);
                }

                BusyText = "加载股票期货监控账户中，请稍候...";
                if (GetAccount(OptionGroupAccountType.HedgeFuture) == default(Account))
                {
                    AccountNeeded(OptionGroupAccountType.HedgeFuture);
                }

                BusyText = "加载股票现货监控账户中，请稍候...";
                if (GetAccount(OptionGroupAccountType.HedgeOption) == default(Account))
                {
                    AccountNeeded(OptionGroupAccountType.HedgeOption);
                }

                #endregion

                // Order matters: General, the correlation grids and the account monitor are
                // created before the hedge monitor, and the portfolio monitor is loaded later,
                // because LoadMonitorRegion at the end links the two.
                BusyText = "加载整体设置中，请稍候...";
                InitGlobalMonitor();
                BusyText = "加载品种关系中，请稍候...";
                InitFunctionalRegion();
                BusyText = "加载组合设置中，请稍候...";
                InitAccountManage();

                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            // Created inside Dispatcher.Invoke because the MCombHedgeMonitor
                            // setter calls SetValue without marshalling.
                            MCombHedgeMonitor = new MCombHedgeMonitorRegion();
                        }));
                LogRegion.AddLog("监控区域创建完成", HSLogLevel.Info);

                //只有才account不为空的情况下才能查询
                if (StockOptionCodes == null && GetAccount(OptionGroupAccountType.HedgeOption) != null)
                {
                    BusyText = "加载期权代码中，请稍后...";
                    QueryStockOption(true);
                }

                //只有才account不为空的情况下才能查询
                if (ContractCodes == null && GetAccount(OptionGroupAccountType.HedgeFuture) != null)
                {
                    BusyText = "加载期货代码中，请稍后...";
                    // Can block this thread for up to about three seconds while QueryAllFutureCode
                    // retries.
                    QueryAllFutureCode();
                }

                BusyText = "加载区域中，请稍候...";
                // Loads the saved portfolio monitor for the hedge stock account; with no stock
                // account it falls back to an empty region.
                InitMonitorRegion();

                BusyText = "加载手动调户单中，请稍后...";
                // If the template lacks this part, the as-cast gives null and SetContainer throws,
                // ending OnOpened through the outer catch.
                this.ManualOrderRegion = this.Template.FindName("ManualOrderRegion", this) as DataCenterAdjustOrderRegion;
                this.ManualOrderRegion.SetContainer(this);

                #region 初始化图表

                // The chart gets four named series; the list is replaced on every open, so a
                // rebuild does not duplicate entries.
                this.MultipleChart = this.Template.FindName("MultipleChartX", this) as MultipleChart;
                this.MultipleChart.PlotterList = new List<string>();
                this.MultipleChart.PlotterList.Add("利润KK");
                this.MultipleChart.PlotterList.Add("Delta金额KKK");
                this.MultipleChart.PlotterList.Add("Vega金额KKK");
                this.MultipleChart.PlotterList.Add("Gamma金额KK");

                #endregion

                General.InitLoadClassification();

                // Manual order codes are cleared on the UI thread on every open, so a rebuild
                // starts with an empty code list.
                Dispatcher.Invoke(
                    new Action(
                        () =>
                        {
                            ManualOrderRegion.Codes.Clear();
                        }));

                #region 成交套保监控

                BusyText = "加载成交套保监控中，请稍候...";
                // The saved group hedging monitor is keyed by the hedge stock account ID. When
                // nothing is stored, or loading throws (a missing stock account makes the
                // AccountID read throw), a fresh empty monitor is used instead.
                if (MCombHedgeMonitor != null)
                {
                    try
                    {
                        var userId = GetAccount(OptionGroupAccountType.HedgeStock).AccountID;
                        //加载套保
                        var group =
                            SELLAFENContext.EntrustData.Load<MCombGroupHedgingTradeMonitorRegion>(userId, "CombRiskManage",
                                "MGroupHedgingTradeMonitorRegionItem");
                        if (group == null)
                        {
                            group =
                                new MCombGroupHedgingTradeMonitorRegion();
                        }
                        MCombHedgeMonitor.GroupHedgingTradeMonitorRegion = group;
                    }
                    catch
                    {
                        MCombHedgeMonitor.GroupHedgingTradeMonitorRegion = new MCombGroupHedgingTradeMonitorRegion();
                    }
                }
                // After the container is set, the future and option accounts are handed to the
                // hedging trade monitor if present, with the same account passed as both
                // arguments.
                MCombHedgeMonitor.SetContainer(this);
                if (mHedgeFutureAccount != null)
                {
                    this.MCombHedgeMonitor?.GroupHedgingTradeMonitorRegion?.SetAccount(mHedgeFutureAccount, mHedgeFutureAccount);
                }

                if (mHedgeOptionAccount != null)
                {
                    this.MCombHedgeMonitor?.GroupHedgingTradeMonitorRegion?.SetAccount(mHedgeOptionAccount, mHedgeOptionAccount);
                }
                // Selects the first portfolio monitor item, or null when none were saved.
                this.PortfolioMonitorRegion.MonitorItem = this.PortfolioMonitorRegion.MonitorItems.FirstOrDefault();
                #endregion

                this.loaded = true;
                // Links the portfolio region's HuiZongMonitorItems to the auto hedge monitor
                // before the hedging trade monitor is initialised.
                this.LoadMonitorRegion();
                this.MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.Init();
            }
            catch (Exception e)
            {
                // Any failure in the sequence is logged at Info level and the remaining steps are
                // skipped; IsBusy is still cleared below, so the page leaves the busy state either
                // way.
                LogRegion.AddLog("组合风控管理页面加载error:" + e.Message, HSLogLevel.Info);
            }

            IsBusy = false;
            if (!hasOpened)
                hasOpened = true;
        }

        protected override void OnClosed()
        {
            // Saves the portfolio monitor and the group hedging monitor, then calls CloseRemove.
            // Exceptions are swallowed, so a partly built page (for example regions left null by a
            // failed open) does not stop RestartAccount from reopening.
            try
            {
                PortfolioMonitorRegion.Save();
                MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.Save();
                MCombHedgeMonitor.GroupHedgingTradeMonitorRegion.CloseRemove();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// 初始化组合总体设置和风险监控
        /// </summary>
        private void InitGlobalMonitor()
        {
            // A new General replaces the old one on every open, which drops any account the
            // previous instance's info monitors held until AccountChanged sets them again.
            this.General = new MCombGeneral();
            BusyText = "加载组合风管整体监控中";
            this.General.SetContainer(this);
        }

        /// <summary>
        /// 初始化监控区域
        /// </summary>
        public void InitMonitorRegion()
        {
            // Replaces the region with one loaded from storage, then attaches this control as its
            // container.
            this.PortfolioMonitorRegion = LoadPortfolioMonitorRegion();
            this.PortfolioMonitorRegion.SetContainer(this);
        }

        #region 查询代码和底层类型
        /// <summary>
        /// 查询期货代码
        /// </summary>
        private void QueryAllFutureCode()
        {
            try
            {
                BusyText = "加载期货合约代码中，请稍后...";
                List<ContractCodeQueryResponse> temp = null;
                // Retries up to six times while the result is null or empty, sleeping 500 ms after
                // every call, the successful one included. For example, if the first call returns
                // ten contracts it sleeps once and exits; six empty answers cost about three
                // seconds and leave temp empty.
                for (int i = 0; (temp == null || temp.Count == 0)&& i<6; i++)
                {
                    temp = SELLAFENContext.EntrustData.QueryAllContractCode();
                    Thread.Sleep(500);
                }
                if (temp != null)
                {
                    lock (objLock)
                    {
                        // Keeps only futures and option contracts; an empty filtered list leaves
                        // UnderlyingTypeDict at its previous value.
                        this.ContractCodes =
                            temp.Where(p => p.ProductClass == ProductClassType.Futures ||
                                            p.ProductClass == ProductClassType.Option).ToList();
                        if (this.ContractCodes == null)
                        {
                            this.ContractCodes = new List<ContractCodeQueryResponse>();
                        }
                        if (this.ContractCodes.Count != 0)
                        {
                            // Rebuilt under the same lock as ContractCodes so the two stay
                            // consistent for readers that also take objLock.
                            UnderlyingTypeDict = OptionHelper.GetUnderlyingTypeDict(this.ContractCodes);
                        }
                    }
                    BusyText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged (message, stack trace, source); ContractCodes stays
                // null and the query runs again on the next open that has a future account.
                UcfContext.LogError(string.Format("异常：{0};{1};{2}", ex.Message, ex.StackTrace, ex.Source), null);
            }
        }

        /// <summary>
        /// 获取股票代码
        /// </summary>
        /// <param name="c"></param>
        private void QueryStockOption(bool c)
        {
            if (c)//此处恒为true
            {
                // Queried only when a hedge option account exists; a null answer becomes an empty
                // list, which stops OnOpened from querying again.
                if (GetAccount(OptionGroupAccountType.HedgeOption) != null)
                {
                    StockOptionCodes = SELLAFENContext.EntrustData.QueryOptionCodes();
                    if (StockOptionCodes == null)
                    {
                        StockOptionCodes = new List<OptionCodeItem>();
                    }
                }
            }
            else
            {
                StockOptionCodes = new List<OptionCodeItem>();
            }
        }

        #endregion

        /// <summary>
        /// 初始化相关性
        /// </summary>
        private void InitCorrelation()
        {
            // Runs on a background task started by InitFunctionalRegion; the marshalled setter
            // writes the dependency property on the UI thread.
            this.CorrelationCoefficientMatrixRegion = new MCombCorrelationCoefficientMatrixRegion();
            this.CorrelationCoefficientMatrixRegion.SetContainer(this);
        }

        /// <summary>
        /// 动态初始化相关性矩阵表
        /// </summary>
        /// <param name="correlationDT"></param>
        public void InitCorrelationGrid(DataTable correlationDT)
        {
            // Returns without change when the grid part was not found or the table has no columns.
            // Otherwise it clears the grid and adds one template column per DataTable column, in
            // order; a table with columns A and B yields two columns whose cells bind A and B.
            if (CorrelationGrid == null || correlationDT == null || correlationDT.Columns == null || correlationDT.Columns.Count == 0)
            {
                return;
            }

            var grid = this.CorrelationGrid;
            // Each UI change goes through a separate blocking Dispatcher.Invoke, and failures are
            // swallowed, so one bad column does not stop the rest from being added.
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                try
                {
                    grid.Columns.Clear();
                }
                catch
                {
                    // ignored
                }
            }));

            for (var i = 0; i < correlationDT.Columns.Count; i++)
            {
                // Declared inside the loop body so each queued delegate captures its own column
                // name rather than the last one.
                var colName = correlationDT.Columns[i].ToString();
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        var column = new DataGridTemplateColumn();
                        // The spot column gets a blank header; every other header shows the column
                        // name.
                        column.Header = colName.Equals(SELLAFEN.CoreConstant.SpotName) ? string.Empty : colName;
                        var dataTemplate = new DataTemplate();
                        FrameworkElementFactory faFactory = new FrameworkElementFactory(typeof(Label));
                        // The Label shows the bound cell value, and the same path drives its
                        // background through CorrelationValueConvert.
                        faFactory.SetValue(ContentControl.ContentProperty, new Binding(colName));
                        var binding = new Binding(colName);
                        binding.Converter = new SELLAFEN.Common.CorrelationValueConvert();
                        faFactory.SetValue(Control.BackgroundProperty, binding);
                        faFactory.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                        faFactory.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center);
                        dataTemplate.VisualTree = faFactory;
                        column.CellTemplate = dataTemplate;
                        grid.Columns.Add(column);
                    }
                    catch
                    {
                        // ignored
                    }
                }));
            }
        }

        /// <summary>
        /// 动态初始化相关性波动率矩阵表
        /// </summary>
        /// <param name="correlationDT"></param>
        public void InitVolCorrelationGrid(DataTable correlationDT)
        {
            // Same procedure as InitCorrelationGrid, applied to the volatility correlation grid:
            // clear it, then add one bound, colour-converted Label column per DataTable column.
            if (VolCorrelationGrid == null || correlationDT == null || correlationDT.Columns == null || correlationDT.Columns.Count == 0)
            {
                return;
            }

            var grid = this.VolCorrelationGrid;
            Application.Current.Dispatcher.Invoke(new Action(delegate
            {
                try
                {
                    grid.Columns.Clear();
                }
                catch
                {
                    // ignored
                }
            }));

            for (var i = 0; i < correlationDT.Columns.Count; i++)
            {
                var colName = correlationDT.Columns[i].ToString();
                // One blocking Invoke per column, with each failure swallowed so later columns are
                // still added.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    try
                    {
                        var column = new DataGridTemplateColumn();
                        column.Header = colName.Equals(SELLAFEN.CoreConstant.SpotName) ? string.Empty : colName;
                        var dataTemplate = new DataTemplate();
                        FrameworkElementFactory faFactory = new FrameworkElementFactory(typeof(Label));
                        faFactory.SetValue(ContentControl.ContentProperty, new Binding(colName));
                        var binding = new Binding(colName);
                        binding.Converter = new SELLAFEN.Common.CorrelationValueConvert();
                        faFactory.SetValue(Control.BackgroundProperty, binding);
                        faFactory.SetValue(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                        faFactory.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center);
                        dataTemplate.VisualTree = faFactory;
                        column.CellTemplate = dataTemplate;
                        grid.Columns.Add(column);
                    }
                    catch
                    {
                        // ignored
                    }
                }));
            }
        }


        /// <summary>
        /// 初始化功能模块
        /// </summary>
        private void InitFunctionalRegion()
        {
            // The template parts "RoundChart" and "CoinChart" become the two correlation grids; if
            // either is missing the handler attachment throws and OnOpened stops. Each open
            // attaches the handler again to the newly found grid.
            this.CorrelationGrid = this.Template.FindName("RoundChart", this) as HsDataGrid;
            this.CorrelationGrid.AutoGeneratingColumn += column_AutoGeneratingColumn;

            this.VolCorrelationGrid = this.Template.FindName("CoinChart", this) as HsDataGrid;
            this.VolCorrelationGrid.AutoGeneratingColumn += column_AutoGeneratingColumn;

            // Not awaited, so CorrelationCoefficientMatrixRegion may still be null after OnOpened
            // returns; the refresh command reads it with ?. for that case.
            Task.Factory.StartNew(() => InitCorrelation());

            BusyText = "加载区域设置中，请稍后...";
        }

        /// <summary>
        /// 初始化当前页面的标的物列表
        /// </summary>
        public void InitUnderlyingProduct()
        {
            #region 生成相关性，相关性系数矩阵等的筛选下拉框列表

            // The list is rebuilt from scratch on each call, with eight fixed underlyings in this
            // order. Each MarketName lookup needs an entry in MarketTypeList with a matching
            // Value; if none matches, FirstOrDefault returns null, reading Name throws, and
            // OnOpened stops there.
            this.AllUnderlyingProducts = new List<MCombUnderlyingProduct>();

            var stock50 = new MCombUnderlyingProduct();
            stock50.Name = "50ETF";
            stock50.Underlying = "510050";
            stock50.MarketType = "sh.option.ashare";
            stock50.IUVOptionMarketCode = "31";
            stock50.MarketName = MarketTypeList.Where(m => m.Value == stock50.MarketType).FirstOrDefault().Name;
            stock50.IUVMarketCode = "65";
            stock50.MainMarketCode = "31";
            this.AllUnderlyingProducts.Add(stock50);

            var stock300 = new MCombUnderlyingProduct();
            stock300.Name = "300ETF";
            stock300.Underlying = "510300";
            stock300.MarketType = "sh.option.ashare";
            stock300.IUVOptionMarketCode = "31";
            stock300.IUVMarketCode = "66";
            stock300.MainMarketCode = "sh.option.ashare";
            stock300.MarketName = MarketTypeList.Where(m => m.Value == stock300.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(stock300);

            var stock500 = new MCombUnderlyingProduct();
            stock500.Name = "500ETF";
            stock500.Underlying = "510500";
            stock500.MarketType = "sh.option.ashare";
            stock500.IUVOptionMarketCode = "31";
            stock500.IUVMarketCode = "67";
            stock500.MainMarketCode = "sh.option.ashare";
            stock500.MarketName = MarketTypeList.Where(m => m.Value == stock500.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(stock500);

            var comexCont = new MCombUnderlyingProduct();
            comexCont.Name = "COMEX";
            comexCont.Underlying = "COMEX";
            comexCont.MarketType = "comex.option.future";
            comexCont.IUVOptionMarketCode = "61";
            comexCont.MarketName = MarketTypeList.Where(m => m.Value == comexCont.MarketType).FirstOrDefault().Name;
            comexCont.IUVMarketCode = "71";
            comexCont.MainMarketCode = "comex.option.future";
            this.AllUnderlyingProducts.Add(comexCont);

            var iucCont = new MCombUnderlyingProduct();
            iucCont.Name = "ICU";
            iucCont.Underlying = "ICU";
            iucCont.MarketType = "comex.option.future";
            iucCont.IUVOptionMarketCode = "61";
            iucCont.IUVMarketCode = "72";
            iucCont.MainMarketCode = "comex.option.future";
            iucCont.MarketName = MarketTypeList.Where(m => m.Value == iucCont.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(iucCont);

            var shfeCont = new MCombUnderlyingProduct();
            shfeCont.Name = "SHFE";
            shfeCont.Underlying = "SHFE";
            shfeCont.MarketType = "comex.option.spot";
            shfeCont.IUVOptionMarketCode = "62";
            shfeCont.IUVMarketCode = "73";
            shfeCont.MainMarketCode = "comex.option.spot";
            shfeCont.MarketName = MarketTypeList.Where(m => m.Value == shfeCont.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(shfeCont);

            var goldCont = new MCombUnderlyingProduct();
            goldCont.Name = "黄金";
            goldCont.Underlying = "黄金";
            goldCont.MarketType = "comex.option.spot";
            goldCont.IUVOptionMarketCode = "62";
            goldCont.IUVMarketCode = "74";
            goldCont.MainMarketCode = "comex.option.spot";
            goldCont.MarketName = MarketTypeList.Where(m => m.Value == goldCont.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(goldCont);

            var indContract = new MCombUnderlyingProduct();
            indContract.Name = "沪深300";
            indContract.Underlying = "沪深300";
            indContract.MarketType = "sh.option.ashare";
            indContract.IUVOptionMarketCode = "31";
            indContract.IUVMarketCode = "76";
            indContract.MainMarketCode = "sh.option.ashare";
            indContract.MarketName = MarketTypeList.Where(m => m.Value == indContract.MarketType).FirstOrDefault().Name;
            this.AllUnderlyingProducts.Add(indContract);

            #endregion
        }

        /// <summary>
        /// 初始化账户资产监控工具
        /// </summary>
        private void InitAccountManage()
        {
            // A new monitor is created on every open and attached to this control as its
            // container.
            this.AccountHoldMonitor = new McombHoldMonitor();
            BusyText = "加载账户资产监控工具中...";
            this.AccountHoldMonitor.SetContainer(this);
        }

        private void LoadMonitorRegion()
        {
            // Requires both PortfolioMonitorRegion and MCombHedgeMonitor to be set; OnOpened calls
            // it only after creating both.
            this.PortfolioMonitorRegion.Init();
            this.MCombHedgeMonitor.AutoHedgeMonitor.HuiZongMonitorItems = this.PortfolioMonitorRegion.HuiZongMonitorItems;
        }

        #region 相关性表头构建方法
        void column_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            try
            {
                if (e.PropertyName.ToUpper() == SELLAFEN.CoreConstant.SpotName.ToUpper())
                {
                    e.Column.Header = string.Empty;
                }
            }
            catch (Exception exception)
            {
                SELLAFENUserContext.Logger.LogException(exception);
            }
        }
        #endregion
        #region Load
        public MCombPortfolioMonitorRegion LoadPortfolioMonitorRegion()
        {
            try
            {
                // The saved state is keyed by the hedge stock account ID; with no stock account
                // this throws and the catch returns an empty region.
                var userId = GetAccount(OptionGroupAccountType.HedgeStock).AccountID;
                var region =
                    SELLAFENContext.EntrustData.Load<MCombPortfolioMonitorRegion>(userId, "CombRiskManage",
                        "MPortfolioMonitorRegionItems");
                if (region == null)
                {
                    region =
                        new MCombPortfolioMonitorRegion();
                }
                foreach (var item in region.HuiZongMonitorItems)//序列化地址，每次都要重新生成
                {
                    // Null items are skipped; every loaded item is re-initialised before the
                    // region is returned.
                    item?.Init();
                }
                return region;
            }
            catch (Exception)
            {
                // Any load failure yields an empty region, so OnOpened can go on without saved
                // portfolio monitor items.
                return
                    new MCombPortfolioMonitorRegion();
            }
        }
        #endregion

        #region AccountChanged

        /// <summary>
        /// 获取账户
        /// </summary>
        /// <returns></returns>
        public override Account GetAccount(OptionGroupAccountType accountType)
        {
            // Returns the stored account for the type, which is null until AccountChanged has
            // supplied one; an unrecognised type logs a warning and returns null.
            switch (accountType)
            {
                case OptionGroupAccountType.HedgeStock:
                    return mHedgeStockAccount;
                case OptionGroupAccountType.HedgeFuture:
                    return mHedgeFutureAccount;
                case OptionGroupAccountType.HedgeOption:
                    return mHedgeOptionAccount;
                default:
                    LogRegion.AddLog("未知账户类型", HSLogLevel.Warning);
                    return null;
            }
        }

        protected override Response AccountChanged(Account account)
        {
            // A null account is rejected with an error response and nothing is stored.
            if (account == null)
            {
                return new Response() { HasError = true, ErrorInfo = "账户为空。" };
            }
            SELLAFENUserContext.Logger.LogInfo($"账户类型={account.AccountType},账户ID={account.AccountID}");
            // Runs before the type check, so even an unrecognised account type re-attaches the
            // hedging trade monitor's container.
            this.MCombHedgeMonitor?.GroupHedgingTradeMonitorRegion?.SetContainer(this);
            switch (account.AccountType)
            {
                // The hedging trade monitor receives the old stored account (possibly null) and
                // the new one before the field is updated. A rebuild follows when the first future
                // account arrives after opening or the ID changes; the same ID only refreshes the
                // monitors.
                case OptionGroupAccountType.HedgeFuture:
                    this.MCombHedgeMonitor?.GroupHedgingTradeMonitorRegion?.SetAccount(mHedgeFutureAccount, account);
                    General?.FutureInfoMonitor?.SetAccount(account);
                    if (mHedgeFutureAccount == null)
                    {
                        this.mHedgeFutureAccount = account;
                        //如果已经加载了，那么就重启账户
                        if (this.hasOpened)
                        {
                            // Rebuilds every region so the account-keyed loads and queries pick up
                            // the new account.
                            RestartAccount();
                        }
                    }
                    else if (mHedgeFutureAccount.AccountID != account.AccountID)
                    {
                        this.mHedgeFutureAccount = account;
                        RestartAccount();
                    }
                    break;
                // The stock account does not touch the hedging trade monitor. For example, with
                // account A stored and B arriving, B is stored and the page is rebuilt, reloading
                // saved state under B's ID.
                case OptionGroupAccountType.HedgeStock:
                    General?.StockInfoMonitor?.SetAccount(account);
                    if (mHedgeStockAccount == null)
                    {
                        this.mHedgeStockAccount = account;
                        //如果已经加载了，那么就重启账户
                        if (this.hasOpened)
                        {
                            RestartAccount();
                        }
                    }
                    else if (mHedgeStockAccount.AccountID != account.AccountID)
                    {
                        this.mHedgeStockAccount = account;
                        RestartAccount();
                    }
                    break;
                case OptionGroupAccountType.HedgeOption:
                    // Same rules as the future case: old and new accounts go to the hedging trade
                    // monitor, then a first arrival after opening or a changed ID triggers a
                    // rebuild.
                    this.MCombHedgeMonitor?.GroupHedgingTradeMonitorRegion?.SetAccount(mHedgeOptionAccount, account);
                    General?.OptionInfoMonitor?.SetAccount(account);
                    if (mHedgeOptionAccount == null)
                    {
                        this.mHedgeOptionAccount = account;
                        //如果已经加载了，那么就重启账户
                        if (this.hasOpened)
                        {
                            RestartAccount();
                        }
                    }
                    else if (mHedgeOptionAccount.AccountID != account.AccountID)
                    {
                        this.mHedgeOptionAccount = account;
                        RestartAccount();
                    }
                    break;
                default:
                    // Other account types return an error response and leave every stored account
                    // unchanged.
                    return new Response() { HasError = true, ErrorInfo = "账户分类错误" };
            }
            return new Response();
        }

        #endregion

        #endregion
    }
}
