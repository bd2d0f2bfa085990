/*
 * Keeps the conditional-order list of a WPF window in step with CMDService, and sends run, pause,
 * stop, restart, withdraw and delete requests for the rows the user picks. Each server callback
 * hands its work to _cmdTaskQueue, where RspCmdUpdateStatus creates or updates ICmd objects in
 * _localCmds. Changes from the queue reach Commands and the view through the WPF dispatcher.
 * _allCmdsView is the default view over Commands: its filter hides deleted rows, the quick-bar
 * command swaps in status filters, and AreAllSelected is derived from whatever that view currently
 * shows. PluginOpenedCommand must run first to index the ICmd types, subscribe to the service
 * events and query the local and online lists; PluginClosedCommand detaches the handlers again.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.Commands;
using IUV.Common.Keys;
using IUV.Common.Datastructure;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    using TradeCmd = global::Prironor.DataModel.TradeCmd.TradeCmd;

    /// <summary>
    /// 条件单维护窗口视图模型
    /// </summary>
    public class TradeCmdViewModel : ViewModelBase
    {
        /// <summary>
        /// 条件单任务队列
        /// </summary>
        private TaskQueue<TradeCmd> _cmdTaskQueue;

        /// <summary>
        /// Single timer created lazily by StartRefreshTimer from _cmdTaskQueue and reused on later
        /// calls; its callback posts a refresh of _allCmdsView.
        /// </summary>
        private ITaskTimer _cmdTimer;

        /// <summary>
        /// 所有
        /// </summary>
        private ObservableCollection<ICmd> _cmds;

        /// <summary>
        /// 全部条件单缓存字典,核心数据
        /// </summary>
        private Dictionary<string, ICmd> _localCmds = new Dictionary<string, ICmd>();

        /// <summary>
        /// 所有策略开发插件字典
        /// </summary>
        private Dictionary<string, Type> _cmdTypeMap = new Dictionary<string, Type>();

        /// <summary>
        /// 全部条件单视图
        /// </summary>
        private ICollectionView _allCmdsView;

        /// <summary>
        /// 选中的全部条件单视图
        /// </summary>
        private ICmd _allCmdsViewSelected;

        /// <summary>
        /// 单实例
        /// </summary>
        private static TradeCmdViewModel _cmdVm;

        #region view model属性
        /// <summary>
        /// 全部条件单集合
        /// </summary>
        public ObservableCollection<ICmd> Commands
        {
            // This is the same collection the constructor built _allCmdsView over, and
            // RspCmdUpdateStatus inserts into it only through the dispatcher.
            get { return _cmds; }
            set
            {
                _cmds = value;
            }
        }

        /// <summary>
        /// /选中的全部条件单
        /// </summary>
        public ICmd AllCmdsViewSelected
        {
            // CmdRun, CmdPause, CmdStop, CmdRestart and CmdModify act on this item, and each of
            // them returns at once when it is null.
            get { return _allCmdsViewSelected; }
            set
            {
                _allCmdsViewSelected = value;
                OnPropertyChanged("AllCmdsViewSelected");
            }
        }

        /// <summary>
        /// 是否已经实例化
        /// </summary>
        private bool _isInstance = false;
        #endregion view model属性

        /// <summary>
        /// 获取单实例
        /// </summary>
        public static TradeCmdViewModel GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call; the private constructor leaves this the only way to obtain one.
            if (_cmdVm == null)
            {
                _cmdVm = new TradeCmdViewModel();
            }

            return _cmdVm;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private TradeCmdViewModel()
        {
            _isInstance = false;
            _cmdTaskQueue = new TaskQueue<TradeCmd>();
            _cmds = new ObservableCollection<ICmd>();
            // GetDefaultView returns the view WPF itself uses for bindings to _cmds, so the filter
            // set here and in ShowCmdOrderCommand also applies to a grid bound straight to
            // Commands.
            _allCmdsView = System.Windows.Data.CollectionViewSource.GetDefaultView(_cmds);
            // Default filter shows every ICmd whose IsDeleted is false. RspCmdDeleted sets that
            // flag and refreshes, which is how deleted rows vanish from the grid while staying in
            // Commands and _localCmds.
            _allCmdsView.Filter = obj =>
            {
                ICmd cmd = obj as ICmd;

                if (cmd == null)
                {
                    return false;
                }

                return !cmd.IsDeleted;
            };

            _allCmdsView.CollectionChanged += (e, f) =>
            {
                // Reading AreAllSelected and writing it back raises PropertyChanged, so the header
                // check box follows rows entering or leaving the view.
                AreAllSelected = AreAllSelected; //查看条数是否在变化
            };

            UcfContext.EventAggregator.Subscribe(this, null);
        }

        /// <summary>
        /// DataGrid分组数据
        /// </summary>
        public ICollectionView AllCmdsView
        {
            get { return _allCmdsView; }
        }

        /// <summary>
        /// 加载策略列表
        /// </summary>
        private void LoadCmdTypes()
        {
            // Every ICmd type in this assembly is indexed by its short Name, and the first one
            // found wins. RspCmdUpdateStatus looks up the name CmdTypeNames gives for the strategy
            // key, so two types with the same name in different namespaces cannot both be used.
            foreach (Type type in this.GetType().Assembly.GetTypes())
            {
                if (typeof(ICmd).IsAssignableFrom(type))
                {
                    if (!_cmdTypeMap.ContainsKey(type.Name))
                    {
                        _cmdTypeMap.Add(type.Name, type);
                    }
                }
            }
        }

        /// <summary>
        /// 无参命令,插件加载命令
        /// </summary>
        public ICommand PluginOpenedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //单次注册
                    if (_isInstance)
                    {
                        // _isInstance stops a second open from subscribing and querying again;
                        // PluginClosedCommand clears it, so the next open repeats the whole setup.
                        return;
                    }

                    _isInstance = true;

                    //加载策略实例
                    LoadCmdTypes();

                    //管理端注册接收条件单列表，接收条件单列表响应
                    CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryTradeCmd;
                    // Each event is detached and then attached, so a handler left over from an
                    // earlier open still ends up registered only once on the service singleton.
                    CMDService.GetInstance().OnRspQryCmdNotify += OnRspQryTradeCmd;

                    //条件单响应
                    CMDService.GetInstance().RspCreateTradeCmdNotify -= CMDService_ReqCreateTradeCmd;
                    CMDService.GetInstance().RspCreateTradeCmdNotify += CMDService_ReqCreateTradeCmd;

                    //条件单操作响应
                    CMDService.GetInstance().RspActionTradeCmdNotify -= CMDService_ReqActionTradeCmd;
                    CMDService.GetInstance().RspActionTradeCmdNotify += CMDService_ReqActionTradeCmd;

                    //条件单，自定义风控回报
                    CMDService.GetInstance().RspCmdRiskNotify -= CmdService_ReqCmdRisk;
                    CMDService.GetInstance().RspCmdRiskNotify += CmdService_ReqCmdRisk;

                    //条件单运行状态改变通知
                    CMDService.GetInstance().RspCmdRunStautsNotify -= RspCmdSetRunState;
                    CMDService.GetInstance().RspCmdRunStautsNotify += RspCmdSetRunState;

                    //条件单已被删除
                    CMDService.GetInstance().RspCmdDeletedNotify -= RspCmdDeleted;
                    CMDService.GetInstance().RspCmdDeletedNotify += RspCmdDeleted;

                    // Asks for the local list and then the online list. Each returned TradeCmd
                    // arrives through OnRspQryTradeCmd and is queued to RspCmdUpdateStatus, so
                    // rows appear asynchronously after this command returns.
                    CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Local, "", "", 1000);
                    CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.Online, "", "", 1000);

                    // Applies the current filter to anything already in Commands, such as rows
                    // kept from before a close, since closing clears neither _localCmds nor
                    // Commands.
                    if (_allCmdsView != null)
                    {
                        _allCmdsView.Refresh();
                    }
                });
            }
        }

        /// <summary>
        /// 无参命令,插件卸载命令
        /// </summary>
        public ICommand PluginClosedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //管理端注册接收条件单列表，接收条件单列表响应
                    CMDService.GetInstance().OnRspQryCmdNotify -= OnRspQryTradeCmd;

                    //条件单响应
                    CMDService.GetInstance().RspCreateTradeCmdNotify -= CMDService_ReqCreateTradeCmd;

                    //条件单操作响应
                    CMDService.GetInstance().RspActionTradeCmdNotify -= CMDService_ReqActionTradeCmd;

                    //条件单，自定义风控回报
                    CMDService.GetInstance().RspCmdRiskNotify -= CmdService_ReqCmdRisk;

                    //条件单运行状态改变通知
                    CMDService.GetInstance().RspCmdRunStautsNotify -= RspCmdSetRunState;

                    //条件单已被删除
                    CMDService.GetInstance().RspCmdDeletedNotify -= RspCmdDeleted;

                    // Commands and _localCmds are left as they are. When the plugin opens again,
                    // re-queried commands that are already known take the update path instead of
                    // being inserted a second time.
                    _isInstance = false;
                });
            }
        }

        /// <summary>
        /// 无参命令,双击查看
        /// </summary>
        public ICommand DetailCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    ICmd cmd = obj as ICmd;

                    if (cmd != null)
                    {
                        // Only the CmdId is passed on, and nothing happens when the parameter is
                        // not an ICmd.
                        View.QryDetailsManager.Open(cmd.CmdId);
                    }
                });
            }
        }

        /// <summary>
        /// 无参命令,双击查看
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    ExCommandParameter ex = param as ExCommandParameter;

                    if (ex == null)
                    {
                        return;
                    }

                    // The event arguments are cast directly to RoutedEventArgs. The clicked row is
                    // then found from that event rather than from the grid's selection, and a
                    // click outside any row ends the command.
                    RoutedEventArgs routedEventArgs = (RoutedEventArgs)ex.EventArgs;
                    DataGridRow row = null;
                    if (routedEventArgs != null)
                    {
                        row = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
                    }

                    if (row == null)
                    {
                        return;
                    }

                    //判断双击信息
                    DataGrid dataGrid = ex.Sender as DataGrid;
                    // Double-clicks in a check-box header column, or in a column whose header text
                    // equals the opOpenPrice, none or cmdRiskWarn resource strings, are ignored,
                    // so clicking there never withdraws the command.
                    if (dataGrid != null && dataGrid.CurrentColumn != null)
                    {
                        object dataGridHead = dataGrid.CurrentColumn.Header;
                        if (dataGridHead.ToString() == ResourceUtility.LoadString("opOpenPrice") ||
                             dataGridHead.ToString() == ResourceUtility.LoadString("none") ||
                              dataGridHead.ToString() == ResourceUtility.LoadString("cmdRiskWarn") ||
                               dataGridHead is HsCheckBox)
                        {
                            return; //开平，自定义风控
                        }
                    }

                    ICmd cmd = row.DataContext as ICmd;
                    // Withdrawal on double-click is opt-in through BizConfig.IsClickWithdraw.
                    // Passing true makes WithdrawCmd report a deleted command and ask for
                    // confirmation when prompting is on.
                    if (cmd != null && ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                    {
                        WithdrawCmd(cmd, true);
                    }
                });
            }
        }
        /// <summary>
        /// 全选条件单属性
        /// </summary>
        public bool? AreAllSelected
        {
            get
            {

                // Works on the filtered view, so hidden rows never count. For example, three
                // visible rows with two selected leave neither count at zero, giving null; no
                // visible rows gives false, because the first test also needs Count > 0.
                List<ICmd> list = AllCmdsView.Cast<ICmd>().ToList(); //查看当前所有

                //全部选中
                if (list.Count(p => p.IsSelected == false) == 0 && list.Count > 0)
                {
                    return true;
                }

                //全部未选中
                if (list.Count(p => p.IsSelected == true) == 0)
                {
                    return false;
                }

                return null;
            }
            set
            {

                // A null value, the middle state, changes no row but still raises PropertyChanged,
                // which lets the self-assignments elsewhere just refresh the bound check box.
                if (value != null)
                {
                    //改变选中状态
                    foreach (ICmd cmd in AllCmdsView)
                    {
                        // Only rows passing the current filter are changed; selections on hidden
                        // rows stay as they were.
                        cmd.IsSelected = (bool)value ? true : false;
                    }
                }

                OnPropertyChanged("AreAllSelected");
            }
        }

        /// <summary>
        /// 无参命令,全选
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //查看当前状态
                    if (AreAllSelected == true)
                    {
                        AreAllSelected = false; //全部不选中
                    }
                    else
                    {
                        AreAllSelected = true; //全选
                    }

                    return;
                });
            }
        }

        /// <summary>
        /// DataGrid控件
        /// </summary>
        private EditableSettingDataGrid _dataGridView;

        /// <summary>
        /// 加载DataGrid控件
        /// </summary>
        public ICommand CmdDataGridLodedCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    ExCommandParameter ex = param as ExCommandParameter;

                    if (ex == null)
                    {
                        return;
                    }

                    // Kept so that CommitDataGridEdit can end a pending row edit; it stays null
                    // until the grid's Loaded event has run this command.
                    this._dataGridView = ex.Sender as EditableSettingDataGrid;
                });
            }
        }

        /// <summary>
        /// 刷新命令
        /// </summary>
        public ICommand RefreshCmdOrderCommand
        {
            get
            {
                return new RelayCommand<object>(param =>
                {
                    // An empty request asks ClientService for the commands again.
                    ReqQryTradeCmdFeild req = new ReqQryTradeCmdFeild();
                    ClientService.GetInstance().ReqQryTradeCmd(req);

                    EditableSettingDataGrid dataGrid = param as EditableSettingDataGrid;
                    // The grid passed as parameter has its row committed and the view refreshed
                    // only when a row is actually being edited.
                    if (dataGrid != null && dataGrid.IsEditingRow)
                    {
                        dataGrid.CommitDatagridRowEdited();

                        _allCmdsView?.Refresh();
                    }
                });
            }
        }

        /// <summary>
        /// 条件单运行命令
        /// </summary>
        public ICommand CmdRunCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    CmdRun(AllCmdsViewSelected);
                });
            }
        }

        /// <summary>
        /// 条件单运行
        /// </summary>
        private void CmdRun(ICmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            // A command whose RunStatus is Deleted is refused with a message instead of being sent
            // to the service.
            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                HsMessageBox.Show("cmdHaveDeletedRunError");
                return;
            }

            // IsServer chooses the online frame, otherwise the local frame. The same choice is
            // made for the pause, stop, withdraw and batch requests below.
            if (cmd.IsServer) //如果是服务器端条件单
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.Online, "", cmd.CmdId);
            }
            else
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.Local, "", cmd.CmdId);
            }
        }

        /// <summary>
        /// 条件单暂停命令
        /// </summary>
        public ICommand CmdPauseCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    CmdPause(AllCmdsViewSelected);
                });
            }
        }

        /// <summary>
        /// 条件单暂停
        /// </summary>
        private void CmdPause(ICmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                HsMessageBox.Show("cmdHaveDeletedPauseError");
                return;
            }

            if (cmd.IsServer) //如果是服务器
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.Online, "", cmd.CmdId);
            }
            else
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.Local, "", cmd.CmdId);
            }
        }
        /// <summary>
        /// 条件单停止命令
        /// </summary>
        public ICommand CmdStopCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    CmdStop(AllCmdsViewSelected);

                });
            }
        }

        /// <summary>
        /// 条件单停止
        /// </summary>
        private void CmdStop(ICmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                HsMessageBox.Show("cmdHaveDeletedStopError");
                return;
            }

            if (cmd.IsServer) //如果是服务器端条件单
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.Online, "", cmd.CmdId);
            }
            else
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, "", cmd.CmdId);
            }
        }

        /// <summary>
        /// 条件单重启命令
        /// </summary>
        public ICommand ReStartCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    CmdRestart(AllCmdsViewSelected);
                });
            }
        }

        /// <summary>
        /// 条件单重启
        /// </summary>
        private void CmdRestart(ICmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            string checkMessage;
            // CheckRestart vets the command first and supplies the text shown when it refuses;
            // only after it passes is the server-side case turned away.
            if (!cmd.CheckRestart(out checkMessage))
            {
                HsMessageBox.Show(checkMessage);
                return;
            }

            // Restart is offered only for local commands; server-side ones get the
            // cmdNotSupportRestart message.
            if (cmd.IsServer) //如果是服务器
            {
                HsMessageBox.Show(ResourceUtility.LoadString("cmdNotSupportRestart"));
                return;
            }
            else
            {
                // The confirmation dialog is built from cmd.RestartView, owned and centred on the
                // main window and titled with the command id. Nothing is sent unless the user
                // confirms it.
                Window wnd = new Prironor.CustomControls.Dialog.MTStrategyRestartConfirmDialog(cmd.RestartView);
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.Owner = PBoxContext.MainWindow;
                wnd.Title = cmd.CmdId + ResourceUtility.LoadString("restartTitle");

                if (wnd.ShowDialog() == true)
                {
                    if (cmd.IsServer)
                    {
                        //重新创建条件
                        CMDService.GetInstance().RestoreTradeCmd(TradeCmdFrameType.Online, cmd.OriginCmd.UserID, cmd.OriginCmd, true);
                    }
                    else
                    {
                        // Restores the original TradeCmd through the local frame under its own
                        // UserID, passing true to RestoreTradeCmd.
                        CMDService.GetInstance().RestoreTradeCmd(TradeCmdFrameType.Local, cmd.OriginCmd.UserID, cmd.OriginCmd, true);
                    }
                }
            }
        }
        /// <summary>
        /// 条件单修改命令
        /// </summary>
        public ICommand CmdModifyCommand
        {
            get
            {
                return new RelayCommand<object>((param) =>
                {
                    CmdModify(AllCmdsViewSelected);
                });
            }
        }

        /// <summary>
        /// 条件单修改
        /// </summary>
        private void CmdModify(ICmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                HsMessageBox.Show("cmdHaveDeletedModifyError");
                return;
            }
        }

        #region 条件单维护快捷栏
        /// <summary>
        /// 过滤条件语句
        /// </summary>
        public ICommand ShowCmdOrderCommand
        {
            get
            {
                return new RelayCommand<string>((parameter) =>
                {
                    // A pending row edit is committed first, because WPF's editable collection
                    // views do not allow Filter to be replaced while an edit transaction is open.
                    CommitDataGridEdit();

                    // "notstarted" keeps only Ready commands, and "finished" keeps every status
                    // except Ready and Running. Any other parameter, null included, falls back to
                    // the plain not-deleted filter, and deleted rows stay hidden in all three
                    // cases.
                    if (parameter == "notstarted")
                    {
                        _allCmdsView.Filter = (obj) =>
                        {
                            ICmd cmd = obj as ICmd;

                            return cmd != null && !cmd.IsDeleted && cmd.RunStatus == CmdRunStatus.Ready;
                        };
                    }
                    else if (parameter == "finished")
                    {
                        _allCmdsView.Filter = (obj) =>
                        {
                            ICmd cmd = obj as ICmd;

                            return cmd != null && !cmd.IsDeleted && cmd.RunStatus != CmdRunStatus.Ready && cmd.RunStatus != CmdRunStatus.Running;
                        };
                    }
                    else
                    {
                        _allCmdsView.Filter = (obj) =>
                        {
                            ICmd cmd = obj as ICmd;

                            return cmd != null && !cmd.IsDeleted;
                        };
                    }

                    // Setting Filter makes the view refresh, so the header check box is then
                    // recomputed against the newly visible rows.
                    UpdateAreAllSelected();
                });
            }
        }

        /// <summary>
        /// 刷新全选状态
        /// </summary>
        private void UpdateAreAllSelected()
        {
            // Self-assignment: the getter recomputes the three-way state from the view, and the
            // setter raises PropertyChanged.
            AreAllSelected = AreAllSelected;
        }

        /// <summary>
        /// 提交DataGrid编辑中的行
        /// </summary>
        private void CommitDataGridEdit()
        {
            if (_dataGridView != null)
            {
                _dataGridView.CommitDatagridRowEdited();
            }
        }

        /// <summary>
        /// 条件单全部撤销
        /// </summary>
        public ICommand WithdrawAllCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    //查找全部未删除条件单
                    List<ICmd> runningCmd = Commands.Where(p => p.RunStatus != CmdRunStatus.Deleted).ToList();
                    // runningCmd is built from Commands rather than the view, so rows hidden by
                    // the current filter are withdrawn too; its size is shown in the confirmation
                    // text.
                    if (runningCmd.Count <= 0)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("cmdNoneCanBeWithdraw"), ResourceUtility.LoadString("titleInfo"));
                        return;
                    }

                    if (HsMessageBox.Show(string.Format(ResourceUtility.LoadString("cmdIfAllWithdraw"), runningCmd?.Count),
                        ResourceUtility.LoadString("titleInfo"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        // The withdrawals run as one task on _cmdTaskQueue, each with isCheckExist
                        // false. After the single confirmation above, no per-command dialog or
                        // deleted-status message appears.
                        _cmdTaskQueue.Call((cmd) =>
                        {
                            foreach (ICmd iCmd in runningCmd)
                            {
                                WithdrawCmd(iCmd, false);
                            }
                        }, null);
                    }
                });
            }
        }

        /// <summary>
        /// 条件单全部开始
        /// </summary>
        public ICommand StartCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Each batch command acts only on rows that are both selected and visible
                    // through the current filter; when there are none, it just logs a warning.
                    if (AllCmdsView.Cast<ICmd>().Count(p => p.IsSelected == true) == 0)
                    {
                        NLogger.LogBusiWarn("cmdNoneRunnable", "");

                        return;
                    }

                    foreach (ICmd CmdId in AllCmdsView)
                    {
                        if (CmdId.IsSelected == true)
                        {
                            // Deleted rows are logged and skipped, and every other selected row
                            // gets a run request on its own frame.
                            if (CmdId.RunStatus == CmdRunStatus.Deleted)
                            {
                                NLogger.LogBusiWarn(string.Format("cmdThisStatusHaveBeenDeleted", CmdId.CmdId), "");
                                continue;
                            }
                            else
                            {
                                if (CmdId.IsServer)
                                {
                                    CMDService.GetInstance().Run(TradeCmdFrameType.Online, "", CmdId.CmdId);
                                }
                                else
                                {
                                    CMDService.GetInstance().Run(TradeCmdFrameType.Local, "", CmdId.CmdId);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 条件单全部暂停
        /// </summary>
        public ICommand PauseCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (AllCmdsView.Cast<ICmd>().Count(p => p.IsSelected == true) == 0)
                    {
                        NLogger.LogBusiWarn("cmdNonePausable", "");

                        return;
                    }

                    foreach (ICmd cmd in AllCmdsView)
                    {
                        if (cmd.IsSelected == true)
                        {
                            // Besides deleted rows, rows already in Pause status are skipped with
                            // a warning, so only the remaining rows get a pause request.
                            if (cmd.RunStatus == CmdRunStatus.Deleted)
                            {
                                NLogger.LogBusiWarn(string.Format("cmdThisStatusHaveBeenDeleted", cmd.CmdId), "");
                            }
                            else if (cmd.RunStatus == CmdRunStatus.Pause)
                            {
                                NLogger.LogBusiWarn(string.Format("cmdThisStatusIsPaused", cmd.CmdId), "");
                            }
                            else
                            {
                                if (cmd.IsServer)
                                {
                                    CMDService.GetInstance().Pause(TradeCmdFrameType.Online, "", cmd.CmdId);
                                }
                                else
                                {
                                    CMDService.GetInstance().Pause(TradeCmdFrameType.Local, "", cmd.CmdId);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 条件单全部停止
        /// </summary>
        public ICommand StopCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (AllCmdsView.Cast<ICmd>().Count(p => p.IsSelected == true) == 0)
                    {
                        NLogger.LogBusiWarn("cmdNonePaused", "");

                        return;
                    }

                    foreach (ICmd cmd in AllCmdsView)
                    {
                        if (cmd.IsSelected == true)
                        {
                            if (cmd.RunStatus == CmdRunStatus.Deleted)
                            {
                                NLogger.LogBusiWarn(string.Format("cmdThisStatusHaveBeenDeleted", cmd.CmdId), "");
                            }
                            else
                            {
                                if (cmd.IsServer)
                                {
                                    CMDService.GetInstance().Stop(TradeCmdFrameType.Online, "", cmd.CmdId);
                                }
                                else
                                {
                                    CMDService.GetInstance().Stop(TradeCmdFrameType.Local, "", cmd.CmdId);
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 条件单全部删除
        /// </summary>
        public ICommand DeleteCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    int runCount = 0;

                    if (AllCmdsView.Cast<ICmd>().Count(p => p.IsSelected == true) == 0)
                    {
                        NLogger.LogBusiWarn("cmdNonePause", "");

                        return;
                    }

                    if (HsMessageBox.Show("cmdConfirmDelete", "titleInfo", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                    {
                        return;
                    }

                    foreach (ICmd cmd in AllCmdsView)
                    {
                        // Only selected rows whose RunStatus is already Deleted reach DeleteCmd.
                        // For example, three selected rows of which one is Deleted yield one
                        // request and runCount 1; with none Deleted, cmdNonePauseDeleted is
                        // logged.
                        if (cmd.IsSelected == true && cmd.RunStatus == CmdRunStatus.Deleted)
                        {
                            CMDService.GetInstance().DeleteCmd(cmd.CmdId);
                            runCount++;
                        }
                    }

                    if (runCount == 0)
                    {
                        NLogger.LogBusiWarn("cmdNonePauseDeleted", "");
                    }
                    else
                    {
                        NLogger.LogBusiInfo(string.Format("cmdDeletedComplete", runCount), "");
                    }
                });
            }
        }
        #endregion 条件单维护快捷栏

        #region 交易服务器返回事件

        /// <summary>
        /// 条件单列表响应
        /// </summary>
        private void OnRspQryTradeCmd(TradeCmd cmd)
        {
            if (cmd == null)
            {
                return;
            }

            // Responses with a non-zero ErrorNo are dropped. Valid ones are queued to
            // RspCmdUpdateStatus, the same path used by create and run-state responses.
            if (cmd.ErrorNo != 0)
            {
                return;
            }

            _cmdTaskQueue.Call((param) => { RspCmdUpdateStatus(param); }, cmd); //添加任务队列
        }

        /// <summary>
        /// 条件单响应
        /// </summary>
        private void CMDService_ReqCreateTradeCmd(TradeCmd cmd, int rspCreateFlag, bool isClose)
        {
            if (cmd == null)
            {
                return;
            }

            if (cmd.ErrorNo != 0)
            {
                return;
            }

            // Creation responses share the update path, so a newly created command gets its row
            // through the same insert as a queried one.
            _cmdTaskQueue.Call((param) => { RspCmdUpdateStatus(param); }, cmd); //添加任务队列
        }

        /// <summary>
        /// 条件单修改响应
        /// </summary>
        private void CMDService_ReqActionTradeCmd(RspActionTradeCmdFeild rsp)
        {
            if (rsp == null)
            {
                return;
            }

            _cmdTaskQueue.Call((cmd) =>
            {
                ICmd itemCmd = null;

                // Responses without a CmdID, or for a command not yet in _localCmds, are ignored.
                if (rsp.CmdID == null || rsp.CmdID == string.Empty)
                {
                    return;
                }

                if (!_localCmds.TryGetValue(rsp.CmdID, out itemCmd))
                {
                    return;
                }

                //修改数量同步,价格查询条件单
                itemCmd.OrderPrice = rsp.OrderPrice;
                itemCmd.OrderVolume = rsp.OrderVolume;

                // The price and volume above are taken from the response whether or not ErrorNo is
                // zero. A non-zero ErrorNo also shows a message, posted to the dispatcher so the
                // box opens on the UI thread.
                if (rsp.ErrorNo != 0)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        HsMessageBox.Show(string.Format("cmdModifyFailed ", rsp.CmdID, rsp.ErrorInfo));
                    }));
                }

                itemCmd.Update(rsp); //修改后,重新更新里面拷贝出来的可编辑的字段属性
                // IsModifying is cleared on success and on failure alike, after Update has
                // reloaded the editable fields.
                itemCmd.IsModifying = false;
            }
            );
        }

        /// <summary>
        /// 条件单风控响应
        /// </summary>
        private void CmdService_ReqCmdRisk(TradeCmd cmd, RiskType riskType, string riskContent)
        {
            if (cmd == null)
            {
                return;
            }

            _cmdTaskQueue.Call((param) =>
            {
                ICmd itemCmd = null;

                if (cmd.CmdId == null || cmd.CmdId == string.Empty)
                {
                    return;
                }

                if (!_localCmds.TryGetValue(cmd.CmdId, out itemCmd))
                {
                    return;
                }

                if (itemCmd != null)
                {
                    // Maps the risk report onto RiskStatus: Respond gives 2, Refuse gives 1 and
                    // any other RiskType gives 0. riskContent is stored in every case, and ErrorNo
                    // is not consulted here.
                    if (riskType == RiskType.Respond)
                    {
                        itemCmd.RiskStatus = 2;
                    }
                    else if (riskType == RiskType.Refuse)
                    {
                        itemCmd.RiskStatus = 1;
                    }
                    else
                    {
                        itemCmd.RiskStatus = 0;
                    }

                    itemCmd.RiskContent = riskContent;
                }
            }, cmd);
        }

        /// <summary>
        /// 运行状态回报
        /// </summary>
        private void RspCmdSetRunState(TradeCmd cmd, int status, string errInfo)
        {
            if (cmd == null)
            {
                return;
            }

            if (cmd.ErrorNo != 0)
            {
                return;
            }

            _cmdTaskQueue.Call((param) => { RspCmdUpdateStatus(param); }, cmd); //添加任务队列
        }

        /// <summary>
        /// 删除回报
        /// </summary>
        private void RspCmdDeleted(string cmdId)
        {
            _cmdTaskQueue.Call((param) =>
            {
                ICmd cmd = null;

                // Only commands already in _localCmds can be marked. The row stays in Commands and
                // is hidden by the filter because IsDeleted is set, while RunStatus is left alone.
                if (!_localCmds.TryGetValue(cmdId, out cmd))
                {
                    return;
                }

                cmd.IsDeleted = true;

                //更新右侧删除图标
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Refresh applies the IsDeleted test to the changed item, and the select-all
                    // state is then recomputed for the rows that remain.
                    AllCmdsView.Refresh();
                    AreAllSelected = AreAllSelected;
                }));
            });
        }

        /// <summary>
        /// 更新条件单,新条件单加入列表
        /// </summary>
        private void RspCmdUpdateStatus(TradeCmd tradeCmd)
        {
            ICmd cmd = null;

            // Entries without a CmdId are ignored, because CmdId is the key of _localCmds.
            if (tradeCmd.CmdId == null || tradeCmd.CmdId == string.Empty)
            {
                return;
            }

            // The class the key stands for (045's keys name none), taken before an empty key is
            // replaced. A key with no class registered goes to BaseCmd.
            string typeName = CmdTypeNames.Of(tradeCmd);
            if (string.IsNullOrEmpty(tradeCmd.StrategyKey))
            {
                tradeCmd.StrategyKey = "DefaultStrategyKey";
            }

            // On the first sighting of a CmdId, the object is built from the class LoadCmdTypes
            // indexed under typeName, through its constructor that takes the TradeCmd, or as a
            // BaseCmd when no such name was indexed.
            if (!_localCmds.TryGetValue(tradeCmd.CmdId, out cmd))
            {
                //按策略类型创建条件单
                if (_cmdTypeMap.ContainsKey(typeName))
                {
                    Type type = _cmdTypeMap[typeName];
                    cmd = Activator.CreateInstance(type, new object[] { tradeCmd }) as ICmd;
                }
                else
                {
                    cmd = new BaseCmd(tradeCmd);
                }

                // The dictionary entry is added at once, so later responses for the same id take
                // the update path even before the row reaches Commands.
                _localCmds.Add(tradeCmd.CmdId, cmd);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Index 0 puts the newest command at the top. The insert runs on the
                    // dispatcher because a collection with a WPF collection view may only be
                    // changed on that view's thread.
                    Commands.Insert(0, cmd);
                    StartRefreshTimer();
                }));

                return;
            }

            CmdRunStatus oldStatus = cmd.RunStatus;
            // Update copies the new state into the existing object. RiskStatus is then forced to 0
            // for Deleted and to 3 when the strategy reports Error, and the latter wins when both
            // hold.
            cmd.Update(tradeCmd);

            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                cmd.RiskStatus = 0;
            }

            //策略退出，策略状态变无效，RiskStatus变灰
            if (cmd.StrategyStatus == StrategyStatus.Error)
            {
                cmd.RiskStatus = 3;
            }

            // The view is refreshed only when RunStatus changed, since the filters test RunStatus.
            // For example, a Ready command turning Running under the "notstarted" filter must drop
            // out of the view.
            if (oldStatus != cmd.RunStatus)
            {
                StartRefreshTimer();
            }
        }

        /// <summary>
        /// 启动延时刷新定时器
        /// </summary>
        private void StartRefreshTimer()
        {
            // Creates the timer on the first call and afterwards calls Change(200, -1) on it, so a
            // burst of status changes reuses one timer instead of starting several.
            if (_cmdTimer == null)
            {
                _cmdTimer = _cmdTaskQueue.CreateTimer(OnRefreshTimer, null, 200, -1);
                return;
            }

            _cmdTimer.Change(200, -1);
        }

        /// <summary>
        /// 定时刷新条件单视图
        /// </summary>
        private void OnRefreshTimer(TradeCmd param)
        {
            // The refresh is posted at Background priority, below input and rendering, and any
            // exception from it is logged instead of escaping to the dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    _allCmdsView?.Refresh();
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError("Refresh cmd list error: " + ex.Message, "");
                }
            }), DispatcherPriority.Background);
        }
        #endregion 交易服务器返回事件

        #region 取消条件单

        /// <summary>
        /// 撤销条件单
        /// </summary>
        /// <param name="cmd">1条件单运行结束，2.只是撤回，后面可能还要修改备单</param>
        private void WithdrawCmd(ICmd cmd, bool isCheckExist = true)
        {
            if (cmd == null)
            {
                return;
            }

            // With isCheckExist false, a deleted command is skipped silently, which the batch
            // withdrawal relies on; with true, the user is told.
            if (cmd.RunStatus == CmdRunStatus.Deleted)
            {
                if (isCheckExist)
                {
                    HsMessageBox.Show("cmdHaveDeletedWithdrawError");
                }

                return;
            }

            //可撤
            if (!isCheckExist || IsCancelOrderShow(cmd))
            {
                // isCheckExist false bypasses the confirmation. Otherwise IsCancelOrderShow may
                // ask, and a cancelled dialog means no withdrawal is sent.
                if (cmd.IsServer)
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.Online, "", cmd.CmdId);
                }
                else
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.Local, "", cmd.CmdId);
                }
            }
        }

        /// <summary>
        /// 撤销确认弹出
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private bool IsCancelOrderShow(ICmd cmd)
        {
            //撤销条件单,提示确认窗口
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                // The prompt lists the command's CmdId, StrategyName and Code, each after its own
                // resource string and on its own line.
                string msg = ResourceUtility.LoadString("DC28865859024B0B8827C0F3B3B5C203") + cmd.CmdId + "\n";
                msg += ResourceUtility.LoadString("417C23D060374A598D53BB661D4C61A9") + cmd.StrategyName + "\n";
                msg += ResourceUtility.LoadString("6A3C79E066074FC995BB159C8C883419") + cmd.Code;

                Prironor.CustomControls.Dialog.MTOrderConfirmDialog dialog = new Prironor.CustomControls.Dialog.MTOrderConfirmDialog(ResourceUtility.LoadString("55B41D7FFA094C7982D8E36BABF1735F"), msg, "");
                // Cancelling the dialog returns false, so the caller sends nothing.
                if (!dialog.ShowModal())
                {
                    return false;
                }

                // Clearing the prompt-again box turns BizConfig.CancelOrderPrompt off, so later
                // withdrawals return true here without asking.
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // Reached when prompting is off or the user confirmed the dialog.
            return true;
        }
        #endregion 取消条件单
    }
}
