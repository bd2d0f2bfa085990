/*
 * Two regions follow the orders of the stock, futures and option accounts that the container, a
 * QCControl, supplies. On SetContainer each region subscribes to the data center's order pushes
 * for every account that is set. The hold monitor then queries all holdings and raises the Reflash
 * events with whole lists. On later pushes it re-queries the filled code and raises an Update
 * event per holding, but only when that order's filled amount grew. The order monitor keeps one
 * list per account type, replaces a pushed order by its number, and raises an update carrying the
 * filled amount, the change of pending amount and whether the order is new. Both monitors key
 * their per-order memory by a type letter plus the order number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAFEN.DataCenter;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Holdings of the three accounts (stock, futures, option) for the option manager: on SetContainer it queries
    /// them from the data center and raises the Reflash events; after an order fill it queries the filled code
    /// again and raises the Update event with that holding.
    /// </summary>
    public class OAHoldMonitor : Region, IUpdateResponse
    {
        /// <summary>
        /// Raised once per holding that the re-query of the filled code returns. Nothing is raised
        /// when that query gives null or an empty list.
        /// </summary>
        public event Action<StockHoldInfoQueryResponse> OnStockHoldUpdate;
        public event Action<FutureHoldInfoQueryResponse> OnFutuHoldUpdate;
        public event Action<OptionHoldItem> OnStockOptionHoldUpdate;
        /// <summary>
        /// Raised by the Query methods with the account's whole holding list. A null result is
        /// passed on as an empty list, so handlers never get null, but nothing is raised when the
        /// account is not set.
        /// </summary>
        public event Action<List<StockHoldInfoQueryResponse>> OnStockHoldReflash;
        public event Action<List<FutureHoldInfoQueryResponse>> OnFutuHoldReflash;
        public event Action<List<OptionHoldItem>> OnStockOptionHolReflash;

        /// <summary>
        /// Last filled amount seen per order, keyed by "S", "F" or "O" plus the order number. The
        /// prefix keeps equal order numbers of different account types apart.
        /// </summary>
        private readonly Dictionary<string, int> filled = new Dictionary<string, int>();

        /// <summary>
        /// Returns null when the container is not a QCControl or GetAccount gives null; every
        /// caller then skips that account.
        /// </summary>
        private Account Account(OptionGroupAccountType type)
        {
            return (Container as QCControl)?.GetAccount(type);
        }

        /// <summary>
        /// The base call must come first so Account can read the new Container. Holdings are
        /// queried right after subscribing, so handlers attached after this call miss the starting
        /// lists.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            foreach (var account in new[] { Account(OptionGroupAccountType.Stock), Account(OptionGroupAccountType.Futures), Account(OptionGroupAccountType.Option) })
            {
                if (account != null)
                    SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.SuperHigh);
            }
            QueryHolds();
        }

        /// <summary>Queries all holdings and raises the three Reflash events (an account that is not set is skipped).</summary>
        public void QueryHolds()
        {
            QueryStockHolds();
            QueryFutuHolds();
            QueryOptionHolds();
        }

        public void QueryStockHolds()
        {
            var stock = Account(OptionGroupAccountType.Stock);
            if (stock != null)
                OnStockHoldReflash?.Invoke(SELLAFENContext.EntrustData.GetStockHoldInfos(stock) ?? new List<StockHoldInfoQueryResponse>());
        }

        public void QueryFutuHolds()
        {
            var futu = Account(OptionGroupAccountType.Futures);
            if (futu != null)
                OnFutuHoldReflash?.Invoke(SELLAFENContext.EntrustData.GetFutuHoldInfos(futu) ?? new List<FutureHoldInfoQueryResponse>());
        }

        public void QueryOptionHolds()
        {
            var option = Account(OptionGroupAccountType.Option);
            if (option != null)
                OnStockOptionHolReflash?.Invoke(SELLAFENContext.EntrustData.GetOptionHoldInfos(option) ?? new List<OptionHoldItem>());
        }

        /// <summary>True when the order's filled amount grew since its last push.</summary>
        private bool NewFill(string key, int businessAmount)
        {
            // A missing key leaves before at 0. For example, pushes with filled amounts 0, 100,
            // 100, 300 give false, true, false, true.
            filled.TryGetValue(key, out int before);
            // The amount is stored even when it did not grow, so a lower value pushed later
            // becomes the new baseline.
            filled[key] = businessAmount;
            return businessAmount > before;
        }

        public void UpdateResponse(QueryResponse response)
        {
            // Only the three order types are handled; any other response is ignored.
            if (response is StockEntrustQueryResponse stockEntrust)
            {
                var account = Account(OptionGroupAccountType.Stock);
                // The account check comes first, so NewFill records nothing for an account that is
                // not set. Only the order's own code is re-queried, not the whole account.
                if (account == null || !NewFill("S" + stockEntrust.EntrustNo, stockEntrust.BusinessAmount))
                    return;
                var codes = new HashSet<string> { stockEntrust.StockCode };
                SELLAFENContext.EntrustData.GetStockHoldInfos(account, codes)?.ForEach(h => OnStockHoldUpdate?.Invoke(h));
            }
            else if (response is FutureEntrustQueryResponse futuEntrust)
            {
                var account = Account(OptionGroupAccountType.Futures);
                if (account == null || !NewFill("F" + futuEntrust.EntrustNo, futuEntrust.BusinessAmount))
                    return;
                var codes = new HashSet<string> { futuEntrust.ContractCode };
                SELLAFENContext.EntrustData.GetFutuHoldInfos(account, codes)?.ForEach(h => OnFutuHoldUpdate?.Invoke(h));
            }
            else if (response is OptionEntrustItem optionEntrust)
            {
                var account = Account(OptionGroupAccountType.Option);
                if (account == null || !NewFill("O" + optionEntrust.EntrustNo, optionEntrust.BusinessAmount))
                    return;
                var codes = new HashSet<string> { optionEntrust.OptionCode };
                SELLAFENContext.EntrustData.GetOptionHoldInfos(account, codes)?.ForEach(h => OnStockOptionHoldUpdate?.Invoke(h));
            }
        }
    }

    /// <summary>
    /// Orders of the three accounts for the option manager: each pushed order is passed on with its filled amount,
    /// the change of its pending (unfilled) amount since its last push, and whether it is new (NoChange) or an update
    /// (AttributeChange).
    /// </summary>
    public class OAEntrustMonitor : Region, IUpdateResponse
    {
        /// <summary>
        /// Arguments are the order, its filled amount, the change of its pending amount since the
        /// last push, and NoChange on an order's first push or AttributeChange after that.
        /// </summary>
        public event Action<StockEntrustQueryResponse, int, int, OptionGroupChangeType> OnStockEntrustUpdate;
        public event Action<FutureEntrustQueryResponse, int, int, OptionGroupChangeType> OnFutuEntrustUpdate;
        public event Action<OptionEntrustItem, int, int, OptionGroupChangeType> OnStockOptionEntrustUpdate;

        /// <summary>
        /// Last pending amount seen per order, keyed the same way as the hold monitor's fills.
        /// </summary>
        private readonly Dictionary<string, int> hang = new Dictionary<string, int>();

        /// <summary>The orders of the day, newest pushes included (the query replaces the list).</summary>
        public List<StockEntrustQueryResponse> StockEntrustInfos { get; private set; } = new List<StockEntrustQueryResponse>();
        public List<FutureEntrustQueryResponse> FutuEntrustInfos { get; private set; } = new List<FutureEntrustQueryResponse>();
        public List<OptionEntrustItem> StockOptionEntrustInfos { get; private set; } = new List<OptionEntrustItem>();

        private Account Account(OptionGroupAccountType type)
        {
            return (Container as QCControl)?.GetAccount(type);
        }

        /// <summary>
        /// Subscribes like the hold monitor but queries no orders. The lists stay empty until
        /// QueryEntrusts runs or pushes arrive.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            foreach (var type in new[] { OptionGroupAccountType.Stock, OptionGroupAccountType.Futures, OptionGroupAccountType.Option })
            {
                var account = Account(type);
                if (account != null)
                    SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.SuperHigh);
            }
        }

        public void QueryEntrusts()
        {
            QueryStockEntrusts();
            QueryFutuEntrusts();
            QueryOptionEntrusts();
        }

        /// <summary>
        /// Swaps in a new list, empty on a null result. A list reference taken earlier by a caller
        /// no longer receives pushed orders.
        /// </summary>
        public void QueryStockEntrusts()
        {
            var account = Account(OptionGroupAccountType.Stock);
            if (account != null)
                StockEntrustInfos = SELLAFENContext.EntrustData.GetStockEntrustInfos(account) ?? new List<StockEntrustQueryResponse>();
        }

        public void QueryFutuEntrusts()
        {
            var account = Account(OptionGroupAccountType.Futures);
            if (account != null)
                FutuEntrustInfos = SELLAFENContext.EntrustData.GetFutuEntrusts(account) ?? new List<FutureEntrustQueryResponse>();
        }

        public void QueryOptionEntrusts()
        {
            var account = Account(OptionGroupAccountType.Option);
            if (account != null)
                StockOptionEntrustInfos = SELLAFENContext.EntrustData.GetOptionEntrusts(account) ?? new List<OptionEntrustItem>();
        }

        /// <summary>Puts the pushed order in the list in place of the one with the same number.</summary>
        private static void Keep<T>(List<T> list, T entrust, Func<T, bool> sameNumber)
        {
            // The list object itself is the lock, so Keep calls on the same list run one at a
            // time.
            lock (list)
            {
                int index = list.FindIndex(e => sameNumber(e));
                // An unseen order number goes to the front, so orders added by push sit newest
                // first. A known number is replaced at its current position.
                if (index < 0)
                    list.Insert(0, entrust);
                else
                    list[index] = entrust;
            }
        }

        /// <summary>Change of the order's pending amount since its last push (a new order: all of it).</summary>
        private int HangDiff(string key, int hangAmount, out OptionGroupChangeType changeType)
        {
            // Worked example: a new order pending 500 gives 500 and NoChange. After 300 are filled
            // it is pending 200, giving -300 and AttributeChange. A cancel to 0 then gives -200.
            bool known = hang.TryGetValue(key, out int before);
            hang[key] = hangAmount;
            changeType = known ? OptionGroupChangeType.AttributeChange : OptionGroupChangeType.NoChange;
            return hangAmount - before;
        }

        /// <summary>
        /// In each branch the pending change is worked out and the list updated before the event is
        /// raised. Handlers therefore see the list already holding the pushed order.
        /// </summary>
        public void UpdateResponse(QueryResponse response)
        {
            OptionGroupChangeType changeType;
            if (response is StockEntrustQueryResponse stock)
            {
                int diff = HangDiff("S" + stock.EntrustNo, stock.GetHangAmount(), out changeType);
                Keep(StockEntrustInfos, stock, e => e.EntrustNo == stock.EntrustNo);
                OnStockEntrustUpdate?.Invoke(stock, stock.BusinessAmount, diff, changeType);
            }
            else if (response is FutureEntrustQueryResponse futu)
            {
                int diff = HangDiff("F" + futu.EntrustNo, futu.GetHangAmount(), out changeType);
                Keep(FutuEntrustInfos, futu, e => e.EntrustNo == futu.EntrustNo);
                OnFutuEntrustUpdate?.Invoke(futu, futu.BusinessAmount, diff, changeType);
            }
            else if (response is OptionEntrustItem option)
            {
                int diff = HangDiff("O" + option.EntrustNo, option.GetHangAmount(), out changeType);
                Keep(StockOptionEntrustInfos, option, e => e.EntrustNo == option.EntrustNo);
                OnStockOptionEntrustUpdate?.Invoke(option, option.BusinessAmount, diff, changeType);
            }
        }
    }
}
