/*
 * Keeps the position list and the order list of one futures account and lets the user withdraw the
 * selected order. SetContainer creates both lists, starts a background load and calls
 * InitFinished, whose timer runs UpdateHold every six seconds to merge a fresh position snapshot
 * into HoldInfos. Orders reach UpdateResponse from the initial load and through the subscriber
 * registration that SetAccount makes with this object. They are inserted or updated by FrontId,
 * SessionId and OrderRef. Additions go through the application dispatcher, and separate locks stop
 * order merges and position merges from interleaving.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 期货订单信息
    /// </summary>
    public class FutureInfoMonitor : InfoMonitor, IUpdateResponse
    {

        #region Events
        public event Action<FutureHoldInfoQueryResponse> OnFutuHoldUpdate;
        public event Action<List<FutureHoldInfoQueryResponse>> OnFutuHoldReflash;
        public event Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType> OnFutuEntrustUpdate;


        #endregion



        #region Properties
        /// <summary>
        /// 正在交易的委托
        /// </summary>
        public FutureEntrustQueryResponse EntrustItem
        {
            get { return GetValue(() => EntrustItem); }
            set { SetValue(() => EntrustItem, value); }
        }

        /// <summary>
        /// Hold列表
        /// </summary>
        public ObservableCollection<FutureHoldInfoQueryResponse> HoldInfos
        {
            get { return GetValue(() => HoldInfos); }
            set { SetValue(() => HoldInfos, value); }
        }

        /// <summary>
        /// 委托信息列表
        /// </summary>
        public ObservableCollection<FutureEntrustQueryResponse> EntrustInfos
        {
            get { return GetValue(() => EntrustInfos); }
            set { SetValue(() => EntrustInfos, value); }
        }
        #endregion

        #region Commands

        /// <summary>
        /// load
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(OnLoaded);
            }
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public ICommand WithdrawCommand
        {
            get
            {
                // The request is built from EntrustItem, the selected order. It is sent only when
                // an order is selected, CanWithDraw allows it and an account has been set, and
                // each run gets a new GUID as TriggerId.
                return new RelayCommand<FutureEntrustQueryResponse>(e =>
                {
                    if (this.EntrustItem != null && this.EntrustItem.CanWithDraw())
                    {
                        if (account != null)
                        {
                            SELLAFENContext.EntrustData.FutureWithdraw(new FutureWithdrawRequset()
                            {
                                ContractCode = EntrustItem.ContractCode,
                                FrontId = EntrustItem.FrontId,
                                SessionId = EntrustItem.SessionId,
                                OrderRef = EntrustItem.OrderRef,
                                Account = EntrustItem.AccountID,
                                EntrustNo = EntrustItem.EntrustNo
                            }, new TriggerInfos(account)
                            {
                                ModelId = "1124",
                                StrategyID = "",
                                TriggerId = Guid.NewGuid().ToString(),
                                TriggerInfo = "正常撤单"
                            });

                        }
                    }
                });
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Makes the lookup in UpdateResponse and the insert or update that follows one step, so
        /// the load task and other callers cannot add the same order twice.
        /// </summary>
        readonly object orderLock = new object();

        /// <summary>
        /// Held for the whole merge in UpdateHold, including the blocking dispatcher call, so timer
        /// runs and the load task merge one at a time.
        /// </summary>
        readonly object holdLock = new object();

        Account account = null;
        #endregion

        /// <summary>
        /// If a different account replaces an existing one, both lists are emptied and the old
        /// account's subscriptions are cancelled before the new one is subscribed at Account level.
        /// Setting the same account again only subscribes again.
        /// </summary>
        public void SetAccount(Account account)
        {

            if (this.account != null)
            {
                if (account.AccountID != this.account.AccountID)
                {
                    HoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
                    EntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
                    SELLAFENContext.EntrustData.CancelSubscriber(this.account.AccountID, this, SubscriberLevel.All);
                }
            }

            this.account = account;

            SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Account);
        }

        public void OnLoaded()
        {
               // The caller returns before any data arrives. Positions are loaded here only when
               // HoldInfos is null or empty; otherwise the timer keeps them current.
               Task.Factory.StartNew(() =>
                {
                    if (HoldInfos == null || HoldInfos.Count == 0)
                    {
                        UpdateHold();
                    }

                        try
                        {
                            // Orders are replayed oldest first by reading EntrustTime without
                            // colons as a number, so 09:30:15 becomes 93015 and 10:01:02 becomes
                            // 100102. Because UpdateResponse inserts at index 0, the 10:01:02
                            // order ends on top. Any error, a parse failure included, ends the
                            // replay silently.
                            foreach (var response in SELLAFENContext.EntrustData.GetFutuEntrusts(this.account).OrderBy(e => long.Parse(e.EntrustTime.Replace(":", ""))).ToList())
                            {
                                UpdateResponse(response);
                            }

                            
                        }
                        catch (Exception)
                        {

                        }
                });
        }

        #region IContainer
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);

   
            // The lists are created before OnLoaded, because UpdateResponse searches EntrustInfos
            // without a null check.
            HoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>(); 
            EntrustInfos = new ObservableCollection<FutureEntrustQueryResponse>();
            OnLoaded();
            this.InitFinished();
        }
        #endregion 

        #region IUpdateRespone
        public void UpdateResponse(QueryResponse response)
        {
            lock (orderLock)
            {
                var entrust = ((FutureEntrustQueryResponse)response).Clone();
                // A match is updated in place on the calling thread. An unknown order is inserted
                // at the top through the dispatcher.
                var info = EntrustInfos.FirstOrDefault(e => e.FrontId == entrust.FrontId && e.SessionId == entrust.SessionId
                    && e.OrderRef == entrust.OrderRef);
                if (info == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            EntrustInfos.Insert(0, entrust);
                        }));
                }
                else
                {
                    // Only status, execution figures and cancel info are refreshed. Other fields
                    // keep the values from the order's first arrival.
                    info.EntrustStatus = entrust.EntrustStatus; 
                    info.BusinessAmount = entrust.BusinessAmount;
                    info.BusinessPrice = entrust.BusinessPrice;
                    info.BusinessBalance = entrust.BusinessBalance;
                    info.CancleInfo = entrust.CancleInfo;
                } 
            }
        }
        #endregion

        public override void OnClosed()
        {
            base.OnClosed();
            SELLAFENContext.EntrustData.CancelSubscriber("", this, SubscriberLevel.All);
            // Expires the six-second interval task so UpdateHold stops being called after closing.
            Dispose();
        }

        public override void UpdateHold()
        {
            try
            {
                var newItems = new ObservableCollection<FutureHoldInfoQueryResponse>(SELLAFENContext.EntrustData.GetFutuHoldInfos(this.account).Select(e => ArbitrageHelper.Clone(e)));

                var changeItems = new List<FutureHoldInfoQueryResponse>();

                lock (holdLock)
                {
                    foreach (var item in HoldInfos)
                    {
                        // Example: existing {A buy, B sell} and snapshot {A buy, C buy}. A's
                        // quantities are updated, B is marked for removal, and C stays in newItems
                        // to be added, because each matched snapshot item is removed from
                        // newItems.
                        var newItem = newItems.FirstOrDefault(e => e.ContractCode == item.ContractCode && e.EntrustBS == item.EntrustBS);
                        if (newItem == null)
                        {
                            changeItems.Add(item);
                            continue;
                        }

                        item.EnableAmount = newItem.EnableAmount;
                        item.HoldAmount = newItem.HoldAmount;
                        item.HoldProfit = newItem.HoldProfit;
                        item.Margin = newItem.Margin;
                        item.OldEnableAmount = newItem.OldEnableAmount;
                        item.OldHoldAmount = newItem.OldHoldAmount;
                        item.OpenPrice = newItem.OpenPrice;
                        item.TodayEnableAmount = newItem.TodayEnableAmount;
                        item.TodayHoldAmount = newItem.TodayHoldAmount;

                        newItems.Remove(newItem);
                    }

                    // Invoke blocks until the UI thread has made the removals and additions, so
                    // holdLock covers the whole change.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        changeItems.ForEach(a =>
                        {
                            HoldInfos.Remove(a);
                        });

                        foreach (var item in newItems)
                        {
                            HoldInfos.Add(item);
                        }
                    }));
                }

            }
            catch
            {
                // Any failure, including one thrown inside the dispatcher call, leaves an empty
                // list. The next UpdateHold then adds every snapshot item again.
                HoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
            }
        }

    }
}
