/*
 * Keeps in-memory position lists for three account kinds (futures, stock and stock options), loads
 * them from back-end queries and adjusts them as order fills and freezes arrive. SetContainer
 * creates empty collections, starts a background reload and subscribes the three
 * Handle*EntrustUpdate methods to the container's EntrustMonitorRegion, which then pushes deal and
 * frozen quantities per entrust. Each position kind has its own lock object, which guards its
 * collection during reloads, incremental edits, lookups and snapshot copies. After a reload a
 * Reflash event passes the whole fetched list; after an incremental edit an Update event passes
 * the single position that changed.
 */
namespace SELLAFEN.OptionCombTrade
{
    using SELLAFEN;
    using SELLAFEN.DataCenter;
    using HSUCF.Log;
    using HSUCF.WPF.Core;
    using IUV.Common.Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// Region hosted in an OptionGroupTrade container; the container must also be a QCControl,
    /// because account lookups cast it to that type and a failed cast throws InvalidCastException.
    /// </summary>
    public class OTHoldMonitor : Region
    {
        /// <summary>
        /// Entrusts whose ExchangeType equals this value have their closes booked strictly against
        /// the old or today bucket named by the direction; every other exchange type takes closes
        /// from old positions first and then from today positions.
        /// </summary>
        private static readonly string SeparateCloseExchangeType = "";

        /// <summary>
        /// One lock per position kind, so futures, stock and option updates never block each other;
        /// each guards the replacement and mutation of its matching collection.
        /// </summary>
        private readonly object m_lockfutu;
        private readonly object m_lockstock;
        private readonly object m_lockstockoption;

        /// <summary>
        /// Raised outside the lock after an entrust update changes or creates one position; the
        /// argument is the live object stored in the collection, not a copy.
        /// </summary>
        public event Action<StockHoldInfoQueryResponse> OnStockHoldUpdate;

        public event Action<FutureHoldInfoQueryResponse> OnFutuHoldUpdate;

        public event Action<OptionHoldItem> OnStockOptionHoldUpdate;

        /// <summary>
        /// Raised after a reload with the list returned by the query, which is the source the new
        /// collection was built from.
        /// </summary>
        public event Action<List<StockHoldInfoQueryResponse>> OnStockHoldReflash;

        public event Action<List<FutureHoldInfoQueryResponse>> OnFutuHoldReflash;

        public event Action<List<OptionHoldItem>> OnStockOptionHoldReflash;

        /// <summary>
        /// Replaced with a new collection on each reload, so a caller holding an earlier reference
        /// keeps the old collection and sees no later changes.
        /// </summary>
        public ObservableCollection<StockHoldInfoQueryResponse> StockHoldInfos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get =>
                GetValue<ObservableCollection<StockHoldInfoQueryResponse>>(() => StockHoldInfos);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set =>
                SetValue<ObservableCollection<StockHoldInfoQueryResponse>>(() => StockHoldInfos, value);
        }

