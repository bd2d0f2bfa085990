/*
 * Drives a two-step fund transfer between two users' fund accounts through a bank that both users
 * hold, as a WPF view model. On load it lists the users, asks for each chosen user's bank accounts
 * with request IDs 8001 (outgoing side) and 8000 (incoming side), subscribes to the client
 * service's response events and starts a 200 ms timer. The transfer command only fills the shared
 * TransVarState and marks it as running. On each tick the timer reads the operation type and sends
 * a transfer or a status query, and the response callbacks move the state on to its next step. The
 * unload command detaches the handlers and stops the timer.
 */
namespace Prironor.Plugin.Fund.ViewModel
{
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;

using Prironor.Log;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using System.Windows.Threading;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;

internal class FundManageViewModel : ViewModelBase
{
    #region 私有参数

    /// <summary>
    /// Created by LoadedCommand and stopped and set to null by UnLoadedCommand; its ticks send
    /// every transfer and query request.
    /// </summary>
    private DispatcherTimer m_timer = null;

    /// <summary>
    /// Set to true only on the failure branch of InformError.
    /// </summary>
    private bool _isClosing = false;

    /// <summary>
    /// State shared by TransferBanlance, timer_Tick and both transfer callbacks: operation type,
    /// running flag, direction, entrust number, amount, passwords, and the bank and user for each
    /// step.
    /// </summary>
    private TransVarState _transVarState;

    /// <summary>
    /// Accounts from responses tagged 8001 (OutFundUser's query), kept to one entry per BankNo.
    /// </summary>
    private List<RspClientBankacctQry> mOutBankList;
    /// <summary>
    /// Accounts from responses tagged 8000 (InFundUser's query), kept to one entry per BankNo.
    /// </summary>
    private List<RspClientBankacctQry> mInBankList;

    #endregion

    private List<RspClientBankacctQry> OutBankList
    {
        get { return this.mOutBankList; }
        set { this.mOutBankList = value; }
    }

    private List<RspClientBankacctQry> InBankList
    {
        get { return this.mInBankList; }
        set { this.mInBankList = value; }
    }

    /// <summary>
    /// Filled once by LoadedCommand from the client service's users; ObservableCollection so bound
    /// views see each Add.
    /// </summary>
    public ObservableCollection<UserBase> UserList { get; set; }
    /// <summary>
    /// Holds only the accounts common to both users' lists, and is rebuilt by ModifyBankInfo.
    /// </summary>
    public ObservableCollection<RspClientBankacctQry> BankList { get; set; }

    #region 修改的属性


    /// <summary>
    /// Reset to the first entry of BankList after each rebuild; TransferCommand refuses to run
    /// while it is null.
    /// </summary>
    public RspClientBankacctQry OperateBank
    {
        get { return GetValue(() => OperateBank); }
        set { SetValue(() => OperateBank, value); }
    }

    /// <summary>
    /// Progress text for the running transfer; on failure it holds the raw error text from the
    /// service response.
    /// </summary>
    public string Message
    {
        get { return GetValue(() => Message); }
        set { SetValue(() => Message, value); }
    }

    /// <summary>
    /// Amount to move; TransferCommand rejects values of zero or less and copies the value into
    /// OccurBalance.
    /// </summary>
    public double Balance
    {
        get { return GetValue(() => Balance); }
        set { SetValue(() => Balance, value); }
    }

    public string FundPassword
    {
        get { return GetValue(() => FundPassword); }
        set { SetValue(() => FundPassword, value); }
    }

    public string BankPassword
    {
        get { return GetValue(() => BankPassword); }
        set { SetValue(() => BankPassword, value); }
    }

    /// <summary>
    /// User whose fund account is debited in step one; after changing it,
    /// SwitchOutFundAccountCommand must run so the bank list is queried again.
    /// </summary>
    public UserBase OutFundUser
    {
        get { return GetValue(() => OutFundUser); }
        set { SetValue(() => OutFundUser, value); }
    } 

    public UserBase InFundUser
    {
        get { return GetValue(() => InFundUser); }
        set { SetValue(() => InFundUser, value); }
    }
    #endregion

    /// <summary>
    /// Starts with empty lists and an idle transfer state; nothing is queried until LoadedCommand
    /// runs.
    /// </summary>
    public FundManageViewModel()
    {
        this._isClosing = false;

        this._transVarState = new TransVarState();

        UserList = new ObservableCollection<UserBase>();

        BankList = new ObservableCollection<RspClientBankacctQry>();

        this.mOutBankList = new List<RspClientBankacctQry>();
        this.mInBankList = new List<RspClientBankacctQry>();
    }

