namespace SELLAFEN.DataCenter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using HSUCF.WPF.Core;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Shows one account's option orders and keeps the shown items current as order reports arrive
    /// for that account.
    /// </summary>
    public class OptionEntrustMonitor : Region, IUpdateResponse
    {
        private readonly object syncObj = new object();

        private bool isLoad = false;

        public OptionEntrustMonitor()
        {
            this.EntrustInfos = new ObservableCollection<OptionEntrustItem>();
        }

        /// <summary>
        /// 通知实体集合
        /// </summary>
        public ObservableCollection<OptionEntrustItem> EntrustInfos
        {
            get { return GetValue(() => EntrustInfos); }
            set { SetValue(() => EntrustInfos, value); }
        }

        private Account account;

        public ICommand LoadedCommand
        {
            get { return new RelayCommand(OnLoaded); }
        }

        /// <summary>
        /// A null account clears the list and changes no subscription; otherwise the account is
        /// subscribed to order reports in place of the earlier one and its orders are loaded at once.
        /// </summary>
        public void SetAccount(Account account)
        {
            if (null == account)
            {
                this.EntrustInfos = new ObservableCollection<OptionEntrustItem>();
            }
            else
            {
                if (null != this.account)
                {
                    SELLAFENContext.EntrustData.CancelSubscriber(this.account.AccountID, this, SubscriberLevel.Account);
                }
                this.account = account;
                SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Account);
                OnLoaded();
            }
        }

        /// <summary>
        /// Shows clones of the stored orders, so later edits to the list do not touch the shared
        /// data; null entries are skipped, and any failure leaves an empty list. The list is filled
        /// before it is shown, so a pushed update never walks it while it grows.
        /// </summary>
        public void OnLoaded()
        {
            try
            {
                List<OptionEntrustItem> list = SELLAFENContext.EntrustData.GetOptionEntrusts(this.account);
                var infos = new ObservableCollection<OptionEntrustItem>();
                foreach (OptionEntrustItem item in list)
                {
                    if (null != item)
                    {
                        infos.Add(item.Clone());
                    }
                }
                this.EntrustInfos = infos;
            }
            catch (Exception)
            {
                this.EntrustInfos = new ObservableCollection<OptionEntrustItem>();
            }
        }

        /// <summary>
        /// A known order number is updated in place; an unknown one is inserted at the top on the
        /// UI thread, since the bound collection must be changed there.
        /// </summary>
        private void UpdateEntrust(OptionEntrustItem a)
        {
            lock (this.syncObj)
            {
                OptionEntrustItem entrust = this.EntrustInfos.FirstOrDefault(e => e.EntrustNo == a.EntrustNo);
                if (null != entrust)
                {
                    entrust.EntrustStatus = a.EntrustStatus;
                    entrust.BusinessAmount = a.BusinessAmount;
                    entrust.BusinessPrice = a.BusinessPrice;
                    entrust.BusinessBalance = a.BusinessBalance;
                    entrust.EntrustNo = a.EntrustNo;
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        this.EntrustInfos.Insert(0, a);
                    }));
                }
            }
        }

        /// <summary>
        /// Reports that are not option orders are ignored.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
            if (response is OptionEntrustItem)
            {
                this.UpdateEntrust((OptionEntrustItem)response);
            }
        }
    }
}
