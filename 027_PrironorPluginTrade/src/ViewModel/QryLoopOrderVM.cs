/*
 * Keeps an observable list of loop orders in step with add and remove notifications from the
 * LoopOrderModel singleton, and lets the user withdraw an order by double-clicking a row or
 * through the stop command. The list starts empty; it only grows or shrinks by the deltas that
 * RspLoopOrdersNotify receives. Subscription happens in PluginOpenedCommand and is dropped in
 * PluginClosedCommand, so no changes arrive before the view raises the opened command. Both
 * withdraw paths end in WithdrawCmd, which rejects some states, may show a confirmation dialog,
 * and then sends the withdraw request through CMDService.
 */
using HSUCF.WPF.Controls.Win32;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using Prironor.CustomControls;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Plugin.Trade.ViewModel
{
    class QryLoopOrderVM : ViewModelBase
    {
        public QryLoopOrderVM()
        {
            LoopOrderColl = new ObservableCollection<LoopOrder>();
            // 延时初始化数据列表插件返回值，避免插件创建时UI相关资源未加载
            this.pluginOpened = false;
        }

        /// <summary>
        /// 指令集合
        /// </summary>
        public ObservableCollection<LoopOrder> LoopOrderColl { get; set; }

        /// <summary>
        /// 选中的指令
        /// </summary>
        public LoopOrder SelectedLoopOrder { get; set; }

        /// <summary>
        /// 插件打开最先执行的事件
        /// </summary>
        public ICommand PluginOpenedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The flag is never cleared in this class, so only the first run of this
                    // command per instance subscribes.
                    if (this.pluginOpened) return;
                    this.pluginOpened = true;

                    // Removing before adding keeps at most one copy of this handler attached, even
                    // if it was already subscribed.
                    LoopOrderModel.GetInstance().OnRspLoopOrdersNotify -= RspLoopOrdersNotify;
                    LoopOrderModel.GetInstance().OnRspLoopOrdersNotify += RspLoopOrdersNotify;
                });
            }
        }

        /// <summary>
        /// 插件关闭时执行的事件
        /// </summary>
        public ICommand PluginClosedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    LoopOrderModel.GetInstance().OnRspLoopOrdersNotify -= RspLoopOrdersNotify;
                });
            }
        }

        /// <summary>
        /// 双击一行撤单命令
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    var extentedCommandArg = obj as ExCommandParameter;
                    if (extentedCommandArg == null)
                        return;
                    var mouseArgs = (RoutedEventArgs)extentedCommandArg.EventArgs;
                    DataGridRow row = null;
                    if (mouseArgs != null)
                    {
                        row = DataGridPlus.GetDataGridRowByRoutedEventArgs(mouseArgs);
                    }

                    if (row == null)
                        return; //如果没有点击表格内容区域，直接返回

                    var dataGrid = extentedCommandArg.Sender as DataGrid;
                    // Clicks in the entrust price, entrust amount and reverse price columns are
                    // ignored. The check compares header text with the localized resource strings,
                    // so the column headers must use exactly those strings.
                    if (dataGrid != null && dataGrid.CurrentColumn != null)
                    {
                        var ss = dataGrid.CurrentColumn.Header;
                        if (ss.ToString() == ResourceUtility.LoadString("strEntrustPrice")
                            || ss.ToString() == ResourceUtility.LoadString("strEntrustAmount") || ss.ToString() == ResourceUtility.LoadString("strReversePrice"))
                        {
                            return;
                        }
                    }

                    //点击了表格内容区，执行撤单操作
                    var dataRow = row.DataContext as LoopOrder;
                    if (dataRow != null)
                    {
                        // Double-click withdrawal only happens when the IsClickWithdraw business
                        // setting is on; otherwise the double-click does nothing.
                        if (ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                        {
                            WithdrawCmd(dataRow);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 点击撤单按钮触发的动作
        /// </summary>
        public ICommand CmdStopCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    // When no row is selected, SelectedLoopOrder is null and WithdrawCmd returns
                    // at once.
                    WithdrawCmd(SelectedLoopOrder);
                });
            }
        }

        /// <summary>
        /// 收到循环指令变动响应
        /// </summary>
        /// <param name="add">新增指令</param>
        /// <param name="del">删除指令</param>
        /// <param name="NeedReferesh">是否需要重新刷新</param>
        public void RspLoopOrdersNotify(LoopOrder add, LoopOrder del, bool NeedReferesh)
        {
            // Invoke runs the changes on the UI thread, because the bound ObservableCollection
            // must be changed there. It blocks the notifying thread until the add and remove are
            // done.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // If one notification carries both an add and a del, the add happens first and the
                // remove second.
                if (add != null)
                {
                    LoopOrderColl.Add(add);
                }
                if (del != null)
                {
                    LoopOrderColl.Remove(del);
                }
            }));
        }

        /// <summary>
        /// 撤单事件
        /// </summary>
        /// <param name="info"></param>
        /// <param name="tipMsg">是否需要进行提示判断</param>
        void WithdrawCmd(LoopOrder info, bool tipMsg = true)
        {
            if (info == null) return;

            // Orders in the PartWithdraw run state are refused with a message box before any
            // confirmation is shown.
            if (info.RunStatus == CmdRunStatus.PartWithdraw)
            {
                HsMessageBox.Show("当前状态不支持撤单");
                return;
            }

            // When tipMsg is false the confirmation is skipped. Both callers in this class use the
            // default true.
            if (!tipMsg || WithdrawConfirm(info))
            {
                // The withdraw is sent by the order's RunCmdID using the WithdrawtByCmd frame
                // type.
                CMDService.GetInstance().Withdraw(TradeCmdFrameType.WithdrawtByCmd, "", info.RunCmdID, 0);
            }
        }

        /// <summary>
        /// 撤指令确认
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        bool WithdrawConfirm(LoopOrder info)
        {
            // With the CancelOrderPrompt setting off, no dialog is shown and the method returns
            // true.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string strBS = ResourceUtility.LoadString("strUnknow");
                // EntrustBs '1' shows as buy and '2' as sell; any other value keeps the unknown
                // text.
                if (info.EntrustBs == '2')
                {
                    strBS = ResourceUtility.LoadString("strSale");
                }
                else if (info.EntrustBs == '1')
                {
                    strBS = ResourceUtility.LoadString("strBuy");
                }
                string strDetail = ResourceUtility.LoadString("strContractCode") + " : " + info.EntrustCode + "\r\n" +
                                   ResourceUtility.LoadString("strEntrustPrice") + " : " + info.EntrustPrice + "\r\n" +  //委托价
                                    ResourceUtility.LoadString("strReversePrice") + " : " + info.ReversePrice + "\r\n" +  //反向价
                                 ResourceUtility.LoadString("strBuyOrSell") + " : " + strBS;
                MTOrderConfirmDialog mtOrderConfirmDialog = new
                     MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), strDetail, "");
                // If the dialog is cancelled, false is returned and WithdrawCmd sends nothing.
                if (!mtOrderConfirmDialog.ShowModal())
                {
                    return false;
                }
                // Clearing the prompt-again option turns CancelOrderPrompt off in the shared
                // config, so later withdrawals in any caller skip this dialog.
                if (!mtOrderConfirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
            return true;
        }

        // 标识插件是否已经打开
        bool pluginOpened;
    }
}
