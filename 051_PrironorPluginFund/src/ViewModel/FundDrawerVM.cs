/*
 * Backs a fund transfer dialog: it gathers trading accounts of two business types, offers transfer
 * directions that depend on the selected account's system type, and sends one of three kinds of
 * transfer request through the ClientService singleton. Before sending, it validates the amount
 * and asks the user to confirm. OnLoaded subscribes the response handlers and then calls Init,
 * which requests the transfer journal and refreshes the withdrawable balance; OnClosed removes the
 * same subscriptions. Responses arrive as events: successful transfers trigger fresh journal and
 * fund queries, and journal records for the selected account are merged into FundInfoList on the
 * UI dispatcher.
 */
namespace Prironor.Plugin.Fund.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using System.Threading.Tasks;

    /// <summary>
    /// 资金调拨
    /// </summary>
    public class FundDrawerVM : ViewModelBase
    {
        #region 私有变量
        /// <summary>
        /// 资金流水记录
        /// </summary>
        private ObservableCollection<RspjourQry> _fundInfoList;

        /// <summary>
        /// 调拨方向
        /// </summary>
        protected DrawerDir drawerFutu2Option = new DrawerDir() { Direction = TransferType.Futu2Option, DirectionName = ResourceUtility.LoadString("QH_BusiBase_Pay2OpDirection") };
        /// <summary>
        /// These direction objects, together with the one above, are created once per view model.
        /// ShowDrawerDtions re-adds the same instances each time the account changes, so a bound
        /// selection can still match by reference. Their DirectionName text also appears in the
        /// confirmation dialog built in OnSure.
        /// </summary>
        protected DrawerDir drawerOption2Futu = new DrawerDir() { Direction = TransferType.Option2Futu, DirectionName = ResourceUtility.LoadString("QH_BusiBase_PayFuDirection") };
        protected DrawerDir drawerRollIn = new DrawerDir() { Direction = TransferType.RollIn, DirectionName = ResourceUtility.LoadString("QH_BusiBase_PayInDirection") };
        protected DrawerDir drawerRollOut = new DrawerDir() { Direction = TransferType.RollOut, DirectionName = ResourceUtility.LoadString("QH_BusiBase_PayOutDirection") };

        protected DrawerDir SpeedTradingIn = new DrawerDir() { Direction = TransferType.SpeedTradingIn, DirectionName = ResourceUtility.LoadString("QH_BusiBase_SpeedIn") };
        protected DrawerDir SpeedTradingOut = new DrawerDir() { Direction = TransferType.SpeedTradingOut, DirectionName = ResourceUtility.LoadString("QH_BusiBase_SpeedOut") };

        /// <summary>
        /// 币种类型集合
        /// </summary>
        private ObservableCollection<MoneyType> _moneyList;

        /// <summary>
        /// 币种类型
        /// </summary>
        private MoneyType _defaultMoney;

        /// <summary>
        /// Holds only the directions allowed for the currently bound account; ShowDrawerDtions
        /// rebuilds it in place rather than replacing it.
        /// </summary>
        private ObservableCollection<DrawerDir> _drawerDirList;

        /// <summary>
        /// 绑定的账户
        /// </summary>
        private UserBase _bindUserBase;

        /// <summary>
        /// Holds forward-trading accounts first and then options-futures accounts, so this order
        /// decides which account is the fallback default.
        /// </summary>
        private ObservableCollection<UserBase> _bindUserBases;
        #endregion

        /// <summary>
        /// 资金流水记录
        /// </summary>
        public ObservableCollection<RspjourQry> FundInfoList
        {
            // The collection is assigned once in the constructor and afterwards only mutated, so
            // bound views see changes through the collection's own notifications.
            get { return this._fundInfoList; }
            set { this._fundInfoList = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FundDrawerVM()
        {
            // 绑定的调拨方向
            this.DrawerDirList = new ObservableCollection<DrawerDir>();
            this.DefalutDrawerDir = this.DrawerDirList.FirstOrDefault();

            // 初始化 账户集合
            this.BindUserBases = new ObservableCollection<UserBase>();
            // DrawerDirList is created above before any account is assigned, because assigning
            // BindUserBase calls ShowDrawerDtions, which clears and refills that list.
            var forwardUserBases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.TRADE_OPTIONSFORWARD);
            var optFutuUserBases = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.PORTFOLIO_OPTIONSFUTURES);
            foreach (var item in forwardUserBases)
            {
                this.BindUserBases.Add(item);
            }

            foreach (var item in optFutuUserBases)
            {
                this.BindUserBases.Add(item);
            }

            // 设置当前默认选中的账户ID
            var currentuser = ClientService.GetInstance().CurUserBase;
            if (currentuser != null)
            {
                // Prefers the account whose AccountID matches the client's current user; if there
                // is no match, or no current user, it falls back to the first account, which is
                // null when both queries returned nothing.
                var defaultUserBase = this.BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (defaultUserBase != null)
                {
                    // Assigning through the property rather than the field is what fills
                    // DrawerDirList for this account.
                    this.BindUserBase = defaultUserBase;
                }
                else
                {
                    this.BindUserBase = this.BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                this.BindUserBase = this.BindUserBases.FirstOrDefault();
            }

            // 初始化 币种列表
            this.MoneyList = new ObservableCollection<MoneyType>();
            // The list holds a single currency entry, so DefaultMoney below is always that entry
            // after construction.
            MoneyList.Add(new MoneyType() { TypeNo = '0', TypeName = ResourceUtility.LoadString("QH_BusiBase_RMB") });
            this.DefaultMoney = this.MoneyList.FirstOrDefault();

            // HandleRspFund reads and mutates this collection, so it must exist before OnLoaded
            // attaches that handler.
            this.FundInfoList = new ObservableCollection<RspjourQry>();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // 请求流水查询
            ReqjourQry rlqry = new ReqjourQry();
            // The query only sends the request. Records come back later through RspjourQryNotify,
            // which OnLoaded subscribes before calling Init, and HandleRspFund keeps only those
            // for BindUserBase.
            ClientService.GetInstance().ReqjourQry(rlqry, this.BindUserBase);

            // 期货或期权的账户余额
            EnableBalanceInit();
        }

        /// <summary>
        /// 订阅流水号
        /// </summary>
        public string SerialNo
        {
            get { return GetValue(() => this.SerialNo); }
            set { SetValue(() => this.SerialNo, value); }
        }

        /// <summary>
        /// 可调度余额
        /// </summary>
        public string EnableBalance
        {
            // Kept as display text: it is empty when no direction is selected, "0" when no fund
            // data is found, and otherwise a grouped two-decimal number.
            get { return GetValue(() => this.EnableBalance); }
            set { SetValue(() => this.EnableBalance, value); }
        }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance
        {
            // OnSure rejects values of zero or less, and after a request is accepted it resets
            // this to 0 so the next transfer needs a fresh amount.
            get { return GetValue(() => this.OccurBalance); }
            set { SetValue(() => this.OccurBalance, value); }
        }

        /// <summary>
        /// 当前可用
        /// </summary>
        public string EnsureBalance
        {
            get { return GetValue(() => this.EnsureBalance); }
            set { SetValue(() => this.EnsureBalance, value); }
        }

        /// <summary>
        /// 资金余额
        /// </summary>
        public string CapitalBalance
        {
            get { return GetValue(() => this.CapitalBalance); }
            set { SetValue(() => this.CapitalBalance, value); }
        }

        /// <summary>
        /// 可取
        /// </summary>
        public string Balance
        {
            get { return GetValue(() => this.Balance); }
            set { SetValue(() => this.Balance, value); }
        }

        /// <summary>
        /// 币种集合
        /// </summary>
        public ObservableCollection<MoneyType> MoneyList { get => _moneyList; set => _moneyList = value; }

        /// <summary>
        /// 默认的币种
        /// </summary>
        public MoneyType DefaultMoney
        {
            get { return this._defaultMoney; }
            set
            {
                // A change notification is raised only when a different reference is assigned.
                if (this._defaultMoney != value)
                {
                    this._defaultMoney = value;
                    this.OnPropertyChanged("DefaultMoney");
                }
            }
        }

        /// <summary>
        /// 绑定的调拨方向
        /// </summary>
        public ObservableCollection<DrawerDir> DrawerDirList { get => _drawerDirList; set => _drawerDirList = value; }

        /// <summary>
        /// 调拨方向
        /// </summary>
        public DrawerDir DefalutDrawerDir
        {
            get { return GetValue(() => this.DefalutDrawerDir); }
            set { SetValue(() => this.DefalutDrawerDir, value); }
        }

        /// <summary>
        /// 绑定的账户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return this._bindUserBase; }
            set
            {
                // Assigning the same account does nothing, so the direction list is rebuilt only
                // on a real change, and it is rebuilt before listeners are told about the new
                // account.
                if (this._bindUserBase != value)
                {
                    this._bindUserBase = value;
                    //根据系统类型的类型显示调拨方向
                    ShowDrawerDtions(this._bindUserBase);
                    this.OnPropertyChanged("BindUserBase");
                }
            }
        }

        /// <summary>
        /// 绑定的账户集合
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases { get => _bindUserBases; set => _bindUserBases = value; }
              
              
        /// <summary>
        /// 页面装载时
        /// </summary>
        public ICommand LoadedCommand
        {
            // Each read builds a new RelayCommand wrapping the handler method; this and the
            // commands below carry no state of their own.
            get { return new RelayCommand(this.OnLoaded); }
        }

        /// <summary>
        /// 页面关闭时
        /// </summary>
        public ICommand ClosedCommand
        {
            get { return new RelayCommand(this.OnClosed); }
        }

        /// <summary>
        /// 切换账户
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get { return new RelayCommand(this.OnSwitchFundAccount); }
        }

        /// <summary>
        /// 调拨方向切换
        /// </summary>
        public ICommand SwitchDirection
        {
            get { return new RelayCommand(this.OnSwitchDirection); }
        }

        /// <summary>
        /// 确认
        /// </summary>
        public ICommand SureCommand
        {
            get { return new RelayCommand(this.OnSure); }
        }

        #region 消息响应函数
              
        /// <summary>
        /// 资金划拨响应
        /// </summary>
        /// <param name="c"></param>
        private void HandleRspFundDrawerNotify(RspFundDrawer c)
        {
            // A nonzero error number means the transfer failed: it is logged and no follow-up
            // journal or fund query is sent.
            if (c.ErrorNo != 0)
            {
                NLogger.LogBusiError(c.ErrorNo + ": " + c.ErrorInfo, "");
                return;
            }
            NLogger.LogBusiInfo(string.Format("{0}{1}{2}{3}成功，中心返回流水号：{4}", ResourceUtility.LoadString("QH_BusiBase_FundDrawer"), ResourceUtility.LoadString("QH_BusiBase_Futures"), ResourceUtility.LoadString("QH_BusiBase_Option"), ResourceUtility.LoadString("QH_BusiBase_Transfer"), c.SerialNo), "");

            //划拨成功，发送流水查询请求
            ReqjourQry rlqry = new ReqjourQry();
            // After a successful transfer, the journal and the option fund data are requested
            // again for the account that is bound at the time the response arrives.
            ClientService.GetInstance().ReqjourQry(rlqry, this.BindUserBase);

            //期货或期权的账户余额
            ReqOptFundQry optreq = new ReqOptFundQry();
            ClientService.GetInstance().ReqOptFundQry(optreq, this.BindUserBase);
        }

        /// <summary>
        /// 流水查询响应
        /// </summary>
        /// <param name="value"></param>
        private void HandleRspFund(RspjourQry value)
        {
            // Records for other accounts are dropped. When no account is bound, the comparison is
            // against null, so only records without a StockAccount pass.
            if (value == null)
                return;
            if (value.StockAccount != BindUserBase?.AccountID)
                return;
            //更新用户流水
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (FundInfoList.Count() == 0)
                {
                    // The balance before the movement is derived from the record: for example,
                    // PostBalance 1000 and OccurBalance 200 give BeforBalance 800.
                    value.BeforBalance = value.PostBalance - value.OccurBalance;
                    FundInfoList.Add(value);
                    return;
                }
                else if (FundInfoList.Where(o => o.SerialNo == value.SerialNo).Count() == 0)
                {
                    value.BeforBalance = value.PostBalance - value.OccurBalance;
                    this.FundInfoList.Insert(0, value);
                }
            }));
        }

        /// <summary>
        /// 期货资金查询响应
        /// </summary>
        /// <param name="value"></param>
        private void HandleRspFund(RspFutuQryFund value, UserBase user)
        {
           
        }

      
        /// <summary>
        /// 期权资金查询响应
        /// </summary>
        /// <param name="value"></param>
        private void HandleRspFund(RspOptFundQry value, UserBase user)
        {
            
        }

        /// <summary>
        /// 自动轧差反馈
        /// </summary>
        /// <param name="rsp"></param>
        private void HandleRspMultiCenterFundTrans(RspMultiCenterFundTransField rsp)
        {
            // The work runs on a thread-pool task, so the event source returns at once; nothing
            // here touches bound collections, so no dispatcher is needed.
            Task.Factory.StartNew(() =>
            {
                if (rsp.ErrorNo != 0)
                {
                    NLogger.LogBusiError($"[{ResourceUtility.LoadString("QH_BusiBase_AutomaticRollover")}]{ResourceUtility.LoadString("QH_BusiBase_Fail")}{ResourceUtility.LoadString("QH_BusiBase_ReturnParam")}:{rsp.ErrorInfo}", "");
                }
                else
                {
                    // A TransDirection of '0' is logged with the roll-in label; any other value is
                    // logged with the roll-out label.
                    var direction = rsp.TransDirection == '0' ? ResourceUtility.LoadString("QH_BusiBase_PayInDirection") : ResourceUtility.LoadString("QH_BusiBase_PayOutDirection");
                    NLogger.LogBusiInfo($"[{ResourceUtility.LoadString("QH_BusiBase_AutomaticRollover")}]{ResourceUtility.LoadString("QH_BusiBase_Success")}, {direction}: {rsp.OccurBalance}", "");

                    ReqQryField reqQryField = new ReqQryField();
                    // On success, a general fund query is sent so that balances reflect the
                    // automatic transfer.
                    ClientService.GetInstance().QryFunds(reqQryField);
                }
            });
        }

        /// <summary>
        /// 速算资金转账 响应
        /// </summary>
        /// <param name="rsp"></param>
        private void HandleRspFundTransField(RspFundTransField rsp)
        {
            // As with the automatic transfer response, logging and the follow-up queries run on a
            // thread-pool task.
            Task.Factory.StartNew(() =>
            {
                if (rsp.ErrorNo != 0)
                {
                    NLogger.LogBusiError($"[{ResourceUtility.LoadString("QH_BusiBase_FundDrawer")}]{ResourceUtility.LoadString("QH_BusiBase_Fail")}{ResourceUtility.LoadString("QH_BusiBase_ReturnParam")}:{rsp.ErrorInfo}", "");
                }
                else
                {
                    NLogger.LogBusiInfo($"[{ResourceUtility.LoadString("QH_BusiBase_FundDrawer")}]{ResourceUtility.LoadString("QH_BusiBase_Success")}, fundTransSerialId:{rsp.FundTransSerialID}", "");

                    //划拨成功，发送流水查询请求
                    ReqjourQry rlqry = new ReqjourQry();
                    // The journal is re-queried for whichever account is bound when this task
                    // runs, and then a general fund query follows.
                    ClientService.GetInstance().ReqjourQry(rlqry, this.BindUserBase);

                    ReqQryField reqQryField = new ReqQryField();
                    ClientService.GetInstance().QryFunds(reqQryField);
                }
            });
        }

        #endregion

        /// <summary>
        /// 更新可调度余额
        /// </summary>
        private void EnableBalanceInit()
        {
            // Without a selected direction the balance text is cleared and no fund lookup is made.
            if (this.DefalutDrawerDir == null)
            {
                this.EnableBalance = string.Empty;
                return;
            }

            //期货
            if (this.BindUserBase?.BusiType == BusiType.PORTFOLIO_OPTIONSFUTURES)
            {
                var avaPoint = "0";
                var rspoptFunds = ClientService.GetInstance().GetFutuFundInfoByUserBase(this.BindUserBase, avaPoint);
                // The format groups thousands and always shows two decimals: 1234567.5 becomes
                // "1,234,567.50" and 0 becomes "0.00". A missing result gives a bare "0".
                this.EnableBalance = rspoptFunds == null ? "0" : string.Format("{0:###,##0.00}", rspoptFunds.FetchBalance);
            }
            //速算
            else if (this.BindUserBase?.BusiType == BusiType.TRADE_OPTIONSFORWARD)
            {
                var output = ClientService.GetInstance().GetSoptFundInfoByUserBase(this.BindUserBase);
                this.EnableBalance = output == null ? "0" : string.Format("{0:###,##0.00}", output.WithdrawBalance);
            }
        }

        /// <summary>
        /// 根据系统类型的类型显示调拨方向
        /// </summary>
        /// <param name="c"></param>
        private void ShowDrawerDtions(UserBase c)
        {
            // The list is cleared first so it never mixes directions from two accounts; a null
            // account leaves it empty.
            this.DrawerDirList.Clear();

            if (c == null)
            {
                return;
            }
            switch (c.SysType)
            {
                // Multi-center accounts get only the two speed-trading directions. Every other
                // system type gets all six, with the futures/option transfers first.
                case SystemType.SCS_MULTICENTER:// 多中心--仅速算方向
                    DrawerDirList.Add(SpeedTradingIn);
                    DrawerDirList.Add(SpeedTradingOut);
                    break;
                default:
                    DrawerDirList.Add(drawerFutu2Option);
                    DrawerDirList.Add(drawerOption2Futu);
                    DrawerDirList.Add(drawerRollIn);
                    DrawerDirList.Add(drawerRollOut);
                    DrawerDirList.Add(SpeedTradingIn);
                    DrawerDirList.Add(SpeedTradingOut);
                    break;
            }
        }

        /// <summary>
        /// 获取调拨方向对应的出入金标志
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private InoutFlag GetGetInOutFlag(TransferType c)
        {
            switch (c)
            {
                case TransferType.Futu2Option:
                case TransferType.Option2Futu:

                    return InoutFlag.In;
                case TransferType.RollIn:
                case TransferType.RollOut:
                    return InoutFlag.Out;

                case TransferType.SpeedTradingIn:
                case TransferType.SpeedTradingOut:
                    return InoutFlag.Roll;

                default:
                    return InoutFlag.In;
            }
        }

        private void OnLoaded()
        {
            // Each handler is removed before it is added, so loading the view more than once still
            // leaves a single subscription per event.
            ClientService.GetInstance().RspjourQryNotify -= HandleRspFund;
            ClientService.GetInstance().RspjourQryNotify += HandleRspFund;
            ClientService.GetInstance().RspFundDrawerNotify -= HandleRspFundDrawerNotify; //资金划拨反馈
            ClientService.GetInstance().RspFundDrawerNotify += HandleRspFundDrawerNotify; //资金划拨反馈
            //期货
            ClientService.GetInstance().RspFutuQryFundNotify -= HandleRspFund; //期货响应
            // One HandleRspFund name is attached to three events; overload resolution picks the
            // version whose parameters match each event's delegate.
            ClientService.GetInstance().RspFutuQryFundNotify += HandleRspFund; //期货响应
            //期权
            ClientService.GetInstance().RspOptFundQryNotify -= HandleRspFund; //期权
            ClientService.GetInstance().RspOptFundQryNotify += HandleRspFund; //期权

            //自动轧差反馈
            ClientService.GetInstance().RspMultiCenterFundTransNotify -= HandleRspMultiCenterFundTrans;
            ClientService.GetInstance().RspMultiCenterFundTransNotify += HandleRspMultiCenterFundTrans;
            //速算资金转账反馈
            ClientService.GetInstance().RspFundTransNotify -= HandleRspFundTransField;
            ClientService.GetInstance().RspFundTransNotify += HandleRspFundTransField;

            // Init runs after the subscriptions are in place, so responses to its queries are not
            // missed.
            this.Init();
        }

        private void OnClosed()
        {
            // ClientService is a shared singleton, so every handler attached in OnLoaded is
            // removed here; otherwise a closed dialog would keep receiving and acting on
            // responses.
            ClientService.GetInstance().RspjourQryNotify -= HandleRspFund;
            //资金划拨反馈
            ClientService.GetInstance().RspFundDrawerNotify -= HandleRspFundDrawerNotify;
            //期货
            ClientService.GetInstance().RspFutuQryFundNotify -= HandleRspFund;
            //期权
            ClientService.GetInstance().RspOptFundQryNotify -= HandleRspFund;

            //自动轧差反馈
            ClientService.GetInstance().RspMultiCenterFundTransNotify -= HandleRspMultiCenterFundTrans;

            //速算资金转账反馈
            ClientService.GetInstance().RspFundTransNotify -= HandleRspFundTransField;
        }

        private void OnSwitchFundAccount()
        {
            // Records from the previous account are cleared before Init queries the journal for
            // the newly bound account.
            this.FundInfoList.Clear();
            this.Init();
        }

        private void OnSwitchDirection()
        {
            // Switching direction only refreshes the balance text, and only when a direction is
            // actually selected.
            if (this.DefalutDrawerDir == null)
            {
                return;
            }

            this.EnableBalanceInit();
        }

        private void OnSure()
        {
            // Every failed check adds a line, so the user sees all problems in one message instead
            // of one at a time.
            StringBuilder errinfo = new StringBuilder();
            if (this.BindUserBase == null)
            {
                errinfo.AppendLine(ResourceUtility.LoadString("QH_BusiBase_NoObtainedUser"));
            }
            if (this.DefalutDrawerDir == null)
            {
                errinfo.AppendLine(ResourceUtility.LoadString("QH_BusiBase_NoObtainedCapitalDispatch"));
            }
            if (this.DefaultMoney == null)
            {
                errinfo.AppendLine(ResourceUtility.LoadString("QH_BusiBase_NoObtainedCurrency"));
            }
            if (this.OccurBalance <= 0)
            {
                errinfo.AppendLine(ResourceUtility.LoadString("QH_BusiBase_IncorrectValue"));
            }

            //提示信息
            string strtips = errinfo.ToString();
            if (!string.IsNullOrEmpty(strtips))
            {
                HsMessageBox.Show(strtips, ResourceUtility.LoadString("Plugin_LstAccSetCoDER_hint"), MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                return;
            }

            //弹窗
            if (HsMessageBox.Show($"{this.BindUserBase.BusiName}{this.DefalutDrawerDir.DirectionName}{this.DefaultMoney.TypeName}{ string.Format("{0:###,##0.00}", this.OccurBalance)}", ResourceUtility.LoadString("Plugin_LstAccSetCoDER_hint"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) != MessageBoxResult.OK)
            {
                return;
            }

            // The direction picks one of three request types; the matching response arrives later
            // through the handler that OnLoaded subscribed for it.
            if (this.DefalutDrawerDir.Direction == TransferType.Futu2Option || this.DefalutDrawerDir.Direction == TransferType.Option2Futu)
            {
                //资金调拨
                ReqFundDrawer field = new ReqFundDrawer();
                // The enum's numeric value is used directly as the request's direction character.
                field.DrawerDirection = (char)this.DefalutDrawerDir.Direction;
                field.OccurBalance = this.OccurBalance;

                // A non-success return is logged and the amount is kept, so the user can retry
                // without typing it again.
                TradeRtnMsg retstate = (TradeRtnMsg)ClientService.GetInstance().ReqFundDrawer(field, this.BindUserBase);
                if (retstate != TradeRtnMsg.Success)
                {
                    NLogger.LogBusiInfo(ResourceUtility.LoadString("QH_BusiBase_ClickFTo"), "");
                    return;
                }
                this.OccurBalance = 0;
            }
            else if (this.DefalutDrawerDir.Direction == TransferType.RollIn || this.DefalutDrawerDir.Direction == TransferType.RollOut)
            {
                ReqMultiCenterFundTransField req = new ReqMultiCenterFundTransField();
                req.CurrencyID = this.DefaultMoney.TypeNo;
                // The direction character is the TransferType numeric value minus 3, so this
                // depends on how RollIn and RollOut are numbered in that enum.
                req.TransDirection = (char)((int)this.DefalutDrawerDir.Direction - 3);
                req.OccurBalance = this.OccurBalance;
                // Only the immediate send result is checked here; the outcome of the transfer
                // itself is reported to HandleRspMultiCenterFundTrans.
                TradeRtnMsg retState = (TradeRtnMsg)ClientService.GetInstance().ReqMultiCenterFundTrans(req, this.BindUserBase);
                if (retState == TradeRtnMsg.Success)
                {
                    this.OccurBalance = 0;
                }
            }
            else if (this.DefalutDrawerDir.Direction == TransferType.SpeedTradingIn || this.DefalutDrawerDir.Direction == TransferType.SpeedTradingOut)
            {
                ReqFundTransField req = new ReqFundTransField();
                req.CurrencyID = this.DefaultMoney.TypeNo;
                // Speed-trading in sends '0' and speed-trading out sends '1'; the branch condition
                // guarantees that one of the two is set.
                if (this.DefalutDrawerDir.Direction == TransferType.SpeedTradingIn)
                {
                    req.TransDirection = '0';
                }
                else if (this.DefalutDrawerDir.Direction == TransferType.SpeedTradingOut)
                {
                    req.TransDirection = '1';
                }
                req.OccurBalance = this.OccurBalance;
                // On success only the amount is reset. Failures are neither logged nor shown here,
                // and the result of the transfer is reported to HandleRspFundTransField.
                TradeRtnMsg retState = (TradeRtnMsg)ClientService.GetInstance().ReqFundTrans(req, this.BindUserBase);
                if (retState == TradeRtnMsg.Success)
                {
                    this.OccurBalance = 0;
                }
            }
        }
    }
}
