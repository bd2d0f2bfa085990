/*
 * Backs a trading tools panel that lists the user's option and securities accounts, tracks which
 * one is selected and shows that account's fund figures. Init builds the account list, selects the
 * first entry, registers it with ClientService and subscribes to the event aggregator and to the
 * two fund notifications. Fund callbacks arrive with the account they belong to, are dropped
 * unless that account is the selected one, and are applied on the UI dispatcher. Choosing an
 * account with a blank AccountID opens a login for a securities entry, and MsgHandle later swaps
 * that blank entry for the logged-in account.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using System.Windows;
using System.Windows.Input;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Public;

namespace Prironor.Plugin.OptionTrade.ViewModel
{
    public class TradeToolsVm : INotifyPropertyChanged, IHandle<UserBase>
    {
        #region 变量定义
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for bindings; the null check skips the call when nothing is
        /// subscribed.
        /// </summary>
        public void NotifyPropertyChange(String propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The selected account; the fund callbacks compare incoming accounts against it by
        /// reference.
        /// </summary>
        private UserBase _BindUserBase;
        private ObservableCollection<UserBase> _BindUserBases;

        private double m_Equity = 0;              //客户权益
        private double m_AvailableBalance = 0;    //可用资金
        private double m_Margin = 0;              //持仓保证金
        private double m_Commission = 0;          //手续费
        private double m_PositionProfit = 0;      //持仓盈亏
        private string m_RiskDegree = "0";         //风险度
        private string m_HedgeRiskDegree = "0"; //动态权益占比

        /// <summary>
        /// 总资产
        /// </summary>
        private Double _TotalAsset;
        /// <summary>
        /// 可取资金
        /// </summary>
        private double _EnableBalance;
        /// <summary>
        /// 证券持仓收益
        /// </summary>
        private Double _SumIncome;
        /// <summary>
        /// Only one of the two fund panels is visible at a time: option funds for OC accounts,
        /// securities funds for SECU accounts.
        /// </summary>
        private Visibility _SoptFundVisibility;
        private Visibility _SecuFundVisibility;
        #endregion

        #region 构造函数
        public TradeToolsVm()
        {
            Init();
        }
        #endregion

        #region 绑定属性
        /// <summary>
        /// Notifies only when the reference changes, so reassigning the same account raises no
        /// event.
        /// </summary>
        public UserBase BindUserBase
        {
            get
            {
                return _BindUserBase;
            }

            set
            {
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    NotifyPropertyChange("BindUserBase");
                }
            }
        }

        /// <summary>
        /// 所有账户
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return _BindUserBases; }
            set
            {
                _BindUserBases = value;
                NotifyPropertyChange("BindUserBases");
            }
        }

        /// <summary>
        /// 客户权益
        /// </summary>
        public double Equity
        {
            get
            {
                return m_Equity;
            }
            set
            {
                m_Equity = value;
                NotifyPropertyChange("Equity");
            }
        }

        /// <summary>
        /// 可用资金
        /// </summary>
        public double AvailableBalance
        {
            get
            {
                return m_AvailableBalance;
            }
            set
            {
                m_AvailableBalance = value;
                NotifyPropertyChange("AvailableBalance");
            }
        }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double Margin
        {
            get
            {
                return m_Margin;
            }
            set
            {
                m_Margin = value;
                NotifyPropertyChange("Margin");
            }
        }

        /// <summary>
        /// 手续费
        /// </summary>
        public double Commission
        {
            get
            {
                return m_Commission;
            }
            set
            {
                m_Commission = value;
                NotifyPropertyChange("Commission");
            }
        }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double PositionProfit
        {
            get
            {
                return m_PositionProfit;
            }
            set
            {
                m_PositionProfit = value;
                NotifyPropertyChange("PositionProfit");
            }
        }

        /// <summary>
        /// 风险度
        /// </summary>
        public string RiskDegree
        {
            get
            {
                return m_RiskDegree;
            }
            set
            {
                m_RiskDegree = value;
                NotifyPropertyChange("RiskDegree");
            }
        }

        /// <summary>
        /// 动态权益占比
        /// </summary>
        public string HedgeRiskDegree
        {
            // Unlike the other fund setters, this one skips notification when the text is
            // unchanged.
            get
            {
                return m_HedgeRiskDegree;
            }
            set
            {
                if (m_HedgeRiskDegree != value)
                {
                    m_HedgeRiskDegree = value;
                    NotifyPropertyChange("HedgeRiskDegree");
                }
            }
        }
        public double TotalAsset
        {
            get { return _TotalAsset; }
            set
            {
                _TotalAsset = value;
                NotifyPropertyChange("TotalAsset");
            }
        }

        public double EnableBalance
        {
            get { return _EnableBalance; }
            set
            {
                _EnableBalance = value;
                NotifyPropertyChange("EnableBalance");
            }
        }

        public double SumIncome
        {
            get { return _SumIncome; }
            set
            {
                _SumIncome = value;
                NotifyPropertyChange("SumIncome");
            }
        }

        public Visibility SoptFundVisibility
        {
            get { return _SoptFundVisibility; }
            set
            {
                _SoptFundVisibility = value;
                NotifyPropertyChange("SoptFundVisibility");
            }
        }

        public Visibility SecuFundVisibility
        {
            get { return _SecuFundVisibility; }
            set
            {
                _SecuFundVisibility = value;
                NotifyPropertyChange("SecuFundVisibility");
            }
        }
        #endregion

        #region 绑定方法
        /// <summary>
        /// A new RelayCommand is built on every get; it ignores its parameter and acts on the
        /// currently selected account.
        /// </summary>
        public ICommand FundAccountChangedCommand
        {
            get
            {
                return new RelayCommand<object>(o => OnFundAccountChanged(_BindUserBase));
            }
        }
        #endregion

        #region 程序函数
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The backing fields are written directly, so no change notification is raised for the
            // default visibility.
            _SoptFundVisibility = Visibility.Visible;
            _SecuFundVisibility = Visibility.Collapsed;
            Equity = 0;    //客户权益
            AvailableBalance = 0;    //可用资金
            Margin = 0;              //持仓保证金
            Commission = 0;          //手续费
            PositionProfit = 0;      //持仓盈亏
            RiskDegree = "0";          //风险度
            HedgeRiskDegree = "0";     //对冲风险度
            // The setters are used here, so bound views are reset to zero.
            TotalAsset = 0; //总资产
            EnableBalance = 0;//可取资金
            SumIncome = 0;//证券持仓收益

            // Order of the list is OC accounts first, then SECU, so the default selection is an
            // option account whenever one exists.
            BindUserBases = new ObservableCollection<UserBase>();
            foreach (UserBase obj in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.OC))
            {
                BindUserBases.Add(obj);
            }
            foreach (UserBase obj in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.SECU))
            {
                BindUserBases.Add(obj);
            }
            // With no SECU account available but securities online login enabled, a placeholder
            // with a blank AccountID is added; selecting it later triggers the login window.
            if (!BindUserBases.Any(u => u.BusiType == BusiType.SECU) && ConfigManager.GetInstance().ProgramConfig.IsSecuOnlineLogin)
            {
                BindUserBases.Add(new UserBase()
                {
                    Remark = "证券账户",
                    AccountID = "",
                    BusiType = BusiType.SECU
                });
            }
            // The selected account is null when the list is empty, and that null is still passed
            // to ClientService.
            BindUserBase = BindUserBases.FirstOrDefault();
            ClientService.GetInstance().SetCurUserBase(BindUserBase);

            // Registers for UserBase messages, which are handled in MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);

            //期权资金
            ClientService.GetInstance().SoptFundNotify += OnSoptFundNotify;

            //证券资金
            ClientService.GetInstance().RspSecuQryFundNotify += OnSecuFundNotify;
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void UnLoad()
        {
            // Detaches only the two fund notifications that Init attached.
            ClientService.GetInstance().SoptFundNotify -= OnSoptFundNotify;
            ClientService.GetInstance().RspSecuQryFundNotify -= OnSecuFundNotify;
        }

        /// <summary>
        /// A blank AccountID marks a placeholder entry, so it starts a login instead of switching
        /// accounts.
        /// </summary>
        internal void OnFundAccountChanged(UserBase o)
        {
            //登录
            if (string.IsNullOrWhiteSpace(o.AccountID))
            {
                ShowLoginIfNeeded(o.BusiType);
                return;
            }
            //切换账户
            FundAccountChanged1(o);
        }

        /// <summary>
        /// Makes the account current in the view and in ClientService, then switches the visible
        /// fund panel; a BusiType other than OC or SECU leaves both visibilities unchanged.
        /// </summary>
        private void FundAccountChanged1(UserBase o)
        {
            if (BindUserBase != o)
            {
                BindUserBase = o;
            }
            ClientService.GetInstance().SetCurUserBase(BindUserBase);

            if (o.BusiType == BusiType.OC)
            {
                SoptFundVisibility = Visibility.Visible;
                SecuFundVisibility = Visibility.Collapsed;
            }

            else if (o.BusiType == BusiType.SECU)
            {
                SecuFundVisibility = Visibility.Visible;
                SoptFundVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Only SECU opens the login window, passing the enum's integer value; other types do
        /// nothing.
        /// </summary>
        internal void ShowLoginIfNeeded(BusiType type)
        {
            if (type == BusiType.SECU)
            {
                PBoxContext.ShowLoginWindow((int)type);
            }
        }

        /// <summary>
        /// Handles option fund results, ignoring null results and any account that is not the
        /// selected one.
        /// </summary>
        private void OnSoptFundNotify(SpeedRspQryTradingAccountField o, UserBase p)
        {
            if (o == null)
            {
                return;
            }

            // Results can arrive off the UI thread, so the updates are posted to the dispatcher;
            // without Application.Current the update is dropped.
            if (p == BindUserBase)
                if (Application.Current != null)
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        Equity = o.Equity;//客户权益
                        AvailableBalance = o.AvailableBalance;//可用资金
                        Margin = o.Margin;//持仓保证金
                        Commission = o.Commission;//手续费
                        PositionProfit = o.PositionProfit;//持仓盈亏
                        // Risk values are shown as percentage text, e.g. a RiskDegree of 12.5
                        // becomes "12.5%".
                        RiskDegree = string.Format("{0}%", o.RiskDegree);//风险度
                        HedgeRiskDegree = string.Format("{0}%", o.HedgeRiskDegree);//对冲风险度
                    }));
        }

        /// <summary>
        /// Handles securities fund results, ignoring null results and any account that is not the
        /// selected one.
        /// </summary>
        private void OnSecuFundNotify(RspSecuQryFund o, UserBase p)
        {
            if (o == null)
            {
                return;
            }
            if (p == BindUserBase)
            {
                // Posted to the dispatcher so the bound properties change on the UI thread.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    TotalAsset = o.TotalAsset;//总资产
                    EnableBalance = o.EnableBalance;//可取资金
                    SumIncome = o.SumIncome;//证券持仓收益
                }));
            }
        }

        /// <summary>
        /// Handles a newly logged-in account and replaces the matching placeholder; accounts
        /// already in the list by AccountID are ignored.
        /// </summary>
        public void MsgHandle(UserBase value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            //账户列表中包含新登录的账户
            UserBase obj = BindUserBases.FirstOrDefault(u => u.AccountID == value.AccountID);
            // Looks for a blank placeholder of the same BusiType; without one, the new account is
            // never added.
            UserBase fdnull = BindUserBases.FirstOrDefault(u => string.IsNullOrWhiteSpace(u.AccountID) && u.BusiType == value.BusiType);
            if (obj == null)
            {
                // The list is bound to the UI, so the add, select and remove steps run on the
                // dispatcher.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (fdnull != null)
                    {
                        // Example: the list holds OC "A1" and a SECU placeholder; a SECU login
                        // with AccountID "S9" yields "A1", "S9", with "S9" selected.
                        BindUserBases.Add(value);//添加账户
                        try
                        {
                            // Selecting the new account before removing the placeholder keeps a
                            // valid selection at every step; an exception here is logged and the
                            // placeholder is still removed.
                            BindUserBase = value; //依赖属性 SecurityBindUserBase需要在UC加载成功后才赋值 否则报错
                        }
                        catch (Exception ex)
                        {
                            Log.NLogger.LogSysError(ex,"报错提示！");
                        }
                        BindUserBases.Remove(fdnull); //去掉空账户
                    }
                }));
            }
        }
        #endregion
    }
}
