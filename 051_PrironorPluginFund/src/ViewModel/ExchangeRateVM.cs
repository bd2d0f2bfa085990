/*
 * View model for a screen that moves money between a fund account and a swap facility and lists
 * the resulting swap records. The constructor loads every user from ClientService, picks the
 * account to work on, and subscribes four response handlers. Commands send fund, swap-query,
 * swap-action and swap-cancel requests for BindUserBase. The replies come back through the
 * handlers, which filter them and update EnableMoney or SwapInfoList. A successful action or
 * cancel triggers a fresh query of both records and funds, and the Loaded and UnLoaded commands
 * attach and detach the handlers with the view's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using Prironor.Common.Extend;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.DataModel.Common;
using HSUCF.WPF.Controls;
using System.Windows.Threading;

using HSUCF.WPF.Models;
using System.Windows;
using System.Runtime.CompilerServices;
using Prironor.Common.Utilities;
namespace Prironor.Plugin.Fund.ViewModel
{
      public class ExchangeRateVM : ValidationData
    {
        public ExchangeRateVM()
        {
            // Created before any handler is subscribed, so RspSwapQryReceive always has a list to
            // add to.
            this.SwapInfoList = new ObservableCollection<RspSwapQry>();
            EnableMoney = 0;
            // The user list is copied into a new List. Selection prefers the entry whose AccountID
            // matches the logged-in user, and otherwise takes the first entry; BindUserBase stays
            // null when the list is empty.
            this.BindUserBases = new List<UserBase>(ClientService.GetInstance().GetAllUsers());
            var currentuser = ClientService.GetInstance().CurUserBase;
            if (currentuser != null)
            {
                var item = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (item != null)
                {
                    BindUserBase = item;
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
            // Each response arrives through these events; LoadedCommand later removes and re-adds
            // the same handlers so they stay attached only once.
            ClientService.GetInstance().RspFutuQryFundNotify += RspFutuQryFundReceive;
            ClientService.GetInstance().RspSwapCancelNotify += RspSwapCancelReceive;
            ClientService.GetInstance().RspSwapQryNotify += RspSwapQryReceive;
            ClientService.GetInstance().RspSwapActionNotify += RspSwapActionReceive;
        }
        /// <summary>
        /// The setter raises no change notification, so the view only sees changes made to the
        /// existing collection, not a replaced one.
        /// </summary>
        private ObservableCollection<RspSwapQry> _SwapInfoList;
        public ObservableCollection<RspSwapQry> SwapInfoList
        {
            get
            {
                return _SwapInfoList;
            }
            set
            {
                _SwapInfoList = value;
            }
        }

        /// <summary>
        /// Account that every request is sent for and that fund replies are matched against;
        /// setting it notifies the binding.
        /// </summary>
        public UserBase _bindUserBase;
        public UserBase BindUserBase
        {
            get
            {
                return _bindUserBase;

            }
            set
            {
                _bindUserBase = value;
                this.NotifyPropertyChange("BindUserBase");
            }
        }
        /// <summary>
        /// A parameter that is not a UserBase is ignored, so nothing is reset or queried.
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand<Object>(c =>
                {
                    var userBase = c as UserBase;
                    if (userBase != null)
                    {
                        switchAccount(userBase);
                    }
                });
            }
        }


        /// <summary>
        /// Resets the shown balance and records, then queries swaps and funds for the account held
        /// in BindUserBase, so that property must already hold the chosen account.
        /// </summary>
        public void switchAccount(UserBase user)
        {
            EnableMoney = 0;
            this.SwapInfoList.Clear();
            ReqSwapQry req = new ReqSwapQry();
            ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
            QryFund(BindUserBase);
        }
        /// <summary>
        /// Removing before adding keeps each handler attached once even when the view loads
        /// repeatedly, since removing a handler that is not attached does nothing. It then fetches
        /// the initial records and funds.
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(() =>
            {
                ClientService.GetInstance().RspFutuQryFundNotify -= RspFutuQryFundReceive;
                ClientService.GetInstance().RspSwapCancelNotify -= RspSwapCancelReceive;
                ClientService.GetInstance().RspSwapQryNotify -= RspSwapQryReceive;
                ClientService.GetInstance().RspSwapActionNotify -= RspSwapActionReceive;
                ClientService.GetInstance().RspFutuQryFundNotify += RspFutuQryFundReceive;
                ClientService.GetInstance().RspSwapCancelNotify += RspSwapCancelReceive;
                ClientService.GetInstance().RspSwapQryNotify += RspSwapQryReceive;
                ClientService.GetInstance().RspSwapActionNotify += RspSwapActionReceive;
                ReqSwapQry req = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
                QryFund(BindUserBase);
            }); }
        }
        /// <summary>
        /// Detaches from the event aggregator and from all four responses, so replies arriving
        /// while the view is unloaded no longer reach this instance.
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Unsubscribe(this);
                    ClientService.GetInstance().RspFutuQryFundNotify -= RspFutuQryFundReceive;
                    ClientService.GetInstance().RspSwapCancelNotify -= RspSwapCancelReceive;
                    ClientService.GetInstance().RspSwapQryNotify -= RspSwapQryReceive;
                    ClientService.GetInstance().RspSwapActionNotify -= RspSwapActionReceive;
                });
            }
        }

        /// <summary>
        /// A zero amount shows a message and sends nothing; any other value, negative included, is
        /// sent as AskBalance with the fixed flag and type characters below.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                return new RelayCommand(() =>
               {
                   if (this.OcureBalance == 0)
                   {
                       HsMessageBox.Show(ResourceUtility.LoadString("SI_CUSTOM_TT_QUANBUSHI") + ResourceUtility.LoadString("SI_CUSTOM_YECUOWU"));
                       return;
                   }
                   ReqSwapAction req = new ReqSwapAction();
                   req.AskBalance = this.OcureBalance;
                   req.FuswapFlag = '1';
                   req.FuswapType = '3';
                   ClientService.GetInstance().ReqSwapAction(req, BindUserBase);
               });

            }
        }
        /// <summary>
        /// Works on SelectedSwapInfo rather than the command parameter and sends nothing when no
        /// row is selected; the request carries only the record's SerialNo.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand<RspSwapQry>((c) =>
                {
                    if (this.SelectedSwapInfo == null)
                    {
                        return;
                    }
                    RspSwapCancel req = new RspSwapCancel();
                    req.SerialNo = this.SelectedSwapInfo.SerialNo;
                    ClientService.GetInstance().ReqSwapCancel(req, BindUserBase);
                });
            }
        }
        /// <summary>
        /// Sends an empty swap query; the matching rows arrive one at a time in RspSwapQryReceive.
        /// </summary>
        public ICommand QryCommand
        {
            get
            {
                return new RelayCommand(() =>
                 {
                     ReqSwapQry req = new ReqSwapQry();
                     ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
                 });
            }
        }
        /// <summary>
        /// Sends the same empty query as QryCommand.
        /// </summary>
        public ICommand RefreshSwapInfoCommand
        {
            get { return new RelayCommand(() => {
                ReqSwapQry req = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
            }); }
        }

        #region 响应

        /// <summary>
        /// Skips the request when no account is bound; the reply is handled by
        /// RspFutuQryFundReceive.
        /// </summary>
        void QryFund(UserBase c)
        {
            if (c == null)
            {
                return;
            }
            ReqQryField request = new ReqQryField();
            ClientService.GetInstance().QryFunds(request, c);
        }
        /// <summary>
        /// Filled only from FuSwapBalance in fund replies and reset to 0 whenever the account is
        /// switched.
        /// </summary>
        public double _enableMoney;
        /// <summary>
        /// 可申购份额
        /// </summary>
        public double EnableMoney
        {
            get
            {
                return _enableMoney;
            }
            set
            {
                _enableMoney = value;
                this.NotifyPropertyChange("EnableMoney");
            }
        }

        /// <summary>
        /// The reference comparison drops replies for any other account, including late replies for
        /// an account switched away from. Only records with a non-blank FundAccount and MoneyType
        /// "RMB_CNY" update the balance.
        /// </summary>
        public void RspFutuQryFundReceive(RspFutuQryFund value, UserBase user)
        {
            if (this.BindUserBase != user)
            {
                return;
            }
            if (value == null || string.IsNullOrWhiteSpace(value.FundAccount) || value.MoneyType != "RMB_CNY")
            {
                return;
            }
            this.EnableMoney = value.FuSwapBalance;
        }
        /// <summary>
        /// ErrorNo 0 counts as success, which logs and then re-queries records and funds so the
        /// cancelled entry's new status and the balance show; any other code only logs ErrorInfo.
        /// </summary>
        public void RspSwapCancelReceive(RspSwapCancel value)
        {
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("SI_FUND_CANCEL_SUCCESS_INFO"), "");
                ReqSwapQry req = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
                QryFund(BindUserBase);
            }
            else
            {
                NLogger.LogBusiError(value.ErrorInfo, "");
            }
        }
        /// <summary>
        /// Source of the account choices, filled once in the constructor.
        /// </summary>
        List<UserBase> _bindUserBases;
        public List<UserBase> BindUserBases
        {
            get
            {
                return _bindUserBases;
            }

            set
            {
                _bindUserBases = value;
            }
        }

        /// <summary>
        /// 互转资金
        /// </summary>
        public double OcureBalance
        {
            get
            {
                return _OcureBalance;
            }
            set { _OcureBalance = value; this.NotifyPropertyChange("OcureBalance"); }
        }
        /// <summary>
        /// Amount bound to the input box and sent by OKCommand.
        /// </summary>
        private double _OcureBalance;


        /// <summary>
        /// 选中 SwapInfo
        /// </summary>
        public RspSwapQry SelectedSwapInfo
        {
            get
            {
                return _SelectedSwapInfo;
            }
            set
            {
                _SelectedSwapInfo = value;
                this.NotifyPropertyChange("SelectedSwapInfo");
            }
        }
        /// <summary>
        /// Row chosen in the record list; CancelCommand reads it.
        /// </summary>
        private RspSwapQry _SelectedSwapInfo;
        /// <summary>
        /// Each reply carries one record; null or non-positive SerialNo replies are dropped. The
        /// list changes are posted to the UI dispatcher because the bound collection must be
        /// changed on its thread.
        /// </summary>
        public void RspSwapQryReceive(RspSwapQry value)
        {
            if (value == null||value.SerialNo<=0)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (this.SwapInfoList.Count() == 0)
                {
                    this.SwapInfoList.Add(value);
                    return;
                }
                // Records are keyed by SerialNo, so the same record arriving again updates its row
                // instead of adding a duplicate.
                var item = this.SwapInfoList.Where(o=>o.SerialNo== value.SerialNo);
                if (item.Count() == 0)
                {
                    // item.Count() is 0 here, so new records are inserted at index 0. For example,
                    // with serials 5 and 7 listed, serial 9 goes to the top.
                    this.SwapInfoList.Insert(item.Count(), value);
                    return;
                }
                // Fields are copied onto the first match rather than replacing the element, so the
                // same object stays in the list and a selected row keeps its reference.
                item.ToList()[0].FundAccount = value.FundAccount;
                item.ToList()[0].InitDate = value.InitDate;
                item.ToList()[0].CurrDate = value.CurrDate;
                item.ToList()[0].FuswapTime = value.FuswapTime;
                item.ToList()[0].SerialNo = value.SerialNo;
                item.ToList()[0].FuswapFlag = value.FuswapFlag;
                item.ToList()[0].FuswapType = value.FuswapType;
                item.ToList()[0].AskBalance = value.AskBalance;
                item.ToList()[0].FuswapStatus = value.FuswapStatus;

            }));

        }
        /// <summary>
        /// Same pattern as the cancel reply: success logs and refreshes records and funds, while
        /// failure logs ErrorInfo.
        /// </summary>
        public void RspSwapActionReceive(RspSwapAction value)
        {
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("SI_FUND_REQ_SUCCESS_INFO"), "");
                ReqSwapQry req = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(req, BindUserBase);
                QryFund(BindUserBase);
            }
            else
            {
                NLogger.LogBusiError(value.ErrorInfo, "");
            }
        }

        #endregion
    }
}
