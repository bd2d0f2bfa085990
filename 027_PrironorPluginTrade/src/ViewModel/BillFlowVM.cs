/*
 * Drives a window for querying, saving and confirming account trading bills. The constructor fills
 * the currency and type lists, picks a default user, seeds both dates from that user's LastDate,
 * subscribes three ClientService notifications and sends a first query. Query replies come back
 * through RspStrBillInfoQryRecv, which hands the text to the WPF dispatcher for BillMsgInfo. The
 * confirm command sends one confirmation per flagged logged-in user and closes the window at once,
 * and the shared pendingConfirms counter lets the last reply detach its own handler.
 * WindowClosedCommand detaches the other two handlers.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class BillFlowVM : ValidationData
    {
        /// <summary>
        /// Cast to BusiType in SetMonitorVisiable; only users with this BusiType get the monitoring
        /// center button.
        /// </summary>
        private const int RetailCoreBusiType = 3;

        /// <summary>
        /// Text of the default user's LastDate, parsed as yyyyMMdd to seed both dates; stays null
        /// when there is no default user, so the parse fails and both dates keep default(DateTime).
        /// </summary>
        private string lastdate;

        /// <summary>
        /// Called with true right after confirmations are sent; may be null, which is checked
        /// before the call.
        /// </summary>
        private Action<bool> closeWndAction;

        /// <summary>
        /// Only the keys are used: the logged-in users with TabconfirmFlag set when the model was
        /// built. The int values are always 0 and the set is never refilled.
        /// </summary>
        private ConcurrentDictionary<UserBase, int> notConfirmUsers;

        /// <summary>
        /// CfmmcKey, CfmmcKeyID and CompanyId are set only by a successful monitoring center reply
        /// and passed on to MonitoriCenterView.Init.
        /// </summary>
        private string CfmmcKey;

        private string CfmmcKeyID;

        private string CompanyId;

        // Confirmations sent whose replies have not come yet. The window closes right after
        // sending them, so the last reply releases the confirm handler.
        private int pendingConfirms;
        #region 将要绑定到画面UI上的业务数据

        /// <summary>
        /// The order of steps matters. DefaultUserBase must be set before SetMonitorVisiable and
        /// the date seeding. The three handlers are added before ReqBillInfo, so the reply to the
        /// first query already has a receiver.
        /// </summary>
        public BillFlowVM(Action<bool> closeAction, bool filter = false)
        {
            closeWndAction = closeAction;

            #region 下拉框列表数据

            //下拉框列表数据            
            MoneyList = new List<Money>();
            // No is sent by ReqBillInfo as its decimal string, so these two entries give MoneyType
            // "0" or "1".
            MoneyList.Add(new Money() { No = 0, Type = ResourceUtility.LoadString("strRMB") });
            MoneyList.Add(new Money() { No = 1, Type = ResourceUtility.LoadString("strUSD") });

            TypeList = new List<Inquiry>();
            // These char codes are copied directly into the request's TotalType.
            TypeList.Add(new Inquiry() { No = '0', Type = ResourceUtility.LoadString("strDetailsSummary") });
            TypeList.Add(new Inquiry() { No = '1', Type = ResourceUtility.LoadString("strDetails") });
            TypeList.Add(new Inquiry() { No = '2', Type = ResourceUtility.LoadString("strSummary") });

            // The first entries become the defaults, so ReqBillInfo never reads No from a null
            // DefaultMoney or DefaultType.
            DefaultMoney = MoneyList.First();
            DefaultType = TypeList.First();

            #endregion

            #region 界面默认赋值

            //界面默认赋值
            BillMsgInfo = string.Empty;
            UserBaseList = new List<UserBase>(ClientService.GetInstance().GetAllUsers());
            if (filter)
            {
                // May be null when no user has TabconfirmFlag; later code checks DefaultUserBase
                // for null except in the monitoring center reply.
                DefaultUserBase = UserBaseList.Where(user => user.TabconfirmFlag).FirstOrDefault();
            }
            else
            {
                DefaultUserBase = UserBaseList.FirstOrDefault();
            }

            SetMonitorVisiable();

            if (DefaultUserBase != null)
            {
                lastdate = DefaultUserBase.LastDate.ToString();
            }

            DateTime time;
            // If the parse fails, both dates stay DateTime.MinValue, and ReqBillInfo would pack
            // each as 1*10000 + 1*100 + 1 = 10101.
            if (DateTime.TryParseExact(lastdate, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
            {
                BeginDateTime = time;
                EndDateTime = time;
            }

            #endregion

            // The confirm set comes from the logged-in users, not from UserBaseList, so it can
            // differ from the dropdown.
            var users = ClientService.GetInstance().GetAllLoginUser().Where(x => x.TabconfirmFlag);

            notConfirmUsers = new ConcurrentDictionary<UserBase, int>();

            //遍历所有的进行账户交易账单确认
            foreach (var user in users)
            {
                notConfirmUsers.TryAdd(user, 0);
            }

            //初始化时主动触发一次账单查询
            //账单信息查询结果返回
            ClientService.GetInstance().RspStrBillInfoNotify += RspStrBillInfoQryRecv;
            //账单确认结果返回
            ClientService.GetInstance().RspBillInfoConfirmNotify += RspBillInfoConfirmRecv;
            //监控中心返回
            ClientService.GetInstance().RspCFMMCTradingAccountKeyQryNotify += RspCFMMCTradingAccountKeyQryRecv;

            //初始化的时候请求账户交易账单信息
            ReqBillInfo();
        }

        private DateTime _BeginDateTime;

        /// <summary>
        /// ReqBillInfo sends BeginDateTime and EndDateTime as yyyyMMdd integers and refuses a begin
        /// date later than the end date.
        /// </summary>
        public DateTime BeginDateTime
        {
            get { return _BeginDateTime; }
            set
            {
                _BeginDateTime = value;
                NotifyPropertyChange("BeginDateTime");
            }
        }
        private DateTime _EndDateTime;

        public DateTime EndDateTime
        {
            get { return _EndDateTime; }
            set
            {
                _EndDateTime = value;
                NotifyPropertyChange("EndDateTime");
            }
        }
        private string _BillMsgInfo;

        /// <summary>
        /// Holds the "querying..." placeholder, the received bill text, or an empty string after an
        /// error reply; SaveBillCommand writes whatever it holds.
        /// </summary>
        public string BillMsgInfo
        {
            get { return _BillMsgInfo; }
            set
            {
                _BillMsgInfo = value;
                NotifyPropertyChange("BillMsgInfo");
            }
        }

        private List<UserBase> _UserBaseList;

        public List<UserBase> UserBaseList
        {
            get { return _UserBaseList; }
            set
            {
                _UserBaseList = value;
                NotifyPropertyChange("UserBaseList");
            }
        }

        private UserBase _DefaultUserBase;

        /// <summary>
        /// The selected account. It is used for queries and monitoring center requests, and it is
        /// read again when the monitoring center reply arrives.
        /// </summary>
        public UserBase DefaultUserBase
        {
            get { return _DefaultUserBase; }
            set
            {
                _DefaultUserBase = value;
                NotifyPropertyChange("DefaultUserBase");
            }
        }

        private List<Money> _MoneyList;

        public List<Money> MoneyList
        {
            get { return _MoneyList; }
            set
            {
                _MoneyList = value;
                NotifyPropertyChange("MoneyList");
            }
        }

        private List<Inquiry> _TypeList;

        public List<Inquiry> TypeList
        {
            get { return _TypeList; }
            set
            {
                _TypeList = value;
                NotifyPropertyChange("TypeList");
            }
        }

        private Money _DefaultMoney;

        public Money DefaultMoney
        {
            get { return _DefaultMoney; }
            set
            {
                _DefaultMoney = value;
                NotifyPropertyChange("DefaultMoney");
            }
        }

        private Inquiry _DefaultType;

        public Inquiry DefaultType
        {
            get { return _DefaultType; }
            set
            {
                _DefaultType = value;
                NotifyPropertyChange("DefaultType");
            }
        }

        private Visibility _MonitorVisibility;

        public Visibility MonitorVisibility
        {
            get { return _MonitorVisibility; }
            set
            {
                // Raises the change notification only on a real change.
                if (_MonitorVisibility != value)
                {
                    _MonitorVisibility = value;
                    NotifyPropertyChange("MonitorVisibility");
                }
            }
        }
        #endregion;
        #region 事件绑定

        //账单查询界面加载完成绑定
        public ICommand BillInfoLoadedCommand
        {
            // Each read of a command property builds a new RelayCommand.
            get
            {
                // The constructor has already sent a query, so loading the view sends a second
                // one.
                return new RelayCommand(() =>
                {
                    ReqBillInfo();
                });
            }
        }
        //--账单查询按钮绑定
        public ICommand SechBillCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ReqBillInfo();
                });

            }
        }

        //--账单存储按钮绑定
        public ICommand SaveBillCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // If the dialog is cancelled, nothing is written.
                    var path = new SaveFileDialog();
                    path.RestoreDirectory = true;
                    path.Filter = "txt files(*.txt)|*.txt";
                    // The default name is "{begin}-{end}日账单", with both dates as yyyyMMdd.
                    var name = string.Format("{0}-{1}日账单", BeginDateTime.ToString("yyyyMMdd"), EndDateTime.ToString("yyyyMMdd"));
                    path.FileName = name + ".txt";
                    if (path.ShowDialog() == true)
                    {
                        path.FileName.ToString();
                        // FileMode.Create replaces an existing file. StreamWriter over a stream
                        // writes UTF-8 by default.
                        var fs = new FileStream(path.FileName, FileMode.Create);
                        var sw = new StreamWriter(fs);
                        //开始写入
                        sw.Write(BillMsgInfo);
                        //清空缓冲区
                        sw.Flush();
                        //关闭流
                        sw.Close();
                        fs.Close();

                    }
                });
            }
        }

        public ICommand MnitoringCenterCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    #region

                    // When GetOprUsers returns non-null, a "no function" message is shown and no
                    // key request is sent.
                    if (ClientService.GetInstance().GetOprUsers() != null)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("strNoFunction"));
                        return;
                    }


                    // An empty request goes out for DefaultUserBase; its reply arrives in
                    // RspCFMMCTradingAccountKeyQryRecv.
                    var req = new ReqCFMMCTradingAccountKeyQry();
                    //监控中心查询：得到交易账号Key
                    ClientService.GetInstance().ReqCFMMCTradingAccountKey(req, DefaultUserBase);

                    #endregion
                });
            }
        }

        public ICommand BillConfirmatonCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // The counter is set before any request goes out, so a reply that lands while
                    // the loop runs cannot reach zero early. With an empty set it stays 0, and
                    // WindowClosedCommand removes the handler instead.
                    pendingConfirms = notConfirmUsers.Count;
                    foreach (var currentUser in notConfirmUsers)
                    {
                        ClientService.GetInstance().ReqBillInfoConfirm(new ReqBillInfoConfirm(), currentUser.Key);
                    }
                    if (closeWndAction != null)
                    {
                        // The window is closed without waiting for replies; RspBillInfoConfirmRecv
                        // stays subscribed until the count runs out.
                        closeWndAction(true);
                    }
                });
            }
        }

        /// <summary>
        /// The window that owns this model is closed for good, so the service handlers added in the
        /// constructor are removed. Confirmations still on their way keep their handler until the
        /// last reply is logged.
        /// </summary>
        public ICommand WindowClosedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    ClientService.GetInstance().RspStrBillInfoNotify -= RspStrBillInfoQryRecv;
                    ClientService.GetInstance().RspCFMMCTradingAccountKeyQryNotify -= RspCFMMCTradingAccountKeyQryRecv;
                    // Example: three confirmations were sent and one reply came before closing, so
                    // pendingConfirms is 2 and the handler stays. The second of the two later
                    // replies removes it.
                    if (pendingConfirms <= 0)
                    {
                        ClientService.GetInstance().RspBillInfoConfirmNotify -= RspBillInfoConfirmRecv;
                    }
                });
            }
        }

        public ICommand UserChangedCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // A null selection is ignored. SetMonitorVisiable reads DefaultUserBase, not
                    // obj.
                    if (obj == null)
                    {
                        return;
                    }
                    SetMonitorVisiable();
                });
            }
        }

        #endregion

        #region 业务方法

        private void SetMonitorVisiable()
        {
            // A null user also collapses the button.
            if (DefaultUserBase != null && DefaultUserBase.BusiType == (BusiType)RetailCoreBusiType) //零售核心版
            {
                MonitorVisibility = Visibility.Visible;

            }
            else
            {
                MonitorVisibility = Visibility.Collapsed;
            }
        }

        public void ReqBillInfo()
        {
            // The dates are compared as full DateTime values, time of day included.
            if (BeginDateTime > EndDateTime)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strDateInputError"));
                return;
            }
            else
            {
                var req = new ReqBillInfoQry();
                req.TotalType = DefaultType.No;
                req.MoneyType = DefaultMoney.No.ToString();
                #region 查询时不能大于当前处理日

                int date = 0, DateNow = 0;
                // Year*10000 + Month*100 + Day packs a day into an eight-digit yyyyMMdd integer,
                // so a larger number is a later day and the plain > comparison below works.
                DateNow = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                date = DateNow;
                if (DefaultUserBase != null)
                {
                    date = DefaultUserBase.InitDate;
                }
                // The upper bound is the later of today and the user's InitDate. An InitDate of 0
                // loses to today, so that parse still succeeds.
                date = (date > DateNow ? date : DateNow);

                DateTime dttime;
                // If the packed value is not a valid yyyyMMdd date, the current moment is the
                // bound instead.
                if (!DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out dttime))
                {
                    dttime = DateTime.Now;
                }

                if (EndDateTime > dttime)
                {
                    HsMessageBox.Show(PBoxContext.MainWindow, "查询日期不能大于当前日期!", ResourceUtility.LoadString("strError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                #endregion

                req.BeginDate = BeginDateTime.Year * 10000 + BeginDateTime.Month * 100 + BeginDateTime.Day;
                req.EndDate = EndDateTime.Year * 10000 + EndDateTime.Month * 100 + EndDateTime.Day;
                // The placeholder stays until RspStrBillInfoQryRecv replaces or clears it.
                BillMsgInfo = ResourceUtility.LoadString("strQuerying") + "...";
                ClientService.GetInstance().ReqBillInfoQry(req, DefaultUserBase);
            }
        }


        #endregion

        public void RspStrBillInfoQryRecv(string value)
        {
            // A null reply leaves the placeholder text in place.
            if (value == null) return;

            // A reply is treated as an error code when it holds digits, a comma and bracketed
            // digits that are the same number, e.g. "123,[123]". Then the whole reply is shown in
            // a message box and the bill text is cleared.
            string matchStr = @"([\d]+),\[([\d]+)\]";
            GroupCollection groupCollection = Regex.Match(value, matchStr).Groups;
            //如果返回的是我们定义的错误码, 那么我们弹出提示框, 并且不显示内容
            if (groupCollection.Count == 3 && groupCollection[1].Value == groupCollection[2].Value)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        HsMessageBox.Show(PBoxContext.MainWindow, value, ResourceUtility.LoadString("strError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        BillMsgInfo = "";
                    }));
                }));
                return;
            }
            // Any other reply replaces the bill text as it is, on the dispatcher thread.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                BillMsgInfo = value;
            }));
        }

        /// <summary>
        /// Each reply is only logged; value is used without a null check. BillFlag '1' logs as
        /// confirmed, and any other flag logs as not confirmed.
        /// </summary>
        public void RspBillInfoConfirmRecv(RspBillInfoConfirm value, UserBase user)
        {
            string mess = ResourceUtility.LoadString("strBillingCnfirmation") + ">>";
            if (value.ErrorNo != 0)
            {
                mess = mess + ResourceUtility.LoadString("strBillInfoConfirmFailed") + ":" + value.ErrorNo + "," + value.ErrorInfo;
            }
            else
            {
                mess += value.BillFlag == '1' ? ResourceUtility.LoadString("strBillInfoConfirmed") : ResourceUtility.LoadString("strBillInfoNotConfirmed");
            }
            NLogger.LogBusiInfo(mess);
            // Interlocked makes concurrent replies each count once. The handler is removed only
            // when the count lands exactly on zero.
            if (Interlocked.Decrement(ref pendingConfirms) == 0)
            {
                ClientService.GetInstance().RspBillInfoConfirmNotify -= RspBillInfoConfirmRecv;
            }
        }

        public void RspCFMMCTradingAccountKeyQryRecv(RspCFMMCTradingAccountKeyQry value)
        {
            #region

            if (value == null)
            {
                return;
            }

            // An error reply is only logged; no window opens.
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strMonitoringCenter") + ">>" + value.ErrorNo + "," + value.ErrorInfo);
                return;
            }
            // The key values are stored and the view is created on the dispatcher thread, because
            // MonitoriCenterView is a WPF window.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                #region
                CompanyId = value.CompanyId;
                CfmmcKey = value.CfmmcKey;
                CfmmcKeyID = value.CfmmcKeyNo.ToString();

                // DefaultUserBase is read when the reply arrives, so if the selection changed
                // after the request, the account that is now selected is used.
                string account = DefaultUserBase.AccountID;
                MonitoriCenterView monitoriCenterView = new MonitoriCenterView();
                monitoriCenterView.Show();
                monitoriCenterView.Init(account, CfmmcKey, CfmmcKeyID, CompanyId);
                #endregion
            }));

            #endregion
        }
    }

    #region

    /// <summary>
    /// 币种信息类
    /// </summary>
    public class Money
    {
        /// <summary>
        /// 0 or 1 in MoneyList; ReqBillInfo sends it as a string.
        /// </summary>
        public int No { get; set; }

        public string Type { get; set; }
    }

    /// <summary>
    /// 类型信息类
    /// </summary>
    public class Inquiry
    {
        /// <summary>
        /// '0', '1' or '2' in TypeList; ReqBillInfo sends it unchanged as TotalType.
        /// </summary>
        public char No { get; set; }

        public string Type { get; set; }
    }
    #endregion
}
