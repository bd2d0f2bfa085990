/*
 * Keeps one account's option holdings and orders in two bindable lists and answers how much of a
 * holding is available. SetContainer creates empty lists and starts a background load. SetAccount
 * swaps the order-report subscription so pushed reports arrive at UpdateResponse, which updates
 * the order list and reloads both lists when a report carries a traded amount. UpdateHold instead
 * merges fresh holdings into the existing list in place. The syncObj lock is held where
 * GetOptionEnableAmount and UpdateHold read or change HoldInfos.
 */
namespace SELLAFEN.DataCenter
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using HSUCF.WPF.Core;
    using System.Windows;
    using System.Windows.Input;

    public class OptionInfoMonitor : InfoMonitor, IUpdateResponse
    {
        public event Action<OptionHoldItem> OnOptionHoldUpdate;

        public event Action<List<OptionHoldItem>> OnOptionHoldReflash;

        public event Action<OptionEntrustItem,int,int,OptionGroupChangeType> OnOptionEntrustUpdate;

        private IDataApi optionAccountApi;

        private readonly object syncObj = new object();

        private bool isLoad = false;

        private Account account;

        /// <summary>
        /// 通知实体集合
        /// </summary>
        public ObservableCollection<OptionHoldItem> HoldInfos
        {
            get { return GetValue(() => HoldInfos); }
            set { SetValue(() => HoldInfos, value); }
        }

        /// <summary>
        /// 通知实体集合
        /// </summary>
        public ObservableCollection<OptionEntrustItem> EntrustInfos { get { return GetValue(() => EntrustInfos); } set { SetValue(() => EntrustInfos, value); } }

        /// <summary>
        /// Returns the enable amount of the first holding whose stock code and hold direction both
        /// match. With no list or no match the result is 0, so a code with no holding reads as
        /// nothing available.
        /// </summary>
        public int GetOptionEnableAmount(string stockCode, OptionHoldDirection bs)
        {
            int optionEnableAmount = 0;
            lock (this.syncObj)
            {
                if (this.HoldInfos != null)
                {
                    OptionHoldItem optionHoldInfo = this.HoldInfos.FirstOrDefault(p => p.StockCode == stockCode && p.HoldType == bs);
                    if (optionHoldInfo != null)
                    {
                        optionEnableAmount = optionHoldInfo.EnableAmount;
                    }
                }
            }
            return optionEnableAmount;
        }

        public ICommand LoadedCommand
        {
            get { return new RelayCommand(OnLoaded); }
        }

        public void OnLoaded()
        {
            if (null == this.account)
            {
                return;
            }
            // Without an account nothing is loaded. Otherwise the load runs on a task, holdings
            // before orders, and each list is replaced whole when its query returns a non-null
            // result.
            Task.Factory.StartNew(() =>
            {
                this.isLoad = true;
                this.UpdateStocksHold();
                this.UpdateStocksEntrust();
            });

        }

        /// <summary>
        /// Subscriptions are cancelled before the new one is added, so reports for the previous
        /// account stop arriving. The account must not be null, since its AccountID is read, and no
        /// load happens here.
        /// </summary>
        public void SetAccount(Account account)
        {
            SELLAFENContext.EntrustData.CancelSubscriber("", this, SubscriberLevel.All);
            this.account = account;
            SELLAFENContext.EntrustData.AddSubscriber(this.account.AccountID, this, SubscriberLevel.Account);
        }

        /// <summary>
        /// Empty lists are set first so bindings and GetOptionEnableAmount see non-null lists.
        /// OnLoaded returns at once if no account is set yet, and InitFinished is reached without
        /// waiting for the background load.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.HoldInfos = new ObservableCollection<OptionHoldItem>();
            this.EntrustInfos = new ObservableCollection<OptionEntrustItem>();
            this.OnLoaded();
            InitFinished();

        }

        public override void OnClosed()
        {
            // Cancelling subscriptions first stops further reports before the lists are emptied
            // and the monitor is disposed.
            SELLAFENContext.EntrustData.CancelSubscriber("", this, SubscriberLevel.All);
            this.HoldInfos = new ObservableCollection<OptionHoldItem>();
            this.EntrustInfos = new ObservableCollection<OptionEntrustItem>();
            this.Dispose();
          
        }

      
        public void UpdateResponse(QueryResponse response)
        {
            // Orders are matched by GetEntrustKey. A match is replaced at its own index so its
            // position stays, and a new order goes to the top of the list.
            string key = response.GetEntrustKey();

            OptionEntrustItem item = this.EntrustInfos.FirstOrDefault(e => e.GetEntrustKey() == key);
            if (null != item)
            {
                int index = this.EntrustInfos.IndexOf(item);
                this.EntrustInfos[index] = response as OptionEntrustItem;
            }
            else
            {
                this.EntrustInfos.Insert(0, response as OptionEntrustItem);
            }
            // A report with a traded amount above zero reloads holdings and orders, so the holding
            // list follows the trade.
            if (response.BusinessAmount > 0)
            {
                this.OnLoaded();
            }
        }

        private void UpdateStocksHold()
        {
            if (null == this.account)
            {
                return;
            }
            List<OptionHoldItem> holds = SELLAFENContext.EntrustData.GetOptionHoldInfos(this.account,null);

            // A null result keeps the earlier list, and the stored items are shown as they are,
            // not cloned.
            if (null != holds)
            {
                this.HoldInfos = new ObservableCollection<OptionHoldItem>(holds);
            }

        }


        private void UpdateStocksEntrust()
        {
            if (null == this.account)
            {
                return;
            }
            List<OptionEntrustItem> entrusts = SELLAFENContext.EntrustData.GetOptionEntrusts(this.account);
            if (null != entrusts)
            {
                this.EntrustInfos = new ObservableCollection<OptionEntrustItem>(entrusts);
            }

        }

        /// <summary>
        /// Merges a fresh, cloned query into the shown list without replacing it, matching items by
        /// OptionCode and HoldType. For example, with A and B shown and B2 and C fetched, where B2
        /// matches B: A is removed, B takes its amounts, margins and values from B2, and C is
        /// appended.
        /// </summary>
        public override void UpdateHold()
        {
            try
            {
                ObservableCollection<OptionHoldItem> holds = new ObservableCollection<OptionHoldItem>(SELLAFENContext.EntrustData.GetOptionHoldInfos(this.account, null).Select(e => ArbitrageHelper.Clone<OptionHoldItem>(e)));
                List<OptionHoldItem> delItems = new List<OptionHoldItem>();
                lock (this.syncObj)
                {
                    foreach (OptionHoldItem item in this.HoldInfos)
                    {
                        OptionHoldItem optionHoldItem = holds.FirstOrDefault(e => e.OptionCode == item.OptionCode && e.HoldType == item.HoldType);
                        if(optionHoldItem==null)
                        {
                            delItems.Add(item);
                            continue;
                        }

                        item.EnableAmount = optionHoldItem.EnableAmount;
                        item.HoldAmount = optionHoldItem.HoldAmount;
                        item.CostBalance = optionHoldItem.CostBalance;
                        item.CostPrice = optionHoldItem.CostPrice;
                        item.CurrentAmount = optionHoldItem.CurrentAmount;
                        item.IncomeBalance = optionHoldItem.IncomeBalance;
                        item.MarketValue = optionHoldItem.MarketValue;
                        item.RealHoldMargin = optionHoldItem.RealHoldMargin;
                        item.StaticHoldMargin = optionHoldItem.StaticHoldMargin;
                        // Removing the matched fresh item leaves in holds only the holdings not
                        // yet shown, which are appended below.
                        holds.Remove(optionHoldItem);
                    }
                }
                // Removal waits until the loop ends, since changing HoldInfos while
                // enumerating it would throw. The bound list is changed on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    lock (this.syncObj)
                    {
                        delItems.ForEach(a=>HoldInfos.Remove(a));
                        foreach (OptionHoldItem item in holds)
                        {
                            this.HoldInfos.Add(item);
                        }
                    }
                }));
            }
            catch
            {
                // Any failure, including one in the query, leaves an empty holding list.
                this.HoldInfos = new ObservableCollection<OptionHoldItem>();
            }
        }

    }
}
