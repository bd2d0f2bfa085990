/*
 * Keeps the list of covered-short records for one option account. The constructor loads the option
 * accounts, picks the given account or the first one, and sends the first query. QueryCoveredShort
 * attaches this instance's reply handler to the client service event, clears the list and sends
 * the request. Each reply is checked, dropped if a row with the same key is already listed,
 * otherwise added on the UI thread, and then the count tip is refreshed. The static
 * _activeInstance is shared by every instance, and it decides which instance gets replies.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Exercise.Model
{
    public class CoveredShortVM : INotifyPropertyChanged
    {

        /// <summary>
        /// Rows are unique by AccountID, ExchangeID and UnderlyingInstrID, because
        /// RspQryCoveredShortFieldRecv skips any reply that matches an existing row on all three.
        /// </summary>
        private ObservableCollection<RspQryCoveredShortField> _coveredShortList;
        /// <summary>
        /// A format template loaded once, filled with the current row count as argument {0} each
        /// time RecordTip is rebuilt.
        /// </summary>
        private string _recordTipStr;
        private string _recordTip;
        private UserBase _bindUserBase;
        private List<UserBase> _bindUserBases;
        /// <summary>
        /// Shared by all instances: the one whose reply handler was last attached in
        /// QueryCoveredShort.
        /// </summary>
        private static CoveredShortVM _activeInstance;

        public CoveredShortVM(UserBase user)
        {
            this._coveredShortList = new ObservableCollection<RspQryCoveredShortField>();
            this._recordTipStr = ResourceUtility.LoadString(PluginConst.CoveredShort_Plugin_S_ItemCount);
            // The list is empty here, so the tip starts out showing a count of 0.
            this.RecordTip = string.Format(this._recordTipStr, this.CoveredShortList.Count);
            // A copy of the accounts whose business type is Option; it is the source of the
            // account choices.
            this.BindUserBases = new List<UserBase>(ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Option));
            // Falls back to the first option account when none is passed; with no option
            // accounts this is null and the first query goes out with a null account.
            this.BindUserBase = user == null ? this.BindUserBases.FirstOrDefault() : user;
            // 初始查询
            this.QueryCoveredShort();
        }

        ~CoveredShortVM()
        {
            // Removes this instance's reply handler when the object is finalized.
            ClientService.GetInstance().RspQryCoveredShortFieldNotify -= this.RspQryCoveredShortFieldRecv;
        }

        /// <summary>
        /// 绑定属性变更通知事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性值变更事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list, even if a subscriber leaves in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ObservableCollection<RspQryCoveredShortField> CoveredShortList
        {
            get { return _coveredShortList; }
            set { this._coveredShortList = value; this.OnPropertyChanged("CoveredShortList"); }
        }

        public string RecordTip
        {
            get { return _recordTip; }
            set { this._recordTip = value; this.OnPropertyChanged("RecordTip"); }
        }

        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set { this._bindUserBase = value; this.OnPropertyChanged("BindUserBase"); }
        }

        public List<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set { this._bindUserBases = value; }
        }

        public ICommand SwitchFundAccountCommand
        {
            get
            {
                // A new command on each read; running it queries again for whatever BindUserBase
                // currently holds, for example after the account has been switched.
                return new RelayCommand(this.QueryCoveredShort);
            }
        }

        public void QueryCoveredShort()
        {
            // Only the instance that queried last handles replies: an earlier one stops until it
            // queries again, so a closed window's view model is not kept alive. Removing before
            // adding keeps exactly one handler from this instance on the service event.
            if (_activeInstance != null && _activeInstance != this)
            {
                ClientService.GetInstance().RspQryCoveredShortFieldNotify -= _activeInstance.RspQryCoveredShortFieldRecv;
            }
            _activeInstance = this;
            ClientService.GetInstance().RspQryCoveredShortFieldNotify -= this.RspQryCoveredShortFieldRecv;
            ClientService.GetInstance().RspQryCoveredShortFieldNotify += this.RspQryCoveredShortFieldRecv;
            // Clearing before sending means the rows shown afterwards come only from this query's
            // replies.
            this.CoveredShortList.Clear();
            ReqQryCoveredShortField req = new ReqQryCoveredShortField();
            ClientService.GetInstance().ReqQryCoveredShort(req, this.BindUserBase, null);
        }

        /// <summary>
        /// Runs once for each record the service sends back, and builds the list one reply at a
        /// time.
        /// </summary>
        public void RspQryCoveredShortFieldRecv(RspQryCoveredShortField value)
        {
            if (value == null)
            {
                return;
            }

            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(PluginConst.Plugin_S_ErrorInfo, ResourceUtility.LoadString(PluginConst.CoveredShort_Plugin_S_TitleName), value.ErrorNo, value.ErrorInfo));
                return;
            }

            // A reply with a blank exchange or underlying counts as a "no data" answer; it is
            // logged as info and the list is left unchanged.
            if (String.IsNullOrWhiteSpace(value.ExchangeID) || String.IsNullOrWhiteSpace(value.UnderlyingInstrID))
            {
                NLogger.LogBusiInfo(string.Format(PluginConst.Plugin_S_ReturnInfo, ResourceUtility.LoadString(PluginConst.CoveredShort_Plugin_S_TitleName), ResourceUtility.LoadString(PluginConst.Plugin_S_NoDataInfo)));
                return;
            }

            // If a row with the same key already exists, the first row is kept and the new reply
            // is dropped.
            var dataList = CoveredShortList.FirstOrDefault(p => (p.AccountID == value.AccountID) && (p.ExchangeID == value.ExchangeID) && (p.UnderlyingInstrID == value.UnderlyingInstrID));

            if (dataList == null)
            {
                // Invoke runs the add on the UI thread and waits for it, so the Count read below
                // already includes the new row.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CoveredShortList.Add(value);
                });
            }

            // The tip is refreshed for every valid reply, duplicates included, so it always
            // matches the list size.
            this.RecordTip = string.Format(this._recordTipStr, this.CoveredShortList.Count);
        }

    }


}
