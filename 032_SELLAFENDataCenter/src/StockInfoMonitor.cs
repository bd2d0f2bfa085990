/*
 * Monitors one account's entrusts and holdings together. SetContainer creates empty collections
 * and starts the first load. OnLoaded queues OnQueryStockEntrusts on a task; that method replaces
 * EntrustInfos with clones ordered by EntrustTime and, if no holdings are shown yet, calls
 * UpdateHold. Pushed entrusts go from UpdateResponse to HandleEntrust, which inserts or updates
 * rows by EntrustNo and reloads the entrust list when a push has a nonzero BusinessAmount.
 * UpdateHold merges a fresh holdings query into the existing HoldInfos by StockCode. Two separate
 * lock objects guard the entrust path and the holdings path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SELLAFEN;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using HSUCF.Log;
using System.Threading.Tasks;

namespace SELLAFEN.DataCenter
{
    /// <summary>
    /// 证券账户监视模块
    /// </summary>
    public class StockInfoMonitor : InfoMonitor, IUpdateResponse
    {
        #region 字段
        /// <summary>
        /// 绑定的资金账号
        /// </summary>
        private Account account;

        /// <summary>
        /// 用于校验对象锁
        /// </summary>
        private object entrustSemaphore;

        /// <summary>
        /// 用于校验资金持仓的对象锁
        /// </summary>
        private object HoldSemaphore;
        #endregion

        #region 属性
        /// <summary>
        /// 获取或设置股票持仓信息
        /// </summary>
        public ObservableCollection<StockHoldInfoQueryResponse> HoldInfos
        {
            get { return this.GetValue(() => this.HoldInfos); }
            set { this.SetValue(() => this.HoldInfos, value); }
        }

        /// <summary>
        /// 获取或设置当前委托资金
        /// </summary>
        public ObservableCollection<StockEntrustQueryResponse> EntrustInfos
        {
            get { return this.GetValue(() => this.EntrustInfos); }
            set { this.SetValue(() => this.EntrustInfos, value); }
        }

        /// <summary>
        /// 获取查询命令
        /// </summary>
        public ICommand LoadedCommand
        {
            get { return new RelayCommand(this.OnLoaded); }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 查询所有当前委托
        /// </summary>
        public void OnLoaded()
        {
            // StartNew runs the query off the calling thread, so EntrustInfos is assigned from
            // that worker thread.
            Task.Factory.StartNew(this.OnQueryStockEntrusts);
        }

        /// <summary>
        /// 设置账号
        /// </summary>
        /// <param name="account"></param>
        public void SetAccount(Account account)
        {
            // SetAccount does not query anything; the new account's entrusts appear on the next
            // OnLoaded. A null account clears the bound account without any subscription call.
            if (account != null)
                SELLAFENContext.EntrustData.CancelSubscriber(account.AccountID, this, SubscriberLevel.All);
            this.account = account;
            if (account != null)
                SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Account);
        }


        /// <summary>
        /// 委托内容更新
        /// </summary>
        /// <param name="entrust"></param>
        private void HandleEntrust(StockEntrustQueryResponse entrust)
        {
            // Invoke blocks while the lock is held until the UI thread has inserted the row, so a
            // repeated push with the same EntrustNo updates that row instead of adding a second
            // one.
            lock (this.entrustSemaphore)
            {
                var item = this.EntrustInfos.FirstOrDefault(
                    e => e.EntrustNo == entrust.EntrustNo);
                if (item == null)
                {
                    Application.Current.Dispatcher.Invoke(
                        new Action(() => this.EntrustInfos.Insert(0, entrust)));
                }
                else
                {
                    item.EntrustStatus = entrust.EntrustStatus;
                    item.BusinessAmount = entrust.BusinessAmount;
                    item.BusinessPrice = entrust.BusinessPrice;
                    item.BusinessBalance = entrust.BusinessBalance;
                }
            }
            // This runs after the lock is released. For example, a push with BusinessAmount 200
            // queues a full background reload of EntrustInfos, while a push with 0 only updates
            // the row.
            if (entrust.BusinessAmount != 0)
            {
                OnLoaded();
            }
        }

        /// <summary>
        /// 查询所有当前委托
        /// </summary>
        public void QueryStockEntrusts()
        {
        }

        /// <summary>
        /// 当管道已经建立绑定关系时触发
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            // The collections are created before the load starts, so HandleEntrust and UpdateHold
            // find non-null lists even if a push arrives first. InitFinished runs once the load is
            // queued, not after it completes.
            base.SetContainer(container);
            this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
            this.HoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>();
            this.OnLoaded();
            this.InitFinished();
        }

        /// <summary>
        /// 更新委托
        /// </summary>
        /// <param name="response">响应数据</param>
        public void UpdateResponse(QueryResponse response)
        {
            // The cast is unchecked, so a response of any other type throws here.
            this.HandleEntrust((StockEntrustQueryResponse)response);
        }
        /// <summary>
        /// 关闭模块
        /// </summary>
        public override void OnClosed()
        {
            // Cancels at SubscriberLevel.All with an empty account ID and then disposes the
            // module.
            SELLAFENContext.EntrustData.CancelSubscriber("", this, SubscriberLevel.All);
            this.Dispose();
        }

        /// <summary>
        /// 查询股票持仓
        /// </summary>
        public override void UpdateHold()
        {
            try
            {
                // If the query or the cloning throws, the catch below resets HoldInfos to empty.
                var holds = new ObservableCollection<StockHoldInfoQueryResponse>(
                    SELLAFENContext.EntrustData.GetStockHoldInfos(this.account, null)
                    .Select(e => ArbitrageHelper.Clone(e)));
                var removeList = new List<StockHoldInfoQueryResponse>();
                lock (this.HoldSemaphore)
                {
                    // Rows are merged by StockCode. For example, if A and B are shown and the
                    // query returns B and C, then A is removed, B is updated in place, and C is
                    // appended.
                    foreach (var item in this.HoldInfos)
                    {
                        // If the query returns a StockCode twice, only the first match is
                        // consumed, and the other stays in holds and is appended as an extra row.
                        var h = holds.FirstOrDefault(e => e.StockCode == item.StockCode);
                        if (h == null)
                        {
                            removeList.Add(item);
                            continue;
                        }
                        item.EnableAmount = h.EnableAmount;
                        item.HoldAmount = h.HoldAmount;
                        item.MarketValue = h.MarketValue;
                        item.IncomeBalance = h.IncomeBalance;
                        item.FrozenAmount = h.FrozenAmount;
                        item.CurrentAmount = h.CurrentAmount;
                        item.CostPrice = h.CostPrice;
                        item.CostBalance = h.CostBalance;
                        item.AvBuyPrice = h.AvBuyPrice;
                        holds.Remove(h);
                    }
                    // The bound list is changed on the UI thread, in one call.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // Removals are applied before additions inside one blocking UI call, while
                        // HoldSemaphore is still held by the worker.
                        removeList.ForEach(this.RemoveHold);
                        foreach (var item in holds)
                            this.HoldInfos.Add(item);
                    }));
                }
            }
            catch
            {
                // On failure the shown holdings disappear until the next successful UpdateHold.
                this.HoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>();
            }
        }

        #endregion
        #region 构造函数

        /// <summary>
        ///  构造函数
        /// </summary>
        public StockInfoMonitor()
        {
            // Only the locks are created here; the collections come from SetContainer, which must
            // run before HandleEntrust or UpdateHold.
            this.entrustSemaphore = new object();
            this.HoldSemaphore = new object();
        }
        #endregion

        #region 查询计算

        /// <summary>
        /// Runs on the task queued by OnLoaded. The list is ordered oldest first by EntrustTime,
        /// while HandleEntrust inserts new entrusts at index 0.
        /// </summary>
        private void OnQueryStockEntrusts()
        {
            try
            {
                this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>(
                    SELLAFENContext.EntrustData.GetStockEntrustInfos(this.account)
                    .Select(e => e.Clone()).OrderBy(e => e.EntrustTime));
            }
            catch
            {
                this.EntrustInfos = new ObservableCollection<StockEntrustQueryResponse>();
            }
            // Holdings are queried here only when none are shown; otherwise this reload leaves
            // them unchanged.
            if (this.HoldInfos == null || this.HoldInfos.Count == 0)
                this.UpdateHold();
        }

        /// <summary>
        /// Used as the ForEach callback inside UpdateHold's dispatcher call.
        /// </summary>
        private void RemoveHold(StockHoldInfoQueryResponse item)
        {
            this.HoldInfos.Remove(item);
        }
        #endregion
    }
}
