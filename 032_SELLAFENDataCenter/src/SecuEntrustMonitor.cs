/*
 * Shows the stock entrust records of one account as a bindable list and keeps it current from
 * pushed updates. SetAccount moves the subscription on the shared EntrustData source from the
 * previous account to the new one and reloads. OnLoaded replaces the whole list with cloned
 * entrusts from that source. UpdateResponse passes pushed entrusts to HandleEntrust, which either
 * inserts a new row or copies fields onto the existing row with the same EntrustNo. OnClosed drops
 * the subscription, and the syncroot lock guards HandleEntrust's lookup-and-update.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using SELLAFEN;
using HSUCF.WPF.Core;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 股票委托信息显示模块
    /// </summary>
    public class SecuEntrustMonitor : Region, IUpdateResponse
    {
        #region 字段

        /// <summary>
        /// 同步锁
        /// </summary>
        private object syncroot;

        #endregion

        #region 方法
        /// <summary>
        /// 初始化窗口
        /// </summary>
        /// <param name="path"></param>
        public void Init(string path)
        {
            // The path argument is ignored; this loads entrusts for whatever Account is set, which
            // is still null if SetAccount has not run.
            this.OnLoaded();
        }

        /// <summary>
        /// 获取或设置股票委托信息
        /// </summary>
        public ObservableCollection<StockEntrustQueryResponse> EntrustInfos
        {
            get => this.GetValue(() => this.EntrustInfos);
            set => this.SetValue(() => this.EntrustInfos, value);
        }

        /// <summary>
        /// 获取或设置账号
        /// </summary>
        private Account Account { get; set; }


        /// <summary>
        /// 获取加载命令
        /// </summary>
        public ICommand LoadedCommand
        {
            // Each read returns a new RelayCommand bound to OnLoaded.
            get { return new RelayCommand(this.OnLoaded); }
        }

        /// <summary>
        /// 设置账号
        /// </summary>
        /// <param name="account"></param>
        public void SetAccount(Account account)
        {
            // The old account is unsubscribed first so pushes for it stop arriving after a switch;
            // passing the same account again unsubscribes and then resubscribes it.
            if (this.Account != null)
                SELLAFENContext.EntrustData.CancelSubscriber(this.Account.AccountID, this, SubscriberLevel.Account);
            this.Account = account;
            // A null account leaves the monitor unsubscribed and keeps the current list without
            // reloading.
            if (account == null) return;
            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Account);
            this.OnLoaded();
        }

        /// <summary>
        /// 加载委托信息
        /// </summary>
        public void OnLoaded()
        {
            try
            {
                // Each entrust is passed through Clone before being stored, and HandleEntrust
                // later writes fields onto these stored items.
                this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>(
                    SELLAFENContext.EntrustData.GetStockEntrustInfos(this.Account)
                    .Select(e => e.Clone()));
                if (this.EntrustInfos == null)
                {
                    this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
                }
            }
            catch
            {
                // Any exception from the query or the clones leaves an empty list rather than the
                // previous one.
                this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
            }
        }

        /// <summary>
        /// 委托更新
        /// </summary>
        /// <param name="entrust"></param>
        private void HandleEntrust(StockEntrustQueryResponse entrust)
        {
            // Dispatcher.Invoke blocks until the UI thread has inserted the row, and the lock is
            // held meanwhile, so a second push with the same EntrustNo finds that row instead of
            // inserting a duplicate.
            lock (this.syncroot)
            {
                var item = this.EntrustInfos.FirstOrDefault(
                    e => e.EntrustNo == entrust.EntrustNo);
                if (item == null)
                {
                    Application.Current.Dispatcher.Invoke(
                        new Action(() => this.EntrustInfos.Insert(0, entrust)));
                    return;
                }
                // For an existing row only status and the business amount, price and balance are
                // copied; for example, a push with BusinessAmount 300 updates that row in place
                // and nothing is inserted.
                item.EntrustStatus = entrust.EntrustStatus;
                item.BusinessAmount = entrust.BusinessAmount;
                item.BusinessPrice = entrust.BusinessPrice;
                item.BusinessBalance = entrust.BusinessBalance;
            }
        }

        /// <summary>
        /// 当窗口关闭时
        /// </summary>
        public override void OnClosed()
        {
            // Without an account no subscription was made, so there is nothing to cancel.
            if (this.Account == null) return;
            SELLAFENContext.EntrustData.CancelSubscriber(this.Account.AccountID, this, SubscriberLevel.Account);
        }

        /// <summary>
        /// 更新委托
        /// </summary>
        /// <param name="response"></param>
        public void UpdateResponse(QueryResponse response)
        {
            // Responses of other types are ignored.
            if (response is StockEntrustQueryResponse)
            {
                this.HandleEntrust((StockEntrustQueryResponse)response);
            }
        }

        /// <summary>
        /// 更新错误
        /// </summary>
        /// <param name="error">错误消息</param>
        public void UpdateErrorResponse(ErrorResponse error)
        {
        }

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public SecuEntrustMonitor()
        {
            // The lock and an empty list exist from construction, so HandleEntrust can run before
            // any load.
            this.syncroot = new object();
            this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
        }
    }
}
