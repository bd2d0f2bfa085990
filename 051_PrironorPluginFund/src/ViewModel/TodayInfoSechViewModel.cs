/*
 * Drives a home-page panel of today's option records for one selected fund account, with four
 * tabs: exercise assignments, covered shorts, today's orders and automatic exercises. The
 * constructor loads the tip format strings, builds the four bound collections, picks the account
 * and loads its orders. It then subscribes to three ClientService notifications and to the event
 * aggregator, and UnLoadedCommand undoes all four subscriptions. A tab change or a refresh clears
 * the lists and sends a query for the selected tab. Replies arrive in the Recv handlers, which add
 * rows on the UI dispatcher and rewrite the count tips. The exercise-assignment grid is filtered
 * through its default collection view, by a key passed to the string overload of QueryingTrades.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.ViewModelStyle;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 首页模块里今日记录
    /// </summary>
    public class TodayInfoSechViewModel : ValidationData, IHandle<UserSwitch>
    {

        #region 字段

        /// <summary>
        /// Tab index as QueryingTrades reads it: 0 exercise assignments, 1 covered shorts, 2
        /// today's orders, 3 automatic exercises.
        /// </summary>
        private int _tabSelecIndex;             //tab页选中的位置索引        
        private Visibility _exerciseVisibility;          //行权
        private Visibility _coveredShortVisibility;      //备兑
        private UserBase _userBase;                //用户

        #endregion

        #region 属性
        /// <summary>
        /// Tab页选中的位置索引
        /// </summary>
        public int TabSelecIndex
        {
            get { return _tabSelecIndex; }
            // There is no equality check, so assigning the current index again still re-runs
            // QueryingTrades(true) and clears all four lists. UpdateUserBase uses this to trigger
            // a query when it moves the tab to 2.
            set
            {
                _tabSelecIndex = value;
                NotifyPropertyChange(() => TabSelecIndex);
                QueryingTrades(true);
            }
        }
        /// <summary>
        /// 行权属性
        /// </summary>
        public Visibility ExerciseVisibility
        {
            get
            { return _exerciseVisibility; }
            set
            {
                // The guard raises a change notification only on a real change; the same pattern
                // is used for CoveredShortVisibility.
                if (_exerciseVisibility != value)
                {
                    _exerciseVisibility = value;
                    NotifyPropertyChange(() => ExerciseVisibility);
                }
            }
        }
        /// <summary>
        /// 备兑属性
        /// </summary>
        public Visibility CoveredShortVisibility
        {

            get { return _coveredShortVisibility; }
            set
            {
                if (_coveredShortVisibility != value)
                {
                    _coveredShortVisibility = value;
                    NotifyPropertyChange(() => CoveredShortVisibility);
                }
            }
        }
        /// <summary>
        /// 账户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _userBase; }
            // The handlers and GetAllEntrustList read this value at query time, so a newly
            // selected account only shows data after the next QueryingTrades call.
            set
            {
                _userBase = value;
                NotifyPropertyChange(() => BindUserBase);
            }
        }

        /// <summary>
        /// 行被分配提示
        /// </summary>
        public String RecordTipAssign
        {
            get { return _recordTipAssign; }
            set
            {
                _recordTipAssign = value;
                NotifyPropertyChange(() =>RecordTipAssign);
            }
        }
        /// <summary>
        /// Number of exercise-assignment detail rows received, excluding the per-underlying summary
        /// rows. It is reset on each tab-0 query and shown through RecordTipAssign.
        /// </summary>
        private int _recvCount;
        /// <summary>
        /// The four format strings below are loaded once in the constructor, and each takes the
        /// record count as its only argument.
        /// </summary>
        private string _resRecordTipAssign;
        private string _resRecordTipCoveredShort;
        private string _resEntrustShort;
        private string _resExerciseShort;
        private String _recordTipAssign;
        private ICollectionView _exerciseAssignViewSource;
        /// <summary>
        /// 行权分配绑定字段
        /// </summary>
        public ICollectionView ExerciseAssignViewSource
        {
            get { return _exerciseAssignViewSource; }
            // The setter raises no change notification, so bindings only see the view that exists
            // when they bind. The constructor sets it once from the list's default view.
            set
            {
                _exerciseAssignViewSource = value;
            }
        }

        private ObservableCollection<RspQryExerciseAssignField> _exerciseAssignList;
        /// <summary>
        /// 行权分配绑定队列
        /// </summary>
        public ObservableCollection<RspQryExerciseAssignField> ExerciseAssignList
        {
            get { return _exerciseAssignList; }
            set
            {
                // No notification here either; the instance created in the constructor is cleared
                // and refilled in place, and never replaced.
                _exerciseAssignList = value;
            }
        }

        private String _recordTipCoveredShort;
        /// <summary>
        /// 备兑记录字段绑定提示
        /// </summary>
        public String RecordTipCoveredShort
        {
            get { return _recordTipCoveredShort; }
            set
            {
                _recordTipCoveredShort = value;
                NotifyPropertyChange(() =>RecordTipCoveredShort);
            }
        }

        private String _entrustShort;
        /// <summary>
        /// 当日委托统计
        /// </summary>
        public String EntrustShort
        {
            get { return _entrustShort; }
            set
            {
                _entrustShort = value;
                NotifyPropertyChange(() => EntrustShort);
            }
        }
        private String _exerciseShort;
        /// <summary>
        /// 自动行权统计
        /// </summary>
        public String ExerciseShort
        {
            get { return _exerciseShort; }
            set
            {
                _exerciseShort = value;
                NotifyPropertyChange(() => ExerciseShort);
            }
        }

        private ICollectionView _coveredShortViewSource;
        /// <summary>
        /// 目前备兑绑定库存
        /// </summary>
        public ICollectionView CoveredShortViewSource
        {
            get { return _coveredShortViewSource; }
            set
            {
                _coveredShortViewSource = value;
            }
        }

        private ObservableCollection<RspQryCoveredShortField> _coveredShortList;
        /// <summary>
        /// 目前备兑绑定队列
        /// </summary>
        public ObservableCollection<RspQryCoveredShortField> CoveredShortList
        {
            get { return _coveredShortList; }
            set
            {
                _coveredShortList = value;
            }
        }

        private ObservableCollection<RspQryOrder> _allEntrustList;
        /// <summary>
        /// 所有委托信息
        /// </summary>
        public ObservableCollection<RspQryOrder> allEntrustList
        {
            get { return _allEntrustList; }
            set
            {
                _allEntrustList = value;
            }
        }

        /// <summary>
        /// Automatic-exercise rows; SpeedExerciseFieldRecv inserts at index 0, so the newest row is
        /// listed first.
        /// </summary>
        private ObservableCollection<RspExpireSerialQry> _insertList;
        /// <summary>
        /// 自动行权绑定队列
        /// </summary>
        public ObservableCollection<RspExpireSerialQry> InsertList
        {
            get { return _insertList; }
            set
            {
                _insertList = value;
            }
        }

        private ObservableCollection<UserBase> _bindUserBases;
        /// <summary>
        /// 绑定账户
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set
            {
                _bindUserBases = value;
                // This one does notify, but TraderInfoSelectionInfo_Selected refills the existing
                // instance rather than assigning a new one.
                NotifyPropertyChange(() => BindUserBases);
            }
        }

        #endregion
      

        /// <summary>
        /// 构造函数
        /// </summary>
        public TodayInfoSechViewModel()
        {
            // The format strings must be loaded before the tips are formatted further down in the
            // constructor.
            _resRecordTipAssign = ResourceUtility.LoadString("fundStr116");                //完成行权记录  {0} 条
            _resRecordTipCoveredShort = ResourceUtility.LoadString("fundStr150");          //备兑统计    条
            _resEntrustShort = ResourceUtility.LoadString("fundStr151");              // "委托统计 {0} 条";
            _resExerciseShort = ResourceUtility.LoadString("fundStr152");            //"自动行权统计 {0} 条";
            _queryTip = string.Empty;

            //初始化行权分配队列事件
            ExerciseAssignList = new ObservableCollection<RspQryExerciseAssignField>();
            // GetDefaultView returns the shared default view of this collection, so the filter set
            // on it applies to every control bound to ExerciseAssignList through its default view.
            ExerciseAssignViewSource = CollectionViewSource.GetDefaultView(ExerciseAssignList);
            //初始化目前备兑
            CoveredShortList = new ObservableCollection<RspQryCoveredShortField>();
            CoveredShortViewSource = CollectionViewSource.GetDefaultView(CoveredShortList);
            //初始化今日委托
            allEntrustList = new ObservableCollection<RspQryOrder>();
            //初始化自动行权
            InsertList = new ObservableCollection<RspExpireSerialQry>();

            // A snapshot of the users at construction time; later changes to the service's user
            // set reach this list only through TraderInfoSelectionInfo_Selected.
            BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());

            //选中
            var currentuser = ClientService.GetInstance().CurUserBase;
            // The selection prefers the account that matches the current user, and falls back to
            // the first account. With an empty list, BindUserBase stays null and every later query
            // returns early.
            if (currentuser != null)
            {
                var hasCur = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (hasCur != null)
                {
                    BindUserBase = hasCur;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }

            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }

            //更新首页表格提示
            RecordTipAssign = string.Format(_resRecordTipAssign, ExerciseAssignList.Count);
            // Both lists are still empty here, so both tips start with a count of 0.
            RecordTipCoveredShort = string.Format(_resRecordTipCoveredShort, CoveredShortList.Count);
            //获得今日委托
            if (BindUserBase != null)
            {
                // Only today's orders are loaded eagerly; EntrustShort is not set until a tab-2
                // query runs.
                GetAllEntrustList(BindUserBase);
            }

            //H股自动行权
            ClientService.GetInstance().SpeedExerciseFieldNotify += SpeedExerciseFieldRecv;
            //行权分配
            ClientService.GetInstance().RspQryExerciseAssignFieldNotify += RspQryExerciseAssignFieldRecv;
            //备兑记录字段主动查询
            ClientService.GetInstance().RspQryCoveredShortFieldNotify += RspQryCoveredShortFieldRecv;
            //默认提示筛选
            QueryingTrades("SellShow");

            //资金账户
            UpdateUserBase();

            // The three ClientService handlers and this aggregator subscription stay active until
            // UnLoadedCommand removes them. Before this, UpdateUserBase may already have moved the
            // tab to 2 for a non-Secondary account and started a query.
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Replaces the account list with the fund accounts of the chosen trader and selects the
        /// first one; a null trader changes nothing.
        /// </summary>
        private void TraderInfoSelectionInfo_Selected(TraderInfo c)
        {
            if (c == null)
            {
                return;
            }
            var list = ClientService.GetInstance().GetFundAccountsByTraderID(c.TraderID);

            // Clearing and refilling the same collection keeps existing bindings attached to it.
            BindUserBases.Clear();

            foreach(var user in list)
            {
                BindUserBases.Add(user);
            }

            // This selects an account without querying for it; an empty result leaves BindUserBase
            // null.
            BindUserBase = BindUserBases.FirstOrDefault();
        }


        /// <summary>
        /// 获得今日委托
        /// </summary>
        /// <param name="acount"></param>
        private void GetAllEntrustList(UserBase  acount)
        {
            // acount must be non-null because TraderID is read from it directly; both callers
            // check BindUserBase first.
            var entrustList = new List<RspQryOrder>();
            var traderID = acount.TraderID;

            // The source is chosen by the service's current user, not by acount. With no current
            // user or the admin default user, all of the trader's orders are fetched; otherwise
            // only the current user's orders are.
            if (ClientService.GetInstance().CurUserBase == null || ClientService.GetInstance().CurUserBase?.AccountID == "AdminDefaultUser")
            {
                entrustList = ClientService.GetInstance().GetAllOrders(traderID);
            }
            else
            {
                entrustList = ClientService.GetInstance().GetOrderByUserBase(ClientService.GetInstance().CurUserBase, traderID);
            }

            //公共行情服务  获取所有今日委托
            allEntrustList.Clear();
            foreach (var item in entrustList)
            {
                // The admin default account keeps every fetched order. Any other account keeps
                // only orders whose user key matches its own.
                if (acount?.AccountID == "AdminDefaultUser")
                {
                    allEntrustList.Add(item);
                }
                else if (RspQryOrderEx.GetUserKey(item) == UserBaseEx.GetUserKey(acount))
                {
                    allEntrustList.Add(item);
                }
            }
            
        }
        /// <summary>
        /// H股自动行权
        /// </summary>
        /// <param name="value"></param>
        public void SpeedExerciseFieldRecv(RspExpireSerialQry value, bool isPush, bool isEnd)
        {
            // Invoke blocks the notifying thread until the work has run on the UI thread at
            // Background priority. Because of this, InsertList is only touched on the dispatcher.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new System.Threading.ThreadStart(() =>
                {
                    // Rows without an exercise order system ID are dropped before anything else,
                    // including the holdings refresh.
                    if (value == null || value.ExerciseOrderSysID == null)
                    {
                        return;
                    }
                    // A pushed row, as opposed to a query reply, also asks the service for fresh
                    // holdings of the bound account.
                    if (isPush)
                    {
                        ReqQryField req = new ReqQryField();
                        ClientService.GetInstance().QryHold(req, BindUserBase);
                    }

                    // Only a blank name is filled in, from the latest quote's CodeName; a name
                    // already supplied is kept.
                    if (string.IsNullOrWhiteSpace(value.InstrumentName))
                    {
                        if (value.InstrumentID.Contains("&"))
                        {
                            var instituonName = "";
                            var sp = value.InstrumentID.Split('&');
                            // For a combined ID such as "A&B", the result is "nameA&nameB", and
                            // only when both quotes are found. If either is missing, the name
                            // stays empty.
                            if(sp.Count()== 2)
                            {
                                var row1 = PublicDataService.GetInstance().GetLastHQ(sp[0].ToString(),"");
                                var row2 = PublicDataService.GetInstance().GetLastHQ(sp[1].ToString(),"");
                                if (row1 != null && row2 != null)
                                {
                                    instituonName = row1.CodeName + "&" + row2.CodeName;
                                }
                            }
                            else
                            {
                                // With more than two parts, only the first part is looked up. The
                                // exchange is passed as an empty string for combined IDs.
                                var row1 = PublicDataService.GetInstance().GetLastHQ(sp[0].ToString(),"");
                                if(row1 != null)
                                {
                                    instituonName = row1.CodeName;
                                }
                            }
                            
                            value.InstrumentName = instituonName;
                        }
                        else
                        {
                            var row = PublicDataService.GetInstance().GetLastHQ(value.InstrumentID, value.ExchangeID);
                            // If no quote is found for the code and exchange, the name becomes an
                            // empty string rather than null.
                            value.InstrumentName = row?.CodeName ?? "";
                        }
                        
                    }

                    // Inserting at the top keeps the newest row first, and the tip counts every
                    // row received since the list was last cleared.
                    InsertList.Insert(0, value);
                    //更新首页表格提示
                    ExerciseShort = string.Format(_resExerciseShort, InsertList.Count);
                }));
        }
        #region 初始化
        #region 刷新
        /// <summary>
        /// 刷新命令
        /// </summary>
        public ICommand SechBtnCommand
        {
            // Refresh passes clearList false, so lists of other tabs are kept; the selected tab's
            // branch still clears its own list.
            get { return new RelayCommand(NewQueryingTrades); }
        }
        /// <summary>
        /// 资金账号改变  
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get { return new RelayCommand(() =>
                {
                    // Visibility is updated before the query, so a switch to a non-Secondary
                    // account can move the tab to 2, which queries through the setter. A second
                    // query then follows here.
                    UpdateUserBase();
                    QueryingTrades(true);
                }); }
        }
        /// <summary>
        /// 界面释放
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                // Removes the same three handlers and the aggregator subscription that the
                // constructor added, so the service no longer calls into this instance.
                return new RelayCommand(() =>
                {
                    //H股自动行权
                    ClientService.GetInstance().SpeedExerciseFieldNotify -= SpeedExerciseFieldRecv;
                    //行权分配
                    ClientService.GetInstance().RspQryExerciseAssignFieldNotify -= RspQryExerciseAssignFieldRecv;
                    //备兑记录字段主动查询
                    ClientService.GetInstance().RspQryCoveredShortFieldNotify -= RspQryCoveredShortFieldRecv;

                    UcfContext.EventAggregator.Unsubscribe(this);
                });
            }
        }

       
        #region 数据查询

        /// <summary>
        /// 资金账户变化
        /// </summary>
        private void UpdateUserBase()
        {


            // Exercise and covered-short tabs apply only to Secondary accounts. For any other
            // account, or none, both are collapsed.
            if (BindUserBase == null || BindUserBase.BusiType != BusiType.Secondary)
            {
                ExerciseVisibility = Visibility.Collapsed;
                CoveredShortVisibility = Visibility.Collapsed;

                // Moving off a hidden tab goes to the orders tab. Assigning TabSelecIndex starts a
                // cleared query through its setter.
                if (TabSelecIndex < 2)
                {
                    TabSelecIndex = 2;
                }
               
                return;
            }
            else
            {
                if (BindUserBase.BusiType == BusiType.Secondary)
                {
                    ExerciseVisibility = Visibility.Visible;
                    CoveredShortVisibility = Visibility.Visible;
                }


            }
        }
        /// <summary>
        /// Refreshed with a time-derived value on every QueryingTrades(bool) call.
        /// </summary>
        private int _queryStatus;           //查询状态
        /// <summary>
        /// 查询内容
        /// </summary>
        /// <param name="clearList"></param>
        private void QueryingTrades(bool clearList)
        {
            // Without a bound account, nothing is cleared or requested.
            if (BindUserBase == null)
            {
                return;
            }
            _queryStatus = GetQueryHashCode();     //每次进行查询时变化查询状态
            // With clearList true, all four lists are emptied, not only the selected tab's list.
            if (clearList)
            {
                ExerciseAssignList.Clear();   //行权分配字段
                CoveredShortList.Clear();     //备兑记录
                allEntrustList.Clear();       //当日委托记录
                InsertList.Clear();            //自动行权
            }
            // reqRet stays -1 for tab 0 or 1 on a non-Secondary account and for any index outside
            // 0 to 3, so those cases log the warning below.
            int reqRet = -1;
            if (TabSelecIndex == 0)
            {
                // The counter restarts here because RspQryExerciseAssignFieldRecv rebuilds the
                // list from the replies to this request.
                _recvCount = 0;
                ExerciseAssignList.Clear();
                //行权分配字段
                if (BindUserBase.BusiType == BusiType.Secondary)
                {
                    ReqQryExerciseAssignField req = new ReqQryExerciseAssignField();
                    reqRet = ClientService.GetInstance().ReqQryExerciseAssign(req, BindUserBase, null);
                }
            }
            else if (1 == TabSelecIndex)
            {

                CoveredShortList.Clear();
                //查询备兑记录
                if (BindUserBase.BusiType == BusiType.Secondary)
                {
                    ReqQryCoveredShortField req = new ReqQryCoveredShortField();
                    reqRet = ClientService.GetInstance().ReqQryCoveredShort(req, BindUserBase, null);
                }
            }
            else if (2 == TabSelecIndex)
            {
                //当日委托
                allEntrustList.Clear();
                GetAllEntrustList(BindUserBase);
                // Orders are read synchronously from the service, so the count can be formatted at
                // once and the request always counts as sent.
                reqRet = 0;
                EntrustShort = string.Format(_resEntrustShort, allEntrustList.Count);
            }
            else if (3 == TabSelecIndex)
            {
                //自动行权
                InsertList.Clear();
                ReqExpireSerialQry req = new ReqExpireSerialQry();
                // Asks for at most 1000 automatic-exercise rows; the replies arrive through
                // SpeedExerciseFieldRecv.
                req.RequestNum = 1000;
                reqRet = ClientService.GetInstance().QryExercise(req, BindUserBase);
            }

            // Only a -1 return is treated as a failed send; the service's other return values are
            // not checked here.
            if (reqRet == -1)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString("fundStr84"), "");
            }
        }

        private int GetQueryHashCode()
        {
            // The value comes from the current clock, so two calls within the same clock tick
            // return the same number.
            return DateTime.Now.GetHashCode();
        }

        #endregion


        #region 查询

        /// <summary>
        /// 行权按钮筛选
        /// </summary>
        public ICommand ShowExeAssignCommand
        {
            // The command parameter string is passed unchanged as the filter key to
            // QueryingTrades(string).
            get { return new RelayCommand<String>(NewShowCommand); }
        }


        /// <summary>
        /// Holds the last filter key; the constructor starts it empty and then sets it to
        /// "SellShow".
        /// </summary>
        private string _queryTip;            //筛选类型

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="show"></param>
        private void QueryingTrades(String show)
        {
            _queryTip = show;
            try
            {
                // "SellShow" hides the summary rows, whose InstrumentID is the fundStr117 resource
                // string. "BuyShow" shows only those summary rows.
                if (show == "SellShow")     //只展示卖
                {
                    ExerciseAssignViewSource.Filter =
                        obj => (obj as RspQryExerciseAssignField)?.InstrumentID != ResourceUtility.LoadString("fundStr117");
                }
                else if (show == "BuyShow") //只展示买
                {
                    ExerciseAssignViewSource.Filter =
                        obj => (obj as RspQryExerciseAssignField)?.InstrumentID == ResourceUtility.LoadString("fundStr117");
                }
                else    //查询所有
                {
                    // Any other key shows every row of the expected type.
                    ExerciseAssignViewSource.Filter = obj => obj is RspQryExerciseAssignField;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, ResourceUtility.LoadString("fundStr85"));
            }
        }

        #endregion


        #region 查询行权分配返回（RspOptionsSellAssign）

        /// <summary>
        /// 查询行权分配返回（查询现货期权卖出分配）
        /// </summary>
        /// <param name="value"></param>
        public void RspQryExerciseAssignFieldRecv(RspQryExerciseAssignField value)
        {
            // Null replies and error replies are dropped, and replies missing an exchange or
            // underlying are logged and skipped before any row is added.
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("fundStr86"), ResourceUtility.LoadString("fundStr116"), value.ErrorNo, value.ErrorInfo), "");
                return;
            }
            //无效的记录丢弃
            if (string.IsNullOrWhiteSpace(value.ExchangeID) || string.IsNullOrWhiteSpace(value.UnderlyingInstrID))
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("fundStr87"), ResourceUtility.LoadString("fundStr116"), ResourceUtility.LoadString("fundStr51")), "");    //查询{0}无效记录丢弃{1}
                return;
            }

            // A detail row is identified by exchange, underlying, instrument, options type and
            // position type, and a repeated key adds no second detail row.
            var item = ExerciseAssignList.FirstOrDefault(p => p.ExchangeID == value.ExchangeID
                && p.UnderlyingInstrID == value.UnderlyingInstrID
                && p.InstrumentID == value.InstrumentID
                && p.OptionsType == value.OptionsType
                && p.PositionType == value.PositionType);
            //非空
            if (item == null)
            {
                // Invoke is synchronous, so the summary lookup below already sees this row. Rows
                // whose instrument is the summary ID are added without raising _recvCount.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                   
                    ExerciseAssignList.Add(value);
                    if (value.InstrumentID != ResourceUtility.LoadString("fundStr117"))
                    {
                        _recvCount += 1;
                    }

                }));
            }
            //记录会员总0,0记录
            var item0 = ExerciseAssignList.FirstOrDefault(p => p.ExchangeID == value.ExchangeID
                && p.UnderlyingInstrID == value.UnderlyingInstrID
                && p.InstrumentID == ResourceUtility.LoadString("fundStr117")
                && p.OptionsType == '!'
                && p.PositionType == '!');
            if (item0 == null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    RspQryExerciseAssignField item1 = new RspQryExerciseAssignField();
                    item1.AccountID = value.AccountID;
                    item1.ExchangeID = value.ExchangeID;
                    item1.UnderlyingInstrID = value.UnderlyingInstrID;
                    item1.InstrumentID = ResourceUtility.LoadString("fundStr117");
                    item1.OptionsType = '!';
                    item1.PositionType = '!';
                    item1.ExercisePrice = 0;
                    item1.ExerciseVolume = 0;
                    item1.DeliveryVolume = value.DeliveryVolume;
                    item1.ExerciseFrozenBalance = 0;
                    item1.SettlementBalance = 0;
                    ExerciseAssignList.Add(item1);

                }));
            }
            else
            {
                // Example: replies for the same underlying with DeliveryVolume 100 and 50 create
                // the summary with 100 and then raise it to 150. _recvCount ends at 2 because
                // neither reply is a summary row.
                item0.DeliveryVolume += value.DeliveryVolume;  //累加分配量
            }

            // The tip shows _recvCount, which leaves out summary rows, rather than the list's
            // Count.
            RecordTipAssign = string.Format(_resRecordTipAssign, _recvCount);
        }

        #endregion

        #region 查询备兑记录返回（RspQryCoveredField）

        /// <summary>
        /// 查询备兑记录返回
        /// </summary>
        /// <param name="value"></param>
        public void RspQryCoveredShortFieldRecv(RspQryCoveredShortField value)
        {
            // Same rejection steps as for exercise assignments, with the covered-short resource
            // name in the log text.
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("fundStr86"), ResourceUtility.LoadString("fundStr150"), value.ErrorNo, value.ErrorInfo), "");
                return;
            }
            //无效的记录丢弃
            if (string.IsNullOrWhiteSpace(value.ExchangeID) || string.IsNullOrWhiteSpace(value.UnderlyingInstrID))
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("fundStr87"), ResourceUtility.LoadString("fundStr150"), ResourceUtility.LoadString("fundStr51")), "");    //查询{0}无效记录丢弃{1}
                return;
            }
            // One row per account, exchange and underlying; a repeated key adds nothing, and the
            // existing row keeps its old values.
            var item = CoveredShortList.FirstOrDefault(p => p.AccountID == value.AccountID
                && p.ExchangeID == value.ExchangeID
                && p.UnderlyingInstrID == value.UnderlyingInstrID);
            //非空
            if (item == null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() => CoveredShortList.Add(value)));
            }

            // Because the add above runs synchronously, the count already includes a newly added
            // row.
            RecordTipCoveredShort = string.Format(_resRecordTipCoveredShort, CoveredShortList.Count);
        }

        #endregion


        #region 订阅事件

        /// <summary>
        /// BeginInvoke queues the work without blocking the publisher. With no current user, or
        /// a switch to an account outside the list, the selection is left unchanged.
        /// </summary>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
             {
                 var curuser = ClientService.GetInstance().CurUserBase;
                 // No current user or an unchanged account returns early. Setting BindUserBase
                 // does not run a query by itself.
                 if (curuser == null || BindUserBase?.AccountID == curuser.AccountID)
                 {
                     return;
                 }

                 var hasCur = BindUserBases.FirstOrDefault(p => p.AccountID == curuser.AccountID);
                 if(hasCur != null)
                 {
                     BindUserBase = hasCur;
                 }
                
             }));
        }


        #endregion

        /// <summary>
        /// Command target that passes the filter key on to the string overload.
        /// </summary>
        void NewShowCommand(String updateStr)
        {
            QueryingTrades(updateStr);
        }

        /// <summary>
        /// Refresh target: queries the selected tab without clearing the other tabs' lists.
        /// </summary>
        void NewQueryingTrades()
        {
            QueryingTrades(false);
        }

        #endregion
        #endregion
    }
}