    #region 页面初始化和注销
    /// <summary>
    /// The request ID is echoed in each response, and OnRspClientBankacctQry uses it to pick the
    /// list that receives the account.
    /// </summary>
    private void QryFundAccount(UserBase user, int reqid)
    {
        ReqClientBankacctQry req = new ReqClientBankacctQry();
        req.RequestID = reqid;

        ClientService.GetInstance().ReqClientBankAccountQry(req, user);
    }

    /// <summary>
    /// The getter builds a new RelayCommand on each read.
    /// </summary>
    public ICommand LoadedCommand
    {
        get
        {
            return new RelayCommand(() =>
            {
                foreach (UserBase user in new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers()))
                {
                    UserList.Add(user);
                }

                this.OutFundUser = this.UserList.FirstOrDefault();

                /// 查银行
                if (this.OutFundUser != null)
                {
                    this.QryFundAccount(this.OutFundUser, 8001);
                }

                // With two or more users the incoming side is the second user; with a single user
                // both steps use that same user.
                if (this.UserList.Count > 1)
                {
                    this.InFundUser = this.UserList[1];
                }
                else
                {
                    this.InFundUser = this.UserList.FirstOrDefault();
                }

                /// 查银行
                if (this.InFundUser != null)
                {
                    this.QryFundAccount(this.InFundUser, 8000);
                }
                
                /// 注册回调
                ClientService.GetInstance().RspClientBankacctQryNotify += new Action<UserBase, RspClientBankacctQry,bool>(OnRspClientBankacctQry);
                ClientService.GetInstance().RspBankTransferNotify += new Action<RspBankTransfer>(OnRspBankTransfer);
                ClientService.GetInstance().RspBanktransferQryNotify += new Action<RspBanktransferQry>(OnRspBanktransferQry);
                
                /// 定时监控状态
                m_timer = new DispatcherTimer();
                // Tick every 200 ms.
                m_timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                this.m_timer.Tick += new EventHandler(timer_Tick);
                this.m_timer.Start();
            });
        }
    }

