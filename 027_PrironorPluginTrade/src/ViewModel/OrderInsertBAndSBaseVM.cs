/*
 * View-model base for an order entry form with two parallel sets of order fields: the plain
 * properties and the ones suffixed 1, which the handlers here mostly set together. It reacts to
 * three aggregator messages. A quote message (EntrustHq) fills contract, price and amount; an
 * order request (ReqEntrustField) fills account, contract, amount and hedge from the latest
 * snapshot; a user switch rebinds the account on the UI thread. Assigning SelectedCode recomputes
 * the hedge model, the hedging and arbitrage visibility, the price step and the shift visibility,
 * then resets both hedge types to the configured default. LoadedCommand fills the account list and
 * subscribes to entrust responses and the event aggregator, and UnLoadedCommand removes both.
 * Virtual hooks let subclasses act on load, unload, contract change and entrust responses.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    using HSUCF.WPF.Core;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Config;
    using Prironor.Common.Extend;
    using Prironor.DataModel.Combine;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    public class OrderInsertBAndSBaseVM : ViewModelBase, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<UserSwitch>
    {
        /// <summary>
        /// Seeded in the constructor from the instance's hash code; it is not changed anywhere in
        /// this class.
        /// </summary>
        protected int requestId;

        /// <summary>
        /// Sets starting values for both sides: '1' for direction and open/close, price 0, amount
        /// 1, step 0.1, the HE hedge model, all optional panels collapsed, and both hedge types
        /// from the business config. AllCode is copied once from the market code list here and is
        /// not refreshed by this class.
        /// </summary>
        public OrderInsertBAndSBaseVM()
        {
            this.requestId = base.GetHashCode();
            this.AllCode = new ObservableCollection<RspQryHQSnapshot>(PublicDataService.GetInstance().GetAllMarketCode());
            this.EntrustBs = '1';
            this.EntrustKp = '1';
            this.HEBusType = HedgeModelType.HE;
            this.EntrustBs1 = '1';
            this.EntrustKp1 = '1';
            this.HEBusType1 = HedgeModelType.HE;
            this.EntrustPrice = 0.0;
            this.EntrustAmount = 1;
            this.PriceStep = 0.1M;
            this.ShiftVisibility = Visibility.Collapsed;
            this.ShiftVisibility1 = Visibility.Collapsed;
            this.arbitrageVisibility = Visibility.Collapsed;
            this.HedgingVisibility = Visibility.Collapsed;
            this.arbitrageVisibility1 = Visibility.Collapsed;
            this.HedgingVisibility1 = Visibility.Collapsed;
            this.HedgeTypeBuy = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
            this.HedgeTypeSell = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
        }

        /// <summary>
        /// Called from the SelectedCode setter after the new value is stored. With no contract,
        /// both hedge models fall back to HE, but the visibility properties keep their previous
        /// values. Otherwise only HEBusType is read from the snapshot, and both sides' panels
        /// follow it. For example, SP shows hedging and hides arbitrage, AA shows both, and any
        /// other model hides both. Combo-shift flags on both sides are cleared on every non-null
        /// change.
        /// </summary>
        protected virtual void contractChanged()
        {
            if (this.SelectedCode == null)
            {
                this.HEBusType = HedgeModelType.HE;
                this.HEBusType1 = HedgeModelType.HE;
            }
            else
            {
                this.HEBusType = this.SelectedCode.HQHedgeModelType();
                if ((this.HEBusType == HedgeModelType.SP) || (this.HEBusType == HedgeModelType.AA))
                {
                    this.HedgingVisibility = Visibility.Visible;
                    this.HedgingVisibility1 = Visibility.Visible;
                }
                else
                {
                    this.HedgingVisibility = Visibility.Collapsed;
                    this.HedgingVisibility1 = Visibility.Collapsed;
                }
                if (this.HEBusType == HedgeModelType.AA)
                {
                    this.arbitrageVisibility = Visibility.Visible;
                    this.arbitrageVisibility1 = Visibility.Visible;
                }
                else
                {
                    this.arbitrageVisibility = Visibility.Collapsed;
                    this.arbitrageVisibility1 = Visibility.Collapsed;
                }
                this.SetPriceAmountStep(this.SelectedCode);
                this.ShiftVisibility = this.SelectedCode.HQShiftVisibility();
                this.ShiftVisibility1 = this.SelectedCode.HQShiftVisibility();
                this.IsComboShift = false;
                this.IsComboShift1 = false;
            }
        }

        protected virtual void fundAccountChanged(UserBase user)
        {
        }

        protected virtual void loaded()
        {
        }

        protected virtual void onRspEntrustRecv(RspEntrust rspEntrust)
        {
        }

        /// <summary>
        /// A named instance method, so that the delegate added in LoadedCommand compares equal to
        /// the one removed in UnLoadedCommand; delegate equality matches on target and method.
        /// </summary>
        private void RspEntrustRecv(RspEntrust rspEntrust)
        {
            this.onRspEntrustRecv(rspEntrust);
        }

        /// <summary>
        /// Only reached with a non-null snapshot from contractChanged. The step left in PriceStep
        /// is the one looked up by code and exchange, converted to decimal.
        /// </summary>
        private void SetPriceAmountStep(RspQryHQSnapshot obj)
        {
            this.PriceStep = (decimal)obj.PriceStep;
            this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(obj.Code, obj.ExchangeType);
        }

        /// <summary>
        /// Does nothing unless a latest quote exists for the request's code and exchange. The
        /// account is switched only if one in BindUserBases has the same user key; otherwise the
        /// current selection stays. The price becomes the last traded price. The hedge values are
        /// written after SelectedCode because its setter resets both hedge types to the default and
        /// would overwrite them.
        /// </summary>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            RspQryHQSnapshot lastHQ = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (lastHQ != null)
            {
                UserBase user = this.BindUserBases.FirstOrDefault<UserBase>(p => p.GetUserKey() == value.GetUserKey());
                if (user != null)
                {
                    this.BindUserBase = user;
                    this.BindUserBase1 = user;
                }
                this.EntrustPrice = lastHQ.LastPx;
                this.SelectedCode = lastHQ;
                this.EntrustAmount = value.EntrustAmount;
                this.HedgeTypeBuy = value.Hedge;
                this.HedgeTypeSell = value.Hedge;
            }
        }

        /// <summary>
        /// Ignores messages whose exchange is "UserComb" and those with a blank code or blank
        /// exchange. The contract is looked up in AllCode by code and exchange; a miss sets
        /// SelectedCode to null, which resets the hedge models to HE and leaves the amount
        /// untouched.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            if (!(value.ExchangeType == "UserComb") && !string.IsNullOrWhiteSpace(value.Code))
            {
                if (!string.IsNullOrWhiteSpace(value.ExchangeType))
                {
                    this.SelectedCode = this.AllCode.FirstOrDefault<RspQryHQSnapshot>(x => (x.Code == value.Code) && (x.ExchangeType == value.ExchangeType));
                    // A direction of '1' or '2' is copied to both sides along with the message's
                    // entrust price. Otherwise the price follows the current sides: if either side
                    // is '1', SalePx is used; only when neither is '1' is BuyPx used. For example,
                    // EntrustBs '2' and EntrustBs1 '1' gives SalePx.
                    if ((value.TradeDirection == '1') || (value.TradeDirection == '2'))
                    {
                        this.EntrustBs = value.TradeDirection;
                        this.EntrustBs1 = value.TradeDirection;
                        this.EntrustPrice = value.EntrustPx;
                    }
                    else if ((this.EntrustBs == '1') || (this.EntrustBs1 == '1'))
                    {
                        this.EntrustPrice = value.SalePx;
                    }
                    else
                    {
                        this.EntrustPrice = value.BuyPx;
                    }
                    if (this.SelectedCode != null)
                    {
                        // The configured amount is raised to the contract's minimum. For example,
                        // a configured 1 with a MinLimitedAmount of 5 gives 5, and a configured 10
                        // with a minimum of 5 gives 10.
                        int entrustAmount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(this.SelectedCode.ExchangeType, this.SelectedCode.HqTypeCode, this.SelectedCode.Code);
                        this.EntrustAmount = Math.Max(entrustAmount, this.SelectedCode.MinLimitedAmount);
                    }
                    this.HedgeTypeBuy = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
                    this.HedgeTypeSell = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
                }
            }
        }

        /// <summary>
        /// A null traderInfo leaves everything unchanged. Otherwise the list is rebuilt from the
        /// trader's fund accounts, and the selection on each side is cleared and then set to the
        /// first entry; with no accounts, both selections end as null.
        /// </summary>
        private void setTraderInfo(TraderInfo traderInfo)
        {
            if (traderInfo != null)
            {
                List<UserBase> fundAccountsByTraderID = ClientService.GetInstance().GetFundAccountsByTraderID(traderInfo.TraderID);
                this.BindUserBase = null;
                this.BindUserBases.Clear();
                foreach (UserBase user in fundAccountsByTraderID)
                {
                    this.BindUserBases.Add(user);
                }
                this.BindUserBase = this.BindUserBases.FirstOrDefault<UserBase>();
                this.BindUserBase1 = null;
                this.BindUserBase1 = this.BindUserBases.FirstOrDefault<UserBase>();
            }
        }

        /// <summary>
        /// The property returns a new RelayCommand on every read. Each run replaces BindUserBases
        /// with all users and prefers the current user, unless its AccountID equals "All" ignoring
        /// case, in which case the first account is used, or null if the list is empty. Each run
        /// adds one RspEntrustNotice handler, and one UnLoadedCommand run removes one equal
        /// delegate, so loads and unloads need to stay paired. The loaded hook runs last, after
        /// accounts and subscriptions are in place.
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand =>
            new RelayCommand(() => {
                this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
                UserBase curUserBase = ClientService.GetInstance().CurUserBase;
                if ((curUserBase != null) && (curUserBase.AccountID.ToUpper() != "All".ToUpper()))
                {
                    this.BindUserBase = curUserBase;
                    this.BindUserBase1 = curUserBase;
                }
                else
                {
                    this.BindUserBase = this.BindUserBases.FirstOrDefault<UserBase>();
                    this.BindUserBase1 = this.BindUserBases.FirstOrDefault<UserBase>();
                }
                ClientService.GetInstance().RspEntrustNotice += new Action<RspEntrust>(this.RspEntrustRecv);
                UcfContext.EventAggregator.Subscribe(this, null);
                this.loaded();
            });

        /// <summary>
        /// The work is queued on the application dispatcher with BeginInvoke, so the handler
        /// returns before the rebinding happens, and the current user is read when the queued
        /// delegate runs.
        /// </summary>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke((Delegate) new Action(delegate {
                UserBase user = ClientService.GetInstance().CurUserBase;
                // The null-conditional lets an empty selection count as different, so the first
                // switch always tries to bind. With no current user nothing changes.
                if (user != null && this.BindUserBase?.AccountID != user.AccountID)
                {
                    // The current user's account is accepted only if it appears in BindUserBases.
                    // When a contract is selected, the account must also be on the same side as
                    // the contract's exchange: an overseas account for an overseas exchange, or a
                    // domestic account for a domestic one. If not, both selections stay as they
                    // were.
                    UserBase matchedUser = this.BindUserBases.FirstOrDefault<UserBase>(p => p.AccountID == user.AccountID);
                    if ((matchedUser != null) && ((this.SelectedCode == null) || (matchedUser.IsOverSeaAccount() == this.SelectedCode.ExchangeType.IsOverseasExchange())))
                    {
                        this.BindUserBase = matchedUser;
                        this.BindUserBase1 = matchedUser;
                    }
                }
            }), new object[0]);
        }

        protected virtual void unLoaded()
        {
        }

        /// <summary>
        /// Undoes what LoadedCommand subscribed and then calls the unload hook. Like LoadedCommand,
        /// it returns a new command object on every read.
        /// </summary>
        public System.Windows.Input.ICommand UnLoadedCommand =>
            new RelayCommand(() => {
                ClientService.GetInstance().RspEntrustNotice -= new Action<RspEntrust>(this.RspEntrustRecv);
                UcfContext.EventAggregator.Unsubscribe(this);
                this.unLoaded();
            });

        /// <summary>
        /// The contract list the quote handler searches; filled in the constructor from the market
        /// code list.
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get => 
                base.GetValue<ObservableCollection<RspQryHQSnapshot>>(() => this.AllCode);
            set
            {
                base.SetValue<ObservableCollection<RspQryHQSnapshot>>(() => this.AllCode, value);
            }
        }

        /// <summary>
        /// The setter's order matters. The value is stored first so that contractChanged sees it,
        /// and then both hedge types are reset to the configured default. Any code that wants a
        /// specific hedge must therefore assign it after SelectedCode.
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get => 
                base.GetValue<RspQryHQSnapshot>(() => this.SelectedCode);
            set
            {
                base.SetValue<RspQryHQSnapshot>(() => this.SelectedCode, value);
                this.contractChanged();
                this.HedgeTypeBuy = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
                this.HedgeTypeSell = ConfigManager.GetInstance().BizConfig.GetDefaultHedg();
            }
        }

        /// <summary>
        /// Account list for both sides. LoadedCommand replaces the collection, while setTraderInfo
        /// clears and refills the existing one.
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get => 
                base.GetValue<ObservableCollection<UserBase>>(() => this.BindUserBases);
            set
            {
                base.SetValue<ObservableCollection<UserBase>>(() => this.BindUserBases, value);
            }
        }

        public UserBase BindUserBase
        {
            get => 
                base.GetValue<UserBase>(() => this.BindUserBase);
            set
            {
                base.SetValue<UserBase>(() => this.BindUserBase, value);
            }
        }

        /// <summary>
        /// Set by the quote handler to '1' or '2' when the message carries one of those directions;
        /// the constructor starts it at '1'.
        /// </summary>
        public char EntrustBs
        {
            get => 
                base.GetValue<char>(() => this.EntrustBs);
            set
            {
                base.SetValue<char>(() => this.EntrustBs, value);
            }
        }

        public char EntrustKp
        {
            get => 
                base.GetValue<char>(() => this.EntrustKp);
            set
            {
                base.SetValue<char>(() => this.EntrustKp, value);
            }
        }

        public bool IsSupportCloseToday
        {
            get => 
                base.GetValue<bool>(() => this.IsSupportCloseToday);
            set
            {
                base.SetValue<bool>(() => this.IsSupportCloseToday, value);
            }
        }

        /// <summary>
        /// Filled from the entrust price, the sale or buy price, or the last price, depending on
        /// which message set it.
        /// </summary>
        public double EntrustPrice
        {
            get => 
                base.GetValue<double>(() => this.EntrustPrice);
            set
            {
                base.SetValue<double>(() => this.EntrustPrice, value);
            }
        }

        /// <summary>
        /// Filled from the config amount raised to the contract minimum, or taken as is from an
        /// order request.
        /// </summary>
        public int EntrustAmount
        {
            get => 
                base.GetValue<int>(() => this.EntrustAmount);
            set
            {
                base.SetValue<int>(() => this.EntrustAmount, value);
            }
        }

        public HedgeModelType HEBusType
        {
            get => 
                base.GetValue<HedgeModelType>(() => this.HEBusType);
            set
            {
                base.SetValue<HedgeModelType>(() => this.HEBusType, value);
            }
        }

        /// <summary>
        /// Decimal step starting at 0.1, replaced whenever a non-null contract is selected.
        /// </summary>
        public decimal PriceStep
        {
            get => 
                base.GetValue<decimal>(() => this.PriceStep);
            set
            {
                base.SetValue<decimal>(() => this.PriceStep, value);
            }
        }

        public bool IsComboShift
        {
            get => 
                base.GetValue<bool>(() => this.IsComboShift);
            set
            {
                base.SetValue<bool>(() => this.IsComboShift, value);
            }
        }

        public Visibility ShiftVisibility
        {
            get => 
                base.GetValue<Visibility>(() => this.ShiftVisibility);
            set
            {
                base.SetValue<Visibility>(() => this.ShiftVisibility, value);
            }
        }

        /// <summary>
        /// Visible only for the SP and AA hedge models; changed only when a non-null contract is
        /// selected.
        /// </summary>
        public Visibility HedgingVisibility
        {
            get => 
                base.GetValue<Visibility>(() => this.HedgingVisibility);
            set
            {
                base.SetValue<Visibility>(() => this.HedgingVisibility, value);
            }
        }

        /// <summary>
        /// Visible only for the AA hedge model.
        /// </summary>
        public Visibility arbitrageVisibility
        {
            get => 
                base.GetValue<Visibility>(() => this.arbitrageVisibility);
            set
            {
                base.SetValue<Visibility>(() => this.arbitrageVisibility, value);
            }
        }

        /// <summary>
        /// Second-side account, set alongside BindUserBase by every handler here except the trader
        /// refresh, which sets it separately.
        /// </summary>
        public UserBase BindUserBase1
        {
            get => 
                base.GetValue<UserBase>(() => this.BindUserBase1);
            set
            {
                base.SetValue<UserBase>(() => this.BindUserBase1, value);
            }
        }

        public char EntrustBs1
        {
            get => 
                base.GetValue<char>(() => this.EntrustBs1);
            set
            {
                base.SetValue<char>(() => this.EntrustBs1, value);
            }
        }

        public char EntrustKp1
        {
            get => 
                base.GetValue<char>(() => this.EntrustKp1);
            set
            {
                base.SetValue<char>(() => this.EntrustKp1, value);
            }
        }

        public bool IsSupportCloseToday1
        {
            get => 
                base.GetValue<bool>(() => this.IsSupportCloseToday1);
            set
            {
                base.SetValue<bool>(() => this.IsSupportCloseToday1, value);
            }
        }

        /// <summary>
        /// Starts as HE and is reset to HE when the contract is cleared; selecting a contract does
        /// not change it.
        /// </summary>
        public HedgeModelType HEBusType1
        {
            get => 
                base.GetValue<HedgeModelType>(() => this.HEBusType1);
            set
            {
                base.SetValue<HedgeModelType>(() => this.HEBusType1, value);
            }
        }

        public bool IsComboShift1
        {
            get => 
                base.GetValue<bool>(() => this.IsComboShift1);
            set
            {
                base.SetValue<bool>(() => this.IsComboShift1, value);
            }
        }

        public Visibility ShiftVisibility1
        {
            get => 
                base.GetValue<Visibility>(() => this.ShiftVisibility1);
            set
            {
                base.SetValue<Visibility>(() => this.ShiftVisibility1, value);
            }
        }

        public Visibility HedgingVisibility1
        {
            get => 
                base.GetValue<Visibility>(() => this.HedgingVisibility1);
            set
            {
                base.SetValue<Visibility>(() => this.HedgingVisibility1, value);
            }
        }

        public Visibility arbitrageVisibility1
        {
            get => 
                base.GetValue<Visibility>(() => this.arbitrageVisibility1);
            set
            {
                base.SetValue<Visibility>(() => this.arbitrageVisibility1, value);
            }
        }

        /// <summary>
        /// Reset to the configured default on every SelectedCode assignment and by the quote
        /// handler; only an order request assigns its own hedge value.
        /// </summary>
        public char HedgeTypeBuy
        {
            get => 
                base.GetValue<char>(() => this.HedgeTypeBuy);
            set
            {
                base.SetValue<char>(() => this.HedgeTypeBuy, value);
            }
        }

        public char HedgeTypeSell
        {
            get => 
                base.GetValue<char>(() => this.HedgeTypeSell);
            set
            {
                base.SetValue<char>(() => this.HedgeTypeSell, value);
            }
        }
    }
}
