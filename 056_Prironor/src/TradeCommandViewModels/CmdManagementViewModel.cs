/*
 * Drives a WPF grid of conditional trade commands: it loads them from CMDService for both the
 * local and server frames, keeps them current from service callbacks, and sends pause, run, stop,
 * withdraw and price or amount edits back to the service. The query, create and run-status
 * callbacks find rows by CmdId in the private cmdInfoCollDisp under a lock on CmdInfoColl. They
 * insert unseen commands at index 0 in both collections, the bound one through the dispatcher, and
 * otherwise copy fresh fields onto the existing object and refresh the view. PluginOpenedCommand
 * must run first to attach the handlers and issue the queries, and PluginClosedCommand detaches
 * them. CmdDataGridLodedCommand supplies the grid that CommitEditingRow uses to end in-place
 * edits.
 */
using Prironor.Log;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd;
using Prironor.Plugin.TradeCmd.View;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace TradeCommandViewModels
{
    /// <summary>
    /// View model behind the conditional-command grid. Inserts into the bound collection and view
    /// refreshes made from service callbacks are posted to Application.Current.Dispatcher rather
    /// than done in place.
    /// </summary>
    internal class CmdManagementViewModel : ViewModelBase
    {
        // 条件指令信息集合
        public ObservableCollection<CmdInfo> CmdInfoColl { get; set; }
        // 显示的条件指令信息
        private ObservableCollection<CmdInfo> cmdInfoCollDisp { get; set; }

        // 当前选中
        private CmdInfo selectedCmdInfo;
        // 当前选中
        public CmdInfo SelectedCmdInfo
        {
            // The pause, run and stop commands read this value when they execute, not when the row
            // was clicked.
            get { return selectedCmdInfo; }
            set
            {
                // Stores the value without raising a property-changed notification.
                this.selectedCmdInfo = value;
            }
        }
        //条目过滤
        public ICollectionView cmdInfoCollView { get; set; }
        /// <summary>
        /// Set by PluginOpenedCommand and cleared by PluginClosedCommand. While true, later opens
        /// skip subscribing and querying.
        /// </summary>
        private bool IsSuscribeEvent;
        /// <summary>
        /// Captured by CmdDataGridLodedCommand. It stays null until that command runs, and until
        /// then CommitEditingRow does nothing.
        /// </summary>
        EditableSettingDataGrid editableSettingDataGrid = null;
        public CmdManagementViewModel()
        {
            // CmdInfoColl is the collection the grid binds to, through its default view.
            this.CmdInfoColl = new ObservableCollection<CmdInfo>();
            // cmdInfoCollDisp gets the same inserts as CmdInfoColl, but synchronously, so
            // callbacks can look up a CmdId before the dispatcher has applied the matching insert
            // to CmdInfoColl.
            this.cmdInfoCollDisp = new ObservableCollection<CmdInfo>();
            // This is WPF's shared default view of CmdInfoColl, so the filters set here and in
            // ShowCmdOrderCommand apply to every binding that uses that default view.
            this.cmdInfoCollView = CollectionViewSource.GetDefaultView(this.CmdInfoColl);
            // The starting filter shows every CmdInfo and hides any other item type. The "all"
            // branch of ShowCmdOrderCommand restores the same rule.
            cmdInfoCollView.Filter = new Predicate<object>((obj) => {

                if (obj is CmdInfo)
                {
                    return true;
                }
                return false;
            });

            UcfContext.EventAggregator.Subscribe(this, null);
            // Starts false so that the first PluginOpenedCommand both subscribes and queries.
            IsSuscribeEvent = false;
        }
        /// <summary>
        /// 打开页面
        /// </summary>
        public ICommand PluginOpenedCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand. All lasting state lives in
                // this view model's fields, not in the command.
                return new RelayCommand(() =>
                {
                    if (IsSuscribeEvent)
                    {
                        return;
                    }
                    IsSuscribeEvent = true;
                    // Removing a handler before adding it leaves exactly one copy attached, even
                    // if an earlier registration remained. Removing a handler that was never
                    // attached has no effect.
                    CMDService.GetInstance().OnRspQryCmdNotify -= OnRpsQryTradeCmd;
                    CMDService.GetInstance().OnRspQryCmdNotify += OnRpsQryTradeCmd;

                    CMDService.GetInstance().RspCreateTradeCmdNotify -= OnRspCreateTradeCmd;
                    CMDService.GetInstance().RspCreateTradeCmdNotify += OnRspCreateTradeCmd;

                    CMDService.GetInstance().RspActionTradeCmdNotify -= OnRspActionTradeCmd;
                    CMDService.GetInstance().RspActionTradeCmdNotify += OnRspActionTradeCmd;

                    //指令下单风控回调
                    CMDService.GetInstance().RspCmdRiskNotify -= OnRspCmdRisk;
                    CMDService.GetInstance().RspCmdRiskNotify += OnRspCmdRisk;

                    //条件指令运行状态推送
                    CMDService.GetInstance().RspCmdRunStautsNotify -= OnRspCmdRunStatus;
                    CMDService.GetInstance().RspCmdRunStautsNotify += OnRspCmdRunStatus;

                    // Queries the local frame and then the server frame with the same arguments.
                    // Each returned command arrives separately through OnRpsQryTradeCmd.
                    CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.local, "", "", 1000);
                    CMDService.GetInstance().QryTradeCmdList(TradeCmdFrameType.server, "", "", 1000);

                    // Runs immediately, before any query response has arrived. Each callback
                    // schedules its own refresh when it changes the data.
                    cmdInfoCollView.Refresh();
                });
            }
        }

        /// <summary>
        /// 关闭页面
        /// </summary>
        public ICommand PluginClosedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Detaches the handlers attached on open and resets IsSuscribeEvent.
                    IsSuscribeEvent = false;
                    // Removes the same five handlers that the open command attached. Running this
                    // without a prior open is harmless, because removing an unattached handler
                    // does nothing.
                    CMDService.GetInstance().OnRspQryCmdNotify -= OnRpsQryTradeCmd;

                    CMDService.GetInstance().RspCreateTradeCmdNotify -= OnRspCreateTradeCmd;

                    CMDService.GetInstance().RspActionTradeCmdNotify -= OnRspActionTradeCmd;

                    CMDService.GetInstance().RspCmdRiskNotify -= OnRspCmdRisk;

                    CMDService.GetInstance().RspCmdRunStautsNotify -= OnRspCmdRunStatus;
                });
            }
        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    // Returns at once if the parameter is not an ExCommandParameter, so bindings
                    // that pass anything else are ignored.
                    var Egargs = e as ExCommandParameter;
                    if (Egargs == null)
                    {
                        return;
                    }
                    // This is a direct cast. A null EventArgs passes through and is caught by the
                    // check below, but any non-routed args type makes the cast throw.
                    System.Windows.RoutedEventArgs args = (System.Windows.RoutedEventArgs)Egargs.EventArgs;
                    DataGridRow dgr = null;

                    if (null != args)
                        dgr = DataGridPlus.GetDataGridRowByRoutedEventArgs(args);

                    if (null == dgr)   //没有选中行不作任何处理
                        return;

                    DataGrid dataGrid = Egargs.Sender as DataGrid;

                    // Double-clicks in the operate, execute and entrust-tab columns are ignored,
                    // so they never reach the withdraw path. The columns are matched by comparing
                    // the header text with the localized strings.
                    if (null != dataGrid && dataGrid.CurrentColumn != null)
                    {
                        Object headerObject = dataGrid.CurrentColumn.Header;
                        if (headerObject.ToString() == ResourceUtility.LoadString(StringResource.TradeCmd_Operate) ||
                            headerObject.ToString() == ResourceUtility.LoadString(StringResource.TradeCmd_Execute) ||
                            headerObject.ToString() == ResourceUtility.LoadString(StringResource.Comm_EntrustTab))
                        {
                            return;
                        }
                    }

                    CmdInfo entrustRowInfo = dgr.DataContext as CmdInfo;
                    if (entrustRowInfo != null)
                    {
                        // A withdraw happens only when IsClickWithdraw is set. It goes through
                        // DirectWithdrawCondition with confirmation on, so the PlacingOrder block
                        // and the cancel prompt still apply.
                        if (ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                        {
                            DirectWithdrawCondition(entrustRowInfo);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// datagrid加载结束命令
        /// </summary>
        public ICommand CmdDataGridLodedCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    var Egargs = e as ExCommandParameter;
                    if (Egargs == null)
                    {
                        return;
                    }
                    // Kept for CommitEditingRow. If the sender is any other type, the field is set
                    // to null and later commits are skipped.
                    editableSettingDataGrid = Egargs.Sender as EditableSettingDataGrid;
                });
            }
        }
        /// <summary>
        /// 委托价格失去焦点命令
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    // On leaving focus, the editor is made read-only again and its spinner buttons
                    // are hidden, whatever the outcome of the edit.
                    HsNumericUpDown editor = e as HsNumericUpDown;
                    editor.IsReadOnly = true;
                    editor.HideUpDownButtons = HideUpDownButtons.All;
                    var row = editor.DataContext as CmdInfo;
                    // Example: with EntrustPrice 10.50 and NewEntrustPrice 10.60 the values
                    // differ, so the change goes through the status check and confirmation. Equal
                    // values skip straight to the final row commit.
                    if (row.NewEntrustPrice != row.EntrustPrice)
                    {
                        //检查指令状态
                        if (row.RunStatus != CmdRunStatus.Execute && row.RunStatus != CmdRunStatus.Pause)
                        {
                            //不能修改价格
                            HsMessageBox.Show(ResourceUtility.LoadString(StringResource.TradeCmd_NotserverSuportModify));
                            // Only commands in Execute or Pause may be modified. For any other
                            // status the editor value is set back to the confirmed EntrustPrice
                            // and the edit ends.
                            editor.Value = (decimal)row.EntrustPrice;
                            CommitEditingRow();
                            return;
                        }
                        // The confirmation text is formatted with the editor's current value. The
                        // dialog defaults to Yes.
                        string showText = string.Format(ResourceUtility.LoadString("SI3277"), editor.Value);
                        var buttonResult = HsMessageBox.Show(showText, ResourceUtility.LoadString("ShowMessageTitleTradeConfirm"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                        if (buttonResult == MessageBoxResult.Yes)
                        {
                            // The request carries the new price together with the current,
                            // unchanged amount and remark.
                            TradeCmdParam param = new TradeCmdParam();
                            param.EntrustPrice = row.NewEntrustPrice;
                            param.EntrustAmount = row.EntrustAmount;
                            param.Remark = row.Remark;
                            int errorCode = 0;
                            // IsServer picks the frame, the same routing the pause, run, stop and
                            // withdraw helpers use.
                            if (row.IsServer)
                            {
                                errorCode = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.server, "", row.CmdId, param);
                            }
                            else
                            {
                                errorCode = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.local, "", row.CmdId, param);
                            }
                            // A non-zero result sets the pending price back to the confirmed one.
                            // Zero makes the new price the confirmed price at once, without
                            // waiting for a callback; in the example, EntrustPrice becomes 10.60.
                            if (errorCode != 0)
                            {
                                row.NewEntrustPrice = row.EntrustPrice;
                            }
                            else
                            {
                                row.EntrustPrice = row.NewEntrustPrice;
                            }
                        }
                        else
                        {
                            // Answering No discards the pending price.
                            row.NewEntrustPrice = row.EntrustPrice;
                        }
                    }
                    // Reached on every path except the status rejection, which commits on its own,
                    // so the row leaves edit mode even when nothing changed.
                    CommitEditingRow();
                });
            }
        }
        /// <summary>
        /// 提交正在编辑的行
        /// </summary>
        private void CommitEditingRow()
        {
            // Does nothing until the grid has reported loading through CmdDataGridLodedCommand.
            if (editableSettingDataGrid != null)
            {
                editableSettingDataGrid.CommitDatagridRowEdited();
            }
        }
        /// <summary>
        /// 委托数量失去焦点命令
        /// </summary>
        public ICommand EntrustAmountLostFocusCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    HsNumericUpDown editor = e as HsNumericUpDown;
                    if (editor == null)
                    {
                        return;
                    }
                    editor.IsReadOnly = true;
                    // Truncates the editor value to a whole number, so 150.7 becomes 150. This
                    // reads Value.Value, so the editor must hold a value, and a value outside the
                    // Int32 range makes the cast throw.
                    editor.Value = (Int32)editor.Value.Value;
                    editor.HideUpDownButtons = HideUpDownButtons.All;
                    var row = editor.DataContext as CmdInfo;
                    // The truncated editor value is not written to the row here. The comparison
                    // uses whatever NewEntrustAmount already holds.
                    if (row.NewEntrustAmount != row.EntrustAmount)
                    {
                        //检查指令状态
                        if (row.RunStatus != CmdRunStatus.Execute && row.RunStatus != CmdRunStatus.Pause)
                        {
                            //不能修改数量
                            HsMessageBox.Show(ResourceUtility.LoadString(StringResource.TradeCmd_NotserverSuportModify));
                            // Unlike the price handler, the rejection is undone through the row's
                            // NewEntrustAmount rather than through the editor value.
                            row.NewEntrustAmount = row.EntrustAmount;
                            CommitEditingRow();
                            return;
                        }

                        string showText = string.Format(ResourceUtility.LoadString("SI3279"), editor.Value);
                        var buttonResult = HsMessageBox.Show(showText, ResourceUtility.LoadString("ShowMessageTitleTradeConfirm"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);

                        if (buttonResult == MessageBoxResult.Yes)
                        {

                            // The request keeps the current price and remark and changes only the
                            // amount.
                            TradeCmdParam param = new TradeCmdParam();
                            param.EntrustPrice = row.EntrustPrice;
                            param.Remark = row.Remark;
                            param.EntrustAmount = row.NewEntrustAmount;
                            int errorCode = 0;
                            if (row.IsServer)
                            {
                                errorCode = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.server, "", row.CmdId, param);
                            }
                            else
                            {
                                errorCode = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.local, "", row.CmdId, param);
                            }
                            // A non-zero result reverts the pending amount. Zero makes the new
                            // amount the confirmed one, following the same rule as the price edit.
                            if (errorCode != 0)
                            {
                                row.NewEntrustAmount = row.EntrustAmount;
                            }
                            else
                            {
                                row.EntrustAmount = row.NewEntrustAmount;
                            }
                        }
                        else
                        {
                            // Answering No discards the pending amount.
                            row.NewEntrustAmount = row.EntrustAmount;
                        }
                    }
                    CommitEditingRow();
                });
            }
        }

        /// <summary>
        /// 刷新条件指令命令
        /// </summary>
        public ICommand RefreshCmdOrderCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    // Sends an empty query request through ClientService, not through the
                    // CMDService queries used when the page opens.
                    ReqQryTradeCmdFeild trade = new ReqQryTradeCmdFeild();
                    ClientService.GetInstance().ReqQryTradeCmd(trade);
                    // This local variable hides the field of the same name and holds the grid
                    // passed as the command parameter.
                    EditableSettingDataGrid editableSettingDataGrid = e as EditableSettingDataGrid;
                    // The edit is committed and the view refreshed only while that grid is editing
                    // a row. Otherwise only the query request is sent.
                    if (editableSettingDataGrid != null && editableSettingDataGrid.IsEditingRow)
                    {
                        editableSettingDataGrid.CommitDatagridRowEdited();
                        cmdInfoCollView?.Refresh();
                    }
                });
            }
        }

        /// <summary>
        /// 暂停条件指令
        /// </summary>
        public ICommand CmdPauseCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    // Acts on SelectedCmdInfo and ignores the command parameter. The same holds
                    // for the run and stop commands.
                    PauseCondition(SelectedCmdInfo);
                });
            }
        }

        /// <summary>
        /// 运行条件指令
        /// </summary>
        public ICommand CmdRunCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    RunCondition(SelectedCmdInfo);
                });
            }
        }

        /// <summary>
        /// 停止条件指令
        /// </summary>
        public ICommand CmdStopCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {
                    StopCondition(SelectedCmdInfo);
                });
            }
        }

        /// <summary>
        /// 条件单状态切换
        /// </summary>
        public ICommand ShowCmdOrderCommand
        {
            get
            {
                return new RelayCommand<String>((e) =>
                {
                    // Any open row edit is committed before the filter is replaced. Assigning
                    // Filter makes the view evaluate every item again.
                    CommitEditingRow();
                    // The parameter is compared with the resource key constant itself, not with
                    // its localized text.
                    if (e == StringResource.Comm_Execute)
                    {
                        //执行中
                        cmdInfoCollView.Filter = new Predicate<object>((obj) =>
                        {
                            CmdInfo order = obj as CmdInfo;
                            if (obj is CmdInfo)
                            {
                                if (order.RunStatus == CmdRunStatus.Execute)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            return false;
                        });
                    }
                    else if (e == StringResource.Comm_Removed)
                    {
                        //已完成
                        cmdInfoCollView.Filter = new Predicate<object>((obj) =>
                        {
                            CmdInfo order = obj as CmdInfo;
                            if (order != null && order.RunStatus == CmdRunStatus.Execute)
                            {
                                return false;
                            }
                            CombCmd combCmd = obj as CombCmd;
                            if (combCmd != null && combCmd.RunStatus == CmdRunStatus.Pause)
                            {
                                return false;
                            }
                            return true;
                        });
                    }
                    else
                    {
                        //全部
                        cmdInfoCollView.Filter = new Predicate<object>((obj) =>
                        {
                            if (obj is CmdInfo)
                            {
                                return true;
                            }
                            return false;
                        });
                    }
                });
            }
        }

        /// <summary>
        /// 查看条件订单明细
        /// </summary>
        public ICommand DetailCommand
        {
            get
            {
                return new RelayCommand<Object>((e) =>
                {

                    // Opens the detail window only when the parameter is a CmdInfo. Any other
                    // parameter is ignored.
                    if (e is CmdInfo cmdInfo)
                    {
                        //弹出条件指令明细
                        QryDetailsManager.Open(cmdInfo.CmdId);
                    }

                });
            }
        }

        /// <summary>
        /// 查询条件指令的回调
        /// 转换为附带的交易指令插入集合
        /// </summary>
        public void OnRpsQryTradeCmd(TradeCmd fieldRsp)
        {
            TradeCmd rsp = fieldRsp;
            // A null response is ignored.
            if (rsp == null)
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                // Each successful response is converted and passed to TradeCmdToCondition before
                // the duplicate lookup, so this happens on both the insert path and the update
                // path.
                CmdInfo combCmd = TradeCmdConvertToCmdInfo(rsp);
                CMDClientService.GetInstance().TradeCmdToCondition(combCmd);
                // The lock guards lookups and changes in cmdInfoCollDisp. CmdInfoColl itself is
                // changed later on the dispatcher, outside this lock.
                lock (CmdInfoColl)
                {
                    // Responses are deduplicated by CmdId: the first sighting inserts a row, and
                    // later responses update the existing one.
                    if (cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId) == null)
                    {
                        // Inserted here synchronously so that a later response for the same CmdId
                        // finds it before the dispatcher has run the UI insert. Index 0 keeps the
                        // newest commands at the top.
                        cmdInfoCollDisp.Insert(0, combCmd);
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CmdInfoColl.Insert(0, combCmd);
                            cmdInfoCollView?.Refresh();
                        }));
                    }
                    else
                    {
                        // Looks the row up again; under the lock this returns the same object the
                        // check above found.
                        CmdInfo comb = cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId);
                        if (comb != null)
                        {
                            // Fields are copied onto the existing object instead of replacing it,
                            // so the grid row and SelectedCmdInfo keep pointing at the same
                            // instance.
                            comb.StrategyStatus = combCmd.strategyStatus;
                            comb.RunStatus = combCmd.RunStatus;
                            comb.ErrorMessage = combCmd.ErrorMessage;
                            comb.Remark = combCmd.Remark;
                            comb.EntrustAmount = combCmd.EntrustAmount;
                            comb.EntrustDate = combCmd.EntrustDate;
                            comb.EntrustTime = combCmd.EntrustTime;
                            comb.UpdateTime = combCmd.UpdateTime;
                            comb.TriggerInfo = combCmd.TriggerInfo;
                            comb.EntrustPrice = combCmd.EntrustPrice;
                            // If the response has no strategy price, the entrust price text is
                            // used instead. For example, an EntrustPrice of 10.5 gives "10.5".
                            if (combCmd.StrategyEntrustPrice != null)
                            {
                                comb.StrategyEntrustPrice = combCmd.StrategyEntrustPrice;
                            }
                            else
                            {
                                comb.StrategyEntrustPrice = combCmd.EntrustPrice.ToString();
                            }
                            comb.TriggeringConditions = combCmd.TriggeringConditions;
                            comb.HedgeType = combCmd.HedgeType;
                            comb.EntrustKp = combCmd.EntrustKp;
                            // A refresh is needed because in-place changes such as RunStatus must
                            // be re-checked against the active filter.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                cmdInfoCollView?.Refresh();
                            }));
                        }
                    }
                }
            }
            else
            {
                //查询条件指令失败，错误信息= rsp.ErrorInfo
                NLogger.LogBusiError("SI3285" + rsp.ErrorInfo, "");
            }
        }

        /// <summary>
        /// 新建条件订单委托的回调
        /// </summary>
        public void OnRspCreateTradeCmd(TradeCmd rsp, int requestId, bool isLast)
        {
            // rsp is used without a null check. ErrorNo 0 is the success case.
            if (rsp.ErrorNo == 0)
            {
                // Unlike the query and run-status callbacks, the converted command is not passed
                // to TradeCmdToCondition.
                CmdInfo fieldbase = TradeCmdConvertToCmdInfo(rsp);
                lock (CmdInfoColl)
                {
                    // Uses the same CmdId rule as the query callback: insert the command if
                    // unseen, otherwise update it in place.
                    if (cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId) == null)
                    {
                        cmdInfoCollDisp.Insert(0, fieldbase);
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CmdInfoColl.Insert(0, fieldbase);
                            cmdInfoCollView?.Refresh();
                        }));
                    }
                    else //这里加上预防，前面收到查询回报将相同的指令插入在前面了，当前回报的是之前创建的指令，需要更新原先的数据值
                    {
                        // On this path only order and error fields are copied. RunStatus,
                        // StrategyStatus, TriggerInfo and StrategyEntrustPrice are kept from the
                        // earlier response.
                        var comb = cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId);
                        if (comb != null)
                        {
                            comb.ErrorMessage = fieldbase.ErrorMessage;
                            comb.Remark = fieldbase.Remark;
                            comb.EntrustAmount = fieldbase.EntrustAmount;
                            comb.EntrustDate = fieldbase.EntrustDate;
                            comb.EntrustPrice = fieldbase.EntrustPrice;
                            comb.EntrustTime = fieldbase.EntrustTime;
                            comb.UpdateTime = fieldbase.UpdateTime;
                            comb.HedgeType = fieldbase.HedgeType;
                            comb.EntrustKp = fieldbase.EntrustKp;
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                cmdInfoCollView?.Refresh();
                            }));
                        }
                    }
                }
                // Logs the created command, with its run and strategy statuses turned into display
                // text through DataDictionary and the buy/sell code turned into text through
                // EntrustConverter.
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("SI3286"), rsp.CmdId, DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoCmdStatus, rsp.RunStatus), DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoStrategyStatus, rsp.StrategyStatus), rsp.EntrustCode, Prironor.Common.Converters.EntrustConverter.GetBs(rsp.EntrustBs), rsp.EntrustPrice, rsp.EntrustAmount), "");
            }
            else
            {
                // A failed creation is only logged with its error info. No row is added or
                // changed.
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("SI3287"), rsp.ErrorInfo), "");
                return;
            }
        }

        /// <summary>
        /// 指令操作指令回调
        /// </summary>
        public void OnRspActionTradeCmd(RspActionTradeCmdFeild fieldRsp)
        {
            lock (CmdInfoColl)
            {
                // Only failed actions change the row: its amount and price are overwritten with
                // the response's OrderVolume and OrderPrice. A successful action changes nothing
                // here.
                if (fieldRsp.ErrorNo != 0)
                {
                    // The response names this field CmdID, and it is matched against the rows'
                    // CmdId.
                    string cmdHandle = fieldRsp.CmdID;
                    CmdInfo cmdInfo = cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == cmdHandle);
                    if (cmdInfo != null)
                    {
                        cmdInfo.EntrustAmount = fieldRsp.OrderVolume;
                        cmdInfo.EntrustPrice = fieldRsp.OrderPrice;
                    }
                }
            }
        }

        /// <summary>
        /// 指令下单风控回调
        /// </summary>
        public void OnRspCmdRisk(TradeCmd rsp, RiskType cmdStatus, string message)
        {
            lock (CmdInfoColl)
            {
                // Writes the risk message into the row's ErrorMessage. A CmdId with no row is
                // ignored.
                string cmdHandle = rsp.CmdId;
                CmdInfo cmdInfo = cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == cmdHandle);
                if (cmdInfo != null)
                {
                    cmdInfo.ErrorMessage = message;
                }
            }
        }

        /// <summary>
        /// 指令运行状态通知激活条件单委托列表
        /// </summary>
        public void OnRspCmdRunStatus(TradeCmd rsp, int entrustStatus, string message)
        {
            lock (CmdInfoColl)
            {
                // A run-status push for an unseen CmdId adds a new row, the same way a query
                // response does.
                if (cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId) == null)
                {
                    CmdInfo cmdInfo = TradeCmdConvertToCmdInfo(rsp);
                    CMDClientService.GetInstance().TradeCmdToCondition(cmdInfo);
                    cmdInfoCollDisp.Insert(0, cmdInfo);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CmdInfoColl.Insert(0, cmdInfo);
                        cmdInfoCollView?.Refresh();
                    }));
                }
                else
                {
                    var comb = cmdInfoCollDisp.FirstOrDefault(x => x.CmdId == rsp.CmdId);
                    if (comb != null)
                    {
                        // Every update converts the response again and runs it through
                        // TradeCmdToCondition before copying.
                        var combCmd = TradeCmdConvertToCmdInfo(rsp);
                        CMDClientService.GetInstance().TradeCmdToCondition(combCmd);
                        comb.RunStatus = combCmd.RunStatus;
                        comb.StrategyStatus = combCmd.StrategyStatus;
                        // ErrorMessage comes from the message parameter, not from the converted
                        // response's Message field.
                        comb.ErrorMessage = message;
                        // Of all the callbacks, only this one refreshes the traded amount, traded
                        // price and cancelled amount of an existing row.
                        comb.TradeAmount = combCmd.TradeAmount;
                        comb.TradePrice = combCmd.TradePrice;
                        comb.CancelAmount = combCmd.CancelAmount;
                        comb.UpdateTime = combCmd.UpdateTime;
                        comb.TriggerInfo = combCmd.TriggerInfo;
                        if (combCmd.StrategyEntrustPrice != null)
                        {
                            comb.StrategyEntrustPrice = combCmd.StrategyEntrustPrice;
                        }
                        else
                        {
                            comb.StrategyEntrustPrice = combCmd.EntrustPrice.ToString();
                        }
                        comb.TriggeringConditions = combCmd.TriggeringConditions;
                        comb.Remark = combCmd.Remark;
                        comb.EntrustAmount = combCmd.EntrustAmount;
                        comb.EntrustDate = combCmd.EntrustDate;
                        comb.EntrustTime = combCmd.EntrustTime;
                        comb.HedgeType = combCmd.HedgeType;
                        comb.EntrustKp = combCmd.EntrustKp;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            cmdInfoCollView?.Refresh();
                        }));
                    }
                }
            }
            // Logged after the lock is released, on both the insert path and the update path.
            NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("SI3288"), rsp.CmdId, DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoCmdStatus, rsp.RunStatus), DataDictionary.GetInstance().GetDisp(DataDictionary.MtDictNoStrategyStatus, rsp.StrategyStatus), rsp.EntrustCode, Prironor.Common.Converters.EntrustConverter.GetBs(rsp.EntrustBs), rsp.EntrustPrice, rsp.EntrustAmount), "");
        }

        /// <summary>
        /// 条命令转换为指令
        /// </summary>
        private CmdInfo TradeCmdConvertToCmdInfo(TradeCmd rsp)
        {
            // A plain field mapping with some renames: EntrustCode becomes Code, OrderDate and
            // OrderTime become EntrustDate and EntrustTime, Message becomes ErrorMessage, and the
            // trigger extra parameters become TriggerParam. RunStatus and StrategyStatus are cast
            // straight to their enums without a range check.
            CmdInfo info = new CmdInfo()
            {
                IsServer = rsp.IsServer,
                CmdId = rsp.CmdId,
                TriggerID = rsp.TriggerID,
                ExecuteID = rsp.ExecuteID,
                ExchangeType = rsp.ExchangeType,
                Code = rsp.EntrustCode,
                RunStatus = (CmdRunStatus)rsp.RunStatus,
                StrategyStatus = (StrategyStatus)rsp.StrategyStatus,
                EntrustBs = rsp.EntrustBs,
                EntrustPrice = rsp.EntrustPrice,
                EntrustAmount = rsp.EntrustAmount,
                TradeAmount = rsp.TradeAmount,
                TradePrice = rsp.TradePrice,
                TriggerParamLen = rsp.TriggerExtraParamLen,
                TriggerParam = rsp.TriggerExtraParam,
                ExtraParamLen = rsp.ExtraParamLen,
                ExtraParam = rsp.ExtraParam,
                EntrustDate = rsp.OrderDate,
                EntrustTime = rsp.OrderTime,
                UpdateTime = rsp.UpdateTime,
                ErrorMessage = rsp.Message,
                Remark = rsp.Remark,
                HedgeType = rsp.HedgeType,
                EntrustKp = rsp.EntrustKp
            };
            // Returns a new object each call. The row lookups above decide whether it becomes a
            // new row or only supplies values to copy.
            return info;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        private void PauseCondition(CmdInfo cmdInfo)
        {
            // A null argument, for example when no row is selected, is ignored.
            if (cmdInfo == null)
            {
                return;
            }
            // Commands in PlacingOrder cannot be paused. The message is passed to HsMessageBox as
            // the resource key string itself.
            if (cmdInfo.RunStatus == CmdRunStatus.PlacingOrder)
            {
                HsMessageBox.Show("SI3289");
                return;
            }

            // IsServer picks between the server and local frames.
            if (cmdInfo.IsServer)
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.server, "", cmdInfo.CmdId);
            }
            else
            {
                CMDService.GetInstance().Pause(TradeCmdFrameType.local, "", cmdInfo.CmdId);
            }
        }

        /// <summary>
        /// 运行
        /// </summary>
        private void RunCondition(CmdInfo cmdInfo)
        {
            // Ignored when no command is selected.
            if (cmdInfo == null)
            {
                return;
            }
            // The same PlacingOrder block as pause and stop.
            if (cmdInfo.RunStatus == CmdRunStatus.PlacingOrder)
            {
                HsMessageBox.Show("SI3289");
                return;
            }

            // Routed by IsServer, like the other command actions.
            if (cmdInfo.IsServer)
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.server, "", cmdInfo.CmdId);
            }
            else
            {
                CMDService.GetInstance().Run(TradeCmdFrameType.local, "", cmdInfo.CmdId);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void StopCondition(CmdInfo cmdInfo)
        {
            // Ignored when no command is selected.
            if (cmdInfo == null)
            {
                return;
            }
            // Stopping is blocked while the command is in PlacingOrder.
            if (cmdInfo.RunStatus == CmdRunStatus.PlacingOrder)
            {
                HsMessageBox.Show("SI3289");
                return;
            }

            // The frame is chosen from IsServer.
            if (cmdInfo.IsServer)
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.server, "", cmdInfo.CmdId);
            }
            else
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.local, "", cmdInfo.CmdId);
            }
        }

        /// <summary>
        /// 直接撤单
        /// </summary>
        private void DirectWithdrawCondition(CmdInfo cmdInfo, bool isConfirm = true)
        {
            // A null argument is ignored.
            if (cmdInfo == null)
            {
                return;
            }
            // A PlacingOrder command is never withdrawn. The message appears only when isConfirm
            // is true, so a call with isConfirm false returns silently.
            if (cmdInfo.RunStatus == CmdRunStatus.PlacingOrder)
            {
                if (isConfirm)
                {
                    HsMessageBox.Show("SI20303");
                }
                return;
            }

            // Short-circuit: when isConfirm is false the dialog is skipped entirely. Otherwise the
            // withdraw is sent only if ShowConfirmDialog returns true.
            if (!isConfirm || ShowConfirmDialog(cmdInfo))
            {
                if (cmdInfo.IsServer)
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.server, "", cmdInfo.CmdId);
                }
                else
                {
                    CMDService.GetInstance().Withdraw(TradeCmdFrameType.local, "", cmdInfo.CmdId);
                }
            } 
        }
        /// <summary>
        /// 取消委托的确认弹框
        /// </summary>
        private bool ShowConfirmDialog(CmdInfo cmdInfo)
        {
            // The dialog appears only while CancelOrderPrompt is set. When it is off, the method
            // returns true at once.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                String ProductName = ResourceUtility.LoadString("SI2325");
                // Picks the label from the EntrustBs character: '2' and '1' each get their own
                // string, and any other value keeps the default loaded above.
                if (cmdInfo.EntrustBs == '2')
                {
                    ProductName = ResourceUtility.LoadString("SI2327");
                }
                else if (cmdInfo.EntrustBs == '1')
                {
                    ProductName = ResourceUtility.LoadString("SI2328");
                }
                // The message has four lines: code, entrust price, entrust amount and the label
                // chosen above.
                String message = ResourceUtility.LoadString("SI2322") + cmdInfo.Code + "\n" +
                                  ResourceUtility.LoadString("SI2329") + cmdInfo.EntrustPrice + "\n" +
                                  ResourceUtility.LoadString("SI2330") + cmdInfo.EntrustAmount + "\n" +
                                  ResourceUtility.LoadString("SI2331") + ProductName;
                MTOrderConfirmDialog mTOrderConfirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("SI2332"), message, "");
                // If the modal dialog returns false, the withdraw is cancelled.
                if (!mTOrderConfirmDialog.ShowModal())
                {
                    return false;
                }
                // Clearing the dialog's prompt-again option turns CancelOrderPrompt off, so later
                // withdrawals skip this dialog until the setting is changed back.
                if (mTOrderConfirmDialog.promptAgain == false)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
            // Returned both when the prompt is disabled and after a confirmed dialog.
            return true;
        }
    }
}