    /// <summary>
    /// Runs on the dispatcher and does nothing unless a transfer is running. WaitOutBalance and
    /// WaitInBalance fall to default, so nothing is sent again while a transfer response is
    /// pending.
    /// </summary>
    void timer_Tick(object sender, EventArgs e)
    {
        if (this._transVarState.IsExec())
        {
            OperType operTmp = this._transVarState.GetOperType();
            switch (operTmp)
            {
                case OperType.OutBalance:
                    // Changing the type before sending keeps the next tick from sending this
                    // transfer a second time.
                    this._transVarState.SetOperType(OperType.WaitOutBalance);
                    this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG08");

                    ReqBankTransfer reqTmp = new ReqBankTransfer();
                    reqTmp.TransferDirection = '2';         //转账方向
                    reqTmp.BankNo = this._transVarState.GetOutBank().BankNo; //银行代码
                    reqTmp.FundPassword = this._transVarState.GetFundPassWord();   //资金密码
                    reqTmp.BankPassword = this._transVarState.GetBankPassWord();    //银行密码
                    reqTmp.MoneyType = "RMB";            //币种,写死了
                    reqTmp.OccurBalance = this._transVarState.OccurBalance;    //转账金额

                    this._transVarState.Direction = reqTmp.TransferDirection;
                    // -1 keeps the query branch idle until OnRspBankTransfer stores the entrust
                    // number that the service returned.
                    this._transVarState.EntrustNo = -1;
                    ClientService.GetInstance().ReqBankTransfer(reqTmp, this._transVarState.GetOutOperUser());
                    break;
                case OperType.QryOutBalance:
                    // The query is sent again on every tick, about five times a second, until
                    // OnRspBanktransferQry moves the state away from QryOutBalance.
                    if (this._transVarState.EntrustNo > 0)
                    {
                        this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG10");

                        ReqBanktransferQry qryTmp = new ReqBanktransferQry();
                        qryTmp.EntrustNo = this._transVarState.EntrustNo;
                        ClientService.GetInstance().ReqBankTransferQry(qryTmp, this._transVarState.GetOutOperUser());
                    }
                    break;
                case OperType.InBalance:
                    // Reached only after step one's query reports status '2'; this sends the
                    // bank-to-fund-account step.
                    this._transVarState.SetOperType(OperType.WaitInBalance);
                    this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG10");

                    ReqBankTransfer reqTmp2 = new ReqBankTransfer();
                    reqTmp2.TransferDirection = '1';         //转账方向
                    reqTmp2.BankNo = this._transVarState.GetInBank().BankNo; //银行代码
                    reqTmp2.FundPassword = this._transVarState.GetInFundPassWrod();   //资金密码
                    reqTmp2.BankPassword = this._transVarState.GetBankPassWord();    //银行密码
                    reqTmp2.MoneyType = "RMB";            //币种,写死了
                    reqTmp2.OccurBalance = this._transVarState.OccurBalance;    //转账金额

                    this._transVarState.Direction = reqTmp2.TransferDirection;
                    this._transVarState.EntrustNo = -1;
                    ClientService.GetInstance().ReqBankTransfer(reqTmp2, this._transVarState.GetInOperUser());
                    break;
                case OperType.QryInBalance:
                    if (this._transVarState.EntrustNo > 0)
                    {
                        this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG12");

                        ReqBanktransferQry qryTmp2 = new ReqBanktransferQry();
                        qryTmp2.EntrustNo = this._transVarState.EntrustNo;
                        ClientService.GetInstance().ReqBankTransferQry(qryTmp2, this._transVarState.GetInOperUser());
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public ICommand UnLoadedCommand
    {
        get
        {
            return new RelayCommand(() =>
            {
                // Removing a new delegate instance works because delegates compare equal when
                // their target and method match.
                ClientService.GetInstance().RspClientBankacctQryNotify -= new Action<UserBase, RspClientBankacctQry,bool>(OnRspClientBankacctQry);
                ClientService.GetInstance().RspBankTransferNotify -= new Action<RspBankTransfer>(OnRspBankTransfer);
                ClientService.GetInstance().RspBanktransferQryNotify -= new Action<RspBanktransferQry>(OnRspBanktransferQry);

                // The null check lets unload run before any load, or run twice, without error.
                if (this.m_timer != null)
                {
                    this.m_timer.Stop();
                    this.m_timer.Tick -= new EventHandler(timer_Tick);
                    this.m_timer = null;
                }
            });
        }
    }
    #endregion

    #region 银行查询

    public ICommand SwitchOutFundAccountCommand
    {
        get
        {
            return new RelayCommand(() => 
            {
                // Clears the old user's accounts; BankList keeps its entries until this query's
                // final row triggers ModifyBankInfo.
                this.mOutBankList.Clear();
                if (this.OutFundUser != null)
                {
                    this.QryFundAccount(this.OutFundUser, 8001);
                }
            });
        }
    }

    public ICommand SwitchInFundAccountCommand
    {
        get
        {
            return new RelayCommand(() =>
            {
                this.mInBankList.Clear();
                if (this.InFundUser != null)
                {
                    this.QryFundAccount(this.InFundUser,8000);
                }

            });
        }
    }

    /// <summary>
    /// Called once for each account row; isEnd marks the last row of a query. The row is recorded
    /// at once, and the bank list is rebuilt only at the end.
    /// </summary>
    public void OnRspClientBankacctQry(UserBase user, RspClientBankacctQry value, bool isEnd)
    {
        if (value == null || string.IsNullOrWhiteSpace(value.BankNo))
        {
            return;
        }
        List<RspClientBankacctQry> listBank = null;
        if (value.RequestID == 8001)
        {
            listBank = this.mOutBankList;
        }
        else if (value.RequestID == 8000)
        {
            listBank = this.mInBankList;
        }
        else
        {
            return;
        }

        // A row whose BankNo is already listed is ignored, so the first row for each bank is kept.
        if (listBank.FirstOrDefault(x => x.BankNo == value.BankNo) == null)
        {
            listBank.Add(value);
        }

        // The rebuild is posted to the application dispatcher, where the bound BankList may be
        // changed.
        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=> 
        {
            if (isEnd)
            {
                this.ModifyBankInfo();
            }
        }));
    }

    /// <summary>
    /// Runs after either query ends, so if the other side has not answered yet the result may be
    /// empty; it is filled in when that side's last row arrives. Intersect returns entries from the
    /// outgoing list: with A and B out and B and C in, BankList holds the outgoing B, as far as
    /// BankAccountComparer matches them.
    /// </summary>
    private void ModifyBankInfo()
    {
        this.BankList.Clear();

        List<RspClientBankacctQry> ListBanks = this.mOutBankList.Intersect(this.mInBankList, new BankAccountComparers.BankAccountComparer()).ToList();

        foreach (RspClientBankacctQry msg in ListBanks)
        {
            this.BankList.Add(msg);
        }

        this.OperateBank = this.BankList.FirstOrDefault();
    }
    #endregion

    #region 转账

    public ICommand TransferCommand
    {
        get
        {
            return new RelayCommand<object>(
                (object para) =>
                {
                    // The parameter must be an object array whose first two items are the encoded
                    // fund and bank passwords; any other shape throws at the cast.
                    object[] ary = (object[])para;
                    string fundPwd = HsSecureTextBox.Decode((string)ary[0]);  //这里需要传解码后的密码
                    string bankPwd = HsSecureTextBox.Decode((string)ary[1]);

                    // Any missing user, bank or password, or an amount such as 0, shows a message
                    // box and starts nothing.
                    if (this.OutFundUser == null || this.InFundUser == null || this.OperateBank == null ||
                        fundPwd == null || bankPwd == null || Balance <= 0)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG22"), ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG21"));
                        return;
                    }

                    // This text is set even when TransferBanlance then returns because a transfer
                    // is already running.
                    this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG07");

                    TransferBanlance(this.OutFundUser, this.InFundUser, this.OperateBank, fundPwd, bankPwd, Balance);
                });
        }
    }

    /// <summary>
    /// Only records the transfer in _transVarState and returns; a call made while a transfer is
    /// running is ignored. The timer sends the actual requests.
    /// </summary>
    private void TransferBanlance(UserBase outUser, UserBase inUser, RspClientBankacctQry BankAcct, string fundPwd, string bankPwd, double tranAmt)
    {
        /// 转银行
        if (this._transVarState.IsExec())  //操作过程中不能交易
        {
            return;
        }

        this._transVarState.SetOperType(OperType.OutBalance);

        this._transVarState.EntrustNo = -1;
        this._transVarState.SetOutBankNo(fundPwd);
        this._transVarState.SetOutFundPwd(fundPwd);
        this._transVarState.SetOutBankPwd(bankPwd);
        this._transVarState.OccurBalance = tranAmt;
        // The withdrawal bank is looked up by the chosen account's BankAccount and the deposit
        // bank by its BankNo, in each user's list. If no match is found, null is stored, and the
        // timer later reads BankNo from it.
        this._transVarState.SetOutBank(this.OutBankList.Where(bank => bank.BankAccount == BankAcct.BankAccount).FirstOrDefault());
        this._transVarState.SetInBank(this.InBankList.Where(bank => bank.BankNo == BankAcct.BankNo).FirstOrDefault());
        this._transVarState.SetOutOperUser(outUser);
        this._transVarState.SetInOperUser(inUser);

        // Set last, so the next tick sees a complete state and sends step one.
        this._transVarState.SetExec(true);  //转账中
    }

    #region 银行查请求方法回调
    /// <summary>
    /// An error ends the whole transfer. On success the matching query state is chosen from the
    /// stored direction, and the positive entrust number switches on timer_Tick's query branch.
    /// </summary>
    public void OnRspBankTransfer(RspBankTransfer value)
    {
        if (value.ErrorNo != 0)
        {
            this._transVarState.SetExec(false);
            this._transVarState.SetOperType(OperType.UnKnow);

            this.InformError(false, value.ErrorInfo);
        }
        else
        {
            if (this._transVarState.Direction == '2')    //资金账号 --> 银行 转出 银行去查
            {
                this._transVarState.SetOperType(OperType.QryOutBalance);
            }
            else
            {
                this._transVarState.SetOperType(OperType.QryInBalance);
            }
            this._transVarState.EntrustNo = value.EntrustNo;
        }
    }

    public void OnRspBanktransferQry(RspBanktransferQry value)
    {
        if (new char[] { '0', '1', '3', '4', 'N', 'W' }.Contains(value.BktransStatus))   //当前状态未知，等会继续查
        {
            return;
        }

        // Replies for another entrust are dropped. For example, a late reply for step one that
        // arrives after step two began would otherwise be read against direction '1' and report
        // success too soon.
        if (this._transVarState.EntrustNo != value.EntrustNo)
        {
            return;
        }

        if (value.BktransStatus == '2')  //当前转账成功
        {
            if (this._transVarState.Direction == '2')  //只有转入转出银行才都转入才执行
            {
                // Step one is done, so the next tick sends step two.
                this._transVarState.SetOperType(OperType.InBalance);
            }
            else //第二步查询转入成功，
            {
                // On the success branch InformError ignores the text it is passed.
                this.InformError(true, this.Message);
                this._transVarState.SetExec(false);
            }
        }
        else
        {
            // Any status other than '2' and the waiting ones ends the transfer and shows the
            // service's remark.
            this._transVarState.SetExec(false);
            this._transVarState.SetOperType(OperType.UnKnow);

            this.InformError(false, value.Remark);
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Success shows the fixed completion text. Failure sets _isClosing and shows the given text as
    /// it is.
    /// </summary>
    private void InformError(bool bsuccess, string errorMsg)
    {
        if (bsuccess)//成功
        {
            this.Message = ResourceUtility.LoadString("I_PLUGIN_TXT_FUND_MSG11");
        }
        else
        {
            this._isClosing = true;
            this.Message = errorMsg;
        }
    }
}
}
