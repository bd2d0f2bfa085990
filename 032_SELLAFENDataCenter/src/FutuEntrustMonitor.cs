using SELLAFEN;
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// Live list of one account's futures orders, seeded from a query and then patched by pushed
    /// responses.
    /// </summary>
    public class FutuEntrustMonitor : Region, IUpdateResponse
    {
        private readonly object _updateLocker;
        public FutuEntrustMonitor()
        {
            _updateLocker = new object();
            EntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
        }
        private bool _isRoot;
        public ObservableCollection<FutureEntrustQueryResponse> EntrustInfos
        {
            get { return GetValue(() => EntrustInfos); }
            set { SetValue(() => EntrustInfos, value); }
        }
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(OnLoaded);
            }
        }

        private Account Account { get; set; }
        /// <summary>
        /// Subscribes before loading, so updates that arrive during the load can reach
        /// UpdateEntrustInfos. A new account replaces the earlier subscription. A null account
        /// clears the account but leaves any earlier subscription in place.
        /// </summary>
        public void SetAccount(Account account)
        {
            if (Account != null && account != null)
            {
                SELLAFENContext.EntrustData.CancelSubscriber(Account.AccountID, this, SubscriberLevel.Account);
            }
            Account = account;
            if (account == null)
            {
                return;
            }

            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Account);

            OnLoaded();
        }

        public void OnLoaded()
        {
            try
            {
                // Items are cloned so that later in-place updates do not change the source
                // objects. On any failure the list is left empty rather than null. The list is
                // filled before it is shown, so a pushed update never walks it while it grows.
                var temps = SELLAFENContext.EntrustData.GetFutuEntrusts(Account).Where(e => e != null).ToList();
                var infos = new ObservableCollection<FutureEntrustQueryResponse>();
                foreach (var t in temps)
                {
                    if (t == null)
                    {
                        continue;
                    }

                    infos.Add(t.Clone());
                }
                EntrustInfos = infos;
            }
            catch (Exception)
            {
                EntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
            }
        }
        private void UpdateEntrustInfos(FutureEntrustQueryResponse a)
        {
            // The lock orders lookups against inserts, but the insert itself is marshalled
            // synchronously to the UI thread while the lock is held.
            var temp = a.Clone();
            lock (_updateLocker)
            {
                // An order is identified by the combination of FrontId, SessionId and OrderRef; a
                // response with no match is treated as a new order.
                var target = EntrustInfos.FirstOrDefault(e => e.FrontId == temp.FrontId && e.SessionId == temp.SessionId && e.OrderRef == temp.OrderRef);

                if (target == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // New orders go to the top of the list, so it reads newest first.
                        EntrustInfos.Insert(0, temp);
                    }));
                }
                else
                {
                    // Existing rows are updated field by field rather than replaced, which keeps
                    // the same row instance in the list. These assignments run on the caller's
                    // thread.
                    target.EntrustStatus = temp.EntrustStatus;
                    target.BusinessAmount = temp.BusinessAmount;
                    target.BusinessPrice = temp.BusinessPrice;
                    target.EntrustTime = temp.EntrustTime;
                    target.BusinessBalance = temp.BusinessBalance;
                    target.CancleInfo = temp.CancleInfo;
                }
            }
        }
        public void UpdateResponse(QueryResponse response)
        {

            if (response is FutureEntrustQueryResponse)
            {
                UpdateEntrustInfos((FutureEntrustQueryResponse)response);
            }
        }
        /// <summary>
        /// Unsubscribes using the account that was set last. If no account was ever set, there is
        /// nothing to cancel.
        /// </summary>
        public override void OnClosed()
        {
            if (Account == null)
            {
                return;
            }

            SELLAFENContext.EntrustData.CancelSubscriber(Account.AccountID, this, SubscriberLevel.Account);
        }
    }
}
