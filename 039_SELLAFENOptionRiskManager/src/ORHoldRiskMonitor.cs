/*
 * Tracks the account's futures, stock and option holdings for a risk view. Each kind of holding is
 * loaded as a full snapshot from SELLAFENContext.EntrustData, either synchronously in QueryHolds
 * or on thread-pool tasks through the commands. Each snapshot replaces its collection under its
 * own lock, and a Reflash event is raised with the raw list. Between snapshots, entrust updates
 * from the container's EntrustMonitorRegion adjust single rows in place under the same lock, and
 * an Update event is raised with the changed row. SetContainer must run first: it creates the
 * collections, wires the handlers, builds the holding filter of option expirations and creates the
 * futures and option info monitors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SELLAFEN.OptionRiskManager
{
    using HSUCF.WPF.Core;
    using SELLAFEN.CalculateModule;
    using SELLAFEN.DataCenter;
    using IUV.Market.Common;
    using OxyPlot;
    using IUV.Market.OptionRiskMonitor.OptionInfoViews;
    using Newtonsoft.Json;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;

    /// <summary>
    /// The container is cast both to QCControl and to OptionRiskManager below, so it has to be
    /// both.
    /// </summary>
    public class ORHoldRiskMonitor : Region
    {
        /// <summary>
        /// 成交事件
        /// </summary>
        public event Action<StockHoldInfoQueryResponse> OnStockHoldUpdate;
        /// <summary>
        /// Raised outside the lock with the one futures row that an entrust update changed or
        /// created.
        /// </summary>
        public event Action<FutureHoldInfoQueryResponse> OnFutuHoldUpdate;
        public event Action<OptionHoldItem> OnStockOptionHoldUpdate;
        /// <summary>
        /// The Reflash events carry the full list returned by a query, raised after the matching
        /// collection has been replaced.
        /// </summary>
        public event Action<List<StockHoldInfoQueryResponse>> OnStockHoldReflash;
        public event Action<List<FutureHoldInfoQueryResponse>> OnFutuHoldReflash;
        public event Action<List<OptionHoldItem>> OnStockOptionHoldReflash;
        

        /// <summary>
        /// Guards FutuHoldInfos: GetFutuEnableAmount, the futures entrust handler and
        /// QueryFutuHolds all take this lock.
        /// </summary>
        private readonly object _stockHoldLockerObject = new object();
        /// <summary>
        /// Guards StockHoldInfos in the stock entrust handler and in QueryStockHolds.
        /// </summary>
        private readonly object _stockFutuHoldLockerObject = new object();
        /// <summary>
        /// Guards StockOptionHoldInfos in GetOptionEnableAmount, the option entrust handler and
        /// QueryOptionHolds.
        /// </summary>
        private readonly object _stockOptionHoldLockerObject = new object();
        /// <summary>
        /// The three holding collections are not assigned here. The entrust handlers call
        /// FirstOrDefault on them without a null check, so SetContainer has to create them before
        /// any update arrives.
        /// </summary>
        public ORHoldRiskMonitor()
            : base()
        {
            this.HoldRiskInfos = new ObservableCollection<OROptionExpiration>();
            // Maps display labels to exchange codes such as SSE and CFFEX. The default selection
            // is the first label.
            OptionMarkets=new Dictionary<string, string>();
            this.OptionMarkets.Add("上证", "SSE");
            this.OptionMarkets.Add("深证", "SZSE");
            this.OptionMarkets.Add("中金", "CFFEX");
            this.OptionMarkets.Add("大商", "DCE");
            this.SelectOptionMarketType = "上证";
        }

        public ObservableCollection<StockHoldInfoQueryResponse> StockHoldInfos
        {
            get { return this.GetValue(() => StockHoldInfos); }
            set { this.SetValue(() => StockHoldInfos, value); }
        }
        public ObservableCollection<FutureHoldInfoQueryResponse> FutuHoldInfos
        {
            get { return this.GetValue(() => FutuHoldInfos); }
            set { this.SetValue(() => FutuHoldInfos, value); }
        }

        /// <summary>
        /// 获取期货选中合约的可平仓的数量
        /// </summary>
        public int GetFutuEnableAmount(string contractCode, EntrustBS bs)
        {
            // Returns 0 when the collection is unset, no row matches, or the row has nothing to
            // close.
            int enableAmount = 0;
            lock (_stockHoldLockerObject)
            {
                if (FutuHoldInfos != null)
                {
                    // Codes are compared after ToUpper, so "if2406" finds "IF2406". Neither
                    // contractCode nor a row's ContractCode may be null here.
                    var response = FutuHoldInfos.FirstOrDefault(p => p.ContractCode.ToUpper() == contractCode.ToUpper() && p.EntrustBS == bs);
                    if (response != null)
                    {
                        enableAmount = response.EnableAmount;
                    }
                }
            }
            return enableAmount;
        }

        public ObservableCollection<OptionHoldItem> StockOptionHoldInfos
        {
            get { return this.GetValue(() => StockOptionHoldInfos); }
            set { this.SetValue(() => StockOptionHoldInfos, value); }
        }

        /// <summary>
        /// 获取期权选中合约的可平仓的数量
        /// </summary>
        public int GetOptionEnableAmount(string contractCode, EntrustBS bs)
        {
            int enableAmount = 0;
            // Any bs other than Buy or Sell falls back to the long side.
            OptionHoldDirection direction = OptionHoldDirection.Buy;
            if (bs == EntrustBS.Buy)
            {
                direction = OptionHoldDirection.Buy;
            }
            else if (bs == EntrustBS.Sell)
            {
                direction = OptionHoldDirection.Sell;
            }
            lock (_stockOptionHoldLockerObject)
            {
                if (StockOptionHoldInfos != null)
                {
                    // This match is exact and case-sensitive, and it looks only at option code and
                    // side.
                    var response = StockOptionHoldInfos.FirstOrDefault(p => p.OptionCode == contractCode && p.HoldType == direction);
                    if (response != null)
                    {
                        enableAmount = response.EnableAmount;
                    }
                }
            }
            return enableAmount;
        }

        /// <summary>
        /// Each read of these command properties builds a new RelayCommand. Its action only starts
        /// a background query and returns at once.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    this.HoldLoaded_Action();
                });
            }
        }

        public ICommand StockLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    this.StockHoldLoaded_Action();
                });
            }
        }

        public ICommand OptionLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    this.OptionHoldLoaded_Action();
                });
            }
        }

        /// <summary>
        /// Despite the name, this loads futures holdings, on a thread-pool task.
        /// </summary>
        private void HoldLoaded_Action()
        {
            Task.Factory.StartNew(() =>
            {
                this.QueryFutuHolds();
            });
        }

        private void StockHoldLoaded_Action()
        {
            Task.Factory.StartNew(() =>
            {
                this.QueryStockHolds();
            });
        }

        private void OptionHoldLoaded_Action()
        {
            Task.Factory.StartNew(()=>
            {
                this.QueryOptionHolds();
            });
        }

        /// <summary>
        /// Starts three independent tasks. It does not wait for them, and the futures, stock and
        /// option queries may finish in any order.
        /// </summary>
        public void TaskQueryAllData()
        {
            HoldLoaded_Action();
            StockHoldLoaded_Action();
            OptionHoldLoaded_Action();
        }

        /// <summary>
        /// Applies one futures entrust change to the held row. matchAmount is newly traded volume.
        /// enableAmount, used only when matchAmount is 0, is a change to closable volume: a
        /// positive value reduces it and a negative value gives it back.
        /// </summary>
        private void OnFutuEntrustUpdateIn(FutureEntrustQueryResponse entrust, int matchAmount, int enableAmount, OptionGroupChangeType level)
        {
            // Nothing happens for a zero trade with no closable change.
            if (matchAmount > 0 || enableAmount != 0)
            {
                FutureHoldInfoQueryResponse response = null;
                lock (_stockHoldLockerObject)
                {
                    // Picks which held side the entrust affects. Buy-open grows the long side, and
                    // sell-close-out or sell-close-today shrinks it, so each of these maps to Buy.
                    // Sell-open and any buy-close map to Sell.
                    EntrustBS entrustBS = (entrust.EntrustBS == EntrustBS.Buy && entrust.FuturesDirection == FuturesDirection.Open) ||
                          (entrust.EntrustBS == EntrustBS.Sell && (entrust.FuturesDirection == FuturesDirection.CloseOut ||
                            entrust.FuturesDirection == FuturesDirection.CloseToday))
                               ? EntrustBS.Buy : EntrustBS.Sell;
                    // Unlike GetFutuEnableAmount, the contract code is compared case-sensitively
                    // here.
                    response = this.FutuHoldInfos.FirstOrDefault(p => p.ContractCode == entrust.ContractCode &&
                            p.EntrustBS == entrustBS);
                    if (response != null)
                    {
                        // An open adds the traded volume to total, today, closable and
                        // today-closable alike.
                        if (entrust.FuturesDirection == FuturesDirection.Open)
                        {
                            response.HoldAmount += matchAmount;
                            response.TodayHoldAmount += matchAmount;
                            response.EnableAmount += matchAmount;
                            response.TodayEnableAmount += matchAmount;
                        }
                        else
                        {
                            // On a close, closable amounts are not lowered for a nonzero trade.
                            // Only the clamps at the end can reduce them.
                            response.HoldAmount -= matchAmount;
                            // For DCE the entrust says which bucket is closed: close-out takes old
                            // volume and close-today takes today volume.
                            if (entrust.ExchangeType == "DCE")
                            {
                                if (entrust.FuturesDirection == FuturesDirection.CloseOut)
                                {
                                    response.OldHoldAmount -= matchAmount;
                                }
                                else
                                {
                                    response.TodayHoldAmount -= matchAmount;
                                }
                            }
                            else
                            {
                                // Other exchanges consume old volume first. For example, old 3 and
                                // a trade of 5 leaves old at 0 and takes the remaining 2 from
                                // today.
                                if (response.OldHoldAmount >= matchAmount)
                                {
                                    response.OldHoldAmount -= matchAmount;
                                }
                                else
                                {
                                    int remainAmount = matchAmount - response.OldHoldAmount;
                                    response.TodayHoldAmount -= remainAmount;
                                    response.OldHoldAmount = 0;
                                }
                            }

                            // A pure closable change with no trade, such as a freeze or a release
                            // of volume.
                            if (matchAmount == 0)
                            {
                                response.EnableAmount -= enableAmount;
                                if (entrust.ExchangeType == "DCE")
                                {

                                    if (entrust.FuturesDirection == FuturesDirection.CloseOut)
                                    {
                                        response.OldEnableAmount -= enableAmount;
                                    }
                                    else
                                    {
                                        response.TodayEnableAmount -= enableAmount;
                                    }
                                }
                                else
                                {
                                    // A freeze takes old closable first. For example, old closable
                                    // 2 and a freeze of 5 leaves old at 0 and takes 3 from today
                                    // closable.
                                    if (enableAmount > 0)
                                    {
                                        if (response.OldEnableAmount >= enableAmount)
                                        {
                                            response.OldEnableAmount -= enableAmount;
                                        }
                                        else
                                        {
                                            response.TodayEnableAmount -= (enableAmount - response.OldEnableAmount);
                                            response.OldEnableAmount = 0;
                                        }
                                    }
                                    else
                                    {
                                        // A release (negative enableAmount) refills today's
                                        // closable up to today's holding. Anything left over is
                                        // put into old closable. For example, today hold 5, today
                                        // closable 3 and a release of 4: the gap is 2, so today's
                                        // becomes 5 and old grows by 2.
                                        if ((response.TodayHoldAmount - response.TodayEnableAmount) >= Math.Abs(enableAmount))
                                        {
                                            response.TodayEnableAmount -= enableAmount;
                                        }
                                        else
                                        {
                                            response.OldEnableAmount += Math.Abs(enableAmount) - (response.TodayHoldAmount - response.TodayEnableAmount);
                                            response.TodayEnableAmount = response.TodayHoldAmount;
                                        }
                                    }
                                }
                            }
                            // The clamps run only on the close path. They keep every amount at 0
                            // or above and each closable amount no larger than its matching
                            // holding, overall, today and old.
                            if (response.EnableAmount < 0)
                                response.EnableAmount = 0;
                            if (response.HoldAmount < 0)
                                response.HoldAmount = 0;
                            if (response.TodayEnableAmount < 0)
                                response.TodayEnableAmount = 0;
                            if (response.TodayHoldAmount < 0)
                                response.TodayHoldAmount = 0;
                            if (response.OldEnableAmount < 0)
                                response.OldEnableAmount = 0;
                            if (response.OldHoldAmount < 0)
                                response.OldHoldAmount = 0;
                            if (response.EnableAmount > response.HoldAmount)
                                response.EnableAmount = response.HoldAmount;
                            if (response.TodayEnableAmount > response.TodayHoldAmount)
                                response.TodayEnableAmount = response.TodayHoldAmount;
                            if (response.OldEnableAmount > response.OldHoldAmount)
                                response.OldEnableAmount = response.OldHoldAmount;
                        }
                    }
                    else
                    {
                        // A new row is made only for an open with traded volume. It uses the
                        // entrust's cumulative BusinessAmount and BusinessPrice, not matchAmount,
                        // and old amounts are left at their defaults.
                        if (entrust.BusinessAmount > 0 && entrust.FuturesDirection == FuturesDirection.Open)
                        {
                            response = new FutureHoldInfoQueryResponse();
                            response.ContractCode = entrust.ContractCode;
                            // For an open, this side matches the one computed above, since
                            // buy-open maps to Buy and sell-open to Sell.
                            response.EntrustBS = entrust.EntrustBS == EntrustBS.Buy ? EntrustBS.Buy : EntrustBS.Sell;
                            response.HoldAmount = entrust.BusinessAmount;
                            response.EnableAmount = entrust.BusinessAmount;
                            response.TodayHoldAmount = entrust.BusinessAmount;
                            response.TodayEnableAmount = entrust.BusinessAmount;
                            response.OpenPrice = entrust.BusinessPrice;
                            response.Margin = 0;
                            response.HoldProfit = 0;
                            this.FutuHoldInfos.Add(response);
                        }
                    }
                }
                // The event is raised after the lock is released, and only when a row was found or
                // created.
                if (this.OnFutuHoldUpdate != null && response != null)
                {
                    this.OnFutuHoldUpdate(response);
                }
            }
        }

        /// <summary>
        /// Applies one stock entrust change to the StockHoldInfos row with the same stock code,
        /// using the same matchAmount and enableAmount meanings as the futures handler.
        /// </summary>
        private void OnStockEntrustUpdateIn(StockEntrustQueryResponse entrust, int matchAmount, int enableAmount, OptionGroupChangeType level)
        {
            if (matchAmount > 0 || enableAmount != 0)
            {
                StockHoldInfoQueryResponse response = null;
                lock (_stockFutuHoldLockerObject)
                {
                    response = this.StockHoldInfos.FirstOrDefault(p => p.StockCode == entrust.StockCode);
                    if (response != null)
                    {
                        // A buy raises CurrentAmount only. EnableAmount is left as it is.
                        if (entrust.EntrustBS == EntrustBS.Buy)
                        {
                            response.CurrentAmount += matchAmount;
                        }
                        else
                        {
                            response.CurrentAmount -= matchAmount;
                            // Adjustments and clamps to closable volume happen only when no volume
                            // traded. With a nonzero sell trade, only CurrentAmount changes.
                            if (matchAmount == 0)
                            {
                                response.EnableAmount -= enableAmount;
                                if (response.EnableAmount > response.CurrentAmount)
                                    response.EnableAmount = response.CurrentAmount;
                                if (response.EnableAmount < 0)
                                    response.EnableAmount = 0;
                                if (response.CurrentAmount < 0)
                                    response.CurrentAmount = 0;
                            }
                        }
                    }
                    else
                    {
                        // A new stock row needs a buy with traded volume. It starts with
                        // EnableAmount 0 and takes cost and price from the entrust's cumulative
                        // business fields.
                        if (entrust.BusinessAmount > 0 && entrust.EntrustBS == EntrustBS.Buy)
                        {
                            response = new StockHoldInfoQueryResponse();
                            response.StockCode = entrust.StockCode;
                            response.CurrentAmount = entrust.BusinessAmount;
                            response.CurrentAmount = entrust.BusinessAmount;
                            response.AvBuyPrice = entrust.BusinessPrice;
                            response.CostBalance = entrust.BusinessBalance;
                            response.CostPrice = entrust.BusinessPrice;
                            // A new holding from a buy starts with nothing closable.
                            response.EnableAmount = 0;
                            this.StockHoldInfos.Add(response);
                        }
                    }
                }
                // Raised outside the lock with the changed or new row.
                if (this.OnStockHoldUpdate != null && response != null)
                {
                    this.OnStockHoldUpdate(response);
                }
            }
        }

        /// <summary>
        /// Applies one option entrust change to the row matched by option code and held side. It
        /// follows the futures handler but keeps no today/old split.
        /// </summary>
        private void OnStockOptionEntrustUpdateIn(OptionEntrustItem entrust, int matchAmount, int enableAmount, OptionGroupChangeType level)
        {
            if (matchAmount > 0 || enableAmount != 0)
            {
                OptionHoldItem response = null;
                lock (_stockOptionHoldLockerObject)
                {
                    // Long positions are grown by buy-open and reduced by sell-close-out or
                    // sell-close-today. Every other combination maps to the short side.
                    OptionHoldDirection holdType = (entrust.EntrustBS == EntrustBS.Buy && entrust.EntrustOC == FuturesDirection.Open) ||
                          (entrust.EntrustBS == EntrustBS.Sell && (entrust.EntrustOC == FuturesDirection.CloseOut ||
                            entrust.EntrustOC == FuturesDirection.CloseToday))
                               ? OptionHoldDirection.Buy : OptionHoldDirection.Sell;
                    // The option code is compared case-sensitively.
                    response = this.StockOptionHoldInfos.FirstOrDefault(p => p.OptionCode == entrust.OptionCode &&
                            p.HoldType == holdType);
                    if (response != null)
                    {
                        // An open adds the trade to both held and closable volume.
                        if (entrust.EntrustOC == FuturesDirection.Open)
                        {
                            response.HoldAmount += matchAmount;
                            response.EnableAmount += matchAmount;
                        }
                        else
                        {
                            response.HoldAmount -= matchAmount;
                            // As with stocks, closable changes and clamps only run when no volume
                            // traded on this update.
                            if (matchAmount == 0)
                            {
                                response.EnableAmount -= enableAmount;
                                if (response.EnableAmount > response.HoldAmount)
                                    response.EnableAmount = response.HoldAmount;
                                if (response.EnableAmount < 0)
                                    response.EnableAmount = 0;
                                if (response.HoldAmount < 0)
                                    response.HoldAmount = 0;
                            }
                        }
                    }
                    else
                    {
                        // A new row is created only on an open with traded volume. Held and
                        // closable both start at the cumulative BusinessAmount.
                        if (entrust.BusinessAmount > 0 && entrust.EntrustOC == FuturesDirection.Open)
                        {
                            response = new OptionHoldItem();
                            response.OptionCode = entrust.OptionCode;
                            response.ContractCode = entrust.ContractCode;
                            response.OptionName = entrust.OptionName;
                            // For an open, the side follows the direction of the entrust itself.
                            response.HoldType = entrust.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Buy : OptionHoldDirection.Sell;
                            response.HoldAmount = entrust.BusinessAmount;
                            response.EnableAmount = entrust.BusinessAmount;
                            response.CostPrice = entrust.BusinessPrice;
                            this.StockOptionHoldInfos.Add(response);
                        }
                    }
                }

                // Raised outside the lock with the changed or new row.
                if (this.OnStockOptionHoldUpdate != null && response != null)
                {
                    this.OnStockOptionHoldUpdate(response);
                }
            }
        }

        /// <summary>
        /// Loads a fresh futures snapshot for the container's futures account. If the container or
        /// the returned list is null, the current collection is kept, apart from the empty reset
        /// below.
        /// </summary>
        public void QueryFutuHolds()
        {
            // Only this query resets its collection when there is no container. The stock query
            // returns early, and the option query has no check.
            if (base.Container!=null)
            {
                if (((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期货账户) != null)
                {
                    // The second argument is passed as null, and the same account lookup is
                    // repeated for the call.
                    var devolepments = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetFutuHoldInfos(((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期货账户), null);
                    if (devolepments != null)
                    {
                        lock (_stockHoldLockerObject)
                        {
                            // The property is first cleared and then given a new collection built
                            // from the list, so the old rows are dropped rather than merged.
                            this.FutuHoldInfos = null;
                            this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>(devolepments);
                        }
                        // Raised outside the lock with the list returned by EntrustData, not with
                        // the new collection.
                        if (this.OnFutuHoldReflash != null)
                        {
                            this.OnFutuHoldReflash(devolepments);
                        }
                    }
                }
            }
            else
            {
                // This reset happens outside the lock.
                this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
            }
        }

        private void QueryStockHolds()
        {
            // Casting a null container yields null, so this returns early when no container is
            // set.
            if (((QCControl)(this.Container)) == null)
                return;
            // Stock holdings are read from the account of type 期现账户.
            if (((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期现账户) != null)
            {
                var devolepments = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetStockHoldInfos(((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期现账户), null);
                if (devolepments != null)
                {
                    lock (_stockFutuHoldLockerObject)
                    {
                        this.StockHoldInfos = null;
                        this.StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>(devolepments);
                    }
                    if (this.OnStockHoldReflash != null)
                    {
                        this.OnStockHoldReflash(devolepments);
                    }
                }
            }
        }
        /// <summary>
        /// Container must already be set. It is cast and used here without a null check.
        /// </summary>
        public void QueryOptionHolds()
        {
            // Nothing changes when there is no option account or the query returns null.
            if (((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期权账户) != null)
            {
                var devolepments = SELLAFEN.DataCenter.SELLAFENContext.EntrustData.GetOptionHoldInfos(((QCControl)(this.Container)).GetAccount(OptionGroupAccountType.期权账户), null);
                if (devolepments != null)
                {
                    lock (_stockOptionHoldLockerObject)
                    {
                        this.StockOptionHoldInfos = null;
                        this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>(devolepments);
                    }
                    if (this.OnStockOptionHoldReflash != null)
                    {
                        this.OnStockOptionHoldReflash(devolepments);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the three snapshots one after another on the calling thread: futures, then stocks,
        /// then options.
        /// </summary>
        public void QueryHolds()
        {
            QueryFutuHolds();
            QueryStockHolds();
            QueryOptionHolds();
        }
        /// <summary>
        /// Excluded from JSON serialization.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, string> OptionMarkets { get; set; }

        /// <summary>
        /// Holds one of the OptionMarkets labels and starts as the first one.
        /// </summary>
        public string SelectOptionMarketType
        {
            get { return this.GetValue(() => SelectOptionMarketType); }
            set { this.SetValue(() => SelectOptionMarketType, value); }
        }

        /// <summary>
        /// Holds only the expirations of the selected option class that carry a buy or sell
        /// holding.
        /// </summary>
        public ObservableCollection<OROptionExpiration> HoldRiskInfos
        {
            get { return this.GetValue(() => HoldRiskInfos); }
            set { this.SetValue(() => HoldRiskInfos, value); }
        }
        /// <summary>
        /// A null class leaves HoldRiskInfos unchanged.
        /// </summary>
        private void OptionManager_OnOptionClassChange(OROptionClass optionClass)
        {
            if (optionClass != null)
            {
                this.UpdateHoldMonth(optionClass);
            }
        }
        /// <summary>
        /// Builds a new filtered collection and swaps it in, rather than editing the bound one.
        /// optionClass must not be null.
        /// </summary>
        public void UpdateHoldMonth(OROptionClass optionClass)
        {
            ObservableCollection<OROptionExpiration> holds = new ObservableCollection<OROptionExpiration>();
            foreach (var item in optionClass.OptionExpirations)
            {
                // An expiration with both totals at 0 is left out. For example, sell 0 and buy 2
                // keeps it, while 0 and 0 drops it.
                if (item.TotalSellHoldAmount > 0 || item.TotalBuyHoldAmount > 0)
                {
                    holds.Add(item);
                }
            }
            // As with the holding snapshots, the property is cleared before the new collection is
            // assigned.
            this.HoldRiskInfos = null;
            this.HoldRiskInfos = holds;
        }

        /// <summary>
        /// Order matters here. The base container is set first, then the collections are created,
        /// then snapshots are loaded, and only then are the update handlers attached.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // Empty collections are assigned before anything else so that the entrust handlers and
            // the getters never meet an unset collection.
            this.StockOptionHoldInfos = new ObservableCollection<OptionHoldItem>();
            this.StockHoldInfos = new ObservableCollection<StockHoldInfoQueryResponse>();
            this.FutuHoldInfos = new ObservableCollection<FutureHoldInfoQueryResponse>();
            // The snapshots load synchronously here. The handlers below are then detached and
            // attached again, so calling SetContainer again does not add a second subscription.
            this.QueryHolds();
            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnFutuEntrustUpdate -= OnFutuEntrustUpdateIn;
            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnStockEntrustUpdate -= OnStockEntrustUpdateIn;
            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnStockOptionEntrustUpdate -= OnStockOptionEntrustUpdateIn;
            ((OptionRiskManager)this.Container).OptionManager.OnOptionClassChange -= OptionManager_OnOptionClassChange;

            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnFutuEntrustUpdate += OnFutuEntrustUpdateIn;
            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnStockEntrustUpdate += OnStockEntrustUpdateIn;
            ((OptionRiskManager)this.Container).EntrustMonitorRegion.OnStockOptionEntrustUpdate += OnStockOptionEntrustUpdateIn;
            ((OptionRiskManager)this.Container).OptionManager.OnOptionClassChange += OptionManager_OnOptionClassChange;

             // The initial holding filter is built synchronously on the application dispatcher's
             // thread, from the class currently selected in OptionManager.
             Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                this.OptionManager_OnOptionClassChange(((OptionRiskManager)this.Container).OptionManager.SelOptionClass);
            }));

            // The futures info monitor is created only once. A later SetContainer does not rebuild
            // it, and its account is set only if a futures account already exists.
            if (FutureInfo == null)
            {
                this.FutureInfo = new FutureInfoMonitor();
                this.FutureInfo.SetContainer(container);
                if (((QCControl)container).GetAccount(OptionGroupAccountType.期货账户) != null)
                {
                    this.FutureInfo.SetAccount(((QCControl)container).GetAccount(OptionGroupAccountType.期货账户));
                }
            }
            // Same as above for the option monitor. Its account handler is then attached once to
            // ComponentHelper.AccountChanged, detached first to avoid duplicates.
            if (OptionInfo == null)
            {
                this.OptionInfo = new OptionInfoMonitor();
                this.OptionInfo.SetContainer(container);
                if (((QCControl)container).GetAccount(OptionGroupAccountType.期权账户) != null)
                {
                    this.OptionInfo.SetAccount(((QCControl)container).GetAccount(OptionGroupAccountType.期权账户));
                }
            }
            ((QCControl)container).ComponentHelper.AccountChanged -= ComponentHelper_AccountChanged;
            ((QCControl)container).ComponentHelper.AccountChanged += ComponentHelper_AccountChanged;
        }

        /// <summary>
        /// Passes a changed futures or option account to the matching info monitor, if that monitor
        /// exists. Other account types are ignored, and account must not be null.
        /// </summary>
        private Response ComponentHelper_AccountChanged(Account account)
        {
            if (account.AccountType == OptionGroupAccountType.期货账户)
            {
                this.FutureInfo?.SetAccount(account);
            }
            else if (account.AccountType == OptionGroupAccountType.期权账户)
            {
                this.OptionInfo?.SetAccount(account);
            }
            // Returns a new Response in every case, including when the account type is ignored.
            return new Response();
        }

        /// <summary>
        /// Created in the first SetContainer call and handed every later futures account change.
        /// </summary>
        public FutureInfoMonitor FutureInfo
        {
            get { return this.GetValue(() => FutureInfo); }
            set { this.SetValue(() => FutureInfo, value); }
        }

        /// <summary>
        /// Created in the first SetContainer call and handed every later option account change.
        /// </summary>
        public OptionInfoMonitor OptionInfo
        {
            get { return this.GetValue(() => OptionInfo); }
            set { this.SetValue(() => OptionInfo, value); }
        }
    }
}
