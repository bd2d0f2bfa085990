/*
 * Keeps live order lists for the stock, futures and stock-option accounts of a trading window, and
 * withdraws those orders. SetContainer creates empty collections and starts QueryEntrusts. That
 * runs a thread-pool task which swaps in a snapshot sorted newest first under each list's lock,
 * then raises the matching Reflash event. SetAccount registers this object as a push subscriber
 * per account; UpdateResponse routes each pushed record by type to an Update method. On the UI
 * dispatcher, that method merges the record into its list and raises an Update event with amount
 * deltas. Each list has its own lock, shared by its query, merge and copy methods.
 */
using SELLAFEN.Common;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SELLAFEN.OptionCombTrade.Themes;
using System.Windows;
using HSUCF.WPF.Core;
using System.Dynamic;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Acts as a Region bound to the view and as an IUpdateResponse sink. Pushed entrust records
    /// arrive through UpdateResponse only after SetAccount has called AddSubscriber for an account.
    /// </summary>
    public class OTEntrustMonitor : Region, IUpdateResponse
    {
        #region Event
        /// <summary>
        /// The arguments are the record as pushed, the filled-amount change, the hanging-amount
        /// change and the change type. A record not yet in the list reports its whole
        /// BusinessAmount and GetHangAmount with NoChange. A known record reports differences from
        /// the stored copy with AttributeChange.
        /// </summary>
        public event Action<StockEntrustQueryResponse, int, int, OptionGroupChangeType> OnStockEntrustUpdate;
        public event Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType> OnFutuEntrustUpdate;
        public event Action<OptionEntrustItem, int, int, OptionGroupChangeType> OnStockOptionEntrustUpdate;

        /// <summary>
        /// Raised after a successful full query with the sorted list that seeded the collection,
        /// not with the collection itself.
        /// </summary>
        public event Action<List<StockEntrustQueryResponse>> OnStockEntrustReflash;
        public event Action<List<FutureEntrustQueryResponse>> OnFutuEntrustReflash;
        public event Action<List<OptionEntrustItem>> OnStockOptionEntrustReflash;
        #endregion
        #region Property
        /// <summary>
        /// Replaced wholesale by QueryStockEntrusts and SetContainer, so bindings see a new
        /// instance each time. In-place edits happen only in UpdateStockEntrustInfos under SELOCK.
        /// </summary>
        public ObservableCollection<StockEntrustQueryResponse> StockEntrustInfos
        {
            get { return GetValue(() => StockEntrustInfos); }
            set { SetValue(() => StockEntrustInfos, value); }
        }
        /// <summary>
        /// The row that StockWithDraw acts on; null makes that command do nothing.
        /// </summary>
        public StockEntrustQueryResponse SelectStockEntrustInfo
        {
            get { return GetValue(() => SelectStockEntrustInfo); }
            set { SetValue(() => SelectStockEntrustInfo, value); }
        }

        /// <summary>
        /// Swapped by QueryFutuEntrusts and merged into by UpdateFutureEntrustInfos under FUTULock.
        /// </summary>
        public ObservableCollection<FutureEntrustQueryResponse> FutuEntrustInfos
        {
            get { return GetValue(() => FutuEntrustInfos); }
            set { SetValue(() => FutuEntrustInfos, value); }
        }

        public FutureEntrustQueryResponse SelectFutuEntrustInfo
        {
            get { return GetValue(() => SelectFutuEntrustInfo); }
            set { SetValue(() => SelectFutuEntrustInfo, value); }
        }

        /// <summary>
        /// Swapped by QueryOptionEntrusts and merged into by UpdateOptionEntrustInfo under
        /// OPTIONLOCK.
        /// </summary>
        public ObservableCollection<OptionEntrustItem> StockOptionEntrustInfos
        {
            get { return GetValue(() => StockOptionEntrustInfos); }
            set { SetValue(() => StockOptionEntrustInfos, value); }
        }

        public OptionEntrustItem SelectOptionEntrustInfo
        {
            get { return GetValue(() => SelectOptionEntrustInfo); }
            set { SetValue(() => SelectOptionEntrustInfo, value); }
        }
        #endregion
        #region Field
        /// <summary>
        /// Guards FutuEntrustInfos across the background query, the dispatcher-side merge and
        /// GetFutuEntrustInfos. SELOCK and OPTIONLOCK play the same role for the stock and option
        /// lists.
        /// </summary>
        readonly object FUTULock = new object();

        readonly object SELOCK = new object();

        readonly object OPTIONLOCK = new object();

        /// <summary>
        /// Assigned only at the start of QueryOptionEntrusts from the container's DataApi.
        /// DoOptionWithDraw calls through it, so an option withdraw depends on that query having
        /// run first.
        /// </summary>
        IDataApi TradeAPI;

        #endregion

        #region  Command

        /// <summary>
        /// A new RelayCommand is built on every get. Loading the view re-runs the background query
        /// for all three lists.
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(OnLoaded); }
        }

        private void OnLoaded()
        {
            QueryEntrusts();
        }

        /// <summary>
        /// The toolbar-style withdraw commands act on the selected row with no confirmation dialog.
        /// The DC commands below take the row as a parameter and may confirm first.
        /// </summary>
        public ICommand FutuWithDraw
        {
            get { return new RelayCommand(OnFutuWithDraw); }
        }

        public ICommand StockWithDraw
        {
            get { return new RelayCommand(OnStockWithDraw); }
        }

        public ICommand OptionWithDraw
        {
            get { return new RelayCommand(OnOptionWithDraw); }
        }

        /// <summary>
        /// The parameter is the row the command was invoked for. A null or non-withdrawable row is
        /// ignored silently, whereas the selected-row path logs a warning.
        /// </summary>
        public ICommand DCFutuWithDrawCommand
        {
            get { return new RelayCommand<FutureEntrustQueryResponse>(OnDCFutuWithDrawCommand); }
        }
        private void OnDCFutuWithDrawCommand(FutureEntrustQueryResponse c)
        {
            if (c != null && c.CanWithDraw())
            {
                // The confirmation dialog appears only while QuickWithDrawConfirm is true.
                if (((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm)
                {
                    dynamic modelSettings = new ExpandoObject();
                    modelSettings.ResizeMode = ResizeMode.NoResize;
                    modelSettings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    modelSettings.Title = "删单确认";
                    OTConfirm dialogModel = new OTConfirm();
                    dialogModel.SetContainer(Container);
                    dialogModel.IsConfirm = false;
                    // Shows direction, buy/sell side, contract and the still-open quantity
                    // EntrustAmount - BusinessAmount: 10 ordered with 4 filled shows 6, followed
                    // by the order price.
                    dialogModel.ConfirmInfo += "委托方向：" + EnumHelper.GetDescription(c.FuturesDirection) +
                            "   " + EnumHelper.GetDescription(c.EntrustBS) + "   " + c.ContractCode +
                            "   " + (c.EntrustAmount - c.BusinessAmount).ToString() + "    委托价：" + c.EntrustPrice.ToString() + "\n 请确认是否撤单？";
                    // The dialog result is read through dynamic and used as a bool.
                    dynamic isconfirm = WindowHelper.ShowDialog(((OptionGroupTrade)Container).WindowType, dialogModel,
                        OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, modelSettings, ((OptionGroupTrade)Container).Owner);
                    // A false result returns without withdrawing. On confirmation the flag becomes
                    // the inverse of IsConfirm, which starts false. Ticking that option in the
                    // dialog therefore switches the dialog off for later double-click withdraws of
                    // all three kinds.
                    if (!isconfirm)
                    {
                        return;
                    }
                    ((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm = !dialogModel.IsConfirm;
                }
                // Reached either straight away when confirmation is off, or after the user
                // confirmed.
                DoFutuWithDraw(c);
            }
        }

        public ICommand DCStockWithDrawCommand
        {
            get { return new RelayCommand<StockEntrustQueryResponse>(OnDCStockWithDrawCommand); }
        }
        /// <summary>
        /// Same confirm-then-withdraw flow as the futures variant. The message carries only
        /// buy/sell side and stock code, because stock records have no futures direction.
        /// </summary>
        private void OnDCStockWithDrawCommand(StockEntrustQueryResponse c)
        {
            if (c != null && c.CanWithDraw())
            {
                if (((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm)
                {
                    dynamic modelSettings = new ExpandoObject();
                    modelSettings.ResizeMode = ResizeMode.NoResize;
                    modelSettings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    modelSettings.Title = "删单确认";
                    OTConfirm dialogModel = new OTConfirm();
                    dialogModel.SetContainer(Container);
                    dialogModel.IsConfirm = false;
                    dialogModel.ConfirmInfo += "委托方向：" + EnumHelper.GetDescription(c.EntrustBS) +
                            "   " + c.StockCode +
                            "   " + (c.EntrustAmount - c.BusinessAmount).ToString() + "    委托价：" + c.EntrustPrice.ToString() + "\n 请确认是否撤单？";
                    dynamic isconfirm = WindowHelper.ShowDialog(((OptionGroupTrade)Container).WindowType, dialogModel,
    OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, modelSettings, ((OptionGroupTrade)Container).Owner);

                    if (!isconfirm)
                    {
                        return;
                    }
                    ((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm = !dialogModel.IsConfirm;
                }
                DoStockWithDraw(c);
            }
        }

        public ICommand DCOptionWithDrawCommand
        {
            get { return new RelayCommand<OptionEntrustItem>(OnDCOptionWithDrawCommand); }
        }
        /// <summary>
        /// Same flow for option orders. The message starts with the open/close flag EntrustOC and
        /// names the option by OptionName.
        /// </summary>
        private void OnDCOptionWithDrawCommand(OptionEntrustItem c)
        {
            if (c != null && c.CanWithDraw())
            {
                if (((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm)
                {
                    dynamic modelSettings = new ExpandoObject();
                    modelSettings.ResizeMode = ResizeMode.NoResize;
                    modelSettings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    modelSettings.Title = "删单确认";
                    OTConfirm dialogModel = new OTConfirm();
                    dialogModel.SetContainer(Container);
                    dialogModel.IsConfirm = false;
                    // The remaining quantity is again EntrustAmount - BusinessAmount, computed
                    // from the clicked row as it stands now.
                    dialogModel.ConfirmInfo += "委托方向：" + EnumHelper.GetDescription(c.EntrustOC) +
                            "   " + EnumHelper.GetDescription(c.EntrustBS) + "   " + c.OptionName +
                            "   " + (c.EntrustAmount - c.BusinessAmount).ToString() + "    委托价：" + c.EntrustPrice.ToString() + "\n 请确认是否撤单？";
                    dynamic isconfirm = WindowHelper.ShowDialog(((OptionGroupTrade)Container).WindowType, dialogModel,
    OptionCombTradeThemeKeys.OTConfirmRegionTemplateKey, modelSettings, ((OptionGroupTrade)Container).Owner);

                    if (!isconfirm)
                    {
                        return;
                    }
                    ((OptionGroupTrade)Container).commonParam.QuickWithDrawConfirm = !dialogModel.IsConfirm;
                }
                DoOptionWithDraw(c);
            }
        }
        #endregion

        #region  private function
        /// <summary>
        /// Does nothing with no selection. A selected order that fails CanWithDraw only produces a
        /// warning in the log region.
        /// </summary>
        private void OnFutuWithDraw()
        {
            if (SelectFutuEntrustInfo != null)
            {
                if (SelectFutuEntrustInfo.CanWithDraw())
                {
                    DoFutuWithDraw(SelectFutuEntrustInfo);
                }
                else
                {
                    AddLog(string.Format("当前订单不可撤单"), HSLogLevel.Warn);
                }
            }
        }

        private void OnStockWithDraw()
        {
            if (SelectStockEntrustInfo != null)
            {
                if (SelectStockEntrustInfo.CanWithDraw())
                {
                    DoStockWithDraw(SelectStockEntrustInfo);
                }
                else
                {
                    AddLog(string.Format("当前订单不可撤单"), HSLogLevel.Warn);
                }
            }
        }

        private void OnOptionWithDraw()
        {
            if (SelectOptionEntrustInfo != null)
            {
                if (SelectOptionEntrustInfo.CanWithDraw())
                {
                    DoOptionWithDraw(SelectOptionEntrustInfo);
                }
                else
                {
                    AddLog(string.Format("当前订单不可撤单"), HSLogLevel.Warn);
                }
            }
        }

        #endregion

        #region public function
        /// <summary>
        /// Identifies the futures order by FrontId, SessionId and OrderRef plus EntrustNo and
        /// contract. That triple is also the key used to match pushes in UpdateFutureEntrustInfos.
        /// No result is returned; failures are only logged at Error.
        /// </summary>
        private void DoFutuWithDraw(FutureEntrustQueryResponse c)
        {
            FutureWithdrawRequset request = new FutureWithdrawRequset();
            request.FrontId = c.FrontId;
            request.SessionId = c.SessionId;
            request.OrderRef = c.OrderRef;
            request.ContractCode = c.ContractCode;
            request.EntrustNo = c.EntrustNo;
            request.ModelID = "IUVQC";
            // Reads the futures account from the container at call time, so a change made through
            // SetAccount elsewhere is picked up here.
            request.Account = ((QCControl)Container).GetAccount(OptionGroupAccountType.TradeFuture).AccountID;
            // Goes through the shared EntrustData service with a TriggerInfos built from the same
            // futures account. The trigger is tagged with fixed model, strategy and trigger ids.
            var response = SELLAFENContext.EntrustData.FutureWithdraw(request,
                new TriggerInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.TradeFuture))
                {
                    ModelId = "IUVQC",
                    StrategyID = "GroupTrade",
                    TriggerId = "106033",
                    TriggerInfo = "删单"
                });
            if (response.HasError)
            {
                AddLog(string.Format("委托编号:{0}，合约编号:{1},状态:{2}，删单失败。失败原因:{3}",
                    c.EntrustNo, request.ContractCode, EnumHelper.GetDescription(c.EntrustStatus), response.ErrorInfo),
                    HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Public so other regions can withdraw a stock order. It returns true when the response
        /// has no error, meaning the request was accepted, not that the order is already cancelled.
        /// The order is identified by EntrustNo and stock code.
        /// </summary>
        public bool DoStockWithDraw(StockEntrustQueryResponse entrust)
        {
            StockWithdrawEntrustRequest request = new StockWithdrawEntrustRequest();
            request.EntrustNo = entrust.EntrustNo;
            request.Code = entrust.StockCode;
            request.Account = ((QCControl)Container).GetAccount(OptionGroupAccountType.TradeStock).AccountID;
            request.ModelID = "IUVQC";
            var response = SELLAFENContext.EntrustData.StockWithdraw(request,
                new TriggerInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.TradeStock))
                {
                    ModelId = "IUVQC",
                    StrategyID = "GroupTrade",
                    TriggerId = "106033",
                    TriggerInfo = "删单"
                });
            if (response.HasError)
            {
                AddLog(string.Format("委托编号:{0}，合约编号:{1},状态:{2}，删单失败。失败原因:{3}",
                    entrust.EntrustNo, entrust.StockCode, EnumHelper.GetDescription(entrust.EntrustStatus),
                    response.ErrorInfo), HSLogLevel.Error);
            }
            return !response.HasError;
        }

        /// <summary>
        /// Unlike the stock and futures paths, this calls TradeAPI directly rather than EntrustData
        /// and sends no TriggerInfos. Failures are logged at Fatal. The order is identified by
        /// EntrustNo, ExchangeType and OptionCode.
        /// </summary>
        public bool DoOptionWithDraw(OptionEntrustItem entrust)
        {
            StockOptionWithdrawRequest request = new StockOptionWithdrawRequest();
            request.EntrustNo = entrust.EntrustNo;
            request.ExchangeType = entrust.ExchangeType;
            request.ModelID = "IUVQC";
            request.Account = ((QCControl)Container).GetAccount(OptionGroupAccountType.OptionTradeAccount).AccountID;
            request.Code = entrust.OptionCode;
            StockOptionWithDrawResponse response = TradeAPI.StockOptionWithdrawEntrust(request);
            if (response.HasError)
            {
                AddLog(string.Format("委托编号:{0}，合约编号:{1},合约名称:{2},状态:{3},删单失败。失败原因:{4}",
                    entrust.EntrustNo, entrust.OptionCode, entrust.OptionName,
                    EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo),
                    HSLogLevel.Fatal);
            }
            return !response.HasError;
        }

        /// <summary>
        /// Runs the log write synchronously on the UI thread, so it can be called from the
        /// background query task or from inside a dispatcher callback. It skips the write when no
        /// container is set.
        /// </summary>
        private void AddLog(string info, HSLogLevel loglevel)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (Container != null)
                {
                    ((OptionGroupTrade)Container).LogRegion.AddLog(info, loglevel);
                }
            }));
        }
        /// <summary>
        /// Merges one pushed stock record on the UI thread so the bound ObservableCollection is
        /// only changed there. The event is raised afterwards, outside the lock.
        /// </summary>
        void UpdateStockEntrustInfos(StockEntrustQueryResponse entrust)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int changeAmount = 0;
                int hang = 0;
                OptionGroupChangeType changeType = OptionGroupChangeType.NoChange;
                lock (SELOCK)
                {
                    // This return leaves the dispatcher action, so no update event is raised for a
                    // missing list.
                    if (StockEntrustInfos == null)
                    {
                        return;
                    }
                    // Stock orders are matched by EntrustNo alone.
                    var item = StockEntrustInfos?.FirstOrDefault(e => e.EntrustNo == entrust.EntrustNo);
                    if (item == null)
                    {
                        // A clone of the pushed record, not the pushed object itself, is inserted
                        // at index 0. This keeps the newest-first order that the query
                        // established.
                        item = entrust.Clone();
                        StockEntrustInfos.Insert(0, item);
                        changeAmount = item.BusinessAmount;
                        hang = item.GetHangAmount();
                    }
                    else
                    {
                        // The deltas are taken before the stored fields are overwritten; the order
                        // matters. Stored filled 2 and hanging 8 with incoming filled 5 and
                        // hanging 5 give changeAmount 3 and hang -3.
                        changeAmount = entrust.BusinessAmount - item.BusinessAmount;
                        hang = entrust.GetHangAmount() - item.GetHangAmount();
                        item.EntrustStatus = entrust.EntrustStatus;
                        item.BusinessAmount = entrust.BusinessAmount;
                        item.BusinessPrice = entrust.BusinessPrice;
                        item.BusinessBalance = entrust.BusinessBalance;
                        item.CancelInfo = entrust.CancelInfo;
                        item.EntrustNo = entrust.EntrustNo;
                        changeType = OptionGroupChangeType.AttributeChange;
                    }
                }
                // Handlers receive the pushed record, not the stored item, along with the deltas
                // computed under the lock.
                OnStockEntrustUpdate?.Invoke(entrust, changeAmount, hang, changeType);
            }));
        }

        /// <summary>
        /// Before merging, logs a rejected order (废单) at Fatal. It logs an exchange cancel at Error
        /// only when CancleInfo is non-null and longer than six characters.
        /// </summary>
        void UpdateFutureEntrustInfos(FutureEntrustQueryResponse entrust)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (entrust.EntrustStatus == EntrustStatus.废单)
                {
                    AddLog($"合约{entrust.ContractCode}【{entrust.ContractName}】被废单:{entrust.CancleInfo}", HSLogLevel.Fatal);
                }
                if (entrust.CancleInfo!=null&& entrust.EntrustStatus == EntrustStatus.交易所撤单 && entrust.CancleInfo.Count()>6)
                {
                    AddLog($"合约{entrust.ContractCode}【{entrust.ContractName}】被撤单:{entrust.CancleInfo}", HSLogLevel.Error);
                }

                int changeAmount = 0;
                int hang = 0;
                OptionGroupChangeType changeType = OptionGroupChangeType.NoChange;
                lock (FUTULock)
                {
                    if (FutuEntrustInfos == null)
                    {
                        return;
                    }
                    // Futures orders are matched on FrontId, SessionId and OrderRef rather than
                    // EntrustNo. EntrustNo is then overwritten from the push below.
                    var item = FutuEntrustInfos?.FirstOrDefault(e => e.FrontId == entrust.FrontId && e.SessionId == entrust.SessionId
                    && e.OrderRef == entrust.OrderRef);
                    if (item == null)
                    {
                        item = entrust.Clone();
                        FutuEntrustInfos.Insert(0, item);
                        changeAmount = item.BusinessAmount;
                        hang = item.GetHangAmount();
                    }
                    else
                    {
                        changeAmount = entrust.BusinessAmount - item.BusinessAmount;
                        hang = entrust.GetHangAmount() - item.GetHangAmount();
                        item.EntrustStatus = entrust.EntrustStatus;
                        item.BusinessAmount = entrust.BusinessAmount;
                        item.BusinessPrice = entrust.BusinessPrice;
                        item.BusinessBalance = entrust.BusinessBalance;
                        item.CancleInfo = entrust.CancleInfo;
                        item.EntrustNo = entrust.EntrustNo;
                        changeType = OptionGroupChangeType.AttributeChange;
                    }
                }

                OnFutuEntrustUpdate?.Invoke(entrust, changeAmount, hang, changeType);
            }));
        }

        /// <summary>
        /// Option orders are matched on EntrustNo together with ExchangeType, so equal numbers on
        /// different exchanges stay separate rows.
        /// </summary>
        void UpdateOptionEntrustInfo(OptionEntrustItem entrust)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int changeAmount = 0;
                int hang = 0;
                OptionGroupChangeType changeType = OptionGroupChangeType.NoChange;
                lock (OPTIONLOCK)
                {
                    if (StockOptionEntrustInfos == null)
                    {
                        return;
                    }
                    var item = StockOptionEntrustInfos?.FirstOrDefault(e => e.EntrustNo == entrust.EntrustNo
                    && e.ExchangeType == entrust.ExchangeType);
                    if (item == null)
                    {
                        item = entrust.Clone();
                        StockOptionEntrustInfos.Insert(0, item);
                        changeAmount = item.BusinessAmount;
                        hang = item.GetHangAmount();
                    }
                    else
                    {
                        // Same delta rule as the other lists: incoming minus stored, computed
                        // before the stored item is updated.
                        changeAmount = entrust.BusinessAmount - item.BusinessAmount;
                        hang = entrust.GetHangAmount() - item.GetHangAmount();
                        item.EntrustStatus = entrust.EntrustStatus;
                        item.BusinessAmount = entrust.BusinessAmount;
                        item.BusinessPrice = entrust.BusinessPrice;
                        item.BusinessBalance = entrust.BusinessBalance;
                        item.CancelInfo = entrust.CancelInfo;
                        item.EntrustNo = entrust.EntrustNo;
                        changeType = OptionGroupChangeType.AttributeChange;
                    }
                }

                OnStockOptionEntrustUpdate?.Invoke(entrust, changeAmount, hang, changeType);
            }));
        }

        /// <summary>
        /// Runs the three list queries one after another on the calling thread. QueryEntrusts calls
        /// it from a background task.
        /// </summary>
        void QueryOTEntrusts()
        {
            QueryFutuEntrusts();
            QueryStockEntrusts();
            QueryOptionEntrusts();
        }

        /// <summary>
        /// Does nothing when no futures account is set, leaving the current collection in place.
        /// </summary>
        public void QueryFutuEntrusts()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.TradeFuture) != null)
            {
                List<FutureEntrustQueryResponse> entrusts = SELLAFENContext.EntrustData.GetFutuEntrusts(((QCControl)Container).GetAccount(OptionGroupAccountType.TradeFuture));
                if (entrusts != null)
                {
                    // Sorts by EntrustTime descending so new pushes inserted at index 0 keep the
                    // list newest first.
                    List<FutureEntrustQueryResponse> items = entrusts.OrderByDescending(p => p.EntrustTime).ToList();
                    lock (FUTULock)
                    {
                        // Replaced under FUTULock so a concurrent merge or GetFutuEntrustInfos
                        // sees either the old or the new collection.
                        FutuEntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>(items);
                    }
                    OnFutuEntrustReflash?.Invoke(items);
                }
                else
                {
                    // A null query result yields an empty list and raises no Reflash event.
                    FutuEntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
                }
            }
        }
        public void QueryStockEntrusts()
        {
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.TradeStock) != null)
            {
                List<StockEntrustQueryResponse> allconds = SELLAFENContext.EntrustData.GetStockEntrustInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.TradeStock));
                if (allconds != null)
                {
                    List<StockEntrustQueryResponse> items = allconds.OrderByDescending(p => p.EntrustTime).ToList();
                    lock (SELOCK)
                    {
                        StockEntrustInfos = new ObservableCollection<StockEntrustQueryResponse>(items);
                    }
                    OnStockEntrustReflash?.Invoke(items);
                }
                else
                {
                    StockEntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
                }
            }
        }

        /// <summary>
        /// TradeAPI is assigned here before the account check, so even with no option account set,
        /// later calls through it use the container's DataApi.
        /// </summary>
        public void QueryOptionEntrusts()
        {
            TradeAPI = ((OptionGroupTrade)Container).DataApi;
            var account = ((QCControl)Container).GetAccount(OptionGroupAccountType.OptionTradeAccount);

            if (account != null)
            {
                List<OptionEntrustItem> items = TradeAPI.QueryOptionEntrusts(account.AccountID);
                if (items != null)
                {
                    // If sorting or building the collection throws, the list is reset to empty and
                    // OnStockOptionEntrustReflash is not raised.
                    try
                    {
                        List<OptionEntrustItem> allconds = items.OrderByDescending(p => p.EntrustTime).ToList();
                        lock (OPTIONLOCK)
                        {
                            StockOptionEntrustInfos = new ObservableCollection<OptionEntrustItem>(allconds);
                        }
                        OnStockOptionEntrustReflash?.Invoke(allconds);
                    }
                    catch (Exception)
                    {
                        StockOptionEntrustInfos = new ObservableCollection<OptionEntrustItem>();
                    }
                }
                else
                {
                    StockOptionEntrustInfos = new ObservableCollection<OptionEntrustItem>();
                }

            }
        }



        /// <summary>
        /// Returns immediately; the three collections are replaced later from a thread-pool task,
        /// not from the UI thread.
        /// </summary>
        public void QueryEntrusts()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() => QueryOTEntrusts());
        }

        /// <summary>
        /// Returns a copy taken under FUTULock so callers can enumerate it without holding the
        /// lock. Returns null when no collection exists.
        /// </summary>
        public List<FutureEntrustQueryResponse> GetFutuEntrustInfos()
        {
            lock (FUTULock)
            {
                if (FutuEntrustInfos == null)
                {
                    return null;
                }

                return FutuEntrustInfos.ToList();
            }
        }

        /// <summary>
        /// Stock counterpart of GetFutuEntrustInfos, copying under SELOCK.
        /// </summary>
        public List<StockEntrustQueryResponse> GetStockEntrustInfos()
        {
            lock (SELOCK)
            {
                if (StockEntrustInfos == null)
                {
                    return null;
                }

                return StockEntrustInfos.ToList();
            }
        }

        /// <summary>
        /// Option counterpart, copying under OPTIONLOCK.
        /// </summary>
        public List<OptionEntrustItem> GetStockOptionEntrustInfos()
        {
            lock (OPTIONLOCK)
            {
                if (StockOptionEntrustInfos == null)
                {
                    return null;
                }

                return StockOptionEntrustInfos.ToList();
            }
        }
        #endregion


        #region implement interface
        /// <summary>
        /// The base container is set first because the queries cast Container to read accounts.
        /// Empty collections are created next so pushes arriving before the query finishes are
        /// merged rather than dropped at the null check.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            StockOptionEntrustInfos = new ObservableCollection<OptionEntrustItem>();
            FutuEntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
            StockEntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
            QueryEntrusts();
        }
        /// <summary>
        /// The last account set per type, kept so SetAccount can cancel the previous subscription
        /// when that type's account changes.
        /// </summary>
        Account FUTUAccount;
        Account SEAccount;
        Account OPTIONAccount;
        /// <summary>
        /// For the three known types, cancels the old account's subscription and remembers the new
        /// one. AddSubscriber then runs for every account passed in, including other types that are
        /// not remembered. Passing the same stock account twice cancels it and subscribes it again.
        /// </summary>
        public void SetAccount(Account account)
        {
            switch (account.AccountType)
            {
                case OptionGroupAccountType.TradeStock:
                    if (SEAccount != null)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(SEAccount.AccountID, this, SubscriberLevel.SuperHigh);
                    }
                    SEAccount = account;
                    break;
                case OptionGroupAccountType.TradeFuture:
                    if (FUTUAccount != null)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(FUTUAccount.AccountID, this, SubscriberLevel.SuperHigh);
                    }
                    FUTUAccount = account;
                    break;
                case OptionGroupAccountType.OptionTradeAccount:
                    if (OPTIONAccount != null)
                    {
                        SELLAFENContext.EntrustData.CancelSubscriber(OPTIONAccount.AccountID, this, SubscriberLevel.SuperHigh);
                    }
                    OPTIONAccount = account;
                    break;
            }
            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.SuperHigh);
        }

        /// <summary>
        /// Routes pushed records by runtime type; any other response type is ignored.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
            if (response is StockEntrustQueryResponse)
            {
                UpdateStockEntrustInfos((StockEntrustQueryResponse)response);
            }
            else if (response is FutureEntrustQueryResponse)
            {
                UpdateFutureEntrustInfos((FutureEntrustQueryResponse)response);
            }
            else if (response is OptionEntrustItem)
            {
                UpdateOptionEntrustInfo((OptionEntrustItem)response);
            }
        }
        #endregion
    }
}