        public ObservableCollection<FutureHoldInfoQueryResponse> FutuHoldInfos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get =>
                GetValue<ObservableCollection<FutureHoldInfoQueryResponse>>(() => FutuHoldInfos);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set =>
                SetValue<ObservableCollection<FutureHoldInfoQueryResponse>>(() => FutuHoldInfos, value);
        }

        /// <summary>
        /// Matches the contract code without regard to letter case and the hold side exactly, and
        /// returns the first match's EnableAmount, or 0 when the collection is null or nothing
        /// matches. A lowercase request therefore finds a row stored in uppercase. A null
        /// contractCode throws NullReferenceException once any row is compared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFutuEnableAmount(string contractCode, EntrustBS bs)
        {
            int enableAmount = 0;
            // Taking the lock keeps the lookup from running while a reload or entrust update is
            // changing the futures collection.
            lock (this.m_lockfutu)
            {
                if (this.FutuHoldInfos != null)
                {
                    FutureHoldInfoQueryResponse response = (from p in this.FutuHoldInfos
                        where (p.ContractCode.ToUpper() == contractCode.ToUpper()) && (p.EntrustBS == bs)
                        select p).FirstOrDefault<FutureHoldInfoQueryResponse>();
                    if (response != null)
                    {
                        enableAmount = response.EnableAmount;
                    }
                }
            }
            return enableAmount;
        }

        /// <summary>
        /// Same lookup as GetFutuEnableAmount, returning the today part of the sellable quantity
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFutuTodayEnableAmount(string contractCode, EntrustBS bs)
        {
            int todayEnableAmount = 0;
            lock (this.m_lockfutu)
            {
                if (this.FutuHoldInfos != null)
                {
                    FutureHoldInfoQueryResponse response = (from p in this.FutuHoldInfos
                        where (p.ContractCode.ToUpper() == contractCode.ToUpper()) && (p.EntrustBS == bs)
                        select p).FirstOrDefault<FutureHoldInfoQueryResponse>();
                    if (response != null)
                    {
                        todayEnableAmount = response.TodayEnableAmount;
                    }
                }
            }
            return todayEnableAmount;
        }

        /// <summary>
        /// Same lookup again, returning the part of the sellable quantity carried over from earlier
        /// sessions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFutuOldEnableAmount(string contractCode, EntrustBS bs)
        {
            int oldEnableAmount = 0;
            lock (this.m_lockfutu)
            {
                if (this.FutuHoldInfos != null)
                {
                    FutureHoldInfoQueryResponse response = (from p in this.FutuHoldInfos
                        where (p.ContractCode.ToUpper() == contractCode.ToUpper()) && (p.EntrustBS == bs)
                        select p).FirstOrDefault<FutureHoldInfoQueryResponse>();
                    if (response != null)
                    {
                        oldEnableAmount = response.OldEnableAmount;
                    }
                }
            }
            return oldEnableAmount;
        }

        /// <summary>
        /// Option positions are looked up by OptionCode together with HoldType, so a long row and a
        /// short row for one option can exist side by side.
        /// </summary>
        public ObservableCollection<OptionHoldItem> StockOptionHoldInfos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get =>
                GetValue<ObservableCollection<OptionHoldItem>>(() => StockOptionHoldInfos);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set =>
                SetValue<ObservableCollection<OptionHoldItem>>(() => StockOptionHoldInfos, value);
        }

        /// <summary>
        /// Unlike the futures lookups, this compares the option code case-sensitively; it returns 0
        /// when the collection is null or no row has that code and direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOptionEnableAmount(string contractCode, OptionHoldDirection bs)
        {
            int enableAmount = 0;
            lock (this.m_lockstockoption)
            {
                if (this.StockOptionHoldInfos != null)
                {
                    OptionHoldItem item = (from p in this.StockOptionHoldInfos
                        where p.OptionCode == contractCode && p.HoldType == bs
                        select p).FirstOrDefault<OptionHoldItem>();
                    if (item != null)
                    {
                        enableAmount = item.EnableAmount;
                    }
                }
            }
            return enableAmount;
        }

        /// <summary>
        /// Each read builds a new RelayCommand; running it reloads futures holds and then futures
        /// entrusts on a thread-pool task, which leaves the UI thread free.
        /// </summary>
        public ICommand LoadedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(new Action(this.TaskQueryFutuData));
        }

        public ICommand StockLoadedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(new Action(this.TaskQueryStockData));
        }

        public ICommand OptionLoadedCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(new Action(this.TaskQueryOptionData));
        }

        /// <summary>
        /// The task is neither awaited nor stored, so this returns as soon as the work is queued.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskQueryFutuData()
        {
            Task.Factory.StartNew(new Action(this.QueryFutuHoldsAndEntrusts));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskQueryStockData()
        {
            Task.Factory.StartNew(new Action(this.QueryStockHoldsAndEntrusts));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskQueryOptionData()
        {
            Task.Factory.StartNew(new Action(this.QueryOptionHoldsAndEntrusts));
        }

        /// <summary>
        /// Queues three independent tasks, so the futures, stock and option reloads may run at the
        /// same time and finish in any order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TaskQueryAllData()
        {
            this.TaskQueryFutuData();
            this.TaskQueryStockData();
            this.TaskQueryOptionData();
        }

        /// <summary>
        /// Applies one entrust change to the futures position it affects. dealAmount is the newly
        /// filled quantity and frozenAmount the change in frozen quantity, positive to freeze and
        /// negative to release; changeType is not read. Open fills grow the position, close fills
        /// shrink it, and a pure freeze change (dealAmount 0) shifts the sellable quantity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFutuEntrustUpdate(FutureEntrustQueryResponse entrust, int dealAmount, int frozenAmount, OptionGroupChangeType changeType)
        {
            // With no new fill and no freeze change, no position is touched and no event is
            // raised.
            if (dealAmount > 0 || frozenAmount != 0)
            {
                FutureHoldInfoQueryResponse hold;
                lock (this.m_lockfutu)
                {
                    // Picks the side of the position the entrust touches: Buy Open and Sell
                    // Close/CloseToday hit the Buy (long) row, and every other combination hits
                    // the Sell (short) row. For example, selling to close a long position adjusts
                    // the Buy row.
                    EntrustBS entrustBS = ((entrust.EntrustBS == EntrustBS.Buy && entrust.FuturesDirection == FuturesDirection.Open)
                        || (entrust.EntrustBS == EntrustBS.Sell && (entrust.FuturesDirection == FuturesDirection.Close || entrust.FuturesDirection == FuturesDirection.CloseToday)))
                        ? EntrustBS.Buy : EntrustBS.Sell;
                    // Exact, case-sensitive match on contract code, where the first row found wins
                    // if there are duplicates. FutuHoldInfos must be non-null here, which
                    // SetContainer ensures by creating an empty collection before it subscribes.
                    hold = (from p in this.FutuHoldInfos
                        where p.ContractCode == entrust.ContractCode && p.EntrustBS == entrustBS
                        select p).FirstOrDefault<FutureHoldInfoQueryResponse>();
                    if (hold != null)
                    {
                        // Opening fills raise the total and today holds and their sellable amounts
                        // by the same quantity; frozen changes on open entrusts are not applied.
                        if (entrust.FuturesDirection == FuturesDirection.Open)
                        {
                            hold.HoldAmount += dealAmount;
                            hold.TodayHoldAmount += dealAmount;
                            hold.EnableAmount += dealAmount;
                            hold.TodayEnableAmount += dealAmount;
                        }
                        else
                        {
                            // A close fill first reduces the total hold; the exchange type below
                            // decides which bucket, old or today, loses the quantity.
                            hold.HoldAmount -= dealAmount;
                            // For this exchange type the direction decides the bucket: Close takes
                            // from old holds and CloseToday from today holds.
                            if (entrust.ExchangeType == SeparateCloseExchangeType)
                            {
                                if (entrust.FuturesDirection == FuturesDirection.Close)
                                {
                                    hold.OldHoldAmount -= dealAmount;
                                }
                                else
                                {
                                    hold.TodayHoldAmount -= dealAmount;
                                }
                            }
                            else if (hold.OldHoldAmount >= dealAmount)
                            {
                                hold.OldHoldAmount -= dealAmount;
                            }
                            else
                            {
                                // Otherwise old holds are used up first and the remainder comes
                                // out of today. With OldHoldAmount 3 and a fill of 5, rest is 2,
                                // so TodayHoldAmount falls by 2 and OldHoldAmount becomes 0.
                                int rest = dealAmount - hold.OldHoldAmount;
                                hold.TodayHoldAmount -= rest;
                                hold.OldHoldAmount = 0;
                            }

                            // Frozen changes are applied only on a call without a fill; when a
                            // fill arrives, the sellable amounts are only adjusted by the clamps
                            // below.
                            if (dealAmount == 0)
                            {
                                // A positive freeze lowers the total sellable amount, and a
                                // negative one (a release) raises it.
                                hold.EnableAmount -= frozenAmount;
                                if (entrust.ExchangeType == SeparateCloseExchangeType)
                                {
                                    if (entrust.FuturesDirection == FuturesDirection.Close)
                                    {
                                        hold.OldEnableAmount -= frozenAmount;
                                    }
                                    else
                                    {
                                        hold.TodayEnableAmount -= frozenAmount;
                                    }
                                }
                                else if (frozenAmount > 0)
                                {
                                    // On other exchange types a freeze takes old sellable quantity
                                    // first. With OldEnableAmount 2 and frozenAmount 5, the else
                                    // branch lowers TodayEnableAmount by 3 and sets
                                    // OldEnableAmount to 0.
                                    if (hold.OldEnableAmount >= frozenAmount)
                                    {
                                        hold.OldEnableAmount -= frozenAmount;
                                    }
                                    else
                                    {
                                        hold.TodayEnableAmount -= frozenAmount - hold.OldEnableAmount;
                                        hold.OldEnableAmount = 0;
                                    }
                                }
                                else if (hold.TodayHoldAmount - hold.TodayEnableAmount >= Math.Abs(frozenAmount))
                                {
                                    // A release first refills today's sellable quantity, up to the
                                    // gap between today's hold and today's sellable amount;
                                    // frozenAmount is negative here, so subtracting it adds.
                                    hold.TodayEnableAmount -= frozenAmount;
                                }
                                else
                                {
                                    // When the release is larger than that gap, today's sellable
                                    // amount is filled up to today's hold and the surplus goes to
                                    // old. TodayHold 10, TodayEnable 8 and frozenAmount -5 give a
                                    // gap of 2, so OldEnableAmount grows by 3 and
                                    // TodayEnableAmount becomes 10.
                                    hold.OldEnableAmount += Math.Abs(frozenAmount) - (hold.TodayHoldAmount - hold.TodayEnableAmount);
                                    hold.TodayEnableAmount = hold.TodayHoldAmount;
                                }
                            }

                            // Floors every amount at zero, so oversized fills or freezes cannot
                            // leave negative quantities.
                            if (hold.EnableAmount < 0)
                            {
                                hold.EnableAmount = 0;
                            }
                            if (hold.HoldAmount < 0)
                            {
                                hold.HoldAmount = 0;
                            }
                            if (hold.TodayEnableAmount < 0)
                            {
                                hold.TodayEnableAmount = 0;
                            }
                            if (hold.TodayHoldAmount < 0)
                            {
                                hold.TodayHoldAmount = 0;
                            }
                            if (hold.OldEnableAmount < 0)
                            {
                                hold.OldEnableAmount = 0;
                            }
                            if (hold.OldHoldAmount < 0)
                            {
                                hold.OldHoldAmount = 0;
                            }
                            // Caps each sellable amount at its hold, so EnableAmount <=
                            // HoldAmount, TodayEnableAmount <= TodayHoldAmount and OldEnableAmount
                            // <= OldHoldAmount after a close.
                            if (hold.EnableAmount > hold.HoldAmount)
                            {
                                hold.EnableAmount = hold.HoldAmount;
                            }
                            if (hold.TodayEnableAmount > hold.TodayHoldAmount)
                            {
                                hold.TodayEnableAmount = hold.TodayHoldAmount;
                            }
                            if (hold.OldEnableAmount > hold.OldHoldAmount)
                            {
                                hold.OldEnableAmount = hold.OldHoldAmount;
                            }
                        }
                    }
                    else if (entrust.BusinessAmount > 0 && entrust.FuturesDirection == FuturesDirection.Open)
                    {
                        // When no row exists, a new one is created only for an opening entrust
                        // with a positive cumulative BusinessAmount; a close on an unknown
                        // contract is dropped and no event is raised.
                        hold = new FutureHoldInfoQueryResponse();
                        hold.ContractCode = entrust.ContractCode;
                        // The side comes straight from EntrustBS, which for an open entrust agrees
                        // with the lookup mapping above. Margin and profit start at zero because
                        // only the fill price is known.
                        hold.EntrustBS = entrust.EntrustBS == EntrustBS.Buy ? EntrustBS.Buy : EntrustBS.Sell;
                        hold.HoldAmount = entrust.BusinessAmount;
                        hold.EnableAmount = entrust.BusinessAmount;
                        hold.TodayHoldAmount = entrust.BusinessAmount;
                        hold.TodayEnableAmount = entrust.BusinessAmount;
                        hold.OpenPrice = entrust.BusinessPrice;
                        hold.Margin = 0d;
                        hold.HoldProfit = 0d;
                        this.FutuHoldInfos.Add(hold);
                    }
                }

                // Raised after the lock is released, so subscribers do not run while the futures
                // lock is held.
                if (this.OnFutuHoldUpdate != null && hold != null)
                {
                    this.OnFutuHoldUpdate(hold);
                }
            }
        }

        /// <summary>
        /// Stock version of the entrust handler. Positions are keyed by StockCode only: buys add
        /// the filled quantity to CurrentAmount, sells subtract it, and a pure freeze change lowers
        /// EnableAmount; changeType is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleStockEntrustUpdate(StockEntrustQueryResponse entrust, int dealAmount, int frozenAmount, OptionGroupChangeType changeType)
        {
            if (dealAmount > 0 || frozenAmount != 0)
            {
                StockHoldInfoQueryResponse hold;
                lock (this.m_lockstock)
                {
                    hold = (from p in this.StockHoldInfos
                        where p.StockCode == entrust.StockCode
                        select p).FirstOrDefault<StockHoldInfoQueryResponse>();
                    if (hold != null)
                    {
                        // Buys leave EnableAmount unchanged, so bought shares are not added to the
                        // sellable quantity here.
                        if (entrust.EntrustBS == EntrustBS.Buy)
                        {
                            hold.CurrentAmount += dealAmount;
                        }
                        else
                        {
                            hold.CurrentAmount -= dealAmount;
                            // Freeze changes are applied only when there is no fill; the clamps
                            // then keep EnableAmount between 0 and CurrentAmount. With
                            // CurrentAmount 100, EnableAmount 100 and frozenAmount -20, the result
                            // of 120 is capped back to 100.
                            if (dealAmount == 0)
                            {
                                hold.EnableAmount -= frozenAmount;
                                if (hold.EnableAmount > hold.CurrentAmount)
                                {
                                    hold.EnableAmount = hold.CurrentAmount;
                                }
                                if (hold.EnableAmount < 0)
                                {
                                    hold.EnableAmount = 0;
                                }
                                if (hold.CurrentAmount < 0)
                                {
                                    hold.CurrentAmount = 0;
                                }
                            }
                        }
                    }
                    else if (entrust.BusinessAmount > 0 && entrust.EntrustBS == EntrustBS.Buy)
                    {
                        // A new row is created only for a buy with a positive cumulative
                        // BusinessAmount, seeding hold, current amount, cost and average price
                        // from the entrust; sells on an unknown stock are ignored.
                        hold = new StockHoldInfoQueryResponse();
                        hold.StockCode = entrust.StockCode;
                        hold.HoldAmount = entrust.BusinessAmount;
                        hold.CurrentAmount = entrust.BusinessAmount;
                        hold.AvBuyPrice = entrust.BusinessPrice;
                        hold.CostBalance = entrust.BusinessBalance;
                        hold.CostPrice = entrust.BusinessPrice;
                        // A new stock row starts with nothing sellable.
                        hold.EnableAmount = 0;
                        this.StockHoldInfos.Add(hold);
                    }
                }

                // Raised outside the stock lock with the live position object.
                if (this.OnStockHoldUpdate != null && hold != null)
                {
                    this.OnStockHoldUpdate(hold);
                }
            }
        }

        /// <summary>
        /// Option version of the entrust handler. Positions are keyed by option code and long/short
        /// direction: open fills grow both the hold and the sellable amount, close fills shrink the
        /// hold, and a pure freeze change adjusts the sellable amount; changeType is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleOptionEntrustUpdate(OptionEntrustItem entrust, int dealAmount, int frozenAmount, OptionGroupChangeType changeType)
        {
            if (dealAmount > 0 || frozenAmount != 0)
            {
                OptionHoldItem hold;
                lock (this.m_lockstockoption)
                {
                    // Buy Open and Sell Close touch the Long row; every other combination, such as
                    // Sell Open or Buy Close, touches the Short row.
                    OptionHoldDirection holdType = ((entrust.EntrustBS == EntrustBS.Buy && entrust.EntrustOC == FuturesDirection.Open)
                        || (entrust.EntrustBS == EntrustBS.Sell && entrust.EntrustOC == FuturesDirection.Close))
                        ? OptionHoldDirection.Long : OptionHoldDirection.Short;
                    hold = (from p in this.StockOptionHoldInfos
                        where p.OptionCode == entrust.OptionCode && p.HoldType == holdType
                        select p).FirstOrDefault<OptionHoldItem>();
                    if (hold != null)
                    {
                        if (entrust.EntrustOC == FuturesDirection.Open)
                        {
                            hold.HoldAmount += dealAmount;
                            hold.EnableAmount += dealAmount;
                        }
                        else
                        {
                            hold.HoldAmount -= dealAmount;
                            // As with stock, the frozen quantity changes only when no fill comes
                            // in the same call, and EnableAmount is then held between 0 and
                            // HoldAmount.
                            if (dealAmount == 0)
                            {
                                hold.EnableAmount -= frozenAmount;
                                if (hold.EnableAmount > hold.HoldAmount)
                                {
                                    hold.EnableAmount = hold.HoldAmount;
                                }
                                if (hold.EnableAmount < 0)
                                {
                                    hold.EnableAmount = 0;
                                }
                                if (hold.HoldAmount < 0)
                                {
                                    hold.HoldAmount = 0;
                                }
                            }
                        }
                    }
                    else if (entrust.BusinessAmount > 0 && entrust.EntrustOC == FuturesDirection.Open)
                    {
                        // New option rows are created only for opening entrusts with a positive
                        // cumulative BusinessAmount. Buy gives Long and Sell gives Short, which
                        // matches the lookup mapping for opens.
                        hold = new OptionHoldItem();
                        hold.OptionCode = entrust.OptionCode;
                        hold.ContractCode = entrust.ContractCode;
                        hold.OptionName = entrust.OptionName;
                        hold.HoldType = entrust.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Long : OptionHoldDirection.Short;
                        hold.HoldAmount = entrust.BusinessAmount;
                        hold.EnableAmount = entrust.BusinessAmount;
                        hold.CostPrice = entrust.BusinessPrice;
                        this.StockOptionHoldInfos.Add(hold);
                    }
                }

                // Raised outside the option lock with the live position object.
                if (this.OnStockOptionHoldUpdate != null && hold != null)
                {
                    this.OnStockOptionHoldUpdate(hold);
                }
            }
        }

        /// <summary>
        /// Reloads the futures holds of the container's futures account synchronously and does
        /// nothing when there is no such account. A null result keeps the current collection and
        /// raises no event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QueryFutuHolds()
        {
            // GetAccount is called twice, once for this check and once for the query.
            if (((QCControl)this.Container).GetAccount(OptionGroupAccountType.Future) != null)
            {
                List<FutureHoldInfoQueryResponse> holds = SELLAFENContext.EntrustData.GetFutuHoldInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Future), (HashSet<string>)null);
                if (holds != null)
                {
                    lock (this.m_lockfutu)
                    {
                        // The collection is set to null and then to a fresh one built from the
                        // query result while the lock is held, so the lock-taking handlers and
                        // getters never see the null in between.
                        this.FutuHoldInfos = null;
                        this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>(holds);
                    }
                    // Subscribers get the query list, not the new collection; both hold the same
                    // row objects.
                    if (this.OnFutuHoldReflash != null)
                    {
                        this.OnFutuHoldReflash(holds);
                    }
                }
            }
        }

        /// <summary>
        /// Stock counterpart of QueryFutuHolds, using the stock account and the stock lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryStockHolds()
        {
            if (((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock) != null)
            {
                List<StockHoldInfoQueryResponse> holds = SELLAFENContext.EntrustData.GetStockHoldInfos(((QCControl)this.Container).GetAccount(OptionGroupAccountType.Stock), (HashSet<string>)null);
                if (holds != null)
                {
                    lock (this.m_lockstock)
                    {
                        this.StockHoldInfos = null;
                        this.StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>(holds);
                    }
                    if (this.OnStockHoldReflash != null)
                    {
                        this.OnStockHoldReflash(holds);
                    }
                }
            }
        }

        /// <summary>
        /// Option holds come from the container's DataApi by account ID, not from
        /// SELLAFENContext.EntrustData as futures and stock holds do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QueryOptionHolds()
        {
            // The container must be an OptionGroupTrade to reach DataApi and a QCControl for
            // GetAccount; this cast runs even when no option account exists.
            IDataApi dataApi = ((OptionGroupTrade)this.Container).DataApi;
            Account account = ((QCControl)this.Container).GetAccount(OptionGroupAccountType.Option);
            if (account != null)
            {
                List<OptionHoldItem> holds = dataApi.QueryOptionHolds(account.AccountID);
                if (holds != null)
                {
                    lock (this.m_lockstockoption)
                    {
                        this.StockOptionHoldInfos = null;
                        this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>(holds);
                    }
                    if (this.OnStockOptionHoldReflash != null)
                    {
                        this.OnStockOptionHoldReflash(holds);
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once; the reload of all three kinds runs on one background task, in the order
        /// futures, stock, options.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QueryHolds()
        {
            Task.Factory.StartNew(new Action(this.QueryAllHolds));
        }

        /// <summary>
        /// Returns a snapshot list copied under the lock, so the caller can loop over it while
        /// updates continue; the row objects in it are shared and can still change. Returns null
        /// only when the collection is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FutureHoldInfoQueryResponse> GetFutuHoldInfos()
        {
            lock (this.m_lockfutu)
            {
                if (this.FutuHoldInfos == null)
                {
                    return null;
                }
                return this.FutuHoldInfos.ToList<FutureHoldInfoQueryResponse>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<StockHoldInfoQueryResponse> GetStockHoldInfos()
        {
            lock (this.m_lockstock)
            {
                if (this.StockHoldInfos == null)
                {
                    return null;
                }
                return this.StockHoldInfos.ToList<StockHoldInfoQueryResponse>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OptionHoldItem> GetStockOptionHoldInfos()
        {
            lock (this.m_lockstockoption)
            {
                if (this.StockOptionHoldInfos == null)
                {
                    return null;
                }
                return this.StockOptionHoldInfos.ToList<OptionHoldItem>();
            }
        }

        /// <summary>
        /// Wires the monitor into its container. The collections are created empty first, so the
        /// entrust handlers and lookups have something to work on before the background reload
        /// finishes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>();
            this.StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>();
            this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
            // The reload is queued before the handlers are subscribed; an update handled before
            // the reload finishes works on the empty collection, which the reload then replaces.
            this.QueryHolds();
            OptionGroupTrade trade = (OptionGroupTrade)this.Container;
            // Removing first means a repeated SetContainer call on the same container leaves one
            // subscription per handler instead of piling up duplicates; removing a handler that is
            // not attached does nothing.
            trade.EntrustMonitorRegion.OnFutuEntrustUpdate -= new Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType>(this.HandleFutuEntrustUpdate);
            trade.EntrustMonitorRegion.OnStockEntrustUpdate -= new Action<StockEntrustQueryResponse, int, int, OptionGroupChangeType>(this.HandleStockEntrustUpdate);
            trade.EntrustMonitorRegion.OnStockOptionEntrustUpdate -= new Action<OptionEntrustItem, int, int, OptionGroupChangeType>(this.HandleOptionEntrustUpdate);
            trade.EntrustMonitorRegion.OnFutuEntrustUpdate += new Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType>(this.HandleFutuEntrustUpdate);
            trade.EntrustMonitorRegion.OnStockEntrustUpdate += new Action<StockEntrustQueryResponse, int, int, OptionGroupChangeType>(this.HandleStockEntrustUpdate);
            trade.EntrustMonitorRegion.OnStockOptionEntrustUpdate += new Action<OptionEntrustItem, int, int, OptionGroupChangeType>(this.HandleOptionEntrustUpdate);
        }

        /// <summary>
        /// Creates the three lock objects. The collections are created later, in SetContainer, so
        /// lookups before that return 0 or null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OTHoldMonitor()
        {
            this.m_lockfutu = new object();
            this.m_lockstock = new object();
            this.m_lockstockoption = new object();
        }

        /// <summary>
        /// Reloads futures holds and then asks the entrust monitor to query futures entrusts, both
        /// on the calling background thread and in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryFutuHoldsAndEntrusts()
        {
            this.QueryFutuHolds();
            ((OptionGroupTrade)this.Container).EntrustMonitorRegion.QueryFutuEntrusts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryStockHoldsAndEntrusts()
        {
            this.QueryStockHolds();
            ((OptionGroupTrade)this.Container).EntrustMonitorRegion.QueryStockEntrusts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryOptionHoldsAndEntrusts()
        {
            this.QueryOptionHolds();
            ((OptionGroupTrade)this.Container).EntrustMonitorRegion.QueryOptionEntrusts();
        }

        /// <summary>
        /// Reloads the three kinds one after another on the caller's thread; unlike
        /// TaskQueryAllData, it does not query entrusts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryAllHolds()
        {
            this.QueryFutuHolds();
            this.QueryStockHolds();
            this.QueryOptionHolds();
        }
    }
}
