/*
 * Backs a WPF page that queries a client's historical cash-flow records for a date range and
 * currency, and shows them in a bound list. The constructor fills the currency choices and sets
 * both dates from PBoxContext.TradeDate. It then picks a client, and that choice already sends a
 * first query through QryInfo. QryInfo clears HisDeliverList and sends a request through the
 * ClientService singleton. Answers come back one record per push through RspHisDeliverNotify into
 * RspHisDeliverRecv, which adds each usable record on the UI dispatcher, while the page's Loaded
 * and Unloaded commands attach and detach that subscription.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 客户现金流水查询
    /// </summary>
    public class HisDeliverVm : ValidationData
    {
    
        /// <summary>
        /// Assigned once in the constructor and afterwards only mutated; the setter raises no
        /// change notice, so the view follows updates through the collection's own events.
        /// </summary>
        private ObservableCollection<RspHisDeliver> _HisDeliverList;
        public ObservableCollection<RspHisDeliver> HisDeliverList
        {
            get { return _HisDeliverList; }
            set { _HisDeliverList = value; }
        }

        public HisDeliverVm()
        {

            #region 币种
            // The first entry, with a space as its code, is the all-currencies choice and becomes
            // the default; QryInfo sends that code as a one-character string.
            MoneyList = new List<MoneyType>();
            MoneyList.Add(new MoneyType() { TypeNo = ' ', TypeName = "全部" });
            MoneyList.Add(new MoneyType() { TypeNo = '0', TypeName = "人民币" });
            MoneyList.Add(new MoneyType() { TypeNo = '1', TypeName = "美元" });
            MoneyList.Add(new MoneyType() { TypeNo = '2', TypeName = "港元" });
            this.DefaultMoney = MoneyList.FirstOrDefault();//默认币种.
            // Must exist before BindUserBase is set below, because that setter calls QryInfo,
            // which clears this list.
            HisDeliverList = new ObservableCollection<RspHisDeliver>();
            #endregion

            //默认开始时间和结束时间.
            BeginDateTime = GetDateTime(PBoxContext.TradeDate);
            // Both ends start at the trade date and are set before the client, so the query
            // triggered by BindUserBase covers that single day.
            EndDateTime = GetDateTime(PBoxContext.TradeDate);
            BindUserBases = new List<UserBase>( ClientService.GetInstance().GetAllUsers());
            var currentuser = ClientService.GetInstance().CurUserBase;
            if(currentuser != null)
            {
                // Prefers the list entry matching the logged-in account, so the selection is an
                // item of BindUserBases; with no match or no current user the first user is taken,
                // which is null when the list is empty.
                var tmpuser = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if(tmpuser != null)
                {
                    BindUserBase = tmpuser;
                }else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            //注册响应推送
            ClientService.GetInstance().RspHisDeliverNotify += RspHisDeliverRecv;
        }
        /// <summary>
        /// The service keeps a reference to this instance through the handler, so this finalizer
        /// runs only after the page's unload has removed it (UnLoadedCommand).
        /// </summary>
        ~HisDeliverVm()
        {
            //解除响应推送
            ClientService.GetInstance().RspHisDeliverNotify -= RspHisDeliverRecv;
        }

        #region
        /// <summary>
        /// 加载页面注册消息
        /// </summary>
        public ICommand LoadedCommand
        {
            // Each read of this property builds a new RelayCommand.
            get
            {
                return new RelayCommand(() =>
                {
                    // The constructor has subscribed already; removing first keeps a single
                    // handler when the page is loaded again after an unload.
                    ClientService.GetInstance().RspHisDeliverNotify -= RspHisDeliverRecv;
                    ClientService.GetInstance().RspHisDeliverNotify += RspHisDeliverRecv;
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
                    // Removing a handler that is not attached does nothing, so repeated unloads
                    // leave the event unchanged.
                    ClientService.GetInstance().RspHisDeliverNotify -= RspHisDeliverRecv;
                });
            }
        }

        #endregion

        private DateTime _BeginDateTime;
        public DateTime BeginDateTime
        {
            get
            {
                return _BeginDateTime;
            }
            set
            {
                _BeginDateTime = value;
                base.NotifyPropertyChange("BeginDateTime");
            }
        }

        private DateTime _EndDateTime;
        public DateTime EndDateTime
        {
            get
            {
                return _EndDateTime;
            }
            set
            {
                _EndDateTime = value;
                base.NotifyPropertyChange("EndDateTime");
            }
        }

        private List<MoneyType> _moneyList;
        /// <summary>
        /// 币种显示的下拉列表
        /// </summary>
        public List<MoneyType> MoneyList
        {
            get { return _moneyList; }
            set
            {
                _moneyList = value;
                base.NotifyPropertyChange("MoneyList");
            }
        }

        private MoneyType _defaultMoney;
        /// <summary>
        /// 默认币种
        /// </summary>
        public MoneyType DefaultMoney
        {
            get { return _defaultMoney; }
            set
            {
                _defaultMoney = value;
                base.NotifyPropertyChange("DefaultMoney");
            }
        }


        private UserBase _bindUserBase;
        /// <summary>
        /// 绑定客户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set
            {
                // Only a different client starts a query; assigning the same one again does
                // nothing. QryInfo runs before the change notice, so the list is already cleared
                // and the request sent when the view hears of the new client.
                if (_bindUserBase != value)
                {
                    _bindUserBase = value;
                    QryInfo();//客户号变化则自动查询
                    base.NotifyPropertyChange("BindUserBase");
                }
              
            }
        }

        /// <summary>
        /// 可选的绑定客户列表
        /// </summary>
        public List<UserBase> BindUserBases { get; set; }


        #region 命令
        /// <summary>
        /// 查询按钮命令
        /// </summary>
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
        #endregion

        #region 业务操作方法
      

        /// <summary>
        /// 查询查询账户流水
        /// </summary>
        public void QryInfo()
        {
            // Clearing first makes each query show only its own results, since RspHisDeliverRecv
            // appends rather than replaces.
            HisDeliverList.Clear();
            // Packs the date into a yyyyMMdd integer: the year lands in the top digits and month
            // times 100 plus day fills the last four, e.g. month 7, day 5 adds 700 + 5 = 0705;
            // time of day is dropped.
            int dateStart = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
            int dateEnd = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;
            // A null DefaultMoney gives a null MoneyType; the all-currencies entry gives a single
            // space.
            string moneyType = this.DefaultMoney?.TypeNo.ToString();

            ClientService.GetInstance().ReqHisDeliverQry(new ReqHisDeliver()
            {
                DeliverType = '1', //资金流水类型
                StartDate = dateStart,
                EndDate = dateEnd,
                MoneyType = moneyType
            }, BindUserBase);

        }
        /// <summary>
        /// 获取时间
        /// </summary>
        /// <returns></returns> 
        public DateTime GetDateTime(int date)
        {
            DateTime resultTime;
            // The result of TryParseExact is ignored: for input not in yyyyMMdd form, such as
            // zero, resultTime stays DateTime.MinValue and that is returned.
            DateTime.TryParseExact(date.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out resultTime);
            return resultTime;
        }

        /// <summary>
        /// 接收推送的历史查询资金流水数据.
        /// </summary>
        /// <param name="value"></param>
        public void RspHisDeliverRecv( RspHisDeliver value)
        {
            // Each push carries one record; a null one is dropped without logging.
            if (value == null)
            {
                return;
            }
            // A nonzero error number is logged with its text and the record is not shown.
            if (value.ErrorNo != 0)
            {
                //错误处理
                NLogger.LogBusiInfo("客户资金流水-历史查询-错误号：" + value.ErrorNo + "错误信息：" + value.ErrorInfo, "");
                return;
            }
            // A zero InitDate marks an answer with no records; it is logged and nothing is added.
            if (value.InitDate == 0)
            {
                NLogger.LogBusiInfo("客户资金流水-历史查询-无数据.", "");
                return;
            }

            //推送资金流水查询
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(()=> {
                // The add is queued on the application dispatcher because the event may be raised
                // off the UI thread, and a bound ObservableCollection has to be changed on the
                // thread that owns the view.
                HisDeliverList.Add(value);
            }));

        }
        #endregion
    }
}
