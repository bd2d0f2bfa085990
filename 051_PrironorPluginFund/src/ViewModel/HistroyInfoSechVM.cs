/*
 * Backs a WPF view that queries historical orders, trades, fund transfers, deliveries and daily
 * futures journal entries for one selected fund account within a date range. The constructor
 * builds each observable list with its default collection view, picks the initial account, sets a
 * 30-day window, and hooks this instance to the client service's response events and the event
 * aggregator. A query command converts both dates to yyyyMMdd integers, stamps a fresh request id
 * and sends the one request that matches the selected tab. Each response handler takes one record,
 * drops it if its request id differs from the last one sent, and adds or merges it on the UI
 * dispatcher. Trade records are also folded into three running summary lists.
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
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Fund.DataModel;


namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 历史信息查询
    /// 这里包括了 历史委托查询 历史成交查询 历史委托和历史成交都支持分单和汇总两种社查询 
    /// </summary>
    public class HistroyInfoSechVM : ValidationData, IHandle<UserSwitch>
    {
        /// <summary>
        /// Index of the tab shown in the view. SechQry maps 0 to orders, 1 to trades, 2 to fund
        /// transfers, 3 to deliveries and 4 to the daily futures journal. Any other value sends no
        /// request.
        /// </summary>
        private int _tabSelecIndex;//内面Tab选择索引
        ///////////////////////////////////////////////////
        //查询开始结束时间
        private DateTime _beginDateTime;//开始时间
       
        private DateTime _endDateTime;//结束时间
        private string _nameAcc;
        //资金账户列表
        private ObservableCollection<UserBase> _bindUserBases;
        /// <summary>
        /// Account that every query is sent for. SechQry returns without sending anything when this
        /// is null.
        /// </summary>
        private UserBase _bindUserBase;//绑定的资金账户

        /// <summary>
        /// Id of the most recent request. Each response handler discards records that carry any
        /// other id, so replies to an older query cannot land in the lists after a new query
        /// starts.
        /// </summary>
        private int _requestId;
        /// <summary>
        /// Start and end of the last queried range as yyyyMMdd integers. SechQry computes them and
        /// the filter methods read them; both stay 0 until the first query.
        /// </summary>
        private int _dwBegin;
        private int _dwEnd;

        #region 内部通知
        public int TabSelecIndex
        {
            get { return _tabSelecIndex; }
            set
            {
                _tabSelecIndex = value;
                NotifyPropertyChange("TabSelecIndex");
            }
        }

        /// <summary>
        /// Set to 30 days before now in the constructor. A begin later than EndDateTime makes
        /// SechQry show an error message and send nothing.
        /// </summary>
        public DateTime BeginDateTime
        {
            get { return _beginDateTime; }

            set
            {
                _beginDateTime = value;
                NotifyPropertyChange("BeginDateTime");
            }
        }


        
        public DateTime EndDateTime
        {
            get { return _endDateTime; }

            set { _endDateTime = value;

            NotifyPropertyChange("EndDateTime");
            }

        }


        /// <summary>
        /// The setter only raises the notification and sends no query. Reloading for a newly chosen
        /// account goes through SwitchFundAccountCommand.
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                _bindUserBase = value;
                NotifyPropertyChange("BindUserBase");
            }
        }




        #region 历史交割查询
        /// <summary>
        /// Default view of HisDeliverList. Unlike the four detail views, it gets no type filter in
        /// the constructor.
        /// </summary>
        public ICollectionView HisDeliverViewSource { get; set; }
        public ObservableCollection<RspHisDeliver> HisDeliverList { get; set; }


        #endregion


        #region 历史委托查询
        public ICollectionView HisOrderViewSource { get; set; }

        /// <summary>
        /// Each RspHisOrder is wrapped in a HisOrderInfo before it is added, so the view shows
        /// HisOrderInfo items.
        /// </summary>
        public ObservableCollection<HisOrderInfo> HisOrderList { get; set; }

        #endregion

        #region 历史成交查询

        public ICollectionView HisTradeViewSource { get; set; }

        public ObservableCollection<RspHisTrade> HisTradeList { get; set; }


        #endregion

        #region 期货日流水查询


        public ICollectionView HisFutuJourViewSource { get; set; }

        public ObservableCollection<RspFutuHisjourQry> FutuHisjourList { get; set; }


        #endregion

        #region 历史成交分单合并统计

        /// <summary>
        /// Trades merged per ExchangeType, Code, EntrustBs, FuturesDirection and HedgeType, each
        /// row holding a volume-weighted average price and a summed amount.
        /// </summary>
        public ObservableCollection<RspHisTrade> HisTradeContractCollList { get; set; }
        public ICollectionView HisTradeContractCollViewSource { get; set; }

        /// <summary>
        /// Trades merged per the same keys plus BusinessPrice, so only the amounts are summed.
        /// </summary>
        public ObservableCollection<RspHisTrade> HisTradeFillPriceCollList { get; set; }
        public ICollectionView HisTradeFillPriceCollViewSource { get; set; }


        /// <summary>
        /// Holds RspHisTrade rows merged per ExchangeType, EntrustBs, EntrustNo and InitDate with a
        /// weighted average price. RspHisTradeReceive fills it.
        /// </summary>
        public ObservableCollection<RspHisTrade> HisOrderCollList { get; set; }
        public ICollectionView HisOrderCollViewSource { get; set; }


        #endregion

        #region 历史出入金查询

        public ICollectionView HisBankTranViewSource { get; set; }

        public ObservableCollection<RspHisTransfer> HisBankTranList { get; set; }


        #endregion

        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return _bindUserBases;
            }
            set
            {
                _bindUserBases = value;
                NotifyPropertyChange("BindUserBases");
            }
        }


        #region 命令


        #region UnLoadedCommand

        /// <summary>
        /// UnLoadedCommand
        /// </summary>
        public ICommand UnLoadedCommand
        {
            // A new RelayCommand is built on every get, and each one runs the same method.
            get { return new RelayCommand(UnLoadedCommandExecute); }
        }
        #endregion

        #region 查询按键

        /// <summary>
        /// 查询按键
        /// </summary>
        public ICommand SechBtnCommand
        {
            // Runs SechQry without the force flag, so only the lists belonging to the selected tab
            // are cleared.
            get { return new RelayCommand(AccountSechBtnCommandExecute); }
        }
        #endregion

        #region 当前资金账户改变

        /// <summary>
        /// 当前资金账户改变
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            // Runs SechQry with the force flag, which clears every list before the selected tab is
            // queried. This keeps rows from the previous account off the other tabs.
            get { return new RelayCommand(SwitchFundAccountCommandExecute); }
        }

        #endregion





        #endregion


        /// <summary>
        /// 构造函数
        /// </summary>
        public HistroyInfoSechVM()
        {
            


            // 历史成交7
            this.HisTradeList = new ObservableCollection<RspHisTrade>();
            // The default view wraps the same list. Its filter only type-checks items, so it hides
            // nothing the typed list holds apart from nulls.
            this.HisTradeViewSource = CollectionViewSource.GetDefaultView(this.HisTradeList);
            this.HisTradeViewSource.Filter = p => p is RspHisTrade;

            // 内存汇总
            this.HisTradeContractCollList = new ObservableCollection<RspHisTrade>();
            this.HisTradeContractCollViewSource = CollectionViewSource.GetDefaultView(this.HisTradeContractCollList);
            this.HisTradeFillPriceCollList = new ObservableCollection<RspHisTrade>();
            this.HisTradeFillPriceCollViewSource = CollectionViewSource.GetDefaultView(this.HisTradeFillPriceCollList);
            this.HisOrderCollList = new ObservableCollection<RspHisTrade>();
            this.HisOrderCollViewSource = CollectionViewSource.GetDefaultView(this.HisOrderCollList);
            // 历史委托5
            this.HisOrderList = new ObservableCollection<HisOrderInfo>();
            this.HisOrderViewSource = CollectionViewSource.GetDefaultView(this.HisOrderList);
            this.HisOrderViewSource.Filter = p => p is HisOrderInfo;

            //历史出入金2
            this.HisBankTranList = new ObservableCollection<RspHisTransfer>();
            this.HisBankTranViewSource = CollectionViewSource.GetDefaultView(this.HisBankTranList);
            this.HisBankTranViewSource.Filter = p => p is RspHisTransfer;

            //历史日流水查询4
            this.FutuHisjourList = new ObservableCollection<RspFutuHisjourQry>();
            this.HisFutuJourViewSource = CollectionViewSource.GetDefaultView(this.FutuHisjourList);
            this.HisFutuJourViewSource.Filter = p => p is RspFutuHisjourQry;

            //历史交割查询 3
            this.HisDeliverList = new ObservableCollection<RspHisDeliver>();
            this.HisDeliverViewSource = CollectionViewSource.GetDefaultView(this.HisDeliverList);

            // Fills the account list with every user the client service returns. It then prefers
            // the service's current user by AccountID, falling back to the first account, or to
            // null when the list is empty.
            this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());

            var currentuser = ClientService.GetInstance().CurUserBase;

            if (currentuser != null)
            {
                var next = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (next!=null)
                {
                    BindUserBase = next;
                }
                else
                {
                    BindUserBase =BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }

          


            // Default window is the last 30 days, ending now.
            var now = DateTime.Now;
            this.BeginDateTime = now.AddDays(-30);
            this.EndDateTime = now;

           

            // Removing each handler before adding it means this instance is attached once per
            // event, even when the removal finds nothing to remove.
            ClientService.GetInstance().QryFutuHisjourNotify -= this.QryFutuHisjourRecv;
            ClientService.GetInstance().RspHisOrderNotify -= this.RspHisOrderReceive;
            ClientService.GetInstance().RspHisTradeNotify -= this.RspHisTradeReceive;
            ClientService.GetInstance().RspHisTransferNotify -= this.RspHisTransferReceive;
            ClientService.GetInstance().RspHisDeliverNotify -= this.RspHisDeliverRecv;


            // Responses for all five query kinds reach the handlers below through these events,
            // whichever tab is selected.
            ClientService.GetInstance().QryFutuHisjourNotify += this.QryFutuHisjourRecv;
            ClientService.GetInstance().RspHisOrderNotify += this.RspHisOrderReceive;
            ClientService.GetInstance().RspHisTradeNotify += this.RspHisTradeReceive;
            ClientService.GetInstance().RspHisTransferNotify += this.RspHisTransferReceive;
            ClientService.GetInstance().RspHisDeliverNotify += this.RspHisDeliverRecv;


            // Registers for the UserSwitch messages handled in MsgHandle. UnLoadedCommandExecute
            // reverses this.
            UcfContext.EventAggregator.Subscribe(this);
        }


        #endregion

        /// <summary>
        /// Replaces the account list with the fund accounts of the given trader and selects the
        /// first one, or null if the trader has none. A null trader leaves everything unchanged.
        /// The list is cleared and refilled in place, so bindings to the same collection see the
        /// change.
        /// </summary>
        private void HandlerTraderInfoChange(TraderInfo c)
        {
            if (c == null)
            {
                return;
            }
            List<UserBase> userbases = ClientService.GetInstance().GetFundAccountsByTraderID(c.TraderID);
            BindUserBases.Clear();
            foreach (UserBase userbase in userbases)
            {
                BindUserBases.Add(userbase);
            }
            BindUserBase = BindUserBases.FirstOrDefault();
        }


        #region Implementation of CommandHandler


        #region 卸载加载
        /// <summary>
        /// 卸载
        /// </summary>
        private void UnLoadedCommandExecute()
        {
            //注销
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #endregion



        #region 查询

        /// <summary>
        /// 查询
        /// </summary>
        private void AccountSechBtnCommandExecute()
        {
            
            SechQry(false);


        }

        #endregion

        #region 当前资金账户改变(不用点查询)

        /// <summary>
        /// 当前资金账户改变(不用点查询)
        /// </summary>
        private void SwitchFundAccountCommandExecute()
        {
            SechQry(true);
        }

        #endregion



        #endregion

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="isForceQuery"></param>
        private void SechQry(bool isForceQuery)
        {
            // Checked before anything else, so an invalid range neither changes the request id nor
            // clears a list.
            if (BeginDateTime > EndDateTime)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("IDS_Message_BeginDateError"));
                return;
            }
            if (BindUserBase == null)
            {
                return;
            }
            // A new id is taken before clearing and sending, so from here on any responses still
            // arriving for the previous query are ignored.
            _requestId = GetRequestId();

            // Force mode clears all eight lists, including the summaries and the tabs that are not
            // being queried.
            if (isForceQuery)
            {
                this.HisOrderList.Clear();
                this.HisTradeList.Clear();
                this.HisTradeContractCollList.Clear();
                this.HisTradeFillPriceCollList.Clear();
                this.HisOrderCollList.Clear();
                this.HisBankTranList.Clear();
                this.HisDeliverList.Clear();
                this.FutuHisjourList.Clear();
            }


            // Packs each date as a yyyyMMdd integer; for example, month 3 and day 7 add 300 + 7 to
            // the year times 10000. Time of day is dropped, so both ends of the range are whole
            // days.
            _dwBegin = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
            _dwEnd = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;

            //请求查询
            int ret = -1;
            // Each branch clears only the list for its own tab. The order and journal requests
            // also set RequestNum to 1000.
            if (TabSelecIndex == 0) //历史委托
            {
                this.HisOrderList.Clear();
                ret = ClientService.GetInstance().ReqHisOrder(new ReqHisOrderField()
                {
                    BeginDate = _dwBegin,
                    EndDate = _dwEnd,
                    RequestNum = 1000,
                    RequestId = _requestId

                }, BindUserBase);
            }
            else if (1 == TabSelecIndex) //历史成交
            {
                // A trade query also clears the three summary lists, because they are rebuilt from
                // the incoming trades.
                this.HisTradeList.Clear();
                this.HisTradeContractCollList.Clear();
                this.HisTradeFillPriceCollList.Clear();
                this.HisOrderCollList.Clear();
                ret = ClientService.GetInstance().ReqHisTrade(new ReqHisTradeField()
                {
                    BeginDate = _dwBegin,
                    EndDate = _dwEnd,
                    RequestID = _requestId
                }, BindUserBase);
            }
            else if (2 == TabSelecIndex)
            {
                //出 入金查询
                this.HisBankTranList.Clear();
                ret = ClientService.GetInstance().ReqHisTransfer(new ReqHisTransferQry()
                {
                    StartDate = _dwBegin,
                    EndDate = _dwEnd,
                    RequestID=_requestId
                }, BindUserBase);
            }
            else if (3 == TabSelecIndex) //交割查询
            {
                this.HisDeliverList.Clear();
                ret = ClientService.GetInstance().ReqHisDeliverQry(new ReqHisDeliver()
                {
                    StartDate = _dwBegin,
                    EndDate = _dwEnd,
                    RequestID = _requestId
                }, this.BindUserBase);
            }
            else if (4 == TabSelecIndex) //期货日流水查询
            {
                this.FutuHisjourList.Clear();
                ret = ClientService.GetInstance().ReqFutuHisjourQry(new ReqHisjourQry()
                {
                    BeginDate = _dwBegin,
                    EndDate = _dwEnd,
                    RequestNum = 1000,
                    RequestID = this._requestId
                }, this.BindUserBase);
            }

            // Only a return of -1 is logged. The value also stays -1 when the tab index matches
            // none of the branches.
            if (ret == -1)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString("IDS_Message_UIPortIsFailed"), "");
            }
        }


        /// <summary>
        /// 得到RequestId
        /// </summary>
        /// <returns></returns>
        private int GetRequestId()
        {

            // The id comes from the hash code of the current time. Responses are matched to a
            // query only by equality with this value.
            return DateTime.Now.GetHashCode();
        }


        #region 历史委托查询

        /// <summary>
        /// 历史委托接收
        /// </summary>
        /// <param name="t"></param>
        public void RspHisOrderReceive(RspHisOrder t)
        {
            // A record with a nonzero ErrorNo is logged and dropped before its request id is
            // checked.
            if (t != null && t.ErrorNo != 0)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString("IDS_Hr_RspHisTradeReceive_Failed") + t.ErrorNo + "," + t.ErrorInfo, "");
                return;
            }
            if (t.RequestID != this._requestId)
            {
                return;
            }
            // A record with EntrustNo 0 carries no order and is never added. It is logged as
            // having no records only while the list is still empty.
            if (t.EntrustNo == 0)
            {
                if (this.HisOrderList.Count == 0)
                {
                    NLogger.LogBusiInfo(ResourceUtility.LoadString("IDS_Hr_HisOrderReceive") + "," + ResourceUtility.LoadString("IDS_Hr_HisOrderReceive_NoRec") + "," + ResourceUtility.LoadString("IDS_Message_Information"), "");
                }
                return;
            }
            // The add is posted to the application dispatcher, which owns the bound collection.
            // BeginInvoke returns without waiting for it.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new Action(() =>
            {

                this.HisOrderList.Add(new HisOrderInfo(t));
            }));
        }

        #endregion

        #region 历史成交查询

        /// <summary>
        /// 历史成交接收
        /// </summary>
        /// <param name="t"></param>
        public void RspHisTradeReceive(RspHisTrade t)
        {
            if (t != null && t.ErrorNo != 0)
            {
                NLogger.LogBusiWarn(ResourceUtility.LoadString("IDS_Hr_RspHisTradeReceive_Failed") + t.ErrorNo + "," + t.ErrorInfo, "");
                return;
            }
            if (t.RequestID != this._requestId)
            {
                return;
            }
            // An empty or whitespace BusinessId marks a record with no trade, and such a record is
            // added to no list.
            if (string.IsNullOrWhiteSpace(t.BusinessId))
            {
                if (this.HisTradeList.Count == 0)
                {
                    NLogger.LogBusiInfo(ResourceUtility.LoadString("IDS_Hr_RspHisTradeReceive") + "," + ResourceUtility.LoadString("IDS_Hr_RspHisTradeReceive_NoRec") + "," + ResourceUtility.LoadString("IDS_Message_Information"), "");
                }
                return;
            }
            // Invoke blocks the calling thread until the detail list and all three summaries are
            // updated.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
            new Action(() =>
            {


                // Every accepted trade is kept unmerged in the detail list before the summaries
                // below are updated.
                this.HisTradeList.Add(t);




                // Looks for a summary row with the same ExchangeType, Code, EntrustBs,
                // FuturesDirection and HedgeType.
                var model = this.HisTradeContractCollList.FirstOrDefault(x => x.ExchangeType == t.ExchangeType && x.Code == t.Code && x.EntrustBs == t.EntrustBs && x.FuturesDirection == t.FuturesDirection
                && x.HedgeType == t.HedgeType);
                if (model == null)
                {
                    // A new summary row copies only the key fields, the price and the amount. The
                    // incoming trade object itself never goes into a summary list, so merging
                    // cannot alter the detail row.
                    RspHisTrade m = new RspHisTrade
                    {
                        ExchangeType = t.ExchangeType,
                        Code = t.Code,
                        EntrustBs = t.EntrustBs,
                        FuturesDirection = t.FuturesDirection,
                        BusinessPrice = t.BusinessPrice,
                        BusinessAmount = t.BusinessAmount,
                        HedgeType = t.HedgeType
                    };

                    this.HisTradeContractCollList.Add(m);
                }
                else
                {
                    // Volume-weighted average: a row at price 100 for 2 lots plus a trade at 103
                    // for 1 lot gives (200 + 103) / 3 = 101, and the amount then becomes 3. The
                    // price must be computed before BusinessAmount is increased.
                    model.BusinessPrice = (model.BusinessPrice * model.BusinessAmount +
                                           t.BusinessPrice * t.BusinessAmount) /
                                           (model.BusinessAmount + t.BusinessAmount);
                    model.BusinessAmount += t.BusinessAmount;

                    // The row is edited in place, and the collection raises no change for an
                    // edited item, so the view is refreshed to redraw it.
                    this.HisTradeContractCollViewSource.Refresh();
                }
                // The second summary adds BusinessPrice to the key, so a matching row already has
                // the same price. For example, fills of 3 and 5 lots at one price give a single
                // row of 8.
                var model2 = this.HisTradeFillPriceCollList.FirstOrDefault(x => x.ExchangeType == t.ExchangeType && x.Code == t.Code && x.EntrustBs == t.EntrustBs
                    && x.FuturesDirection == t.FuturesDirection && x.BusinessPrice == t.BusinessPrice
                    && x.HedgeType == t.HedgeType);
                if (model2 == null)
                {
                    RspHisTrade m = new RspHisTrade
                    {
                        ExchangeType = t.ExchangeType,
                        Code = t.Code,
                        EntrustBs = t.EntrustBs,
                        FuturesDirection = t.FuturesDirection,
                        BusinessPrice = t.BusinessPrice,
                        BusinessAmount = t.BusinessAmount,
                        HedgeType = t.HedgeType
                    };

                    this.HisTradeFillPriceCollList.Add(m);
                }
                else
                {

                    model2.BusinessAmount += t.BusinessAmount;

                    this.HisTradeFillPriceCollViewSource.Refresh();
                }
                // The third summary groups by ExchangeType, EntrustBs, EntrustNo and InitDate,
                // combining the fills of one order on one day. Code, FuturesDirection and
                // HedgeType come from the first fill.
                var model3 = this.HisOrderCollList.FirstOrDefault(x => x.ExchangeType == t.ExchangeType && x.EntrustBs == t.EntrustBs && x.EntrustNo == t.EntrustNo && x.InitDate == t.InitDate);
                if (model3 == null)
                {
                    RspHisTrade m = new RspHisTrade
                    {
                        ExchangeType = t.ExchangeType,
                        Code = t.Code,
                        EntrustBs = t.EntrustBs,
                        FuturesDirection = t.FuturesDirection,
                        BusinessPrice = t.BusinessPrice,
                        BusinessAmount = t.BusinessAmount,
                        HedgeType = t.HedgeType,
                        EntrustNo = t.EntrustNo,
                        InitDate = t.InitDate
                    };

                    this.HisOrderCollList.Add(m);
                }
                else
                {
                    // Same weighted average as the contract summary, applied here to the fills of
                    // a single order.
                    model3.BusinessPrice = (model3.BusinessPrice * model3.BusinessAmount +
                                                t.BusinessPrice * t.BusinessAmount) /
                                                (model3.BusinessAmount + t.BusinessAmount);
                    model3.BusinessAmount += t.BusinessAmount;
                    this.HisOrderCollViewSource.Refresh();
                }


            }));


        }

        #endregion

        #region 历史出入金请求

        /// <summary>
        /// 历史出入金请求 
        /// </summary>
        /// <param name="d"></param>
        public void RspHisTransferReceive(RspHisTransfer d)
        {
            // Unlike the order and trade handlers, this one checks the request id before the error
            // code, so errors belonging to an older query are not logged.
            if (d.RequestID != this._requestId)
            {
                return;
            }

            if (d.ErrorNo != 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("IDS_Hr_RepTransferInfo") + "," + ResourceUtility.LoadString("IDS_Hr_RepTransferInfo_Failed") + "," + d.ErrorInfo, "");
                return;
            }
            // EntrustNo 0 marks a record with no transfer. It is logged as having no records only
            // while the list is empty.
            if (d.EntrustNo == 0)
            {
                if (this.HisBankTranList.Count == 0)
                {
                    NLogger.LogBusiInfo(ResourceUtility.LoadString("IDS_Hr_RepTransferInfo") + "," + ResourceUtility.LoadString("IDS_Hr_RepTransferInfo_NoRec") + "," + ResourceUtility.LoadString("IDS_Message_Information"), "");
                }
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new Action(() =>
            {
                // A transfer is identified by EntrustNo, BankNo and CurrDate. When a matching row
                // exists, it is passed with the new record to Util.AutoCopy instead of a second
                // row being added.
                RspHisTransfer model = this.HisBankTranList.FirstOrDefault(p => p.EntrustNo == d.EntrustNo && p.BankNo == d.BankNo && p.CurrDate == d.CurrDate);
                if(model != null)
                {
                    Util.AutoCopy(d, model);
                }
                else
                {
                    this.HisBankTranList.Add(d);
                }
                
                // Refreshed after either branch, so an updated row is redrawn as well.
                this.HisBankTranViewSource.Refresh();
            }));
        }

        #endregion

        #region 历史交割查询
        /// <summary>
        /// 历史交割请求接收
        /// </summary>
        /// <param name="d"></param>
        public void RspHisDeliverRecv(RspHisDeliver d)
        {

            if (d.RequestID != this._requestId)
            {
                return;
            }
            if (d.ErrorNo != 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("IDS_Hr_RspHisDeliverRecv") + "," + ResourceUtility.LoadString("IDS_Hr_RspHisDeliverRecv_Failed") + "," + d.ErrorInfo, "");
                return;
            }
            // Unlike the other handlers, this one logs the no-records message whenever EntrustNo
            // is 0, whether or not rows already exist.
            if (d.EntrustNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("IDS_Hr_RspHisDeliverRecv") + "," + ResourceUtility.LoadString("IDS_Hr_RspHisDeliverRecv_NoRec") + "," + ResourceUtility.LoadString("IDS_Message_Information"), "");
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new Action(() =>
            {
                // Rows are unique by InitDate and EntrustNo. A duplicate is dropped, not merged.
                if (this.HisDeliverList.FirstOrDefault(p => p.InitDate == d.InitDate && p.EntrustNo == d.EntrustNo) == null)
                {
                    this.HisDeliverList.Add(d);
                }
                this.HisDeliverViewSource.Refresh();
            }));
        }

        #endregion

        #region 期货日流水查询 回调

        /// <summary>
        /// 期货日流水查询 回调
        /// </summary>
        /// <param name="t"></param>
        public void QryFutuHisjourRecv(RspFutuHisjourQry t)
        {
            if (t.RequestID != this._requestId)
            {
                return;
            }

            // A record whose InitDate and SerialNo are both 0 is treated as empty and skipped
            // before the error check.
            if (t.InitDate == 0 && t.SerialNo == 0)
            {
                return;
            }

            // A nonzero ErrorNo is logged here, but the record still goes on to be added below.
            if (t != null && t.ErrorNo != 0)
            {

                NLogger.LogBusiWarn(ResourceUtility.LoadString("IDS_Hr_FutuHisJourRecv") + t.ErrorNo + "," + t.ErrorInfo, "");

            }
            // The record is changed in place before it is added, so afterwards its MoneyType holds
            // the display value.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
            new Action(() =>
            {
                //币种后台返回都是整数,这里转换成显示用的币种
                t.MoneyType = EntrustConverter.GetMoneyType(t.MoneyType);

                this.FutuHisjourList.Add(t);
            }));

        }

        #endregion


        #region 过滤器
        /// <summary>
        /// 历史委托查询 过滤器
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool HisOrderFilter(object obj)
        {
            // Accepts only HisOrderInfo items whose order InitDate lies within the last queried
            // range, both ends included, and whose User equals BindUserBase by ==.
            Prironor.Plugin.Fund.DataModel.HisOrderInfo t = obj as Prironor.Plugin.Fund.DataModel.HisOrderInfo;
            if (t == null)
            {

                return false;
            }

            return (t.HisOrder.InitDate >= _dwBegin && t.HisOrder.InitDate <= _dwEnd)
                && t.HisOrder.User == this.BindUserBase;
        }

        /// <summary>
        /// 历史成交查询 过滤器
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool HisTradeFilter(object obj)
        {
            // Same rule as HisOrderFilter, applied to a trade. Before the first query both bounds
            // are 0, so no record with a positive InitDate passes.
            RspHisTrade t = obj as RspHisTrade;
            if (t == null)
            {
                return false;
            }

            return (t.InitDate >= _dwBegin && t.InitDate <= _dwEnd)
                && t.User == this.BindUserBase;
        }


        /// <summary>
        /// 历史出入金查询 过滤器
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool HisBankTransferFilter(object obj)
        {
            // Same date and account rule as the other filters, applied to a transfer record.
            RspHisTransfer t = obj as RspHisTransfer;
            if (t == null)
            {
                return false;
            }
            return (t.InitDate >= _dwBegin && t.InitDate <= _dwEnd)
                && t.User == this.BindUserBase;
        }

        #endregion



        #region 主窗口交易员登录通知
        /// <summary>
        /// 主窗口交易员登录通知
        /// 这里切换到当前用户对应的资金账户
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // The message content is not used. The switch runs on the UI dispatcher because it
            // changes the bound BindUserBase.
            Application.Current.Dispatcher.BeginInvoke(new Action(HandlerCurrentUserSwitch));
        }


        private void HandlerCurrentUserSwitch()
        {

            var user = ClientService.GetInstance().CurUserBase;
            if (user == null)
            {
                return;
            }

            // Nothing changes when the current account is already selected. With ?., a null
            // selection falls through to the lookup.
            if (this.BindUserBase?.AccountID == user.AccountID)
            {
                return;
            }

            // If the new user's account is not in BindUserBases, the selection stays as it was.
            var next = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);

            if (next != null)
            {
                BindUserBase = next;

            }

        }

        #endregion
    }
}
