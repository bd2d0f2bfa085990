/*
 * View model and value converter for the hedging information view. The view model keeps a bound
 * account and two lists, offset results and offset serial records. Loading, refreshing or
 * switching accounts clears both lists and sends one query of each kind through ClientService.
 * Replies arrive later on service events: they are dropped if they lack a code, passed to the UI
 * dispatcher, and added only if no matching row is already there. A pushed settings change
 * triggers a full requery, while a cancel reply is only logged. Service handlers are attached in
 * the constructor, attached once more on Loaded after being detached first, and detached on
 * Unloaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.View;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class HedgingInfoVM : ValidationData, IHandle<UserSwitch>
    {
        /// <summary>
        /// Set in the constructor from its argument, and used as the owner of the modal settings
        /// dialog.
        /// </summary>
        public HedgingInfoView HedgingView;
        /// <summary>
        /// Backing field of BindUserBase. Setting it directly raises no change notification.
        /// </summary>
        public UserBase _bindUserBase;
        private RspOptOffsetResultQry _OptOffsetResultInfo;
        private RspOptOffsetSerialQry _OptOffsetSerialInfo;
        #region 属性

        /// <summary>
        /// 当前绑定的账号
        /// </summary>
        public UserBase BindUserBase
        {
            get { return this._bindUserBase; }
            set
            {
                this._bindUserBase = value;
                base.NotifyPropertyChange("BindUserBase");
            }
        }

        
        /// <summary>
        /// The shown code fills this only in the constructor, so MsgHandle can only bind accounts
        /// that existed when the view model was built.
        /// </summary>
        public List<UserBase> BindUserBases { get; set; }


        /// <summary>
        /// New results go in at index 0, so the newest reply is shown first. RspOffsetResultQry
        /// removes duplicates using five fields.
        /// </summary>
        public ObservableCollection<RspOptOffsetResultQry> HedgResultList { get; set; } = new ObservableCollection<RspOptOffsetResultQry>();

        /// <summary>
        /// Rows are added at the end and are unique by EntrustNo.
        /// </summary>
        public ObservableCollection<RspOptOffsetSerialQry> HedgWaterList { get; set; } = new ObservableCollection<RspOptOffsetSerialQry>();

        /// <summary>
        /// 合约数据
        /// </summary>
        public RspOptOffsetResultQry OptOffsetResultInfo
        {
            get { return this._OptOffsetResultInfo; }
            set
            {
                _OptOffsetResultInfo = value;
                base.NotifyPropertyChange("OptOffsetResultInfo");
            }
        }

        /// <summary>
        /// 合约数据
        /// </summary>
        public RspOptOffsetSerialQry OptOffsetSerialInfo
        {
            get { return this._OptOffsetSerialInfo; }
            set
            {
                _OptOffsetSerialInfo = value;
                base.NotifyPropertyChange("OptOffsetSerialInfo");
            }
        }

        #endregion

        #region 构造

        /// <summary>
        /// Picks the account matching ClientService's current user, or else the first account. The
        /// result is null if there are no accounts. OwnerVm must be a HedgingInfoView, or the cast
        /// at the end throws InvalidCastException.
        /// </summary>
        public HedgingInfoVM(object OwnerVm)
        {
            BindUserBases = ClientService.GetInstance().GetAllUsers().ToList();
            var currentuser = ClientService.GetInstance().CurUserBase;

            if (currentuser != null)
            {
                // Example: if the current user has AccountID "A" and the list is [B, A], A is
                // bound. If the current user is "C", B is bound.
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

            // Attached here so that replies are handled before Loaded runs. Loaded detaches and
            // reattaches these handlers, so after both there is still one of each.
            ClientService.GetInstance().RspOptOffsetResultQryNotify += RspOffsetResultQry;
            ClientService.GetInstance().RspOptOffsetSerialQryNotify += RspOffsetSerialQry;
            ClientService.GetInstance().SetOptOffseResultFieldNotify += PushOffset;
            ClientService.GetInstance().RspOptOffsetActionNotify += RspOptOffsetAction;
            HedgingView = (HedgingInfoView)OwnerVm;
        }

        #endregion

        #region 切换账户
        /// <summary>
        /// 切换账号命令
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                // A parameter that is not a UserBase becomes null and is passed on as null.
                return new RelayCommand<object>(p =>
                {
                    var user = p as UserBase;
                    switchAccount(user);
                });
            }
        }
        /// <summary>
        /// Only sends queries for the given account. BindUserBase does not change, so later
        /// refreshes and cancellations still use the bound account.
        /// </summary>
        public void switchAccount(UserBase user)
        {
            ReqQry(user);

        }

        #endregion

        #region 载入加载页面

        /// <summary>
        /// 加载页面命令
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Removing each handler before adding it keeps a single copy attached, even
                    // when the constructor has already attached one or Loaded runs again.
                    ClientService.GetInstance().RspOptOffsetResultQryNotify -= RspOffsetResultQry;
                    ClientService.GetInstance().RspOptOffsetSerialQryNotify -= RspOffsetSerialQry;
                    ClientService.GetInstance().SetOptOffseResultFieldNotify -= PushOffset;
                    ClientService.GetInstance().RspOptOffsetActionNotify -= RspOptOffsetAction;
                    ClientService.GetInstance().RspOptOffsetResultQryNotify += RspOffsetResultQry;
                    ClientService.GetInstance().RspOptOffsetSerialQryNotify += RspOffsetSerialQry;
                    ClientService.GetInstance().SetOptOffseResultFieldNotify += PushOffset;
                    ClientService.GetInstance().RspOptOffsetActionNotify += RspOptOffsetAction;
                    ReqQry(BindUserBase);

                    // Registers for UserSwitch messages, which arrive in MsgHandle.
                    // UnLoadedCommand removes the registration.
                    UcfContext.EventAggregator.Subscribe(this);
                });
            }
        }


        /// <summary>
        /// 刷新掉期数据信息
        /// </summary>
        public ICommand RefreshSwapInfoCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqQry(BindUserBase);
                });
            }
        }

        /// <summary>
        /// Clears both lists first so that the replies rebuild them from empty. Replies come back
        /// asynchronously through the handlers attached above, not as return values. The clear runs
        /// on the caller's thread, so callers such as PushOffset switch to the dispatcher before
        /// calling this.
        /// </summary>
        public void ReqQry(UserBase user)
        {

            HedgWaterList.Clear();
            HedgResultList.Clear();

            var req = new ReqOptOffsetSerialQry();
            ClientService.GetInstance().ReqOptOffsetSerialQry(req, user);
            var req2 = new ReqOptOffsetResultQry();
            ClientService.GetInstance().ReqOptOffsetResultQry(req2, user);
        }

        #endregion

        #region 离开页面

        /// <summary>
        /// 卸载窗体命令
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // Unloading also detaches the service handlers attached in the constructor. If
                    // the view loads again without a new view model, loading attaches them once
                    // more.
                    UcfContext.EventAggregator.Unsubscribe(this); 
                    ClientService.GetInstance().RspOptOffsetResultQryNotify-= RspOffsetResultQry;
                    ClientService.GetInstance().RspOptOffsetSerialQryNotify-= RspOffsetSerialQry;
                    ClientService.GetInstance().SetOptOffseResultFieldNotify-= PushOffset;
                    ClientService.GetInstance().RspOptOffsetActionNotify-= RspOptOffsetAction;
                });
            }
        }

        #endregion

        #region 对冲设置
        /// <summary>
        /// 对冲设置
        /// </summary>
        public ICommand OKCommand
        {

            get
            {
                return new RelayCommand(() =>
                {
                    // The settings dialog is modal and owned by HedgingView. ShowDialog blocks
                    // this command until the dialog closes.
                    var vm = HedgingsettingVM.GetInstance();
                    var hsv = new HedgingsettingView();
                    hsv.setInfo(null);
                    hsv.Owner = HedgingView;
                    hsv.Topmost = true;
                    hsv.ShowDialog();
                });
            }
        }

        #endregion

        #region 对冲撤销

        /// <summary>
        /// 撤销对冲设置
        /// </summary>
        /// <param name="value">对冲结果</param>
        public void DeleteInfo(Prironor.DataModel.Rsponse.RspOptOffsetResultQry value)
        {
            // A null row sends nothing. Otherwise the cancel request carries the row's exchange,
            // code and offset type and goes out for BindUserBase. The lists are not changed here;
            // the reply goes to RspOptOffsetAction.
            if (value == null)
            {
                return;
            }
            else
            {
                ReqOptOffsetAction action = new ReqOptOffsetAction();
                action.FutuExchType = value.FutuExchType;
                action.FutuCode = value.FutuCode;
                action.OffsetType = value.OffsetType;
                ClientService.GetInstance().ReqOptOffsetAction(action, BindUserBase);
            }
        }
        /// <summary>
        /// 刷新设定信息命令
        /// </summary>
        public ICommand RefreshsetinfoCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqQry(BindUserBase);
                });
            }
        }
        #endregion

        #region 数据接受刷新

        /// <summary>
        /// 对冲流水响应方法
        /// </summary>
        /// <param name="value"></param>
        public void RspOffsetSerialQry(RspOptOffsetSerialQry value)
        {
            // Records with no FutuCode are ignored before any UI work is done.
            if (value==null||value.FutuCode==null)
            {
                return;
            }

            // The collection is bound to the UI, so the duplicate check and the add both run on
            // the dispatcher thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action
                (() =>
                {
                    if (HedgWaterList.FirstOrDefault(x => x.EntrustNo == value.EntrustNo) == null)
                    {
                        HedgWaterList.Add(value);
                    }

                }));
        }
        /// <summary>
        /// 对冲响应方法
        /// </summary>
        /// <param name="value"></param>
        public void RspOffsetResultQry(RspOptOffsetResultQry value)
        {
            // Replies without a FutuCode are dropped.
            if (value == null || value.FutuCode == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action
                (() =>
                {
                    // Rows count as the same if code, amount, offset type, exchange and fund
                    // account all match. Example: with a row for code X, amount 10, type '0'
                    // already present, a second identical reply is dropped, but amount 20 is
                    // inserted at the top.
                    if (HedgResultList.FirstOrDefault(x =>x.FutuCode == value.FutuCode&&x.EntrustAmount== value.EntrustAmount
                    &&x.OffsetType== value.OffsetType&&x.FutuExchType==value.FutuExchType&&x.FundAccount==value.FundAccount) == null)
                    {
                        HedgResultList.Insert(0, value);

                    }


                }));
        }


        /// <summary>
        /// 对冲撤销响应方法
        /// </summary>
        /// <param name="value"></param>
        public void RspOptOffsetAction(RspOptOffsetAction value)
        {
            // Only logs the result. A failure also plays the entrust-failed sound. The lists are
            // refreshed only by a later query or push.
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


        /// <summary>
        /// 对冲设置刷新
        /// </summary>
        /// <param name="value"></param>
        public void PushOffset(RspOptOffsetSerialQry value)
        {



            // Any push with a code triggers a full requery, which clears and rebuilds both lists.
            // The push's own contents are not used.
            if (value == null || value.FutuCode == null)
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action
                    (() =>
                    {
                        ReqQry(BindUserBase);


                    }));
        }
        #endregion




        #region 消除切换

        /// <summary>
        /// 切换账户消息响应方法
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // The switch message is handled on the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {

                //获取集合里的当前账号信息，
                UserBase user = ClientService.GetInstance().CurUserBase;

                // Nothing happens with no current user or if the same account is already bound.
                if (user == null || BindUserBase?.AccountID == user.AccountID)
                {
                    return;
                }

                // Looks only in the list built at construction.
                var tmp = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);


                // BindUserBase is changed and the lists are requeried for it. An account
                // that is not in the list is ignored.
                if (tmp != null)
                {
                    BindUserBase = tmp;
                    ReqQry(tmp);

                }


            }), new object[0]);

        }



        #endregion


    }
    /// <summary>
    /// One-way converter from offset codes to display strings. The converter parameter,
    /// "OffsetType" or "OffsetActionType", picks the mapping. A null value or parameter, or any
    /// other parameter, gives an empty string.
    /// </summary>
    public class OffSetConverter : IValueConverter
    {
        private Object GetOffsetType(object value)
        {
            // At this point value must be a boxed char, or the cast throws InvalidCastException.
            switch ((char)value )
            {
                case '0':
                    return ResourceUtility.LoadString("strHedgingSetType1");
                case '1':
                    return ResourceUtility.LoadString("strHedgingSetType2");
                case '2':
                    return ResourceUtility.LoadString("strHedgingSetType3");

                default:
                    // An unknown char, such as '7', is returned unchanged.
                    return value;
            }
        }
        private Object GetOffsetActionType(object value)
        {
            switch ((char)value )
            {
                case '0':
                    return ResourceUtility.LoadString("strSetting");
                case '1':
                    return ResourceUtility.LoadString("strArbCancel");

                default:
                    return value;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return "";
            if ("OffsetType" == parameter.ToString())
            {
                // A value whose text is "0", such as the int 0 or the string "0", becomes the char
                // '0'. This lets it reach the first case, so 0 shows as the strHedgingSetType1
                // text.
                if(value.ToString()=="0")
                {
                    value = '0';
                }
                return GetOffsetType(value);
            }
            if ("OffsetActionType" == parameter.ToString())
            {
                if (value.ToString() == "0")
                {
                    value = '0';
                }
                return GetOffsetActionType(value);
            }

            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
