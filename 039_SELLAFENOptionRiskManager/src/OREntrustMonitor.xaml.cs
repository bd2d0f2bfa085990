/*
 * Tracks the stock, futures and option orders of the risk manager's accounts and lets the user
 * cancel them. SetContainer gives each kind an empty observable collection, then starts a
 * background task that loads the futures, stock and option lists in that order from
 * SELLAFENContext.EntrustData. Pushed responses arrive through UpdateResponse, which picks an
 * update routine by runtime type. That routine runs on the WPF dispatcher, merges the record into
 * its collection under that kind's lock, and raises the matching event with the change in traded
 * and pending amounts. Withdraw paths check CanWithDraw, send a request for the account the
 * container returns, and log failures to the container's log region.
 */
namespace SELLAFEN.OptionRiskManager
{
    using SELLAFEN;
    using SELLAFEN.Common;
    using SELLAFEN.DataCenter;
    using HSUCF.Log;
    using HSUCF.WPF.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Container is cast to OptionRiskManager in every withdraw, log and query path, so hosting
    /// this region in any other container type throws InvalidCastException on those paths.
    /// </summary>
    public class OREntrustMonitor : Region, IUpdateResponse
    {
        /// <summary>
        /// Guards FutuEntrustInfos. The futures query, the futures update merge and
        /// GetFutuEntrustInfos all take it, so a snapshot never sees a list that is half-replaced
        /// or half-merged.
        /// </summary>
        private readonly object futuLock;
        /// <summary>
        /// Guards StockEntrustInfos in the same way for the stock query, the stock update merge and
        /// GetStockEntrustInfos.
        /// </summary>
        private readonly object stockLock;
        /// <summary>
        /// Guards StockOptionEntrustInfos in the same way for the option query, the option update
        /// merge and GetStockOptionEntrustInfos.
        /// </summary>
        private readonly object optionLock;

        /// <summary>
        /// 股票委托更新事件,第2、3个参数代表委托成交变化数量、委托挂单变化数量,第4个参数代表更新类型
        /// </summary>
        public event Action<StockEntrustQueryResponse, int, int, OptionGroupChangeType> OnStockEntrustUpdate;

        /// <summary>
        /// 期货委托更新事件,第2、3个参数代表委托成交变化数量、委托挂单变化数量,第4个参数代表更新类型
        /// </summary>
        public event Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType> OnFutuEntrustUpdate;

