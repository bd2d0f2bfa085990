/*
 * View model for the hedging settings dialog. It builds an account choice, a fixed list of
 * exchanges, the option codes for the chosen exchange, and the offset types that exchange allows,
 * and it sends one ReqOptOffsetSet per confirmation. Setting Exch rebuilds the code list and the
 * amount state, but the type list is rebuilt only by SetTypeList, which runs at construction and
 * on SwitchExchangeCommand. The constructor's order matters: AllCode must exist before
 * SetExchangeList sets Exch, and HsTypeList must exist before SetTypeList runs. Each constructed
 * instance is stored in a static field for GetInstance, and replies are only logged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class HedgingsettingVM : ViewModelBase
    {
        /// <summary>
        /// SetID values "Type1", "Type2" and "Type3" become OffsetType '0', '1' and '2' when the
        /// request is sent.
        /// </summary>
        public class Hedgingset
        {
            public string SetID { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string SetName { get; set; }
        }

        public class Exchange
        {
            public string ExchangeID { get; set; }
            /// <summary>
            /// 名称
            /// </summary>
            public string ExchangeName { get; set; }
        }
        /// <summary>
        /// Backing field of BindUserBase. Assigning it directly raises no notification.
        /// </summary>
        public UserBase _bindUserBase;

        /// <summary>
        /// Holds the most recently constructed instance, or null before any has been built.
        /// </summary>
        private static HedgingsettingVM _Instance;
        private ObservableCollection<RspQryHQSnapshot> _AllCode;
        private RspQryHQSnapshot _SelectedCode;
        private Exchange _Exch;
        private string _entrustcode;
        private int _entrustAmount;
        private DispatcherTimer timer = new DispatcherTimer();


        public HedgingsettingVM()
        {

            #region 获取账号列表
            BindUserBases = ClientService.GetInstance().GetAllUsers().ToList();
            var currentuser = ClientService.GetInstance().CurUserBase;

            if (currentuser != null)
            {
                var tmp = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (tmp != null)
                {
                    BindUserBase = tmp;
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

            #endregion
            // Holds codes with ProductType '2' from every exchange except F1 and F4.
            // SetExchangeList then replaces this list, because setting Exch calls SetCode.
            AllCode = new ObservableCollection<RspQryHQSnapshot>();
            foreach (var item in PublicDataService.GetInstance().GetAllMarketCode())
            {
                if (item is null)
                {
                    continue;
                }

                if (item.ProductType == '2'
                    && item.ExchangeType != "F1" && item.ExchangeType != "F4")
                {
                    AllCode.Add(item);
                }
            }
            ExchangeList = new ObservableCollection<Exchange>();

            SetExchangeList();
            SetCode();
            HsTypeList = new ObservableCollection<Hedgingset>();
            SetTypeList();
            SetAmountEnable();
            // These handlers stay attached until UnLoadedCommand runs, and while attached the
            // service keeps this instance alive.
            ClientService.GetInstance().RspOptOffsetSetNotify += RspOptOffsetSet;
            ClientService.GetInstance().RspOptOffsetActionNotify += RspOptOffsetAction;
            _Instance = this;

        }

        /// <summary>
        /// Returns the last instance built, not necessarily the one bound to the open dialog.
        /// </summary>
        public static HedgingsettingVM GetInstance()
        {
            return _Instance;
        }



        ~HedgingsettingVM()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #region 离开界面
        /// <summary>
        /// 卸载窗体命令
        /// </summary>
        public ICommand UnLoadedCommand
        {
            // Detaches only the two service handlers attached in the constructor.
            get
            {
                return new RelayCommand(() =>
                {
                    ClientService.GetInstance().RspOptOffsetSetNotify -= RspOptOffsetSet;
                    ClientService.GetInstance().RspOptOffsetActionNotify -= RspOptOffsetAction;
                });
            }
        }


        #endregion

        /// <summary>
        /// 当前绑定的账号
        /// </summary>
        public UserBase BindUserBase
        {
            get { return this._bindUserBase; }
            set
            {
                this._bindUserBase = value;
                OnPropertyChanged(nameof(BindUserBase));

            }
        }

        public ObservableCollection<Hedgingset> HsTypeList
        {
            get
            {
                return GetValue<ObservableCollection<Hedgingset>>(() => HsTypeList);
            }
            set
            {
                SetValue(() => HsTypeList, value);
            }
        }

        public Hedgingset HsType
        {
            get
            {
                return GetValue<Hedgingset>(() => HsType);
            }
            set
            {
                SetValue(() => HsType, value);
            }
        }
        
        public List<UserBase> BindUserBases { get; set; }

        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get => _AllCode;
            set
            {
                _AllCode = value;
                OnPropertyChanged(nameof(AllCode));
            }
        }

        /// <summary>
        /// Raises a notification only when the reference actually changes.
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get => _SelectedCode;
            set
            {
                if (_SelectedCode != value)
                {
                    _SelectedCode = value;
                    OnPropertyChanged(nameof(SelectedCode));

                }
            }
        }

        public ObservableCollection<Exchange> ExchangeList
        {
            get
            {
                return GetValue<ObservableCollection<Exchange>>(() => ExchangeList);
            }
            set
            {
                SetValue(() => ExchangeList, value);
            }
        }

        /// <summary>
        /// When the value changes, the code list is rebuilt for the new exchange and the amount
        /// state is reset, which may clear SelectedCode and EntrustAmount. The same value set again
        /// does nothing.
        /// </summary>
        public Exchange Exch
        {
            get => _Exch;
            set
            {
                if (_Exch != value)
                {
                    _Exch = value;
                    OnPropertyChanged(nameof(Exch));
                    SetCode();
                    SetAmountEnable();
                }
            }
        }

        /// <summary>
        /// F3 and F5 get three types and every other exchange gets two. HsType is reset to the
        /// first type, so a Type3 choice is lost when moving away from F3 or F5.
        /// </summary>
        public void SetTypeList()
        {
            if (Exch == null)
            {
                return;
            }
            HsTypeList.Clear();
            if (Exch.ExchangeID != "F3" && Exch.ExchangeID != "F5")
            {

                HsTypeList.Add(new Hedgingset() { SetID = "Type1", SetName = ResourceUtility.LoadString("strHedgingSetType1") });
                HsTypeList.Add(new Hedgingset() { SetID = "Type2", SetName = ResourceUtility.LoadString("strHedgingSetType2") });

            }
            else
            {

                HsTypeList.Add(new Hedgingset() { SetID = "Type1", SetName = ResourceUtility.LoadString("strHedgingSetType1") });
                HsTypeList.Add(new Hedgingset() { SetID = "Type2", SetName = ResourceUtility.LoadString("strHedgingSetType2") });
                HsTypeList.Add(new Hedgingset() { SetID = "Type3", SetName = ResourceUtility.LoadString("strHedgingSetType3") });

            }
            HsType = HsTypeList.FirstOrDefault();
        }
        /// <summary>
        /// Four fixed exchanges, with F2 selected first. Through the Exch setter this fills AllCode
        /// with F2 codes and disables the amount.
        /// </summary>
        private void SetExchangeList()
        {
            ExchangeList.Clear();
            ExchangeList.Add(new Exchange() { ExchangeID = "F2", ExchangeName = ResourceUtility.LoadString("strDCE") });
            ExchangeList.Add(new Exchange() { ExchangeID = "F3", ExchangeName = ResourceUtility.LoadString("strSHFE") });
            ExchangeList.Add(new Exchange() { ExchangeID = "F5", ExchangeName = ResourceUtility.LoadString("strXINE") });
            ExchangeList.Add(new Exchange() { ExchangeID = "F6", ExchangeName = ResourceUtility.LoadString("strGFEX") });

            Exch = ExchangeList.FirstOrDefault();
        }
        /// <summary>
        /// Example: going from F3 with amount 5 to F2 clears SelectedCode, sets IsAmountEnable to
        /// false, and through that setter makes the amount 0. Going back to F3 turns the amount on
        /// again, and the setter zeroes the amount once more.
        /// </summary>
        public  void SetAmountEnable()
        {
            if (Exch == null)
            {
                return;
            }
            if (Exch.ExchangeID == "F2" || Exch.ExchangeID == "F6")
            {
                SelectedCode = null;
                IsAmountEnable = false;
                EntrustAmount = 0;

            }
            else
            {
                IsAmountEnable = true;
            }

        }
        /// <summary>
        /// Rebuilds the list in place, so the bound collection object stays the same. The list is
        /// left untouched when no exchange is set.
        /// </summary>
        public  void SetCode()
        {
            if (Exch == null)
            {
                return;
            }
            AllCode.Clear();
            foreach (var item in PublicDataService.GetInstance().GetAllMarketCode())
            {
                if (item is null)
                {
                    continue;
                }

                if (item.ProductType == '2'
                    && Exch.ExchangeID == item.ExchangeType && item.ExchangeType != "F1" && item.ExchangeType != "F4")
                {
                    AllCode.Add(item);
                }
            }
        }



        /// <summary>
        /// 按钮操作，持仓双击带出品种和数量
        /// </summary>
        /// <param name="selectOrder"></param>
        public void SetOrderInfo(RspQryHold selectOrder)
        {
            if (selectOrder == null)
            {
                return;
            }
            // Exch must be set first so that AllCode holds this exchange's codes before the lookup
            // below. If the hold's exchange is not in the list, Exch becomes null and AllCode
            // keeps its previous contents.
            Exch = ExchangeList.FirstOrDefault(x => x.ExchangeID == selectOrder.ExchangeType);

            Entrustcode = selectOrder.EntrustCode;

            SelectedCode = AllCode.FirstOrDefault(x => x.Code == selectOrder.EntrustCode);
            // The amount is copied only on exchanges that allow it, and only after the Exch setter
            // has already reset it.
            if (IsAmountEnable)
            {
                EntrustAmount = selectOrder.EnableAmount;

            }
        }        /// <summary>
                 /// 委系号
                 /// </summary>

        public string Entrustcode { get => _entrustcode; set {

                _entrustcode = value;
                OnPropertyChanged(nameof(Entrustcode));
            } }

        public int EntrustAmount { get => _entrustAmount; set {

                _entrustAmount = value;
                OnPropertyChanged(nameof(EntrustAmount));
            } }

        private bool _IsAmountEnable = true;
        private bool _IsCodeEnablee = true;
        /// <summary>
        /// Any change zeroes EntrustAmount, so an amount has to be set after this flag, not before.
        /// </summary>
        public bool IsAmountEnable
        {
            get
            {
                return _IsAmountEnable;
            }
            set
            {
                if (_IsAmountEnable != value)
                {
                    _IsAmountEnable = value;
                    OnPropertyChanged(nameof(IsAmountEnable));
                    EntrustAmount = 0;

                }
            }
        }

        public bool IsCodeEnable
        {
            get
            {
                return _IsCodeEnablee;
            }
            set
            {
                if (_IsCodeEnablee != value)
                {
                    _IsCodeEnablee = value;
                    OnPropertyChanged(nameof(IsCodeEnable));


                }
            }
        }

        #region 确定按钮操作
        /// <summary>
        /// 确定按钮命令
        /// </summary>
        public ICommand BtnokCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // Nothing is sent when no exchange is set. HsType must not be null here, or
                    // this throws. Amount must be positive except on F2 and F6.
                    if (Exch == null)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strHintSelect"));
                        return;
                    }
                    if (EntrustAmount <= 0 && Exch.ExchangeID != "F2" && Exch.ExchangeID != "F6")
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strNotzero"));
                        return;
                    }
                    ReqOptOffsetSet req = new ReqOptOffsetSet();
                    req.FutuExchType = Exch.ExchangeID;
                    // With no selected code, FutuCode is left unset. This happens, for example, on
                    // F2 or F6 with the second type, where HsTypeChangeCommand clears the code.
                    if (SelectedCode != null)
                    {
                        req.FutuCode = SelectedCode.Code;

                    }
                    req.EntrustAmount = EntrustAmount;
                    // Any SetID other than Type1 or Type2 is sent as '2'.
                    if (HsType.SetID == "Type1")
                    {
                        req.OffsetType = '0';
                    }
                    else if (HsType.SetID == "Type2")
                    {
                        req.OffsetType = '1';
                    }
                    else
                    {
                        req.OffsetType = '2';
                    }


                    // The dialog stays open. The result arrives in RspOptOffsetSet and is only
                    // logged.
                    ClientService.GetInstance().ReqOptOffsetSet(req, BindUserBase);


                });
            }
        }

        #endregion


        #region 切换命令

        /// <summary>
        /// 切换账号命令
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand<object>(p =>
                {

                });
            }
        }

        /// <summary>
        /// 切换交易所账号命令
        /// </summary>
        public ICommand SwitchExchangeCommand
        {
            get
            {
                // Rebuilding the types here resets HsType to the first entry for the chosen
                // exchange.
                return new RelayCommand<object>(p =>
                {


                //根据交易所切换对冲类型
                SetTypeList();

                });
            }
        }
        public ICommand HsTypeChangeCommand
        {
            get
            {
                return new RelayCommand<object>(p =>
                {
                    if (Exch == null)
                    {
                        return;
                    }

                    // The type is identified by comparing its display name with the
                    // strHedgingSetType2 resource text. On F2 or F6 that type disables and clears
                    // the code; every other case enables the code.
                    if (Exch.ExchangeID == "F2" || Exch.ExchangeID == "F6")
                    {
                        if (HsType.SetName == ResourceUtility.LoadString("strHedgingSetType2"))
                        {
                            IsCodeEnable = false;
                            SelectedCode = null;
                            return;
                        }

                    }
                    IsCodeEnable = true;
                });
            }
        }
        #endregion
        /// <summary>
        /// 对冲设置响应方法
        /// </summary>
        /// <param name="rsp"></param>
        public void RspOptOffsetSet(RspOptOffsetSet rsp)
        {
            // Only logs the result. A failure also plays the entrust-failed sound, and the
            // dialog's fields stay as they are.
            if (rsp == null)
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("strHedgeSucceed") + ResourceUtility.LoadString("strKLineCodeColon") + rsp.FutuCode + "  " + ResourceUtility.LoadString("strUsername") + ":" + rsp.FundAccount, "");


            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();

                NLogger.LogBusiError(ResourceUtility.LoadString("strHedgeFaile") + ResourceUtility.LoadString("strErrorMessage") + ":  " + rsp.ErrorInfo, "");

            }
        }

        /// <summary>
        /// 对冲撤销响应方法
        /// </summary>
        /// <param name="value"></param>
        public void RspOptOffsetAction(RspOptOffsetAction value)
        {
            // The hedging info view model handles the same event. When both are attached, each of
            // them logs the same reply.
            if (value == null)
            {
                return;
            }
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("strHedgeCancelSucceed") + ResourceUtility.LoadString("strKLineCodeColon") + value.FutuCode + "  " + ResourceUtility.LoadString("strUsername") + ":" + value.FundAccount, "");


            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();

                NLogger.LogBusiError(ResourceUtility.LoadString("strHedgeCancelFaile") + ResourceUtility.LoadString("strErrorMessage") + ":  " + value.ErrorInfo, "");

            }
        }
    }
}
