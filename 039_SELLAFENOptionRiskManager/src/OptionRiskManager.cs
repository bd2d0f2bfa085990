/*
 * Hosts an option risk workspace as a templated WPF control that builds the monitoring regions
 * (funds, orders, holdings, volatility charts, stress tests, hedging and class summaries) and
 * feeds them contract lists from SELLAFENContext.EntrustData. OnOpened runs setup in a fixed
 * order: load per-account common parameters, query contract and option code lists once, create the
 * regions and option manager, wire each to this control, register pricing base data, then bind
 * template parts. AccountChanged stores each incoming account and reruns setup when one first
 * arrives or changes ID. Region properties go through the Dispatcher, so the background cancel-all
 * tasks can reach them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Dynamic;
using System.IO;
using HSUCF.Core;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.MVVM.Message;
using IUV.Adapter.Quote;
using SELLAFEN.CalculateModule;
using SELLAFEN.CalculateModule.Common.Enum;
using SELLAFEN.DataCenter;
using SELLAFEN.OptionRiskManager.Themes;
using DevExpress.Xpf.Core;
using HSUCF.Log;
using IUV.Common.Models;
using IUV.Core;
using IUV.Core.DataCache;
using IUV.Core.DataCache.JsonModels;
using System.Threading;
using System.Windows.Threading;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:SELLAFEN.OptionRiskManager"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:SELLAFEN.OptionRiskManager;assembly=SELLAFEN.OptionRiskManager"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:OptionRiskManager/>
    ///
    /// </summary>
    public class OptionRiskManager : QCControl
    {
        /// <summary>
        /// 加载是否完成
        /// </summary>
        private bool m_IsLoadEnd = false;
        /// <summary>
        /// Using a DependencyProperty as the backing store for FundMonitor.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty FundMonitorRegionProperty = DependencyProperty.Register("FundMonitorRegion", typeof(ORFundMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for EntrustMonitor.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty EntrustMonitorRegionProperty = DependencyProperty.Register("EntrustMonitorRegion", typeof(OREntrustMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for HoldRiskMonitor.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty HoldRiskMonitorRegionProperty = DependencyProperty.Register("HoldRiskMonitorRegion", typeof(ORHoldRiskMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for VolatilityCone.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty VolatilityConeRegionProperty = DependencyProperty.Register("VolatilityConeRegion", typeof(ORVolatilityCone), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for VolatilityTermStructure.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty VolatilityTermStructureRegionProperty = DependencyProperty.Register("VolatilityTermStructureRegion", typeof(ORVolatilityTermStructure), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for VolatilitySmile.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty VolatilitySmileRegionProperty = DependencyProperty.Register("VolatilitySmileRegion", typeof(ORVolatilitySmile), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for SubjectHistoryVolatility.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty SubjectHistoryVolatilityRegionProperty = DependencyProperty.Register("SubjectHistoryVolatilityRegion", typeof(ORSubjectHistoryVolatility), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for PositionVegaBars.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty PositionVegaBarsRegionProperty = DependencyProperty.Register("PositionVegaBarsRegion", typeof(ORPositionVegaBars), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for PositionVolatility.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty PositionVolatilityRegionProperty = DependencyProperty.Register("PositionVolatilityRegion", typeof(ORPositionVolatility), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for PressureTest.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty PressureTestRegionProperty = DependencyProperty.Register("PressureTestRegion", typeof(ORPressureTest), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for PressureTestParaSetting.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty PressureTestParaSettingRegionProperty = DependencyProperty.Register("PressureTestParaSettingRegion", typeof(ORPressureTestParaSetting), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for ORHoldHedgingTradeMonitor.
        /// </summary>
        public static readonly DependencyProperty HoldHedgingTradeMonitorRegionProperty = DependencyProperty.Register("HoldHedgingTradeMonitorRegion", typeof(ORHoldHedgingTradeMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for OROptionClassMonitor.
        /// </summary>
        public static readonly DependencyProperty OptionClassMonitorRegionProperty = DependencyProperty.Register("OptionClassMonitorRegion", typeof(OROptionClassMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Using a DependencyProperty as the backing store for OROptionExtendibleMonitor.
        /// </summary>
        public static readonly DependencyProperty OROptionExtendibleMonitorRegionProperty = DependencyProperty.Register("OROptionExtendibleMonitorRegion", typeof(OROptionExtendibleMonitor), typeof(OptionRiskManager), new PropertyMetadata());
        /// <summary>
        /// Points DefaultStyleKey at this type so the theme style and template for
        /// OptionRiskManager apply. BindIns reads named parts from base.Template, which that style
        /// supplies.
        /// </summary>
        static OptionRiskManager()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionRiskManager), new FrameworkPropertyMetadata(typeof(OptionRiskManager)));
        }

        /// <summary>
        /// 期货/ETF期权 资金监控
        /// </summary>
        private ORFutureFundMonitor FutureFundMonitor { get; set; }
        /// <summary>
        /// 股票期权 资金监控
        /// </summary>
        private ORStockOptionFundMonitor StockOptionFundMonitor { get; set; }
        /// <summary>
        /// 期权全部撤单
        /// </summary>
        public ICommand FutureOptionTotalWithdrawCommand
        {
            // Each read builds a new RelayCommand. Its action only calls back into this control,
            // so every instance does the same work.
            get
            {
                return new RelayCommand(() =>
                {
                    // The cancel runs on a worker thread so the UI is not blocked by one request
                    // per order. Any exception is logged and reported to the user.
                    Task.Factory.StartNew(() =>
                    {
                        // Anything thrown by FutureOptionTotalWithDraw is caught here, including a
                        // ToDictionary failure on duplicate contract codes. The task is never
                        // awaited, so this catch is the only place such an error surfaces.
                        try
                        {
                            FutureOptionTotalWithDraw();
                        }
                        catch (Exception ex)
                        {
                            HSUCF.WPF.Core.UcfContext.LogError(string.Format("操作异常 错误信息:{0} 堆栈信息：{1} 来源：{2}", ex.Message, ex.StackTrace, ex.Source));
                            MessageBox.Show(string.Format("期货账户撤单异常：{0}", ex.Message), "提示");
                        }
                    });
                });
            }
        }
        /// <summary>
        /// 股票期权全部撤单
        /// </summary>
        public ICommand StockOptionTotalWithdrawCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The cancel runs on a background task, and exceptions are logged and
                    // reported in the same way as in the futures command.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            StockOptionTotalWithDraw();
                        }
                        catch (Exception ex)
                        {
                            // Uses the same one-line log format as LoadCommonParam and
                            // InitOROptionExtendibleMonitor: message, stack trace and source. The
                            // message box names the stock option account instead of the futures
                            // account.
                            HSUCF.WPF.Core.UcfContext.LogError(string.Format("操作异常 错误信息:{0} 堆栈信息：{1} 来源：{2}", ex.Message, ex.StackTrace, ex.Source));
                            MessageBox.Show(string.Format("个股期权账户撤单异常：{0}", ex.Message), "提示");
                        }
                    });
                });
            }
        }

        /// <summary>
        /// 全局账号
        /// </summary>
        private Account GlobalAccount { get; set; }
        /// <summary>
        /// 个股账号
        /// </summary>
        private Account StockOptionAccount { get; set; }
        /// <summary>
        /// 期货账号
        /// </summary>
        private Account FutureAccount { get; set; }

        /// <summary>
        /// 底层证券类型字典 以底层代码为 key 以类型为 value
        /// </summary>
        public Dictionary<string, List<string>> UnderlyingTypeDict { get; set; }
        /// <summary>
        /// 常用参数
        /// </summary>
        public ORCommonParamSetting commonParam
        {
            // Assigned only by LoadCommonParam, which always leaves a non-null instance with its
            // container set. OnCommonParamSet later copies dialog edits into this same object
            // rather than replacing it.
            get;
            private set;
        }
        /// <summary>
        /// 获取交易合约代码
        /// </summary>
        /// <param name="QuoteCode">行情代码</param>
        /// <returns></returns>
        public ContractCodeQueryResponse GetTradeCodeByQuoteCode(string QuoteCode)
        {
            // Returns null while ContractCodes has not been loaded yet.
            if (ContractCodes != null)
            {
                // Matches ignoring case by upper-casing both sides, so a quote code "ab" finds
                // contract "AB". QuoteCode must not be null whenever at least one contract is
                // compared, because ToUpper is called on it inside the query.
                var tempResponse = from p in ContractCodes where p.ContractCode.ToUpper() == QuoteCode.ToUpper() select p;

                // If two contracts share a code, the first in list order wins; no match gives
                // null.
                return tempResponse.FirstOrDefault();
            }
            return null;
        }
        /// <summary>
        /// 市场列表
        /// </summary>
        public ObservableCollection<MarketTranslate> MarketTypeList { get; set; }

        /// <summary>
        /// 合约代码列表 当前有效期的（期货+ETF期权）
        /// </summary>
        public List<ContractCodeQueryResponse> ContractCodes { get; private set; }
        /// <summary>
        /// 股票期权代码列表
        /// </summary>
        public List<OptionCodeItem> OptionCodes { get; private set; }

        /// <summary>
        /// 资金监控区
        /// </summary>
        public ORFundMonitor FundMonitorRegion
        {
            get
            {
                ORFundMonitor monitor = null;
                // Dispatcher.Invoke runs GetValue on the thread that owns this control and blocks
                // until it has run. This lets worker threads, such as the cancel tasks and account
                // callbacks, read the region.
                Dispatcher.Invoke(new Action(() => { monitor = (ORFundMonitor)GetValue(FundMonitorRegionProperty); }));
                return monitor;
            }
            set
            {
                // Setting also goes through the Dispatcher, so the Init* methods can assign
                // regions from any thread. The dependency property change lets bindings to
                // FundMonitorRegion see the new instance.
                Dispatcher.Invoke(new Action(() => { SetValue(FundMonitorRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 持仓风险监控区(股票期权/期货/ETF期权的「现价、理论价、保证金合计」用交易接口推送的数据列显示 个股期权的理论价 以及隐含波动率用自产的赋值)
        /// </summary>
        public ORHoldRiskMonitor HoldRiskMonitorRegion
        {
            get
            {
                ORHoldRiskMonitor monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORHoldRiskMonitor)GetValue(HoldRiskMonitorRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(HoldRiskMonitorRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 委托监控区
        /// </summary>
        public OREntrustMonitor EntrustMonitorRegion
        {
            get
            {
                OREntrustMonitor monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (OREntrustMonitor)GetValue(EntrustMonitorRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(EntrustMonitorRegionProperty, value); }));
            }
        }

        /// <summary>
        /// 波动特征 -> 波动锥
        /// </summary>
        public ORVolatilityCone VolatilityConeRegion
        {
            get
            {
                ORVolatilityCone monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORVolatilityCone)GetValue(VolatilityConeRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(VolatilityConeRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 波动特征 -> 偏斜曲面
        /// </summary>
        public ORVolatilitySmile VolatilitySmileRegion
        {
            get
            {
                ORVolatilitySmile monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORVolatilitySmile)GetValue(VolatilitySmileRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(VolatilitySmileRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 波动特征 -> 期限结构
        /// </summary>
        public ORVolatilityTermStructure VolatilityTermStructureRegion
        {
            get
            {
                ORVolatilityTermStructure monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORVolatilityTermStructure)GetValue(VolatilityTermStructureRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(VolatilityTermStructureRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 波动特征 -> 历史波动
        /// </summary>
        public ORSubjectHistoryVolatility SubjectHistoryVolatilityRegion
        {
            get
            {
                ORSubjectHistoryVolatility monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORSubjectHistoryVolatility)GetValue(SubjectHistoryVolatilityRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(SubjectHistoryVolatilityRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 持仓情况 -> Vega柱
        /// </summary>
        public ORPositionVegaBars PositionVegaBarsRegion
        {
            get
            {
                ORPositionVegaBars monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORPositionVegaBars)GetValue(PositionVegaBarsRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(PositionVegaBarsRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 持仓情况 -> 波动率
        /// </summary>
        public ORPositionVolatility PositionVolatilityRegion
        {
            get
            {
                ORPositionVolatility monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORPositionVolatility)GetValue(PositionVolatilityRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(PositionVolatilityRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 风险压力测试
        /// </summary>
        public ORPressureTest PressureTestRegion
        {
            get
            {
                ORPressureTest monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORPressureTest)GetValue(PressureTestRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(PressureTestRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 风险压力测试参数设置
        /// </summary>
        public ORPressureTestParaSetting PressureTestParaSettingRegion
        {
            get
            {
                ORPressureTestParaSetting monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (ORPressureTestParaSetting)GetValue(PressureTestParaSettingRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(PressureTestParaSettingRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 持仓对冲交易监控
        /// </summary>
        public ORHoldHedgingTradeMonitor HoldHedgingTradeMonitorRegion
        {
            get
            {
                ORHoldHedgingTradeMonitor monitor = null;
                // Send is the highest dispatcher priority, so this read is not queued behind
                // lower-priority work. OnClosed reads this region to call Save on it.
                Dispatcher.Invoke(new Action(() => { monitor = (ORHoldHedgingTradeMonitor)GetValue(HoldHedgingTradeMonitorRegionProperty); }), System.Windows.Threading.DispatcherPriority.Send);
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(HoldHedgingTradeMonitorRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 期权资产和品种汇总信息
        /// </summary>
        public OROptionClassMonitor OptionClassMonitorRegion
        {
            get
            {
                OROptionClassMonitor monitor = null;
                Dispatcher.Invoke(new Action(() => { monitor = (OROptionClassMonitor)GetValue(OptionClassMonitorRegionProperty); }));
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(OptionClassMonitorRegionProperty, value); }));
            }
        }
        /// <summary>
        /// 持仓风险
        /// </summary>
        public OROptionExtendibleMonitor OROptionExtendibleMonitorRegion
        {
            get
            {
                OROptionExtendibleMonitor monitor = null;
                // Read at Send priority like HoldHedgingTradeMonitorRegion. OnClosed saves this
                // region, and InitOROptionExtendibleMonitor replaces it with a file-restored or
                // new instance.
                Dispatcher.Invoke(new Action(() => { monitor = (OROptionExtendibleMonitor)GetValue(OROptionExtendibleMonitorRegionProperty); }), System.Windows.Threading.DispatcherPriority.Send);
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(OROptionExtendibleMonitorRegionProperty, value); }));
            }
        }

        /// <summary>
        /// 期权行情、期权计算管理
        /// </summary>
        public OROptionManager OptionManager { get; set; }

        /// <summary>
        /// 常用参数设置指令
        /// </summary>
        public ICommand CommonParamSetCommand
        {
            get
            {
                return new RelayCommand(() => { OnCommonParamSet(); });
            }
        }
        /// <summary>
        /// 常用参数设置
        /// </summary>
        public void OnCommonParamSet()
        {
            // The window settings travel as an ExpandoObject, so WindowHelper.ShowDialog receives
            // them as dynamic members rather than as a typed object.
            dynamic window = new ExpandoObject();
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.ShowInTaskbar = "false";

            // The dialog edits a fresh ORCommonParamSetting filled from commonParam by CopyFrom.
            // Cancelling therefore leaves the live parameters untouched.
            ORCommonParamSetting commonParamSettingControl = new ORCommonParamSetting();
            commonParamSettingControl.SetContainer(this);
            commonParamSettingControl.CopyFrom(this.commonParam);
            bool? dialogRes = WindowHelper.ShowDialog(WindowType, commonParamSettingControl, OptionRiskManagerThemeKeys.ORCommonParamRegionTemplateKey, window, Owner);
            // Only an explicit true result copies the edits back; false or null discards them.
            if (dialogRes == true)
            {
                this.commonParam.CopyFrom(commonParamSettingControl);
                // After saving, the fund risk ratio is pushed to both fund monitors so a new
                // warning level applies at once. When FundRiskRatioWarning has no value, each
                // monitor keeps whatever RiskRatioSet it had. BindIns repeats the same block for
                // the initial binding.
                if (FutureFundMonitor != null)
                {
                    if (commonParam.FundRiskRatioWarning.HasValue)
                        FutureFundMonitor.RiskRatioSet = new ORRiskMonitorParamBase<double>() { Value = commonParam.FundRiskRatioWarning, CompareType = SELLAFENCompareEnum.EqualAndBigger, EqualValue = 0.00000001, NeedWarning = true };
                }
                if (StockOptionFundMonitor != null)
                {
                    if (commonParam.FundRiskRatioWarning.HasValue)
                        StockOptionFundMonitor.RiskRatioSet = new ORRiskMonitorParamBase<double>() { Value = commonParam.FundRiskRatioWarning, CompareType = SELLAFENCompareEnum.EqualAndBigger, EqualValue = 0.00000001, NeedWarning = true };
                }
            }
        }
        #region 交易框架
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnOpened()
        {
            try
            {
                // A static flag that turns off the DevExpress grid controller's detection of
                // cross-thread access for every grid in the process, not just this control's.
                DXGridDataController.DisableThreadingProblemsDetection = true;
                // Parameters load first because their file path is built from the 账号2 account ID.
                // InitControlDataContext later calls SetContainer on the result.
                LoadCommonParam();

                MarketTypeList = IUVMarketHelper.GetIuvMarketType();

                // ContractCodes and OptionCodes stay null only until their first query. Both query
                // methods leave a list behind, possibly empty, so a later OnOpened run by
                // AccountChanged does not query again.
                if (this.ContractCodes == null)
                {
                    AccountNeeded(OptionGroupAccountType.期货账号);
                }
                if (this.OptionCodes == null)
                {
                    AccountNeeded(OptionGroupAccountType.个股账号);
                }
                // A query runs only when the matching account is present. Without it the list
                // stays null, and InitContractDateTime and both option manager setups skip that
                // kind of contract.
                if (this.ContractCodes == null && GetAccount(OptionGroupAccountType.期货账号) != null)
                {
                    QueryFutureAndETFContract();
                }
                if (this.OptionCodes == null && GetAccount(OptionGroupAccountType.个股账号) != null)
                {
                    BusyText = "查询股票期权基础信息...";
                    QueryOptionInfo();
                }
                // Every region must exist before InitControlDataContext, which calls SetContainer
                // on each one without a null check. InitOROptionManager must also run before it,
                // because InitContractDateTime reads OptionManager.OptionClassAllInfo.
                InitFundMonitorRegion();
                InitEntrustMonitorRegion();
                InitOROptionManager();
                InitHoldRiskMonitorRegion();
                InitOptionClassMonitorRegion();
                InitVolControl();
                InitHoldHedgingTradeMonitor();
                InitOROptionExtendibleMonitor();
                InitControlDataContext();
                // BindIns comes after the regions and parameters because it reads template parts
                // and the loaded commonParam.
                BindIns();
                IsBusy = false;
                // m_IsLoadEnd becomes true only after every step succeeds. An exception anywhere
                // above is logged, the busy state is cleared, and the flag is left as it was.
                m_IsLoadEnd = true;
            }
            catch (Exception ex)
            {
                HSUCF.Core.UcfContext.LogError(ex.ToString());
                IsBusy = false;
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        protected override void OnClosed()
        {
            // Saves the two regions that persist their state, then drops the option manager's
            // subscriptions. Null regions are skipped, so closing before setup finishes does not
            // throw. OnClosedAndOnOpen relies on this before rebuilding.
            HoldHedgingTradeMonitorRegion?.Save();
            OROptionExtendibleMonitorRegion?.Save();
            OptionManager?.GeekRemoveSubscribe();
        }
        /// <summary>
        /// 绑定行情资金
        /// </summary>
        private void BindIns()
        {
            // FindName with an as cast gives null for a missing or mistyped part, and every later
            // use of these monitors checks for null.
            FutureFundMonitor = base.Template.FindName("PART_FutureFundMonitor", this) as ORFutureFundMonitor;
            // The subscription token is this control's hash code as a string. The same token is
            // passed to Publish below and in AccountChanged.
            FutureFundMonitor?.Subscribe(this.GetHashCode().ToString());
            StockOptionFundMonitor = base.Template.FindName("PART_StockOptionFundMonitor", this) as ORStockOptionFundMonitor;
            StockOptionFundMonitor?.Subscribe(this.GetHashCode().ToString());
            if (commonParam != null)
            {
                if (FutureFundMonitor != null)
                {
                    if (commonParam.FundRiskRatioWarning.HasValue)
                        FutureFundMonitor.RiskRatioSet = new ORRiskMonitorParamBase<double>() { Value = commonParam.FundRiskRatioWarning, CompareType = SELLAFENCompareEnum.EqualAndBigger, EqualValue = 0.00000001, NeedWarning = true };
                }
                if (StockOptionFundMonitor != null)
                {
                    if (commonParam.FundRiskRatioWarning.HasValue)
                        StockOptionFundMonitor.RiskRatioSet = new ORRiskMonitorParamBase<double>() { Value = commonParam.FundRiskRatioWarning, CompareType = SELLAFENCompareEnum.EqualAndBigger, EqualValue = 0.00000001, NeedWarning = true };
                }
            }
            // Republishes the stored accounts under this control's token after each bind. Accounts
            // that are still null are not published.
            if (StockOptionAccount != null)//个股期权
                HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(StockOptionAccount, false, this.GetHashCode().ToString());
            if (FutureAccount != null)//期期权
                HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(FutureAccount, false, this.GetHashCode().ToString());
        }


        /// <summary>
        /// 获取母账号账户信息
        /// </summary>
        /// <returns></returns>
        private string GetMotherAccID()
        {
            // Returns an empty string, not null, when no 账号2 account is set, so LoadCommonParam
            // and InitOROptionExtendibleMonitor still build a path through GetRootPath.
            string motherAccID = "";
            if (GetAccount(OptionGroupAccountType.账号2) != null)
            {
                motherAccID = GetAccount(OptionGroupAccountType.账号2).AccountID;
            }
            return motherAccID;
        }

        /// <summary>
        /// 根据账户类型获取账户新
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public override Account GetAccount(OptionGroupAccountType accountType)
        {
            // Maps the three handled account kinds to their stored properties. Any other kind is
            // logged at debug level and gives null, which callers treat as no account.
            switch (accountType)
            {
                case OptionGroupAccountType.账号2:
                    return GlobalAccount;
                case OptionGroupAccountType.期货账号:
                    return FutureAccount;
                case OptionGroupAccountType.个股账号:
                    return StockOptionAccount;
                default:
                    LogRegion.AddLog("账户类型异常", HSLogLevel.Debug);
                    return null;
            }
        }
        /// <summary>
        /// 加载常用参数
        /// </summary>
        private void LoadCommonParam()
        {
            try
            {
                string accountId = GetMotherAccID();//J9账号(母账号)
                // The file is located under GetRootPath of the 账号2 account ID, so each such
                // account has its own common_param.json.
                string globalparamPath = Path.Combine(GetRootPath(accountId), "common_param.json");
                commonParam = JsonHelper.Read<ORCommonParamSetting>(globalparamPath);
                // A null result from JsonHelper.Read falls back to defaults silently; only an
                // exception shows the message box.
                if (commonParam == null)
                {
                    commonParam = new ORCommonParamSetting();
                }
                // SetContainer runs on both the success and the failure path, so commonParam
                // always refers back to this control.
                commonParam.SetContainer(this);
            }
            catch (Exception ex)
            {
                HSUCF.WPF.Core.UcfContext.LogError(string.Format("操作异常 错误信息:{0} 堆栈信息：{1} 来源：{2}", ex.Message, ex.StackTrace, ex.Source));
                MessageBox.Show("历史配置数据读取异常，将使用默认参数配置!", "提示");
                commonParam = new ORCommonParamSetting();
                commonParam.SetContainer(this);
                HSUCF.WPF.Core.UcfContext.LogInfo(String.Format("历史数据读取异常，请使用常用参数设置重新保存配置！"));
            }
        }
        /// <summary>
        ///  获取合约信息
        /// </summary>
        private void QueryFutureAndETFContract()
        {
            BusyText = "查询合约信息...";
            if (GetAccount(OptionGroupAccountType.期货账号) != null)
            {
                int lNumber = 0;
                List<ContractCodeQueryResponse> tempFilterContractCode = null;
                // Retries while the result is null or empty. The check lets lNumber run from 0 to
                // 5, which allows at most six queries, each followed by a 500 ms sleep: about
                // three seconds on this thread in the worst case. A sleep also follows the query
                // that succeeds.
                while (tempFilterContractCode == null || tempFilterContractCode.Count == 0)
                {
                    if (lNumber > 5)
                        break;

                    tempFilterContractCode = SELLAFENContext.EntrustData.QueryAllContractCode();
                    Thread.Sleep(500);
                    lNumber++;
                }
                if (tempFilterContractCode != null && tempFilterContractCode.Count() > 0)
                {
                    // Keeps only futures and ETF option contracts and drops other product classes,
                    // so ContractCodes can be empty even when the query returned rows.
                    ContractCodes = (from p in tempFilterContractCode where p.ProductClass == ProductClassType.期货 || p.ProductClass == ProductClassType.ETF期权 select p).ToList();
                }
                else
                {
                    // On failure ContractCodes becomes an empty list, not null. OnOpened's null
                    // check will then not query again, but InitFutuOptionInfo still can.
                    ContractCodes = new List<ContractCodeQueryResponse>();
                    MessageBox.Show("查询合约信息失败，请重新查询", "提示");
                }
                if (ContractCodes.Count != 0)
                {
                    // UnderlyingTypeDict is rebuilt only from a non-empty list. Otherwise it keeps
                    // its previous value, which is null at first.
                    UnderlyingTypeDict = OptionHelper.GetUnderlyingTypeDict(ContractCodes);
                }
            }
        }
        /// <summary>
        /// 股票期权自己控制查询 这个函数只在股票期权账户登录的时候会调用，且只在首次登录的时候起作用，后面登录股票账户并不会再调用该函数
        /// </summary>
        public void InitStockOptionInfo()
        {
            // Runs stock option setup in dependency order: codes, option manager, funds, orders,
            // holdings, class summary, contract base data, then quote subscriptions.
            // InitStockOptionManager and InitContractDateTime both read the OptionCodes just
            // queried.
            BusyText = "查询股票期权基础信息...";
            QueryOptionInfo();
            BusyText = "查询股票期权合约信息...";
            InitStockOptionManager();
            BusyText = "查询资金...";
            FundMonitorRegion?.QueryOptionFund();
            BusyText = "查询委托...";
            EntrustMonitorRegion?.QueryOptionEntrusts();
            BusyText = "查询持仓...";
            HoldRiskMonitorRegion?.QueryOptionHolds();
            BusyText = "查询个股期权品种信息...";
            OptionClassMonitorRegion.UpdateOptionClass();
            // Passing null for contract codes registers only stock option contracts in
            // CMOptionBaseDataCache.
            InitContractDateTime(this.OptionCodes, null);
            IList<string> lstTemp = new List<string>();
            if (this.OptionCodes != null)
            {
                foreach (var item in this.OptionCodes)
                {
                    lstTemp.Add(item.OptionCode);
                }
            }
            if (this.OptionManager != null)
            {
                // Subscribes quotes for every option code, with the option manager as receiver.
                // Without a manager nothing is subscribed; when OptionCodes is null an empty list
                // is passed.
                CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(lstTemp, this.OptionManager);
            }
            IsBusy = false;
        }
        /// <summary>
        /// 期货/ETF期权 自己控制查询
        /// </summary>
        public void InitFutuOptionInfo()
        {
            // The futures/ETF counterpart of InitStockOptionInfo. It queries contracts with
            // retries, initializes the ETF option manager and refreshes funds, orders and holdings
            // for the futures account. It then registers contract base data and subscribes quotes
            // for every code in ContractCodes, futures included.
            BusyText = "查询股票期权基础信息...";
            QueryFutureAndETFContract();
            BusyText = "查询股票期权合约信息...";
            InitFutuOptionManager();
            BusyText = "查询资金...";
            FundMonitorRegion?.QueryFutuFund();
            BusyText = "查询委托...";
            EntrustMonitorRegion?.QueryFutuEntrusts();
            BusyText = "查询持仓...";
            HoldRiskMonitorRegion?.QueryFutuHolds();
            BusyText = "查询个股期权品种信息...";
            OptionClassMonitorRegion.UpdateOptionClass();
            InitContractDateTime(null, this.ContractCodes);
            IList<string> lstTemp = new List<string>();
            if (this.ContractCodes != null)
            {
                foreach (var item in this.ContractCodes)
                {
                    lstTemp.Add(item.ContractCode);
                }
            }
            if (this.OptionManager != null)
            {
                CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(lstTemp, this.OptionManager);
            }
            IsBusy = false;
        }
        /// <summary>
        /// 获取股票期权基础数据
        /// </summary>
        private void QueryOptionInfo()
        {
            List<OptionCodeItem> tempOptionCodes = new List<OptionCodeItem>();

            tempOptionCodes = SELLAFENContext.EntrustData.QueryOptionCodes();

            // A null or empty result leaves OptionCodes as an empty list and shows a message, so
            // OptionCodes is never null after this method runs.
            if (tempOptionCodes == null || tempOptionCodes.Count() == 0)
            {
                OptionCodes = new List<OptionCodeItem>();
                MessageBox.Show("查询股票期权基础信息失败，请重新查询", "提示");
            }
            else
            {
                OptionCodes = tempOptionCodes;
            }
        }
        /// <summary>
        /// 股指（商品）期权 查询与订阅
        /// </summary>
        private void InitFutuOptionManager()
        {
            if (ContractCodes != null)
            {
                // Passes only the ETF option contracts as the option list, with the full list
                // (futures included) as the second argument to InitOptionInfo.
                var selItem = ContractCodes.Where(p => p.ProductClass == ProductClassType.ETF期权).ToList();
                if (null != selItem)
                {
                    OptionManager.InitOptionInfo(selItem, ContractCodes);
                }
            }
        }
        /// <summary>
        /// 个股期权 查询与订阅
        /// </summary>
        private void InitStockOptionManager()
        {
            if (OptionCodes != null)
            {
                // ContractCodes may still be null here when no futures account is set.
                OptionManager?.InitStockOptionInfo(OptionCodes, ContractCodes);
            }
        }
        /// <summary>
        /// 初始化品种统计区
        /// </summary>
        private void InitOptionClassMonitorRegion()
        {
            // Each Init* region method creates a fresh instance and assigns it through the
            // Dispatcher-marshalled setter. Earlier instances are replaced on every OnOpened.
            OptionClassMonitorRegion = new OROptionClassMonitor();
        }
        /// <summary>
        /// 初始化持仓风险监控区
        /// </summary>
        private void InitHoldRiskMonitorRegion()
        {
            HoldRiskMonitorRegion = new ORHoldRiskMonitor();
        }
        /// <summary>
        /// 初始化资金监控区
        /// </summary>
        private void InitFundMonitorRegion()
        {
            FundMonitorRegion = new ORFundMonitor();
        }
        /// <summary>
        /// 初始化委托监控区
        /// </summary>
        private void InitEntrustMonitorRegion()
        {
            EntrustMonitorRegion = new OREntrustMonitor();
        }
        /// <summary>
        /// 初始化期权管理
        /// </summary>
        private void InitOROptionManager()
        {
            // The option manager is created once and kept across reopenings, unlike the regions,
            // which are rebuilt every time.
            if (OptionManager == null)
            {
                OptionManager = new OROptionManager(this);
            }
        }
        /// <summary>
        /// 初始化双波动控件
        /// </summary>
        private void InitVolControl()
        {
            // Recreates all eight volatility, position and stress-test regions;
            // InitControlDataContext wires them to this control later.
            VolatilitySmileRegion = new ORVolatilitySmile();

            VolatilityConeRegion = new ORVolatilityCone();

            VolatilityTermStructureRegion = new ORVolatilityTermStructure();

            SubjectHistoryVolatilityRegion = new ORSubjectHistoryVolatility();

            PositionVegaBarsRegion = new ORPositionVegaBars();

            PositionVolatilityRegion = new ORPositionVolatility();

            PressureTestRegion = new ORPressureTest();

            PressureTestParaSettingRegion = new ORPressureTestParaSetting();
        }
        /// <summary>
        /// 手动刷新个股期权总保证金、隐含波动率
        /// </summary>
        public void RefreshControl()
        {
            // Re-queries holdings and orders through the existing regions. Both must already
            // exist, so this is only valid after OnOpened has built them.
            HoldRiskMonitorRegion.QueryHolds();//刷新总保证金
            EntrustMonitorRegion.QueryEntrusts();
        }
        /// <summary>
        /// 关闭再打开界面
        /// </summary>
        public void OnClosedAndOnOpen()
        {
            // OnClosed saves state and unsubscribes before OnOpened reloads parameters, rebuilds
            // the regions and re-registers contracts. BusyText is cleared afterwards.
            OnClosed();
            OnOpened();
            BusyText = string.Empty;
        }
        /// <summary>
        /// 初始化对冲交易监控
        /// </summary>
        private void InitHoldHedgingTradeMonitor()
        {
            HoldHedgingTradeMonitorRegion = new ORHoldHedgingTradeMonitor();
        }
        /// <summary>
        /// 初始化最后一次打开的正向套利监控数据
        /// </summary>
        private void InitOROptionExtendibleMonitor()
        {
            try
            {
                string accountId = GetMotherAccID();//J9账号(母账号)
                BusyText = "加载持仓风险本地数据";
                // Saved state comes from OptionExtendibleMonitor.json under the root path of the
                // 账号2 account ID.
                string ExtendibleMonitorPath = Path.Combine(GetRootPath(accountId), "OptionExtendibleMonitor.json");
                OROptionExtendibleMonitorRegion = JsonHelper.Read<OROptionExtendibleMonitor>(ExtendibleMonitorPath);
                // A saved monitor is reused only if its CreateTimeStr equals today's yyyyMMdd
                // string. State saved on any earlier day is dropped for a new monitor.
                if (OROptionExtendibleMonitorRegion == null || !OROptionExtendibleMonitorRegion.CreateTimeStr.Equals(System.DateTime.Now.ToString("yyyyMMdd")))
                {
                    OROptionExtendibleMonitorRegion = new OROptionExtendibleMonitor();
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged: no message box is shown and no default instance
                // is assigned in this catch.
                HSUCF.WPF.Core.UcfContext.LogError(string.Format("操作异常 错误信息:{0} 堆栈信息：{1} 来源：{2}", ex.Message, ex.StackTrace, ex.Source));
            }
        }
        /// <summary>
        /// 初始化所有控件的数据上下文
        /// </summary>
        private void InitControlDataContext()
        {
            // Wires regions to this control in a fixed order. The option manager gets its
            // container before InitContractDateTime reads OptionClassAllInfo, and both manager
            // setups run before InitHoldRiskCallBack receives the holdings region.
            commonParam.SetContainer(this);
            BusyText = "初始化委托监控控件...";
            EntrustMonitorRegion.SetContainer(this);
            BusyText = "初始化期权管理控件...";
            OptionManager.SetContainer(this);
            // Registers base data for stock options and for futures/ETF contracts, skipping
            // whichever list is null.
            InitContractDateTime(this.OptionCodes, this.ContractCodes);
            BusyText = "初始化期权管理控件文章模型...";
            InitFutuOptionManager();
            InitStockOptionManager();
            OptionManager.InitHoldRiskCallBack(this.HoldRiskMonitorRegion);
            BusyText = "初始化品种统计区控件...";
            OptionClassMonitorRegion.SetContainer(this);
            BusyText = "初始化持仓风险监控控件...";
            HoldRiskMonitorRegion.SetContainer(this);
            BusyText = "初始化资金监控控件...";
            FundMonitorRegion.SetContainer(this);
            BusyText = "初始化双波动控件...";
            VolatilitySmileRegion.SetContainer(this);
            VolatilityConeRegion.SetContainer(this);
            SubjectHistoryVolatilityRegion.SetContainer(this);
            VolatilityTermStructureRegion.SetContainer(this);
            PositionVegaBarsRegion.SetContainer(this);
            PositionVolatilityRegion.SetContainer(this);
            PressureTestRegion.SetContainer(this);
            PressureTestParaSettingRegion.SetContainer(this);
            BusyText = "初始化波动控件...";
            HoldHedgingTradeMonitorRegion.SetContainer(this);
            BusyText = "初始化持仓风险监控控件...";
            OROptionExtendibleMonitorRegion.SetContainer(this);
        }
        /// <summary>
        /// 账户改变
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        protected override Response AccountChanged(Account account)
        {
            // A null account is rejected before anything is published or stored.
            if (account == null)
            {
                return new Response { HasError = true, ErrorInfo = "新账户信息为空，请确认！" };
            }

            // The account is published under this control's token before its type is checked, so
            // even an unhandled type reaches subscribers.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(account, false, this.GetHashCode().ToString());

            switch (account.AccountType)
            {
                case OptionGroupAccountType.期货账号:
                    // On first arrival a futures account is stored, and OnOpened reruns only if
                    // the first load has finished; before that the account is just stored. A
                    // different AccountID triggers a full close and reopen, while the same ID
                    // changes nothing here.
                    if (FutureAccount == null)
                    {
                        FutureAccount = account;
                        if (m_IsLoadEnd)
                            OnOpened();
                    }
                    else if (FutureAccount.AccountID != account.AccountID)
                    {
                        FutureAccount = account;
                        OnClosedAndOnOpen();
                    }
                    break;
                // The same three cases apply to the 账号2 account. Its ID also locates the parameter
                // and monitor files, so a change reloads both from that account's root path.
                case OptionGroupAccountType.账号2:
                    if (GlobalAccount == null)
                    {
                        GlobalAccount = account;
                        if (m_IsLoadEnd)
                            OnOpened();
                    }
                    else if (GlobalAccount.AccountID != account.AccountID)
                    {
                        GlobalAccount = account;
                        OnClosedAndOnOpen();
                    }
                    break;
                case OptionGroupAccountType.个股账号:
                    if (StockOptionAccount == null)
                    {
                        StockOptionAccount = account;
                        if (m_IsLoadEnd)
                            OnOpened();
                    }
                    else if (StockOptionAccount.AccountID != account.AccountID)
                    {
                        StockOptionAccount = account;
                        OnClosedAndOnOpen();
                    }
                    break;
                default:
                    // Other account types return an error without binding or subscribing.
                    return new Response { HasError = true, ErrorInfo = "账户类型无需处理！" };
            }
            // BindIns reruns for every handled account change, subscribing the fund monitors again
            // and republishing the stored accounts.
            BindIns();
            //订阅业务数据中，存储账户状态
            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, EntrustMonitorRegion, SubscriberLevel.Low);
            return new Response();
        }

        /// <summary>
        /// 初始化合约日期时间
        /// </summary>
        private void InitContractDateTime(List<OptionCodeItem> optionCodes, List<ContractCodeQueryResponse> contractCodes)
        {
            // Builds pricing base data for every option in the given lists and hands it to
            // CMOptionBaseDataCache in one call. Either list may be null.
            List<CMOptionContractInfo> tmp = new List<CMOptionContractInfo>();
            if (optionCodes != null)//个股期权
            {
                for (int i = 0; i < optionCodes.Count; i++)
                {
                    var currDateTime = DateTime.Now;
                    // EndDate is a yyyyMMdd integer: dividing by 10000 gives the year, dividing by
                    // 100 then taking mod 100 gives the month, and mod 100 gives the day. An
                    // impossible date makes the DateTime constructor throw
                    // ArgumentOutOfRangeException.
                    DateTime expireDT = new DateTime(optionCodes[i].EndDate / 10000, optionCodes[i].EndDate / 100 % 100, optionCodes[i].EndDate % 100, currDateTime.Hour, currDateTime.Minute, currDateTime.Second);
                    expireDT = expireDT.AddMinutes(1);

                    // Stock options get a fixed 0.05 risk-free rate, zero dividend and a 0.0001
                    // tick. 认购 maps to Call and every other type to Put; 欧式 stays European and any
                    // other mode becomes American.
                    var item = new CMOptionContractInfo()
                    {
                        Multiplier = optionCodes[i].AmountPerHand,
                        OptionCode = optionCodes[i].OptionCode,
                        StrikePrice = optionCodes[i].ExercisePrice,
                        RiskFreeRate = 0.05,
                        Type = optionCodes[i].OptionType == OptionType.认购 ? OptionType.Call : OptionType.Put,
                        Style = optionCodes[i].OptionMode == OptionStyle.欧式 ? OptionStyle.欧式 : OptionStyle.American,
                        ImpliedDividend = 0,
                        UnderlyingCode = optionCodes[i].StockCode,
                        PriceTick = 0.0001,
                        UnderlyingMarketCode = "XSHG",//暂时这样写 真正的底层市场从查询合约信息的结果中获取
                        OptionMarketCode = "XSHE"
                    };
                    //忽略到期时间改成交易日
                    var remainingDays = TradeDate.GetTradeDateNum(Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")), optionCodes[i].EndDate);
                    // Days remaining is the trading-day count from today to expiry plus one, with
                    // a floor of one. For example, 3 trading days gives 4, while 0 or a negative
                    // count gives 1, so the value never drops below one.
                    item.CalendarDaysRemaining = (remainingDays <= 0) ? 1 : remainingDays + 1;
                    tmp.Add(item);
                }
            }
            if (contractCodes != null)//商品期权 + ETF期权
            {
                for (int i = 0; i < contractCodes.Count; i++)
                {
                    // Contracts without an ExpireDate are skipped; int.Parse throws
                    // FormatException on a non-numeric date.
                    if (!string.IsNullOrEmpty(contractCodes[i].ExpireDate))
                    {
                        int expireDateTemp = int.Parse(contractCodes[i].ExpireDate);
                        var currDateTime = DateTime.Now;
                        // The month comes from (date % 10000) / 100, which gives the same result
                        // as the stock option path's / 100 % 100.
                        DateTime expireDT = new DateTime(expireDateTemp / 10000, (expireDateTemp % 10000) / 100, expireDateTemp % 100, currDateTime.Hour, currDateTime.Minute, currDateTime.Second);
                        expireDT = expireDT.AddMinutes(1);
                        // Finds the option class whose CTPMarketCode equals the contract's
                        // ExchangeType and takes its market codes from it. A contract with no
                        // matching class gets a null lst and is left out.
                        var lst = OptionManager.OptionClassAllInfo.Where(p => p.Value.CTPMarketCode == contractCodes[i].ExchangeType).FirstOrDefault().Value;
                        if (lst != null)
                        {
                            // The calendar-day CalendarDaysRemaining set in this initializer is
                            // overwritten below by the trading-day count, using the same plus-one
                            // and floor-of-one rule.
                            var item = new CMOptionContractInfo()
                            {
                                Multiplier = contractCodes[i].Multiplier,
                                OptionCode = contractCodes[i].ContractCode,
                                StrikePrice = contractCodes[i].StrikePrice,
                                RiskFreeRate = 0.05,
                                Type = contractCodes[i].OptionsType == OptionType.认购 ? OptionType.Call : OptionType.Put,
                                Style = OptionStyle.欧式,//国内期权都是欧式期权
                                ImpliedDividend = 0,
                                UnderlyingCode = contractCodes[i].UnderlyingContractCode,
                                CalendarDaysRemaining = expireDT.Subtract(System.DateTime.Now).Days,
                                PriceTick = contractCodes[i].PriceTick,
                                UnderlyingMarketCode = lst.MainMarketCode,
                                OptionMarketCode = lst.IUVMarketCode
                            };
                            //忽略到期时间改成交易日
                            var remainingDays = TradeDate.GetTradeDateNum(Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")), expireDateTemp);
                            item.CalendarDaysRemaining = (remainingDays <= 0) ? 1 : remainingDays + 1;
                            tmp.Add(item);
                        }
                    }
                }
            }
            // Everything gathered goes to the cache in a single call, with the same 0.05 rate.
            // When both inputs are null, an empty list is still passed.
            CMOptionBaseDataCache.InitAddBaseData(tmp, 0.05, true, ContractCodeType.CSharpNative);
        }
        /// <summary>
        /// 期货账户一键撤单
        /// </summary>
        private void FutureOptionTotalWithDraw()
        {
            // With no futures account, the user is told and no request is sent. A null order list
            // also ends the method without a message.
            if (GetAccount(OptionGroupAccountType.期货账号) == null)
            {
                MessageBox.Show("没有选择期货账户!");
                return;
            }
            List<FutureEntrustQueryResponse> tempAllEntruestData = SELLAFENContext.EntrustData.GetFutuEntrusts(GetAccount(OptionGroupAccountType.期货账号));
            if (tempAllEntruestData == null) return;

            // Indexing by ContractCode requires unique codes; a duplicate makes ToDictionary
            // throw, and the command's catch reports it.
            Dictionary<string, ContractCodeQueryResponse> codeDic = ContractCodes.ToDictionary(e => e.ContractCode);
            // Cancels only orders that IsStockOnTrading reports as still working, on a known
            // contract of class ETF期权, so futures orders are left alone. The query is lazy, so
            // both Count() and foreach run the filter.
            IEnumerable<FutureEntrustQueryResponse> filterEntrustData = tempAllEntruestData.Where(e => ArbitrageHelper.IsStockOnTrading(e.EntrustStatus) && codeDic.ContainsKey(e.ContractCode) && codeDic[e.ContractCode].ProductClass == ProductClassType.ETF期权);

            if (filterEntrustData != null && filterEntrustData.Count() > 0)
            {
                LogRegion.AddLog("期货账户开始撤单...", HSLogLevel.Trade);

                foreach (var item in filterEntrustData)
                {
                    // Cancels are sent one at a time, each blocking until its response. Every
                    // request carries the identifiers copied from its order: entrust number,
                    // front, session and order ref.
                    var FutureWithdrawResponse = SELLAFENContext.EntrustData.FutureWithdraw(new FutureWithdrawRequset
                    {
                        EntrustNo = item.EntrustNo,
                        ContractCode = item.ContractCode,
                        FrontId = item.FrontId,
                        OrderRef = item.OrderRef,
                        Account = item.AccountID,
                        SessionId = item.SessionId
                    }, new DataCenter.TriggerInfos(GetAccount(OptionGroupAccountType.期货账号)));

                    // A failed cancel is logged at debug level and the loop continues, so one
                    // rejection does not stop the remaining cancels.
                    if (FutureWithdrawResponse.HasError)
                    {
                        LogRegion.AddLog(string.Format("撤返回结果：{0}", FutureWithdrawResponse.ErrorInfo), HSLogLevel.Debug);
                    }
                }
                LogRegion.AddLog("期货账户完成撤单...", HSLogLevel.Trade);
            }
        }

        /// <summary>
        /// 个股账户一键撤单
        /// </summary>
        private void StockOptionTotalWithDraw()
        {
            // Uses the same guards as the futures version: no stock option account means a message
            // and no requests, and a null order list ends quietly.
            if (this.GetAccount(OptionGroupAccountType.个股账号) == null)
            {
                MessageBox.Show("没有选择个股期权账户!");
                return;
            }
            List<OptionEntrustItem> tempAllEntruestData = SELLAFENContext.EntrustData.GetOptionEntrusts(GetAccount(OptionGroupAccountType.个股账号));
            if (tempAllEntruestData == null) return;

            Dictionary<string, OptionCodeItem> codeDic = OptionCodes.ToDictionary(e => e.OptionCode);
            // Every working order in the stock option account is cancelled; unlike the futures
            // version, no product-class filter applies.
            IEnumerable<OptionEntrustItem> filterEntrustData = tempAllEntruestData.Where(e => ArbitrageHelper.IsStockOnTrading(e.EntrustStatus));

            if (filterEntrustData != null && filterEntrustData.Count() > 0)
            {
                LogRegion.AddLog("期货账户开始撤单...", HSLogLevel.Trade);

                foreach (var item in filterEntrustData)
                {
                    // A stock option cancel needs only the entrust number, the exchange type and
                    // the option code from the order.
                    var OptionWithDrawResponse = SELLAFENContext.EntrustData.StockOptionWithDraw(new StockOptionWithdrawRequest
                    {
                        EntrustNo = item.EntrustNo,
                        ExchangeType = item.ExchangeType,
                        Code = item.OptionCode
                    }, new DataCenter.TriggerInfos(GetAccount(OptionGroupAccountType.个股账号)));

                    // Failures are logged at debug level and skipped, as in the futures loop.
                    if (OptionWithDrawResponse.HasError)
                    {
                        LogRegion.AddLog(string.Format("撤返回结果：{0}", OptionWithDrawResponse.ErrorInfo), HSLogLevel.Debug);
                    }
                }
                LogRegion.AddLog("期货账户完成撤单...", HSLogLevel.Trade);
            }
        }

        #endregion

    }
}
