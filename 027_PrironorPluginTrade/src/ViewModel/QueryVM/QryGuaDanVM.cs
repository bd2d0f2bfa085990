/*
 * Keeps a live list of an account's unfinished orders and lets the user cancel them, change their
 * price, schedule timed cancels and move them to and from Excel. Loading subscribes to the client
 * service's order, withdraw-response and user-change events and then runs UserChanged, which
 * rebuilds GuaDanList from the service for the current user and trader. After that, each order
 * push goes through AddNewItemInDetails, which inserts, drops or ignores the order on the UI
 * thread. currentUserInfo and currentTraderID are shared filter state: both are written only by
 * UserChanged and read by every incoming update. Every cancel path, whether a command, a batch, a
 * timer callback or a double-click, ends in Withdraw, which tags requests with ReqFlag so that
 * RspWithdrawRecv can pick out failures for this view.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    public class QryGuaDanVM:ViewModelBase
    {
        /// <summary>
        /// Bound list of open orders, kept sorted by descending Key. It is changed only inside
        /// Dispatcher.BeginInvoke callbacks, so it is only touched on the UI thread.
        /// </summary>
        public ObservableCollection<RspQryOrder> GuaDanList { get; set; } = new ObservableCollection<RspQryOrder>();
        /// <summary>
        /// Export header pairs of machine key and localized caption. They are built on the first
        /// export and reused after that. Import looks columns up by the same keys.
        /// </summary>
        List<KeyValuePair<string, string>> excelColumnHeader;
        string currentTraderID;  //当前交易员Id
        UserBase currentUserInfo;  //当前选定的交易员账户
        /// <summary>
        /// Request id stamped on every withdraw request built here, so that RspWithdrawRecv only
        /// logs failures for requests with this id.
        /// </summary>
        private int ReqFlag = -10001;
        public RspQryOrder selectOrder;
        /// <summary>
        /// Held only while UserChanged clears and refills GuaDanList.
        /// </summary>
        object _lockobject = new object();   

        private int _TotalEntrustAmount;
        public int TotalEntrustAmount
        {
            get { return _TotalEntrustAmount; }
            set
            {
                // Raises PropertyChanged only on a real change, so setting the same total twice
                // does not refresh bindings.
                if (_TotalEntrustAmount != value)
                {
                    _TotalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }

        private int _TotalBusinessAmount;
        public int TotalBusinessAmount
        {
            get { return _TotalBusinessAmount; }
            set
            {
                // Same change check as TotalEntrustAmount: an equal value raises no notification.
                if (_TotalBusinessAmount != value)
                {
                    _TotalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }

        #region Private Methods


        /// <summary>
        /// 期货委托单变化
        /// </summary>
        /// <param name="item">委托单</param>
        private void FutuOrderChanged(RspQryOrder item)
        {
            // Every pushed order update from the client service goes into the same
            // filter-and-merge path.
            AddNewItemInDetails(item);
        }

        private void AddNewItemInDetails(RspQryOrder item)
        {
            // Until UserChanged has set a current user, all updates are dropped.
            if (currentUserInfo == null)
                return;
            // With no trader selected and a single account selected (not "all"), orders that
            // belong to another user key are skipped.
            if (string.IsNullOrWhiteSpace(currentTraderID) && currentUserInfo.AccountID != "all" && 
                currentUserInfo.GetUserKey() != item.GetUserKey())
            {//表示是看单个账户的单子
                return;
            }

            // With a trader selected, the order's TraderId must match, and a single selected
            // account must also match the user key. With "all", any account of that trader passes.
            if (!string.IsNullOrWhiteSpace(currentTraderID))
            {
                if (item.TraderId != currentTraderID)
                {
                    return;
                }
                //选了account的委托id 且选中的账号不是该用户的话也直接返回不做处理
                if (currentUserInfo.AccountID != "all" && currentUserInfo.GetUserKey() != item.GetUserKey())
                    return;             
            }

            // The merge is queued on the UI dispatcher because the event may be raised on another
            // thread and GuaDanList is bound to the view.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                //倒序存储
                for (int index = 0; index < GuaDanList.Count; ++index)
                {
                    if (item.Key > GuaDanList[index].Key)
                    {
                        // A finished order that is not in the list is never added. The method
                        // returns at its slot either way.
                        if (!item.IsFinalState)
                        {
                            GuaDanList.Insert(index, item);
                        }
                        return;
                    }
                    else if (item.Key == GuaDanList[index].Key)
                    {
                        if (item.IsFinalState)
                        {
                            GuaDanList.RemoveAt(index);
                        }
                        return;
                    }                      
                }

                // This is reached when the list is empty or every existing key is greater. A live
                // order is then appended as the smallest key.
                if (!item.IsFinalState)
                {
                    GuaDanList.Add(item);
                }                
            }));
        }

        /// <summary>
        /// Must be called before the list shows anything. It hooks the three service events and
        /// then does the first full load through UserChanged.
        /// </summary>
        internal void Loading()
        {
            ClientService.GetInstance().OrderNotify += FutuOrderChanged;

            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;

            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;

            UserChanged();
        }
         
        private void UserChanged()
        {
            // Reads the service's current user rather than the event argument. This lets Loading
            // and UserChangedRecv share one code path.
            UserBase user = ClientService.GetInstance().CurUserBase;
            if (user == null)
                return;

            //本身是全部账户放开
            if (String.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo)
                return;

            //本身在看单个账户 同交易员不必重新加载
            if (!String.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo && user.TraderID == currentTraderID)
                return;

            // Filter state is updated before the snapshot is taken, so that AddNewItemInDetails
            // starts filtering on the new user at once.
            currentTraderID = user.TraderID;
            currentUserInfo = user;

            List<RspQryOrder> AllItemList;
            // The "all" account fetches every order for the trader. Any other account fetches only
            // that user's orders.
            if (ClientService.GetInstance().CurUserBase == null
                || ClientService.GetInstance().CurUserBase?.AccountID == "all")
            {
                AllItemList = ClientService.GetInstance().GetAllOrders(currentTraderID);
            }
            else
            {
                AllItemList = ClientService.GetInstance().GetOrderByUserBase(ClientService.GetInstance().CurUserBase, currentTraderID);
            }

            //保留未完成的单子 取消改成不保留的 因为公共接口里面删除了终态的单子
            AllItemList = AllItemList.Where(item => (currentUserInfo.AccountID == "all" || item.GetUserKey() == currentUserInfo.GetUserKey()) && !item.IsFinalState).ToList();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (_lockobject)
                {
                    GuaDanList.Clear();
                    foreach (RspQryOrder item in AllItemList)
                    {                        
                        // Inserting each item at index 0 reverses the order the service returned
                        // them in, so the last returned order ends up first.
                        GuaDanList.Insert(0, item);                        
                    }
                }
            }));
        }

        /// <summary>
        /// 委托价格改变,这里只处理撤单改价，除此之外的撤单在行数据修改前处理,不能抛异常，后续数据不会处理，抛异常界面不刷新
        /// </summary>
        /// <param name="order"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool GuaDan_EntrustPriceChanged(RspQryOrder order, EntrustPriceChangedArgs args)
        {
            // Does nothing when another handler has already marked the event Handled. It sets
            // Handled first, so later handlers also skip it, whatever the user chooses.
            if (order != null && !args.Handled)
            {
                args.Handled = true;

                if (order.IsFinalState)
                {
                    HsMessageBox.Show("当前状态不允许撤单改价！");                    
                    return false;
                }
                // Returns true only when the user confirms and the price-change view's
                // OtherVmAction has been called. A finished order or a cancelled prompt returns
                // false.
                if (HsMessageBox.Show(string.Format("是否以当前价格: {0} 进行撤单改价", args.NewValue), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    PriceChangeModel instance = PriceChangeModel.GetInstance();
                    PriceChangeView priceChangeView = null;
                    // When PriceChangeModel.GetInstance() returns null, the view is built with the
                    // order and price in its constructor. Otherwise it is built empty and filled
                    // through setInfo.
                    if (instance == null)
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
                return false;
            }
            return false;
        }

        #endregion

        #region Client Service

        public void UserChangedRecv(UserBase user)
        {
            // Ignores the passed user and reloads from the service's current user.
            UserChanged();
        }

        #endregion
        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadCommand => new RelayCommand(() =>
        {
        });
        /// <summary>
        /// 卸载命令
        /// </summary>
        public ICommand UnLoadCommand => new RelayCommand(() =>
        {
            // Removes only this view model's event-aggregator subscriptions. The ClientService
            // handlers added in Loading are not touched here.
            UcfContext.EventAggregator.Unsubscribe(this);
        });
        /// <summary>
        /// 双击委托单明细项
        /// </summary>
        public ICommand MouseDoubleClickCommand => new RelayCommand<object>((obj) =>
        {
            var args = obj as ExCommandParameter;
            if (args == null)
            {
                return;
            }

            // This is a hard cast, so an EventArgs that is not a RoutedEventArgs would throw here
            // instead of returning.
            var routedEventArgs = (RoutedEventArgs)args.EventArgs;
            DataGridRow dataGridRow = null;
            if (routedEventArgs != null)
            {
                dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
            }

            if (dataGridRow == null)
            {
                return;
            }
            var u = args.Sender as DataGrid;
            if (u != null && u.CurrentColumn != null)
            {
                var header = u.CurrentColumn.Header;
                // Double-clicks on the entrust price, entrust amount or withdraw-timer columns are
                // ignored, so they never trigger a cancel. The headers are compared with their
                // localized strings.
                if (header.ToString() == ResourceUtility.LoadString("strEntrustPrice") || header.ToString() == ResourceUtility.LoadString("strEntrustAmount") || header.ToString() == ResourceUtility.LoadString("strWithDrawTimer"))
                {
                    return;
                }
            }
            //界面配置成双击不允许撤单      
            if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
            {
                return;
            }
            var pOrder = dataGridRow.DataContext as RspQryOrder;
            if (pOrder == null)
            {
                return;
            }
            UserParam userParam = null;
            // The confirmation dialog appears only while CancelOrderPrompt is on. When it is off,
            // the order is withdrawn at once.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog confirmDialog;
                string bs = ResourceUtility.LoadString("strUnknow");
                if (pOrder.EntrustBs == OrderBsType.Sale)
                {
                    bs = ResourceUtility.LoadString("strSale");
                }
                else if (pOrder.EntrustBs == OrderBsType.Buy)
                {
                    bs = ResourceUtility.LoadString("strBuy");
                }
                var confirmStr = $"{ResourceUtility.LoadString("strKLineCodeColon")}{pOrder.EntrustCode}\r\n{ResourceUtility.LoadString("strKLinePriceColon")}{pOrder.EntrustPrice}\r\n{ResourceUtility.LoadString("strKLineSizeColon")}{pOrder.GuadanAmount}\r\n{ResourceUtility.LoadString("strTradeDirection")}{bs}";
                //柜员盘 撤单修改成选择联系人
                bool tellermode = Prironor.Business.Core.Services.Detail.UserLoginMgr.GetInstance().TellerMode;
                // In teller mode the dialog carries a telephone field. Its value is filled in
                // asynchronously when the ReqQryDictaterInfo response arrives, and the dialog may
                // already be open by then.
                if (tellermode)
                {
                    userParam = new UserParam { ParamName = ResourceUtility.LoadString("strTelePhone"), ParamValue = "" };
                    confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr, userParam);
#pragma warning disable CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
                    ClientService.GetInstance().ReqQryDictaterInfo(new Prironor.DataModel.Request.ReqDictaterInfo {FundAccount=pOrder.FundAccount },pOrder.UserInfo ,(rsp) =>
#pragma warning restore CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Marshalled to the UI thread because the response callback may run on
                            // another thread while the modal dialog is showing.
                            confirmDialog.SetValue(userParam.ParamName, rsp.Telephone);
                        }));
                    });
                }
                else
                {
                    confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr,"");
                }
                if (!confirmDialog.ShowModal())
                {
                    return;
                }
                // If the user clears the "prompt again" option, the setting is switched off, so
                // later cancels from any path skip the dialog.
                if (!confirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
            // In teller mode the telephone from the dialog's parameter is forwarded; otherwise an
            // empty string is sent.
            Withdraw(pOrder, userParam != null ? userParam.ParamValue : string.Empty);
        });
        /// <summary>
        /// 全撤命令
        /// </summary>
        public ICommand WithdrawAllCommand => new RelayCommand(WithdrawAll);
        /// <summary>
        /// 单选撤单命令
        /// </summary>
        public ICommand WithdrawCommand => new RelayCommand<object>((obj) =>
        {
           var order = obj as RspQryOrder;
           if (order == null)
           {
               return;
           }
           // Finished orders are only logged as an error here. No message box is shown.
           if (order.IsFinalState)
           {
               NLogger.LogBusiError("当前状态不允许撤单", "");
               return;
           }
           // Same confirmation as the double-click path, but without the teller-mode telephone
           // field, so Withdraw gets an empty telephone.
           if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
           {
               string bs = ResourceUtility.LoadString("strUnknow");
               if (order.EntrustBs == OrderBsType.Sale)
               {
                   bs = ResourceUtility.LoadString("strSale");
               }
               else if (order.EntrustBs == OrderBsType.Buy)
               {
                   bs = ResourceUtility.LoadString("strBuy");
               }
               var confirmStr = $"{ResourceUtility.LoadString("strKLineCodeColon")}{order.EntrustCode}\r\n{ResourceUtility.LoadString("strKLinePriceColon")}{order.EntrustPrice}\r\n{ResourceUtility.LoadString("strKLineSizeColon")}{order.GuadanAmount}\r\n{ResourceUtility.LoadString("strTradeDirection")}{bs}";
               var confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr,"");
               if (!confirmDialog.ShowModal())
               {
                   return;
               }
               if (!confirmDialog.promptAgain)
               {
                   ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
               }
           }
           Withdraw(order);
        });
        public ICommand EntrustPriceLostFocusCommand => new RelayCommand<object>((obj) =>
        {
            var control = obj as HsNumericUpDown;

            if (control == null)
            {
                return;
            }

            // When the price editor loses focus, it goes back to read-only with its spin buttons
            // hidden.
            control.IsReadOnly = true;
            control.HideUpDownButtons = HideUpDownButtons.Both;
            var order = control.DataContext as RspQryOrder;
            if (order != null)
            {
                // The typed price is first snapped to the contract's tick size, so the comparison
                // and any price change use a tradable price.
                double stepPrice = PublicDataService.GetInstance().GetStepPrice(order.EntrustCode, order.ExchangeType);
                order.NewEntrustPrice = Prironor.Common.Extend.Util.RoundByTick(order.NewEntrustPrice, stepPrice);
                if (order.EntrustPrice != order.NewEntrustPrice)
                {
                    // A finished order, or a cancelled confirmation, sets NewEntrustPrice back to
                    // EntrustPrice so the cell shows the current price again.
                    if (order.IsFinalState)
                    {
                        HsMessageBox.Show("当前状态不允许撤单改价！");
                        order.NewEntrustPrice = order.EntrustPrice;
                    }
                    else if(ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                    }
                    else if (HsMessageBox.Show(string.Format("修改委托价格为[{0}]？", order.NewEntrustPrice), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        PriceChangeModel instance = PriceChangeModel.GetInstance();

                        PriceChangeView priceChangeView = null;
                        if (instance == null)
                        {
                            priceChangeView = new PriceChangeView(order, order.NewEntrustPrice);
                        }
                        else
                        {
                            priceChangeView = new PriceChangeView();
                            priceChangeView.setInfo(order, order.NewEntrustPrice);
                        }

                        priceChangeView.OtherVmAction();
                    }
                    else
                    {
                        order.NewEntrustPrice = order.EntrustPrice;
                    }                   
                }
            }

            // The pending row edit of the enclosing grid is committed whether or not the price
            // changed.
            var dataGrid = control.TryFindParent<EditableSettingDataGrid>();
            if (dataGrid != null)
            {
                if (dataGrid.IsEditingRow)
                {
                    dataGrid.CommitDatagridRowEdited();
                }
            }
        });

        /// <summary>
        /// Opens the price-change window as a topmost modal dialog, owned by the main window and
        /// seeded with the order's current price. It runs the same final-state and ConstDef checks
        /// as the inline editor.
        /// </summary>
        public ICommand ShowModiPriceCommand => new RelayCommand<object>((obj) =>
        {
            var order = obj as RspQryOrder;
            if (order == null)
            {
                return;
            }

            if (order.IsFinalState)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strCurrStatusNotAllowChangeOrder"));
                return;               
            }

            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                return;
            }

            PriceChangeModel instance = PriceChangeModel.GetInstance();

            PriceChangeView priceChangeView = null;
            if (instance == null)
            {
                priceChangeView = new PriceChangeView(order, order.EntrustPrice);
            }
            else
            {
                priceChangeView = new PriceChangeView();
                priceChangeView.setInfo(order, order.EntrustPrice);
            }

            priceChangeView.Owner = PBoxContext.MainWindow;
            priceChangeView.Topmost = true;
            priceChangeView.ShowDialog();
        });

        public ICommand RefreshGuadanCommand => new RelayCommand<object>((obj) =>
        {
            var dataGrid = obj as EditableSettingDataGrid;
            // A row still in edit mode is committed before the refresh request is sent.
            if (dataGrid != null && dataGrid.IsEditingRow)
            {
                dataGrid.CommitDatagridRowEdited();
            }

            // Builds a fresh order query. QueryMode '1' and RequestNum 500 are the only fields set
            // before QryOrder is called.
            ReqQryField pField = new ReqQryField();
            pField.QueryMode = '1';
            pField.RequestNum = 500;

            ClientService.GetInstance().QryOrder(pField);
        });

        public ICommand ImportCommand => new RelayCommand<object>((obj) =>
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                Title = ResourceHelper.LoadString("strOrderImport"),
                DefaultExt = "xls",
                Filter = "Excel Files (*.xls)|*.xls"
            };

            if (fileDialog.ShowDialog() == true)
            {
                ExcelOperator excelOperator = new ExcelOperator(fileDialog.FileName);
                string message = string.Empty;
                if (!excelOperator.Open(ExcelOperatorAccess.Read, ref message))
                {
                    HsMessageBox.Show(message);
                    return;
                }

                // A negative FirstRow is treated as an empty sheet.
                int first = excelOperator.FirstRow;
                int last = excelOperator.LastRow;
                if (first < 0)
                {
                    HsMessageBox.Show(ResourceHelper.LoadString("strNoData"));
                    return;
                }

                // The first row holds the column keys. The post-increment plus the pre-increment
                // in the while loop skip the next row, which is the localized caption row written
                // by ExportCommand. For example, with FirstRow 0, keys are read from row 0, row 1
                // is skipped, and data starts at row 2.
                List<string> headLine = excelOperator.ReadRow(first++);

                var orderInfoList = new List<OrderImportInfo>();
                Dictionary<string, int> cloumnIndex = new Dictionary<string, int>();
                int index = 0;
                foreach (string item in headLine)
                {
                    // Maps each header key to its column. A repeated key keeps its last column.
                    cloumnIndex[item] = index++;
                }

                while (++first <= last)
                {
                    List<string> row = excelOperator.ReadRow(first);
                    // Short rows are padded with empty strings up to the header width, so every
                    // header index is valid for row[index].
                    for (int i = row.Count; i < headLine.Count; ++i)
                    {
                        row.Add(string.Empty);
                    }

                    OrderImportInfo orderInfo = new OrderImportInfo();
                    // Exchange, Contract, FundAccount, Bs and EntrustAmount are required columns.
                    // If any is missing from the header, every row is skipped and the import
                    // window opens with an empty list.
                    if (!cloumnIndex.TryGetValue("Exchange", out index)) continue;
                    orderInfo.Exchange = row[index];
                    if (!cloumnIndex.TryGetValue("Contract", out index)) continue;
                    orderInfo.ContractCode = row[index];
                    if (!cloumnIndex.TryGetValue("FundAccount", out index)) continue;
                    orderInfo.FundAccount = row[index];
                    if (!cloumnIndex.TryGetValue("Bs", out index)) continue;
                    string bs = row[index];
                    if (!string.IsNullOrWhiteSpace(bs))
                    {
                        // Only the first character of Bs, OpenClose, Hedge and WeaveType is kept.
                        // A blank cell leaves the field at its default.
                        orderInfo.Bs = bs[0];
                    }
                    if (cloumnIndex.TryGetValue("OpenClose", out index))
                    {
                        string openClose = row[index];
                        if (!string.IsNullOrWhiteSpace(openClose))
                        {
                            orderInfo.Direction = openClose[0];
                        }
                    }
                    if (cloumnIndex.TryGetValue("EntrustPrice", out index))
                    {
                        if (Double.TryParse(row[index], out Double value))
                        {
                            orderInfo.EntrustPrice = value;
                        }
                    }
                    if (!cloumnIndex.TryGetValue("EntrustAmount", out index)) continue;
                    // An amount or price that does not parse keeps its default value. The row is
                    // still added.
                    if (Double.TryParse(row[index], out Double amount))
                    {
                        orderInfo.EntrustAmount = amount;
                    }
                    if (cloumnIndex.TryGetValue("Hedge", out index))
                    {
                        string hedge = row[index];
                        if (!string.IsNullOrWhiteSpace(hedge))
                        {
                            orderInfo.Hedge = hedge[0];
                        }
                    }
                    if (cloumnIndex.TryGetValue("EntrustProp", out index))
                    {
                        orderInfo.EntrustProp = row[index];
                    }
                    if (cloumnIndex.TryGetValue("WeaveType", out index))
                    {
                        if (!string.IsNullOrWhiteSpace(row[index]))
                        {
                            orderInfo.WeaveType = row[index][0];
                        }
                    }
                    if (cloumnIndex.TryGetValue("ProductNo", out index))
                    {
                        orderInfo.ProductNo = row[index];
                    }
                    if (cloumnIndex.TryGetValue("StrategyNo", out index))
                    {
                        orderInfo.StrategyNo = row[index];
                    }
                    orderInfoList.Add(orderInfo);
                }

                // Imported rows go to a separate non-modal window. Nothing is sent from here.
                OrderImportWnd orderImportWnd = new OrderImportWnd(orderInfoList);
                orderImportWnd.Show();
            }
        });

        public ICommand ExportCommand => new RelayCommand<object>((obj) =>
        {
            SaveFileDialog exportDialog = new SaveFileDialog()
            {
                Title = ResourceHelper.LoadString("strOrderExport"),
                DefaultExt = "xls",
                Filter = "Excel Files (*.xls)|*.xls",
                FileName = ResourceHelper.LoadString("strOrderExport")
            };

            if (exportDialog.ShowDialog() == true)
            {
                ExcelOperator excelOperator = new ExcelOperator(exportDialog.FileName);
                string message = string.Empty;
                if (!excelOperator.Open(ExcelOperatorAccess.Write, ref message))
                {
                    HsMessageBox.Show(message);
                    return;
                }

                int current = 0;
                // Key and caption pairs, created on the first export. Their order must match the
                // value order written for each order below.
                if (excelColumnHeader == null)
                {
                    excelColumnHeader = new List<KeyValuePair<string, string>>()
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
                        new KeyValuePair<string, string>("StrategyNo", ResourceHelper.LoadString("strStrategy")),
                    };
                }

                List<string> headLine = excelColumnHeader.Select(x => x.Key).ToList();
                // Two header rows are written: machine keys that ImportCommand matches on, and
                // then localized captions that ImportCommand skips.
                excelOperator.WriteRow(current++, 0, headLine);
                List<string> excelHeaderDesc = excelColumnHeader.Select(x => x.Value).ToList();
                excelOperator.WriteRow(current++, 0, excelHeaderDesc);
                foreach (RspQryOrder order in GuaDanList)
                {
                    // Only live orders whose EntrustProp is blank, a limit order or a combination
                    // order are exported. The amount written is GuadanAmount.
                    if (!order.IsFinalState)
                    {
                        if (string.IsNullOrWhiteSpace(order.EntrustProp)
                            || order.EntrustProp == EntrustProp.LimitOrder || order.EntrustProp == EntrustProp.CombOrder)
                        {
                            // ProductNo is filled from ProdAccount and StrategyNo from CombiNo,
                            // matching the last two header keys.
                            excelOperator.WriteRow(current++, 0, new List<string>
                            {
                                order.ExchangeType, order.EntrustCode, order.FundAccount, $"{order.EntrustBs}",
                                $"{order.EntrustKp}", $"{order.EntrustPrice}", $"{order.GuadanAmount}", $"{order.Hedge}",
                                $"{order.WeaveType}", $"{order.ProdAccount}", $"{order.CombiNo}"
                            });
                        }
                    }
                }

                // The file is closed before the success message is shown. This path does not check
                // whether writing failed.
                excelOperator.Close();
                HsMessageBox.Show(ResourceHelper.LoadString("strExportDataSucceed"));
            }
        });

        /// <summary>
        /// 【委托查询-对手价改单】
        /// </summary>
        public ICommand ShowChangeOrderByOpponentPriceCommand => new RelayCommand<object>((obj) =>
        {
            var order = obj as RspQryOrder;
            if (order == null)
            {
                return;
            }

            //终值委托关单处理
            if (order.IsFinalState)
            {
                HsMessageBox.Show("当前状态不允许按对手价改单");
                return;
            }
            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strStopLossProfitOrderNotSupportChange"));
                return;
            }
            // The order is handed to the shared opponent-price queue, keyed by contract and
            // exchange, with the time from GetCurrentExchangeTime("") as its insert time.
            OpponentPriceOrderParam opponentPriceOrderParam = new OpponentPriceOrderParam()
            {
                InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(""),
                BusinessOrderKey = order.Key,
                RspQryOrder = order
            };
            OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(order.EntrustCode, order.ExchangeType, opponentPriceOrderParam);
        });

        /// <summary>
        /// 定时撤单
        /// </summary>
        public ICommand AutoWithdrawTimeEditedCommand => new RelayCommand<object>((obj) =>
        {
            var datePicker = obj as HsDatePicker;
            if (datePicker == null)
            {
                return;
            }
            var order = datePicker.DataContext as RspQryOrder;
            if (order == null)
            {
                return;
            }
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                return;
            }

            // Clearing the date picker cancels the cell edit, removes any timer for this order key
            // and exchange, and clears AutoWithdrawTimeDt.
            if (datePicker.Value == null)
            {
                var dataGrid = datePicker.TryFindParent<EditableSettingDataGrid>();
                if (dataGrid != null)
                {
                    if (dataGrid.IsEditingRow)
                    {
                        dataGrid.CancelEdit(DataGridEditingUnit.Cell);
                    }
                }
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, "");
                order.AutoWithdrawTimeDt = null;
            }
            else
            {
                // The expiry comes from GenerateExpireDateTime, using the exchange's current time
                // and the picked value. It is written back onto the order before the timer is
                // registered.
                var insertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType);

                order.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(insertTime, order.AutoWithdrawTimeDt.Value);

                WithdrawOrderParam param = new WithdrawOrderParam
                {
                    InsertTime = insertTime,
                    ExpireTime = order.AutoWithdrawTimeDt.Value,
                    BusinessOrderKey = order.Key,
                    RspQryOrder = order
                };
                // When the timer fires, it calls OperationCallback with this param.
                WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(OperationCallback, param, order.AutoWithdrawTimeDt.Value);
            }
        });

        /// <summary>
        /// 导出到条件单
        /// </summary>
        public ICommand ExportToConditionOrderCommand => new RelayCommand<object>((obj) =>
        {
            // Passes a snapshot copy of the current list, so later changes to GuaDanList do not
            // affect the export.
            OrderExportToConditionHelper.Instance.ExportToCondition(GuaDanList.ToList());
        });

#pragma warning disable CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
        /// <summary>
        /// Timer callback. A finished order is only logged. Otherwise the withdraw and the removal
        /// of the timer entry run on a pool thread, with a log line recording the exchange time at
        /// which it fired.
        /// </summary>
        private void OperationCallback(WithdrawOrderParam arg)
        {
            var order = arg.RspQryOrder;
            if (order == null)
            {
                return;
            }
            if (order.IsFinalState)
            {
                NLogger.LogBusiError("当前状态不允许设置定时撤单", "");
                return;
            }
            Task.Factory.StartNew(() =>
            {
                // The string is passed to TryRemoveWithdrawOrder after the withdraw request has
                // been sent.
                var logStr = $"合约 {order.EntrustCode} 交易所 {order.ExchangeType} 交易所时间 {PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType).ToString("HH:mm:ss.fff")} 启动定时撤单 ";
                Withdraw(order);
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, logStr);
            });
        }
#pragma warning restore CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。

        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="nowList"></param>
        /// <param name="confirmStr"></param>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, String confirmStr)
        {
            // Uses the caller-built confirmStr and the same prompt-again rule as the single cancel
            // paths.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                var confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("strConfirmWithdraw"), confirmStr,"");
                if (!confirmDialog.ShowModal())
                {
                    return;
                }
                if (!confirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }
#pragma warning disable CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
            // Requests are sent one by one on a pool thread, so a long list does not block the UI.
            // Finished orders are skipped inside Withdraw.
            Task.Factory.StartNew(() =>
            {
                foreach (RspQryOrder orderInfo in nowList)
                {
                    Withdraw(orderInfo);
                }
            });
#pragma warning restore CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
        }

        private void WithdrawAll()
        {
            // Copies the list on the UI thread, because the background loop must not read
            // GuaDanList while dispatcher callbacks change it.
            List<RspQryOrder> nowList = new List<RspQryOrder>(GuaDanList);
            // Only unfinished orders are counted for the prompt. When there are none, an info
            // message is shown instead.
            List<RspQryOrder> entrustOrderWithdrawList = GuaDanList.Where(x => !x.IsFinalState)?.ToList();
            if (entrustOrderWithdrawList?.Count > 0)
            {
                if (HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strTradeCancelAllOrders"),entrustOrderWithdrawList?.Count), ResourceUtility.LoadString("strInformation"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
#pragma warning disable CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
                    Task.Factory.StartNew(() =>
                    {
                        foreach (RspQryOrder orderInfo in nowList)
                        {
                            Withdraw(orderInfo);
                        }
                    });
#pragma warning restore CS4014 // 由于此调用不会等待，因此在调用完成前将继续执行当前方法。请考虑将 "await" 运算符应用于调用结果。
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strNoCancelAllOrders"), ResourceUtility.LoadString("strInformation"));
            }
        }

        /// <summary>
        /// 撤单
        /// </summary>
        private void Withdraw(RspQryOrder item, string telePhone = "")
        {
            // Null and finished orders are skipped, so batch callers can pass mixed lists.
            if (item == null || item.IsFinalState)
                return;

            // The request carries ReqFlag, so RspWithdrawRecv can recognise responses to it.
            ReqWithdrawField pField = new ReqWithdrawField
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

            // The sending account is looked up by the order's fund account, broker id and access
            // platform, not by the currently selected user.
            UserBase userBase = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount, item.BrokerId, item.AccessPlatType);

            // Logs only when Withdraw returns true. A false return is not logged here.
            if (ClientService.GetInstance().Withdraw(pField, userBase))
            {
                NLogger.LogBusiInfo($"撤单,委托号 {item.EntrustNo} 合约 {item.EntrustCode} 发出撤单请求", "");
            }
        }

        public void RspWithdrawRecv(RspWithdraw value)
        {
            // Logs only errors for requests tagged with ReqFlag. Success responses and other
            // request ids are ignored.
            if (value.RequestID == ReqFlag && value.ErrorNo != 0)
            {
                NLogger.LogBusiError($"撤单失败,委托号:{value.EntrustNo} 合约:{value.EntrustCode} {value.ErrorNo} {value.ErrorInfo}", "");
            }
        }
    }
}
