/*
 * Maintains a live option-position risk table for one selected account and keeps its displayed
 * tree in step with hold queries and quote pushes. Each hold is merged into one model per
 * contract, keyed "ExchangeType_EntrustCode" in mRiskUnitOptionMap. Quote pushes for held
 * contracts recompute that model's Greeks, and pushes for any other code are cached in mHoldsMap
 * to supply underlying prices. A 3-second timer reruns FindHolds on the UI thread, which rebuilds
 * a total → underlying → month → contract tree. That tree is merged by HoldKey into the single
 * root object already shown in AllRiskMonitors, so bound rows are updated in place rather than
 * replaced.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.RiskMonitor.Model;
using Prironor.Plugin.RiskMonitor.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.RiskMonitor.ViewModel
{
    /// <summary>
    /// 持仓风控主窗口
    /// </summary>
    public class RiskMonitorWinVm : System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 属性值变化通知事件
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Kept only to become the owner of the parameter dialog; when it is null the application
        /// main window is used instead.
        /// </summary>
        private HsWindow mParentWindow;
        /// <summary>
        /// 实时行情订阅客户端
        /// </summary>
        private QuoteSubscriber mQuoteSubscriber;

        /// <summary>
        /// 绑定值 选中用户
        /// </summary>
        public UserBase BindUserBase
        {
            // Returns the account whose holds FindHolds loads; while it is null no holds are
            // loaded or refreshed.
            get => _BindUserBase;
            set
            {
                // Unlike the other setters there is no equality check, so assigning the same user
                // still raises a change notification.
                _BindUserBase = value;
                NotifyPropertyChanged("BindUserBase");
            }
        }
        /// <summary>
        /// Selected account; RspQryHoldNotifyDo compares its AccountID with each pushed hold's
        /// FundAccount.
        /// </summary>
        private UserBase _BindUserBase;
        /// <summary>
        /// 绑定值 用户信息列表（未选中）
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get => _BindUserBases;
            set
            {
                // The reference comparison means only replacing the whole collection notifies;
                // adding or clearing items relies on the collection's own events.
                if (_BindUserBases != value) { _BindUserBases = value; NotifyPropertyChanged("BindUserBases"); }
            }
        }
        /// <summary>
        /// Set to null by GetUserInfo when GetOprUsers returns a value, which leaves the account
        /// list empty in the view.
        /// </summary>
        private ObservableCollection<UserBase> _BindUserBases;

        /// <summary>
        /// 绑定值 UI备份展示合约组列表 全部合约
        /// </summary>
        public ObservableCollection<OptionRiskMonitorModel> AllRiskMonitors
        {
            // Holds at most one item, the "SUM" root, which stays the same object for the life of
            // the view model once it is added.
            get => _AllRiskMonitors;
            set { if (_AllRiskMonitors != value) { _AllRiskMonitors = value; NotifyPropertyChanged("AllRiskMonitors"); } }
        }
        /// <summary>
        /// Backing list of the displayed tree; ShowVisibleUnit adds its root the first time it runs
        /// and afterwards only merges into it.
        /// </summary>
        private ObservableCollection<OptionRiskMonitorModel> _AllRiskMonitors;
        /// <summary>
        /// 绑定值 UI标的项列表
        /// </summary>
        public ObservableCollection<DisplayItem> ClassifyTypes
        {
            // Filled once in Init with a single option-underlying entry.
            get => _ClassifyTypes;
            set
            {
                if (_ClassifyTypes != value)
                {
                    _ClassifyTypes = value; NotifyPropertyChanged("ClassifyTypes");
                }
            }
        }
        /// <summary>
        /// List of classification choices shown by the UI.
        /// </summary>
        private ObservableCollection<DisplayItem> _ClassifyTypes;
        /// <summary>
        /// 绑定值 UI选中标的项
        /// </summary>
        public DisplayItem SelectedClassifyType
        {
            // Set to the first classification entry in Init.
            get => _SelectedClassifyType;
            set
            {
                if (_SelectedClassifyType != value)
                {
                    _SelectedClassifyType = value; NotifyPropertyChanged("SelectedClassifyType");
                }
            }
        }
        /// <summary>
        /// Currently chosen classification.
        /// </summary>
        private DisplayItem _SelectedClassifyType;
        /// <summary>
        /// 绑定值 UI选中的汇总组
        /// </summary>
        public OptionRiskMonitorModel SummaryRiskMonitorSelected
        {
            // Row selected by the user in the summary tree.
            get => _SummaryRiskMonitorSelected;
            set
            {
                if (_SummaryRiskMonitorSelected != value)
                {
                    _SummaryRiskMonitorSelected = value; NotifyPropertyChanged("SummaryRiskMonitorSelected");
                }
            }
        }
        /// <summary>
        /// Not read by the logic in this class.
        /// </summary>
        private OptionRiskMonitorModel _SummaryRiskMonitorSelected;

        // 数据

        /// <summary>
        /// 本次计算的风控汇总对象
        /// <para>key: </para>
        /// HoldKey
        /// </summary>
        private ConcurrentDictionary<string, OptionRiskMonitorModel> mHoldCode_HoldsByCodeType;
        /// <summary>
        /// 风控展示列表
        /// <para>key: </para>
        /// HoldKey
        /// </summary>
        private ConcurrentDictionary<string, OptionRiskMonitorModel> mHoldByCodeExchange_RiskUnitOptionMap;
        /// <summary>
        /// 标的最新行情快照
        /// <para>key: </para>
        /// ExchangeType + "_" + Code
        /// </summary>
        private ConcurrentDictionary<string, RspQryHQSnapshot> mHoldsMap;
        /// <summary>
        /// 核心模型 持仓风控对象
        /// <para>key: </para>
        /// hold.ExchangeType + "_" + hold.EntrustCode
        /// </summary>
        private ConcurrentDictionary<string, OptionRiskMonitorModel> mRiskUnitOptionMap;


        /// <summary>
        /// 计时器
        /// </summary>
        private Timer mTimer;
        /// <summary>
        /// 值是否存在计算行情订阅标识
        /// <para>key</para>
        /// 市场_标的_到期日
        /// </summary>
        private ConcurrentDictionary<string, string> mOptionTargetCodeMap;

        /// <summary>
        /// Callers pass the property name as a literal string, so renaming a property means
        /// changing the matching string too or the binding stops updating.
        /// </summary>
        private void NotifyPropertyChanged(string name)
        {
            // Copying the handler through ?. means nothing is raised, and no exception thrown,
            // when no view is bound.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="parent"></param>
        public RiskMonitorWinVm(HsWindow parent)
        {
            // Timer and subscription map are created before Init because Init starts the timer and
            // its first refresh already reaches OptionSubMonth.
            mTimer = new Timer();
            // Never cleared in this class, so each market/underlying/expiry combination is
            // subscribed at most once per view model.
            mOptionTargetCodeMap = new ConcurrentDictionary<string, string>();
            // Stored before Init, though it is only used later when the parameter dialog opens.
            mParentWindow = parent;
            Init();
        }
        public ICommand ChangeFundAccountCommand
        {
            // A new command object is created on every read of the property.
            get { return new RelayCommand(() => ReloadforFilter()); }
        }

        private void ReloadforFilter()
        {
            // Drops every per-contract model; the next FindHolds rebuilds them from fresh holds,
            // and the merge in UpdataUIMonitorModel then copies their values onto the rows already
            // on screen.
            mRiskUnitOptionMap.Clear();
        }
        /// <summary>
        /// 初始化方法
        /// </summary>
        private void Init()
        {
            // Collections must exist before GetUserInfo and FindHolds run further down in Init.
            BindUserBases = new ObservableCollection<UserBase>();
            ClassifyTypes = new ObservableCollection<DisplayItem>();

            // 目标项 期权标的
            ClassifyTypes.Add(new DisplayItem() { ValueInfo = TargetType.Option, DisplayName = "期权标的" });

            // Selects the only entry added above.
            SelectedClassifyType = ClassifyTypes.FirstOrDefault();
            AllRiskMonitors = new ObservableCollection<OptionRiskMonitorModel>();

            // Four maps are created before any event handler is attached so that early pushes do
            // not find them null.
            mHoldCode_HoldsByCodeType = new ConcurrentDictionary<string, OptionRiskMonitorModel>();
            mHoldByCodeExchange_RiskUnitOptionMap = new ConcurrentDictionary<string, OptionRiskMonitorModel>();
            mRiskUnitOptionMap = new ConcurrentDictionary<string, OptionRiskMonitorModel>();
            mHoldsMap = new ConcurrentDictionary<string, RspQryHQSnapshot>();

            // Pushed hold updates are merged into models immediately but only appear in the tree
            // on the next refresh.
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldNotifyDo;

            mQuoteSubscriber = new QuoteSubscriber() { Subscriber = "RiskMonitorUc" };
            // Removing before adding keeps PushReceive attached exactly once to this subscriber
            // instance.
            mQuoteSubscriber.QuotePushReceived -= PushReceive;
            mQuoteSubscriber.QuotePushReceived += PushReceive;

            // Monitor parameters are read from XML before the first refresh builds and alerts the
            // tree.
            MtObjectLocator.GetOrDefault<StaticModel>().LoadMonitorParamsFromXml();
            // Underlying subscriptions are requested before holds are loaded, so pushed underlying
            // prices can start filling mHoldsMap.
            IndexInit();
            // Picks BindUserBase, which FindHolds needs; without a user the first load does
            // nothing.
            GetUserInfo();
            // First synchronous load and display; later loads come from the timer.
            FindHolds();
            // The first timer refresh comes 3000 ms after start; Doloop later restarts the timer
            // after each refresh finishes.
            mTimer.Interval = 3000;
            mTimer.Elapsed += TimerDoEvent;

            mTimer.Start();
        }
        public ICommand MonitorConfigCmd
        {
            get { return new RelayCommand(() => MonitorConfigCmdAction()); }
        }

        private void MonitorConfigCmdAction()
        {
            // Shown modally, so this call blocks until the dialog is closed.
            var win = new MonitorParamConfigWin();
            win.Owner = this.mParentWindow ?? PBoxContext.MainWindow;
            win.ShowDialog();
        }

        /// <summary>
        /// 指标订阅
        /// </summary>
        private void IndexInit()
        {
            // ToList takes a snapshot of the underlying list so the subscriptions iterate a fixed
            // set.
            PublicDataService.GetInstance().Underlying.ToList().ForEach(a => SubscribeUnderlying(a));
        }

        /// <summary>
        /// 查询组装用户信息
        /// </summary>
        public void GetUserInfo()
        {
            // Clears the existing entries in place instead of replacing the collection, so
            // bindings keep the same instance.
            BindUserBases.Clear();
            // Accounts are listed only when GetOprUsers returns null; any other result leaves the
            // list null.
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                // Option accounts are added first, so they come before stock-only accounts in the
                // list.
                var userbases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Option);
                var userbases_stock = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Stock);

                foreach (var userbase in userbases)
                {
                    BindUserBases.Add(userbase);
                }
                // Stock and Option name one account kind (BusiSopt): an account is listed once.
                foreach (var userbase in userbases_stock.Except(userbases))
                {
                    BindUserBases.Add(userbase);
                }
                // Defaults to the first listed account, or null when both queries return nothing.
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                // BindUserBase keeps its previous value here.
                BindUserBases = null;
            }
        }

        /// <summary>
        /// 实时行情推送处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="o"></param>
        private void PushReceive(RspQryHQSnapshot a, bool o)
        {
            OptionRiskMonitorModel holdInfo;
            // Key format matches both mRiskUnitOptionMap ("ExchangeType_EntrustCode") and the
            // underlying lookup in UpdataIndexInHolds ("TargetMarketNo_TargetCode"); the field
            // values must use the same text for a match.
            var key = string.Format("{0}_{1}", a.ExchangeType, a.Code);
            // A push for a held contract updates that model in place; since displayed leaves are
            // usually these same objects, the change shows before the next refresh.
            if (mRiskUnitOptionMap.TryGetValue(key, out holdInfo))
            {
                UpdataIndexInHolds(ref holdInfo, a);
            }
            else
            {
                // Any other code, chiefly subscribed underlyings, is cached with its latest
                // snapshot overwriting the previous one; held contracts themselves are never
                // stored here.
                mHoldsMap[key] = a;
            }
        }

        /// <summary>
        /// 初始化持仓及持仓组等数据
        /// </summary>
        private void FindHolds()
        {
            // Without a selected account there is nothing to query, and the tree is left
            // untouched.
            if (BindUserBase == null)
            {
                return;
            }
            // Every hold of the account is passed through UpdatMonitorByHold, so both long and
            // short holds of one contract end up in one model.
            var holds = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
            foreach (var hold in holds)
            {
                OptionRiskMonitorModel model;
                UpdatMonitorByHold(hold, out model);
            }
            // Runs even when holds is empty, which leaves a root with zero totals and removes
            // every displayed child.
            ShowVisibleUnit();
        }

        /// <summary>
        /// 查询持仓消息回调处理
        /// </summary>
        /// <param name="a"></param>
        private void RspQryHoldNotifyDo(RspQryHold a)
        {
            // Ignores holds of other accounts; with no user selected, AccountID compares as null.
            if (a.FundAccount != BindUserBase?.AccountID) return;
            OptionRiskMonitorModel model;
            UpdatMonitorByHold(a, out model);
        }



        /// <summary>
        /// 根据持仓更新委托组
        /// </summary>
        /// <param name="hold"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool UpdatMonitorByHold(RspQryHold hold, out OptionRiskMonitorModel model)
        {
            // The key holds no direction, so the long ('1') and short ('2') holds of one contract
            // share one model.
            var riskKey = string.Format("{0}_{1}", hold.ExchangeType, hold.EntrustCode);
            if (mRiskUnitOptionMap.TryGetValue(riskKey, out model))
            {
                //已经有了
                UpdateByHold(model, hold);
                // Existing models are updated from the hold; the quote-driven Greeks are left as
                // they are until the next push.
                return true;
            }
            //新插入 
            model = new OptionRiskMonitorModel(hold);
            // A hold whose constructed model has no HoldKey is discarded; such a model could not
            // be placed in the keyed tree.
            if (model.HoldKey == null) return false;
            mRiskUnitOptionMap.TryAdd(riskKey, model);
            // Only newly added contracts subscribe to quotes, and only when a last snapshot is
            // available; without one the Greeks stay unset until a push arrives.
            var da = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
            if (da != null)
            {
                ClientService.GetInstance().ReqSubHq(mQuoteSubscriber, da);
                UpdataIndexInHolds(ref model, da);
            }
            return true;
        }

        /// <summary>
        /// 更新委托组委托记录
        /// </summary>
        /// <param name="model"></param>
        /// <param name="hold"></param>
        /// <returns></returns>
        public bool UpdateByHold(OptionRiskMonitorModel model, RspQryHold hold)
        {
            // '1' is treated as the long side and copied straight from this one hold; every other
            // value goes to the short-side branch.
            if (hold.EntrustBs == '1')
            {
                // 多头
                model.RBeginAmount = hold.BeginAmount;
                model.RCurrentAmount = hold.CurrentAmount;
                model.RHoldAmount = hold.HoldAmount;
                model.RFloatProfitLoss = hold.HoldIncomeFloat;
                model.RUsedMargin = hold.HoldMargin;
            }
            else
            {
                // Short side is recomputed from a fresh query of all account holds, summing every
                // '2' hold of the same exchange and code; this needs BindUserBase to be non-null.
                var datas = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID).Where(
                    (x) =>
                    {
                        return x.ExchangeType == hold.ExchangeType
                        && x.EntrustCode == hold.EntrustCode
                        && x.EntrustBs == '2';
                    });
                // Each Sum re-runs the deferred Where and so repeats the hold query.
                model.OBeginAmount = datas.Sum((n) => n.BeginAmount);
                model.OCurrentAmount = datas.Sum((n) => n.CurrentAmount);
                model.OHoldAmount = datas.Sum((n) => n.HoldAmount);
                model.OFloatProfitLoss = datas.Sum((n) => n.HoldIncomeFloat);
                model.OUsedMargin = datas.Sum((n) => n.HoldMargin);
            }
            // Net exposure is long minus short; e.g. RHoldAmount 5 and OHoldAmount 3 give
            // NetExposure 2, and equal amounts give 0, which hides the contract in
            // ShowVisibleUnit.
            model.BeginAmount = model.RBeginAmount + model.OBeginAmount;
            model.CurrentAmount = model.RCurrentAmount + model.OCurrentAmount;
            model.NetExposure = model.RHoldAmount - model.OHoldAmount;
            model.UsedMargin = model.RUsedMargin + model.OUsedMargin;
            model.TotalFloatProfitLoss = model.RFloatProfitLoss + model.OFloatProfitLoss;

            return true;
        }

        /// <summary>
        /// 添加最新行情指标值到持仓
        /// </summary>
        private void UpdataIndexInHolds(ref OptionRiskMonitorModel holdModel, RspQryHQSnapshot a)
        {
            // The underlying price comes from the cached underlying snapshot, not from the option
            // quote passed in; without one the price is 0 and both cash Greeks become 0.
            var key = string.Format("{0}_{1}", holdModel.TargetMarketNo, holdModel.TargetCode);
            RspQryHQSnapshot vvv;
            if (mHoldsMap.TryGetValue(key, out vvv))
            {
                holdModel.TargetLastPx = vvv.LastPx;
            }
            else
            {
                holdModel.TargetLastPx = 0;
            }
            holdModel.Delta = a.Delta;
            // Example: NetExposure 10, Delta 0.5, ContractUnit 10000 gives TotalDelta 50000; with
            // TargetLastPx 3.0, CashDelta is 150000.
            holdModel.TotalDelta = holdModel.NetExposure * a.Delta * a.ContractUnit;
            holdModel.CashDelta = holdModel.TotalDelta * holdModel.TargetLastPx;

            holdModel.Gamma = a.Gamma;
            holdModel.TotalGamma = holdModel.NetExposure * a.Gamma * a.ContractUnit;
            // P1 values scale the totals by 0.01; e.g. TotalGamma 120000 gives P1Gamma 1200, and
            // with price 3.0 CashGamma is 120000 × 9 = 1080000 and P1CashGamma 10800.
            holdModel.P1Gamma = holdModel.TotalGamma * 0.01;
            holdModel.CashGamma = holdModel.TotalGamma * holdModel.TargetLastPx * holdModel.TargetLastPx;
            holdModel.P1CashGamma = holdModel.CashGamma * 0.01;

            holdModel.TotalTheta = holdModel.NetExposure * a.Theta * a.ContractUnit;
            // Divides the total theta by RemainingDays taken from the model.
            holdModel.TdTheta = holdModel.TotalTheta / holdModel.RemainingDays;
            // TdTheta already counts the net contracts and the contract unit.
            holdModel.PositionTheta = holdModel.TdTheta;
            holdModel.TotalVega = holdModel.NetExposure * a.Vega * a.ContractUnit;
            // Scales total vega by 0.01, so TotalVega 2000 gives PositionVega 20.
            holdModel.PositionVega = holdModel.TotalVega * 0.01;
            holdModel.TotalRho = holdModel.NetExposure * a.Rho * a.ContractUnit;
        }

        /// <summary>
        /// 添加最新行情指标值到汇总持仓
        /// </summary>
        private void UpdataSHIndexInHolds(ref OptionRiskMonitorModel holdModel, RspQryHQSnapshot a)
        {
            // Recomputes only the price-dependent cash Greeks of a summary model, keeping its
            // totals.
            holdModel.TargetLastPx = a.LastPx;
            holdModel.CashDelta = holdModel.TotalDelta * holdModel.TargetLastPx;

            holdModel.CashGamma = holdModel.TotalGamma * holdModel.TargetLastPx * holdModel.TargetLastPx;
            holdModel.P1CashGamma = holdModel.CashGamma * 0.01;
        }

        /// <summary>
        /// 展示可见组
        /// </summary>
        private void ShowVisibleUnit()
        {
            // Index of the tree built in this pass; UpdataUIMonitorModel uses it to detect
            // displayed rows that disappeared.
            mHoldCode_HoldsByCodeType.Clear();
            //1.更新所有汇总持仓月对象
            var globalmodel = MtObjectLocator.GetOrDefault<StaticModel>().GetGlobalMonitorParams();
            // Flat contracts (NetExposure 0) stay in mRiskUnitOptionMap but are left out of every
            // total and the tree.
            var models = mRiskUnitOptionMap.Values.Where((x) => x.NetExposure != 0).ToList();
            var sumModel = new OptionRiskMonitorModel();
            // Root key "SUM" lets later refreshes match this root in both maps.
            sumModel.HoldKey = "SUM";
            sumModel.OptionName = "合计";
            sumModel.BeginAmount = models.Sum((a) => a.BeginAmount);
            sumModel.CurrentAmount = models.Sum((a) => a.CurrentAmount);
            sumModel.RHoldAmount = models.Sum((a) => a.RHoldAmount);
            sumModel.OHoldAmount = models.Sum((a) => a.OHoldAmount);
            // Net exposure is derived from the summed long and short amounts rather than summed
            // per contract.
            sumModel.NetExposure = sumModel.RHoldAmount - sumModel.OHoldAmount;
            sumModel.UsedMargin = models.Sum((a) => a.UsedMargin);
            sumModel.TotalFloatProfitLoss = models.Sum((a) => a.TotalFloatProfitLoss);
            sumModel.TodayFloatProfitLoss = models.Sum((a) => a.TodayFloatProfitLoss);
            sumModel.Delta = models.Sum((a) => a.Delta);
            sumModel.CashDelta = models.Sum((a) => a.CashDelta);
            sumModel.TotalDelta = models.Sum((a) => a.TotalDelta);
            sumModel.Gamma = models.Sum((a) => a.Gamma);
            sumModel.TotalGamma = models.Sum((a) => a.TotalGamma);
            sumModel.P1Gamma = models.Sum((a) => a.P1Gamma);
            sumModel.Gamma = models.Sum((a) => a.Gamma);
            sumModel.CashGamma = models.Sum((a) => a.CashGamma);
            sumModel.P1CashGamma = models.Sum((a) => a.P1CashGamma);
            sumModel.TotalTheta = models.Sum((a) => a.TotalTheta);
            sumModel.TdTheta = models.Sum((a) => a.TdTheta);
            sumModel.PositionTheta = models.Sum((a) => a.PositionTheta);
            sumModel.TotalRho = models.Sum((a) => a.TotalRho);
            sumModel.TotalVega = models.Sum((a) => a.TotalVega);
            sumModel.PositionVega = models.Sum((a) => a.PositionVega);
            // Alert state is evaluated after all sums are set, since the alert-sound check below
            // reads HasAlert.
            sumModel.UpdataAlter();
            // Groups by underlying code; children key as "{TargetCode}_SUM", e.g. underlying
            // 510050 gives "510050_SUM".
            foreach (var underlyingCodeGroup in models.GroupBy((x) => new { x.TargetCode })) //合约
            {
                // Contracts with a blank underlying code count in the grand total but get no
                // branch in the tree.
                if (!string.IsNullOrWhiteSpace(underlyingCodeGroup.Key.TargetCode))
                {
                    var subSumModel = new OptionRiskMonitorModel()
                    {
                        MarketNo = underlyingCodeGroup.FirstOrDefault()?.MarketNo,
                        TargetCode = underlyingCodeGroup.Key.TargetCode,
                        TargetName = underlyingCodeGroup.FirstOrDefault()?.TargetName,
                        OptionMonth = "合计",
                        HoldKey = string.Format("{0}_SUM", underlyingCodeGroup.Key.TargetCode),
                        BeginAmount = underlyingCodeGroup.Sum((a) => a.BeginAmount),
                        CurrentAmount = underlyingCodeGroup.Sum((a) => a.CurrentAmount),
                        RHoldAmount = underlyingCodeGroup.Sum((a) => a.RHoldAmount),
                        OHoldAmount = underlyingCodeGroup.Sum((a) => a.OHoldAmount),
                        TotalFloatProfitLoss = underlyingCodeGroup.Sum((a) => a.TotalFloatProfitLoss),
                        TodayFloatProfitLoss = underlyingCodeGroup.Sum((a) => a.TodayFloatProfitLoss),
                        NetExposure = underlyingCodeGroup.Sum((a) => a.RHoldAmount) - underlyingCodeGroup.Sum((a) => a.OHoldAmount),
                        UsedMargin = underlyingCodeGroup.Sum((a) => a.UsedMargin),
                        Delta = underlyingCodeGroup.Sum((a) => a.Delta),
                        TotalDelta = underlyingCodeGroup.Sum((a) => a.TotalDelta),
                        CashDelta = underlyingCodeGroup.Sum((a) => a.CashDelta),
                        Gamma = underlyingCodeGroup.Sum((a) => a.Gamma),
                        TotalGamma = underlyingCodeGroup.Sum((a) => a.TotalGamma),
                        P1Gamma = underlyingCodeGroup.Sum((a) => a.P1Gamma),
                        CashGamma = underlyingCodeGroup.Sum((a) => a.CashGamma),
                        P1CashGamma = underlyingCodeGroup.Sum((a) => a.P1CashGamma),
                        TotalTheta = underlyingCodeGroup.Sum((a) => a.TotalTheta),
                        TdTheta = underlyingCodeGroup.Sum((a) => a.TdTheta),
                        PositionTheta = underlyingCodeGroup.Sum((a) => a.PositionTheta),
                        TotalRho = underlyingCodeGroup.Sum((a) => a.TotalRho),
                        TotalVega = underlyingCodeGroup.Sum((a) => a.TotalVega),
                        PositionVega = underlyingCodeGroup.Sum((a) => a.PositionVega),
                    };
                    // Each level's alert state is evaluated after its totals are set.
                    subSumModel.UpdataAlter();
                    sumModel.SubList.Add(subSumModel);
                    // Month groups key as "{TargetCode}_{month}", unique across underlyings
                    // because the code is part of the key.
                    foreach (var typeGroup in underlyingCodeGroup.GroupBy((x) => { return new { x.TargetCode, x.month }; })) //月
                    {
                        var subSubSumModel = new OptionRiskMonitorModel()
                        {
                            MarketNo = typeGroup.FirstOrDefault()?.MarketNo,
                            TargetCode = typeGroup.Key.TargetCode,
                            month = typeGroup.Key.month,
                            ExeEndDate = typeGroup.FirstOrDefault()?.ExeEndDate ?? 0,
                            TargetName = typeGroup.FirstOrDefault()?.TargetName,
                            OptionMonth = typeGroup.FirstOrDefault()?.OptionMonth,
                            HoldKey = string.Format("{0}_{1}", underlyingCodeGroup.Key.TargetCode, typeGroup.Key.month),
                            BeginAmount = typeGroup.Sum((a) => a.BeginAmount),
                            CurrentAmount = typeGroup.Sum((a) => a.CurrentAmount),
                            RHoldAmount = typeGroup.Sum((a) => a.RHoldAmount),
                            OHoldAmount = typeGroup.Sum((a) => a.OHoldAmount),
                            TotalFloatProfitLoss = typeGroup.Sum((a) => a.TotalFloatProfitLoss),
                            TodayFloatProfitLoss = typeGroup.Sum((a) => a.TodayFloatProfitLoss),
                            NetExposure = typeGroup.Sum((a) => a.RHoldAmount) - typeGroup.Sum((a) => a.OHoldAmount),
                            UsedMargin = typeGroup.Sum((a) => a.UsedMargin),
                            Delta = typeGroup.Sum((a) => a.Delta),
                            TotalDelta = typeGroup.Sum((a) => a.TotalDelta),
                            CashDelta = typeGroup.Sum((a) => a.CashDelta),
                            Gamma = typeGroup.Sum((a) => a.Gamma),
                            TotalGamma = typeGroup.Sum((a) => a.TotalGamma),
                            P1Gamma = typeGroup.Sum((a) => a.P1Gamma),
                            CashGamma = typeGroup.Sum((a) => a.CashGamma),
                            P1CashGamma = typeGroup.Sum((a) => a.P1CashGamma),
                            TotalTheta = typeGroup.Sum((a) => a.TotalTheta),
                            TdTheta = typeGroup.Sum((a) => a.TdTheta),
                            PositionTheta = typeGroup.Sum((a) => a.PositionTheta),
                            TotalRho = typeGroup.Sum((a) => a.TotalRho),
                            TotalVega = typeGroup.Sum((a) => a.TotalVega),
                            PositionVega = typeGroup.Sum((a) => a.PositionVega),
                        };
                        subSubSumModel.UpdataAlter();
                        subSumModel.SubList.Add(subSubSumModel);
                        // Leaves are the live per-contract models from mRiskUnitOptionMap, not
                        // copies, and they keep their own HoldKey.
                        foreach (var monthGoup in typeGroup)
                        {
                            monthGoup.UpdataAlter();
                            subSubSumModel.SubList.Add(monthGoup);
                        }
                        // Requests month-level quotes for this underlying/expiry when the monthly
                        // mode is configured.
                        OptionSubMonth(subSubSumModel.MarketNo, subSubSumModel.TargetCode, subSubSumModel.ExeEndDate);
                    }
                }
            }

            //3.判断风控实时数据显示Collection集合是否为空，为空则直接添加
            updateRiskMonitors(sumModel, mHoldCode_HoldsByCodeType);
            // The first refresh finds no root and adds the new tree; every later one merges it
            // into the root already shown.
            var UIAllModel = AllRiskMonitors.FirstOrDefault();
            if (UIAllModel == null)
            {
                // Indexes the tree just shown so later merges can find displayed nodes by key.
                AllRiskMonitors.Add(sumModel);
                updateRiskMonitors(sumModel, mHoldByCodeExchange_RiskUnitOptionMap);
            }
            else
            {
                // Existing bound objects are updated and only changed branches are added or
                // removed.
                UpdataUIMonitorModel(sumModel, UIAllModel);
            }
            // The sound is checked on every refresh, so an alert keeps sounding every cycle while
            // any node of the new tree has HasAlert set.
            if (MtObjectLocator.GetOrDefault<StaticModel>().IsAlertSound)
                if (mHoldCode_HoldsByCodeType.Values.ToList().Any(x =>
                    x.HasAlert))
                {
                    SoundUtility.GetInstance().PlayAlertSound();
                }
        }

        /// <summary>
        /// 更新风控数据字典
        /// </summary>
        /// <param name="item"></param>
        /// <param name="codeInstrumentMap"></param>
        private void updateRiskMonitors(OptionRiskMonitorModel item, ConcurrentDictionary<string, OptionRiskMonitorModel> codeInstrumentMap)
        {
            // TryAdd keeps the first node met for a key, so with duplicate HoldKeys later nodes in
            // the walk are not indexed.
            codeInstrumentMap.TryAdd(item.HoldKey, item);
            foreach (var sub in item.SubList)
                updateRiskMonitors(sub, codeInstrumentMap);
        }

        /// <summary>
        /// 更新风控数据，将后台数据更新到已创建的ui展示数据对象当中
        /// </summary>
        /// <param name="newItem"></param>
        /// <param name="uiRootModel"></param>
        private void UpdataUIMonitorModel(OptionRiskMonitorModel newItem, OptionRiskMonitorModel uiRootModel)
        {
            // Alert state of the new node is refreshed before its values are copied to the
            // displayed node by UpdataByModel.
            newItem.UpdataAlter();
            uiRootModel.UpdataByModel(newItem);
            var uiSubList = uiRootModel.SubList;
            var newSublist = newItem.SubList;
            var removeUnit = new List<OptionRiskMonitorModel>();
            // Removals are collected first and applied after the loop so SubList is not changed
            // while it is being enumerated.
            foreach (var uiModel in uiRootModel.SubList)
            {
                OptionRiskMonitorModel newMonitor;
                // A displayed child whose key is absent from this refresh is removed from the view,
                // and it and its descendants from the display index.
                if (!mHoldCode_HoldsByCodeType.TryGetValue(uiModel.HoldKey, out newMonitor))
                {
                    // Walking the subtree into a temporary map gathers the child's key and every
                    // key below it for removal.
                    removeUnit.Add(uiModel);
                    OptionRiskMonitorModel temp;
                    var removedKeys = new ConcurrentDictionary<string, OptionRiskMonitorModel>();
                    updateRiskMonitors(uiModel, removedKeys);
                    foreach (var key in removedKeys.Keys)
                        mHoldByCodeExchange_RiskUnitOptionMap.TryRemove(key, out temp);
                }
            }
            //移除
            removeUnit.ForEach((x) => uiRootModel.SubList.Remove(x));
            //添加
            foreach (var sub in newItem.SubList)
            {
                OptionRiskMonitorModel tempExitsmodel;
                // Lookup covers the whole displayed index, not only this parent's children, and
                // recursion then merges that node's own children.
                if (mHoldByCodeExchange_RiskUnitOptionMap.TryGetValue(sub.HoldKey, out tempExitsmodel))
                {
                    //更新
                    UpdataUIMonitorModel(sub, tempExitsmodel);
                }
                else
                {
                    //添加
                    updateRiskMonitors(sub, mHoldByCodeExchange_RiskUnitOptionMap);
                    // A new branch is indexed in full first so the next refresh can match every
                    // node in it.
                    uiRootModel.SubList.Add(sub);
                }
            }
        }

        /// <summary>
        /// 计算期权月汇总数据
        /// </summary>
        /// <param name="firstOrDefault"></param>
        /// <param name="targetCode"></param>
        /// <param name="exeEndDate"></param>
        private void OptionSubMonth(string firstOrDefault, string targetCode, int exeEndDate)
        {
            // Config is read on every call, so changing the mode affects only combinations not yet
            // subscribed.
            if (ConfigManager.GetInstance().OptionIndexConfig.TargetModel == Prironor.Common.Config.TargetModel.Monthly)   // 选择合约则对期权标的订阅，否则对标的月份订阅
            {
                var combinKey = string.Format("{0}_{1}_{2}", firstOrDefault, targetCode, exeEndDate);
                string vvv = "";
                // Subscribes only the first time a combination appears; e.g. market "1", code
                // 510050 and expiry 20240628 key as "1_510050_20240628".
                if (!mOptionTargetCodeMap.TryGetValue(combinKey, out vvv))
                {
                    mOptionTargetCodeMap.TryAdd(combinKey, combinKey);
                    OptionGreeksCalc.GetInstance().SuberHQByMonth(firstOrDefault, targetCode, exeEndDate);
                }
            }
        }

        /// <summary>
        /// 在主线程执行
        /// </summary>
        /// <param name="action"></param>
        private void DoMainThread(Action action)
        {
            // BeginInvoke queues the action on the UI thread and returns without waiting, unlike
            // Doloop, which waits.
            Application.Current.Dispatcher.BeginInvoke((Action)(() => action?.Invoke()));

        }

        public void Dispose()
        {
            // Stops further refreshes; the hold and quote event handlers attached in Init are not
            // removed here.
            mTimer.Stop();
        }
        private void TimerDoEvent(object sender, EventArgs e)
        {
            // Elapsed already runs on a thread-pool thread; the work is started as a further task.
            Task.Factory.StartNew(Doloop);
        }
        private void Doloop()
        {
            // Stopping first keeps ticks from arriving while a refresh runs, so the 3-second
            // interval counts from the end of each refresh.
            this.mTimer.Stop();
            // FindHolds changes ObservableCollections bound to the view, so it runs synchronously
            // on the dispatcher thread.
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                FindHolds();
            }));
            // Restarts only after the UI-thread work has finished.
            this.mTimer.Start();
        }

        private void SubscribeUnderlying(OptionUnderlying a)
        {
            // Underlying quotes arrive in PushReceive and, not being held contracts, are cached in
            // mHoldsMap for TargetLastPx.
            ClientService.GetInstance().ReqSubHq(mQuoteSubscriber, a.SubjectCode, a.ExchangeType);
        }
    }
}