        /// <summary>
        /// 股指期权委托更新事件,第2、3个参数代表委托成交变化数量、委托挂单变化数量,第4个参数代表更新类型
        /// </summary>
        public event Action<OptionEntrustItem, int, int, OptionGroupChangeType> OnStockOptionEntrustUpdate;
        /// <summary>
        /// Replaced wholesale by QueryStockEntrusts and patched in place by UpdateStockEntrust,
        /// both while holding stockLock; records not seen before are inserted at index 0, so the
        /// newest appear first.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<StockEntrustQueryResponse> StockEntrustInfos
        {
            get
            {
                return this.GetValue(() => StockEntrustInfos);
            }
            set
            {
                this.SetValue(() => StockEntrustInfos, value);
            }
        }
        /// <summary>
        /// Selected row read by the StockWithDraw command; when it is null that command does
        /// nothing at all, not even a log entry.
        /// </summary>
        public StockEntrustQueryResponse SelectStockEntrustInfo
        {
            get
            {
                return this.GetValue(() => SelectStockEntrustInfo);
            }
            set
            {
                this.SetValue(() => SelectStockEntrustInfo, value);
            }
        }
        /// <summary>
        /// Futures counterpart of StockEntrustInfos, guarded by futuLock; QueryFutuEntrusts sets it
        /// to an empty collection when there is no container or when the query returns null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FutureEntrustQueryResponse> FutuEntrustInfos
        {
            get
            {
                return this.GetValue(() => FutuEntrustInfos);
            }
            set
            {
                this.SetValue(() => FutuEntrustInfos, value);
            }
        }
        /// <summary>
        /// Selected futures row read by the FutuWithDraw command; null makes that command a no-op.
        /// </summary>
        public FutureEntrustQueryResponse SelectFutuEntrustInfo
        {
            get
            {
                return this.GetValue(() => SelectFutuEntrustInfo);
            }
            set
            {
                this.SetValue(() => SelectFutuEntrustInfo, value);
            }
        }
        /// <summary>
        /// Option orders, guarded by optionLock; a null query result leaves the current collection
        /// in place rather than emptying it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<OptionEntrustItem> StockOptionEntrustInfos
        {
            get
            {
                return this.GetValue(() => StockOptionEntrustInfos);
            }
            set
            {
                this.SetValue(() => StockOptionEntrustInfos, value);
            }
        }
        /// <summary>
        /// Selected option row read by the OptionWithDraw command; null makes that command a no-op.
        /// </summary>
        public OptionEntrustItem SelectOptionEntrustInfo
        {
            get
            {
                return this.GetValue(() => SelectOptionEntrustInfo);
            }
            set
            {
                this.SetValue(() => SelectOptionEntrustInfo, value);
            }
        }

        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() => 禁用ToolStripMenuItem_Click(null, null));
            }
        }
        /// <summary>
        /// Each read of this property builds a new RelayCommand; executing it withdraws the
        /// selected futures order, or logs a warning if the order's state forbids withdrawal.
        /// </summary>
        public ICommand FutuWithDraw
        {
            get
            {
                return new RelayCommand(() => 期货ToolStripMenuItem_Click(null, null));
            }
        }
        public ICommand StockWithDraw
        {
            get
            {
                return new RelayCommand(() => 股票ToolStripMenuItem_Click(null, null));
            }
        }
        public ICommand OptionWithDraw
        {
            get
            {
                return new RelayCommand(() => 股指期权ToolStripMenuItem_Click(null, null));
            }
        }
        private void 禁用ToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Takes the order as the command parameter instead of reading the selection; a null
        /// parameter or an order that cannot be withdrawn is ignored with no log entry, unlike the
        /// selection-based commands.
        /// </summary>
        public ICommand DCFutuWithDrawCommand
        {
            get
            {
                return new RelayCommand<FutureEntrustQueryResponse>(DCFutuWithDraw);
            }
        }

        public ICommand DCStockWithDrawCommand
        {
            get
            {
                return new RelayCommand<StockEntrustQueryResponse>(DCStockWithDraw);
            }
        }

        public ICommand DCOptionWithDrawCommand
        {
            get
            {
                return new RelayCommand<OptionEntrustItem>(DCOptionWithDraw);
            }
        }


        private void DCFutuWithDraw(FutureEntrustQueryResponse e)
        {
            // The null test must come first because CanWithDraw is an instance call on the
            // parameter.
            if (e != null && e.CanWithDraw())
            {
                DoFutuWithDraw(e);
            }
        }

        private void DCStockWithDraw(StockEntrustQueryResponse e)
        {
            if (e != null && e.CanWithDraw())
            {
                DoStockWithDraw(e);
            }
        }

        private void DCOptionWithDraw(OptionEntrustItem e)
        {
            if (e != null && e.CanWithDraw())
            {
                DoOptionWithDraw(e);
            }
        }

        /// <summary>
        /// Selection path: when a row is selected but its state forbids withdrawal, a warning is
        /// written to the log region; with no selection nothing happens.
        /// </summary>
        private void 期货ToolStripMenuItem_Click(object o, RoutedEventArgs e)
        {
            if (this.SelectFutuEntrustInfo != null)
            {
                if (this.SelectFutuEntrustInfo.CanWithDraw())
                {
                    this.DoFutuWithDraw(this.SelectFutuEntrustInfo);
                }
                else
                {
                    this.WriteLog("该记录当前状态不可以撤单", HSLogLevel.Warning);
                }
            }
        }

        private void 股票ToolStripMenuItem_Click(object o, RoutedEventArgs e)
        {
            if (this.SelectStockEntrustInfo != null)
            {
                if (this.SelectStockEntrustInfo.CanWithDraw())
                {
                    this.DoStockWithDraw(this.SelectStockEntrustInfo);
                }
                else
                {
                    this.WriteLog("该记录当前状态不可以撤单", HSLogLevel.Warning);
                }
            }
        }

        private void 股指期权ToolStripMenuItem_Click(object o, RoutedEventArgs e)
        {
            if (this.SelectOptionEntrustInfo != null)
            {
                if (this.SelectOptionEntrustInfo.CanWithDraw())
                {
                    this.DoOptionWithDraw(this.SelectOptionEntrustInfo);
                }
                else
                {
                    this.WriteLog("该记录当前状态不可以撤单", HSLogLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Futures cancels identify the order by FrontId, SessionId and OrderRef as well as
        /// contract code and entrust number. Nothing is returned: a failure is only logged with the
        /// order number, contract, status description and error text.
        /// </summary>
        private void DoFutuWithDraw(FutureEntrustQueryResponse e)
        {
            FutureWithdrawRequset request = new FutureWithdrawRequset();
            request.FrontId = e.FrontId;
            request.SessionId = e.SessionId;
            request.OrderRef = e.OrderRef;
            request.ContractCode = e.ContractCode;
            request.EntrustNo = e.EntrustNo;
            request.ModelID = "应急预案监控模块-期货撤单";
            // GetAccount is called again below for TriggerInfos; if it returns null here, reading
            // AccountID throws before any request is sent.
            request.Account = ((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FutureAccount).AccountID;

            FutureWithdrawResponse response = SELLAFENContext.EntrustData.FutureWithdraw(request, new TriggerInfos(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FutureAccount))
            {
                ModelId = "应急预案监控模块-期货撤单",
                StrategyID = "应急预案监控模块-期货撤单",
                TriggerId = "委托监控",
                TriggerInfo = "应急预案监控模块-期货撤单",
            });


            // Only the error case is reported; a successful cancel leaves no log entry, and the
            // row itself changes only when a pushed update arrives.
            if (response.HasError)
            {
                this.WriteLog(string.Format("委托单号{0},合约代码{1}状态{2}撤单失败{3}",
                    e.EntrustNo, request.ContractCode, EnumHelper.GetDescription(e.EntrustStatus), response.ErrorInfo),
                    HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Returns true when the response carries no error, so callers can tell whether the cancel
        /// was accepted. The request carries only the entrust number and stock code; the account
        /// reaches the call through TriggerInfos.
        /// </summary>
        public bool DoStockWithDraw(StockEntrustQueryResponse entrust)
        {
            StockWithdrawEntrustRequest request = new StockWithdrawEntrustRequest();
            request.EntrustNo = entrust.EntrustNo;
            request.Code = entrust.StockCode;
            request.ModelID = "应急预案监控模块-期货撤单";
            StockWithdrawResponse response = SELLAFENContext.EntrustData.StockWithdraw(request, new TriggerInfos(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.StockAccount))
            {
                ModelId = "应急预案监控模块-期货撤单",
                StrategyID = "应急预案监控模块-股票撤单",
                TriggerId = "委托监控",
                TriggerInfo = "应急预案监控模块-股票撤单",
            });

            if (response.HasError)
            {
                this.WriteLog(string.Format("委托单号{0},合约代码{1}状态{2}撤单失败{3}",
                    entrust.EntrustNo, entrust.StockCode, EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo),
                    HSLogLevel.Error);
            }

            return !response.HasError;
        }

        /// <summary>
        /// Option cancels key the order by entrust number and exchange type, the same pair
        /// UpdateOptionEntrust uses to find existing rows; the return value follows
        /// DoStockWithDraw.
        /// </summary>
        public bool DoOptionWithDraw(OptionEntrustItem entrust)
        {
            StockOptionWithdrawRequest request = new StockOptionWithdrawRequest();
            request.EntrustNo = entrust.EntrustNo;
            request.ExchangeType = entrust.ExchangeType;
            StockOptionWithDrawResponse response = SELLAFENContext.EntrustData.StockOptionWithDraw(request, 
                new TriggerInfos(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.OptionAccount))
            {
                ModelId = "应急预案监控模块-期货撤单",
                StrategyID = "应急预案监控模块-股指撤单",
                TriggerId = "委托监控",
                TriggerInfo = "应急预案监控模块-股指撤单",
            });

            if (response.HasError)
            {
                this.WriteLog(string.Format("委托单号{0},合约代码{1}状态{2}撤单失败{3}",
                    entrust.EntrustNo, entrust.ContractCode, EnumHelper.GetDescription(entrust.EntrustStatus), response.ErrorInfo),
                    HSLogLevel.Error);
            }

            return !response.HasError;
        }

        private void WriteLog(string e, HSLogLevel i)
        {
            // Invoke blocks the calling thread until the UI thread has appended the entry, so
            // entries from one thread keep their call order; when called on the UI thread it runs
            // inline.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ((OptionRiskManager)this.Container).LogRegion.AddLog(e, i);
            }));
        }

        private void UpdateStockEntrust(StockEntrustQueryResponse e)
        {
            // The whole merge runs on the dispatcher thread, so the bound collection is only
            // modified there; the pushing thread waits until the merge and the event handlers
            // finish.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int businessChange = 0;
                int hangChange = 0;

                OptionGroupChangeType changeType = OptionGroupChangeType.FormatChange;
                lock (stockLock)
                {
                    // Before SetContainer, or if the collection was cleared, the update is
                    // dropped; return leaves the whole lambda, so no event is raised either.
                    if (this.StockEntrustInfos == null)
                    {
                        return;
                    }
                    // Stock orders are matched by EntrustNo alone.
                    StockEntrustQueryResponse entrust = StockEntrustInfos.FirstOrDefault(item =>
                    {
                        return item.EntrustNo == e.EntrustNo;
                    });

                    // First sighting: a clone is stored so that later edits to the stored row do
                    // not alter the pushed object, and its entire traded and pending amounts count
                    // as the change; changeType stays FormatChange on this branch.
                    if (entrust == null)
                    {

                        entrust = e.Clone();
                        StockEntrustInfos.Insert(0, entrust);
                        businessChange = entrust.BusinessAmount;
                        hangChange = entrust.GetHangAmount();

                    }
                    else
                    {
                        // The deltas are taken before the stored fields are overwritten. For
                        // example, stored BusinessAmount 100 and pushed 300 give businessChange
                        // 200; a pending amount falling from 400 to 200 gives hangChange -200.
                        // Only status, traded fields, cancel info and number are copied, and this
                        // branch reports Add.
                        businessChange = e.BusinessAmount - entrust.BusinessAmount;
                        hangChange = e.GetHangAmount() - entrust.GetHangAmount();
                        entrust.EntrustStatus = e.EntrustStatus;
                        entrust.BusinessAmount = e.BusinessAmount;
                        entrust.BusinessPrice = e.BusinessPrice;
                        entrust.BusinessBalance = e.BusinessBalance;
                        entrust.CancelInfo = e.CancelInfo;
                        entrust.EntrustNo = e.EntrustNo;
                        changeType = OptionGroupChangeType.Add;
                    }

                }
                // Handlers receive the pushed object e, not the stored row. They run after the
                // lock is released but still on the dispatcher thread.
                if (OnStockEntrustUpdate != null)
                {
                    OnStockEntrustUpdate(e, businessChange, hangChange, changeType);
                }
            }));
        }

        private void UpdateFutuEntrust(FutureEntrustQueryResponse e)
        {
            // Same flow as UpdateStockEntrust, but for futures collections under futuLock.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int businessChange = 0;
                int hangChange = 0;

                OptionGroupChangeType changeType = OptionGroupChangeType.FormatChange;
                lock (futuLock)
                {
                    if (this.FutuEntrustInfos == null)
                    {
                        return;
                    }
                    FutureEntrustQueryResponse entrust = this.FutuEntrustInfos.FirstOrDefault(item =>
                        {
                            // Futures orders are matched by the FrontId, SessionId and OrderRef
                            // triple, not by EntrustNo, which is copied over on update and may be
                            // filled in later.
                            return item.FrontId == e.FrontId && item.SessionId == e.SessionId && item.OrderRef == e.OrderRef;
                        });

                    if (entrust == null)
                    {

                        entrust = e.Clone();
                        this.FutuEntrustInfos.Insert(0, entrust);
                        businessChange = entrust.BusinessAmount;
                        hangChange = entrust.GetHangAmount();

                    }
                    else
                    {
                        businessChange = e.BusinessAmount - entrust.BusinessAmount;
                        hangChange = e.GetHangAmount() - entrust.GetHangAmount();
                        entrust.EntrustStatus = e.EntrustStatus;
                        entrust.BusinessAmount = e.BusinessAmount;
                        entrust.BusinessPrice = e.BusinessPrice;
                        entrust.BusinessBalance = e.BusinessBalance;
                        entrust.CancleInfo = e.CancleInfo;
                        entrust.EntrustNo = e.EntrustNo;
                        changeType = OptionGroupChangeType.Add;
                    }
                }

                if (OnFutuEntrustUpdate != null)
                {
                    OnFutuEntrustUpdate(e, businessChange, hangChange, changeType);
                }

            }));
        }
        private void UpdateOptionEntrust(OptionEntrustItem e)
        {
            // Same flow as UpdateStockEntrust, but for option collections under optionLock.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                int businessChange = 0;
                int hangChange = 0;

                OptionGroupChangeType changeType = OptionGroupChangeType.FormatChange;
                lock (optionLock)
                {
                    if (this.StockOptionEntrustInfos == null)
                    {
                        return;
                    }
                    var entrust = this.StockOptionEntrustInfos.FirstOrDefault(item =>
                        {
                            // Matching on EntrustNo together with ExchangeType keeps orders that
                            // share a number on different exchanges as separate rows.
                            return item.EntrustNo == e.EntrustNo && item.ExchangeType == e.ExchangeType;
                        });

                    if (entrust == null)
                    {

                        entrust = e.Clone();
                        StockOptionEntrustInfos.Insert(0, entrust);
                        businessChange = entrust.BusinessAmount;
                        hangChange = entrust.GetHangAmount();

                    }
                    else
                    {
                        businessChange = e.BusinessAmount - entrust.BusinessAmount;
                        hangChange = e.GetHangAmount() - entrust.GetHangAmount();
                        entrust.EntrustStatus = e.EntrustStatus;
                        entrust.BusinessAmount = e.BusinessAmount;
                        entrust.BusinessPrice = e.BusinessPrice;
                        entrust.BusinessBalance = e.BusinessBalance;
                        entrust.CancelInfo = e.CancelInfo;
                        entrust.EntrustNo = e.EntrustNo;
                        changeType = OptionGroupChangeType.Add;
                    }

                }

                if (OnStockOptionEntrustUpdate != null)
                {
                    OnStockOptionEntrustUpdate(e, businessChange, hangChange, changeType);
                }
            }));
        }

        /// <summary>
        /// 查询期货委托信息
        /// </summary>
        public void QueryFutuEntrusts()
        {
            // With no container the list becomes empty; with a container but no futures account,
            // the current list is left as it is.
            if (this.Container != null)
            {
                if (((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FutureAccount) != null)
                {
                    // The query itself runs outside the lock; futuLock is held only while the
                    // result is installed, so updates are not blocked during the fetch.
                    var entrusts = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetFutuEntrusts(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.FutureAccount));
                    lock (futuLock)
                    {
                        if (entrusts == null)
                        {
                            // A null futures result empties the list, whereas the stock and option
                            // queries keep their current lists on null.
                            this.FutuEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<FutureEntrustQueryResponse>();
                            return;
                        }
                        else
                        {
                            // The list is cleared and then rebuilt from a copy of the returned
                            // rows; readers also take futuLock, so none of them sees the
                            // intermediate null.
                            this.FutuEntrustInfos = null;
                            this.FutuEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<FutureEntrustQueryResponse>(entrusts);
                        }
                    }
                }
            }
            else
            {
                this.FutuEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<FutureEntrustQueryResponse>();
            }
        }

        /// <summary>
        /// 查询股票委托信息
        /// </summary>
        public void QueryStockEntrusts()
        {
            // Without a stock account the query is skipped and the existing list stays.
            if (((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.StockAccount) != null)
            {
                var entrusts = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetStockEntrustInfos(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.StockAccount));
                lock (stockLock)
                {
                    // A null stock query keeps the current collection rather than clearing it.
                    if (entrusts == null)
                    {
                        return;
                    }
                    this.StockEntrustInfos = null;
                    this.StockEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<StockEntrustQueryResponse>(entrusts);
                }
            }
        }
        /// <summary>
        /// 查询股指期权委托信息
        /// </summary>
        public void QueryOptionEntrusts()
        {
            if (((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.OptionAccount) != null)
            {
                var entrusts = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetOptionEntrusts(((OptionRiskManager)this.Container).GetAccount(OptionGroupAccountType.OptionAccount));
                // A null result keeps the current list; the lock is taken only when there is a new
                // list to install.
                if (entrusts != null)
                {
                    lock (optionLock)
                    {
                        this.StockOptionEntrustInfos = null;
                        this.StockOptionEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<OptionEntrustItem>(entrusts);
                    }
                }

            }
        }


        public void QueryEntrusts()
        {
            // Starts QueryAllEntrusts on a thread-pool task and returns without waiting; the task
            // is not kept, so callers cannot tell when loading has finished.
            Task.Factory.StartNew(new Action(QueryAllEntrusts));
        }

        /// <summary>
        /// 获取期货的委托信息
        /// </summary>
        /// <returns></returns>
        public List<FutureEntrustQueryResponse> GetFutuEntrustInfos()
        {
            // Returns a copy taken under the lock, so the caller can enumerate it while updates
            // keep modifying the live collection; a null collection yields an empty list.
            lock (futuLock)
            {
                if (this.FutuEntrustInfos == null)
                {
                    return new List<FutureEntrustQueryResponse>();
                }
                else
                {
                    return this.FutuEntrustInfos.ToList();
                }
            }
        }
        /// <summary>
        /// 获取股票的委托信息
        /// </summary>
        /// <returns></returns>
        public List<StockEntrustQueryResponse> GetStockEntrustInfos()
        {
            // Copy under stockLock, as in GetFutuEntrustInfos; a null collection yields an empty
            // list.
            lock (stockLock)
            {
                if (this.StockEntrustInfos == null)
                {
                    return new List<StockEntrustQueryResponse>();
                }
                else
                {
                    return this.StockEntrustInfos.ToList();
                }
            }
        }

        /// <summary>
        /// 获取股指期权的委托信息
        /// </summary>
        /// <returns></returns>
        public List<OptionEntrustItem> GetStockOptionEntrustInfos()
        {
            // Copy under optionLock, as in GetFutuEntrustInfos; a null collection yields an empty
            // list.
            lock (optionLock)
            {
                if (this.StockOptionEntrustInfos == null)
                {
                    return new List<OptionEntrustItem>();
                }
                else
                {
                    return this.StockOptionEntrustInfos.ToList();
                }
            }
        }
        /// <param name="response"></param>
        public void UpdateResponse(QueryResponse response)
        {
            // Entry point for pushed data; a response that is not one of the three order types is
            // ignored.
            if (response is StockEntrustQueryResponse)
            {
                UpdateStockEntrust((StockEntrustQueryResponse)response);
            }
            else if (response is FutureEntrustQueryResponse)
            {
                UpdateFutuEntrust((FutureEntrustQueryResponse)response);
            }
            else if (response is OptionEntrustItem)
            {
                UpdateOptionEntrust((OptionEntrustItem)response);
            }
        }
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            // The base container is set first because QueryEntrusts and every withdraw path read
            // it. Empty collections are installed before the background query, so updates arriving
            // early are merged rather than dropped; they are then replaced when a query installs
            // its result.
            base.SetContainer(container);
            StockOptionEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<OptionEntrustItem>();
            FutuEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<FutureEntrustQueryResponse>();
            StockEntrustInfos = new System.Collections.ObjectModel.ObservableCollection<StockEntrustQueryResponse>();
            QueryEntrusts();
        }

        public OREntrustMonitor()
        {
            // The three locks are created here and are readonly, so every path locks the same
            // instance for the life of the region.
            futuLock = new object();
            stockLock = new object();
            optionLock = new object();
        }

        private void QueryAllEntrusts()
        {
            // The three queries run one after another on the same task; an exception in one stops
            // the queries after it.
            QueryFutuEntrusts();

            QueryStockEntrusts();

            QueryOptionEntrusts();

        }
    }
}
