/*
 * Lists historical realtime (deal) records for one chosen account between two dates. The layout
 * matches the entrust history view model. Choosing an account or pressing the query button clears
 * the list and sends a ReqHisRealtime through the ClientService singleton. Replies arrive one
 * record at a time on RspHisRealtimeNotify, which is subscribed only between LoadedCommand and
 * UnLoadedCommand. The handler skips error and empty replies, turns the amount and balance into
 * absolute values, and adds the record on the UI dispatcher if its account is still the selected
 * one.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Fund.ViewModel
{
    public class SecuHistoryRealtimeVM:ValidationData
    {
        /// <summary>
        /// Bound result list, reused for every query by clearing it rather than replacing it.
        /// </summary>
        private ObservableCollection<RspHisRealtime> _hisRealtimeList;
        private DateTime _beginDateTime;
        private DateTime _endDateTime;
        private UserBase _bindUserBase;

        public ObservableCollection<RspHisRealtime> HisRealtimeList
        {
            get { return _hisRealtimeList; }
            set { _hisRealtimeList = value; }
        }

        public SecuHistoryRealtimeVM()
        {
            // The list must exist before BindUserBase is assigned below, because that assignment
            // runs QryInfo, which clears it.
            HisRealtimeList = new ObservableCollection<RspHisRealtime>();

            //起始日期为当前交易日
            BeginDateTime = GetDateTime(PBoxContext.TradeDate);
            EndDateTime = GetDateTime(PBoxContext.TradeDate);

            BindUserBases = new List<UserBase>(ClientService.GetInstance().GetAllUsers());

            var currentuser = ClientService.GetInstance().CurUserBase;
            if (currentuser != null)
            {
                // The logged-in account is looked up by AccountID among all users. If it is not
                // found, the first user is bound instead.
                var userBase = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID) ;
                if (userBase!=null)
                {
                    BindUserBase = userBase;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }               
            }
            else
            {
                // An empty user list leaves the binding null. Since null equals the field's
                // initial value, no query is sent.
                BindUserBase = BindUserBases.FirstOrDefault();
            }
        }

        ~SecuHistoryRealtimeVM()
        {
        }

        #region
        /// <summary>
        /// 加载页面注册消息
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // From here until UnLoadedCommand runs, each realtime reply from the service
                    // reaches RspHisRealtimeRecv.
                    ClientService.GetInstance().RspHisRealtimeNotify += RspHisRealtimeRecv;
                });
            }
        }
        /// <summary>
        /// 退出页面取消消息注册
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Removes the handler, so the service no longer updates this list once the
                    // page is gone.
                    ClientService.GetInstance().RspHisRealtimeNotify -= RspHisRealtimeRecv;
                });
            }
        }

        #endregion

        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                _beginDateTime = value;
                NotifyPropertyChange(() => BeginDateTime);
            }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                _endDateTime = value;
                NotifyPropertyChange(() => EndDateTime);
            }
        }

        /// <summary>
        /// 绑定的账户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                // Only a real change of account re-queries. Re-selecting the current instance is
                // ignored.
                if (_bindUserBase!=value)
                {
                     _bindUserBase = value;
                    QryInfo();
                    NotifyPropertyChange(()=>BindUserBase);
                }               
            }
        }

        /// <summary>
        /// 绑定账户列表
        /// </summary>
        public List<UserBase> BindUserBases { get; set; }

        //查询按钮
        public ICommand QryBtnCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    QryInfo();
                });
            }
        }      
   


        /// <summary>
        /// 查询信息
        /// </summary>
        public void QryInfo()
        {
            // Clearing before sending keeps results from separate queries from mixing, apart from
            // late replies whose account still matches.
            HisRealtimeList.Clear();

            // Encodes the date as yyyyMMdd. For example, day 9 of month 12 contributes 1200 + 9 =
            // 1209 below the year times 10000.
            var iBeginDate = BeginDateTime.Year*10000 + BeginDateTime.Month*100 + BeginDateTime.Day;
            var iEndDate = EndDateTime.Year*10000 + EndDateTime.Month*100 + EndDateTime.Day;

            // Unlike the entrust query, no QueryType is set on this request.
            ClientService.GetInstance().ReqHisRealtimeQry(new ReqHisRealtime()
            {
                StartDate = iBeginDate,
                EndDate = iEndDate
            },BindUserBase);
        }

        /// <summary>
        /// Converts an integer such as the trading day back from yyyyMMdd. If the value does not
        /// parse, DateTime.MinValue is returned.
        /// </summary>
        public DateTime GetDateTime(int date)
        {
            DateTime newTimeDate;
            DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None,
                out newTimeDate);

            return newTimeDate;
        }

        public void RspHisRealtimeRecv(RspHisRealtime value, UserBase user)
        {
            if (value==null)
            {
                return;
            }

            // A non-zero ErrorNo is logged with ErrorInfo and the record is not shown.
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("StrRspHisRealtimeQry") + value.ErrorNo + "，" + value.ErrorInfo, "");
                return;
            }

            // InitDate 0 marks a reply that carries no record. It is logged as no data.
            if (value.InitDate == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("StrRspHisRealtimeQry") + ResourceUtility.LoadString("StrRspHisQryNoData"), "");
                return;
            }

            // The changes are queued on the UI thread's dispatcher, where the bound collection may
            // be modified.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                {
                    // BusinessAmount and BusinessBalance are made non-negative before display, so,
                    // for example, -100 is shown as 100.
                    value.BusinessAmount = Math.Abs(value.BusinessAmount);
                    value.BusinessBalance = Math.Abs(value.BusinessBalance);

                    // The comparison uses the account bound when the action runs, which drops
                    // replies meant for a previously selected account.
                    if (user.AccountID==BindUserBase.AccountID)
                    {
                        HisRealtimeList.Add(value);
                    }
                }));           
        }
    }
}
