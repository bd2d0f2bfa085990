/*
 * Shows strategy positions for the current trader, chosen by strategy combination from a list that
 * has a synthetic "All" entry at its head. The constructor subscribes to ClientService hold and
 * user-change notifications, then loads strategies for the current user at once. A user change
 * reloads the strategy list on the UI thread and selects its first entry, which in turn reads
 * cached holds for that combination. RefreshCommand only sends query requests; the results come
 * back through the hold notification and refill StrategyHolds. Every hold list shown is filtered
 * to rows whose TraderId equals currentTraderID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class QryStrategyHoldVM : ViewModelBase
    {
        /// <summary>
        /// This single static instance is shared by all view models and inserted into each list
        /// given to StrategyInfos. Its "All" CombiNo marks the query-everything case in
        /// RefreshCommand.
        /// </summary>
        private static readonly RspStrategy _allStrategy = new RspStrategy()
        {
            CombiName = "全部",
            CombiNo = "All"
        };
        public QryStrategyHoldVM()
        {
            ClientService.GetInstance().StrategyHoldNotify += QryStrategyHoldVM_StrategyHoldNotify;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            UserChanged();
        }
        void QryStrategyHoldVM_StrategyHoldNotify(List<RspStrategyHold> strategyholds)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                // Setting null first raises two change notifications, so the view is cleared
                // before the new list arrives.
                StrategyHolds = null;
                // With a selection, the notification payload is ignored and holds are re-read from
                // the service for the selected combination. Only when nothing is selected is the
                // payload itself filtered and shown.
                if (SelectedStrategy != null)
                {
                    StrategyHolds = ClientService.GetInstance().GetStrategyHold(SelectedStrategy.CombiNo).Where(sd => sd.TraderId == currentTraderID).ToList();
                }
                else
                {
                    StrategyHolds = strategyholds.Where(sd => sd.TraderId == currentTraderID).ToList();
                }
            }));
        }
        public List<RspStrategy> StrategyInfos
        {
            get { return _strategyInfos; }
            set
            {
                _strategyInfos = value;
                // The "All" entry is inserted into the given list itself, not a copy. The Contains
                // check stops a second insert when the same list is assigned again.
                if (_strategyInfos != null && !_strategyInfos.Contains(_allStrategy))
                {
                    _strategyInfos.Insert(0, _allStrategy);
                }
                OnPropertyChanged("StrategyInfos");
            }
        }

        public RspStrategy SelectedStrategy
        {
            get { return _selectedStrategy; }
            set
            {
                // The previous CombiNo is kept so that a null selection can be turned back into
                // the same combination. For example, if "A" was selected and the list is now All,
                // A, B, the selection becomes A again; if A is gone, it becomes the first entry.
                string lastStrategyNo = SelectedStrategy != null ? SelectedStrategy.CombiNo : string.Empty;

                _selectedStrategy = value;
                OnPropertyChanged("SelectedStrategy");
                if (SelectedStrategy == null && StrategyInfos != null && StrategyInfos.Any() && !string.IsNullOrEmpty(lastStrategyNo))
                {
                    RspStrategy selectedOldStrategy = StrategyInfos.FirstOrDefault(s => s.CombiNo == lastStrategyNo);
                    _selectedStrategy = selectedOldStrategy ?? StrategyInfos.FirstOrDefault();
                    OnPropertyChanged("SelectedStrategy");
                }
                if (SelectedStrategy != null)
                {
                    StrategyHolds = ClientService.GetInstance().GetStrategyHold(SelectedStrategy.CombiNo).Where(sd => sd.TraderId == currentTraderID).ToList();
                }
            }
        }

        public List<RspStrategyHold> StrategyHolds
        {
            get { return _strategyHolds; }
            set { _strategyHolds = value;
            OnPropertyChanged("StrategyHolds");
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    var user = ClientService.GetInstance().GetUserBaseByBusiType(BusiType.StrategyHold, "");//策略持仓
                    // A null selection or the "All" entry queries every strategy hold with an
                    // empty request. Otherwise the query uses the selected combination and its own
                    // trader ID.
                    if (this.SelectedStrategy != null && this.SelectedStrategy.CombiNo != "All")
                    {
                        ReqQryField req = new ReqQryField()
                        {
                            CombiNo = SelectedStrategy.CombiNo,
                            TraderId = SelectedStrategy.TraderId,
                        };
                        ClientService.GetInstance().QryStrategyHold(req, user);
                    }
                    else
                    {
                        ClientService.GetInstance().QryAllStrategyHold(new ReqQryField(), user);
                    }
                });
            }
        }

        public void UserChangedRecv(UserBase user)
        {
            UserChanged();
        }

        void UserChanged()
        {
            UserBase user = ClientService.GetInstance().CurUserBase;
            // The method returns early when there is no current user. It also returns when the
            // user is the same object as currentUserInfo and its trader ID is blank or unchanged.
            if (user == null)
            {
                NLogger.LogSysDebug(string.Format("UserChanged1：ClientService.GetInstance().CurUserBase == null"), "QryStrategyHoldVM.UserChanged");
                return;
            }
            if (string.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo)
            {
                NLogger.LogSysDebug(string.Format("UserChanged2：TraderID:{0}, CurrentUser:{1}", user.TraderID ?? "", currentUserInfo == null ? "" : currentUserInfo.AccountID), "QryStrategyHoldVM.UserChanged");
                return;
            }
            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == currentUserInfo && user.TraderID == currentTraderID)
            {
                NLogger.LogSysDebug(string.Format("UserChanged3：TraderID:{0}, CurrentUser:{1}, ChgUser{2}", user.TraderID ?? "", currentUserInfo == null ? "" : currentUserInfo.AccountID ?? "", user.AccountID ?? ""), 
                                    "QryStrategyHoldVM.UserChanged");
                return;
            }
            // Under system version "3.1" the trader ID is empty, so both the strategy lookup and
            // the hold filtering use "".
            currentTraderID = UserLoginMgr.GetInstance().SystemVersion == "3.1" ? "" : user.TraderID;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (_lockobject)
                {
                    // Assigning through the property inserts the "All" entry. Selecting the first
                    // item then normally picks that entry and loads its holds.
                    StrategyInfos = UserLoginMgr.GetInstance().GetStrategysByTraderId(currentTraderID);
                    if (StrategyInfos != null && StrategyInfos.Any())
                    {
                        SelectedStrategy = StrategyInfos.FirstOrDefault();
                    }
                }
            }));
        }

        private object _lockobject = new object();
        private List<RspStrategy> _strategyInfos;
        private RspStrategy _selectedStrategy;
        private List<RspStrategyHold> _strategyHolds;
        private string currentTraderID;
        private UserBase currentUserInfo;
    }
}
