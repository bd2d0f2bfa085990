/*
 * Backs a grid of option orders. EntrustList holds the orders for the current user and trader; a
 * WPF collection view over it filters rows by status and text, and TotalEntrustAmount and
 * TotalBusinessAmount are summed over the visible rows. Pushed order notifications are merged on
 * the UI dispatcher under _lockobject, and UserChanged reloads the list from the ClientService
 * cache. Commands send cancel requests tagged with ReqFlag, open PriceChangeView for price or
 * amount changes, and schedule timed cancels. Loading creates viewsource; until it runs, every
 * filter and sum call throws inside its try block and is only logged.
 */
using Google.Protobuf;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// State is shared between dispatcher callbacks and background cancel tasks. EntrustList is
    /// changed only on the dispatcher while _lockobject is held, and WithdrawAll copies it under
    /// the same lock before working off the UI thread.
    /// </summary>
    public class OptionQryOrderVM : ViewModelBase
    {
        /// <summary>
        /// AddNewItemInDetails inserts each new order ahead of the first row with a smaller Key.
        /// UserChanged fills the list by inserting every cached order at index 0, which reverses
        /// the cache order.
        /// </summary>
        public ObservableCollection<RspQryOrder> EntrustList { get; set; } = new ObservableCollection<RspQryOrder>();
        /// <summary>
        /// Captured by OrderDataGridLodedCommand. CommitOrderEditStatus does nothing while this is
        /// still null.
        /// </summary>
        private EditableSettingDataGrid _orderEditableDataGrid;
        /// <summary>
        /// An empty or null trader ID means orders are scoped by user key only. A non-empty one
        /// also requires a matching TraderId on each pushed order.
        /// </summary>
        private string currentTraderID;
        /// <summary>
        /// Null until UserChanged receives a user. While it is null, AddNewItemInDetails drops
        /// every pushed order.
        /// </summary>
        private UserBase currentUserInfo;
        /// <summary>
        /// Guards EntrustList. GetDataLock hands out this same object so outside code can read the
        /// list consistently.
        /// </summary>
        private Object _lockobject = new object();
        public RspQryOrder selectOrder;

        private int _TotalEntrustAmount;
        /// <summary>
        /// Recomputed only by SumAmountInfo. The setter raises PropertyChanged only when the value
        /// really changes.
        /// </summary>
        public int TotalEntrustAmount
        {
            get { return _TotalEntrustAmount; }
            set
            {
                if (_TotalEntrustAmount != value)
                {
                    _TotalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }
        private int _TotalBusinessAmount;
        /// <summary>
        /// Same pattern as TotalEntrustAmount, but summing BusinessAmount over the rows visible in
        /// the view.
        /// </summary>
        public int TotalBusinessAmount
        {
            get { return _TotalBusinessAmount; }
            set
            {
                if (_TotalBusinessAmount != value)
                {
                    _TotalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }

        /// <summary>
        /// Hooks order pushes and cancel responses from ClientService, then builds the default view
        /// over EntrustList. It reapplies the stored filter type so the view gets a predicate
        /// before the first push arrives.
        /// </summary>
        internal void Loading()
        {
            ClientService.GetInstance().OrderNotify += new Action<RspQryOrder>(FutuOrderChanged);
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;

            viewsource = CollectionViewSource.GetDefaultView(EntrustList);
            FilterQryOrder(fileEntrustType);
        }

        /// <summary>
        /// Lets other code hold the same lock this view model uses around EntrustList.
        /// </summary>
        public object GetDataLock()
        {
            return _lockobject;
        }

        /// <summary>
        /// Handler for ClientService.OrderNotify. The work is marshalled onto the UI dispatcher
        /// because EntrustList is bound to the grid. For an order in a final state, GuadanAmount is
        /// forced to 0 before the order is merged.
        /// </summary>
        private void FutuOrderChanged(RspQryOrder item)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                item.GuadanAmount = item.IsFinalState ? 0 : item.GuadanAmount;
                AddNewItemInDetails(item);
            }));
        }

        /// <summary>
        /// Merges one pushed order, under the lock. If there is no trader ID, orders with another
        /// user key are dropped unless the account is "all". If there is a trader ID, TraderId must
        /// match, and then the same user-key rule applies.
        /// </summary>
        private void AddNewItemInDetails(RspQryOrder item)
        {
            lock (_lockobject)
            {
                if (currentUserInfo == null)
                {
                    return;
                }
                bool ret = false;

                NLogger.LogSysDebug($"QryOrderVM Recv Order: 委托号:{item.EntrustNo},交易所:{item.ExchangeType},合约:{item.EntrustCode},买卖:{item.EntrustBs},开平:{item.EntrustKp},套保:{item.Hedge},Key:{item.GetUserKey()}", "QryOrderVM.AddNewItemInDetails");

                if (string.IsNullOrWhiteSpace(currentTraderID) &&  (currentUserInfo.AccountID != "all") && (currentUserInfo.GetUserKey() != item.GetUserKey()))
                {
                    NLogger.LogSysDebug($"AddNewItemInDetails1: currentTraderID:{currentTraderID ?? ""}, currentUserInfo:{currentUserInfo?.GetUserKey() ?? ""}, item.UserKey{item.GetUserKey()}", "QryOrderVM.AddNewItemInDetails");
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(currentTraderID))
                {
                    if (item.TraderId != currentTraderID)
                    {
                        NLogger.LogSysDebug($"AddNewItemInDetails2: {item.TraderId}, {currentTraderID}", "QryOrderVM.AddNewItemInDetails");
                        return;
                    }
                    else if ((currentUserInfo.AccountID != "all") && (currentUserInfo.GetUserKey() != item.GetUserKey()))
                    {
                        NLogger.LogSysDebug($"AddNewItemInDetails3: {currentUserInfo.AccountID}, {currentUserInfo.GetUserKey()}, {item.GetUserKey()}", "QryOrderVM.AddNewItemInDetails");
                        return;
                    }
                }

                // Keeps the list in descending Key order. Example: with keys [9,7,4], an order
                // with key 5 is inserted at index 2, giving [9,7,5,4]. Key 7 stops the loop, and
                // the existing row stays in place of the new object. Key 2 falls through and is
                // appended.
                for (int i = 0; i < EntrustList.Count; i++)
                {
                    if (item.Key > EntrustList[i].Key)
                    {
                        EntrustList.Insert(i, item);
                        ret = true;
                        break;
                    }
                    else if (item.Key == EntrustList[i].Key)
                    {
                        ret = true;
                        break;//重复的跳过
                    }
                }
                if (!ret)
                {
                    EntrustList.Add(item);
                    ret = true;
                }
                // ret is true on every path reaching this point. The filter is reapplied unless
                // the stored filter type is the enum's zero value, in which case the current
                // predicate is left as it is.
                if (ret && fileEntrustType != 0)
                {
                    FilterQryOrder(fileEntrustType);
                }
                 
                // Totals are recomputed for every order that passes the user checks, duplicates
                // included.
                SumAmountInfo();
            }
        }


        /// <summary>
        /// Compares users by reference, so passing the same object again does nothing, even if its
        /// TraderID has changed.
        /// </summary>
        internal void UserChanged(UserBase userInfo)
        {
            if (currentUserInfo == userInfo)
            {
                return;
            }
            // Null clears the rows and the account and trader fields, so pushed orders are
            // dropped and a later switch to any account reloads it.
            if (userInfo == null)
            {
                NLogger.LogSysDebug("UserChanged1：ClientService.GetInstance().CurUserBase == null", "QryOrderVM.UserChanged");
                currentUserInfo = null;
                currentTraderID = null;
                EntrustList.Clear();
                return;
            }

            if (string.IsNullOrWhiteSpace(userInfo.TraderID) && (userInfo == currentUserInfo))
            {
                NLogger.LogSysDebug($"UserChanged2：TraderID:{userInfo.TraderID ?? ""}, CurrentUser:{(currentUserInfo == null ? "" : currentUserInfo.AccountID)}", "QryOrderVM.UserChanged");
                return;
            }

            //当前用户有传入treaderid  用户和treaderid没改变就中断操作
            if (!string.IsNullOrWhiteSpace(userInfo.TraderID) && (userInfo == currentUserInfo) && (userInfo.TraderID == currentTraderID))
            {
                NLogger.LogSysDebug($"UserChanged3：TraderID:{userInfo.TraderID ?? ""}, CurrentUser:{currentUserInfo?.AccountID ?? ""}, ChgUser{userInfo.AccountID ?? ""}", "QryOrderVM.UserChanged");
                return;
            }
            // Both fields are set before the reload is queued. Orders pushed in between are
            // therefore filtered against the new user.
            currentTraderID = userInfo.TraderID;
            currentUserInfo = userInfo;
            
            // The reload runs later on the dispatcher. currentUserInfo is checked again there
            // because a switch to null may have happened before the callback runs.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (_lockobject)
                {
                    if (currentUserInfo == null)
                    {
                        return;
                    }
                    List<RspQryOrder> ordercache;
                    // For the "all" account, every cached order for the trader is loaded. For any
                    // other account, only that user's orders are loaded.
                    if (currentUserInfo?.AccountID == "all")
                    {
                        ordercache = ClientService.GetInstance().GetAllOrders(currentTraderID);
                    }
                    else
                    {
                        ordercache = ClientService.GetInstance().GetOrderByUserBase(currentUserInfo, currentTraderID);
                    }
                    // The list is cleared inside the lock, right before refilling. This means a
                    // push merged before this callback ran is discarded unless the cache already
                    // contains it.
                    EntrustList.Clear();
                    foreach (var item in ordercache)
                    {
                        // The user-key test is applied again to the cached orders. Each kept order
                        // gets the same GuadanAmount reset as pushed orders.
                        if ((currentUserInfo?.AccountID == "all") || (item.GetUserKey() == currentUserInfo.GetUserKey()))
                        {
                            item.GuadanAmount = item.IsFinalState ? 0 : item.GuadanAmount;
                            EntrustList.Insert(0, item);
                        }
                    }
                    // Reapplies the stored filter and recomputes the totals for the freshly loaded
                    // rows.
                    FilterQryOrder(fileEntrustType);
                    SumAmountInfo();
                }
            }));
        }

        /// <summary>
        /// 活动单改价
        /// </summary>
        private bool Order_EntrustPriceChanged(RspQryOrder order, EntrustPriceChangedArgs args)
        {
            // Handled is set before anything else, so a second handler of the same event args does
            // nothing. The method returns true only when the user confirms and the change view has
            // been started.
            if (!(order is null) && !args.Handled)
            {
                args.Handled = true;
                if (order.IsFinalState)
                {
                    HsMessageBox.Show("当前状态不允许撤单改价！");
                    return false;
                }

                if (HsMessageBox.Show($"是否以当前价格: {args.NewValue} 进行撤单改价", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    var priceChangeModel = PriceChangeModel.GetInstance();
                    PriceChangeView page = null;
                    // When PriceChangeModel.GetInstance returns null, the view is built with the
                    // order and price. Otherwise a default view is filled through setInfo.
                    // OtherVmAction then runs without the view being shown as a dialog.
                    if (priceChangeModel is null)
                    {
                        page = new PriceChangeView(order, args.NewValue);
                    }
                    else
                    {
                        page = new PriceChangeView();
                        page.setInfo(order, args.NewValue);
                    }
                    page.OtherVmAction();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                });
            }
        }

        /// <summary>
        /// 卸载界面
        /// </summary>
        public ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // Removes this instance from the event aggregator when the view unloads.
                    UcfContext.EventAggregator.Unsubscribe(this);
                });
            }
        }

        /// <summary>
        /// datagrid双击撤单
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                // A new RelayCommand is built on every read of this property. The direct cast
                // requires the command parameter's EventArgs to be a RoutedEventArgs.
                return new RelayCommand<object>(obj =>
                {
                    if (!(obj is ExCommandParameter cmdParam))
                    {
                        return;
                    }
                    var eventArg = (RoutedEventArgs)cmdParam.EventArgs;
                    DataGridRow dgRow = null;
                    if (eventArg != null)
                        dgRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(eventArg);
                    if (dgRow is null)
                    {
                        return;
                    }
                    // The column header is compared with localized strings. A double click on the
                    // price, amount or withdraw-time columns therefore never cancels the order.
                    if (cmdParam.Sender is DataGrid grid && grid?.CurrentColumn != null)
                    {
                        var headerValue = grid.CurrentColumn.Header;
                        if (headerValue.ToString() == ResourceUtility.LoadString("strEntrustPrice"))
                        {
                            return;
                        }
                        if (headerValue.ToString() == ResourceUtility.LoadString("strEntrustAmount"))
                        {
                            return;
                        }
                        if (headerValue.ToString() == ResourceUtility.LoadString("strWithdrawOrderTime"))
                        {
                            return;
                        }
                    }

                    // Double-click cancelling is off unless the IsClickWithdraw setting is
                    // enabled.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                    {
                        return;
                    }

                    RspQryOrder selItem = dgRow.DataContext as RspQryOrder;
                    if (selItem is null)
                    {
                        return;
                    }
                    if (selItem.IsFinalState)
                    {
                        NLogger.LogBusiError("当前状态不允许撤单", "");
                        return;
                    }
                    UserParam param = null;
                    if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
                    {
                        MTOrderConfirmDialog confirmDialog;
                        //订单信息
                        string strOrderType = ResourceUtility.LoadString("strUnknow");
                        // EntrustBs '1' shows the buy label and '2' the sell label. Any other
                        // value shows the unknown label.
                        if (selItem.EntrustBs == '2')
                        {
                            strOrderType = ResourceUtility.LoadString("strSale");
                        }
                        else if (selItem.EntrustBs == '1')
                        {
                            strOrderType = ResourceUtility.LoadString("strBuy");
                        }

                        string strOrderInfo = ResourceUtility.LoadString("strKLineCodeColon") + selItem.EntrustCode + "\r\n" +
                            ResourceUtility.LoadString("strKLinePriceColon") + selItem.EntrustPrice + "\r\n" +
                            ResourceUtility.LoadString("strKLineSizeColon") + selItem.GuadanAmount + "\r\n" +
                            ResourceUtility.LoadString("strTradeDirection") + strOrderType;
                        // In teller mode the dialog gets a telephone field. The phone number is
                        // looked up asynchronously and written into the dialog on the dispatcher.
                        // param's ParamValue is what Withdraw later receives.
                        if (UserLoginMgr.GetInstance().TellerMode)
                        {
                            param = new UserParam()
                            {
                                ParamName = ResourceUtility.LoadString("strTelePhone"),
                                ParamValue = "",
                            };
                            confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), strOrderInfo,param);
                            ClientService.GetInstance().ReqQryDictaterInfo(new DataModel.Request.ReqDictaterInfo() { FundAccount = selItem.FundAccount}, selItem.UserInfo, new Action<RspDictaterInfo>(rsp =>{
                                Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
                                    confirmDialog.SetValue(param.ParamName, rsp.Telephone);
                                }));
                            }));
                        }
                        else
                        {
                            confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), strOrderInfo, "");
                        }
                        if (!confirmDialog.ShowModal())
                        {
                            return;
                        }

                        // Clearing the "prompt again" option turns off CancelOrderPrompt globally.
                        // Every later cancel path then skips its confirmation.
                        if (!confirmDialog.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                        }
                    }

                    // Here the cancel request is sent on the UI thread. WithdrawAll and
                    // MutipleWithdraw send theirs from a background task.
                    Withdraw(selItem, param == null ? string.Empty : param.ParamValue);
                });
            }
        }

        public ICommand OrderDataGridLodedCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    if (!(obj is ExCommandParameter cmdParam))
                    {
                        return;
                    }
                    // The "as" cast stores null when the sender is not an EditableSettingDataGrid,
                    // which leaves CommitOrderEditStatus inactive.
                    _orderEditableDataGrid = cmdParam.Sender as EditableSettingDataGrid;
                });
            }
        }

        public ICommand WithdrawCommand
        {
            get
            {
                // Cancels the row passed as the parameter. The confirmation is the same as for a
                // double click, but there is no teller telephone field, so the phone is empty.
                return new RelayCommand<object>(obj =>
                {
                    RspQryOrder item = obj as RspQryOrder;
                    if (item == null)
                    {
                        return;
                    }
                    if (item.IsFinalState)
                    {
                        NLogger.LogBusiError("当前状态不允许撤单", "");
                        return;
                    }
                    if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
                    {
                        //订单信息
                        string strOrderType = ResourceUtility.LoadString("strUnknow");
                        if (item.EntrustBs == '2')
                        {
                            strOrderType = ResourceUtility.LoadString("strSale");
                        }
                        else if (item.EntrustBs == '1')
                        {
                            strOrderType = ResourceUtility.LoadString("strBuy");
                        }

                        string strOrderInfo = ResourceUtility.LoadString("strKLineCodeColon") + item.EntrustCode + "\r\n" +
                            ResourceUtility.LoadString("strKLinePriceColon") + item.EntrustPrice + "\r\n" +
                            ResourceUtility.LoadString("strKLineSizeColon") + item.GuadanAmount + "\r\n" +
                            ResourceUtility.LoadString("strTradeDirection") + strOrderType;

                        var confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), strOrderInfo, "");
                        if (!confirmDialog.ShowModal())
                        {
                            return;
                        }

                        if (!confirmDialog.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                        }
                    }

                    Withdraw(item);
                });
            }
        }

        public ICommand WithdrawAllCommand
        {
            get
            {
                return new RelayCommand(WithdrawAll);
            }
        }

        public ICommand RefreshOrderCommand => new RelayCommand<object>(obj =>
        {
            // A row that is being edited is committed first. WPF rejects refreshing a collection
            // view during an edit transaction.
            if (obj is EditableSettingDataGrid grid && grid.IsEditingRow)
            {
                grid.CommitDatagridRowEdited();
                viewsource?.Refresh();
            }
            // Sends a fresh order query to ClientService. Results are not handled here.
            ReqQryField reqQryOrder = new ReqQryField();
            reqQryOrder.QueryMode = '1';
            reqQryOrder.RequestNum = 500;
            ClientService.GetInstance().QryOrder(reqQryOrder);
        });

        public ICommand ShowModiPriceCommand => new RelayCommand<object>(obj =>
        {
            RspQryOrder selItem = obj as RspQryOrder;
            if (selItem == null)
            {
                return;
            }
            if (selItem.IsFinalState)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strCurrStatusNotAllowChangeOrder"));
                return;
            }

            // Orders whose OrderCommand or EntrustProp appears in the ConstDef lists are refused
            // before any view is opened.
            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)selItem.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(selItem.EntrustProp))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                return;
            }

            var priceChangeModel = PriceChangeModel.GetInstance();
            PriceChangeView page = null;
            if (priceChangeModel is null)
            {
                page = new PriceChangeView(selItem, selItem.EntrustPrice);
            }
            else
            {
                page = new PriceChangeView();
                page.setInfo(selItem, selItem.EntrustPrice);
            }
            // Unlike the lost-focus paths, this one shows the change view as a modal, topmost
            // dialog owned by the main window.
            page.Owner = PBoxContext.MainWindow;
            page.Topmost = true;
            page.ShowDialog();
        });

        /// <summary>
        /// 按对手价改单
        /// </summary>
        public ICommand ShowChangeOrderByOpponentPriceCommand => new RelayCommand<object>(obj =>
        {
            RspQryOrder selItem = obj as RspQryOrder;
            if (selItem == null)
            {
                return;
            }
            if (selItem.IsFinalState)
            {
                HsMessageBox.Show("当前状态不允许按对手价改单");
                return;
            }

            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)selItem.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(selItem.EntrustProp))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                return;
            }

            // The order is queued by contract code and exchange. The queued parameter carries the
            // current exchange time and the order's Key.
            var param = new OpponentPriceOrderParam()
            {
                InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(""),
                BusinessOrderKey = selItem.Key,
                RspQryOrder = selItem
            };
            OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(selItem.EntrustCode, selItem.ExchangeType, param);
        });

        //自动撤单日期改变
        public ICommand AutoWithdrawTimeEditedCommand => new RelayCommand<object>(obj =>
        {
            // Raised when the auto-cancel time picker is edited. The order is taken from the
            // picker's DataContext.
            if (!(obj is HsDatePicker picker))
            {
                return;
            }
            var order = picker.DataContext as RspQryOrder;
            if (order == null)
            {
                return;
            }
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                return;
            }
            //当前时间
            if (picker.Value == null)
            {
                // An empty picker means the timer is being removed. Any open cell edit is
                // cancelled first, then the pending timer for this order's Key is removed and the
                // stored time is cleared.
                var dg = TreeHelper.TryFindParent<EditableSettingDataGrid>(picker);
                if (dg != null && dg.IsEditingRow)
                {
                    dg.CancelEdit(DataGridEditingUnit.Cell);
                }
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType,"");
                order.AutoWithdrawTimeDt = null;
            }
            else
            {
                // GenerateExpireDateTime normalises the chosen time against the exchange's current
                // time. The result is stored on the order and used to register OperationCallback.
                var curTime = PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType);
                order.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(curTime, order.AutoWithdrawTimeDt.Value);
                var param = new WithdrawOrderParam()
                { 
                    InsertTime = curTime, 
                    ExpireTime = order.AutoWithdrawTimeDt.Value,
                    BusinessOrderKey = order.Key, 
                    RspQryOrder = order 
                };
                WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(OperationCallback, param, order.AutoWithdrawTimeDt.Value);
            }
        });

        /// <summary>
        /// Timer callback for an auto-cancel. The final-state check is repeated because the order
        /// may have finished after the timer was set.
        /// </summary>
        private void OperationCallback(WithdrawOrderParam arg)
        {
            RspQryOrder item = arg.RspQryOrder;
            if (item == null)
            {
                return;
            }
            if (item.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                return;
            }
            // The cancel and the removal of the timer entry run on a worker task, not on the
            // timer's thread. The log text records the exchange time at which the cancel started.
            Task.Factory.StartNew(() =>
            {
                string strLog = $"合约 {item.EntrustCode} 交易所 {item.ExchangeType} 交易所时间 {PublicDataService.GetInstance().GetCurrentExchangeTime(item.ExchangeType).ToString("HH:mm:ss.fff")} 启动定时撤单 ";
                Withdraw(item);
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(item.Key, item.ExchangeType,strLog);
            });
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                // Runs when the price editor loses focus. It puts the control back into read-only
                // mode with its buttons hidden, then acts on the edited row.
                return new RelayCommand<object>(obj =>
                {
                    HsNumericUpDown grid = obj as HsNumericUpDown;
                    if (grid == null)
                    {
                        return;
                    }
                    grid.IsReadOnly = true;
                    grid.HideUpDownButtons = (HideUpDownButtons.Up|HideUpDownButtons.Down);

                    if (grid.DataContext is RspQryOrder row)
                    {
                        // The new price is rounded by Util.RoundByTick using the instrument's step
                        // price. Only a price that still differs after rounding goes on to the
                        // checks.
                        var stepPrice = PublicDataService.GetInstance().GetStepPrice(row.EntrustCode, row.ExchangeType);
                        row.NewEntrustPrice = Util.RoundByTick(row.NewEntrustPrice, stepPrice);
                        if (row.EntrustPrice != row.NewEntrustPrice)
                        {
                            if (row.IsFinalState)
                            {
                                // A finished order cannot be changed, so the edited price is reset
                                // to the current one.
                                HsMessageBox.Show("当前状态不允许撤单改价！");
                                row.NewEntrustPrice = row.EntrustPrice;
                                CommitOrderEditStatus();
                                return;
                            }
                            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)row.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(row.EntrustProp))
                            {
                                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                                CommitOrderEditStatus();
                                return;
                            }
                            // Confirming starts the change through PriceChangeView, built as in
                            // the other price paths. Cancelling resets the edited price.
                            if (HsMessageBox.Show($"修改委托价格为[{row.NewEntrustPrice}]？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                            {
                                var priceChangeModel = PriceChangeModel.GetInstance();
                                PriceChangeView page = null;
                                if (priceChangeModel is null)
                                {
                                    page = new PriceChangeView(row, row.NewEntrustPrice);
                                }
                                else
                                {
                                    page = new PriceChangeView();
                                    page.setInfo(row, row.NewEntrustPrice);
                                }
                                page.OtherVmAction();
                            }
                            else
                            {
                                row.NewEntrustPrice = row.EntrustPrice;
                            }
                        }
                    }
                    // Every path that found the editor commits the grid's row edit, so the row
                    // leaves edit mode.
                    CommitOrderEditStatus();
                });
            }
        }
        /// <summary>
        /// 委托数量
        /// </summary>
        public ICommand EntrustAmountLostFocusCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    HsNumericUpDown grid = obj as HsNumericUpDown;
                    if (grid == null)
                    {
                        return;
                    }
                    grid.IsReadOnly = true;
                    grid.HideUpDownButtons = (HideUpDownButtons.Up|HideUpDownButtons.Down);

                    if (grid.DataContext is RspQryOrder row)
                    {

                        // The lot size defaults to 1 when there is no snapshot or SharesPerHand is
                        // not positive.
                        int sharesPerHand = 1;
                        RspQryHQSnapshot lastHq = PublicDataService.GetInstance().GetLastHQ(row.EntrustCode, row.ExchangeType);
                        if ((lastHq != null) && (lastHq.SharesPerHand > 0))
                        {
                            sharesPerHand = lastHq.SharesPerHand;
                        }
                        // Rounds the amount to whole lots. decimal.Round uses banker's rounding.
                        // Example with a lot of 10: 27 becomes 2.7, then 3, then 30. An amount of
                        // 25 gives 2.5, which rounds to 2, so the result is 20.
                        row.NewEntrustAmount = (int)decimal.Round(((decimal)row.NewEntrustAmount / (decimal)sharesPerHand), 0) * sharesPerHand;

                        if (row.NewEntrustAmount != row.EntrustAmount)
                        {
                            if (row.IsFinalState)
                            {
                                HsMessageBox.Show("当前状态不允许撤单改价！");
                                row.NewEntrustAmount = row.EntrustAmount;
                                CommitOrderEditStatus();
                                return;
                            }
                            // Confirming passes the new amount to PriceChangeView. Cancelling
                            // resets the edited amount to EntrustAmount.
                            if (HsMessageBox.Show($"修改委托数量为[{row.NewEntrustAmount}]？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                            {
                                var priceChangeModel = PriceChangeModel.GetInstance();
                                PriceChangeView page = null;
                                if (priceChangeModel is null)
                                {
                                    page = new PriceChangeView(row, row.NewEntrustAmount);
                                }
                                else
                                {
                                    page = new PriceChangeView();
                                    page.setInfo(row, row.NewEntrustAmount);
                                }
                                page.OtherVmAction();
                            }
                            else
                            {
                                row.NewEntrustAmount = row.EntrustAmount;
                            }
                        }
                    }
                    CommitOrderEditStatus();
                });
            }
        }

        //导出到条件单功能
        public ICommand ExportToConditionOrderCommand => new RelayCommand<object>(obj =>
        {
            // Exports every order in EntrustList that is not in a final state, whatever the
            // current view filter shows.
            OrderExportToConditionHelper.Instance.ExportToCondition(EntrustList.Where(x => !x.IsFinalState).ToList());
        });


        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="nowList">待撤委托</param>
        /// <param name="confirmStr">确认提示内容</param>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, string confirmStr)
        {
            // Asks for one confirmation for the whole batch, then cancels each order in turn on a
            // background task. Withdraw skips null and final-state entries.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                var confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr, "");
                if (!confirmDialog.ShowModal())
                {
                    return;
                }
                if (confirmDialog.promptAgain == false)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
            Task.Factory.StartNew(() =>
            {
                foreach (var item in nowList)
                {
                    Withdraw(item);
                }
            });
        }

        private void WithdrawAll()
        {
            ObservableCollection<RspQryOrder> nowList;
            // The list is copied under the lock so the background loop never enumerates
            // EntrustList while a push changes it.
            lock (_lockobject)
            {
                nowList = new ObservableCollection<RspQryOrder>(EntrustList);
            }

            // Only orders that are not in a final state and are visible through the current filter
            // are cancelled. Their count is shown in the confirmation message.
            List<RspQryOrder> notFinateList = nowList?.Where(x => !x.IsFinalState && viewsource.Contains(x))?.ToList();
            if (notFinateList?.Count > 0)
            {
                if (HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strTradeCancelAllOrders"), notFinateList?.Count) , ResourceUtility.LoadString("strInformation"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    Task.Factory.StartNew(() =>
                    {
                        foreach (var item in notFinateList)
                        {
                            Withdraw(item);
                        }
                    });
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strNoCancelAllOrders") , ResourceUtility.LoadString("strInformation"));
            }
        }

        /// <summary>
        /// Every cancel request from this view model carries this RequestID. RspWithdrawRecv uses
        /// it to pick out its own responses.
        /// </summary>
        private int ReqFlag = -10003; 

        /// <summary>
        /// Builds the cancel request from the order's identifiers. The account is looked up by fund
        /// account, broker and access platform, and the default user is used when that lookup
        /// returns null. A log entry is written only when ClientService.Withdraw returns true.
        /// </summary>
        private void Withdraw(RspQryOrder item, string telePhone = "")
        {
            if (item == null || item.IsFinalState)
            {
                return;
            }
            ReqWithdrawField withdrawReq = new ReqWithdrawField()
            {
                RequestID = ReqFlag,
                EntrustNo = item.EntrustNo,
                ConfirmId = item.ConfirmId,
                SessionNo = item.SessionNo,
                EntrustReference = item.EntrustReference,
                ExchangeType = item.ExchangeType,
                EntrustCode = item.EntrustCode,
                InitDate = item.InitDate,
                ProdAccount = item.ProdAccount,
                TelePhone = telePhone
            };
            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount,item.BrokerId ,item.AccessPlatType);
            if (userBase is null)
            {
                userBase = ClientService.GetInstance().GetUserBase();
            }
            if (ClientService.GetInstance().Withdraw(withdrawReq, userBase))
            {
                NLogger.LogBusiBasic($"撤单,委托号 {item.EntrustNo} 合约 {item.EntrustCode} 发出撤单请求", "");
            }
        }

        //撤单回报
        public void RspWithdrawRecv(RspWithdraw value)
        {
            // Responses to other request IDs are ignored. For this view model's requests, only a
            // non-zero ErrorNo is logged; success needs no action here.
            if (value.RequestID == ReqFlag)
            {
                if (value.ErrorNo != 0)
                {
                    NLogger.LogBusiError(string.Format("撤单失败,委托号:{0} 合约:{1} {2} {3}", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
                    return;
                }
            }
        }

        /// <summary>
        /// 筛选显示委托单
        /// </summary>
        public ICollectionView viewsource { get; set; }
        /// <summary>
        /// Commits any row edit first, so the view can refresh, then applies the chosen status
        /// filter and recomputes the totals.
        /// </summary>
        public ICommand ShowOrderCommand
        {
            get
            {
                return new RelayCommand<FilterEntrustStatusType>(type =>
                {
                    CommitOrderEditStatus();
                    FilterQryOrder(type);
                    SumAmountInfo();
                });
            }
        }

        private string _FilterString;
        /// <summary>
        /// Setting this only raises PropertyChanged. The new text takes effect on the next
        /// FilterQryOrder call, for example through RunFilterQryOrder.
        /// </summary>
        public string FilterString
        {
            get { return _FilterString; }
            set
            {
                if (_FilterString != value)
                {
                    _FilterString = value;
                    OnPropertyChanged("FilterString");
                }
            }
        }

        /// <summary>
        /// The last filter type applied. AddNewItemInDetails, UserChanged and SumAmountInfo read it
        /// to keep the view and the totals consistent.
        /// </summary>
        private FilterEntrustStatusType fileEntrustType;
        /// <summary>
        /// The text is uppercased once and captured by the predicate. Example: "io2" becomes "IO2",
        /// and each row's FilterString must contain it in an ordinal, case-sensitive match. Pending
        /// keeps orders not in a final state, Filled keeps EntrustStatus '8', and any other type
        /// leaves the previous predicate in place.
        /// </summary>
        private void FilterQryOrder(FilterEntrustStatusType filterType)
        {
            fileEntrustType = filterType;
            string filterName = FilterString?.ToUpper() ?? "";
            try
            {
                if (fileEntrustType == FilterEntrustStatusType.All)
                {
                    viewsource.Filter = obj =>
                    {
                        RspQryOrder item = obj as RspQryOrder;
                        if (string.IsNullOrWhiteSpace(filterName))
                        {
                            return true;
                        }
                        else
                        {
                            // An object that is not an RspQryOrder passes the text test, because
                            // the null-conditional expression falls back to true.
                            return item?.FilterString.Contains(filterName) ?? true;
                        }
                    };
                }
                else if(fileEntrustType == FilterEntrustStatusType.Pending)
                {
                    viewsource.Filter = obj =>
                    {
                        RspQryOrder item = obj as RspQryOrder;

                        if (string.IsNullOrWhiteSpace(filterName))
                        {
                            return !(item?.IsFinalState ?? true);
                        }
                        else
                        {
                            return (!(item?.IsFinalState ?? true)) && (item?.FilterString.Contains(filterName) ?? true);
                        }
                    };
                }
                else if (fileEntrustType == FilterEntrustStatusType.Filled)
                {
                    viewsource.Filter = obj =>
                    {
                        RspQryOrder item = obj as RspQryOrder;

                        if (string.IsNullOrWhiteSpace(filterName))
                        {
                            return (item?.EntrustStatus == '8');
                        }
                        else
                        {
                            return (item?.EntrustStatus == '8') && (item?.FilterString.Contains(filterName) ?? true);
                        }
                    };
                }
            }
            catch (Exception ee)
            {
                // Also catches the NullReferenceException thrown when viewsource has not yet been
                // created by Loading.
                NLogger.LogSysError(ee, "QryOrderVM.FilterQryOrderByName");
            }
        }

        /// <summary>
        /// Entry point for callers outside this class, for example after FilterString changes. It
        /// reapplies the stored filter and refreshes the totals.
        /// </summary>
        internal void RunFilterQryOrder()
        {
            FilterQryOrder(fileEntrustType);
            SumAmountInfo();
        }

        /// <summary>
        /// Sums over EntrustList but counts only the rows that viewsource still contains. Example:
        /// under All, a visible row of 10 and a hidden row of 5 give a total of 10. Pending and
        /// Filled repeat their status test on top of the view check.
        /// </summary>
        private void SumAmountInfo()
        {
            try
            {
                if (fileEntrustType == FilterEntrustStatusType.All)
                {
                    TotalEntrustAmount = EntrustList.Sum(x => viewsource.Contains(x)? x.EntrustAmount : 0);
                    TotalBusinessAmount = EntrustList.Sum(x => viewsource.Contains(x) ? x.BusinessAmount : 0);
                }
                else if (fileEntrustType == FilterEntrustStatusType.Pending)
                {
                    TotalEntrustAmount = EntrustList.Sum(x => x.IsFinalState? 0 : (viewsource.Contains(x)? x.EntrustAmount : 0));
                    TotalBusinessAmount = EntrustList.Sum(x => x.IsFinalState ? 0 : (viewsource.Contains(x)? x.BusinessAmount : 0));
                }
                else if (fileEntrustType == FilterEntrustStatusType.Filled)
                {
                    TotalEntrustAmount = EntrustList.Sum(x => x.EntrustStatus != '8' ? 0 : (viewsource.Contains(x) ? x.EntrustAmount : 0));
                    TotalBusinessAmount = EntrustList.Sum(x => x.EntrustStatus != '8' ? 0 : (viewsource.Contains(x) ? x.BusinessAmount : 0));
                }
            }
            catch (Exception ee)
            {
                NLogger.LogSysError(ee, "SumAmountInfo");
            }
        }

        /// <summary>
        /// Ends any pending row edit on the captured grid. Callers use this before refiltering and
        /// after the inline price and amount editors close.
        /// </summary>
        private void CommitOrderEditStatus()
        {
            if (_orderEditableDataGrid != null)
            {
                _orderEditableDataGrid.CommitDatagridRowEdited();
            }
        }
    }
}
