/*
 * Keeps a grid-bound list of combination conditional commands in step with pushes from CMDService,
 * and turns grid actions into run, pause, stop, withdraw, delete and modify requests. Service
 * callbacks update a private list under a lock on CombCmdInfoColl. They then queue collection
 * inserts and view refreshes to the application dispatcher, so the bound ObservableCollection
 * grows only on the UI thread. PluginOpenedCommand attaches the handlers and sends the local and
 * server queries, and PluginClosedCommand detaches them; isInited makes a second open a no-op
 * until a close resets it. The view starts by hiding deleted items and switches to IsShow once a
 * status or header filter is applied. Selected or all commands can be exported to, and imported
 * from, a binary .mqffty file.
 */
using Prironor.Log;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Plugin.TradeCmd.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// GetInstance hands out one shared instance, but the constructor is public as well, and every
    /// instance built subscribes itself to the event aggregator.
    /// </summary>
    public class QryCombCmdVM : ViewModelBase
    {
        /// <summary>
        /// Backing delegate for CmdViewChanged. It is invoked on the dispatcher after a deletion
        /// and after RefreshCombOrderCommand commits an open row edit, so listeners can react to
        /// the changed list.
        /// </summary>
        private Action _cmdViewHanler;

        /// <summary>
        /// The add and remove accessors swap the delegate with a compare-and-exchange loop. If
        /// another thread replaced _cmdViewHanler between the read and the swap, the loop reads
        /// again and retries, so a concurrent subscription is not lost.
        /// </summary>
        public event Action CmdViewChanged
        {
            add
            {
                Action action = _cmdViewHanler;
                Action action2;
                do
                {
                    action2 = action;
                    Action value2 = (Action)Delegate.Combine(action2, value);
                    // CompareExchange returns the value it found in the field; that equals action2
                    // only when the swap actually happened, which is what ends the loop.
                    action = Interlocked.CompareExchange(ref _cmdViewHanler, value2, action2);
                }
                while ((object)action != action2);
            }
            remove
            {
                Action action = _cmdViewHanler;
                Action action2;
                do
                {
                    action2 = action;
                    Action value2 = (Action)Delegate.Remove(action2, value);
                    action = Interlocked.CompareExchange(ref _cmdViewHanler, value2, action2);
                }
                while ((object)action != action2);
            }
        }

        /// <summary>
        /// Passed as RequestID in the RequestCombEntrust that CmdOrderCommand publishes; it is set
        /// once in the constructor and not changed in this class.
        /// </summary>
        private int requestId;

        private static QryCombCmdVM instance;

        private ObservableCollection<CombCmd> combCmdInfoColl;

        /// <summary>
        /// Lookup list used by the service callbacks under the lock. New commands are added here at
        /// once, but reach CombCmdInfoColl only when the dispatcher runs the queued insert, so for
        /// a short time the two can differ.
        /// </summary>
        private List<CombCmd> _runningAndStartCombCmds;

        private CombCmd selectedCmdInfo;

        private ICollectionView viewSource;

        /// <summary>
        /// Set when the grid raises its loaded command. While it is null, EndEditingDataGrid does
        /// nothing, and CheckUserFilter ends in its catch block, which lets every item through.
        /// </summary>
        private EditableSettingDataGrid dataGrid;

        /// <summary>
        /// Guards PluginOpenedCommand so subscriptions and the initial queries happen once per
        /// open; PluginClosedCommand clears it.
        /// </summary>
        private bool isInited;

        /// <summary>
        /// Status filter text chosen through ShowCmdOrderCommand. IsShow narrows the list only for
        /// "未启动" and "已启动"; the initial "状态筛选", and any other value, leave run status unfiltered.
        /// </summary>
        private string filterStatus;

        /// <summary>
        /// Creates the instance lazily on the first call and returns the same object afterwards.
        /// </summary>
        public static QryCombCmdVM GetInstance()
        {
            if (instance == null)
            {
                instance = new QryCombCmdVM();
            }
            return instance;
        }

        public QryCombCmdVM()
        {
            requestId = -20002;
            filterStatus = "状态筛选";
            combCmdInfoColl = new ObservableCollection<CombCmd>();
            _runningAndStartCombCmds = new List<CombCmd>();
            // GetDefaultView returns the view WPF shares for this collection, so any control bound
            // to CombCmdInfoColl without its own view sees the same filter and refreshes.
            viewSource = CollectionViewSource.GetDefaultView(combCmdInfoColl);
            // This first filter hides only commands marked deleted; ShowCmdOrderCommand and the
            // grid's header filter later replace it with IsShow.
            viewSource.Filter = (object obj) => obj is CombCmd cmd && !cmd.IsDeleted;
            // Each change to the visible rows re-raises AreAllSelected, so the select-all checkbox
            // follows rows that are added or filtered in or out.
            ViewSource.CollectionChanged += ViewSource_CollectionChanged;
            UcfContext.EventAggregator.Subscribe(this);
            isInited = false;
        }

        private void ViewSource_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Assigning the getter's result back changes no row, because true means all visible
            // rows are already selected, false means none are, and null is skipped. The setter
            // then raises PropertyChanged for the header checkbox.
            AreAllSelected = AreAllSelected;
        }

        public ObservableCollection<CombCmd> CombCmdInfoColl
        {
            get
            {
                return combCmdInfoColl;
            }
            set
            {
                combCmdInfoColl = value;
            }
        }

        /// <summary>
        /// Private alias over _runningAndStartCombCmds that the callbacks use for lookups by
        /// EntrustHandle.
        /// </summary>
        private List<CombCmd> CombCmdInfoList
        {
            get
            {
                return _runningAndStartCombCmds;
            }
            set
            {
                _runningAndStartCombCmds = value;
            }
        }

        public CombCmd SelectedCmdInfo
        {
            get
            {
                return selectedCmdInfo;
            }
            set
            {
                selectedCmdInfo = value;
            }
        }

        public ICollectionView ViewSource => viewSource;

        /// <summary>
        /// Three-state summary of the visible rows only. With 3 rows and 2 selected it returns
        /// null; with all 3 selected it returns true; with none selected, or with an empty view, it
        /// returns false.
        /// </summary>
        public bool? AreAllSelected
        {
            get
            {
                List<CombCmd> list = ViewSource.Cast<CombCmd>().ToList();
                if (list.Count((CombCmd cmd) => !cmd.IsSelected) == 0 && list.Count > 0)
                {
                    return true;
                }
                if (list.Count((CombCmd cmd) => cmd.IsSelected) == 0)
                {
                    return false;
                }
                return null;
            }
            set
            {
                // A null value, from the indeterminate checkbox state, changes no rows and only
                // raises the notification.
                if (value.HasValue)
                {
                    // Only rows that pass the current filter are changed; hidden rows keep their
                    // IsSelected value.
                    foreach (CombCmd item in ViewSource)
                    {
                        item.IsSelected = value == true;
                    }
                }
                OnPropertyChanged("AreAllSelected");
            }
        }

        /// <summary>
        /// Toggles selection: when every visible row is selected it clears them all, and from a
        /// partial or empty selection it selects them all.
        /// </summary>
        public ICommand SelectAllCommand => new RelayCommand(delegate
        {
            bool value = true;
            if (AreAllSelected == value)
            {
                AreAllSelected = false;
            }
            else
            {
                AreAllSelected = true;
            }
        });

        /// <summary>
        /// Runs once per open. isInited is reset by PluginClosedCommand.
        /// </summary>
        public ICommand PluginOpenedCommand => new RelayCommand(delegate
        {
            // A second open without a close in between returns here, so the queries are not sent
            // twice.
            if (isInited)
            {
                return;
            }
            isInited = true;
            PublicDataService instance = PublicDataService.GetInstance();
            // Removing before adding leaves a single subscription even if the handler was already
            // attached; Delegate.Remove matches an equal delegate on the same target and method
            // and returns the list unchanged when there is none.
            instance.UserCombUpdateEvent = (Action<RspQryHQSnapshot, RspQryHQSnapshot>)Delegate.Remove(instance.UserCombUpdateEvent, new Action<RspQryHQSnapshot, RspQryHQSnapshot>(OnUserCombMarketUpdateEvent));
            instance = PublicDataService.GetInstance();
            instance.UserCombUpdateEvent = (Action<RspQryHQSnapshot, RspQryHQSnapshot>)Delegate.Combine(instance.UserCombUpdateEvent, new Action<RspQryHQSnapshot, RspQryHQSnapshot>(OnUserCombMarketUpdateEvent));
            // The same remove-then-add pairs are used for each CMDService event, so repeated opens
            // never stack duplicate handlers.
            CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryCmd;
            CMDService.GetInstance().OnRspQryCmdNotify += OnRspQryCmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify -= OnActionTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify += OnActionTradeCmdRsp;
            CMDService.GetInstance().RspCmdRiskNotify -= OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRiskNotify += OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify += OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdDeletedNotify -= OnDeletedCmd;
            CMDService.GetInstance().RspCmdDeletedNotify += OnDeletedCmd;
            // Both the local and the server frame are queried, with 1000 as the last argument. The
            // handlers are attached above first, so any response pushed through those events
            // during the query reaches this class.
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.mqfCmdLocal, "", "", 1000);
            CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.mqfCmdServer, "", "", 1000);
            // Re-applies the current filter to whatever the lists already hold from an earlier
            // open.
            viewSource.Refresh();
        });

        /// <summary>
        /// A deletion push does not remove the command from either list. It sets IsDeleted, which
        /// every filter used here hides, and unknown ids are ignored.
        /// </summary>
        private void OnDeletedCmd(string cmdId)
        {
            lock (CombCmdInfoColl)
            {
                CombCmd combCmd = CombCmdInfoList.FirstOrDefault((CombCmd x) => x.EntrustHandle == cmdId);
                if (combCmd != null)
                {
                    combCmd.IsDeleted = true;
                    // The refresh runs on the dispatcher because the view belongs to the UI
                    // thread, and this push may arrive on another thread.
                    Application.Current.Dispatcher.BeginInvoke((Action)delegate
                    {
                        this.viewSource?.Refresh();
                        this._cmdViewHanler?.Invoke();
                    });
                }
            }
        }

        /// <summary>
        /// Detaches every handler that PluginOpenedCommand attached. The lists keep their commands,
        /// so reopening shows them again while the new queries update them.
        /// </summary>
        public ICommand PluginClosedCommand => new RelayCommand(delegate
        {
            PublicDataService instance = PublicDataService.GetInstance();
            instance.UserCombUpdateEvent = (Action<RspQryHQSnapshot, RspQryHQSnapshot>)Delegate.Remove(instance.UserCombUpdateEvent, new Action<RspQryHQSnapshot, RspQryHQSnapshot>(OnUserCombMarketUpdateEvent));
            CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryCmd;
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreateTradeCmdRsp;
            CMDService.GetInstance().RspActionTradeCmdNotify -= OnActionTradeCmdRsp;
            CMDService.GetInstance().RspCmdRiskNotify -= OnCmdCmdRiskRsp;
            CMDService.GetInstance().RspCmdRunStautsNotify -= OnCmdRunStatusRsp;
            CMDService.GetInstance().RspCmdDeletedNotify -= OnDeletedCmd;
            // Clearing the flag lets the next open subscribe and query again.
            isInited = false;
        });

        /// <summary>
        /// Double-clicking a row withdraws its command, with the usual confirmation, only when
        /// BizConfig.IsClickWithdraw is on. Clicks outside a row, or without an ExCommandParameter,
        /// do nothing.
        /// </summary>
        public ICommand MouseDoubleClickCommand => new RelayCommand<object>(delegate (object parameter)
        {
            var exCommandParameter = parameter as ExCommandParameter;
            if (exCommandParameter == null)
            {
                return;
            }
            RoutedEventArgs e = (RoutedEventArgs)exCommandParameter.EventArgs;
            DataGridRow dataGridRowByRoutedEventArgs = null;
            if (e != null)
            {
                dataGridRowByRoutedEventArgs = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            }
            if (dataGridRowByRoutedEventArgs == null)
            {
                return;
            }
            if (exCommandParameter.Sender is DataGrid dataGrid && dataGrid.CurrentColumn != null)
            {
                object header = dataGrid.CurrentColumn.Header;
                // Columns are matched by header text against localized resources, so the price,
                // amount and command columns, and any column with an HsCheckBox header, never
                // trigger a withdraw from a double-click.
                if ((header.ToString() == ResourceUtility.LoadString("TXT_ENTRUST_PRICE") || header.ToString() == ResourceUtility.LoadString("TXT_ENTRUST_AMOUNT") || header.ToString() == ResourceUtility.LoadString("TXT_COLUMN_COMMAND")) | (header is HsCheckBox))
                {
                    return;
                }
            }
            if (dataGridRowByRoutedEventArgs.DataContext is CombCmd order && ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
            {
                WithdrawCombCmd(order);
            }
        });

        /// <summary>
        /// Stores the grid for later commits and filter lookups, and detaches before attaching the
        /// header-filter handler so that reloading the grid does not attach it twice.
        /// </summary>
        public ICommand CombCmdDataGridLodedCommand => new RelayCommand<object>(delegate (object parameters)
        {
            if (parameters is ExCommandParameter exCommandParameter)
            {
                dataGrid = exCommandParameter.Sender as EditableSettingDataGrid;
                if (dataGrid != null)
                {
                    dataGrid.CustomHeaderFilter -= OnCustomHeaderFilter;
                    dataGrid.CustomHeaderFilter += OnCustomHeaderFilter;
                }
            }
        });

        /// <summary>
        /// Takes over the grid's header filtering: the event is marked handled, and assigning
        /// IsShow as the view's filter makes the view filter again with the grid's current
        /// FilterConditions.
        /// </summary>
        private void OnCustomHeaderFilter(object sender, HsDataGridCustomFilterEventArgs e)
        {
            e.Handled = true;
            try
            {
                // Any pending row edit is committed first, because a WPF collection view cannot be
                // refreshed while one of its items is being edited.
                EndEditingDataGrid();
                viewSource.Filter = IsShow;
            }
            catch (Exception ex)
            {
                // A failure here is logged, and the previous filter stays in place.
                NLogger.LogSysError(string.Format("过滤出现异常:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Sends an empty trade-command query through ClientService. If the grid passed as
        /// parameter is in the middle of a row edit, the edit is committed, the view refreshed and
        /// CmdViewChanged raised.
        /// </summary>
        public ICommand RefreshCombOrderCommand => new RelayCommand<object>(delegate (object parameter)
        {
            ReqQryTradeCmdFeild request = new ReqQryTradeCmdFeild();
            ClientService.GetInstance().ReqQryTradeCmd(request);
            if (parameter is EditableSettingDataGrid editableSettingDataGrid && editableSettingDataGrid.IsEditingRow)
            {
                editableSettingDataGrid.CommitDatagridRowEdited();
                viewSource?.Refresh();
                this._cmdViewHanler?.Invoke();
            }
        });

        /// <summary>
        /// Acts on SelectedCmdInfo only; RunCmdOrder does nothing when no row is selected.
        /// </summary>
        public ICommand CmdRunCommand => new RelayCommand<object>(delegate
        {
            RunCmdOrder(SelectedCmdInfo);
        });

        public ICommand CmdPauseCommand => new RelayCommand<object>(delegate
        {
            PauseCmdOrder(SelectedCmdInfo);
        });

        /// <summary>
        /// Stop goes through WithdrawCombCmd with its prompt, so a Running command is refused with
        /// a message.
        /// </summary>
        public ICommand CmdStopCommand => new RelayCommand<object>(delegate
        {
            WithdrawCombCmd(SelectedCmdInfo);
        });

        public ICommand CmdOrderCommand => new RelayCommand<object>(delegate
        {
            // The order plugin is opened first, so the published request below is sent after the
            // window has been requested.
            ShowCombOrder();
            if (SelectedCmdInfo == null)
            {
                return;
            }
            // ExchangeType is always "UF" here. The other fields are copied from the selected
            // order; with none selected the order window opens without them.
            RequestCombEntrust value = new RequestCombEntrust
            {
                RequestID = requestId,
                EntrustCode = SelectedCmdInfo.Code,
                ExchangeType = "UF",
                EntrustBs = SelectedCmdInfo.EntrustBs,
                EntrustPrice = SelectedCmdInfo.EntrustPrice,
                LegInfo = SelectedCmdInfo.LegInfo
            };
            UcfContext.EventAggregator.Publish(value);
        });

        /// <summary>
        /// Works through the visible rows only, so selected rows hidden by a filter are skipped. A
        /// Running command is logged and skipped, and every other selected command is started on
        /// the frame that matches its IsServer flag.
        /// </summary>
        public ICommand StartCheckedCommand => new RelayCommand(delegate
        {
            if (ViewSource.Cast<CombCmd>().Count((CombCmd cmd) => cmd.IsSelected) == 0)
            {
                NLogger.LogBusiWarn("请选择需要启动的条件单");
                return;
            }
            foreach (CombCmd item in ViewSource)
            {
                if (!item.IsSelected)
                {
                    continue;
                }
                if (item.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
                {
                    NLogger.LogBusiWarn($"条件单{item.entrustHandle}已启动，不能进行批量启动动作");
                }
                else if (item.IsServer)
                {
                    CMDService.GetInstance().Run(TradeCmdFrameType.mqfCmdServer, "", item.entrustHandle);
                }
                else
                {
                    CMDService.GetInstance().Run(TradeCmdFrameType.mqfCmdLocal, "", item.entrustHandle);
                }
            }
        });

        /// <summary>
        /// Pausing skips Running commands, which are logged as errors, and already paused ones,
        /// which get a warning. Every other selected command is paused on its own frame.
        /// </summary>
        public ICommand PauseCheckedCommand => new RelayCommand(delegate
        {
            if (ViewSource.Cast<CombCmd>().Count((CombCmd cmd) => cmd.IsSelected) == 0)
            {
                NLogger.LogBusiWarn("请选择需要暂停的条件单");
                return;
            }
            foreach (CombCmd item in ViewSource)
            {
                if (!item.IsSelected)
                {
                    continue;
                }
                if (item.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
                {
                    NLogger.LogBusiError($"条件单{item.entrustHandle}已启动，不能进行批量暂停动作");
                }
                else if (item.RunStatus == CmdRunStatus.mqfCmdRunStatusPause)
                {
                    NLogger.LogBusiWarn($"条件单{item.entrustHandle}已暂停");
                }
                else if (item.IsServer)
                {
                    CMDService.GetInstance().Pause(TradeCmdFrameType.mqfCmdServer, "", item.entrustHandle);
                }
                else
                {
                    CMDService.GetInstance().Pause(TradeCmdFrameType.mqfCmdLocal, "", item.entrustHandle);
                }
            }
        });

        /// <summary>
        /// Stopping follows the same rule as starting: selected Running commands are logged and
        /// skipped, and the rest are stopped on their own frame.
        /// </summary>
        public ICommand StopCheckedCommand => new RelayCommand(delegate
        {
            if (ViewSource.Cast<CombCmd>().Count((CombCmd cmd) => cmd.IsSelected) == 0)
            {
                NLogger.LogBusiWarn("请选择需要停止的条件单");
                return;
            }
            foreach (CombCmd item in ViewSource)
            {
                if (!item.IsSelected)
                {
                    continue;
                }
                if (item.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
                {
                    NLogger.LogBusiWarn($"条件单{item.entrustHandle}已启动,不能批量停止");
                }
                else if (item.IsServer)
                {
                    CMDService.GetInstance().Stop(TradeCmdFrameType.mqfCmdServer, "", item.entrustHandle);
                }
                else
                {
                    CMDService.GetInstance().Stop(TradeCmdFrameType.mqfCmdLocal, "", item.entrustHandle);
                }
            }
        });

        /// <summary>
        /// Unlike the other bulk actions, delete acts only on selected orders that are in the
        /// Running state. deleteCount counts the delete requests sent, not confirmed deletions.
        /// </summary>
        public ICommand DeleteCheckedCommand => new RelayCommand(delegate
        {
            int deleteCount = 0;
            if (ViewSource.Cast<CombCmd>().Count((CombCmd cmd) => cmd.IsSelected) == 0)
            {
                NLogger.LogBusiWarn("请选择需要删除的条件单");
                return;
            }
            // The confirmation comes before any request is sent, so Cancel leaves every command
            // untouched.
            MessageBoxResult messageBoxResult = HsMessageBox.Show("删除条件单会终止条件单的执行，且不产生指令报文，是否继续？", "条件单", MessageBoxButton.OKCancel);
            if (messageBoxResult != MessageBoxResult.OK)
            {
                return;
            }
            foreach (CombCmd item in ViewSource)
            {
                if (item.IsSelected && item.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
                {
                    CMDService.GetInstance().DeleteCmd(item.entrustHandle);
                    deleteCount++;
                }
            }
            // The count reaches 0 when none of the selected rows is Running; that case gets a
            // warning instead of the summary.
            if (deleteCount == 0)
            {
                NLogger.LogBusiWarn("选择的条件单中没有已启动的条件单需要删除");
                return;
            }
            NLogger.LogBusiInfo($"本次共删除 {deleteCount} 条条件单");
        });

        public ICommand WithdrawAllCommand => new RelayCommand(delegate
        {
            // Collects every command in CombCmdInfoColl whose RunStatus is not Running, whether it
            // is visible or not and including ones marked deleted; that count is shown in the
            // confirmation text.
            List<CombCmd> runningCmd = (from x in CombCmdInfoColl
                                        where x.RunStatus != CmdRunStatus.mqfCmdRunStatusRunning
                                        select x).ToList();
            if (runningCmd.Count == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("INFO_NO_CMD_TO_WITHDRAW"), ResourceUtility.LoadString("TXT_WITHDRAW_ALL_CMD"));
                return;
            }
            MessageBoxResult messageBoxResult = HsMessageBox.Show(string.Format(ResourceUtility.LoadString("INFO_WITHDRAW_ALL_CMD_CONFIRM"), runningCmd.Count), ResourceUtility.LoadString("TXT_WITHDRAW_ALL_CMD"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
            if (messageBoxResult == MessageBoxResult.OK)
            {
                // Withdrawals run on a pool thread with showPrompt false, so WithdrawCombCmd shows
                // no per-command dialog, and the requests are sent without holding up the UI.
                Task.Factory.StartNew(delegate
                {
                    foreach (CombCmd item in runningCmd)
                    {
                        WithdrawCombCmd(item, showPrompt: false);
                    }
                });
            }
        });

        /// <summary>
        /// When the price editor loses focus, it becomes read-only again, and NewEntrustPrice is
        /// compared with EntrustPrice. A change is sent only for a NotRun or Pause command and only
        /// after a Yes; a refused status or a No puts NewEntrustPrice back to EntrustPrice.
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand => new RelayCommand<object>(delegate (object parameter)
        {
            if (!(parameter is HsNumericUpDown numb))
            {
                return;
            }
            numb.IsReadOnly = true;
            numb.HideUpDownButtons = HideUpDownButtons.Both;
            CombCmd combCmd = numb.DataContext as CombCmd;
            // Commands with this exact CmdName get a message and no modify request; the grid edit
            // is committed and the method returns.
            if (combCmd.CmdName == "盘中双腿组合下单")
            {
                HsMessageBox.Show("盘中双腿组合下单不支持批量托改价");
                EndEditingDataGrid();
                return;
            }
            if (combCmd.NewEntrustPrice != combCmd.EntrustPrice)
            {
                // Example: a Running command with EntrustPrice 10 and NewEntrustPrice 11 gets the
                // failure message, and NewEntrustPrice goes back to 10.
                if ((combCmd.RunStatus != CmdRunStatus.mqfCmdRunStatusNotRun) && (combCmd.RunStatus != CmdRunStatus.mqfCmdRunStatusPause))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("INFO_CMD_MODIFY_FAILED"));
                    combCmd.NewEntrustPrice = combCmd.EntrustPrice;
                    EndEditingDataGrid();
                    return;
                }
                MessageBoxResult messageBoxResult = HsMessageBox.Show(string.Format(ResourceUtility.LoadString("INFO_CMD_MODIFY_PRICE_CONFIRM"), numb.Value), ResourceUtility.LoadString("TXT_CMD_MODIFY_PRICE"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // Only the price is new; the amount and remark are sent as they stand, because
                    // the request carries all three fields.
                    TradeCmdParam tradeCmdParam = new TradeCmdParam
                    {
                        EntrustPrice = combCmd.NewEntrustPrice,
                        EntrustAmount = combCmd.EntrustAmount,
                        Remark = combCmd.Remark
                    };
                    // The server branch ignores the result and leaves EntrustPrice as it was.
                    // OnRspQryCmd and OnCmdRunStatusRsp are the places here that set EntrustPrice
                    // from pushed data.
                    if (combCmd.IsServer)
                    {
                        CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdServer, "", combCmd.EntrustHandle, tradeCmdParam);
                    }
                    else
                    {
                        // For the local frame, a result of 0 is treated as success and the new
                        // price becomes EntrustPrice; any other result puts the edit back.
                        int result = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdLocal, "", combCmd.EntrustHandle, tradeCmdParam);
                        if (result != 0)
                        {
                            combCmd.NewEntrustPrice = combCmd.EntrustPrice;
                        }
                        else
                        {
                            combCmd.EntrustPrice = combCmd.NewEntrustPrice;
                        }
                    }
                }
                else
                {
                    combCmd.NewEntrustPrice = combCmd.EntrustPrice;
                }
            }
            EndEditingDataGrid();
        });

        /// <summary>
        /// Same flow as the price editor, but for EntrustAmount and NewEntrustAmount, and with the
        /// extra truncation step below.
        /// </summary>
        public ICommand EntrustAmountLostFocusCommand => new RelayCommand<object>(delegate (object parameter)
        {
            if (!(parameter is HsNumericUpDown numb))
            {
                return;
            }
            numb.IsReadOnly = true;
            // Amounts are truncated toward zero, so 10.7 becomes 10 before comparison and
            // confirmation. A cleared box is left as it is.
            if (numb.Value != null)
            {
                numb.Value = (int)numb.Value;
            }
            numb.HideUpDownButtons = HideUpDownButtons.Both;
            CombCmd combCmd = numb.DataContext as CombCmd;
            // The comparison and the confirmation text both use the value after truncation, so the
            // dialog shows the whole number that is sent.
            if (combCmd.NewEntrustAmount != combCmd.EntrustAmount)
            {
                if ((combCmd.RunStatus != CmdRunStatus.mqfCmdRunStatusNotRun) && (combCmd.RunStatus != CmdRunStatus.mqfCmdRunStatusPause))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("INFO_CMD_MODIFY_FAILED"));
                    combCmd.NewEntrustAmount = combCmd.EntrustAmount;
                    EndEditingDataGrid();
                    return;
                }
                MessageBoxResult messageBoxResult = HsMessageBox.Show(string.Format(ResourceUtility.LoadString("INFO_CMD_MODIFY_AMOUNT_CONFIRM"), numb.Value), ResourceUtility.LoadString("TXT_CMD_MODIFY_AMOUNT"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (messageBoxResult == MessageBoxResult.Yes)
                {
                    // The current price and remark are sent unchanged with the new amount.
                    TradeCmdParam tradeCmdParam = new TradeCmdParam
                    {
                        EntrustPrice = combCmd.EntrustPrice,
                        EntrustAmount = combCmd.NewEntrustAmount,
                        Remark = combCmd.Remark
                    };
                    if (combCmd.IsServer)
                    {
                        CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdServer, "", combCmd.EntrustHandle, tradeCmdParam);
                    }
                    else
                    {
                        // As for price, a local result of 0 keeps the new amount, and any other
                        // result restores NewEntrustAmount from EntrustAmount.
                        int result = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdLocal, "", combCmd.EntrustHandle, tradeCmdParam);
                        if (result != 0)
                        {
                            combCmd.NewEntrustAmount = combCmd.EntrustAmount;
                        }
                        else
                        {
                            combCmd.EntrustAmount = combCmd.NewEntrustAmount;
                        }
                    }
                }
                else
                {
                    combCmd.NewEntrustAmount = combCmd.EntrustAmount;
                }
            }
            EndEditingDataGrid();
        });

        /// <summary>
        /// Remark edits have no status check and no confirmation; a request is sent whenever the
        /// text differs from the stored remark.
        /// </summary>
        public ICommand RemarkLostFocusCommand => new RelayCommand<object>(delegate (object parameter)
        {
            TextBox textBox = parameter as TextBox;
            CombCmd combCmd = textBox.DataContext as CombCmd;
            if (textBox.Text != combCmd.Remark)
            {
                TradeCmdParam tradeCmdParam = new TradeCmdParam
                {
                    EntrustPrice = combCmd.EntrustPrice,
                    EntrustAmount = combCmd.EntrustAmount,
                    Remark = textBox.Text
                };
                // The old remark is kept so the text box can be set back if the modify call
                // returns a nonzero result.
                string remark = combCmd.Remark;
                // Remark is updated before the request is sent, on both frames.
                combCmd.Remark = textBox.Text;
                int result = 0;
                result = ((!combCmd.IsServer) ? CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdLocal, "", combCmd.EntrustHandle, tradeCmdParam) : CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.mqfCmdServer, "", combCmd.EntrustHandle, tradeCmdParam));
                if (result != 0)
                {
                    textBox.Text = remark;
                }
            }
        });

        /// <summary>
        /// Stores the chosen status text, commits any open edit, and applies IsShow, which both the
        /// status filter and the grid's column filters use.
        /// </summary>
        public ICommand ShowCmdOrderCommand => new RelayCommand<string>(delegate (string filterValue)
        {
            filterStatus = filterValue;
            EndEditingDataGrid();
            viewSource.Filter = IsShow;
        });

        /// <summary>
        /// Filter for the view. Deleted commands are always hidden. With "未启动" only NotRun commands
        /// pass, and with "已启动" NotRun and Pause commands are hidden. What remains must also pass
        /// CheckUserFilter.
        /// </summary>
        public bool IsShow(object obj)
        {
            if (!(obj is CombCmd combCmd))
            {
                return false;
            }
            if (combCmd == null || combCmd.IsDeleted ||
                (filterStatus == "未启动" && combCmd.RunStatus != CmdRunStatus.mqfCmdRunStatusNotRun)
                || (filterStatus == "已启动" && (combCmd.RunStatus == CmdRunStatus.mqfCmdRunStatusNotRun || combCmd.RunStatus == CmdRunStatus.mqfCmdRunStatusPause))
                )
            {
                return false;
            }
            return CheckUserFilter(combCmd);
        }

        /// <summary>
        /// Each FilterConditions entry maps a CombCmd property name to a list of accepted values,
        /// and an item passes only if it matches every entry. Keys that name no property are
        /// ignored. Example: { Code: [A, B] } passes Code A and hides Code C.
        /// </summary>
        private bool CheckUserFilter(CombCmd order)
        {
            try
            {
                var filterConditions = dataGrid.FilterConditions;
                if (filterConditions == null || filterConditions.Count == 0)
                {
                    return true;
                }
                return filterConditions.All(delegate (KeyValuePair<string, List<FilterCondition>> f)
                {
                    PropertyInfo property = order.GetType().GetProperty(f.Key);
                    if (property == null)
                    {
                        return true;
                    }
                    // Values are read by reflection from the item's runtime type on each call,
                    // once per entry.
                    object val = property.GetValue(order, null);
                    if (val == null && f.Value == null)
                    {
                        return true;
                    }
                    // Equals compares the stored filter value with the boxed property value, so
                    // the types must match too: a string "1" does not equal an int 1.
                    return f.Value.Any((FilterCondition v) => v.Value.Equals(val));
                });
            }
            catch (Exception ex)
            {
                // Any exception during matching is logged with the command's CombiNo, and the item
                // is shown rather than hidden.
                NLogger.LogSysError($"组合指令{order.CombiNo}过滤出现异常：{ex.Message}");
                return true;
            }
        }

        /// <summary>
        /// Commits the grid's current row edit before a filter change or after a cell edit
        /// finishes; it does nothing until the grid has loaded.
        /// </summary>
        private void EndEditingDataGrid()
        {
            if (dataGrid != null)
            {
                dataGrid.CommitDatagridRowEdited();
            }
        }

        /// <summary>
        /// Opens the details view for the command passed from the row; other parameter types are
        /// ignored.
        /// </summary>
        public ICommand DetailCommand => new RelayCommand<object>(delegate (object parameter)
        {
            if (parameter is CombCmd combCmd)
            {
                QryDetailsManager.Open(combCmd.EntrustHandle);
            }
        });

        /// <summary>
        /// Reads a .mqffty file laid out as a header string that must contain
        /// CombCmd.cmdFileVersionFlag, an Int32 record count, and then that many records. Each
        /// record is read by CombCmd.ReadFromFile with the header passed in, and the resulting list
        /// is shown in a modal TradeCmdImportView owned by the main window.
        /// </summary>
        public ICommand ImportCommand => new RelayCommand(delegate
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".mqffty",
                Filter = "条件单文件(.mqffty)|*.mqffty"
            };
            bool? dialogResult = openFileDialog.ShowDialog();
            if (dialogResult.GetValueOrDefault() != true)
            {
                return;
            }
            BinaryReader binaryReader = null;
            try
            {
                // FileMode.Open throws if the file is missing or locked; the catch below shows
                // that message.
                binaryReader = new BinaryReader(new FileStream(openFileDialog.FileName, FileMode.Open));
                string fileHeader = binaryReader.ReadString();
                if (!fileHeader.Contains(CombCmd.cmdFileVersionFlag))
                {
                    HsMessageBox.Show("导入文件类型和版本不对");
                    binaryReader.Close();
                    return;
                }
                // The count comes from the file. A count of 0 or less reads no records and still
                // opens an empty import view.
                int recordCount = binaryReader.ReadInt32();
                List<CombCmd> list = new List<CombCmd>();
                string message = string.Empty;
                for (int i = 0; i < recordCount; i++)
                {
                    CombCmd combCmd = new CombCmd();
                    // A record is added to the list whether ReadFromFile succeeds or not; a
                    // failure also shows the parser's message.
                    if (!combCmd.ReadFromFile(binaryReader, fileHeader, ref message))
                    {
                        HsMessageBox.Show("文件解析出错 : " + message);
                    }
                    else
                    {
                        string.Join("|", from l in combCmd.LegInfo
                                         select (!(ClientService.GetInstance().GetUserBaseByStrAcount(l.FundAccount) is UserBase userBase)) ? l.FundAccount : userBase.BusiName);
                    }
                    list.Add(combCmd);
                }
                new TradeCmdImportView(list)
                {
                    Owner = PBoxContext.MainWindow
                }.ShowDialog();
            }
            catch (Exception ex)
            {
                HsMessageBox.Show(ex.Message);
            }
            // Closes the reader after a finished import or after an exception; the
            // version-mismatch path closes it itself before returning.
            binaryReader?.Close();
        });

        /// <summary>
        /// Exports the NotRun and Pause commands from the full collection, including hidden ones,
        /// in the layout ImportCommand reads: cmdFileVersion, an Int32 count, then one record per
        /// command.
        /// </summary>
        public ICommand ExportCommand => new RelayCommand(delegate
        {
            List<CombCmd> ordersToExport = new List<CombCmd>();
            // The snapshot is taken under the same lock the service callbacks use, so the list
            // does not change while the query runs.
            lock (CombCmdInfoColl)
            {
                ordersToExport = (from x in CombCmdInfoColl
                                  where x.RunStatus == CmdRunStatus.mqfCmdRunStatusNotRun || x.runStatus == CmdRunStatus.mqfCmdRunStatusPause
                                  select x).ToList();
            }
            if (ordersToExport.Count == 0)
            {
                HsMessageBox.Show("没有可导出的条件单");
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".mqffty",
                Filter = "条件单文件(.mqffty)|*.mqffty",
                FilterIndex = 1,
                FileName = $"条件单_{DateTime.Now:yyyyMMddHHmmss}"
            };
            bool? dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult.GetValueOrDefault() != true || !dialogResult.HasValue)
            {
                return;
            }
            BinaryWriter binaryWriter;
            try
            {
                // FileMode.Create overwrites an existing file of the same name.
                binaryWriter = new BinaryWriter(new FileStream(saveFileDialog.FileName, FileMode.Create));
                binaryWriter.Write(CombCmd.cmdFileVersion);
                binaryWriter.Write(ordersToExport.Count);
            }
            catch (IOException ex)
            {
                // Only IOException is caught while opening the file and writing the header; in
                // that case the user is told that the file may be open or protected.
                HsMessageBox.Show(ex.Message + ",该文件已被打开或保护，请关闭该文件后再保存");
                return;
            }
            string message = string.Empty;
            bool writeFailed = false;
            foreach (CombCmd item in ordersToExport)
            {
                // Writing stops at the first record that fails, and the message then names that
                // command's EntrustHandle and Code.
                if (!item.WriteToFile(binaryWriter, ref message))
                {
                    message = $"\n组合条件单 条件单编号:{item.EntrustHandle} 组合代码：{item.Code} 资金账户导出失败,原因：{message}";
                    writeFailed = true;
                    break;
                }
            }
            if (writeFailed)
            {
                HsMessageBox.Show(message);
            }
            else
            {
                HsMessageBox.Show("条件单保存成功!");
            }
            binaryWriter.Close();
        });

        /// <summary>
        /// Handles query results. A null StrategyKey is first turned into "", and only commands
        /// with an empty key are handled here. On success a new CmdId is added at the top of both
        /// lists, and a known one has its fields overwritten; an error result is logged.
        /// </summary>
        public void OnRspQryCmd(Prironor.DataModel.TradeCmd.TradeCmd rsp)
        {
            if (string.IsNullOrEmpty(rsp.StrategyKey))
            {
                rsp.StrategyKey = "";
            }
            if (rsp == null || rsp.StrategyKey != "")
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                // The conversion runs before the lock, so it does not hold up other callbacks.
                CombCmd combCmd = this.TransTradecmdToPanelCmd(rsp);
                lock (CombCmdInfoColl)
                {
                    CombCmd existingCmd = CombCmdInfoList.FirstOrDefault((CombCmd x) => x.EntrustHandle == rsp.CmdId);
                    if (existingCmd == null)
                    {
                        // The list insert happens at once under the lock, so a second push for the
                        // same CmdId finds it even before the dispatcher has added it to the bound
                        // collection.
                        CombCmdInfoList.Insert(0, combCmd);
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                         {
                             this.CombCmdInfoColl.Insert(0, combCmd);
                             this.viewSource?.Refresh();
                         });
                    }
                    else
                    {
                        // Only these fields are copied into the existing object; properties not
                        // listed, such as Code or LegInfo, keep their first values.
                        existingCmd.ExchangeType = combCmd.ExchangeType;
                        existingCmd.EntrustBs = combCmd.EntrustBs;
                        existingCmd.FuturesDirection = combCmd.FuturesDirection;
                        existingCmd.HedgeType = combCmd.HedgeType;
                        existingCmd.EntrustPrice = combCmd.EntrustPrice;
                        existingCmd.EntrustAmount = combCmd.EntrustAmount;
                        existingCmd.Remark = combCmd.Remark;
                        existingCmd.RunStatus = combCmd.RunStatus;
                        existingCmd.StrategyStatus = combCmd.StrategyStatus;
                        existingCmd.EntrustDate = combCmd.EntrustDate;
                        existingCmd.EntrustTime = combCmd.EntrustTime;
                        existingCmd.ErrorMessage = combCmd.ErrorMessage;
                        existingCmd.TradeAmount = combCmd.TradeAmount;
                        existingCmd.TradePrice = combCmd.TradePrice;
                        existingCmd.CancelAmount = combCmd.CancelAmount;
                        existingCmd.UpdateTime = combCmd.UpdateTime;
                        // A refresh is queued because RunStatus may have changed, and RunStatus
                        // decides which rows IsShow lets through.
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {
                            this.viewSource?.Refresh();
                        });
                    }
                    return;
                }
            }
            NLogger.LogBusiError("查询条件单返回失败：" + rsp.ErrorInfo, "");
        }

        /// <summary>
        /// Handles creation responses with the same StrategyKey rule. A successful response adds
        /// the command if its CmdId is new but never updates an existing one. Success and failure
        /// are both logged at info level, the success line with the status and strategy display
        /// names.
        /// </summary>
        public void OnCreateTradeCmdRsp(Prironor.DataModel.TradeCmd.TradeCmd rsp, int nRequestID, bool bIsLast)
        {
            if (string.IsNullOrEmpty(rsp.StrategyKey))
            {
                rsp.StrategyKey = "";
            }
            if (rsp == null || rsp.StrategyKey != "")
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                CombCmd combCmd = this.TransTradecmdToPanelCmd(rsp);
                lock (CombCmdInfoColl)
                {
                    if (CombCmdInfoList.FirstOrDefault((CombCmd x) => x.EntrustHandle == rsp.CmdId) == null)
                    {
                        CombCmdInfoList.Insert(0, combCmd);
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {
                            this.CombCmdInfoColl.Insert(0, combCmd);
                            this.viewSource?.Refresh();
                        });
                    }
                }
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("CMD_SUCCESSED"), rsp.CmdId, DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoCmdStatus, rsp.RunStatus), DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoStrategyStatus, rsp.StrategyStatus), rsp.EntrustCode, EntrustConverter.GetBs(rsp.EntrustBs), rsp.EntrustPrice, rsp.EntrustAmount));
            }
            else
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("CMD_FAILED"), rsp.ErrorInfo));
            }
        }

        public void OnActionTradeCmdRsp(RspActionTradeCmdFeild rsp)
        {
        }

        /// <summary>
        /// Records the risk check result on a known command with an empty StrategyKey: Reject sets
        /// RiskStatus 2, Pass sets 1, anything else 0, and riskContent goes into ErrorMessage.
        /// Unknown ids are ignored, and no refresh is queued.
        /// </summary>
        public void OnCmdCmdRiskRsp(Prironor.DataModel.TradeCmd.TradeCmd rsp, RiskType riskType, string riskContent)
        {
            if (string.IsNullOrEmpty(rsp.StrategyKey))
            {
                rsp.StrategyKey = "";
            }
            if (rsp == null || rsp.StrategyKey != "")
            {
                return;
            }
            lock (CombCmdInfoColl)
            {
                string cmdHandle = rsp.CmdId;
                CombCmd combCmd = CombCmdInfoList.FirstOrDefault((CombCmd x) => x.EntrustHandle == cmdHandle);
                if (combCmd != null)
                {
                    if (riskType == RiskType.mqfCmdRiskReject)
                    {
                        combCmd.RiskStatus = 2;
                    }
                    else if (riskType == RiskType.mqfCmdRiskPass)
                    {
                        combCmd.RiskStatus = 1;
                    }
                    else
                    {
                        combCmd.RiskStatus = 0;
                    }
                    combCmd.ErrorMessage = riskContent;
                }
            }
        }

        /// <summary>
        /// Handles run-status pushes. An unknown CmdId is converted and added at the top just like
        /// a query result. A known command gets its status, prices, amounts, remark, message and
        /// times overwritten. The push is logged in both cases.
        /// </summary>
        public void OnCmdRunStatusRsp(Prironor.DataModel.TradeCmd.TradeCmd cmd, int errorNo, string message)
        {
            if (string.IsNullOrEmpty(cmd.StrategyKey))
            {
                cmd.StrategyKey = "";
            }
            if (cmd == null || cmd.StrategyKey != "")
            {
                return;
            }
            lock (CombCmdInfoColl)
            {
                bool runStatusChanged = false;
                CombCmd combCmd = CombCmdInfoList.FirstOrDefault((CombCmd x) => x.EntrustHandle == cmd.CmdId);
                if (combCmd == null)
                {
                    // The new object is also kept in addedCmd so the dispatcher delegate inserts
                    // the same instance that went into the list.
                    CombCmd addedCmd = (combCmd = TransTradecmdToPanelCmd(cmd));
                    CombCmdInfoList.Insert(0, combCmd);
                    Application.Current.Dispatcher.BeginInvoke((Action)delegate
                    {
                        this.CombCmdInfoColl.Insert(0, addedCmd);
                        this.viewSource?.Refresh();
                    });
                }
                else
                {
                    // The pushed RunStatus is an int, so the comparison is done on the enum's
                    // integer value.
                    if ((int)combCmd.RunStatus != cmd.RunStatus)
                    {
                        combCmd.RunStatus = (CmdRunStatus)cmd.RunStatus;
                        runStatusChanged = true;
                    }
                    combCmd.StrategyStatus = (StrategyStatus)cmd.StrategyStatus;
                    combCmd.EntrustPrice = cmd.EntrustPrice;
                    combCmd.EntrustAmount = cmd.EntrustAmount;
                    combCmd.Remark = cmd.Remark;
                    combCmd.ErrorMessage = message;
                    combCmd.TradeAmount = cmd.TradeAmount;
                    combCmd.TradePrice = cmd.TradePrice;
                    combCmd.CancelAmount = cmd.CancelAmount;
                    combCmd.UpdateTime = cmd.UpdateTime;
                    // Every run-status push resets RiskStatus: 3 when StrategyStatus is Invalid,
                    // otherwise 0. Any value set by the risk callback is overwritten.
                    if (cmd.StrategyStatus != (int)StrategyStatus.Invalid)
                    {
                        combCmd.RiskStatus = 0;
                    }
                    else
                    {
                        combCmd.RiskStatus = 3;
                    }
                    // The view is refreshed only when the run status changed, since that is the
                    // field the status filter reads. Example: with "已启动" selected, a command going
                    // from NotRun to Running shows up after this refresh.
                    if (runStatusChanged)
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {
                            this.viewSource?.Refresh();
                        });
                    }
                }
            }
            NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("CMD_CMDRUN_STATUS_CHANGED"), cmd.CmdId, DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoCmdStatus, cmd.RunStatus), DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoStrategyStatus, cmd.StrategyStatus), cmd.EntrustCode, EntrustConverter.GetBs(cmd.EntrustBs), cmd.EntrustPrice, cmd.EntrustAmount));
        }

        /// <summary>
        /// On a user-combination market update, finds the commands whose code equals the
        /// combination's CombCode and whose RunStatus is NotRun. ActionUserComb is then called for
        /// each one on a pool thread, with 0 as the last argument.
        /// </summary>
        private void OnUserCombMarketUpdateEvent(RspQryHQSnapshot preItem, RspQryHQSnapshot item)
        {
            // item must be a UserCombContractMarketData; any other snapshot type makes this cast
            // throw.
            UserCombContractModel userComb = ((UserCombContractMarketData)item).GetUserCombContract();
            List<CombCmd> runningCmd;
            // The matching commands are copied under the lock, so the pool thread works on its own
            // list while callbacks keep changing the shared one.
            lock (CombCmdInfoColl)
            {
                runningCmd = CombCmdInfoList.Where((CombCmd x) => x.code == userComb.CombCode && x.RunStatus == CmdRunStatus.mqfCmdRunStatusNotRun).ToList();
            }
            Task.Factory.StartNew(delegate
            {
                foreach (CombCmd item2 in runningCmd)
                {
                    CMDClientService.GetInstance().ActionUserComb(item2, userComb, 0);
                }
            });
        }

        /// <summary>
        /// Asks the host, through the event aggregator, to open the plugin with id 20010.
        /// </summary>
        private void ShowCombOrder()
        {
            OpenPlugined value = new OpenPlugined(20010);
            UcfContext.EventAggregator.Publish(value);
        }

        /// <summary>
        /// Shows the existing group-order window if it is hidden; if none exists yet, it asks the
        /// host to open plugin 40100. A window that is already visible is left as it is.
        /// </summary>
        private void OpenGroupOrderWindow()
        {
            if (PBoxContext.GroupOrderWnd != null)
            {
                if (PBoxContext.GroupOrderWnd.Visibility == Visibility.Hidden)
                {
                    PBoxContext.GroupOrderWnd.Show();
                }
            }
            else
            {
                OpenPlugined value = new OpenPlugined(40100);
                UcfContext.EventAggregator.Publish(value);
            }
        }

        /// <summary>
        /// Same pattern for the iceberg window, opening plugin 40030 when none exists.
        /// </summary>
        private void OpenIcebergWindow()
        {
            if (PBoxContext.OrderIceberg != null)
            {
                if (PBoxContext.OrderIceberg.Visibility == Visibility.Hidden)
                {
                    PBoxContext.OrderIceberg.Show();
                }
            }
            else
            {
                OpenPlugined value = new OpenPlugined(40030);
                UcfContext.EventAggregator.Publish(value);
            }
        }

        /// <summary>
        /// Same pattern for the batch window, opening plugin 40040 when none exists.
        /// </summary>
        private void OpenOptGroupOrderWindow()
        {
            if (PBoxContext.OrderBatch != null)
            {
                if (PBoxContext.OrderBatch.Visibility == Visibility.Hidden)
                {
                    PBoxContext.OrderBatch.Show();
                }
            }
            else
            {
                OpenPlugined value = new OpenPlugined(40040);
                UcfContext.EventAggregator.Publish(value);
            }
        }

        /// <summary>
        /// Every callback that adds a command goes through this conversion, so all list entries are
        /// built the same way by CMDClientService.
        /// </summary>
        private CombCmd TransTradecmdToPanelCmd(Prironor.DataModel.TradeCmd.TradeCmd cmd)
        {
            return CMDClientService.GetInstance().TradeCmdToCombCmd(cmd);
        }

        /// <summary>
        /// Does nothing for null, and shows a message instead of sending anything for a Running
        /// command. Otherwise it starts the command on the frame matching IsServer.
        /// </summary>
        private void RunCmdOrder(CombCmd cmd)
        {
            if (cmd == null)
            {
                return;
            }
            if (cmd.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
            {
                HsMessageBox.Show("条件单已启动");
                return;
            }
            if (cmd.IsServer)
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.mqfCmdServer, "", cmd.EntrustHandle);
            }
            else
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.mqfCmdLocal, "", cmd.EntrustHandle);
            }
        }

        /// <summary>
        /// Uses the same guard as RunCmdOrder, so a Running command is refused with the same
        /// message.
        /// </summary>
        private void PauseCmdOrder(CombCmd cmd)
        {
            if (cmd == null)
            {
                return;
            }
            if (cmd.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
            {
                HsMessageBox.Show("条件单已启动");
                return;
            }
            if (cmd.IsServer)
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.mqfCmdServer, "", cmd.EntrustHandle);
            }
            else
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.mqfCmdLocal, "", cmd.EntrustHandle);
            }
        }

        /// <summary>
        /// A Running command is never withdrawn; the message appears only when showPrompt is true.
        /// Otherwise, with showPrompt false the withdrawal is sent without asking, and with it true
        /// WithdrawOrderOrNot decides.
        /// </summary>
        private void WithdrawCombCmd(CombCmd cmd, bool showPrompt = true)
        {
            if (cmd == null)
            {
                return;
            }
            if (cmd.RunStatus == CmdRunStatus.mqfCmdRunStatusRunning)
            {
                if (showPrompt)
                {
                    HsMessageBox.Show("条件单已启动，不能进行停止操作");
                }
            }
            else if (!showPrompt || WithdrawOrderOrNot(cmd))
            {
                if (cmd.IsServer)
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.mqfCmdServer, "", cmd.EntrustHandle);
                }
                else
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.mqfCmdLocal, "", cmd.EntrustHandle);
                }
            }
        }

        /// <summary>
        /// Returns true without a dialog when BizConfig.CancelOrderPrompt is off. Otherwise it
        /// shows a confirmation built from code, price, amount and direction, and returns false if
        /// the user declines.
        /// </summary>
        private bool WithdrawOrderOrNot(CombCmd cmd)
        {
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string bsText = ResourceUtility.LoadString("TXT_ENTRUST_BS_OTHER");
                // EntrustBs '2' is shown as sell and '1' as buy; any other character gets the
                // generic text.
                if (cmd.EntrustBs == '2')
                {
                    bsText = ResourceUtility.LoadString("TXT_ENTRUST_BS_SELL");
                }
                else if (cmd.EntrustBs == '1')
                {
                    bsText = ResourceUtility.LoadString("TXT_ENTRUST_BS_BUY");
                }
                // The parts are joined with "<br>" markers between the label-value pairs.
                string contentTxt = ResourceUtility.LoadString("TXT_CANCEL_PROMPT_ALL") + cmd.Code + "<br>" + ResourceUtility.LoadString("TXT_CANCEL_PROMPT_PRICE") + cmd.EntrustPrice + "<br>" + ResourceUtility.LoadString("TXT_CANCEL_PROMPT_AMOUNT") + cmd.EntrustAmount + "<br>" + ResourceUtility.LoadString("TXT_CANCEL_PROMPT_BS") + bsText;
                MTOrderConfirmDialog mTOrderConfirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("TXT_ORDER_CANCEL_CONFIRM"), contentTxt, "");
                if (!mTOrderConfirmDialog.ShowModal())
                {
                    return false;
                }
                // If the user unchecks prompting again, CancelOrderPrompt is turned off in the
                // shared config, so later withdrawals skip this dialog.
                if (!mTOrderConfirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
            return true;
        }
    }
}
