/*
 * View model for a bank transfer screen: the user picks one of the client's accounts, sees its
 * linked bank accounts, transfer records, fund journal and a per-currency balance, and sends
 * transfer requests. Every data flow is a request and a reply: commands and account switches send
 * queries through the ClientService singleton, and results come back on the events subscribed in
 * the constructor and removed by UnLoadedCommand. Bank accounts and fund rows are cached in
 * per-account dictionaries, while the visible lists are cleared and refilled when the bound
 * account changes. The bank-account, journal and fund handlers ignore replies for any account
 * other than BindUserBase. A successful transfer reply sends fresh journal, transfer-list and fund
 * queries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Business.Core.Services;
using System.Windows.Input;
using Prironor.Plugin.Fund.View;
using Prironor.CustomControls;
using Prironor.Common.Utilities;
using Prironor.Log;
using System.Windows.Threading;
using Prironor.Common.Extend;
using System.Windows;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// Binds the transfer screen to ClientService; the instance must get UnLoadedCommand before it
    /// is dropped so the singleton's events stop referring to it.
    /// </summary>
    public class BankTransferVM : ValidationData
    {
        #region 构造函数
        public BankTransferVM()
        {
            this.BankInfoList = new ObservableCollection<RspBanktransferQry>();
            this.FundInfoList = new ObservableCollection<RspjourQry>();
            // Index 0 is the bank-to-futures text and index 1 the futures-to-bank text;
            // SureCommand compares the chosen text with the Future2Bank string to pick the
            // direction code.
            this.TransNamelist = new List<string> { ResourceUtility.LoadString("Bank2Future"), ResourceUtility.LoadString("Future2Bank") };
            // The four caches are keyed by account and are never cleared, so switching back to an
            // account reuses what its earlier replies left there.
            this._clientBankacctDict = new Dictionary<UserBase, ObservableCollection<RspClientBankacctQry>>();
            this._futuFundDict = new Dictionary<UserBase, ObservableCollection<RspFutuQryFund>>();
            this._secuFundDict = new Dictionary<UserBase, ObservableCollection<RspSecuQryFund>>();
            this._soptFundDict = new Dictionary<UserBase, ObservableCollection<SpeedRspQryTradingAccountField>>();
            this.BankNameList = new ObservableCollection<RspClientBankacctQry>();

            this.MoneyList = new ObservableCollection<MoneyType>();

            // 界面需要的数据
            this.BindUserBases = new List<UserBase>(ClientService.GetInstance().GetAllUsers());

            var currentuser = ClientService.GetInstance().CurUserBase;

            if (currentuser != null)
            {

                // Prefers the list entry whose AccountID matches the current user and falls back
                // to the first account when no entry matches.
                UserBase user = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (user != null)
                    this.BindUserBase = user;
                else
                    this.BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                this.BindUserBase = BindUserBases.FirstOrDefault();
            }
            

            

            ReqClientBankacctQry req = new ReqClientBankacctQry();
            // First bank account query for the chosen account; its replies arrive in
            // RspClientBankacctQryRecv and fill BankNameList.
            ClientService.GetInstance().ReqClientBankAccountQry(req, BindUserBase);

            // Bank-to-futures is the default direction.
            this.TransItem = TransNamelist[0];

            // Each handler stays attached to the singleton until UnLoadedCommand removes it.
            ClientService.GetInstance().RspjourQryNotify += new Action<RspjourQry>(RspjourQryRecv);

            ClientService.GetInstance().RspBanktransferQryNotify += new Action<RspBanktransferQry>(RspBanktransferQryRecv);

            ClientService.GetInstance().RspClientBankacctQryNotify += new Action<UserBase, RspClientBankacctQry, bool>(RspClientBankacctQryRecv);

            ClientService.GetInstance().RspBankTransferNotify += new Action<RspBankTransfer>(RspBankTransferRecv);

            ClientService.GetInstance().RspFutuQryFundNotify += new Action<RspFutuQryFund, UserBase>(RspFutuQryFundReceive);

            ClientService.GetInstance().RspSecuQryFundNotify += new Action<RspSecuQryFund, UserBase>(RspSecuQryFund);
            ClientService.GetInstance().SoptFundNotify += new Action<SpeedRspQryTradingAccountField, UserBase>(RspSoptQryFund);

        }
        #endregion

        #region 数据
        /// <summary>
        /// 银行信息表
        /// </summary>
        private ObservableCollection<RspBanktransferQry> _bankInfoList;
        /// <summary>
        /// The setter raises no change notification, so handlers only change this collection in
        /// place and never replace it.
        /// </summary>
        public ObservableCollection<RspBanktransferQry> BankInfoList
        {
            get { return _bankInfoList; }
            set
            {
                _bankInfoList = value;
                
            }
        }

        private ObservableCollection<RspClientBankacctQry> _bankNameList;
        public ObservableCollection<RspClientBankacctQry> BankNameList
        {
            get { return _bankNameList; }
            set
            {
                _bankNameList = value;
                NotifyPropertyChange(() => BankNameList);
            }
        }

        /// <summary>
        /// 账户信息
        /// </summary>
        private ObservableCollection<RspjourQry> _fundInfoList;
        public ObservableCollection<RspjourQry> FundInfoList
        {
            get { return _fundInfoList; }
            set
            {
                _fundInfoList = value;
               
            }
        }

        /// <summary>
        /// 转账方向列表
        /// </summary>
        private List<string> _transNamelist;
        public List<string> TransNamelist
        {
            get { return _transNamelist; }
            set { _transNamelist = value; }
        }

        ObservableCollection<MoneyType> _moneyList;
        public ObservableCollection<MoneyType> MoneyList
        {
            get { return _moneyList; }
            set
            {
                if (_moneyList != value)
                {
                    _moneyList = value;
                    NotifyPropertyChange(() => MoneyList);
                }
            }
        }

        /// <summary>
        /// Public field behind BindUserBase; writing it directly skips the change notification.
        /// </summary>
        public UserBase _bindUserBase;
        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                _bindUserBase = value;
                NotifyPropertyChange(() => BindUserBase);
            }
        }

        private List<UserBase> _bindUserBases;
        public List<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set { _bindUserBases = value; }
        }

        private RspClientBankacctQry _bankItem;
        public RspClientBankacctQry BankItem
        {
            get { return _bankItem; }
            set
            {
                _bankItem = value;

                NotifyPropertyChange(() => BankItem);
            }
        }

        private string _transItem;
        public string TransItem
        {
            get { return _transItem; }
            set
            {
                _transItem = value;

                NotifyPropertyChange(() => TransItem);
            }
        }

        private MoneyType _defMoney;
        public MoneyType DefaultMoney
        {
            get { return _defMoney; }
            set
            {
                _defMoney = value;
                NotifyPropertyChange(() => DefaultMoney);
            }
        }

        /// <summary>
        /// Holds the selected currency's balance formatted with two decimals, "" while a new value
        /// is pending, or null when no cached row matches DefaultMoney.
        /// </summary>
        private string _balance;
        public string Balance
        {
            get { return _balance; }
            set
            {
                _balance = value;
                NotifyPropertyChange(() => Balance);
            }
        }

        private string _occurBalance;
        public string OcureBalance
        {
            get { return _occurBalance; }
            set
            {
                _occurBalance = value;
                NotifyPropertyChange(() => OcureBalance);
            }
        }

        /// <summary>
        /// 各账户的银行账户缓存
        /// </summary>
        private Dictionary<UserBase, ObservableCollection<RspClientBankacctQry>> _clientBankacctDict;

        /// <summary>
        /// 各账户的期货资金缓存
        /// </summary>
        private Dictionary<UserBase, ObservableCollection<RspFutuQryFund>> _futuFundDict;

        /// <summary>
        /// 各账户的证券资金缓存
        /// </summary>
        private Dictionary<UserBase, ObservableCollection<RspSecuQryFund>> _secuFundDict;

        /// <summary>
        /// 各账户的期权资金缓存
        /// </summary>
        private Dictionary<UserBase, ObservableCollection<SpeedRspQryTradingAccountField>> _soptFundDict;
        #endregion

        #region 绑定
        /// <summary>
        /// Each read builds a new command. The parameter must be a boxed int tab index: 0 requests
        /// the fund journal and any other value requests the transfer records.
        /// </summary>
        public ICommand SelctTabCommand
        {
            get
            {
                return new RelayCommand<object>(selIndex =>
                {
                    if ((int)selIndex == 0)
                    {
                        ReqjourQry req = new ReqjourQry();
                        ClientService.GetInstance().ReqjourQry(req, BindUserBase);
                    }
                    else
                    {
                        ReqBanktransferQry req = new ReqBanktransferQry();
                        ClientService.GetInstance().ReqBankTransferQry(req, BindUserBase);
                    }
                });

            }
        }

        /// <summary>
        /// Sends the journal, transfer-record and fund queries for the bound account when the view
        /// loads.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqjourQry req = new ReqjourQry();
                    ClientService.GetInstance().ReqjourQry(req, BindUserBase);
                    ReqBanktransferQry req1 = new ReqBanktransferQry();
                    ClientService.GetInstance().ReqBankTransferQry(req1, BindUserBase);

                    this.QryMoney(BindUserBase);

                });

            }
        }

        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Removing a new delegate works because delegates built from the same method
                    // and target compare equal, so each line detaches the handler added in the
                    // constructor.
                    UcfContext.EventAggregator.Unsubscribe(this);
                    ClientService.GetInstance().RspjourQryNotify -= new Action<RspjourQry>(RspjourQryRecv);

                    ClientService.GetInstance().RspBanktransferQryNotify -= new Action<RspBanktransferQry>(RspBanktransferQryRecv);

                    ClientService.GetInstance().RspClientBankacctQryNotify -= new Action<UserBase, RspClientBankacctQry, bool>(RspClientBankacctQryRecv);

                    ClientService.GetInstance().RspBankTransferNotify -= new Action<RspBankTransfer>(RspBankTransferRecv);

                    ClientService.GetInstance().RspFutuQryFundNotify -= new Action<RspFutuQryFund, UserBase>(RspFutuQryFundReceive);

                    ClientService.GetInstance().RspSecuQryFundNotify -= new Action<RspSecuQryFund, UserBase>(RspSecuQryFund);
                    ClientService.GetInstance().SoptFundNotify -= new Action<SpeedRspQryTradingAccountField, UserBase>(RspSoptQryFund);

                });

            }
        }
        /// <summary>
        /// 切换账户
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand<object>(p =>
                {
                    // A parameter that is not a UserBase is ignored.
                    UserBase user = p as UserBase;
                    if (user != null)
                        switchAccount(user);
                });
            }
        }

        public ICommand SwitchMoneyType
        {
            get
            {
                return new RelayCommand<object>(p =>
                {
                    // A parameter that is not a MoneyType sets DefaultMoney to null, and the next
                    // fund reply then makes its own currency the default. Balance is blanked until
                    // that reply arrives.
                    this.DefaultMoney = p as MoneyType;
                    this.Balance = "";

                    this.QryMoney(BindUserBase);

                });
            }
        }

        public ICommand SureCommand
        {
            get
            {
                return new RelayCommand<object>(p =>
                {
                    ReqBankTransfer req = new ReqBankTransfer();
                    // Expects six strings in this order: bank number, direction text, currency,
                    // fund password, bank password and amount.
                    var param = p as string[];

                    req.BankNo = param[0];
                    // Direction code '2' is futures to bank; any other text, including the
                    // bank-to-futures string, sends '1'.
                    if (param[1] == ResourceUtility.LoadString("Future2Bank"))
                        req.TransferDirection = '2';
                    else
                        req.TransferDirection = '1';

                    req.MoneyType = param[2];
                    req.FundPassword = param[3];
                    req.BankPassword = param[4];
                    req.OccurBalance = System.Convert.ToDouble(param[5]);

                    // The outcome arrives later in RspBankTransferRecv.
                    ClientService.GetInstance().ReqBankTransfer(req, BindUserBase);

                });
            }
        }

        public ICommand RefreshJourCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqjourQry req = new ReqjourQry();
                    ClientService.GetInstance().ReqjourQry(req, BindUserBase);
                });

            }
        }

        public ICommand RefreshBanktransferCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqBanktransferQry req = new ReqBanktransferQry();
                    ClientService.GetInstance().ReqBankTransferQry(req, BindUserBase);
                });

            }
        }
        #endregion

        #region  注册消息
        /// <summary>
        /// 客户信息查询返回
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isEnd"></param>
        public void RspClientBankacctQryRecv(UserBase user, RspClientBankacctQry value, bool isEnd)
        {
            // Replies without a bank number are dropped before any work is queued on the UI
            // thread.
            if (value == null || string.IsNullOrWhiteSpace(value.BankNo))
                return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {
                // The account check runs when the queued callback executes, so replies that were
                // queued before an account switch are discarded.
                if (user != BindUserBase)
                    return;

                // BankNo is the key, so a repeated reply for the same bank does not add a second
                // row.
                if (BankNameList.Where(o => o.BankNo == value.BankNo).Count() == 0)
                {
                    BankNameList.Add(value);
                }

                // The first bank that arrives becomes the selection; switchAccount resets it to
                // null so the new account's first bank is chosen.
                if (BankItem == null)
                {
                    BankItem = value;
                }

                ObservableCollection<RspClientBankacctQry> clientinfos;
                // After the check above, BindUserBase is the same account as user, so the reply is
                // cached under the account it belongs to.
                if (_clientBankacctDict.TryGetValue(BindUserBase, out clientinfos))
                {
                    if (clientinfos.FirstOrDefault(x => x.BankNo == value.BankNo) == null)
                    {
                        clientinfos.Add(value);
                    }
                }
                else
                {
                    clientinfos = new ObservableCollection<RspClientBankacctQry>();
                    clientinfos.Add(value);
                    _clientBankacctDict.Add(BindUserBase, clientinfos);
                }
            }));
        }

        /// <summary>
        /// 资金查询返回
        /// </summary>
        /// <param name="value"></param>
        public void RspBanktransferQryRecv(RspBanktransferQry value)
        {
            // Transfer-record replies are not filtered by account; switchAccount clears the list
            // before asking again.
            if (value == null || string.IsNullOrWhiteSpace(value.BankNo))
                return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {

                // An empty list takes the first row directly.
                if (BankInfoList.Count() == 0)
                {
                    BankInfoList.Add(value);
                    return;
                }

                // A record is identified by EntrustNo and BankNo together; for example, entrust 15
                // at bank 03 updates the existing row for 15/03, while entrust 15 at bank 04 is
                // added as a new row.
                var tmp = BankInfoList.Where(o => o.EntrustNo == value.EntrustNo && o.BankNo == value.BankNo);

                if (tmp.Count() == 0)
                {
                    BankInfoList.Add(value);
                    return;
                }

                // For a known record, only the status and remark are copied onto the existing
                // object; the list itself raises no change for this.
                tmp.ToList()[0].BktransStatus = value.BktransStatus;
                tmp.ToList()[0].Remark = value.Remark;
            }));
        }
        /// <summary>
        /// 银期转账返回
        /// </summary>
        /// <param name="value"></param>
        public void RspBankTransferRecv(RspBankTransfer value)
        {
            if (value == null)
                return;

            // ErrorNo 0 is taken as success; any other value logs the server's error text.
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("TransferSuccess"), "");//划转成功

                //刷新流水
                ReqjourQry req = new ReqjourQry();
                // The three follow-up calls only send requests. Results come back through the
                // normal reply handlers, so nothing here touches the UI lists.
                ClientService.GetInstance().ReqjourQry(req, BindUserBase);

                //刷新转账信息
                ReqBanktransferQry req1 = new ReqBanktransferQry();
                ClientService.GetInstance().ReqBankTransferQry(req1, BindUserBase);
                this.QryMoney(BindUserBase);
            }
            else
            {
                NLogger.LogBusiInfo(value.ErrorInfo, "");
            }
        }

        /// <summary>
        /// 流水查询返回
        /// </summary>
        /// <param name="value"></param>
        public void RspjourQryRecv(RspjourQry value)
        {
            if (value == null)
                return;
            // Journal rows are matched to the bound account through StockAccount and AccountID.
            if (value.StockAccount != BindUserBase?.AccountID)
                return;

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
            {
                if (FundInfoList.Count() == 0)
                {
                    // BeforBalance is derived as PostBalance minus OccurBalance; for example, a
                    // post balance of 1000 after a movement of 200 gives 800 before.
                    value.BeforBalance = value.PostBalance - value.OccurBalance;
                    FundInfoList.Add(value);
                    return;
                }

                // SerialNo 流水号
                if (FundInfoList.Where(o => o.SerialNo == value.SerialNo).Count() == 0)
                {
                    value.BeforBalance = value.PostBalance - value.OccurBalance;
                    // New serial numbers are inserted at index 0, so later replies appear above
                    // earlier ones; a serial number already in the list is ignored.
                    FundInfoList.Insert(0, value);
                }
            }));
        }
        #endregion

        #region 事件

        /// <summary>
        /// 切换资金账户
        /// </summary>
        public void switchAccount(UserBase user)
        {
            // The bank account cache and the bank, transfer and journal queries use BindUserBase,
            // while the fund query uses user. BindUserBase must therefore already hold the new
            // account when this runs.
            Balance = "";
            BankNameList.Clear();
            this.BankItem = null;

            ObservableCollection<RspClientBankacctQry> qrys;
            // A cached account refills BankNameList at once and selects its first bank; an
            // uncached account triggers a query whose replies fill the list and cache.
            if (_clientBankacctDict.TryGetValue(BindUserBase, out qrys))
            {
                foreach (var item in qrys)
                {
                    BankNameList.Add(item);
                }

                this.BankItem = qrys.FirstOrDefault();
            }
            else
            {
                ReqClientBankacctQry req = new ReqClientBankacctQry();
                ClientService.GetInstance().ReqClientBankAccountQry(req, BindUserBase);
            }

            // MoneyList is rebuilt from the new account's fund replies; DefaultMoney is not reset,
            // so the previous currency stays selected if the new account reports it.
            this.MoneyList.Clear();

            this.QryMoney(user);
          
            //银行信息重新显示
            BankInfoList.Clear();
            // Each list is cleared before its query so that the merge logic in the reply handlers
            // starts from empty.
            ReqBanktransferQry req1 = new ReqBanktransferQry();
            ClientService.GetInstance().ReqBankTransferQry(req1, BindUserBase);
            //账户信息重新显示
            FundInfoList.Clear();
            ReqjourQry req2 = new ReqjourQry();
            ClientService.GetInstance().ReqjourQry(req2, BindUserBase);

        }

        /// <summary>
        /// 期货资金查询返回
        /// </summary>
        /// <param name="t"></param>
        /// <param name="user"></param>
        public void RspFutuQryFundReceive(RspFutuQryFund t, UserBase user)
        {
            // Replies for an account other than the bound one are ignored.
            if (this.BindUserBase != user)
                return;

            if (t == null || string.IsNullOrWhiteSpace(t.MoneyType))
            {
                Balance = "";
                return;
            }

            #region 判断资金类型
            // The first character of MoneyType is the currency code; for example, "1" gives '1',
            // which GetMoneyType maps to the USD entry.
            var moneyType = t.MoneyType[0];
          
            var tempMoney = this.MoneyList.FirstOrDefault(o => o.TypeNo == moneyType);

            if (tempMoney == null)
            {
                tempMoney = GetMoneyType(moneyType);

                // Invoke is synchronous, so the new currency is in MoneyList before the handler
                // continues.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.MoneyList.Add(tempMoney);
                }));
            }

            // The first currency that any fund reply reports becomes the default until
            // SwitchMoneyType changes it.
            if (DefaultMoney == null) DefaultMoney = tempMoney;
            #endregion

            ObservableCollection<RspFutuQryFund> temp;
            if (_futuFundDict.TryGetValue(BindUserBase, out temp))
            {
                // Cached fund rows are keyed by the MoneyType string, so each currency is stored
                // only once per account. A later reply for a cached currency replaces the cached
                // row, and Balance is shown from it.
                var cached = temp.FirstOrDefault(x => x.MoneyType == t.MoneyType);
                if (cached == null)
                {
                    temp.Add(t);
                }
                else
                {
                    temp[temp.IndexOf(cached)] = t;
                }
            }
            else
            {
                temp = new ObservableCollection<RspFutuQryFund>();
                temp.Add(t);
                _futuFundDict.Add(BindUserBase, temp);
            }

            ObservableCollection<RspFutuQryFund> futus = new ObservableCollection<RspFutuQryFund>();
            // The entry for BindUserBase exists after the step above, so futus is the cached
            // collection.
            _futuFundDict.TryGetValue(BindUserBase, out futus);

            // The cache is matched against the default currency's code as a string; for example,
            // TypeNo '1' matches the row whose MoneyType is "1".
            var fund = futus.FirstOrDefault(c => c.MoneyType == DefaultMoney?.TypeNo.ToString());

            // F2 gives two decimals, such as 1234.5 shown as "1234.50"; with no matching row,
            // Balance becomes null.
            Balance = fund?.FetchBalance.ToString("F2");

          
        }


        /// <summary>
        /// 证券资金查询返回
        /// </summary>
        /// <param name="fund"></param>
        /// <param name="user"></param>
        public void RspSecuQryFund(RspSecuQryFund fund, UserBase user)
        {
            if (this.BindUserBase != user)
                return;

            // Like the futures handler, this handler tests MoneyType for null or blank before
            // indexing its first character.
            if (fund == null || string.IsNullOrWhiteSpace(fund.MoneyType))
            {
                Balance = "";
                return;
            }
            #region 判断资金类型
            // Uses the first character as the currency code, as in the futures handler.
            var moneyType = fund.MoneyType[0];

            var tempMoney = this.MoneyList.FirstOrDefault(o => o.TypeNo == moneyType);

            if (tempMoney == null)
            {
                tempMoney = GetMoneyType(moneyType);

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.MoneyList.Add(tempMoney);
                }));
            }

            if (DefaultMoney == null) DefaultMoney = tempMoney;
            #endregion

            ObservableCollection<RspSecuQryFund> temp;
            if (_secuFundDict.TryGetValue(BindUserBase, out temp))
            {
                // Rows are keyed by the MoneyType string; a later reply for a cached currency
                // replaces the stored row.
                var cached = temp.FirstOrDefault(x => x.MoneyType == fund.MoneyType);
                if (cached == null)
                {
                    temp.Add(fund);
                }
                else
                {
                    temp[temp.IndexOf(cached)] = fund;
                }
            }
            else
            {
                temp = new ObservableCollection<RspSecuQryFund>();
                temp.Add(fund);
                _secuFundDict.Add(BindUserBase, temp);
            }

            ObservableCollection<RspSecuQryFund> futus = new ObservableCollection<RspSecuQryFund>();
            _secuFundDict.TryGetValue(BindUserBase, out futus);

            // Shows the cached row for the default currency, or null if that currency has no
            // cached row.
            var fundRes = futus.FirstOrDefault(c => c.MoneyType == DefaultMoney?.TypeNo.ToString());

            Balance = fundRes?.FetchBalance.ToString("F2");

        }


        /// <summary>
        /// 期权资金查询返回
        /// </summary>
        /// <param name="fund"></param>
        /// <param name="user"></param>
        public void RspSoptQryFund(SpeedRspQryTradingAccountField fund, UserBase user)
        {
            // Also returns when no account is bound, before any cache key is needed.
            if (this.BindUserBase == null || this.BindUserBase != user )
                return;
            if (fund == null )
            {
                Balance = "";
                return;
            }
            #region 判断资金类型
            // MoneyType is already a character code here and is compared with TypeNo without
            // conversion.
            var moneyType = fund.MoneyType;

            var tempMoney = this.MoneyList.FirstOrDefault(o => o.TypeNo == moneyType);

            if (tempMoney == null)
            {
                tempMoney = GetMoneyType(moneyType);

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.MoneyList.Add(tempMoney);
                }));
            }

            if (DefaultMoney == null) DefaultMoney = tempMoney;
            #endregion

            ObservableCollection<SpeedRspQryTradingAccountField> temp;
            if (_soptFundDict.TryGetValue(BindUserBase, out temp))
            {
                // Unlike the other two fund handlers, this one keeps the first row per currency
                // and does not replace it, so Balance comes from the row cached first for that
                // currency.
                if (temp.FirstOrDefault(x => x.MoneyType == fund.MoneyType) == null)
                {
                    temp.Add(fund);
                }
            }
            else
            {
                temp = new ObservableCollection<SpeedRspQryTradingAccountField>();
                temp.Add(fund);
                _soptFundDict.Add(BindUserBase, temp);
            }

            ObservableCollection<SpeedRspQryTradingAccountField> sopts = new ObservableCollection<SpeedRspQryTradingAccountField>();
            _soptFundDict.TryGetValue(BindUserBase, out sopts);

            var fundRes = sopts.FirstOrDefault(c => c.MoneyType == DefaultMoney?.TypeNo);

            // Options accounts show WithdrawBalance rather than FetchBalance, with the same
            // two-decimal format.
            Balance = fundRes?.WithdrawBalance.ToString("F2");

        }

        /// <summary>
        /// 查询资金
        /// </summary>
        /// <param name="user"></param>
        void QryMoney(UserBase user)
        {
            // A null account sends nothing, so Balance and MoneyList keep their current values.
            if (user == null)
                return;
            var req = new ReqQryField();
                      
            // The results do not come back through this method; Balance and MoneyList change only
            // when a fund reply event arrives.
            ClientService.GetInstance().QryFunds(req, user);
        }

        /// <summary>
        /// 转换资金币种
        /// </summary>
        /// <param name="money"></param>
        /// <returns></returns>
        MoneyType GetMoneyType(char money)
        {
            MoneyType mone = new MoneyType();
            // Codes '0', '1' and '2' map to the RMB, USD and HKD resource names; any other code
            // returns the MoneyType with its TypeNo and TypeName not set here.
            switch (money)
            {
                case '0':
                    mone.TypeNo = '0';
                    mone.TypeName = ResourceUtility.LoadString("RMB");
                    break;
                case '1':
                    mone.TypeNo = '1';
                    mone.TypeName = ResourceUtility.LoadString("USD");
                    break;
                case '2':
                    mone.TypeNo = '2';
                    mone.TypeName = ResourceUtility.LoadString("HKD");
                    break;
            }
            return mone;
        }
        #endregion



    }

}
