/*
 * Keeps the single and combination position lists for the current account or trader in step with
 * ClientService, and turns grid gestures and shortcut buttons into close, open, percentage-close
 * and reversal orders. Holds and CombHolds are rebuilt in full when the user changes and then
 * patched by push callbacks that are marshalled onto the WPF dispatcher. LockObj, exposed through
 * GetDataLock, guards rebuilds of Holds and the row-based order building. Orders are either
 * published on UcfContext.EventAggregator after an OpenPlugined message, or split by GetCloseReqs
 * and sent through EntrustAction, which may ask for confirmation first. Option holds inside their
 * exercise window are watched through quote subscriptions on their underlying.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;
using Prironor.Plugin.Trade.View;
using HSUCF.WPF.Controls.UserControls;
using System.Windows.Threading;
using Prironor.DataModel.Combine;
using Prironor.Common.Public;
using Prironor.Common.Config;
using System.Collections.Concurrent;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 持仓查询
    /// </summary>
    public class QryHoldVM : ViewModelBase, IQuoteSubscriber
    {

        /// <summary>
        /// Single-instrument positions shown in the grid; only records with a non-zero HoldAmount
        /// are added, and GetHold and RspQryHoldRecv change it only while holding LockObj.
        /// </summary>
        public ObservableCollection<RspQryHold> Holds { get; set; }

        private Visibility _HedgingSetVisibility;

        /// <summary>
        /// Row the button commands act on; RspQryHoldRecv briefly sets it to null and back when a
        /// pushed record is the selected object.
        /// </summary>
        public RspQryHold SelectedHoldInfo
        {
            get { return GetValue(() => SelectedHoldInfo); }
            set { SetValue(() => SelectedHoldInfo, value); }
        }

        /// <summary>
        /// Combination positions; records with a zero HoldAmount are never added, and
        /// RspExchCombHoldRecv adds or removes rows through the dispatcher.
        /// </summary>
        public ObservableCollection<RspCombHold> CombHolds { get; set; }

        public RspCombHold SelectedCombHoldInfo
        {
            get { return GetValue(() => SelectedCombHoldInfo); }
            set { SetValue(() => SelectedCombHoldInfo, value); }
        }


        /// <summary>
        /// Shows the hedging setting entry; the constructor sets it Visible only for the system
        /// types it lists, and Collapsed otherwise, including when there is no user.
        /// </summary>
        public Visibility HedgingSetVisibility
        {
            get { return _HedgingSetVisibility; }
            set
            {
                _HedgingSetVisibility = value;
                OnPropertyChanged("HedgingSetVisibility");
            }
        }
        private Visibility _FastCloseVisibility;
        /// <summary>
        /// Follows BizConfig.SupportFastClose, read in Load and again whenever
        /// ClientConfigChangeNofity receives a BizConfig.
        /// </summary>
        public Visibility FastCloseVisibility
        {
            get { return _FastCloseVisibility; }
            set
            {
                _FastCloseVisibility = value;
                OnPropertyChanged("FastCloseVisibility");
            }
        }

        /// <summary>
        /// 订阅类
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { set; get; }

        /// <summary>
        /// Tag written into RequestID of the orders built here; RspEntrustRecv drops replies whose
        /// RequestID differs, so changing this value also changes which replies are logged.
        /// </summary>
        private int ReqFlag = -10002;

        /// <summary>
        /// Guards Holds during rebuilds and push updates, and serialises the row-based close
        /// commands; other code can take it through GetDataLock.
        /// </summary>
        private object LockObj = new object();

        /// <summary>
        /// Trader and user the lists were last loaded for; UserChanged compares against them to
        /// skip reloads, and RspQryHoldRecv uses them to filter pushed records.
        /// </summary>
        private string currentTraderID;
        private UserBase currentUserInfo;

        /// <summary>
        /// Option snapshots to watch: CodeInfoInfoInitRecv adds buy-side options inside their
        /// exercise window on the dispatcher, and HQSnapshotRecv removes each one after checking it
        /// against a quote of its underlying.
        /// </summary>
        private ConcurrentBag<RspQryHQSnapshot> SoptRealTip = new ConcurrentBag<RspQryHQSnapshot>();

        /// <summary>
        /// Creates both lists and the quote subscriber, hooks the ClientService notifications, then
        /// loads the positions of the current user through UserChanged and finally builds the
        /// shortcut lists from HoldShortcutsConfig.
        /// </summary>
        public QryHoldVM()
        {
            Holds = new ObservableCollection<RspQryHold>();
            CombHolds = new ObservableCollection<RspCombHold>();
            QuoteSubscriber = new QuoteSubscriber() { Subscriber = "QryHoldVM" };
            // Quotes for option underlyings subscribed in CodeInfoInfoInitRecv arrive through this
            // handler.
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            //注册用户切换事件的回调函数
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            //注册委托回调函数
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            // 代码要素
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            ClientService.GetInstance().RspExchCombHoldNotify += RspExchCombHoldRecv;
            // Loads both lists now; if ClientService has no current user yet, nothing is loaded
            // until a user change arrives or Load runs.
            UserChanged();


            UserBase c = ClientService.GetInstance().GetUserBase();
            // GetUserBase may return null, in which case the hedging entry stays hidden.
            if (c != null && (c.SysType == SystemType.CTPNew || c.SysType == SystemType.CTPStock || c.SysType == SystemType.CTPOption || c.SysType == SystemType.WanFuPB || c.SysType == SystemType.DufErliang || c.SysType == SystemType.CTPNewLevel2 || c.SysType == SystemType.UaCtpStock))
            {
                HedgingSetVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                HedgingSetVisibility = System.Windows.Visibility.Collapsed;
            }
            // Fills OpenOperations and CloseOperations so the shortcut buttons exist before Load
            // runs.
            SetOpenCloseOperations();
        }

        /// <summary>
        /// Removes the quote, entrust, code-info and position handlers and drops this instance's
        /// event aggregator subscriptions.
        /// </summary>
        ~QryHoldVM()
        {
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            //注销委托回调函数
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;

            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            ClientService.GetInstance().RspExchCombHoldNotify -= RspExchCombHoldRecv;
            UcfContext.EventAggregator.Unsubscribe(this);

        }

        /// <summary>
        /// Shortcut buttons for opening, rebuilt by SetOpenCloseOperations from the configured
        /// entries with offset '1'.
        /// </summary>
        private ObservableCollection<HoldOperation> _openOperations;
        public ObservableCollection<HoldOperation> OpenOperations
        {
            get
            {
                return _openOperations;
            }
            set
            {
                _openOperations = value;
                OnPropertyChanged("OpenOperations");
            }
        }

        /// <summary>
        /// Shortcut buttons for closing, rebuilt by SetOpenCloseOperations from the configured
        /// entries with offset '2'.
        /// </summary>
        private ObservableCollection<HoldOperation> _closeOperations;
        public ObservableCollection<HoldOperation> CloseOperations
        {
            get
            {
                return _closeOperations;
            }
            set
            {
                _closeOperations = value;
                OnPropertyChanged("CloseOperations");
            }
        }

        /// <summary>
        /// 获取热点数据锁
        /// </summary>
        /// <returns></returns>
        public object GetDataLock()
        {
            // Returns the same object as LockObj, so code outside this view model can hold off
            // rebuilds of Holds while it reads them.
            return LockObj;
        }

        /// <summary>
        /// 加载界面，初始化
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                // A new RelayCommand is built on each get; Load adds a config handler every time
                // it runs, so it is paired with UnLoadCommand.
                return new RelayCommand(() => Load());
            }
        }
        /// <summary>
        /// 卸载界面
        /// </summary>
        public ICommand UnLoadCommand
        {
            get
            {
                // UnLoad removes the config handler added by Load and every event aggregator
                // subscription of this instance.
                return new RelayCommand(() => UnLoad());
            }
        }
        /// <summary>
        /// 平仓
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Handles a double-click on a single-position row: the position is closed in full
                // at its last price, and the order is published through the event aggregator
                // rather than sent through ClientService. Nothing happens unless the parameter is
                // an ExCommandParameter whose event args lead to a DataGridRow.
                return new RelayCommand<object>(obj =>
                {
                    #region 验证用户
                    ExCommandParameter commandParameter = obj as ExCommandParameter;
                    if (commandParameter == null)
                    {
                        return;
                    }
                    RoutedEventArgs routedEventArgs = (RoutedEventArgs)commandParameter.EventArgs;
                    DataGridRow dataGridRow = null;
                    if (routedEventArgs != null)
                    {
                        dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
                    }
                    if (dataGridRow == null)
                    {
                        return;
                    }

                    //点击止损、止盈、触发量不触发双击事件
                    DataGrid gridHold = commandParameter.Sender as DataGrid;
                    // Columns are recognised by comparing the current header text with the
                    // localised captions, so a change to those resource strings changes which
                    // columns are skipped.
                    if (gridHold != null && gridHold.CurrentColumn != null)
                    {
                        object colHeader = gridHold.CurrentColumn.Header;
                        if (colHeader.ToString() == (ResourceUtility.LoadString("strStopLossPrice")) ||
                            colHeader.ToString() == (ResourceUtility.LoadString("strStopProfitPrice")) ||
                            colHeader.ToString() == (ResourceUtility.LoadString("strTriggerAmount")))
                        {
                            return;
                        }
                    }

                    // The whole gesture is off unless BizConfig.IsClickHoldClose is set; the check
                    // comes after row validation but before any order is built.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose)
                    {
                        return;
                    }
                    #endregion

                    // Fields are read under LockObj so building the order does not interleave with
                    // GetHold or RspQryHoldRecv, which take the same lock.
                    lock (LockObj)
                    {
                        RspQryHold rspQryHold = dataGridRow.DataContext as RspQryHold;
                        if (rspQryHold == null)
                        {
                            NLogger.LogBusiInfo("账户或者持仓信息不正确", "");
                            return;
                        }

                        // Close direction is the opposite of the hold's EntrustBs: '1' becomes '2'
                        // and '2' becomes '1'; any other value falls back to '1'.
                        char entrustBs = '1';

                        if (rspQryHold.EntrustBs == '1')
                        {
                            entrustBs = '2';
                        }
                        else if (rspQryHold.EntrustBs == '2')
                        {
                            entrustBs = '1';
                        }

                        //剩余可平
                        ReqEntrustField entrustField = new ReqEntrustField()
                        {
                            RequestID = ReqFlag,
                            OrderCommand = OrderCommand.Oc_Bh,
                            FundAccount = rspQryHold.FundAccount,
                            BrokerId = rspQryHold.BrokerId,
                            AccessPlatType = rspQryHold.AccessPlatType,
                            ProdAccount = rspQryHold.ProdAccount,
                            EntrustCode = rspQryHold.EntrustCode,
                            EntrustBs = entrustBs,
                            EntrustPrice = rspQryHold.LastPrice,             //价格为最新价
                            ExchangeType = rspQryHold.ExchangeType,
                            Hedge = rspQryHold.Hedge,
                            EntrustProp = "0",
                        };

                        // The open/close flag depends on the latest snapshot and the exchange. If
                        // BusinessUtility.HQIsKpEnable rejects the snapshot, the flag is left as
                        // '\0' with the whole EnableAmount. Otherwise, when
                        // Util.IsSupportCloseToday accepts the exchange and RealEnableAmount is
                        // positive, the flag becomes '4' or '2'; in every other case it is '2'
                        // with EnableAmount. A missing snapshot skips the first test.
                        RspQryHQSnapshot rspQryHQ = PublicDataService.GetInstance().GetLastHQ(rspQryHold.EntrustCode, rspQryHold.ExchangeType);
                        if (rspQryHQ != null && !BusinessUtility.HQIsKpEnable(rspQryHQ))
                        {
                            entrustField.EntrustKp = '\0';
                            entrustField.EntrustAmount = rspQryHold.EnableAmount;
                        }
                        else if (Util.IsSupportCloseToday(rspQryHold.ExchangeType) && rspQryHold.RealEnableAmount > 0)
                        {
                            // Example: EnableAmount 10 and RealEnableAmount 4. A click in the
                            // strNewAvailableHold or strNewHold column sends 4 with flag '4'; a
                            // click anywhere else sends 10 with flag '2'. With both amounts at 4,
                            // any column sends 4 with flag '4'.
                            DataGridColumn _currentDataGridColumn = gridHold?.CurrentColumn;
                            if (_currentDataGridColumn != null &&
                                 (_currentDataGridColumn.Header.ToString().Equals(ResourceUtility.LoadString("strNewAvailableHold")) ||
                                 _currentDataGridColumn.Header.ToString().Equals(ResourceUtility.LoadString("strNewHold"))))
                            {
                                entrustField.EntrustAmount = rspQryHold.RealEnableAmount;
                                entrustField.EntrustKp = '4';
                            }
                            else if (rspQryHold.EnableAmount == rspQryHold.RealEnableAmount)
                            {
                                entrustField.EntrustAmount = rspQryHold.EnableAmount;
                                entrustField.EntrustKp = '4';
                            }
                            else
                            {
                                entrustField.EntrustAmount = rspQryHold.EnableAmount;
                                entrustField.EntrustKp = '2';
                            }
                        }
                        else
                        {
                            entrustField.EntrustAmount = rspQryHold.EnableAmount;
                            entrustField.EntrustKp = '2';
                        }

                        // OpenPlugined is published first and the ReqEntrustField second, both
                        // under LockObj; because the request is not passed to
                        // ClientService.Entrust here, the subscribers of that message decide
                        // whether it is submitted.
                        OpenPlugined openPlugined = new OpenPlugined(20010);
                        UcfContext.EventAggregator.Publish<OpenPlugined>(openPlugined);
                        //委托
                        UcfContext.EventAggregator.Publish<ReqEntrustField>(entrustField);
                    }
                });
            }

        }
        /// <summary>
        /// 快速开仓
        /// </summary>
        public ICommand FastOpenCommand
        {
            get
            {
                // Adds to the selected position in its own direction, with the quantity taken from
                // the command parameter; the request goes through EntrustAction for the account
                // resolved below.
                return new RelayCommand<object>((obj) =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"), "");
                        return;
                    }
                    int count = 0;
                    // If the parameter does not parse, TryParse leaves count at 0.
                    int.TryParse(obj.ToString(), out count);

                    #region -- 不同账户 帐户信息 取 -最后一个Session
                    #region 验证用户
                    // When GetOprUsers returns a value, the user whose AccountID matches the
                    // hold's FundAccount is looked up among all users; with no match, or when
                    // GetOprUsers returns null, the hold's own UserInfo is used. GetCloseReqs
                    // picks its user the same way.
                    var user = ClientService.GetInstance().GetOprUsers();
                    if (user == null)
                    {
                        user = SelectedHoldInfo.UserInfo;
                    }
                    else
                    {
                        user = ClientService.GetInstance().GetAllUsers().FirstOrDefault(p => p.AccountID == SelectedHoldInfo.FundAccount) ?? SelectedHoldInfo.UserInfo;
                    }
                    #endregion
                    #endregion

                    #region Hq
                    RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                    // For product type '6' the quantity is forced into the range
                    // 100..EnableAmount, with the upper bound applied last. Example: count 30 with
                    // EnableAmount 500 becomes 100; count 30 with EnableAmount 50 becomes 100 and
                    // then 50.
                    if (rspQryHQSnapshot != null && rspQryHQSnapshot.ProductType == '6')
                    {
                        #region 逆回购数量处理
                        if (count < 100)
                        {
                            count = 100;
                        }
                        if (count > SelectedHoldInfo.EnableAmount)
                        {
                            count = SelectedHoldInfo.EnableAmount;
                        }
                        #endregion
                    }
                    #region 市价转限价处理
                    // A hold with EntrustBs '1' opens at the snapshot's SalePx and any other at
                    // BuyPx; without a snapshot the price is 0.
                    double entrustPrice = SelectedHoldInfo.EntrustBs == '1' ? rspQryHQSnapshot?.SalePx ?? 0 : rspQryHQSnapshot?.BuyPx ?? 0;
                    #endregion
                    #endregion
                    // Flag '1' with the hold's own EntrustBs, so the order adds to the position
                    // instead of closing it.
                    ReqEntrustField entrust = new ReqEntrustField()
                    {
                        RequestID = ReqFlag,
                        OrderCommand = OrderCommand.Oc_Bh,
                        FundAccount = SelectedHoldInfo.FundAccount,
                        EntrustCode = SelectedHoldInfo.EntrustCode,
                        ExchangeType = SelectedHoldInfo.ExchangeType,
                        EntrustAmount = count,
                        EntrustBs = SelectedHoldInfo.EntrustBs,
                        EntrustKp = '1',
                        EntrustPrice = entrustPrice,
                        Hedge = SelectedHoldInfo.Hedge,
                        EntrustProp = "0",
                    };

                    List<ReqEntrustField> reqEntrustFields = new List<ReqEntrustField>()
                    {
                        entrust
                    };
                    EntrustAction(reqEntrustFields, user);
                });
            }
        }

        /// <summary>
        /// 快速平仓
        /// </summary>
        public ICommand FastCloseCommand
        {
            get
            {
                // Closes count units of the selected hold through GetCloseReqs, which may split
                // the quantity across several orders.
                return new RelayCommand<object>((obj) =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"), "");
                        return;
                    }
                    int count = 1;
                    int.TryParse(obj.ToString(), out count);
                    // A count above EnableAmount is refused with a warning instead of being cut
                    // down.
                    if (count > SelectedHoldInfo.EnableAmount)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"), "");
                        return;
                    }

                    #region Hq
                    RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                    // Same product type '6' clamp as FastOpenCommand; since larger counts were
                    // already refused, only the lower bound of 100 changes anything here, capped
                    // again by EnableAmount. Example: count 20 with EnableAmount 60 becomes 100
                    // and then 60.
                    if (rspQryHQSnapshot != null && rspQryHQSnapshot.ProductType == '6')
                    {
                        #region 逆回购数量处理
                        if (count < 100)
                        {
                            count = 100;
                        }
                        if (count > SelectedHoldInfo.EnableAmount)
                        {
                            count = SelectedHoldInfo.EnableAmount;
                        }
                        #endregion
                    }
                    #endregion
                    UserBase user;
                    var reqEntrustFields = GetCloseReqs(count, out user);
                    EntrustAction(reqEntrustFields, user);
                });
            }
        }

        /// <summary>
        /// 组合持仓双击快速平仓
        /// </summary>
        public ICommand DoubleClickCombCommand
        {
            get
            {
                // Double-click on a combination-position row. It follows CloseCommand, but always
                // closes the whole EnableAmount with flag '2', takes the hedge from HedgeType,
                // leaves EntrustPrice unset and has no column filter.
                return new RelayCommand<object>((obj) =>
                {
                    #region 验证用户
                    ExCommandParameter commandParameter = obj as ExCommandParameter;
                    if (commandParameter == null)
                    {
                        return;
                    }
                    RoutedEventArgs routedEventArgs = (RoutedEventArgs)commandParameter.EventArgs;
                    DataGridRow dataGridRow = null;
                    if (routedEventArgs != null)
                    {
                        dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
                    }
                    if (dataGridRow == null)
                    {
                        return;
                    }

                    #region 设置，双击平仓开关
                    if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose)
                    {
                        return;
                    }
                    #endregion
                    #endregion

                    lock (LockObj)
                    {
                        RspCombHold rspCombHold = dataGridRow.DataContext as RspCombHold;
                        if (rspCombHold == null)
                        {
                            NLogger.LogBusiInfo("账户或者持仓信息不正确", "");
                            return;
                        }

                        // Same direction flip as CloseCommand: '1' becomes '2', '2' becomes '1',
                        // anything else gives '1'.
                        char entrustBs = '1';

                        if (rspCombHold.EntrustBs == '1')
                        {
                            entrustBs = '2';
                        }
                        else if (rspCombHold.EntrustBs == '2')
                        {
                            entrustBs = '1';
                        }

                        ReqEntrustField entrustField = new ReqEntrustField()
                        {
                            RequestID = ReqFlag,
                            OrderCommand = OrderCommand.Oc_Bh,
                            FundAccount = rspCombHold.FundAccount,
                            EntrustCode = rspCombHold.EntrustCode,
                            EntrustBs = entrustBs,
                            ExchangeType = rspCombHold.ExchangeType,
                            Hedge = rspCombHold.HedgeType,
                            EntrustProp = "0",
                        };
                        entrustField.EntrustAmount = rspCombHold.EnableAmount;
                        entrustField.EntrustKp = '2';

                        //委托发出前的插件
                        OpenPlugined openPlugined = new OpenPlugined(20010);
                        UcfContext.EventAggregator.Publish<OpenPlugined>(openPlugined);

                        //委托
                        UcfContext.EventAggregator.Publish<ReqEntrustField>(entrustField);
                    }
                });
            }

        }

        /// <summary>
        /// 按比例平仓
        /// </summary>
        public ICommand PercentCloseCommand
        {
            get
            {
                // The command parameter is used as a divisor: the quantity is EnableAmount / count
                // with integer division. Example: EnableAmount 7 and parameter 2 give 3;
                // EnableAmount 1 and parameter 3 give 0, which is raised to 1 below.
                return new RelayCommand<object>((obj) =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"), "");
                        return;
                    }
                    int count = 1;
                    int.TryParse(obj.ToString(), out count);
                    int nPercentCount = SelectedHoldInfo.EnableAmount / count;
                    // Only an empty position is refused; a non-empty one that divides down to 0
                    // still closes one unit.
                    if (nPercentCount == 0 && SelectedHoldInfo.EnableAmount == 0)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"), "");
                        return;
                    }
                    if (nPercentCount == 0)
                    {
                        nPercentCount = 1;
                    }
                    #region Hq
                    RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                    // Product type '6' clamp as in FastOpenCommand, applied to the divided
                    // quantity.
                    if (rspQryHQSnapshot != null && rspQryHQSnapshot.ProductType == '6')
                    {
                        #region 逆回购数量处理
                        if (nPercentCount < 100)
                        {
                            nPercentCount = 100;
                        }
                        if (nPercentCount > SelectedHoldInfo.EnableAmount)
                        {
                            nPercentCount = SelectedHoldInfo.EnableAmount;
                        }
                        #endregion
                    }
                    #endregion
                    UserBase user;
                    var reqEntrustFields = GetCloseReqs(nPercentCount, out user);
                    EntrustAction(reqEntrustFields, user);
                });
            }
        }

        /// <summary>
        /// 快速反手
        /// </summary>
        public ICommand QuickBackHandCommand
        {
            get
            {
                // Closes the entire EnableAmount and, through bNeedBackHand, adds opening orders
                // of the same sizes in the closing direction, so the position is turned round at
                // equal size. EntrustAction is told to add the reversal warning to its prompt.
                return new RelayCommand(() =>
                {
                    #region - 按键
                    if (SelectedHoldInfo == null)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"), "");
                        return;
                    }
                    // The whole available amount is used; the command takes no parameter.
                    int nHoldAmount = SelectedHoldInfo.EnableAmount;
                    if (nHoldAmount == 0)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"), "");
                        return;
                    }

                    #endregion
                    UserBase user;
                    var reqEntrustFields = GetCloseReqs(nHoldAmount, out user, true);
                    EntrustAction(reqEntrustFields, user, true);
                });
            }
        }

        /// <summary>
        /// 获取平仓的委托对象，列表
        /// </summary>
        /// <param name="amount">委托平仓数据量</param>
        /// <param name="bNeedBackHand">是否需要反手</param>
        /// <returns></returns>
        public List<ReqEntrustField> GetCloseReqs(int amount, out UserBase user, bool bNeedBackHand = false)
        {
            // Builds the close orders for the selected hold. The split comes from
            // ClientService.GetAutoClosePosition; when that call returns non-zero, one order with
            // flag '2' for the full amount is built instead. With nothing selected the list is
            // empty and user stays null.
            List<ReqEntrustField> reqEntrustFields = new List<ReqEntrustField>();
            user = null;
            if (SelectedHoldInfo == null)
            {
                return reqEntrustFields;
            }
            #region 市价转限价处理
            RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
            // Close prices are the reverse of FastOpenCommand: a hold with EntrustBs '1' is closed
            // at BuyPx and any other at SalePx, or 0 when no snapshot exists. Every order from
            // this method, reversal legs included, uses this price.
            double entrustPrice = SelectedHoldInfo.EntrustBs == '1' ? rspQryHQSnapshot?.BuyPx ?? 0 : rspQryHQSnapshot?.SalePx ?? 0;
            #endregion

            #region
            //平仓方向对新手会造成困扰，提示新手平仓方向是与持仓的买卖标志相反
            char entrustBs = SelectedHoldInfo.EntrustBs == '1' ? '2' : '1';

            #region -- 不同账户 帐户信息 取 -最后一个Session
            var user1 = ClientService.GetInstance().GetOprUsers();
            if (user1 == null)
            {
                user = SelectedHoldInfo.UserInfo;
            }
            else
            {
                var userall = ClientService.GetInstance().GetAllUsers().FirstOrDefault(p => p.AccountID == SelectedHoldInfo.FundAccount);
                user = userall ?? SelectedHoldInfo.UserInfo;
            }
            #endregion

            // Describes the close to the position calculator; OffsetFlag 'A' and AutoType '2' are
            // passed as they are, and OrderVolume is the whole requested quantity.
            CalcAutoPositionInfo calcInfo = new CalcAutoPositionInfo()
            {
                Direction = entrustBs,
                InstrumentID = SelectedHoldInfo.EntrustCode,
                ExchangeID = SelectedHoldInfo.ExchangeType,
                OffsetFlag = 'A',
                OrderVolume = amount,
                HedgeType = SelectedHoldInfo.Hedge,
                AutoType = '2'
            };

            List<CalcAutoPositionInfo> calcRsponses = new List<CalcAutoPositionInfo>();
            // Only a return of 0 makes the results in calcRsponses be used; each entry with a
            // positive OrderVolume becomes one order.
            if (ClientService.GetInstance().GetAutoClosePosition(calcInfo, calcRsponses, user) == 0)
            {
                foreach (CalcAutoPositionInfo x in calcRsponses)
                {
                    if (x.OrderVolume > 0)
                    {
                        // The returned OffsetFlag is copied to EntrustKp, except that '1' is
                        // mapped to '2'. Example: results (5, '4') and (3, '1') give orders of 5
                        // with flag '4' and 3 with flag '2'; an entry with volume 0 gives none.
                        char kp = '2';
                        if (x.OffsetFlag == '1')
                        {
                            kp = '2';
                        }
                        else
                        {
                            kp = x.OffsetFlag;
                        }

                        //剩余可平
                        ReqEntrustField entrustField = new ReqEntrustField()
                        {
                            RequestID = ReqFlag,
                            OrderCommand = OrderCommand.Oc_Bh,
                            FundAccount = SelectedHoldInfo.FundAccount,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,
                            EntrustAmount = x.OrderVolume,
                            EntrustBs = entrustBs,
                            EntrustKp = kp,
                            EntrustPrice = entrustPrice,
                            Hedge = SelectedHoldInfo.Hedge,
                            EntrustProp = "0"
                        };
                        reqEntrustFields.Add(entrustField);
                    }
                }
            }
            else
            {
                // Fallback when the calculation does not return 0: a single order for the full
                // amount with flag '2'.
                ReqEntrustField entrustField = new ReqEntrustField()
                {
                    RequestID = ReqFlag,
                    OrderCommand = OrderCommand.Oc_Bh,
                    FundAccount = SelectedHoldInfo.FundAccount,
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,
                    EntrustAmount = amount,
                    EntrustBs = entrustBs,
                    EntrustKp = '2',
                    EntrustPrice = entrustPrice,
                    Hedge = SelectedHoldInfo.Hedge,
                    EntrustProp = "0"
                };
                reqEntrustFields.Add(entrustField);
            }
            //快速反手时，需要添加反手委托
            if (bNeedBackHand)
            {
                // Reversal legs mirror the positive volumes in calcRsponses with flag '1' and the
                // same direction as the close; when calcRsponses has no entry with positive
                // volume, no reversal leg is added. These legs get RequestID only if
                // EntrustAction's prompt path stamps it.
                foreach (CalcAutoPositionInfo x in calcRsponses)
                {
                    if (x.OrderVolume > 0)
                    {
                        ReqEntrustField entrustField = new ReqEntrustField()
                        {
                            OrderCommand = OrderCommand.Oc_Bh,
                            FundAccount = SelectedHoldInfo.FundAccount,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,
                            EntrustAmount = x.OrderVolume,
                            EntrustBs = entrustBs,
                            EntrustKp = '1',
                            EntrustPrice = entrustPrice,
                            Hedge = SelectedHoldInfo.Hedge,
                            EntrustProp = "0"
                        };
                        reqEntrustFields.Add(entrustField);
                    }
                }
            }
            #endregion
            return reqEntrustFields;
        }

        #region 私有方法
        /// <summary>
        /// Runs when the view loads: hooks configuration changes, reads the fast-close switch,
        /// reloads positions if the user or trader changed, and sends a combination position query.
        /// </summary>
        private void Load()
        {
            ConfigManager.GetInstance().ConfigChangeNofity += ClientConfigChangeNofity;
            FastCloseVisibility = ConfigManager.GetInstance().BizConfig.SupportFastClose ? Visibility.Visible : Visibility.Collapsed;
            UserChanged();

            ReqCombHold reqCmdHold = new ReqCombHold();
            ClientService.GetInstance().ReqQryHoldComb(reqCmdHold);
        }
        private void UnLoad()
        {
            // Counterpart of Load; without this removal each later Load would add one more copy of
            // the config handler.
            ConfigManager.GetInstance().ConfigChangeNofity -= ClientConfigChangeNofity;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Rebuilds Holds from ClientService's positions. With no current user or the "all"
        /// account, every position of the trader is taken; otherwise the positions of
        /// ClientService.CurUserBase are used. Zero positions are dropped and a blank CodeName is
        /// filled from the latest snapshot.
        /// </summary>
        private void GetHold()
        {
            List<RspQryHold> rspQryHoldS;
            if (currentUserInfo == null || currentUserInfo?.AccountID == "all")
            {
                rspQryHoldS = ClientService.GetInstance().GetAllHolds(currentTraderID);
            }
            else
            {
                rspQryHoldS = ClientService.GetInstance().GetHoldByUserBase(ClientService.GetInstance().CurUserBase, currentTraderID);
            }

            // The list is cleared and refilled in one lock hold, so code that takes LockObj never
            // sees it half-built.
            lock (LockObj)
            {
                Holds.Clear();
                foreach (RspQryHold rspQryHold in rspQryHoldS)
                {
                    if (rspQryHold.HoldAmount != 0)
                    {
                        if (string.IsNullOrWhiteSpace(rspQryHold.CodeName))
                        {
                            RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(rspQryHold.EntrustCode, rspQryHold.ExchangeType);
                            if (rspQryHQSnapshot != null)
                            {
                                rspQryHold.CodeName = rspQryHQSnapshot.CodeName;
                            }
                        }
                        Holds.Add(rspQryHold);
                    }
                }
            }
        }

        /// <summary>
        /// Same as GetHold for combination positions, without the name fill-in.
        /// </summary>
        private void GetCombHold()
        {
            List<RspCombHold> rspCombHoldS;
            if (currentUserInfo == null || currentUserInfo?.AccountID == "all")
            {
                rspCombHoldS = ClientService.GetInstance().GetAllCombHolds(currentTraderID);
            }
            else
            {
                rspCombHoldS = ClientService.GetInstance().GetCombHoldByUserBase(ClientService.GetInstance().CurUserBase, currentTraderID);
            }

            lock (LockObj)
            {
                CombHolds.Clear();
                foreach (RspCombHold rspCombHold in rspCombHoldS)
                {
                    if (rspCombHold.HoldAmount != 0)
                    {
                        CombHolds.Add(rspCombHold);
                    }
                }
            }
        }

        /// <summary>
        /// 委托操作
        /// </summary>
        private void EntrustAction(List<ReqEntrustField> reqs, UserBase user, bool isNeedBackHand = false)
        {
            // Sends prepared orders for user, logging an error first if user is null. When
            // BizConfig.FastClosePrompt is on, a confirmation dialog lists each order and
            // cancelling it sends nothing; if the dialog reports promptAgain false, the setting is
            // turned off for later calls. Every order is then set to price type Pt_NM, logged and
            // passed to ClientService.Entrust.
            if (user == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strNotFindAccount"), "");
            }
            #region 确定委托
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt)
            {
                StringBuilder strContent = new StringBuilder();
                string tipContent = "";
                // In reversal mode the warning text is passed to the dialog as a separate tip
                // ahead of the order list.
                if (isNeedBackHand)
                {
                    tipContent += ResourceUtility.LoadString("strQuickBackHandWaring");
                    tipContent += "      \r\n";
                }

                foreach (ReqEntrustField req in reqs)
                {
                    // RequestID is set to ReqFlag here only on the prompted path; the close orders
                    // from GetCloseReqs already carry it.
                    req.RequestID = ReqFlag;
                    //确认框显示验证
                    RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                    string kp = EntrustConverter.GetKp(req.EntrustKp);
                    string bs = EntrustConverter.GetBs(req.EntrustBs);
                    string hdg = EntrustConverter.GetHedge(req.Hedge);

                    strContent.Append(string.Format(ResourceUtility.LoadString("strQuickBackHandFmt"),
                        req.EntrustCode, bs, kp, req.EntrustAmount, req.EntrustPrice, hdg));
                    strContent.Append("        \r\n\r\n");
                }
                MTOrderConfirmDialog mTOrderConfirmDialog = new MTOrderConfirmDialog((Application.Current.FindResource("strOrderConfirmation")).ToString(), strContent.ToString(), tipContent);
                strContent.Clear();
                strContent = null;
                if (!mTOrderConfirmDialog.ShowModal())
                {
                    return;
                }
                if (!mTOrderConfirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                }
            }
            #endregion

            // Orders are sent in list order, so for a reversal every close leg is submitted before
            // the opening legs.
            foreach (ReqEntrustField req in reqs)
            {
                req.Pt = Prironor.DataModel.Common.PriceType.Pt_NM;
                NLogger.LogBusiBasic("" +
                    $"{ResourceUtility.LoadString("strOrder")},{ResourceUtility.LoadString("strContract")} {req.EntrustCode} {ResourceUtility.LoadString("strPrice")} {req.EntrustPrice} {ResourceUtility.LoadString("strNumber")} {req.EntrustAmount} {ResourceUtility.LoadString("strBuyingAndSelling")} {EntrustConverter.GetBs(req.EntrustBs)} {ResourceUtility.LoadString("strOpenClose")} {EntrustConverter.GetKp(req.EntrustKp)} {ResourceUtility.LoadString("strSpeculativeHedging")}: {EntrustConverter.GetHedge(req.Hedge)}", "");
                ClientService.GetInstance().Entrust(req, user);
            }
        }

        /// <summary>
        /// 快捷操作配置发送变化
        /// </summary>
        /// <param name="obj"></param>
        private void ClientConfigChangeNofity(object obj)
        {
            // Receives any changed config object: a BizConfig updates the fast-close button, a
            // HoldShortcutsConfig rebuilds the shortcut lists, and anything else is ignored.
            BizConfig configClient = obj as BizConfig;
            if (configClient != null)
            {
                FastCloseVisibility = configClient.SupportFastClose ? Visibility.Visible : Visibility.Collapsed;
            }

            if (obj is HoldShortcutsConfig)
            {
                SetOpenCloseOperations();
            }
        }

        /// <summary>
        /// New collections are assigned instead of editing the old ones, so the property setters
        /// raise change notifications and bound item controls pick up the new buttons.
        /// </summary>
        public void SetOpenCloseOperations()
        {
            this.OpenOperations = new ObservableCollection<HoldOperation>(ConfigManager.GetInstance().HoldShortcutsConfig.GetOperationsByOffset('1'));
            this.CloseOperations = new ObservableCollection<HoldOperation>(ConfigManager.GetInstance().HoldShortcutsConfig.GetOperationsByOffset('2'));
        }
        #endregion

        #region 回调处理

        /// <summary>
        /// 响应委托
        /// </summary>
        /// <param name="rsp"></param>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Replies whose RequestID is not ReqFlag are ignored; the result is only logged.
            if (rsp == null || rsp.RequestID != ReqFlag)
            {
                return;
            }

            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo($"[平仓成功]合约 {rsp.EntrustCode}委托号 {rsp.EntrustNo}", "");
            }
            else
            {
                NLogger.LogBusiError($"[平仓失败]合约 {rsp.EntrustCode}错误信息 {rsp.ErrorInfo}", "");
            }
        }

        /// <summary>
        /// 账户变化调回
        /// </summary>
        /// <param name="user"></param>
        public void UserChangedRecv(UserBase user)
        {
            UserChanged();
        }

        /// <summary>
        /// Reloads both lists only when something relevant changed. No current user means nothing
        /// to do. With an empty TraderID, a user equal to currentUserInfo is enough to skip; with a
        /// TraderID, both the user and the stored trader must match. Example: same user, TraderID
        /// going from empty to set, causes a reload.
        /// </summary>
        private void UserChanged()
        {
            UserBase user = ClientService.GetInstance().CurUserBase;
            if (user == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo && user.TraderID == currentTraderID)
            {
                return;
            }
            currentTraderID = user.TraderID;
            currentUserInfo = user;
            GetHold();
            GetCombHold();
        }

        /// <summary>
        /// Applies one pushed position. Records without a code, or that fail the account filter,
        /// are dropped; the rest are applied on the dispatcher thread because Holds is a bound
        /// ObservableCollection.
        /// </summary>
        public void RspQryHoldRecv(RspQryHold value)
        {
            if (value == null)
            {
                return;
            }
            if (String.IsNullOrWhiteSpace(value.EntrustCode))
            {
                return;
            }

            //切换账户，被动用户是否为当前操作员

            if (currentUserInfo == null || (string.IsNullOrWhiteSpace(currentTraderID) && currentUserInfo.AccountID != "all" && currentUserInfo.GetUserKey() != value.GetUserKey()))
            {
                return;
            }

            //切换账户或身份
            if (!string.IsNullOrWhiteSpace(currentTraderID))
            {
                if (value.TraderId != currentTraderID)
                {
                    return;
                }
                if (currentUserInfo?.AccountID != "all")
                {
                    if (currentUserInfo?.AccountID != value.FundAccount)
                    {
                        return;
                    }
                }
            }

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                {
                    lock (LockObj)
                    {
                        RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
                        // Rows are matched by GetHoldKey. An unknown key is added when its
                        // HoldAmount is non-zero; a known key keeps its existing row object, and
                        // that row is removed when its own HoldAmount is 0.
                        RspQryHold rspQryHold = Holds.FirstOrDefault(p => p.GetHoldKey() == value.GetHoldKey());
                        if (rspQryHold == null)
                        {
                            if (String.IsNullOrWhiteSpace(value.CodeName))
                            {
                                value.CodeName = rspQryHQSnapshot?.CodeName ?? String.Empty;
                            }
                            //添加项
                            if (value.HoldAmount != 0)
                            {
                                Holds.Add(value);
                            }

                        }
                        else
                        {
                            if (String.IsNullOrWhiteSpace(rspQryHold.CodeName))
                            {
                                rspQryHold.CodeName = rspQryHQSnapshot?.CodeName ?? String.Empty;
                            }
                            //修改项
                            if (rspQryHold.HoldAmount == 0)
                            {
                                Holds.Remove(rspQryHold);
                            }
                        }
                        //对象替换
                        if (SelectedHoldInfo == value)
                        {
                            SelectedHoldInfo = null;
                            if (value.HoldAmount > 0)
                            {
                                SelectedHoldInfo = value;
                            }
                        }
                    }
                }));
        }

        /// <summary>
        /// Applies one pushed combination position; error replies are logged. The lookup runs under
        /// a lock on CombHolds, while the add or remove is queued to the dispatcher and happens
        /// later, after that lock is released.
        /// </summary>
        public void RspExchCombHoldRecv(RspCombHold rsp, bool islast)
        {
            if (rsp == null)
                return;
            if (string.IsNullOrWhiteSpace(rsp.EntrustCode))
            {
                return;
            }

            if (rsp.ErrorNo == 0)
            {
                if (!string.IsNullOrEmpty(rsp.EntrustCode))
                {
                    lock (CombHolds)
                    {
                        var curCombHold = CombHolds.FirstOrDefault(p => p.GetHoldKey() == rsp.GetHoldKey());
                        if (curCombHold == null)
                        {
                            if (rsp.HoldAmount != 0)
                            {
                                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    CombHolds.Add(rsp);
                                }));
                            }
                        }
                        else
                        {
                            // As in RspQryHoldRecv, the existing row's own HoldAmount decides
                            // removal; the pushed record is not copied into it.
                            if (curCombHold.HoldAmount == 0)
                            {
                                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    CombHolds.Remove(curCombHold);
                                }));
                            }
                        }
                    }
                }
            }
            else
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("strErrorMessage"), rsp.ErrorInfo), "");
            }
        }

        /// <summary>
        /// Checks watched options against a pushed quote of their underlying. A LastPx below
        /// 0.000001 is treated as no price and skipped. A call is reported in the money when LastPx
        /// is above ExePrice, a put when it is below. Example: a call with ExePrice 3.0 and the
        /// underlying at 3.2 gives a warning; at 2.9 none.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            if (value == null || value.LastPx < 0.000001)
            {
                return;
            }

            // ConcurrentBag enumerates a snapshot, so removing items inside the loop does not
            // disturb it; every matched item is removed whether or not it was in the money, so
            // each watched option is checked against one quote.
            foreach (var item in this.SoptRealTip.Where(p => p.UnderlyingCode == value.Code))
            {
                if (item.OptionsType == 'C')
                {
                    if (value.LastPx > item.ExePrice)
                        NLogger.LogBusiWarn($"合约{item.Code},实值期权提醒，行权到期日{item.ExeEndDate}", "");
                }
                else if (item.OptionsType == 'P')
                {
                    if (value.LastPx < item.ExePrice)
                        NLogger.LogBusiWarn($"合约{item.Code},实值期权提醒，行权到期日{item.ExeEndDate}", "");
                }

                RspQryHQSnapshot dltHQ = item;
                // The checked item is taken out of the bag and its underlying unsubscribed; the
                // first character of its exchange type is passed as the market.
                if (OptionQryHoldVM.TryRemoveTip(this.SoptRealTip, dltHQ) && !string.IsNullOrWhiteSpace(dltHQ.UnderlyingCode))
                {
                    // Only these two exchange types are subscribed in CodeInfoInfoInitRecv, so
                    // only they are cancelled.
                    if (dltHQ.ExchangeType == "10" || dltHQ.ExchangeType == "20")
                    {
                        ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, dltHQ.UnderlyingCode, dltHQ.ExchangeType.First().ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Runs after code information is initialised, on the dispatcher. It fills missing names,
        /// logs warnings for option holds near or inside their exercise period or near expiry,
        /// collects buy-side options inside the exercise window into SoptRealTip and subscribes to
        /// quotes of their underlyings, so that HQSnapshotRecv can check them.
        /// </summary>
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            #region 照顾ui
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                {
                    // Iterates a copy taken with ToList rather than Holds itself.
                    foreach (RspQryHold rspQryHold in Holds.ToList())
                    {
                        RspQryHQSnapshot rspQryHQSnapshot = PublicDataService.GetInstance().GetLastHQ(rspQryHold.EntrustCode, rspQryHold.ExchangeType);

                        if (string.IsNullOrWhiteSpace(rspQryHold.CodeName))
                        {
                            rspQryHold.CodeName = rspQryHQSnapshot?.CodeName;
                        }

                        if (PublicDataService.GetInstance().GetCodeType(rspQryHold.EntrustCode, rspQryHold.ExchangeType) == BusiType.Opt)
                        {
                            string infoMsg = "持仓合约" + rspQryHold.EntrustCode;
                            if (rspQryHQSnapshot != null)
                            {
                                // TradeDate is an integer of the form yyyyMMdd; it is parsed to
                                // add seven calendar days and turned back into an integer, so
                                // month and year rollover are handled by DateTime. Comparing such
                                // integers orders dates correctly because the digits run from year
                                // to day.
                                DateTime d = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                int dt1WeekEnd = int.Parse(d.AddDays(7).ToString("yyyyMMdd")); //当前交易日的一周后的日期int类型

                                // The three cases are tried in order and at most one warning is
                                // logged per hold: exercise begins within the coming week, the
                                // trade date lies inside the exercise window, or expiry falls
                                // within the coming week. Exercise begin must lie strictly after
                                // the trade date and before dt1WeekEnd, while expiry may equal
                                // dt1WeekEnd.
                                if (PBoxContext.TradeDate < rspQryHQSnapshot.ExeBeginDate && dt1WeekEnd > rspQryHQSnapshot.ExeBeginDate)
                                {
                                    infoMsg += ",临近行权日：" + rspQryHQSnapshot.ExeBeginDate.ToString();
                                    NLogger.LogSysWarn(infoMsg, "");
                                }
                                else if (PBoxContext.TradeDate >= rspQryHQSnapshot.ExeBeginDate && PBoxContext.TradeDate <= rspQryHQSnapshot.ExeEndDate)
                                {
                                    infoMsg += ",行权截至日：" + rspQryHQSnapshot.ExeEndDate.ToString();
                                    // Only holds with EntrustBs '1' and a known underlying are
                                    // watched.
                                    if (!string.IsNullOrWhiteSpace(rspQryHQSnapshot.UnderlyingCode) && rspQryHold.EntrustBs == '1')
                                    {
                                        SoptRealTip.Add(rspQryHQSnapshot);
                                    }
                                    NLogger.LogSysWarn(infoMsg, "");
                                }
                                else if (PBoxContext.TradeDate < rspQryHQSnapshot.ExeDate && rspQryHQSnapshot.ExeDate <= dt1WeekEnd)
                                {
                                    infoMsg += ",到期日：" + rspQryHQSnapshot.ExeDate.ToString();
                                    NLogger.LogSysWarn(infoMsg, "");
                                }
                            }
                        }
                    }

                    // Subscriptions go through QuoteSubscriber, whose pushes reach HQSnapshotRecv;
                    // only exchange types "10" and "20" are subscribed.
                    foreach (RspQryHQSnapshot dltHQ in SoptRealTip.ToList())
                    {
                        if (!string.IsNullOrWhiteSpace(dltHQ.UnderlyingCode))
                        {
                            if (dltHQ.ExchangeType == "10" || dltHQ.ExchangeType == "20")
                            {
                                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, dltHQ.UnderlyingCode);
                            }
                        }
                    }
                }));
            #endregion
        }

        #endregion


        #region
        public ICommand RefreshHoldCommand
        {
            get
            {
                // Asks ClientService for positions again with QueryMode '1' and RequestNum 500;
                // Holds is not touched here.
                return new RelayCommand<object>((obj) =>
                {
                    ReqQryField reqQryField = new ReqQryField();
                    reqQryField.QueryMode = '1';
                    reqQryField.RequestNum = 500;
                    ClientService.GetInstance().QryHold(reqQryField);
                });
            }
        }
        public ICommand RefreshCombHoldCommand
        {
            get
            {
                // Sends the same default combination position query that Load sends.
                return new RelayCommand<object>((obj) =>
                {
                    //刷新
                    ReqCombHold reqCmdHold = new ReqCombHold();
                    ClientService.GetInstance().ReqQryHoldComb(reqCmdHold);
                });
            }
        }
        public ICommand HedgeSetCommd
        {
            get
            {
                // Opens the hedging setting dialog for the position passed as parameter. Positions
                // with exchange type F1 or F4, or with a product type other than '2', are refused
                // with a message box. The dialog is modal and owned by the main window, so the
                // command blocks until it closes.
                return new RelayCommand<object>((obj) =>
                {
                    RspQryHold item = obj as RspQryHold;
                    if (item == null) return;
                    if (item.ExchangeType == "F1" || item.ExchangeType == "F4")
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strHedgeNotsub"));
                        return;
                    }
                    if (item.ProductType != '2')
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strHedgeNotopt"));
                        return;
                    }
                    HedgingsettingVM vm = HedgingsettingVM.GetInstance();
                    HedgingsettingView hedgingsetting = new HedgingsettingView();
                    hedgingsetting.setInfo(item);
                    hedgingsetting.Owner = PBoxContext.MainWindow;
                    hedgingsetting.ShowDialog();
                });
            }
        }
        #endregion
    }
}
