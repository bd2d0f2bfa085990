/*
 * Runs automatic and manual hedging of an option class's exposure, using futures or ETF stock
 * orders, and keeps a per-code record of underlying holdings and frozen amounts. Every piece of
 * work is funnelled through a private OEventQueue: hold updates, entrust query responses, manual
 * orders and the periodic checks that DoStart schedules (ids 4 and 6). Each check computes the
 * exposure as the negated option hedging amount plus the converted underlying holding, then calls
 * ExposureEntrust to split and submit orders. Every submitted order is recorded in EntrustInfos.
 * DealWithDraw cancels orders that have waited too long and marks them for re-entrust.
 * DealFutuEntrust and DealStockEntrust then match query responses to those records, update frozen
 * amounts and resubmit the unfilled remainder. SetContainer must run before trading, because it
 * wires commonParam, restores saved settings and subscribes to hold and hedging-amount
 * notifications.
 */
using SELLAFEN.DataCenter;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN.Common;
using HSUCF.WPF.Core;
using SELLAFEN.OptionRiskManager.Themes;
using HSUCF.Log;
using IUV.Core.Extensions;
using Newtonsoft.Json;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// Editor-based view model for one option class. Besides the bindable dialog state, it owns the
    /// hedging parameters, the order list and the event queue that serialises all trading work for
    /// this class.
    /// </summary>
    public class ORHoldHedgingOptionClass : Editor
    {

        /// <summary>
        /// Backing field for OptionClassInfo. SetContainer, HoldUpdate, the exposure checks and
        /// DealWithDraw all dereference it without a null check, so it has to be assigned before
        /// SetContainer is called.
        /// </summary>
        private OROptionClass _OptionClass;
        private ORHoldHedgingParam _HoldHedgingParam;
        /// <summary>
        /// Busy flag for manual orders. ManualEntrust sets it before queueing the order and
        /// ManualEntrustExecute clears it, so a second click is rejected while an order is still
        /// pending.
        /// </summary>
        private bool _IsBusing;
        /// <summary>
        /// Every order this operator has placed, whether futures or stock, automatic, manual or
        /// re-entrusted. Because the property has no JsonIgnore, the list is serialised with the
        /// object and reconciled against live entrust data in SetContainer.
        /// </summary>
        private List<ORHedgingEntrustInfo> _EntrustInfos;
        private ORCommonParamSetting _commonParam;
        /// <summary>
        /// Per-instance queue through which holds, responses and checks are processed one at a time
        /// by integer id; the ids used here are 1, 2 and 4 through 7.
        /// </summary>
        private OEventQueue _EventQueue;     //本身的事件队列

        /// <summary>
        /// Defaults are a buy-open futures ticket with step 1 lot and price step 0.1.
        /// SelectEntrustCode later overrides the steps for ETF codes.
        /// </summary>
        public ORHoldHedgingOptionClass()
        {
            EntrustInfos = new List<ORHedgingEntrustInfo>();
            UnderlyingCodeInfos = new ObservableCollection<ORHedgingUnderlyingCode>();
            HoldHedgingParam = new ORHoldHedgingParam();
            IsStart = false;
            IsBuy = true;
            IsOpen = true;
            AmountStep = 1;
            PriceStep = 0.1;
            OpenCloseEnabled = true;
            EventQueue = new OEventQueue();

            // Only ids 6, 5 and 4 are registered this way. Ids 1, 2 and 7 are used through
            // AddEvent without a registration here.
            EventQueue.RegisterEventOnce(6);//对冲检查
            EventQueue.RegisterEventOnce(5);//报单检查
            EventQueue.RegisterEventOnce(4);//交易时间检查
        }

        /// <summary>
        /// Name of the option class. It is persisted and used in SetContainer as the key that finds
        /// this operator's saved hedging parameters.
        /// </summary>
        public string OptionClass
        {
            get => GetValue<string>(() => OptionClass);
            set
            {
                SetValue(() => OptionClass, value);
                // Keeps the parameter object's class name in step, so saved parameters can be
                // matched back to this operator.
                HoldHedgingParam.OptionClass = OptionClass;
            }
        }

        [JsonIgnore]
        public OROptionClass OptionClassInfo
        {
            get => _OptionClass;
            set => _OptionClass = value;
        }


        [JsonIgnore]
        public bool IsStart
        {
            get => GetValue<bool>(() => IsStart);
            set
            {
                SetValue(() => IsStart, value);
            }
        }

        /// <summary>
        /// One row per underlying code that this class holds or has frozen. Hold updates and new
        /// orders add rows, and HoldUpdate hands the same collection to OptionClassInfo.
        /// </summary>
        public ObservableCollection<ORHedgingUnderlyingCode> UnderlyingCodeInfos
        {
            get => GetValue<ObservableCollection<ORHedgingUnderlyingCode>>(() => UnderlyingCodeInfos);
            set
            {
                SetValue(() => UnderlyingCodeInfos, value);
            }
        }

        public ORHoldHedgingParam HoldHedgingParam
        {
            get => _HoldHedgingParam;
            set => _HoldHedgingParam = value;
        }

        /// <summary>
        /// The setter also pushes the list into HoldHedgingParam, which the settings dialog and
        /// SetContainer both look up codes from.
        /// </summary>
        public ObservableCollection<ORSubjectCode> HedgingCodeInfos
        {
            get => GetValue<ObservableCollection<ORSubjectCode>>(() => HedgingCodeInfos);
            set
            {
                SetValue(() => HedgingCodeInfos, value);
                HoldHedgingParam.HedgingCodeInfos = HedgingCodeInfos;
            }
        }

        /// <summary>
        /// Not persisted, so a restored object starts with manual entry allowed.
        /// </summary>
        [JsonIgnore]
        public bool IsBusing
        {
            get => _IsBusing;
            set => _IsBusing = value;
        }


        /// <summary>
        /// Serialised without JsonIgnore; a non-empty restored list triggers reconciliation of
        /// futures (and, for ETF classes, stock) orders in SetContainer.
        /// </summary>
        public List<ORHedgingEntrustInfo> EntrustInfos
        {
            get => _EntrustInfos;
            set => _EntrustInfos = value;
        }

        [JsonIgnore]
        public ORCommonParamSetting commonParam
        {
            get => _commonParam;
            set => _commonParam = value;
        }


        /// <summary>
        /// 选中的委托代码
        /// </summary>
        [JsonIgnore]
        public ORSubjectCode SelectEntrustCode
        {
            get => GetValue<ORSubjectCode>(() => SelectEntrustCode);
            set
            {
                SetValue<ORSubjectCode>(() => SelectEntrustCode, value);
                // The price spinner moves by the selected code's tick size.
                PriceStep = SelectEntrustCode.TickSize;
                // ETF codes trade in 100-share lots and have no open/close choice. The manual
                // stock path derives open or close from the buy/sell side instead.
                if (SelectEntrustCode.MarketType == EXD_EXCHANGETYPE.SSE50ETF || SelectEntrustCode.MarketType == EXD_EXCHANGETYPE.SSE300ETF)
                {
                    AmountStep = 100;
                    OpenCloseEnabled = false;
                }
                else
                {
                    AmountStep = 1;
                    OpenCloseEnabled = true;
                }

                // Clears the quantity because a lot count typed for the previous code may not be
                // valid for the new one.
                EntrustAmount = 0;
                RefrushEntrustPrice();
                // The quote key is built from the upper-cased code, the same normalisation used
                // for quote lookups elsewhere.
                OptionCodeKey = new QuoteCode
                {
                    ProdCode = SelectEntrustCode.SubjectCode.ToUpper(),
                    MarketCode = SelectEntrustCode.MarketCode
                };
            }
        }

        [JsonIgnore]
        public bool IsBuy
        {
            get => GetValue<bool>(() => IsBuy);
            set
            {
                // Switching side reprices the ticket, because buys take the ask and sells take the
                // bid.
                SetValue<bool>(() => IsBuy, value);
                RefrushEntrustPrice();
            }
        }

        [JsonIgnore]
        public bool IsSell
        {
            get => GetValue<bool>(() => IsSell);
            set => SetValue(() => IsSell, value);
        }

        [JsonIgnore]
        public bool IsOpen
        {
            get => GetValue<bool>(() => IsOpen);
            set => SetValue(() => IsOpen, value);
        }

        [JsonIgnore]
        public bool IsClose
        {
            get => GetValue<bool>(() => IsClose);
            set => SetValue(() => IsClose, value);
        }

        [JsonIgnore]
        public bool OpenCloseEnabled
        {
            get => GetValue<bool>(() => OpenCloseEnabled);
            set => SetValue(() => OpenCloseEnabled, value);
        }

        [JsonIgnore]
        public int AmountStep
        {
            get => GetValue<int>(() => AmountStep);
            set => SetValue(() => AmountStep, value);
        }

        [JsonIgnore]
        public int EntrustAmount
        {
            get => GetValue<int>(() => EntrustAmount);
            set => SetValue(() => EntrustAmount, value);
        }

        [JsonIgnore]
        public double PriceStep
        {
            get => GetValue<double>(() => PriceStep);
            set => SetValue(() => PriceStep, value);
        }

        [JsonIgnore]
        public double EntrustPrice
        {
            get => GetValue<double>(() => EntrustPrice);
            set => SetValue(() => EntrustPrice, value);
        }

        [JsonIgnore]
        public QuoteCode OptionCodeKey
        {
            get => GetValue<QuoteCode>(() => OptionCodeKey);
            set => SetValue(() => OptionCodeKey, value);
        }


        [JsonIgnore]
        public OEventQueue EventQueue
        {
            get => _EventQueue;
            set => _EventQueue = value;
        }



        #region 绑定命令

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand wrapping the private
        /// handler.
        /// </summary>
        [JsonIgnore]
        public ICommand SetCommand => new RelayCommand(Set);

        private void Set()
        {
            ShowHeadSetWindow();
        }



        [JsonIgnore]
        public ICommand StartCommand => new RelayCommand(Start);

        private void Start()
        {
            DoStart();
        }

        [JsonIgnore]
        public ICommand StopCommand => new RelayCommand(Stop);

        private void Stop()
        {
            DoStop();
        }


        [JsonIgnore]
        public ICommand EntrustCommand => new RelayCommand(DoEntrust);

        private void DoEntrust()
        {
            ManualEntrust();
        }

        [JsonIgnore]
        public ICommand CancelCommand => new RelayCommand(Cancel);

        private void Cancel()
        {
            // Closes the hosting dialog with a false result.
            DialogResult = false;
        }

        [JsonIgnore]
        public ICommand HoldInputCommand => new RelayCommand(ShowHoldInputWindow);


        #endregion


        #region 页面处理

        /// <summary>
        /// Edits hedging settings on a temporary copy, so cancelling leaves the live
        /// HoldHedgingParam untouched. Settings are copied back only when the dialog returns true
        /// and the band width passes validation.
        /// </summary>
        private void ShowHeadSetWindow()
        {
            var window = (Container as QCControl);
            dynamic dlgShell = new ExpandoObject();
            dlgShell.ResizeMode = ResizeMode.NoResize;
            dlgShell.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlgShell.Title = "对冲设置";

            // Only these fields are copied. OptionClass and BandWidthMini are not carried into the
            // dialog.
            ORHoldHedgingParam tmpParam = new ORHoldHedgingParam();
            tmpParam.HedgingCodeInfos = HoldHedgingParam.HedgingCodeInfos;
            tmpParam.SelectHedgingCode = HoldHedgingParam.SelectHedgingCode;
            tmpParam.BandWidth = HoldHedgingParam.BandWidth;
            tmpParam.HedgingMode = HoldHedgingParam.HedgingMode;
            tmpParam.TimeInterval = HoldHedgingParam.TimeInterval;
            tmpParam.AbhorCoefficient = HoldHedgingParam.AbhorCoefficient;
            tmpParam.CostRatio = HoldHedgingParam.CostRatio;
            tmpParam.IsFirstClose = HoldHedgingParam.IsFirstClose;
            tmpParam.OneMaxAmount = HoldHedgingParam.OneMaxAmount;
            var result = WindowHelper.ShowDialog(window.WindowType, tmpParam,
                OptionRiskManagerThemeKeys.ORHoldHedgingSetRegionTemplateKey, dlgShell, window);
            if (result == true)
            {
                // Recomputes the minimum band for the chosen code. This writes straight into the
                // live HoldHedgingParam.BandWidthMini even if the input is then rejected.
                UpdateBandWidthMini(tmpParam.SelectHedgingCode);
                if (tmpParam.BandWidth < HoldHedgingParam.BandWidthMini)
                {
                    window.MessageBox.Show("对冲标的带, 不能小于一个期权合约市值!", "风控设置", MessageBoxButton.OK, MessageBoxImage.Question);
                    // Reopens the dialog after rejecting a band smaller than the minimum. The new
                    // copy is built from the live values, so the rejected input is not shown
                    // again.
                    ShowHeadSetWindow();
                    return;
                }
                // Commits the accepted settings field by field, keeping the same HoldHedgingParam
                // instance that SetContainer and the checks read.
                HoldHedgingParam.SelectHedgingCode = tmpParam.SelectHedgingCode;
                HoldHedgingParam.BandWidth = tmpParam.BandWidth;
                HoldHedgingParam.HedgingMode = tmpParam.HedgingMode;
                HoldHedgingParam.TimeInterval = tmpParam.TimeInterval;
                HoldHedgingParam.AbhorCoefficient = tmpParam.AbhorCoefficient;
                HoldHedgingParam.CostRatio = tmpParam.CostRatio;
                HoldHedgingParam.IsFirstClose = tmpParam.IsFirstClose;
                HoldHedgingParam.OneMaxAmount = tmpParam.OneMaxAmount;

                // Propagates the chosen hedging code to the option class object, if one is
                // attached.
                if (OptionClassInfo != null)
                    OptionClassInfo.HedgingCode = HoldHedgingParam.SelectHedgingCode;
            }
        }

        /// <summary>
        /// Starts automatic hedging only if it is not already running and a hedging code has been
        /// set.
        /// </summary>
        private void DoStart()
        {
            if (!IsStart)
            {
                if (HoldHedgingParam.SelectHedgingCode == null)
                {
                    (Container as QCControl).MessageBox.Show("请先设置对冲标的代码!", "对冲手工交易", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                #region 启动自动监测事件

                // Runs CheckTrandTime every 1000 ms on id 4. That handler drives DealWithDraw,
                // which cancels stale orders.
                EventQueue.AddIntervalEvent(4, null, 1000, CheckTrandTime);   //交易时间检查队列
                // TimeInterval is in minutes and is converted to milliseconds, for example 5 gives
                // 5 * 60 * 1000 = 300000. For any other mode the interval passed stays 0.
                int interval = 0;
                if (HoldHedgingParam.HedgingMode == OptionHedgingMode.TimingMode)
                    interval = HoldHedgingParam.TimeInterval * 60 * 1000;
                EventQueue.AddIntervalEvent(6, null, interval, HedgingExposureCheck); //对冲检查队列

                DoLog("对冲操作员"+OptionClassInfo.ClassName+"启动", HSUCF.Log.HSLogLevel.Standard);
                // IsStart is set only after both events are queued. DoChecktQuoteTrigger and both
                // auto-check methods test it before acting.
                IsStart = true;

                #endregion
            }
        }

        /// <summary>
        /// Replaces both periodic events with zero-interval handlers, TimeTradeExited and
        /// HedgingExposureExited, and then marks the operator stopped.
        /// </summary>
        private void DoStop()
        {
            if (IsStart)
            {
                EventQueue.AddIntervalEvent(4, null, 0, TimeTradeExited);           //交易时间检查队列
                EventQueue.AddIntervalEvent(6, null, 0, HedgingExposureExited);     //对冲检查队列

                DoLog("对冲操作员" + OptionClassInfo.ClassName + "停止", HSUCF.Log.HSLogLevel.Standard);
                IsStart = false;
            }
        }

        /// <summary>
        /// Opens the hold input dialog. Its model is given this operator so it can work on this
        /// class's holdings.
        /// </summary>
        private void ShowHoldInputWindow()
        {
            dynamic dlgShell = new ExpandoObject();
            dlgShell.ResizeMode = ResizeMode.NoResize;
            dlgShell.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dlgShell.Title = "持仓录入";

            //获取底层存在代理
            OptionRiskManager model = Container as OptionRiskManager;

            ORHoldInputWindow tmpModel = new ORHoldInputWindow();
            // The container is set before InitHoldInputWindow, and the dialog is parented to the
            // container's owner window.
            tmpModel.SetContainer(model);
            tmpModel.InitHoldInputWindow(this);

            WindowHelper.ShowDialog(model.WindowType, tmpModel,
                  OptionRiskManagerThemeKeys.ORHoldInputRegionTemplateKey, dlgShell, model.Owner);
        }

        /// <summary>
        /// Validates the manual ticket on the calling thread, then hands the actual order to the
        /// event queue as id 2.
        /// </summary>
        private void ManualEntrust()
        {
            var window = (Container as QCControl);
            if (SelectEntrustCode == null)
            {
                window.MessageBox.Show("请先选择代码!", "对冲手工交易", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (EntrustAmount <= 0)
            {
                window.MessageBox.Show("请输入交易合约数!", "对冲手工交易", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // A tolerance of 1e-8 rather than zero, so a price that is zero after floating-point
            // rounding is also rejected.
            if (EntrustPrice <= 0.00000001)
            {
                window.MessageBox.Show("委托价格不能小于0!", "对冲手工交易", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }


            // Refuses a new manual order while the previous one is still queued or executing.
            if (IsBusing)
            {
                window.MessageBox.Show("系统正在操作请稍后再试!", "对冲手工交易", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // ManualEntrustExecute resets this flag both on its early return and at its end.
            IsBusing = true;   //系统开始执行命令

            //添加执行交易命令
            EventQueue.AddEvent(2, null, ManualEntrustExecute);
        }


        private void DoLog(string Msg, HSUCF.Log.HSLogLevel level)
        {
            (Container as QCControl).LogRegion.AddLog(Msg, level);
        }

        /// <summary>
        /// 刷新委托价格
        /// </summary>
        private void RefrushEntrustPrice()
        {
            if (SelectEntrustCode != null)
            {
                // Looks up the quote by the upper-cased code. If no quote code exists the price is
                // left unchanged; if there is no snapshot it is set to 0.
                var code = SelectEntrustCode.SubjectCode.ToUpper();
                var QuoteCode = QuoteHelper.GetQuoteCode(code); //取得行情代码
                if (QuoteCode == null)
                {
                    return;
                }

                var snap = QuoteHelper.GetSnapshot(code, QuoteCode.MarketCode); //取得快照
                if (snap != null)
                {
                    // Buying is priced at the ask (SellPrice) and selling at the bid (BuyPrice),
                    // so the default price crosses the spread.
                    EntrustPrice = (double)(IsBuy ? snap.SellPrice : snap.BuyPrice);
                }
                else//没有取到行情
                {
                    EntrustPrice = 0;
                }
            }
        }


        /// <summary>
        /// 更新对冲标的的带的最小值
        /// </summary>
        public void UpdateBandWidthMini(ORSubjectCode under)
        {
            // Computes the smallest allowed hedging band as the option contract multiplier divided
            // by the hedge instrument's multiplier. Both start at 1 in case either side is
            // unknown.
            double testMulti = 1;
            double squreMulti = 1;

            //取得期权合约的乘数
            if(Container is OptionRiskManager)
            {
                // Takes the multiplier from the at-the-money option of the first expiration of the
                // currently selected option class, following the chain of null-conditional
                // lookups.
                var tmpOptionCode = (Container as OptionRiskManager)?.OptionManager?.SelOptionClass?.OptionExpirations.FirstOrDefault()?.ATMOptionTCode?.COptionCode;
                if (tmpOptionCode != null)
                {
                    testMulti = tmpOptionCode.Multiplier;
                    if (tmpOptionCode.MarketType == EXD_EXCHANGETYPE.SSE50ETF || tmpOptionCode.MarketType == EXD_EXCHANGETYPE.SSE300ETF)
                    {
                        // For ETF options the multiplier is fixed at 10000, whatever the contract
                        // reports.
                        testMulti = 10000;
                    }
                }
            }


            if (under != null)
            {
                squreMulti = under.Multiplier;
                if (under.MarketType == EXD_EXCHANGETYPE.CODE_MARKET_CFFE)
                {
                    // For the CFFE market the hedge instrument's multiplier is scaled by 1000
                    // before the division.
                    squreMulti *= 1000;
                }
            }

            // Rounds to 2 decimals. For example, option multiplier 100 and futures multiplier 10
            // (not CFFE) give 10. Option multiplier 10000 and a CFFE future with multiplier 300
            // give 10000 / 300000 = 0.03, which the floor below raises to 1.
            HoldHedgingParam.BandWidthMini = Math.Round(testMulti / squreMulti, 2);

            if (under != null)
            {
                if (under.MarketType == EXD_EXCHANGETYPE.SSE50ETF || under.MarketType == EXD_EXCHANGETYPE.SSE300ETF)
                {
                    // An ETF hedge instrument overrides the computed value with a fixed 5000.
                    HoldHedgingParam.BandWidthMini = 5000;
                }
            }

            // Floors the minimum at 1, so the band can never be validated against zero or a
            // fraction.
            if (HoldHedgingParam.BandWidthMini <= 1)
            {
                HoldHedgingParam.BandWidthMini = 1;
            }
        }


        #region 与底层交互处理

        /// <summary>
        /// 期货委托
        /// </summary>
        public FutureEntrustResponse DoFutuEntrust(string contractCode, string exchangeType, EntrustBS entrustBS,
            FuturesDirection futuDirection, double entrustPrice, int entrustAmount)
        {
            // Builds and submits one futures order under the futures account from the container
            // and returns the raw response. Callers check HasError and read FrontId, SessionId and
            // OrderRef from it.
            FutureEntrustRequest request = new FutureEntrustRequest();
            request.ContractCode = contractCode;
            request.EntrustAmount = entrustAmount;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.FuturesDirection = futuDirection;
            request.EntrustPrice = entrustPrice;
            request.ModelID = "OP_HOLD_HEDGING";  //创建服务的模块名称

            // The account id comes from OptionRiskManager. The trigger info is built from the same
            // container viewed as QCControl.
            request.Account = (Container as OptionRiskManager).GetAccount(OptionGroupAccountType.Futu).AccountID;
            return SELLAFENContext.EntrustData.FutuEntrust(request, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.Futu))
            {
                ModelId = "OP_HOLD_HEDGING",
                StrategyID = "hh8QQCgLKgiYeMPL",
                TriggerId = "38051473195c4082a23c84804e933cfd",
                TriggerInfo = "发起期货下单"
            }, true);  //执行下单
        }

        /// <summary>
        /// 股票委托
        /// </summary>
        public StockEntrustResponse DoStockEntrust(string stockCode,string exchangeType, EntrustBS entrustBS,
            double entrustPrice, int entrustAmount)
        {
            // Stock counterpart of the futures submit. The response's EntrustNo becomes the key
            // that DealStockEntrust later matches on.
            StockEntrustRequest request = new StockEntrustRequest();
            request.StockCode = stockCode;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.EntrustPrice = entrustPrice;
            request.EntrustAmount = entrustAmount;

            request.ModelID = "OP_HOLD_HEDGING";  //创建服务的模块名称

            request.Account = (Container as OptionRiskManager).GetAccount(OptionGroupAccountType.Stock).AccountID;
            return SELLAFENContext.EntrustData.StockEntrust(request, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.Stock))
            {
                ModelId = "OP_HOLD_HEDGING",
                StrategyID = "hh8QQCgLKgiYeMPL",
                TriggerId = "38051473195c4082a23c84804e933cfd",
                TriggerInfo = "发起股票下单"
            }, true);  //执行下单
        }

        /// <summary>
        /// 处理股票查询响应
        /// </summary>
        private void DealStockEntrustRespone(StockEntrustQueryResponse response)
        {
            // Null responses are ignored. A cloned copy is queued as id 1, so the handler works on
            // its own copy on the queue.
            if (response == null) return;

            var response1 = response.Clone();
            EventQueue.AddEvent(1, response1, DealStockEntrustEvent);
        }

        /// <summary>
        /// 处理期货查询响应
        /// </summary>
        private void DealFutuEntrustRespone(FutureEntrustQueryResponse response)
        {
            if (response == null) return;

            var response1 = response.Clone();
            EventQueue.AddEvent(1, response1, DealFutuEntrustEvent);
        }

        /// <summary>
        /// Queue adapters that unwrap ParamInfo back into the response type queued by the two
        /// methods above.
        /// </summary>
        private void DealStockEntrustEvent(OEventItem e)
        {
            DealStockEntrust((StockEntrustQueryResponse)e.ParamInfo);
        }

        private void DealFutuEntrustEvent(OEventItem e)
        {
            DealFutuEntrust((FutureEntrustQueryResponse)e.ParamInfo);
        }


        #endregion

        #endregion


        public override void SetContainer(IContainer container)
        {
            // Wires this operator to its container. In order it sets commonParam, restores saved
            // settings, reconciles restored orders, replays current holds and then subscribes to
            // hold and hedging notifications. It may run more than once, which the
            // unsubscribe-then-subscribe pairs below allow for.
            base.SetContainer(container);

            /*************公共参数********************/
            commonParam = ((OptionRiskManager)container).commonParam;


            /*************还原页面记录维护********************/

            var holdModels = ((OptionRiskManager) container).HoldHedgingTradeMonitorRegion.HoldHedgingParams;
            // Restores hedging parameters saved under the same OptionClass name. The first match
            // wins if there are duplicates.
            if (holdModels != null)
            {
                var tmpParam = holdModels.FirstOrDefault(p => p.OptionClass == OptionClass);
                if (tmpParam != null)
                {
                    HoldHedgingParam.BandWidth = tmpParam.BandWidth;
                    HoldHedgingParam.HedgingMode = tmpParam.HedgingMode;
                    HoldHedgingParam.TimeInterval = tmpParam.TimeInterval;
                    HoldHedgingParam.AbhorCoefficient = tmpParam.AbhorCoefficient;
                    HoldHedgingParam.CostRatio = tmpParam.CostRatio;
                    HoldHedgingParam.IsFirstClose = tmpParam.IsFirstClose;
                    HoldHedgingParam.OneMaxAmount = tmpParam.OneMaxAmount;
                    // The saved hedging code is resolved against the current code list by
                    // SubjectCode. If it is no longer listed, no hedging code is selected and
                    // DoStart will refuse to start.
                    var selCode = HoldHedgingParam.HedgingCodeInfos.FirstOrDefault(p => p.SubjectCode == tmpParam.HedgingCode);
                    if (selCode != null)
                    {
                        HoldHedgingParam.SelectHedgingCode = selCode;
                        if (OptionClassInfo != null)
                            OptionClassInfo.HedgingCode = HoldHedgingParam.SelectHedgingCode;
                    }
                }
            }

            // Orders restored from serialisation are matched against the entrust monitor's current
            // futures orders. Stock orders are matched only for ETF option classes.
            if(EntrustInfos.Count > 0)
            {
                DealFutuEntrust();
                if (OptionClassInfo.MarketType == EXD_EXCHANGETYPE.SSE300ETF || OptionClassInfo.MarketType == EXD_EXCHANGETYPE.SSE50ETF)
                {
                    DealStockEntrust();
                }
            }

            var holdControl = ((OptionRiskManager) container).HoldRiskMonitorRegion;
            // Replays the current futures holds first. ToList copies the collection so that it is
            // not enumerated while it changes.
            if (holdControl.FutuHoldInfos != null)
            {
                foreach (var holdItem in holdControl.FutuHoldInfos.ToList())
                {
                    ORHoldRiskMonitor_OnFutuHoldUpdate(holdItem);
                }
            }
            // Removing each handler before adding it means a repeated SetContainer leaves only one
            // subscription per event.
            holdControl.OnFutuHoldUpdate -= ORHoldRiskMonitor_OnFutuHoldUpdate;
            holdControl.OnFutuHoldReflash -= ORHoldRiskMonitor_OnFutuHoldReflash;
            holdControl.OnFutuHoldUpdate += ORHoldRiskMonitor_OnFutuHoldUpdate;
            holdControl.OnFutuHoldReflash += ORHoldRiskMonitor_OnFutuHoldReflash;

            // Stock holds feed this operator only when the option class is an ETF option.
            if (OptionClassInfo.MarketType == EXD_EXCHANGETYPE.SSE300ETF || OptionClassInfo.MarketType == EXD_EXCHANGETYPE.SSE50ETF)
            {
                if (holdControl.StockHoldInfos != null)
                {
                    foreach (var holdItem in holdControl.StockHoldInfos.ToList())
                    {
                        ORHoldRiskMonitor_OnStockHoldUpdate(holdItem);
                    }
                }
                holdControl.OnStockHoldUpdate -= ORHoldRiskMonitor_OnStockHoldUpdate;
                holdControl.OnStockHoldReflash -= ORHoldRiskMonitor_OnStockHoldReflash;
                holdControl.OnStockHoldUpdate += ORHoldRiskMonitor_OnStockHoldUpdate;
                holdControl.OnStockHoldReflash += ORHoldRiskMonitor_OnStockHoldReflash;
            }

            // Hedging-amount changes on the option class trigger the trade-mode check. The same
            // remove-then-add pattern keeps a single subscription.
            OptionClassInfo.OnNotifyHedgingAmount -= DoChecktQuoteTrigger;
            OptionClassInfo.OnNotifyHedgingAmount += DoChecktQuoteTrigger;

        }

        /// <summary>
        /// 股票持仓查询响应
        /// </summary>
        /// <param name="infos"></param>
        public void ORHoldRiskMonitor_OnStockHoldReflash(List<StockHoldInfoQueryResponse> infos)
        {
            // A stock refresh is applied as individual updates, each of which is queued
            // separately.
            if (infos != null)
            {
                foreach (var stockHoldInfo in infos)
                {
                    ORHoldRiskMonitor_OnStockHoldUpdate(stockHoldInfo);
                }
            }
        }

        /// <summary>
        /// 股票持仓更新
        /// </summary>
        /// <param name="info"></param>
        public void ORHoldRiskMonitor_OnStockHoldUpdate(StockHoldInfoQueryResponse info)
        {
            // Stock holds are always recorded on the buy side, so SellHoldAmount for a stock row
            // is changed only by the futures refresh reset.
            HoldUpdateCode updateCode = new HoldUpdateCode();
            updateCode.Code = info.StockCode;
            updateCode.EntrustBS = EntrustBS.EntrustBuy;
            updateCode.HoldAmount = info.CurrentAmount;
            updateCode.EnableAmount = info.EnableAmount;

            //此处使用消息队列，主要是防止这里通知对冲条件修改，导致持仓界面Collection集合被修改
            EventQueue.AddEvent(7, updateCode, HoldUpdate);
        }

        /// <summary>
        /// 持仓查询响应
        /// </summary>
        /// <param name="infos"></param>
        public void ORHoldRiskMonitor_OnFutuHoldReflash(List<FutureHoldInfoQueryResponse> infos)
        {
            //刷新时, 需要先置标的的持仓为0
            if (infos != null)
            {
                // Copies the list before queueing, so the queued work reads a snapshot taken at
                // the time of the call.
                var holdInfos = infos.ToList();
                EventQueue.AddEvent(7, null, e =>
                {
                foreach (var underHold in UnderlyingCodeInfos)
                {
                    // Only futures-market rows are zeroed, and that happens inside the same queued
                    // event as the reapply below. A futures code missing from the refresh
                    // therefore ends at zero, and stock rows keep their values.
                    if (EXD_EXCHANGETYPE.CODE_MARKET_CFFE == underHold.UnderlyingCode.MarketType
                                    || EXD_EXCHANGETYPE.CODE_MARKET_CZCE == underHold.UnderlyingCode.MarketType
                                    || EXD_EXCHANGETYPE.CODE_MARKET_DCE == underHold.UnderlyingCode.MarketType
                                    || EXD_EXCHANGETYPE.CODE_MARKET_SHFE == underHold.UnderlyingCode.MarketType)
                    {
                        underHold.BuyHoldAmount = 0;
                        underHold.BuyEnableAmount = 0;
                        underHold.SellHoldAmount = 0;
                        underHold.SellEnableAmount = 0;
                    }
                }

                // Reapplies each hold directly rather than through the queue, because the code is
                // already running on it.
                foreach (var futuHoldInfo in holdInfos)
                {
                    HoldUpdate(new HoldUpdateCode
                    {
                        Code = futuHoldInfo.ContractCode,
                        EntrustBS = futuHoldInfo.EntrustBS,
                        HoldAmount = futuHoldInfo.HoldAmount,
                        EnableAmount = futuHoldInfo.EnableAmount
                    });
                }
                });
            }
        }

        /// <summary>
        /// 持仓更新
        /// </summary>
        /// <param name="info"></param>
        public void ORHoldRiskMonitor_OnFutuHoldUpdate(FutureHoldInfoQueryResponse info)
        {
            HoldUpdateCode updateCode = new HoldUpdateCode();
            updateCode.Code = info.ContractCode;
            updateCode.EntrustBS = info.EntrustBS;
            updateCode.HoldAmount = info.HoldAmount;
            updateCode.EnableAmount = info.EnableAmount;

            //此处使用消息队列，主要是防止这里通知对冲条件修改，导致持仓界面Collection集合被修改
            EventQueue.AddEvent(7, updateCode, HoldUpdate);
        }

        private void HoldUpdate(OEventItem e)
        {
            HoldUpdate((HoldUpdateCode)e.ParamInfo);
        }

        /// <summary>
        /// 更新持仓
        /// </summary>
        private void HoldUpdate(HoldUpdateCode hold)
        {
            // Ignores codes that are not underlyings of this option class. Otherwise it updates,
            // or creates, the row for the code on the side given by EntrustBS.
            var optionCodeInfo = OptionClassInfo.UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == hold.Code);
            if (optionCodeInfo != null)
            {

                var underyingHold = UnderlyingCodeInfos.FirstOrDefault(p => p.SubjectCode == hold.Code);
                if (underyingHold == null)
                {
                    underyingHold = new ORHedgingUnderlyingCode();
                    // New rows are added through the WPF dispatcher, because UnderlyingCodeInfos
                    // is an ObservableCollection bound to the UI while this runs from the event
                    // queue.
                    Application.Current.Dispatcher.Invoke(new Action(() => UnderlyingCodeInfos.Add(underyingHold)));
                }

                underyingHold.SubjectCode = hold.Code;
                underyingHold.UnderlyingCode = optionCodeInfo;
                underyingHold.OptionClass = OptionClassInfo;

                // Any side other than buy is written as the sell side, so each row keeps separate
                // long and short amounts.
                if (hold.EntrustBS == EntrustBS.EntrustBuy)
                {
                    underyingHold.BuyHoldAmount = hold.HoldAmount;
                    underyingHold.BuyEnableAmount = hold.EnableAmount;
                }
                else
                {
                    underyingHold.SellHoldAmount = hold.HoldAmount;
                    underyingHold.SellEnableAmount = hold.EnableAmount;
                }
            }
            // Reassigned on every call, including for codes that were ignored.
            OptionClassInfo.UnderlyingCodeInfos = UnderlyingCodeInfos;
        }


        #region 自动处理方法
        /// <summary>
        /// 对委托进行重新委托
        /// </summary>
        /// <param name="entrust">运行中的委托</param>
        /// <param name="newEntrust">返回新的委托</param>
        /// <returns></returns>
        public bool DoReEntrust(ORHedgingEntrustInfo entrust, out ORHedgingEntrustInfo newEntrust)
        {
            // Dispatches by account type. Any other account type leaves newEntrust null and
            // returns false, which the callers treat as a failure and stop on.
            newEntrust = null;
            switch (entrust.AccountType)
            {
                case OptionGroupAccountType.Futu:
                    newEntrust = DoReFutuEntrust(entrust);
                    break;
                case OptionGroupAccountType.Stock:
                    newEntrust = DoReStockEntrust(entrust);
                    break;
            }
            if (newEntrust != null)
                return true;
            return false;
        }

        /// <summary>
        /// 对期货委托进行重新委托
        /// </summary>
        public ORHedgingEntrustInfo DoReFutuEntrust(ORHedgingEntrustInfo entrust)
        {
            /*
             * 期权品种拥有自己的交易规则，期权发起的对冲交易，遵从以下规则
            /// 1、如果是卖出开仓期权，需要买入期货/股票，开仓量=对冲标的带/(期权乘数*标的乘数)+1
             *         
            /// 2、如果是买入开仓期权，需要卖出期货/股票，开仓量=对冲标的带/(期权乘数*标的乘数)+1
            /// 如果是期货的话，平仓优先
             */

            //应该重新委托的量
            int amount = entrust.GetReEntrustAmount();

            //获取行情快照
            var quoteCode = QuoteHelper.GetQuoteCode(entrust.EntrustCode.ToUpper()); //取得行情代码
            // If the quote code or snapshot cannot be found, the order is not re-entrusted and
            // null is returned, which leads the caller to DoStop.
            if (quoteCode == null)
            {
                DoLog($"对冲委托({entrust.EntrustCode})失败, 无法获取行情代码", HSLogLevel.Error);
                return null;
            }
            var snap = QuoteHelper.GetSnapshot(entrust.EntrustCode.ToUpper(), quoteCode.MarketCode); //取得快照
            if (snap == null)
            {
                DoLog($"对冲委托({entrust.EntrustCode})失败, 无法获取行情快照", HSLogLevel.Error);
                return null;
            }

            //计算委托价格
            double entrustPrice = 0;
            // Price offset and handicap come from commonParam and depend on the side. The price is
            // then passed through CorrectPrice with the snapshot.
            int priceOffset = entrust.BSDirection == EntrustBS.EntrustBuy ? commonParam.FutuBuyPriceOffset : commonParam.FutuSellPriceOffset;
            FutureHandicap hanicap = entrust.BSDirection == EntrustBS.EntrustBuy ? commonParam.FutuBuyHandicap : commonParam.FutuSellHandicap;
            entrustPrice = QuoteHelper.GetFutuHandicapPrice(snap, hanicap, entrust.BSDirection, OffsetType.Open, priceOffset, entrust.PriceTick);
            QuoteHelper.CorrectPrice(snap, ref entrustPrice);

            var response = DoFutuEntrust(entrust.EntrustCode, entrust.ExchangeType, entrust.BSDirection,
                     entrust.OCDirection, entrustPrice, amount);
            if (response.HasError)
            {
                DoLog($"对冲委托({entrust.EntrustCode},{amount})失败," + response.ErrorInfo, HSLogLevel.Error);
                return null;
            }
            // On success the original is flagged as re-entrusted and AutoReEntrust is cleared, so
            // later status updates for it do not submit again.
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;

            // The replacement order carries new FrontId, SessionId and OrderRef values, which
            // DealFutuEntrust matches on. LastWithDrawTime is set to the current TickCount, so the
            // withdraw timer starts over for the new order.
            ORHedgingEntrustInfo newEntrust = new ORHedgingEntrustInfo()
            {
                EntrustCode = entrust.EntrustCode,
                ExchangeType = entrust.ExchangeType,
                FrontId = response.FrontId,
                SessionId = response.SessionId,
                OrderRef = response.OrderRef,
                EntrustAmount = amount,
                EntrustStatus = response.EntrustStatus,
                EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                LastWithDrawTime = Environment.TickCount,
                EntrustPrice = entrustPrice,
                BSDirection = entrust.BSDirection,
                OCDirection = entrust.OCDirection,
                PriceTick = entrust.PriceTick,
                AccountType = entrust.AccountType
            };
            return newEntrust;
        }

        /// <summary>
        /// 对股票委托进行重新委托
        /// </summary>
        public ORHedgingEntrustInfo DoReStockEntrust(ORHedgingEntrustInfo entrust)
        {
            /*
             * 期权品种拥有自己的交易规则，期权发起的对冲交易，遵从以下规则
            /// 1、如果是卖出开仓期权，需要买入期货/股票，开仓量=对冲标的带/(期权乘数*标的乘数)+1
             *         
            /// 2、如果是买入开仓期权，需要卖出期货/股票，开仓量=对冲标的带/(期权乘数*标的乘数)+1
            /// 如果是期货的话，平仓优先
             */

            //应该重新委托的量
            int amount = entrust.GetReEntrustAmount();
            // Amounts under 100 shares are not re-entrusted. Returning null here makes the caller
            // stop the operator.
            if (amount < 100) return null; //委托量不足一手，不需要补

            //获取行情快照
            var quoteCode = QuoteHelper.GetQuoteCode(entrust.EntrustCode.ToUpper()); //取得行情代码
            if (quoteCode == null)
            {
                DoLog($"对冲委托({entrust.EntrustCode})失败, 无法获取行情代码", HSLogLevel.Error);
                return null;
            }

            var snap = QuoteHelper.GetSnapshot(entrust.EntrustCode, quoteCode.MarketCode); //取得快照
            if (snap == null)
            {
                DoLog($"对冲委托({entrust.EntrustCode})失败, 无法获取行情快照", HSLogLevel.Error);
                return null;
            }

            //计算委托价格
            double entrustPrice = 0;
            // Uses the stock offsets and handicap and the original order's tick. The market code
            // from the quote is sent as the exchange type.
            int priceOffset = entrust.BSDirection == EntrustBS.EntrustBuy ? commonParam.StockBuyPriceOffset : commonParam.StockSellPriceOffset;
            Handicap hanicap = entrust.BSDirection == EntrustBS.EntrustBuy ? commonParam.StockBuyHandicap : commonParam.StockSellHandicap;
            entrustPrice = QuoteHelper.GetHandicapPrice(snap, hanicap, entrust.BSDirection, OffsetType.Open, priceOffset, entrust.PriceTick);
            QuoteHelper.CorrectPrice(snap, ref entrustPrice);

            var response = DoStockEntrust(entrust.EntrustCode, quoteCode.MarketCode, entrust.BSDirection, entrustPrice, amount);
            if (response.HasError)
            {
                DoLog($"对冲委托({entrust.EntrustCode},{amount})失败," + response.ErrorInfo, HSLogLevel.Error);
                return null;
            }
            // The original order is marked re-entrusted only after the submit succeeds.
            entrust.ReEntrusted = true;
            entrust.AutoReEntrust = false;

            ORHedgingEntrustInfo newEntrust = new ORHedgingEntrustInfo()
            {
                EntrustNo = response.EntrustNo.ToString(),
                EntrustCode = entrust.EntrustCode,
                ExchangeType = entrust.ExchangeType,
                EntrustAmount = amount,
                EntrustStatus = EntrustStatus.Deleted,
                EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                LastWithDrawTime = Environment.TickCount,
                EntrustPrice = entrustPrice,
                BSDirection = entrust.BSDirection,
                OCDirection = entrust.OCDirection,
                PriceTick = entrust.PriceTick,
                AccountType = entrust.AccountType
            };
            return newEntrust;
        }


        /// <summary>
        /// 对期货进行撤销处理
        /// </summary>
        public bool DoFutuWithDraw(ORHedgingEntrustInfo entrust)
        {
            // Identifies the order both by the futures session triple (FrontId, SessionId,
            // OrderRef) and by its entrust number.
            FutureWithdrawRequset withDraw = new FutureWithdrawRequset()
            {
                FrontId = entrust.FrontId,
                SessionId = entrust.SessionId,
                OrderRef = entrust.OrderRef,
                ContractCode = entrust.EntrustCode,
                EntrustNo = entrust.EntrustNo
            };
            withDraw.ModelID = "OP_HOLD_HEDGING";  //创建服务的模块名称

            withDraw.Account = (Container as OptionRiskManager).GetAccount(OptionGroupAccountType.Futu).AccountID;
            var result = SELLAFENContext.EntrustData.FutureWithdraw(withDraw, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.Futu))
            {
                ModelId = "OP_HOLD_HEDGING",
                StrategyID = "ORH8QQCgLKgiYeMPL",
                TriggerId = "ORH8051473195c4082a23c84804e933cfd",
                TriggerInfo = "发起期货撤单"
            });
            // A failed withdraw usually means the order already finished, so the futures entrusts
            // are queried again and reconciled at once.
            if (result.HasError)
            {
                DoLog($"对冲撤单提示({entrust.EntrustNo},{withDraw.ContractCode},{entrust.EntrustStatus.GetDescription()}):" + result.ErrorInfo, HSLogLevel.Warning);

                //如果是成交，应该是数据未更新，请求更新
                (Container as OptionRiskManager).EntrustMonitorRegion.QueryFutuEntrusts();
                DealFutuEntrust();
            }
            // True only when the withdraw request was accepted. DealWithDraw uses this to allow
            // re-entrust.
            return !result.HasError;
        }


        /// <summary>
        /// 对股票进行撤销处理
        /// </summary>
        public bool DoStockWithDraw(ORHedgingEntrustInfo entrust)
        {
            StockWithdrawEntrustRequest withdrawRequest = new StockWithdrawEntrustRequest();
            int entrustNo;
            // If the stored entrust number does not parse, 0 is sent as the number.
            Int32.TryParse(entrust.EntrustNo, out entrustNo);
            withdrawRequest.EntrustNo = entrustNo;
            withdrawRequest.Code = entrust.EntrustCode;
            withdrawRequest.ModelID = "OP_HOLD_HEDGING";  //创建服务的模块名称

            var result = SELLAFENContext.EntrustData.StockWithdraw(withdrawRequest, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.Stock))
            {
                ModelId = "OP_HOLD_HEDGING",
                StrategyID = "ORH8QQCgLKgiYeMPL",
                TriggerId = "ORH8051473195c4082a23c84804e933cfd",
                TriggerInfo = "发起股票撤单"
            });
            // Mirrors the futures path: it re-queries stock entrusts and reconciles them
            // immediately after a rejected withdraw.
            if (result.HasError)
            {
                DoLog($"对冲撤单提示({entrust.EntrustNo},{entrust.EntrustCode},{entrust.EntrustStatus.GetDescription()}):" + result.ErrorInfo, HSLogLevel.Warning);

                //如果是成交，应该是数据未更新，请求更新
                (Container as OptionRiskManager).EntrustMonitorRegion.QueryStockEntrusts();
                DealStockEntrust();
            }
            return !result.HasError;
        }


        /// <summary>
        /// 处理期货委托
        /// </summary>
        private void DealFutuEntrust()
        {
            // Runs every current futures order from the entrust monitor through the per-order
            // handler. Orders not in EntrustInfos are skipped there.
            var entrusts = (Container as OptionRiskManager).EntrustMonitorRegion.GetFutuEntrustInfos();
            if (entrusts != null)
            {
                foreach (var entrust in entrusts)
                    DealFutuEntrust(entrust);
            }
        }

        /// <summary>
        /// 处理期货委托
        /// </summary>
        private void DealFutuEntrust(FutureEntrustQueryResponse entrust)
        {
            if (entrust == null) return;
            // Futures orders are matched by the session triple, not by entrust number, because
            // that triple is what the submit response returns.
            var entrustInfo = EntrustInfos.FirstOrDefault(e => e.AccountType == OptionGroupAccountType.Futu &&
                e.FrontId == entrust.FrontId && e.SessionId == entrust.SessionId && e.OrderRef == entrust.OrderRef);
            //如果已经存在该流水号的委托，则分析它的委托状态
            if (entrustInfo != null)
            {

                entrustInfo.EntrustStatus = entrust.EntrustStatus;
                int tradeAmount = 0;
                int newAmount = 0;
                // Fills are counted only when BusinessAmount increases, so a repeated or stale
                // response adds nothing. For example, a stored 2 and a reported 5 give tradeAmount
                // 3.
                if (entrustInfo.BusinessAmount < entrust.BusinessAmount)
                {
                    tradeAmount = entrust.BusinessAmount - entrustInfo.BusinessAmount;
                    entrustInfo.BusinessAmount = entrust.BusinessAmount;
                }
                entrustInfo.EntrustNo = entrust.EntrustNo;
                // The remaining amount is computed after the fill update. Both values go to the
                // underlying row to adjust its frozen hold.
                newAmount = entrustInfo.GetReEntrustAmount();
                //标的冻结量更新
                UpdateHedgingHold(entrustInfo.EntrustCode, entrustInfo.BSDirection, entrustInfo.OCDirection, tradeAmount, newAmount);

                // AutoReEntrust is set only after a successful withdraw, so only cancelled orders
                // with an unfilled remainder are resubmitted.
                if (entrustInfo.AutoReEntrust && newAmount > 0)  //如果成交不够, 需要重新委托
                {
                    ORHedgingEntrustInfo newEntrust = null;
                    if (DoReEntrust(entrustInfo, out newEntrust)) //重新委托
                    {
                        EntrustInfos.Add(newEntrust);
                        var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == entrustInfo.EntrustCode).FirstOrDefault();
                        // The resubmitted amount is frozen again on the underlying row. If no row
                        // exists for the code, nothing is frozen.
                        underlyingCode?.FrozenHold(entrustInfo.BSDirection, entrustInfo.OCDirection, newAmount);
                    }
                    else
                    {
                        // Any failed resubmission stops automatic hedging for the whole operator.
                        DoStop();
                    }
                }
            }
        }

        /// <summary>
        /// 处理股票委托
        /// </summary>
        private void DealStockEntrust()
        {
            var entrusts = (Container as OptionRiskManager).EntrustMonitorRegion.GetStockEntrustInfos();
            if (entrusts != null)
            {
                foreach (var entrust in entrusts)
                    DealStockEntrust(entrust);
            }
        }

        /// <summary>
        /// 处理股票委托
        /// </summary>
        private void DealStockEntrust(StockEntrustQueryResponse entrust)
        {
            if (entrust == null) return;
            // Stock orders are matched by entrust number compared as a string, the form stored at
            // submit time.
            var entrustInfo = EntrustInfos.FirstOrDefault(
                e => e.AccountType == OptionGroupAccountType.Stock && e.EntrustNo == entrust.EntrustNo.ToString());

            //如果已经存在该流水号的委托，则分析它的委托状态
            if (entrustInfo != null)
            {
                //应该重新委托的量
                int entrustAmount = entrustInfo.GetReEntrustAmount();

                entrustInfo.EntrustStatus = entrust.EntrustStatus;
                int tradeAmount = 0;
                int newAmount = 0;

                if (entrustInfo.BusinessAmount < entrust.BusinessAmount)
                {
                    tradeAmount = entrust.BusinessAmount - entrustInfo.BusinessAmount;
                    entrustInfo.BusinessAmount = entrust.BusinessAmount;
                }
                // Only the increase in the re-entrust amount caused by this update is passed on,
                // never a negative value. For example, 0 before and 200 after gives 200; 200
                // before and 100 after gives 0.
                entrustAmount = entrustInfo.GetReEntrustAmount() - entrustAmount;
                entrustAmount = entrustAmount > 0 ? entrustAmount : 0;

                // The full remaining amount decides whether to resubmit, independently of the
                // increase passed to UpdateHedgingHold.
                newAmount = entrustInfo.GetReEntrustAmount();      //变动后的委托数
                //标的冻结量更新
                UpdateHedgingHold(entrustInfo.EntrustCode, entrustInfo.BSDirection, entrustInfo.OCDirection, tradeAmount, entrustAmount);

                if (entrustInfo.AutoReEntrust && newAmount > 0)  //如果成交不够, 需要重新委托
                {
                    ORHedgingEntrustInfo newEntrust = null;
                    if (DoReEntrust(entrustInfo, out newEntrust)) //重新委托
                    {
                        EntrustInfos.Add(newEntrust);
                        var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == entrustInfo.EntrustCode).FirstOrDefault();
                        underlyingCode?.FrozenHold(entrustInfo.BSDirection, entrustInfo.OCDirection, newAmount);
                    }
                    else
                    {
                        DoStop();
                    }
                }
            }
        }


        /// <summary>
        /// 期权对冲委托
        /// </summary>
        /// <param name="entrustCode"></param>
        /// <param name="entrustAmount"></param>
        /// <param name="entrustBS"></param>
        /// <param name="entrustOC"></param>
        /// <returns></returns>
        public bool DoFutuEntrust(ORSubjectCode entrustCode, int entrustAmount, EntrustBS entrustBS, FuturesDirection entrustOC)
        {
            // A zero or negative amount places nothing and returns false.
            if (entrustAmount < 1)
                return false;

            var quoteCode = QuoteHelper.GetQuoteCode(entrustCode.SubjectCode.ToUpper()); //取得行情代码
            if (quoteCode == null)
            {
                DoLog($"对冲委托({entrustCode.SubjectCode.ToUpper()})失败, 无法获取行情代码", HSLogLevel.Error);
                return false;
            }
            var snap = QuoteHelper.GetSnapshot(entrustCode.SubjectCode.ToUpper(), quoteCode.MarketCode); //取得快照
            if (snap == null)
            {
                DoLog($"对冲委托({entrustCode.SubjectCode.ToUpper()})失败, 无法获取行情快照", HSLogLevel.Error);
                return false;
            }

            //计算委托价格
            int priceOffset = entrustBS == EntrustBS.EntrustBuy ? commonParam.FutuBuyPriceOffset : commonParam.FutuSellPriceOffset;
            // Every slice is priced once, from a single snapshot, using the side's futures
            // handicap and offset and the code's tick size.
            FutureHandicap hanicap = entrustBS == EntrustBS.EntrustBuy ? commonParam.FutuBuyHandicap : commonParam.FutuSellHandicap;
            double entrustPrice;
            entrustPrice = QuoteHelper.GetFutuHandicapPrice(snap, hanicap, entrustBS, OffsetType.Open, priceOffset, entrustCode.TickSize);
            QuoteHelper.CorrectPrice(snap, ref entrustPrice);

            string exchangeType = entrustCode.MarketType;


            /*
             * 最大同笔下单量限制, 拆分下单
             */
            int tmpOrderMaxAmount;
            int totalEntrust = 0;
            int remainAmount = entrustAmount;

            // Splits the amount into slices of at most OneMaxAmount; a value of 0 or less means
            // one order for the whole amount. For example, 25 lots with a maximum of 10 go out as
            // 10, 10 and 5.
            while (remainAmount > 0)
            {
                //计算下单量
                tmpOrderMaxAmount = HoldHedgingParam.OneMaxAmount <= 0 ? remainAmount : Math.Min(remainAmount, HoldHedgingParam.OneMaxAmount);

                var response = DoFutuEntrust(entrustCode.SubjectCode, exchangeType, entrustBS, entrustOC, entrustPrice, tmpOrderMaxAmount);
                // Stops at the first rejected slice. Slices already accepted stay recorded and are
                // counted in totalEntrust.
                if (response.HasError)
                {
                    DoLog($"对冲委托({entrustCode.SubjectCode},交易方向:{entrustBS.GetDescription()},交易方向:{entrustOC.GetDescription()},{tmpOrderMaxAmount})失败," + response.ErrorInfo, HSUCF.Log.HSLogLevel.Error);
                    break;
                }
                else
                {
                    DoLog($"对冲委托({entrustCode.SubjectCode},交易方向:{entrustBS.GetDescription()},交易方向:{entrustOC.GetDescription()},{tmpOrderMaxAmount})成功", HSUCF.Log.HSLogLevel.Standard);
                }
                // totalEntrust counts only accepted slices, and the loop stops once the remainder
                // reaches zero.
                totalEntrust += tmpOrderMaxAmount;
                remainAmount = entrustAmount - totalEntrust;

                //添加委托信息
                ORHedgingEntrustInfo info = new ORHedgingEntrustInfo()
                {
                    EntrustCode = entrustCode.SubjectCode,
                    ExchangeType = exchangeType,
                    FrontId = response.FrontId,
                    SessionId = response.SessionId,
                    OrderRef = response.OrderRef,
                    EntrustAmount = tmpOrderMaxAmount,
                    EntrustStatus = response.EntrustStatus,
                    EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                    EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                    LastWithDrawTime = Environment.TickCount,
                    EntrustPrice = entrustPrice,
                    BSDirection = entrustBS,
                    OCDirection = entrustOC,
                    PriceTick = entrustCode.TickSize,
                    AccountType = OptionGroupAccountType.Futu
                };
                // Each accepted slice is tracked separately, so it can be withdrawn and
                // re-entrusted on its own.
                EntrustInfos.Add(info);
            }

            // Freezes the accepted total on the code's row, creating the row on the UI thread if
            // needed, even when a later slice failed.
            if (totalEntrust > 0)
            {
                //添加冻结
                var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == entrustCode.SubjectCode).FirstOrDefault();
                if (underlyingCode == null)
                {
                    underlyingCode = new ORHedgingUnderlyingCode();
                    underlyingCode.SubjectCode = entrustCode.SubjectCode;
                    underlyingCode.UnderlyingCode = entrustCode;
                    underlyingCode.OptionClass = OptionClassInfo;
                    Application.Current.Dispatcher.Invoke(new Action(() => UnderlyingCodeInfos.Add(underlyingCode)));
                }
                underlyingCode.FrozenHold(entrustBS, entrustOC, totalEntrust);
            }
            // True only if every slice was accepted. ExposureEntrust stops the operator otherwise.
            return entrustAmount == totalEntrust;
        }

        /// <summary>
        /// 股票对冲委托
        /// </summary>
        /// <param name="entrustCode"></param>
        /// <param name="entrustAmount"></param>
        /// <param name="entrustBS"></param>
        /// <param name="entrustOC"></param>
        /// <returns></returns>
        public bool DoStockEntrust(ORSubjectCode entrustCode, int entrustAmount, EntrustBS entrustBS, FuturesDirection entrustOC)
        {

            // The stock path uses the code as given, without upper-casing it. The tick comes from
            // the market, not from the code.
            var quoteCode = QuoteHelper.GetQuoteCode(entrustCode.SubjectCode); //取得行情代码
            if (quoteCode == null)
            {
                DoLog($"对冲委托({entrustCode.SubjectCode})失败, 无法获取行情代码", HSLogLevel.Error);
                return false;
            }
            var snap = QuoteHelper.GetSnapshot(entrustCode.SubjectCode, quoteCode.MarketCode); //取得快照
            if (snap == null)
            {
                DoLog($"对冲委托({entrustCode.SubjectCode})失败, 无法获取行情快照", HSLogLevel.Error);
                return false;
            }

            //计算委托价格
            int priceOffset = entrustBS == EntrustBS.EntrustBuy ? commonParam.StockBuyPriceOffset : commonParam.StockSellPriceOffset;
            Handicap hanicap = entrustBS == EntrustBS.EntrustBuy ? commonParam.StockBuyHandicap : commonParam.StockSellHandicap;
            // The market tick is also stored as PriceTick on each slice, so re-entrusts price with
            // the same tick.
            var tickPrice = QuoteHelper.GetPriceTick(quoteCode.MarketCode);
            double entrustPrice = QuoteHelper.GetHandicapPrice(snap, hanicap, entrustBS, OffsetType.Open, priceOffset, tickPrice);

            QuoteHelper.CorrectPrice(snap, ref entrustPrice);


            /*
            * 最大同笔下单量限制, 拆分下单
            */
            int tmpOrderMaxAmount;
            int totalEntrust = 0;
            int remainAmount = entrustAmount;

            while (remainAmount > 0)
            {
                //计算下单量
                tmpOrderMaxAmount = HoldHedgingParam.OneMaxAmount <= 0 ? remainAmount : Math.Min(remainAmount, HoldHedgingParam.OneMaxAmount);


                // Slices follow the same OneMaxAmount rule as futures. Neither the amount nor the
                // slice size is rounded here, so callers pass whole 100-share lots.
                var response = DoStockEntrust(entrustCode.SubjectCode, quoteCode.MarketCode, entrustBS, entrustPrice, tmpOrderMaxAmount);
                if (response.HasError)
                {
                    DoLog($"对冲委托({entrustCode.SubjectCode},处理暴露量:{entrustAmount})失败," + response.ErrorInfo, HSUCF.Log.HSLogLevel.Error);
                    break;
                }
                else
                {
                    DoLog($"对冲委托({entrustCode.SubjectCode},交易方向:{entrustBS.GetDescription()},{tmpOrderMaxAmount})成功", HSUCF.Log.HSLogLevel.Standard);
                }
                totalEntrust += tmpOrderMaxAmount;
                remainAmount = entrustAmount - totalEntrust;

                //添加委托信息
                ORHedgingEntrustInfo info = new ORHedgingEntrustInfo()
                {
                    EntrustNo = response.EntrustNo.ToString(),
                    EntrustCode = entrustCode.SubjectCode,
                    ExchangeType = entrustCode.MarketType,
                    EntrustAmount = tmpOrderMaxAmount,
                    EntrustStatus = EntrustStatus.Deleted,
                    EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                    EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                    LastWithDrawTime = Environment.TickCount,
                    EntrustPrice = entrustPrice,
                    BSDirection = entrustBS,
                    OCDirection = entrustOC,
                    PriceTick = tickPrice,
                    AccountType = OptionGroupAccountType.Stock
                };
                EntrustInfos.Add(info);
            }

            if (totalEntrust > 0)
            {
                //添加冻结
                var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == entrustCode.SubjectCode).FirstOrDefault();
                if (underlyingCode == null)
                {
                    underlyingCode = new ORHedgingUnderlyingCode();
                    underlyingCode.SubjectCode = entrustCode.SubjectCode;
                    underlyingCode.UnderlyingCode = entrustCode;
                    underlyingCode.OptionClass = OptionClassInfo;
                    Application.Current.Dispatcher.Invoke(new Action(() => UnderlyingCodeInfos.Add(underlyingCode)));
                }
                underlyingCode.FrozenHold(entrustBS, entrustOC, totalEntrust);
            }
            // Like the futures version, this is true only if the full amount was accepted.
            return entrustAmount == totalEntrust;
        }



        /// <summary>
        /// 计算当前代码的委托量，减去批量手数后的剩余量
        /// </summary>
        /// <param name="marketType"></param>
        /// <param name="entrustAmount"></param>
        /// <returns></returns>
        public int CheckEntrustValidAmount(string marketType, int entrustAmount)
        {
            // Rounds the amount down to the lot size of the market. Unknown market types, a null
            // market or a zero amount give 0, which means nothing is traded.
            int amount = 0;
            //在设置批量下单生效后,设置下单量为批量手数的倍数
            if (marketType == null || entrustAmount == 0)
                return 0;

            switch (marketType)
            {
                case EXD_EXCHANGETYPE.CODE_MARKET_CZCE:
                case EXD_EXCHANGETYPE.CODE_MARKET_DCE:
                case EXD_EXCHANGETYPE.CODE_MARKET_CFFE:
                case EXD_EXCHANGETYPE.CODE_MARKET_SHFE:
                    // Futures trade in single lots, so the amount passes through unchanged.
                    amount = entrustAmount / 1 * 1;
                    break;
                case EXD_EXCHANGETYPE.SSE50ETF:
                case EXD_EXCHANGETYPE.SSE300ETF:
                    // ETF amounts are rounded down to whole 100-share lots, for example 250
                    // becomes 200 and 99 becomes 0.
                    amount = entrustAmount / 100 * 100;
                    break;
            }
            return amount;
        }


        /// <summary>
        /// 拆分并委托交易，可能会涉及到平仓操作
        /// </summary>
        /// <param name="amount"></param>
        private void ExposureEntrust(int amount, EntrustBS bsDirection)
        {
            // Turns the absolute exposure into a tradeable amount, then decides between a stock
            // order and futures close/open orders for the selected hedging code.
            amount = CheckEntrustValidAmount(HoldHedgingParam.SelectHedgingCode.MarketType, amount);

            if (HoldHedgingParam.SelectHedgingCode == null)
                return;

            bool entrustState = false;
            FuturesDirection ocDirection = FuturesDirection.Open;

            // ETF hedging buys to open and sells to close. Amounts below one lot are dropped
            // without stopping the operator.
            if (HoldHedgingParam.SelectHedgingCode.MarketType == EXD_EXCHANGETYPE.SSE50ETF || HoldHedgingParam.SelectHedgingCode.MarketType == EXD_EXCHANGETYPE.SSE300ETF)
            {
                //ETF类
                //过滤最小量
                if (amount < 100)
                    return;
                ocDirection = bsDirection == EntrustBS.EntrustBuy ? FuturesDirection.Open : FuturesDirection.Close;

                entrustState = DoStockEntrust(HoldHedgingParam.SelectHedgingCode, amount, bsDirection, ocDirection);
            }
            else
            {

                int closeLong = 0;
                //优先平仓
                if (HoldHedgingParam.IsFirstClose)
                {
                    // Closing reduces the opposite side, so a buy closes short (sell-side)
                    // holdings and a sell closes long holdings.
                    EntrustBS bsClose = bsDirection == EntrustBS.EntrustBuy ? EntrustBS.EntrustSell : EntrustBS.EntrustBuy;
                    closeLong = GetMaxHold(HoldHedgingParam.SelectHedgingCode.SubjectCode, bsClose);
                    if (closeLong > 0)
                    {
                        // For example, buying 5 lots with 3 short lots held closes 3 and opens 2.
                        // The open is sent only if the close succeeded.
                        if (closeLong >= amount)
                        {
                            //平仓量足够
                            entrustState = DoFutuEntrust(HoldHedgingParam.SelectHedgingCode, amount, bsDirection, FuturesDirection.Close);
                        }
                        else
                        {
                            //优先平仓
                            entrustState = DoFutuEntrust(HoldHedgingParam.SelectHedgingCode, closeLong, bsDirection, FuturesDirection.Close);
                            if (entrustState)
                                entrustState = DoFutuEntrust(HoldHedgingParam.SelectHedgingCode, amount - closeLong, bsDirection, ocDirection);
                        }
                    }
                    else
                    {
                        //开仓
                        entrustState = DoFutuEntrust(HoldHedgingParam.SelectHedgingCode, amount, bsDirection, ocDirection);
                    }
                }
                else
                {
                    //开仓
                    entrustState = DoFutuEntrust(HoldHedgingParam.SelectHedgingCode, amount, bsDirection, ocDirection);
                }
            }
            // A failed or partial submission on any path stops automatic hedging. An ETF amount
            // below one lot returns earlier and does not count as a failure.
            if (!entrustState)
            {
                DoStop();
            }

        }


        /// <summary>
        /// 处理自动重新委托的情况
        /// </summary>
        private void DealWithDraw()
        {
            //是否在交易时间内
            if (!this.OptionClassInfo.IsTradeTime(DateTime.Now))
                return;

            //处理未成交的
            var queryEntrust = EntrustInfos.Where(p => p.CanWithDraw()).ToList();
            // Only orders that can still be withdrawn are considered, and this happens only inside
            // the option class's trading time.
            foreach (var entrust in queryEntrust)
            {
                int tickCount = Environment.TickCount;
                bool withDrawResult = false;
                if (entrust.AccountType == OptionGroupAccountType.Futu)
                {
                    // An order is withdrawn once TickCount has moved past its LastWithDrawTime by
                    // the configured re-entrust time in milliseconds, for futures and stock
                    // separately.
                    if (entrust.CanWithDraw() && tickCount - entrust.LastWithDrawTime >= commonParam.FutuReEntrustTime)
                        withDrawResult = DoFutuWithDraw(entrust);
                }
                else
                {
                    if (entrust.CanWithDraw() && tickCount - entrust.LastWithDrawTime >= commonParam.StockReEntrustTime)
                        withDrawResult = DoStockWithDraw(entrust);
                }
                // A successful withdraw only marks the order. The resubmission happens when the
                // cancelled status arrives through DealFutuEntrust or DealStockEntrust.
                if (withDrawResult)
                {
                    entrust.AutoReEntrust = true;   //允许重委
                }
            }
        }



        /// <summary>
        /// Returns the held amount on the requested side for the code, or 0 when no row exists.
        /// </summary>
        private int GetMaxHold(string strCode, EntrustBS bsCode)
        {
            var underyingHold = UnderlyingCodeInfos.Where(p => p.SubjectCode == strCode).FirstOrDefault();
            if (underyingHold == null)
                return 0;
            else
            {
                if (bsCode == EntrustBS.EntrustBuy)
                    return underyingHold.BuyHoldAmount;
                else
                    return underyingHold.SellHoldAmount;
            }
        }


        /// <summary>
        /// 判断是否已经存在
        /// </summary>
        /// <returns></returns>
        private bool NoEntrusting()
        {
            // True when no tracked order is still unfinished, including when the list is empty.
            // The exposure checks use it so that new orders wait until earlier ones are done.
            return EntrustInfos.FirstOrDefault(p => !p.IsFinshed()) == null;
        }

        /// <summary>
        /// 获取对冲标的的实际持仓
        /// </summary>
        /// <returns></returns>
        private int GetUnderlyingHold()
        {
            // Sums the net holding of every underlying row, converted into units of the selected
            // hedging code. It returns 0 when no hedging code is selected.
            int amount = 0;
            if (HoldHedgingParam.SelectHedgingCode == null)
                return amount;
            foreach (var underlyingHold in UnderlyingCodeInfos)
            {
                //授证, 单价, 作价单位
                int tmpAmount = 0;
                // The row's holdLocker is held while the three amounts are read, so they are taken
                // together.
                lock (underlyingHold.holdLocker)
                {
                    // Net hold is long minus short plus the in-transit amount. For example, 4
                    // long, 1 short and 0 in transit give 3.
                    tmpAmount = underlyingHold.BuyHoldAmount - underlyingHold.SellHoldAmount + underlyingHold.TransitAmount;
                }
                if ("50ETF" != underlyingHold.UnderlyingCode.MarketType && "300ETF" != underlyingHold.UnderlyingCode.MarketType)
                {
                    // Non-ETF rows are scaled by their money multiplier and then divided by the
                    // hedging code's. For example, 3 lots at 300 give 900, which is 3 lots at 300
                    // or, by integer division that truncates, 4 lots at 200.
                    tmpAmount = tmpAmount * underlyingHold.UnderlyingCode.MoneyMultiplier;
                }
                if ("50ETF" != HoldHedgingParam.SelectHedgingCode.MarketType && "300ETF" != HoldHedgingParam.SelectHedgingCode.MarketType)
                {
                    tmpAmount = tmpAmount / HoldHedgingParam.SelectHedgingCode.MoneyMultiplier;
                }

                amount = amount + tmpAmount;
            }
            return amount;
        }

        /// <summary>
        /// 标的持仓冻结信息处理
        /// </summary>
        private void UpdateHedgingHold(string strCode, EntrustBS eBs, FuturesDirection eOc, int tradeAmount, int newAmount)
        {
            // Passes fills and the new remaining amount to the code's row. Codes without a row are
            // ignored.
            var underlyingYHold = UnderlyingCodeInfos.Where(p => p.SubjectCode == strCode).FirstOrDefault();
            underlyingYHold?.UpdateHedgingHold(eBs, eOc, tradeAmount, newAmount);
        }


        /// <summary>
        /// 检查是否允许进行判断交易条件
        /// </summary>
        public void DoChecktQuoteTrigger()
        {
        
                // Trade-mode trigger raised when the option class notifies a new hedging amount.
                // It only queues a check (id 5) while running in trade mode.
                if (IsStart && HoldHedgingParam.HedgingMode == OptionHedgingMode.TradeMode)
                {
                    //自动处理消息
                    EventQueue.AddEvent(5, null, AutoHedgingExecute);
                }
        }


        /// <summary>
        /// 对拷委托触发检测
        /// </summary>
        private void AutoHedgingExecute(OEventItem item)
        {
            // The conditions are re-checked on the queue, because the mode or IsStart may have
            // changed after the event was queued.
            if (IsStart && HoldHedgingParam.HedgingMode == OptionHedgingMode.TradeMode)
            {
                // Nothing new is ordered while any earlier order is unfinished.
                if (NoEntrusting())
                {
                    // 持仓变动
                    int optionHold = -1 * OptionClassInfo.GetHedgingAmount();
                    //加上对冲套保持仓
                    int undelyingHold = GetUnderlyingHold();
                    // Exposure is the negated option hedging amount plus the underlying hold. For
                    // example, a hedging amount of 30 and an underlying hold of 10 give -20,
                    // meaning buy 20.
                    OptionClassInfo.ExposureAmount = optionHold + undelyingHold;

                    if (OptionClassInfo.ExposureAmount == 0)
                        return;
                    // Positive exposure is sold down and negative exposure is bought up.
                    EntrustBS bsDirection = OptionClassInfo.ExposureAmount > 0 ? EntrustBS.EntrustSell : EntrustBS.EntrustBuy;
                    // In trade mode, orders are placed only when the absolute exposure reaches
                    // BandWidth. Smaller exposures are left alone.
                    int amount = Math.Abs(OptionClassInfo.ExposureAmount);
                    //检查超过限额
                    if (amount >= HoldHedgingParam.BandWidth)
                    {
                        DoLog($"期货对冲时点检测操作员:{OptionClass}开始处理暴露量,期权持仓:{optionHold}, " +
                         $"对冲持仓:{undelyingHold},对冲带:{HoldHedgingParam.BandWidth}," +
                         $"交易方向:{bsDirection.GetDescription()},处理暴露量:{amount}", HSLogLevel.Standard);
                        ExposureEntrust(amount, bsDirection);
                    }
                }
            }
        }


        /// <summary>
        /// 对冲时间检查
        /// </summary>
        private void HedgingExposureCheck(OEventItem e)
        {
            // The periodic id-6 handler calls both checks, and each one acts only in its own
            // hedging mode.
            DoChecktQuoteTrigger();
            AutoHedgingCheckExecute();//定时检查
        }

        /// <summary>
        /// 对拷委托定时检测
        /// </summary>
        private void AutoHedgingCheckExecute()
        {

            // Timing-mode check. Unlike trade mode, it hedges any non-zero exposure without
            // applying the band.
            if (IsStart && HoldHedgingParam.HedgingMode == OptionHedgingMode.TimingMode)
            {
                if (NoEntrusting())
                {
                    // 持仓变动
                    int optionHold = -1 * OptionClassInfo.GetHedgingAmount();
                    //加上对冲套保持仓
                    int undelyingHold = GetUnderlyingHold();
                    OptionClassInfo.ExposureAmount = optionHold + undelyingHold;

                    if (OptionClassInfo.ExposureAmount == 0)
                        return;

                    EntrustBS bsDirection = OptionClassInfo.ExposureAmount > 0 ? EntrustBS.EntrustSell : EntrustBS.EntrustBuy;
                    int amount = Math.Abs(OptionClassInfo.ExposureAmount);

                    //只有头寸全部交易完毕时, 才可以处理新的暴露
                    DoLog($"期货对冲时点检测操作员:{OptionClass}开始处理暴露量,期权持仓:{optionHold}, 对冲持仓:{undelyingHold},交易方向:{bsDirection.GetDescription()},处理暴露量:{amount}", HSLogLevel.Standard);
                    // ExposureEntrust may still drop the amount if lot rounding reduces it to
                    // nothing.
                    ExposureEntrust(amount, bsDirection);
                }
            }
        }


        /// <summary>
        /// 时间处理事件
        /// </summary>
        /// <param name="e"></param>
        private void CheckTrandTime(OEventItem e)
        {
            // Runs every second while started, to withdraw orders that have waited past the
            // re-entrust time.
            DealWithDraw();          // 检查超时的委托
        }

        /// <summary>
        /// 退出交易时间检查
        /// </summary>
        /// <param name="e"></param>
        private void TimeTradeExited(OEventItem e)
        {
            // Handler queued by DoStop for id 4, which runs one more withdraw pass.
            DealWithDraw();
        }


        /// <summary>
        /// 退出对冲时间检查
        /// </summary>
        /// <param name="e"></param>
        private void HedgingExposureExited(OEventItem e)
        {
            // Handler queued by DoStop for id 6. AutoHedgingCheckExecute tests IsStart, which
            // DoStop sets to false right after queueing.
            AutoHedgingCheckExecute();
        }



        /// <summary>
        /// 手动交易处理
        /// </summary>
        /// <param name="obj"></param>
        private void ManualEntrustExecute(OEventItem obj)
        {
            // Reads the ticket state at execution time, not at the time of the click.
            EntrustBS bsDirection = IsBuy ? EntrustBS.EntrustBuy : EntrustBS.EntrustSell;
            FuturesDirection ocDirection = IsOpen ? FuturesDirection.Open : FuturesDirection.Close;
            string exchangeType;
            // ETF codes are routed to the stock account, using the market code from the quote as
            // the exchange type.
            if (SelectEntrustCode.MarketType == EXD_EXCHANGETYPE.SSE50ETF || SelectEntrustCode.MarketType == EXD_EXCHANGETYPE.SSE300ETF)
            {
                //获取行情快照
                var quoteCode = QuoteHelper.GetQuoteCode(SelectEntrustCode.SubjectCode); //取得行情代码
                if (quoteCode == null)
                {
                    DoLog($"对冲委托({SelectEntrustCode.SubjectCode})失败, 无法获取行情代码", HSLogLevel.Error);
                    IsBusing = false;
                    return;
                }
                exchangeType = quoteCode.MarketCode;
                var response = DoStockEntrust(SelectEntrustCode.SubjectCode, exchangeType, bsDirection, EntrustPrice, EntrustAmount);
                if (response.HasError)
                {
                    DoLog($"对冲委托({SelectEntrustCode.SubjectCode})失败," + response.ErrorInfo, HSUCF.Log.HSLogLevel.Error);
                }
                else
                {
                    // For stock the open/close direction follows the side, buy opens and sell
                    // closes, whatever IsOpen says, matching OpenCloseEnabled being off for ETF
                    // codes.
                    ocDirection = IsBuy ? FuturesDirection.Open : FuturesDirection.Close;
                    ORHedgingEntrustInfo info = new ORHedgingEntrustInfo()
                    {
                        EntrustNo = response.EntrustNo.ToString(),
                        EntrustCode = SelectEntrustCode.SubjectCode,
                        ExchangeType = SelectEntrustCode.MarketType,
                        EntrustAmount = EntrustAmount,
                        EntrustStatus = EntrustStatus.Deleted,
                        EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                        EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                        LastWithDrawTime = Environment.TickCount,
                        EntrustPrice = EntrustPrice,
                        BSDirection = bsDirection,
                        OCDirection = ocDirection,
                        PriceTick = SelectEntrustCode.TickSize,
                        AccountType = OptionGroupAccountType.Stock
                    };
                    // Manual orders are tracked and frozen like automatic ones, so NoEntrusting
                    // holds back automatic hedging until they finish and DealWithDraw can withdraw
                    // them.
                    EntrustInfos.Add(info);
                    var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == SelectEntrustCode.SubjectCode).FirstOrDefault();
                    if (underlyingCode == null)
                    {
                        underlyingCode = new ORHedgingUnderlyingCode();
                        underlyingCode.SubjectCode = SelectEntrustCode.SubjectCode;
                        underlyingCode.UnderlyingCode = SelectEntrustCode;
                        underlyingCode.OptionClass = OptionClassInfo;
                        Application.Current.Dispatcher.Invoke(new Action(() => UnderlyingCodeInfos.Add(underlyingCode)));
                    }
                    underlyingCode.FrozenHold(bsDirection, ocDirection, EntrustAmount);
                    DoLog($"对冲委托({SelectEntrustCode.SubjectCode})成功", HSUCF.Log.HSLogLevel.Standard);
                }
            }
            else
            {
                // Futures orders use the code's market type as the exchange type and the user's
                // open/close choice.
                exchangeType = SelectEntrustCode.MarketType;
                var response = DoFutuEntrust(SelectEntrustCode.SubjectCode, exchangeType, bsDirection, ocDirection, EntrustPrice, EntrustAmount);
                if (response.HasError)
                {
                    DoLog($"对冲委托({SelectEntrustCode.SubjectCode})失败," + response.ErrorInfo, HSUCF.Log.HSLogLevel.Error);
                }
                else
                {
                    ORHedgingEntrustInfo info = new ORHedgingEntrustInfo()
                    {
                        EntrustCode = SelectEntrustCode.SubjectCode,
                        ExchangeType = exchangeType,
                        FrontId = response.FrontId,
                        SessionId = response.SessionId,
                        OrderRef = response.OrderRef,
                        EntrustAmount = EntrustAmount,
                        EntrustStatus = response.EntrustStatus,
                        EntrustDate = Int32.Parse(DateTime.Now.ToString("yyyyMMdd")),
                        EntrustTime = Int32.Parse(DateTime.Now.ToString("HHmmss")),
                        LastWithDrawTime = Environment.TickCount,
                        EntrustPrice = EntrustPrice,
                        BSDirection = bsDirection,
                        OCDirection = ocDirection,
                        PriceTick = SelectEntrustCode.TickSize,
                        AccountType = OptionGroupAccountType.Futu
                    };
                    EntrustInfos.Add(info);
                    var underlyingCode = UnderlyingCodeInfos.Where(p => p.SubjectCode == SelectEntrustCode.SubjectCode).FirstOrDefault();
                    if (underlyingCode == null)
                    {
                        underlyingCode = new ORHedgingUnderlyingCode();
                        underlyingCode.SubjectCode = SelectEntrustCode.SubjectCode;
                        underlyingCode.UnderlyingCode = SelectEntrustCode;
                        underlyingCode.OptionClass = OptionClassInfo;
                        Application.Current.Dispatcher.Invoke(new Action(() => UnderlyingCodeInfos.Add(underlyingCode)));
                    }
                    underlyingCode.FrozenHold(bsDirection, ocDirection, EntrustAmount);
                    DoLog($"对冲委托({SelectEntrustCode.SubjectCode})成功", HSUCF.Log.HSLogLevel.Standard);
                }
            }
            //重新开启自动交易
            IsBusing = false;
        }

        #endregion
    }
}
