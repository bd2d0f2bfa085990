/*
 * View model for a WPF grid of pending orders, the ones not yet in a final state. UserChanged
 * fills GuaDanList from the client service for the chosen account and trader, and pushed order
 * updates then insert, keep or remove rows. GuaDanList stays sorted by Key, largest first.
 * viewsource is the grid's filtered view of that same list, and the totals and the withdraw-all
 * command count only the rows it shows. Commands send withdraw and price-change requests, set
 * timed withdrawals, and import or export orders as Excel sheets. Call Loading once after
 * construction so pushes arrive; rows appear only after UserChanged sets an account.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading.Tasks;

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;

using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 挂单查询ViewModel
    /// </summary>
    public class OptionQryGuaDanVM : ViewModelBase
    {
        /// <summary>
        /// Sent as the RequestID of every withdraw request built here, so RspWithdrawRecv can pick
        /// out replies to this view model's own requests among all withdraw notices.
        /// </summary>
        private int ReqFlag = -10001;

        private object _lockobject = new object();

        /// <summary>
        /// 当前交易员
        /// </summary>
        private string currentTraderID;

        /// <summary>
        /// 当前账户
        /// </summary>
        private UserBase currentUserInfo;

        /// <summary>
        /// Public field that nothing in this class reads or writes.
        /// </summary>
        public RspQryOrder selectOrder;

        /// <summary>
        /// 挂单列表
        /// </summary>
        public ObservableCollection<RspQryOrder> GuaDanList { get; set; } = new ObservableCollection<RspQryOrder>();

        /// <summary>
        /// The default collection view of GuaDanList, set in the constructor. Its Filter is
        /// replaced by FilterOrders, and its Contains is used as the test for whether a row is
        /// currently visible.
        /// </summary>
        public System.ComponentModel.ICollectionView viewsource { get; set; }

        /// <summary>
        /// 委托总量
        /// </summary>
        private int _TotalEntrustAmount;
        /// <summary>
        /// Sum of EntrustAmount over visible rows only, kept current by SumAmountInfo; the setter
        /// raises PropertyChanged only when the value really changes.
        /// </summary>
        public int TotalEntrustAmount
        {
            get { return _TotalEntrustAmount; }
            set
            {
                if (_TotalEntrustAmount != value)
                {
                    _TotalEntrustAmount = value;
                    base.OnPropertyChanged(nameof(TotalEntrustAmount));
                }
            }
        }

        /// <summary>
        ///成交总量
        /// </summary>
        private int _TotalBusinessAmount;
        /// <summary>
        /// Sum of BusinessAmount over visible rows only, computed the same way as
        /// TotalEntrustAmount.
        /// </summary>
        public int TotalBusinessAmount
        {
            get { return _TotalBusinessAmount; }
            set
            {
                if (_TotalBusinessAmount != value)
                {
                    _TotalBusinessAmount = value;
                    base.OnPropertyChanged(nameof(TotalBusinessAmount));
                }
            }
        }

        private string _FilterString;
        /// <summary>
        /// Text the user types to filter the grid. Setting it does not refilter by itself;
        /// FilterOrders must be called, and it takes a snapshot of the value at that moment.
        /// </summary>
        public string FilterString
        {
            get { return _FilterString; }
            set
            {
                if (_FilterString != value)
                {
                    _FilterString = value;
                    base.OnPropertyChanged(nameof(FilterString));
                }
            }
        }
        /// <summary>
        /// 构造
        /// </summary>
        public OptionQryGuaDanVM()
        {
            // Built from GuaDanList, so the grid, the filter and the visibility checks all work on
            // the same list instance. GuaDanList must therefore never be swapped for a new
            // collection.
            viewsource = System.Windows.Data.CollectionViewSource.GetDefaultView(GuaDanList);
        }

        /// <summary>
        /// 加载
        /// </summary>
        internal void Loading()
        {
            // Each call adds one more handler, so calling Loading twice would process every pushed
            // order and withdraw reply twice.
            ClientService.GetInstance().OrderNotify += FutuOrderChanged;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
            // Sets the initial filter from the current FilterString and computes the first totals.
            FilterOrders();
        }

        /// <summary>
        /// 交易服务推送委托变化值)
        /// </summary>
        /// <param name="item"></param>
        private void FutuOrderChanged(RspQryOrder item)
        {
            // Runs on the service's thread; AddNewItemInDetails moves the list change onto the UI
            // dispatcher.
            AddNewItemInDetails(item);
        }

        /// <summary>
        /// 增加新的挂单
        /// </summary>
        /// <param name="item">委托回报</param>
        private void AddNewItemInDetails(RspQryOrder item)
        {
            // Until UserChanged has stored an account, every pushed order is ignored.
            if (currentUserInfo == null)
            {
                return;
            }
            else if (string.IsNullOrWhiteSpace(currentTraderID) && currentUserInfo.AccountID != "all" && currentUserInfo.GetUserKey() != item.GetUserKey())
            {
                return;
            }
            else if (!string.IsNullOrWhiteSpace(currentTraderID))
            {
                if (item.TraderId != currentTraderID)
                    return;

                if (currentUserInfo.AccountID != "all" && currentUserInfo.GetUserKey() != item.GetUserKey())
                {
                    return;
                }
            }

            // ObservableCollection changes must happen on the UI thread, so the list update is
            // queued there. It runs later and in posting order relative to other queued updates.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Keeps GuaDanList in descending Key order by scanning for the first row with a
                // smaller key. Example: keys [30, 20, 10] and a new key 25 stop at index 1, giving
                // [30, 25, 20, 10].
                for (int i = 0; i < GuaDanList.Count; i++)
                {
                    if (item.Key > GuaDanList[i].Key)
                    {
                        // A final-state order with a new key is never added, because it is no
                        // longer pending.
                        if (!item.IsFinalState)
                            GuaDanList.Insert(i, item);

                        SumAmountInfo();
                        return;
                    }
                    else if (item.Key == GuaDanList[i].Key)
                    {
                        if (item.IsFinalState)
                        {
                            GuaDanList.RemoveAt(i);
                        }
                        SumAmountInfo();
                        return;
                    }
                }
                // Smaller than every listed key, or the list is empty, so the order goes to the
                // end.
                if (!item.IsFinalState)
                    GuaDanList.Add(item);

                // Totals are recomputed after every push, even when nothing changed, so they
                // follow amounts that may have changed on shown rows.
                SumAmountInfo();
            }));
        }

        /// <summary>
        /// 切换交易员事件处理
        /// </summary>
        internal void UserChanged(UserBase userInfo)
        {
            // Called when the selected account or trader changes; replaces the whole grid with
            // that selection's pending orders.
            List<RspQryOrder> AllItemList;

            // Selecting the same UserBase again, compared with ==, does nothing and keeps the
            // current rows.
            if (userInfo == currentUserInfo)
            {
                return;
            }

            // An empty selection clears the grid and currentUserInfo, so selecting the same
            // account again reloads. The previous currentTraderID is kept.
            if (userInfo == null || string.IsNullOrWhiteSpace(userInfo?.AccountID))
            {
                GuaDanList.Clear();
                currentUserInfo = null;
                return;
            }

            // After the check above these two conditions cannot hold, so both branches fall
            // through.
            if (string.IsNullOrWhiteSpace(userInfo.TraderID) && userInfo == currentUserInfo)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(userInfo.TraderID) && userInfo == currentUserInfo && userInfo.TraderID == currentTraderID)
            {
                return;
            }

            // Both fields are set before the reload is queued, so pushes that arrive meanwhile are
            // already filtered against the new selection.
            currentTraderID = userInfo.TraderID;
            currentUserInfo = userInfo;

            // "all" asks the service for every account's orders of the trader; any other account
            // is queried for its own orders only.
            if (currentUserInfo?.AccountID == "all")
            {
                AllItemList = ClientService.GetInstance().GetAllOrders(currentTraderID);
            }
            else
            {
                AllItemList = ClientService.GetInstance().GetOrderByUserBase(currentUserInfo, currentTraderID);
            }

            // Keeps only non-final orders and, unless the account is "all", only those whose user
            // key matches, the same rule AddNewItemInDetails applies to pushes.
            AllItemList = AllItemList.Where(item => (currentUserInfo.AccountID == "all" || item.GetUserKey() == currentUserInfo.GetUserKey()) && !item.IsFinalState).ToList();

            // The reload is queued on the UI thread like pushes. A push queued before it is wiped
            // by the Clear below.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                GuaDanList.Clear();
                foreach (var item in AllItemList)
                {
                    // Inserting each item at index 0 reverses the order returned by the service.
                    // Items returned as keys 1, 2, 3 end up shown as 3, 2, 1.
                    GuaDanList.Insert(0, item);
                }
                SumAmountInfo();
            }));
        }

        /// <summary>
        /// Handler for an edited price on an order row. It sets args.Handled first so later
        /// handlers skip the event, and returns true only when the user confirms the price change.
        /// </summary>
        private bool GuaDan_EntrustPriceChanged(Prironor.DataModel.Rsponse.RspQryOrder order, EntrustPriceChangedArgs args)
        {
            if (order != null && args.Handled == false)
            {
                args.Handled = true;

                //已经是最终态不需要改价
                if (order.IsFinalState)
                {
                    // Orders that are already final cannot be withdrawn and re-entered at a new
                    // price.
                    HsMessageBox.Show("当前状态不允许撤单改价！");
                    return false;
                }

                if (HsMessageBox.Show(string.Format("是否以当前价格: {0} 进行撤单改价", args.NewValue),
                                    "提示", System.Windows.MessageBoxButton.OKCancel,
                                     System.Windows.MessageBoxImage.Question,
                                     System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                {
                    var model = PriceChangeModel.GetInstance();
                    PriceChangeView priceChangeView = null;

                    // With no PriceChangeModel instance the view is built directly from the order
                    // and price. Otherwise an empty view is filled through setInfo. OtherVmAction
                    // then runs the change in both cases.
                    if (model == null)
                    {
                        priceChangeView = new PriceChangeView(order, args.NewValue);
                    }
                    else
                    {
                        priceChangeView = new PriceChangeView();
                        priceChangeView.setInfo(order, args.NewValue);
                    }
                    priceChangeView.OtherVmAction();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 加载事件（必须命名为LoadCommand）
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                // Bound by name from the view; the action is empty.
                return new RelayCommand(() =>
                {
                });
            }
        }

        /// <summary>
        /// 卸载命令
        /// </summary>
        public ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Only detaches this instance from the event aggregator. The ClientService
                    // handlers added in Loading stay attached.
                    UcfContext.EventAggregator.Unsubscribe(this);
                });
            }
        }
        
        /// <summary>
        /// 双击撤单命令
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                // Double-clicking a row withdraws that order. The parameter must be an
                // ExCommandParameter carrying routed event args from the grid.
                return new RelayCommand<object>((obj) =>
                {
                    ExCommandParameter exobj = obj as ExCommandParameter;
                    if (exobj == null)
                        return;
                    System.Windows.RoutedEventArgs e = exobj.EventArgs as System.Windows.RoutedEventArgs;
                    System.Windows.Controls.DataGridRow row = null;
                    if (e != null)
                    {
                        // A double-click that does not resolve to a data row, such as one on a
                        // header, ends here.
                        row = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
                    }
                    if (row == null) return;
                    // 获取当前点击单元格
                    System.Windows.Controls.DataGrid grid = exobj.Sender as System.Windows.Controls.DataGrid;
                    if ((grid != null) && (grid.CurrentColumn != null))
                    {
                        object cell = grid.CurrentColumn.Header;
                        // Double-clicks in the price, amount and withdraw-time columns are
                        // ignored, so those cells can be clicked without sending a withdraw
                        // request.
                        if (cell.ToString() == Prironor.Common.Utilities.ResourceUtility.LoadString("strEntrustPrice")
                         || cell.ToString() == Prironor.Common.Utilities.ResourceUtility.LoadString("strEntrustAmount")
                         || cell.ToString() == Prironor.Common.Utilities.ResourceUtility.LoadString("strWithdrawOrderTime"))
                        {
                            return;
                        }
                    }
                    // Withdrawal by double-click is turned on and off in
                    // BizConfig.IsClickWithdraw.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                        return;

                    // 获取当前点击行
                    var item = row.DataContext as RspQryOrder;
                    if (item == null)
                    {
                        return;
                    }
                    // Stays null unless the teller-mode dialog creates it, in which case its
                    // ParamValue is passed to Withdraw as the telephone number.
                    UserParam param = null;
                    if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
                    {
                        
                        string bs = ResourceUtility.LoadString("strUnknow");
                        // EntrustBs '1' is shown as buy and '2' as sell. Any other value is shown
                        // as unknown.
                        if (item.EntrustBs == '2')
                        {
                            bs = ResourceUtility.LoadString("strSale");
                        }
                        else if (item.EntrustBs == '1')
                        {
                            bs = ResourceUtility.LoadString("strBuy");
                        }
                        string msg = ResourceUtility.LoadString("strKLineCodeColon") + item.EntrustCode
                                   + "\r\n" + ResourceUtility.LoadString("strKLinePriceColon") + item.EntrustPrice
                                   + "\r\n" + ResourceUtility.LoadString("strKLineSizeColon") + item.GuadanAmount
                                   + "\r\n" + ResourceUtility.LoadString("strTradeDirection") + bs;

                        MTOrderConfirmDialog confirmDialog;
                        // In teller mode the confirm dialog gets an editable telephone field. A
                        // lookup by fund account then fills that field when its reply arrives.
                        if (UserLoginMgr.GetInstance().TellerMode)
                        {
                            param = new UserParam() { ParamName = ResourceUtility.LoadString("strTelePhone"), ParamValue = "" };
                            confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), msg, param);

                            //根据委托获取电话号码
                            ReqDictaterInfo request = new ReqDictaterInfo { FundAccount = item.FundAccount };
                            ClientService.GetInstance().ReqQryDictaterInfo(request, item.UserInfo, onRspDictaterInfoRecv);
                            // A local function may be used before its declaration. It captures
                            // confirmDialog and param, and posts to the dispatcher because the
                            // reply may come on another thread.
                            void onRspDictaterInfoRecv(RspDictaterInfo rsp)
                            {
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    confirmDialog.SetValue(param.ParamName, rsp.Telephone);
                                }));
                            };
                        }
                        else
                        {
                            confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), msg, "");
                        }

                        // A false result cancels the withdrawal. Any other result, including null,
                        // goes on.
                        if (confirmDialog.ShowModal() == false)
                        {
                            return;
                        }

                        // If the user unticks "ask again", prompting is turned off in BizConfig,
                        // which affects every withdraw path that checks CancelOrderPrompt.
                        if (confirmDialog.promptAgain == false)
                        {
                            ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                        }
                    }
                    // Without the prompt, or outside teller mode, the telephone sent is empty.
                    Withdraw(item, param != null ? param.ParamValue : string.Empty);
                });
            }
        }

        /// <summary>
        /// 一键全撤命令
        /// </summary>
        public ICommand WithdrawAllCommand
        {
            get
            {
                // A new RelayCommand is built on every get; it runs WithdrawAll.
                return new RelayCommand(WithdrawAll);
            }
        }
        /// <summary>
        /// 撤单命令（双击与撤单按钮共用）
        /// </summary>
        public ICommand WithdrawCommand
        {
            get
            {
                // Withdraw command for a single order passed directly as the command parameter,
                // for example from a row button.
                return new RelayCommand<object>((obj) =>
                {
                    var item = obj as RspQryOrder;
                    if (item == null) return;

                    // Final-state orders are only logged, with no message to the user.
                    if (item.IsFinalState)
                    {
                        NLogger.LogBusiError("当前状态不允许撤单", "");
                        return;
                    }
                    
                    if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
                    {
                        string bs = ResourceUtility.LoadString("strUnknow");
                        if(item.EntrustBs == '2')
                        {
                            bs = ResourceUtility.LoadString("strSale");
                        }
                        else if (item.EntrustBs == '1')
                        {
                            bs = ResourceUtility.LoadString("strBuy");
                        }
                        string msg = ResourceUtility.LoadString("strKLineCodeColon") + item.EntrustCode
                                   + "\r\n" + ResourceUtility.LoadString("strKLinePriceColon") + item.EntrustPrice
                                   + "\r\n" + ResourceUtility.LoadString("strKLineSizeColon") + item.GuadanAmount
                                   + "\r\n" + ResourceUtility.LoadString("strTradeDirection") + bs;
                        MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), msg, "");
                        if(confirmDialog.ShowModal() == false)
                        {
                            return;
                        }

                        if (confirmDialog.promptAgain == false)
                        {
                            ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                        }
                    }
                    // Withdraw is called with no telephone here, so the request carries an empty
                    // one.
                    Withdraw(item);

                });
            }
        }

        /// <summary>
        /// 委托价失去焦点事件
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                // Runs when the price editor in a row loses focus. It locks the editor again and
                // decides whether the edited price becomes a price-change request.
                return new RelayCommand<object>((obj) =>
                {
                    var numupDown = obj as HsNumericUpDown;
                    if (numupDown == null) return;
                    numupDown.IsReadOnly = true;
                    numupDown.HideUpDownButtons = HideUpDownButtons.Both;
                    var dataContext = numupDown.DataContext as RspQryOrder;
                    if (dataContext != null)
                    {
                        // The edited price is first rounded to the contract's tick size from
                        // PublicDataService. A change is only acted on if the rounded value still
                        // differs from the live EntrustPrice.
                        double step = PublicDataService.GetInstance().GetStepPrice(dataContext.EntrustCode, dataContext.ExchangeType);
                        dataContext.NewEntrustPrice = Util.RoundByTick(dataContext.NewEntrustPrice, step);
                        if (dataContext.EntrustPrice != dataContext.NewEntrustPrice)
                        {
                            // Each refusal or cancel puts NewEntrustPrice back to EntrustPrice, so
                            // the cell shows the live price again.
                            if (dataContext.IsFinalState)
                            {
                                HsMessageBox.Show("当前状态不允许撤单改价！");
                                dataContext.NewEntrustPrice = dataContext.EntrustPrice;
                            }
                            else if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)dataContext.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(dataContext.EntrustProp))
                            {
                                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                                dataContext.NewEntrustPrice = dataContext.EntrustPrice;
                            }
                            else if (HsMessageBox.Show(string.Format("修改委托价格为[{0}]？", dataContext.NewEntrustPrice),
                                                    "提示", System.Windows.MessageBoxButton.OKCancel,
                                                     System.Windows.MessageBoxImage.Question,
                                                     System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                            {
                                var model = PriceChangeModel.GetInstance();
                                PriceChangeView priceChangeView = null;

                                // Same view setup as in GuaDan_EntrustPriceChanged. OtherVmAction
                                // carries out the change without showing a window here.
                                if (model == null)
                                {
                                    priceChangeView = new PriceChangeView(dataContext, dataContext.NewEntrustPrice);
                                }
                                else
                                {
                                    priceChangeView = new PriceChangeView();
                                    priceChangeView.setInfo(dataContext, dataContext.NewEntrustPrice);
                                }                                
                                priceChangeView.OtherVmAction();
                            }
                            else
                                dataContext.NewEntrustPrice = dataContext.EntrustPrice;
                        }
                    }
                    // Ends any pending row edit in the surrounding grid, whatever was decided
                    // above, so the row does not stay in edit mode.
                    var grid = numupDown.TryFindParent<EditableSettingDataGrid>();
                    if ((grid != null) && (grid.IsEditingRow))
                    {
                        grid.CommitDatagridRowEdited();
                    }
                });
            }
        }

        /// <summary>
        /// Opens the price-change window as a modal dialog for the chosen order, starting from its
        /// current price. Final-state orders and blocked order types are refused first.
        /// </summary>
        public ICommand ShowModiPriceCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder item = obj as RspQryOrder;
                    if (item == null)
                        return;

                    if (item.IsFinalState)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strCurrStatusNotAllowChangeOrder"));
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)item.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(item.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                        return;
                    }

                    var model = PriceChangeModel.GetInstance();
                    PriceChangeView priceChangeView = null;

                    if (model == null)
                    {
                        priceChangeView = new PriceChangeView(item, item.EntrustPrice);
                    }
                    else
                    {
                        priceChangeView = new PriceChangeView();
                        priceChangeView.setInfo(item, item.EntrustPrice);
                    }

                    //二次弹出的改价的窗口
                    priceChangeView.Owner = Prironor.Common.Public.PBoxContext.MainWindow;
                    priceChangeView.Topmost = true;
                    priceChangeView.ShowDialog();
                });
            }            
        }
        /// <summary>
        /// 刷新挂单
        /// </summary>
        public ICommand RefreshGuadanCommand
        {
            get
            {
                // Commits any row being edited, then asks the service to query orders again.
                // QueryMode '1' and RequestNum 500 are passed as they stand.
                return new RelayCommand<object>((obj) =>
                {
                    EditableSettingDataGrid grid = obj as EditableSettingDataGrid;
                    if (grid != null && grid.IsEditingRow)
                    {
                        grid.CommitDatagridRowEdited();
                    }
                    ReqQryField reqField = new ReqQryField
                    {
                        QueryMode = '1',
                        RequestNum = 500,
                    };

                    ClientService.GetInstance().QryOrder(reqField);
                });
            }
        }

        /// <summary>
        /// 导入按钮命令
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                // Reads an .xls sheet into OrderImportInfo items and opens OrderImportWnd with
                // them. The first row holds the column keys that ExportCommand writes.
                return new RelayCommand<object>((obj) =>
                {
                    // 获取导入excel
                    var file = new Microsoft.Win32.OpenFileDialog()
                    {
                        Title = ResourceHelper.LoadString("strOrderImport"),
                        DefaultExt = "xls",
                        Filter = "Excel Files (*.xls)|*.xls"
                    };
                    if (file.ShowDialog() == true)
                    {
                        var exOp = new ExcelOperator(file.FileName);
                        string message = string.Empty;
                        // Open reports failure through the message passed by ref, which is then
                        // shown to the user.
                        if (!exOp.Open(ExcelOperatorAccess.Read, ref message))
                        {
                            HsMessageBox.Show(message);
                            return;
                        }
                        int currRow = exOp.FirstRow;
                        int LastRow = exOp.LastRow;
                        // A negative FirstRow means the sheet has no rows.
                        if (currRow < 0)
                        {
                            HsMessageBox.Show(ResourceHelper.LoadString("strNoData"));
                            return;
                        }
                        List<string> columns = exOp.ReadRow(currRow++);
                        List<OrderImportInfo> items = new List<OrderImportInfo>();
                        Dictionary<string, int> columnsIndex = new Dictionary<string, int>();

                        // 列号
                        int indx = 0;
                        // Maps each header text to its column index. If a header text appears
                        // twice, the later column wins.
                        foreach (string column in columns)
                        {
                            columnsIndex[column] = indx++;
                        }
                        // 遍历excel
                        while (++currRow <= LastRow)
                        {
                            List<string> rowValues = exOp.ReadRow(currRow);
                            // 无效行数补至最后
                            for (int i = rowValues.Count; i < columns.Count; i++)
                            {
                                rowValues.Add(string.Empty);
                            }
                            OrderImportInfo item = new OrderImportInfo();

                            // Exchange, Contract, FundAccount and Bs columns are required. Because
                            // the test is on the header, a missing one skips every row and the
                            // import window opens empty.
                            if (columnsIndex.TryGetValue("Exchange", out indx))
                            {
                                item.Exchange = rowValues[indx];
                            }
                            else { continue; }
                            if (columnsIndex.TryGetValue("Contract", out indx))
                            {
                                item.ContractCode = rowValues[indx];
                            }
                            else { continue; }
                            if (columnsIndex.TryGetValue("FundAccount", out indx))
                            {
                                item.FundAccount = rowValues[indx];
                            }
                            else { continue; }

                            string value;
                            double temp;
                            // 赋值
                            if (columnsIndex.TryGetValue("Bs", out indx))
                            {
                                value = rowValues[indx];
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    // Character fields such as Bs, OpenClose, Hedge and WeaveType
                                    // keep only the first character of the cell. Empty cells leave
                                    // the default value.
                                    item.Bs = value[0];
                                }
                            }
                            else { continue; }
                            if (columnsIndex.TryGetValue("OpenClose", out indx))
                            {
                                value = rowValues[indx];
                                if (!string.IsNullOrWhiteSpace(value))
                                {
                                    item.Direction = value[0];
                                }
                            }
                            
                            // A price that does not parse as a double leaves EntrustPrice unset
                            // instead of failing the row.
                            if (columnsIndex.TryGetValue("EntrustPrice", out indx) && double.TryParse(rowValues[indx], out temp))
                            {
                                item.EntrustPrice = temp;
                            }
                            // The remaining fields are read, and the row is added, only when an
                            // EntrustAmount column exists. An amount cell that fails to parse
                            // still adds the row with its default amount.
                            if (columnsIndex.TryGetValue("EntrustAmount", out indx))
                            {
                                if (double.TryParse(rowValues[indx], out temp))
                                {
                                    item.EntrustAmount = temp;
                                }
                                if (columnsIndex.TryGetValue("Hedge", out indx))
                                {
                                    value = rowValues[indx];
                                    if (!string.IsNullOrWhiteSpace(value))
                                    {
                                        item.Hedge = value[0];
                                    }
                                }

                                if (columnsIndex.TryGetValue("EntrustProp", out indx))
                                {
                                    item.EntrustProp = rowValues[indx];
                                }
                                if (columnsIndex.TryGetValue("WeaveType", out indx))
                                {
                                    
                                    if (!string.IsNullOrWhiteSpace(rowValues[indx]))
                                    {
                                        item.WeaveType = rowValues[indx][0];
                                    }
                                }
                                if (columnsIndex.TryGetValue("ProductNo", out indx))
                                {
                                    item.ProductNo = rowValues[indx];
                                }
                                if (columnsIndex.TryGetValue("StrategyNo", out indx))
                                {
                                    item.StrategyNo = rowValues[indx];
                                }
                                items.Add(item);
                            }
                        }
                        // 智能导入
                        OrderImportWnd win = new OrderImportWnd(items);
                        // Opened without a modal loop; the import window works on the item list it
                        // is given.
                        win.Show();
                    }
                });
            }
        }

        /// <summary>
        /// 列的表头
        /// </summary>
        private List<KeyValuePair<string, string>> excelColumnHeader;

        /// <summary>
        /// 导出按钮命令
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                // Writes the pending orders to an .xls file in the layout ImportCommand reads
                // back.
                return new RelayCommand<object>((obj) =>
                {
                    var file = new Microsoft.Win32.SaveFileDialog()
                    {
                        Title = ResourceHelper.LoadString("strOrderExport"),
                        DefaultExt = "xls",
                        Filter = "Excel Files (*.xls)|*.xls",
                        FileName = ResourceHelper.LoadString("strOrderExport")
                    };
                    if (file.ShowDialog() == true)
                    {
                        var exOp = new ExcelOperator(file.FileName);
                        string message = string.Empty;
                        if (!exOp.Open(ExcelOperatorAccess.Write, ref message))
                        {
                            HsMessageBox.Show(message);
                            return;
                        }
                        int index = 0;
                        if (excelColumnHeader == null)
                        {
                            excelColumnHeader = new List<KeyValuePair<string, string>>
                            {
                                new KeyValuePair<string, string>("Exchange", ResourceHelper.LoadString("strExchange")),
                                new KeyValuePair<string, string>("Contract", ResourceHelper.LoadString("strContract")),
                                new KeyValuePair<string, string>("FundAccount", ResourceHelper.LoadString("strFundAccount")),
                                new KeyValuePair<string, string>("Bs", ResourceHelper.LoadString("strBuyingAndSelling")),
                                new KeyValuePair<string, string>("OpenClose", ResourceHelper.LoadString("strOpenClose")),
                                new KeyValuePair<string, string>("EntrustPrice", ResourceHelper.LoadString("strEntrustPrice")),
                                new KeyValuePair<string, string>("EntrustAmount", ResourceHelper.LoadString("strEntrustAmount")),
                                new KeyValuePair<string, string>("Hedge", ResourceHelper.LoadString("strTradeHedge")),
                                new KeyValuePair<string, string>("WeaveType", ResourceHelper.LoadString("strWeaveType")),
                                new KeyValuePair<string, string>("ProductNo", ResourceHelper.LoadString("strProject")),
                                new KeyValuePair<string, string>("StrategyNo", ResourceHelper.LoadString("strStrategy"))
                            };
                        }

                        List<string> head = excelColumnHeader.Select(x => x.Key).ToList();
                        // Row 0 holds the keys ImportCommand uses. Row 1 holds localized headers,
                        // which import skips.
                        exOp.WriteRow(index++, 0, head);

                        List<string> actulHead = excelColumnHeader.Select(x => x.Value).ToList();
                        exOp.WriteRow(index++, 0, actulHead);

                        // Walks GuaDanList itself, not viewsource, so rows hidden by the filter
                        // are exported too.
                        foreach (RspQryOrder item in GuaDanList)
                        {
                            if (!item.IsFinalState)
                            {
                                // Only limit orders, combination orders and orders with no entrust
                                // property are written.
                                if (string.IsNullOrWhiteSpace(item.EntrustProp) || item.EntrustProp == EntrustProp.LimitOrder || item.EntrustProp == EntrustProp.CombOrder)
                                {
                                    exOp.WriteRow(index++, 0, new List<string>()
                                    {
                                        item.ExchangeType,
                                        item.EntrustCode,
                                        item.FundAccount,
                                        item.EntrustBs.ToString(),
                                        item.EntrustKp.ToString(),
                                        item.EntrustPrice.ToString(),
                                        item.GuadanAmount.ToString(),
                                        item.Hedge.ToString(),
                                        item.WeaveType.ToString(),
                                        item.ProdAccount?.ToString() ?? "",
                                        item.CombiNo?.ToString() ?? ""
                                    });
                                }
                            }
                        }
                        // The file is closed before the success message appears.
                        exOp.Close();
                        HsMessageBox.Show(ResourceHelper.LoadString("strExportDataSucceed"));
                    }
                });
            }

        }

        public ICommand ShowChangeOrderByOpponentPriceCommand
        {
            get
            {
                // Puts an order into OpponentPriceOrderQueue to be changed to the opponent price,
                // after the same final-state and order-type checks as the price-change commands.
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder item = obj as RspQryOrder;
                    if (item == null)
                        return;

                    if (item.IsFinalState)
                    {
                        HsMessageBox.Show("当前状态不允许按对手价改单");
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)item.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(item.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                        return;
                    }
                    OpponentPriceOrderParam param = new OpponentPriceOrderParam
                    {
                        InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(""),
                        BusinessOrderKey = item.Key,
                        RspQryOrder = item
                    };

                    OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(item.EntrustCode, item.ExchangeType, param);
                });
            }
        }

        /// <summary>
        /// 自动撤单时间编辑完成回调命令
        /// </summary>
        public ICommand AutoWithdrawTimeEditedCommand
        {
            get
            {
                // Runs after the auto-withdraw time cell is edited. It schedules, reschedules or
                // cancels a timed withdrawal for that order.
                return new RelayCommand<object>((obj) =>
                {
                    HsDatePicker control = obj as HsDatePicker;
                    if (control == null)
                        return;

                    RspQryOrder item = control.DataContext as RspQryOrder;
                    if (item == null)
                        return;

                    if (item.IsFinalState)
                    {
                        NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                        return;
                    }

                    // A cleared picker cancels the cell edit, removes any timer for the order and
                    // clears AutoWithdrawTimeDt.
                    if (control.Value == null)
                    {
                        var grid = control.TryFindParent<EditableSettingDataGrid>();
                        if ((grid != null) && (grid.IsEditingRow))
                        {
                            grid.CancelEdit(System.Windows.Controls.DataGridEditingUnit.Cell);
                        }

                        WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(item.Key, item.ExchangeType, "");
                        item.AutoWithdrawTimeDt = null;
                        return;
                    }

                    //根据交易所时间计算过期时间
                    DateTime currentDate = PublicDataService.GetInstance().GetCurrentExchangeTime(item.ExchangeType);
                    // The picked time is turned into a full expiry by WithdrawOrderTimer, using
                    // the exchange's current time rather than the local clock. The result is
                    // written back to the row.
                    item.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(currentDate, item.AutoWithdrawTimeDt.Value);

                    WithdrawOrderParam param = new WithdrawOrderParam
                    {
                        InsertTime = currentDate,
                        ExpireTime = item.AutoWithdrawTimeDt.Value,
                        BusinessOrderKey = item.Key,
                        RspQryOrder = item
                    };
                    // When the timer fires it calls OperationCallback with the parameter object
                    // built above.
                    WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(OperationCallback, param, item.AutoWithdrawTimeDt.Value);
                });
            }
        }


        /// <summary>
        /// 导出至条件单命令
        /// </summary>
        public ICommand ExportToConditionOrderCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // Hands over a snapshot of every row, including rows hidden by the filter.
                    OrderExportToConditionHelper.Instance.ExportToCondition(GuaDanList.ToList());
                });
            }
        }



        /// <summary>
        /// 定时与基差分析撤单共用回调函数
        /// </summary>
        /// <param name="arg"></param>
        private void OperationCallback(WithdrawOrderParam arg)
        {
            RspQryOrder order = arg.RspQryOrder;
            if (order == null)
                return;

            if (order.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                return;
            }

            //批量撤单需要异步操作
            Task.Factory.StartNew(() =>
            {
                string log = string.Format("合约 {0} 交易所 {1} 交易所时间 {2} 启动定时撤单 ", order.EntrustCode, order.ExchangeType,
                    PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType).ToString("HH:mm:ss.fff"));
                Withdraw(order);
                // The entry is removed after the request is sent, with a log line giving the
                // contract, the exchange and the exchange time when it started.
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, log);
            });
        }

        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="nowList"></param>
        /// <param name="confirmStr"></param>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, string confirmStr)
        {
            // Asks once for the whole batch, using the caller's confirmStr as the dialog text, and
            // honours the same "ask again" setting as single withdrawals.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr, "");
                if (confirmDialog.ShowModal() == false)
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
                // Requests are sent one after another on a pool thread. Withdraw skips null or
                // final-state items, so the list may hold them.
                foreach (var item in nowList)
                {
                    Withdraw(item);
                }
            });
        }


        /// <summary>
        /// 一键全撤
        /// </summary>
        private void WithdrawAll()
        {
            // Works on a copy, so pushes that change GuaDanList on the UI thread cannot disturb
            // the selection.
            List<RspQryOrder> nowList = GuaDanList.ToList();
            // Only non-final rows that the current filter shows are withdrawn. Example: 5 rows, 1
            // final and 1 filtered out, gives 3 orders, and the prompt shows 3.
            var actualList = nowList.Where(x => !x.IsFinalState && viewsource.Contains(x)).ToList();

            if (actualList?.Count > 0)
            {
                if (HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strTradeCancelAllOrders"), actualList?.Count),
                    ResourceUtility.LoadString("strInformation"), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.OK) == System.Windows.MessageBoxResult.OK)
                {
                    //批量撤单需要异步操作
                    Task.Factory.StartNew(() =>
                    {
                        foreach (var item in actualList)
                        {
                            Withdraw(item);
                        }
                    });
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strNoCancelAllOrders"), ResourceUtility.LoadString("strInformation"));
            }
        }

        /// <summary>
        /// 撤单执行函数
        /// </summary>
        /// <param name="item">委托回报</param>
        private void Withdraw(RspQryOrder item, string telePhone = "")
        {
            // Checked again here because callers on pool threads may run after the order reached a
            // final state.
            if (item == null || item.IsFinalState) return;

            var req = new ReqWithdrawField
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

            // The account to withdraw under is looked up from the order's fund account, broker and
            // platform type, not from the account selected in the grid.
            var userbase = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount, item.BrokerId, item.AccessPlatType);

            // A true return only means the request was accepted for sending, and only then is it
            // logged.
            if (ClientService.GetInstance().Withdraw(req, userbase))
            {
                NLogger.LogBusiInfo(string.Format("撤单,委托号 {0} 合约 {1} 发出撤单请求", item.EntrustNo, item.EntrustCode), "");
            }

        }

        /// <summary>
        /// Handles every withdraw reply the service raises. Only those with this view model's
        /// ReqFlag are looked at, and only failures, where ErrorNo is not 0, are logged.
        /// </summary>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            if (value.RequestID == ReqFlag)
            {
                if (value.ErrorNo != 0)
                {
                    NLogger.LogBusiError(string.Format("撤单失败,委托号:{0} 合约:{1} {2} {3}", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
                }

            }
        }

        internal void FilterOrders()
        {
            
            // The text is upper-cased once and captured by the delegate. An item matches when its
            // FilterString contains that uppercase text, so later edits need another FilterOrders
            // call.
            string filterString = FilterString?.ToUpper() ?? "";
            viewsource.Filter = delegate (object obj)
            {
                var item = obj as RspQryOrder;
                // Empty or blank filter text shows every row.
                if (string.IsNullOrWhiteSpace(filterString))
                {
                    return true;
                }
                // Objects that are not RspQryOrder are left visible.
                return (item?.FilterString.Contains(filterString)) ?? true;
            };
                
            // Totals are recomputed because the set of visible rows may have changed.
            SumAmountInfo();
        }

        /// <summary>
        /// Recomputes both totals over the rows the view currently shows. Example: rows with
        /// EntrustAmount 5 and 3 where only the first is visible give TotalEntrustAmount 5.
        /// </summary>
        private void SumAmountInfo()
        {
            TotalEntrustAmount = GuaDanList.Sum(x => viewsource.Contains(x)?x.EntrustAmount:0); //委托量
            TotalBusinessAmount = GuaDanList.Sum(x => viewsource.Contains(x)?x.BusinessAmount:0); //成交量 
        }
    }
}
