/*
 * Backs a WPF page that queries a client's historical general-ledger records for a date range and
 * currency, and lists them. The constructor builds the currency choices and sets both dates from
 * PBoxContext.TradeDate. It then selects a client, whose setter sends the first query through
 * QryInfo before the response handler is attached. Results arrive one record per push via
 * RspHisFundStockAllQryNotify into RspHisFundStockAllQryRecv, which appends each usable record on
 * the UI dispatcher. Unlike the cash-flow page, this class raises its own PropertyChanged through
 * NotifyPropertyChange instead of using a base class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    ///  客户总账流水查询.
    /// </summary>
    public class HisFundStockAllVm : INotifyPropertyChanged
    {

        /// <summary>
        /// Set once in the constructor and then only cleared and appended to; the setter sends no
        /// change notice, so bindings rely on the collection's own events.
        /// </summary>
        private ObservableCollection<RspHisFundStockAllQry> _HisFundStockAllList;
        /// <summary>
        /// 客户总帐流水信息.
        /// </summary>
        public ObservableCollection<RspHisFundStockAllQry> HisFundStockAllList
        {
            get { return _HisFundStockAllList; }
            set { _HisFundStockAllList = value; }
        }

        public HisFundStockAllVm()
        {

            #region 币种设定
            // Entry order matters: the first item, the all-currencies choice with a space code,
            // becomes DefaultMoney.
            MoneyList = new List<MoneyType>();
            MoneyList.Add(new MoneyType() { TypeNo = ' ', TypeName = "全部" });
            MoneyList.Add(new MoneyType() { TypeNo = '0', TypeName = "人民币" });
            MoneyList.Add(new MoneyType() { TypeNo = '1', TypeName = "美元" });
            MoneyList.Add(new MoneyType() { TypeNo = '2', TypeName = "港元" });
            this.DefaultMoney = MoneyList.FirstOrDefault();//默认币种.
            // Has to be created before BindUserBase is assigned below, because that setter runs
            // QryInfo, which clears this collection.
            HisFundStockAllList = new ObservableCollection<RspHisFundStockAllQry>();
            #endregion

            //默认开始日期和结束日期.
            BeginDateTime = GetDateTime(PBoxContext.TradeDate);
            // Both dates are set before the client so the automatic first query spans only the
            // trade date.
            EndDateTime = GetDateTime(PBoxContext.TradeDate);
            BindUserBases = new List<UserBase>( ClientService.GetInstance().GetAllUsers());
            var currentuser = ClientService.GetInstance().CurUserBase;
            if (currentuser != null)
            {
                // The matching item is taken from BindUserBases rather than CurUserBase itself, so
                // the selected client is one of the listed objects; otherwise the first user is
                // used, or null if there are none.
                var tmpuser = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (tmpuser != null)
                {
                    BindUserBase = tmpuser;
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
            // Attached only after the first query was sent, so a push is delivered to this handler
            // only once the subscription exists.
            ClientService.GetInstance().RspHisFundStockAllQryNotify += RspHisFundStockAllQryRecv;
        }
        /// <summary>
        /// Runs only after the handler is removed from the service, which keeps this instance alive
        /// while subscribed; the page's unload removes it (UnLoadedCommand).
        /// </summary>
        ~HisFundStockAllVm()
        {
            ClientService.GetInstance().RspHisFundStockAllQryNotify -= RspHisFundStockAllQryRecv;
        }

        #region
        /// <summary>
        /// 加载页面注册消息
        /// </summary>
        public ICommand LoadedCommand
        {
            // Each read returns a new RelayCommand.
            get
            {
                return new RelayCommand(() =>
                {
                    // The constructor has subscribed already; removing first keeps a single
                    // handler when the page is loaded again after an unload.
                    ClientService.GetInstance().RspHisFundStockAllQryNotify -= RspHisFundStockAllQryRecv;
                    ClientService.GetInstance().RspHisFundStockAllQryNotify += RspHisFundStockAllQryRecv;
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
                    // Detaching a handler that is not attached is a no-op, so repeated unloads
                    // change nothing.
                    ClientService.GetInstance().RspHisFundStockAllQryNotify -= RspHisFundStockAllQryRecv;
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
                NotifyPropertyChange("BeginDateTime");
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
                NotifyPropertyChange("EndDateTime");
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
                NotifyPropertyChange("MoneyList");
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
                NotifyPropertyChange("DefaultMoney");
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
                // A query starts only when a different client is assigned; the change notice
                // follows the query, so the view sees the new client after the list was cleared.
                if (_bindUserBase != value)
                {
                    _bindUserBase = value;
                    QryInfo();//客户号变化则自动查询
                    NotifyPropertyChange("BindUserBase");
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
            // Previous results are dropped because each pushed record is appended, never merged.
            HisFundStockAllList.Clear();
            // Builds a yyyyMMdd integer: year times 10000 plus month times 100 plus day, e.g.
            // month 11 and day 3 give 1100 + 3 = 1103 in the last four digits.
            int dateStart = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
            int dateEnd = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;
            // Null when no currency is selected; a single space for the all-currencies choice.
            string moneyType = this.DefaultMoney?.TypeNo.ToString();

            // RequestNum is fixed at 500 for every request, and a null BindUserBase is passed on
            // unchanged.
            ClientService.GetInstance().ReqHisFundStockAllQry(new ReqHisFundStockAllQry()
            {
                StartDate = dateStart,
                EndDate = dateEnd,
                MoneyType = moneyType,
                RequestNum = 500
        }, BindUserBase);
        }
        /// <summary>
        /// 获取时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTime(int date)
        {
            DateTime resultTime;
            // The bool result is discarded: when the text does not fit yyyyMMdd, such as a zero
            // trade date, resultTime is DateTime.MinValue and that value is returned.
            DateTime.TryParseExact(date.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out resultTime);
            return resultTime;
        }

        /// <summary>
        /// 接收推送的历史查询账户资金流水存量数据.
        /// </summary>
        /// <param name="value"></param>
        public void RspHisFundStockAllQryRecv(RspHisFundStockAllQry value)
        {
            // Each push is one record; null pushes are ignored.
            if (value == null)
            {
                return;
            }
            // A nonzero error number is logged together with its message and nothing is added.
            if (value.ErrorNo != 0)
            {
                //错误处理
                NLogger.LogBusiInfo("客户总账流水-历史查询-错误号：" + value.ErrorNo + "错误信息：" + value.ErrorInfo, "");
                return;
            }
            // A zero DateBack means the query returned no rows; it is logged and the record is
            // discarded.
            if (value.DateBack == 0)
            {
                NLogger.LogBusiInfo("客户总账流水-历史查询-无数据.", "");
                return;
            }

            //推送历史账户流水查询
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(()=> {
                // Queued on the application dispatcher because the push may come from a non-UI
                // thread, and the bound collection must be changed on the thread that owns the
                // view.
                HisFundStockAllList.Add(value);
            }));
        }


        #region 属性改变通知

        /// <summary>
        /// 属性改变通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// 属性改变通知
        /// </summary>
        /// <param name="propertyName"></param>
        public void NotifyPropertyChange(string propertyName)
        {
            // With no subscriber the event is null and the notice is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #endregion
    }
}
