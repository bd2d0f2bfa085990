/*
 * Builds the option holdings grid for a combination risk view and turns ticked rows into legs of
 * the current portfolio. Choosing a market narrows the underlying products. Choosing a product
 * runs ChangeOptionClass, which queries the account's stock-option or futures holdings and merges
 * in legs already saved in portfolios. It then groups them into one row per strike and expiry with
 * call and put sides, caches the rows per underlying in _DictHoldList, and publishes them sorted
 * in OptionHoldItems. Every assignment to OptionHoldItems wires each row's CheckAction back here,
 * so ticking a box adds or removes a leg in both the current portfolio and AllSelectOptionLists.
 * SetSettting must run before SetContainer, which dereferences the portfolio settings and
 * refreshes saved leg positions from live holdings.
 */
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace SELLAFEN.MultipleCombRiskManager
{
    using SELLAFEN.DataCenter;
    using HSUCF.Log;
    using HSUCF.WPF.Core;
    using Newtonsoft.Json;
    using IUV.Component.Quote;

    /// <summary>
    /// 组合风险管理期权持仓明细
    /// </summary>
    public class MCombOptionHoldDetail : Region
    {
        /// <summary>
        /// Read only by OptionClassSelected. When false, picking an underlying still writes it to
        /// the current portfolio but skips the holdings requery in ChangeOptionClass.
        /// </summary>
        public bool NeedChanging = true;

        /// <summary>
        /// Typed view of the base container, assigned in SetContainer. The account lookups and code
        /// tables used by the searches all go through it, so ChangeOptionClass returns early while
        /// it is null.
        /// </summary>
        [JsonIgnore]
        private MultipleCombRiskManager Container;

        /// <summary>
        /// Portfolio settings supplied by SetSettting. They hold the current Portfolio, whose
        /// Details receive ticked legs, the list of all portfolios, and AllSelectOptionLists.
        /// </summary>
        [JsonIgnore]
        private MCombPortfolioSetting _Portfolios;

        /// <summary>
        /// 每个品种的持仓列表缓存
        /// </summary>
        private Dictionary<string, List<MCombOptionHoldItem>> _DictHoldList;

        //标的品种类集合
        [JsonIgnore]
        public ObservableCollection<MarketTranslate> OptionMarkets { get => GetValue(() => OptionMarkets); set => SetValue(() => OptionMarkets, value); }

        /// <summary>
        /// Selected market type. The constructor sets it to the first entry of OptionMarkets, and
        /// ChangeOptionClass uses its Value to choose between the stock and futures search.
        /// </summary>
        public MarketTranslate OptionMarket { get => GetValue(() => OptionMarket); set => SetValue(() => OptionMarket, value); }

        /// <summary>
        /// Full product list copied from the container in SetContainer. UnderlyingProducts is
        /// rebuilt from it by filtering on the current market.
        /// </summary>
        [JsonIgnore]
        public List<MCombUnderlyingProduct> AllUnderlyingProducts { get => GetValue(() => AllUnderlyingProducts); set => SetValue(() => AllUnderlyingProducts, value); }

        [JsonIgnore]
        ///根据行情类别得到的期权标的物品种
        public List<MCombUnderlyingProduct> UnderlyingProducts { get => GetValue(() => UnderlyingProducts); set => SetValue(() => UnderlyingProducts, value); }

        /// <summary>
        /// 期权标的物合约
        /// </summary>
        public string UnderlyingProductCode { get => GetValue(() => UnderlyingProductCode); set => SetValue(() => UnderlyingProductCode, value); }

        /// <summary>
        /// 期权市场代码
        /// </summary>
        public string IUVOptionMarketCode { get => GetValue(() => IUVOptionMarketCode); set => SetValue(() => IUVOptionMarketCode, value); }

        /// <summary>
        /// 期权标的物
        /// </summary>
        public MCombUnderlyingProduct UnderlyingProduct { get => GetValue(() => UnderlyingProduct); set => SetValue(() => UnderlyingProduct, value); }

        /// <summary>
        /// 接口查询得到的所有持有列表
        /// </summary>
        public ObservableCollection<MCombOptionHoldItem> OptionHoldItems
        {
            get => GetValue(() => OptionHoldItems);
            set
            {
                SetValue(() => OptionHoldItems, value);
                // InitFinished runs on every assignment, including those made by the searches and
                // by Sorted, so each published collection has its rows wired. Changing the
                // collection in place with Add does not rewire anything.
                InitFinished();
            }
        }

        /// <summary>
        /// Row whose MarketCode, OptionUnderlyingType and IUVOptionMarketCode CheckAction copies
        /// into new legs. Each search selects the first row, and CheckAction does nothing while
        /// this is null.
        /// </summary>
        [JsonIgnore]
        public MCombOptionHoldItem SelOptionTCode { get => GetValue(() => SelOptionTCode); set => SetValue(() => SelOptionTCode, value); }

        /// <summary>
        /// 变换产品种类更新可选标的物
        /// </summary>
        [JsonIgnore]
        public ICommand MarketTypeSelectedCommand { get => new RelayCommand(MarketTypeSeleted); }

        /// <summary>
        /// Each read of these command properties creates a new RelayCommand around the private
        /// handler.
        /// </summary>
        [JsonIgnore]
        public ICommand OptionClassSelectedCommand { get => new RelayCommand(OptionClassSelected); }

        [JsonIgnore]
        public ICommand ClearCommand { get => new RelayCommand(Clear); }

        /// <summary>
        /// Unticks every box in the grid, writing only the flags that are set, then empties the
        /// current portfolio's leg list. The null-conditional chain skips the portfolio step when
        /// no settings or portfolio exist.
        /// </summary>
        private void Clear()
        {
            foreach (MCombOptionHoldItem item in OptionHoldItems)
            {
                if (item.CallBuyChecked)
                {
                    item.CallBuyChecked = false;
                }

                if (item.CallSellChecked)
                {
                    item.CallSellChecked = false;
                }

                if (item.PutBuyChecked)
                {
                    item.PutBuyChecked = false;
                }

                if (item.PutSellChecked)
                {
                    item.PutSellChecked = false;
                }
            }
            // Details are cleared directly as well, so the portfolio ends up empty whatever
            // unticking the rows does.
            _Portfolios?.Portfolio?.Details.Clear();
        }

        /// <summary>
        /// Seeds empty lists and a blank product so bindings see non-null values before
        /// SetContainer. OptionMarkets must hold at least one entry, because First() throws on an
        /// empty sequence.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MCombOptionHoldDetail()
        {
            this.NeedChanging = true;
            this._DictHoldList = new Dictionary<string, List<MCombOptionHoldItem>>();
            this.OptionMarkets = IUVMarketHelper.GetIuvMarketType();
            this.OptionMarket = this.OptionMarkets.First();
            this.UnderlyingProducts = new List<MCombUnderlyingProduct>();
            this.AllUnderlyingProducts = new List<MCombUnderlyingProduct>();
            // Goes through the setter, so InitFinished runs here over the still-empty collection
            // before any container exists.
            this.OptionHoldItems = new ObservableCollection<MCombOptionHoldItem>();
            this.UnderlyingProduct = new MCombUnderlyingProduct() { };
        }

        /// <summary>
        /// 显示品种变更
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeOptionClass()
        {
            // Any exception from the guards or the searches, including one caused by a null
            // _Portfolios, is caught and discarded by the catch below.
            try
            {
                // Needs a container, a selected product and a current portfolio. If any of them is
                // missing, the grid keeps its previous rows.
                if (this.Container == null)
                {
                    return;
                }
                if (this.UnderlyingProduct == null)
                {
                    return;
                }
                if (this._Portfolios.Portfolio == null)
                {
                    return;
                }
                // Switching to a different underlying empties the current portfolio's legs,
                // because they were picked from the previous underlying's rows. Example:
                // UnderlyingProductCode "A" with product "B" clears the legs, while "A" with "A"
                // leaves Details alone.
                if (this.UnderlyingProductCode != this.UnderlyingProduct.Underlying)
                {
                    this._Portfolios.Portfolio.Details.Clear();
                }
                // Rows are cleared before the search, so a search that returns early because there
                // is no stock account leaves an empty grid rather than the old underlying's rows.
                this.OptionHoldItems.Clear();
                this.UnderlyingProductCode = this.UnderlyingProduct.Underlying;
                // The Stock market goes to the stock-option search. Every other market type goes
                // to the futures search, which is followed here by one more sort.
                if (this.OptionMarket.Value == MarketType.Stock)
                {
                    this.StockOptionSearch();
                }
                else
                {
                    this.FutureOptionSearch();
                    this.Sorted();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 按选中的标的物查询期权持仓
        /// </summary>
        /// <param name="c"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DictHoldSearch(string c)
        {
            // Returns at once when the underlying already has cached rows. Within this class
            // entries are only ever added, so the first query for an underlying is reused on every
            // later selection of it.
            lock (this._DictHoldList)
            {
                if (this._DictHoldList.ContainsKey(c))
                {
                    return;
                }
            }
            // Without a stock-option account nothing is cached, so the next selection of this
            // underlying queries again.
            var account = this.Container.GetAccount(OptionGroupAccountType.StockOption);
            if (account == null)
            {
                return;
            }
            var temporyList = SELLAFENContext.EntrustData.GetOptionHoldInfos(account);
            var holdList = new List<MCombOptionHoldItem>();
            foreach (MCombPortfolio item1 in this._Portfolios.Portfolios)
            {//循环判断页面上的portfolio项，将没有包含在查询返回的项目中的持仓添加到查询持仓列表中
                // Only portfolios whose product matches c contribute. A portfolio with no product
                // yields null and never matches a non-null c.
                if (item1.UnderlyingProduct?.Underlying != c)
                {
                    continue;
                }
                foreach (var temp in item1.Details)
                {
                    // Saved legs record Buy or Sell while holds record Long or Short, so the leg
                    // direction is translated before matching by option code.
                    OptionHoldDirection direction = temp.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Long : OptionHoldDirection.Short;
                    if (temporyList.FirstOrDefault(e => e.OptionCode == temp.OptionCode && e.HoldType == direction) == null)
                    {
                        // A saved leg with no live hold is added as a synthetic hold that carries
                        // the saved Position. OptionName is left unset, so Convert gives its row
                        // no name.
                        temporyList.Add(new OptionHoldItem() { ContractCode = temp.OptionPutCallCode, HoldAmount = temp.Position, HoldType = direction, OptionCode = temp.OptionCode });
                    }
                }
            }
            foreach (OptionHoldItem item in temporyList)
            {
                // Holds whose option code is not in the container's StockOptionCodes are skipped
                // and produce no row.
                OptionCodeItem s1 = ((IEnumerable<OptionCodeItem>)this.Container.StockOptionCodes).Where(s0 => s0.OptionCode == item.OptionCode).FirstOrDefault();
                if (s1 == null)
                {
                    continue;
                }
                // The strike text doubles as a grouping key. A contract size of 10000 gives the
                // bare price, and any other size appends "(A)". Example: ExercisePrice 2.5 with
                // AmountPerHand 10000 gives "2.5"; with 10200 it gives "2.5(A)", so the two land
                // on separate rows.
                var exercisePrice = s1.AmountPerHand == 10000 ? s1.ExercisePrice.ToString() : s1.ExercisePrice + "(A)";
                // There is one row per strike text and expiry string, so a call and a put that
                // share both become the two sides of the same row.
                MCombOptionHoldItem info = ((IEnumerable<MCombOptionHoldItem>)holdList).Where(o => o.ExercisePrice == exercisePrice && o.ExpiryMonth == s1.EndDate.ToString()).FirstOrDefault();
                if (info == null)
                {
                    info = new MCombOptionHoldItem {
                        ExercisePrice = exercisePrice,
                        ExpiryMonth = s1.EndDate.ToString(),
                        MarketCode = this.OptionMarket.Value,
                        IUVOptionMarketCode = this.GetIUVOptionMarketCode(this.OptionMarket.Value), OptionUnderlyingType = this.UnderlyingProduct.Underlying,
                        Multiplier = s1.AmountPerHand
                    };
                    // Each new row gets the container right away; InitFinished sets it again when
                    // the rows are published.
                    info.SetContainer(this.Container);
                    holdList.Add(info);
                }
                // The first hold for a side creates that side's leg through Convert, and a later
                // hold for the same option, such as the opposite direction, reuses it. Long
                // amounts go to Position and short amounts to SellPosition, so 3 long and 2 short
                // of one call give that row Position 3 and SellPosition 2.
                if (s1.OptionType == OptionType.Call)
                {
                    if (info.CallCode == null || string.IsNullOrEmpty(info.CallCode.OptionCode))
                    {
                        info.CallCode = this.Convert(item);
                    }
                    if (item.HoldType == OptionHoldDirection.Long)
                    {
                        info.CallCode.Position = item.HoldAmount;
                    }
                    else
                    {
                        info.CallCode.SellPosition = item.HoldAmount;
                    }
                }
                else
                {
                    if (info.PutCode == null || string.IsNullOrEmpty(info.PutCode.OptionCode))
                    {
                        info.PutCode = this.Convert(item);
                    }
                    if (item.HoldType == OptionHoldDirection.Long)
                    {
                        info.PutCode.Position = item.HoldAmount;
                    }
                    else
                    {
                        info.PutCode.SellPosition = item.HoldAmount;
                    }
                }

                // Enables only the checkbox matching this hold's side and direction. IsCall is
                // overwritten by each hold merged into the row, so it reflects the last one
                // processed.
                if (item.HoldType == OptionHoldDirection.Long)
                {
                    if (s1.OptionType == OptionType.Call)
                    {
                        info.CallBuyEnabled = true;
                        info.IsCall = true;
                    }
                    else
                    {
                        info.PutBuyEnabled = true;
                        info.IsCall = false;
                    }
                }
                else
                {
                    if (s1.OptionType == OptionType.Call)
                    {
                        info.CallSellEnabled = true;
                        info.IsCall = true;
                    }
                    else
                    {
                        info.PutSellEnabled = true;
                        info.IsCall = false;
                    }
                }
            }
            // Rows are cached unsorted; the callers sort the published collection.
            this._DictHoldList.Add(c, holdList);
        }

        /// <summary>
        /// 股票期权持仓搜索
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StockOptionSearch()
        {
            // Builds the cache entry for the selected underlying if it is absent. When that query
            // found no account the entry is still missing, but the same account check below
            // returns before the dictionary is indexed.
            if (!this._DictHoldList.ContainsKey(this.UnderlyingProduct.Underlying))
            {
                this.DictHoldSearch(this.UnderlyingProduct.Underlying);
            }
            var account = this.Container.GetAccount(OptionGroupAccountType.StockOption);
            if (account == null)
            {
                return;
            }
            // The new collection holds the cached row objects themselves, not copies, so checkbox
            // state and positions set on them carry over when this underlying is selected again.
            ObservableCollection<MCombOptionHoldItem> itemsource = new ObservableCollection<MCombOptionHoldItem>(this._DictHoldList[this.UnderlyingProduct.Underlying]);
            //判断是否已经被添加过请求中获取的项目并删除
            OptionHoldItems = this._Portfolios.CheckRepeatItems(itemsource);
            //按期权合约按履约价格和月份排序
            this.Sorted();
            //设置正在显示的号码
            if (OptionHoldItems.Count > 0)
            {
                // An empty result leaves the previous SelOptionTCode in place, because nothing
                // here clears it.
                this.SelOptionTCode = this.OptionHoldItems.First();
            }
        }

        /// <summary>
        /// 按选中的标的物查询期权持仓
        /// </summary>
        /// <param name="c"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FutureHoldSearch(string c)
        {
            // Returns when rows for c are already cached, just as on the stock path.
            lock (this._DictHoldList)
            {
                if (this._DictHoldList.ContainsKey(c))
                {
                    return;
                }
            }
            List<MCombOptionHoldItem> holdList = new List<MCombOptionHoldItem>();
            // Live futures holdings for the account. They include plain futures, which are
            // filtered out below.
            List<FutureHoldInfoQueryResponse> temporyList = SELLAFENContext.EntrustData.GetFutuHoldInfos(Container.GetAccount(OptionGroupAccountType.Future));
            foreach (MCombPortfolio item1 in _Portfolios.Portfolios)
            {//循环判断页面上的portfolio项，将没有包含在查询返回的项目中的持仓添加到查询持仓列表中
                if (item1.UnderlyingProduct?.Underlying != c)
                {
                    continue;
                }
                foreach (var temp in item1.Details)
                {
                    // Saved legs and futures holds both use EntrustBS, so matching is by contract
                    // code and direction with no translation. Unmatched legs become synthetic
                    // holds carrying the saved Position.
                    var t = temporyList.FirstOrDefault(e => e.ContractCode == temp.OptionCode && e.EntrustBS == temp.EntrustBS);
                    if (t == null)
                    {
                        temporyList.Add(new FutureHoldInfoQueryResponse() { ContractCode = temp.OptionCode, EntrustBS = temp.EntrustBS, HoldAmount = temp.Position });
                    }
                }
            }
            foreach (FutureHoldInfoQueryResponse item in temporyList)
            {
                // Holds with no entry in ContractCodes are dropped, as are contracts whose
                // ProductClass is Future, which leaves only options.
                ContractCodeQueryResponse s1 = this.Container.ContractCodes.Where(s0 => s0.ContractCode == item.ContractCode).FirstOrDefault();
                if (s1 != null)
                {
                    if (s1.ProductClass == ProductClassType.Future)
                    {
                        continue;
                    }
                    // UnderlyingTypeDict maps a product key to the underlying contract codes it
                    // covers. A hold is kept only when the first key whose codes include the
                    // option's underlying equals the selected product. No match yields a default
                    // pair with a null key, which drops the hold for any non-null selection.
                    if (this.Container.UnderlyingTypeDict.Where(q => q.Value.Contains(s1.UnderlyingContractCode)).FirstOrDefault().Key != this.UnderlyingProduct.Underlying)
                    {
                        continue;
                    }
                    // Rows are keyed by the StrikePrice text and ExpireDate, with no contract-size
                    // suffix, unlike the stock path.
                    MCombOptionHoldItem info = ((IEnumerable<MCombOptionHoldItem>)holdList).Where(o => o.ExercisePrice == s1.StrikePrice.ToString() && o.ExpiryMonth == s1.ExpireDate).FirstOrDefault();
                    if (info == null)
                    {
                        info = new MCombOptionHoldItem {
                            ExercisePrice = s1.StrikePrice.ToString(),
                            ExpiryMonth = s1.ExpireDate,
                            MarketCode = this.OptionMarket.Value, IUVOptionMarketCode = this.GetIUVOptionMarketCode(this.OptionMarket.Value),
                            OptionUnderlyingType = this.UnderlyingProduct.Underlying, Multiplier = s1.Multiplier
                        };
                        info.SetContainer(this.Container);
                        holdList.Add(info);
                    }
                    // Buy holds fill Position and sell holds fill SellPosition on the call or put
                    // side, which the two-argument Convert creates on first use.
                    if (s1.OptionsType == OptionType.Call)
                    {
                        if (info.CallCode == null || string.IsNullOrEmpty(info.CallCode.OptionCode))
                        {
                            info.CallCode = this.Convert(item, s1);
                        }
                        if (item.EntrustBS == EntrustBS.Buy)
                        {
                            info.CallCode.Position = item.HoldAmount;
                        }
                        else
                        {
                            info.CallCode.SellPosition = item.HoldAmount;
                        }
                    }
                    else
                    {
                        if (info.PutCode == null || string.IsNullOrEmpty(info.PutCode.OptionCode))
                        {
                            info.PutCode = this.Convert(item, s1);
                        }
                        if (item.EntrustBS == EntrustBS.Buy)
                        {
                            info.PutCode.Position = item.HoldAmount;
                        }
                        else
                        {
                            info.PutCode.SellPosition = item.HoldAmount;
                        }
                    }

                    // The enable flags and IsCall follow the same rules as on the stock path,
                    // keyed on EntrustBS instead of hold direction.
                    if (item.EntrustBS == EntrustBS.Buy)
                    {
                        if (s1.OptionsType == OptionType.Call)
                        {
                            info.CallBuyEnabled = true;
                            info.IsCall = true;
                        }
                        else
                        {
                            info.PutBuyEnabled = true;
                            info.IsCall = false;
                        }
                    }
                    else
                    {
                        if (s1.OptionsType == OptionType.Call)
                        {
                            info.CallSellEnabled = true;
                            info.IsCall = true;
                        }
                        else
                        {
                            info.PutSellEnabled = true;
                            info.IsCall = false;
                        }
                    }
                }
            }
            // Unlike the stock path, the cached list is sorted here using the rows' own
            // comparison.
            holdList.Sort();
            this._DictHoldList.Add(c, holdList);
        }

        /// <summary>
        /// 期货期权搜索
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FutureOptionSearch()
        {
            // FutureHoldSearch adds an entry for the underlying unless it throws, so the indexer
            // below finds the rows.
            if (!this._DictHoldList.ContainsKey(this.UnderlyingProduct.Underlying))
            {
                this.FutureHoldSearch(this.UnderlyingProduct.Underlying);
            }
            // As on the stock path, the collection wraps the cached row objects, so state set on
            // them persists across selections.
            ObservableCollection<MCombOptionHoldItem> itemsource = new ObservableCollection<MCombOptionHoldItem>(_DictHoldList[this.UnderlyingProduct.Underlying]);
            //判断是否已经被添加过请求中获取的项目并删除
            OptionHoldItems =  _Portfolios.CheckRepeatItems(itemsource);
            //按期权合约按履约价格和月份排序
            this.Sorted();
            //设置正在显示的号码
            if (OptionHoldItems.Count > 0)
            {
                this.SelOptionTCode = OptionHoldItems.First();
            }
        }

        /// <summary>
        /// 将请求获取的持仓持仓列表项目转换为页面识别的期权持仓列表
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private McomTCodeItem Convert(OptionHoldItem c)
        {
            // Copies only the identity fields; the caller fills in positions according to the hold
            // direction.
            return new McomTCodeItem()
            {
                OptionCode = c.OptionCode,
                OptionPutCallCode = c.ContractCode,
                OptionName = c.OptionName
            };
        }

        /// <summary>
        /// 将请求获取的持仓持仓列表项目转换为页面识别的期权持仓列表
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private McomTCodeItem Convert(FutureHoldInfoQueryResponse c, ContractCodeQueryResponse d)
        {
            // A futures hold has a single contract code, which fills both code fields. The display
            // name comes from the contract table entry d.
            return new McomTCodeItem()
            {
                OptionCode = c.ContractCode,
                OptionPutCallCode = c.ContractCode,
                OptionName = d.ContractCodeName
            };
        }

        /// <summary>
        /// 初始品种列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitOptionClass()
        {
            // Filters the products to the current market and selects the first one.
            // UnderlyingProductCode is set to match, so a later ChangeOptionClass for the same
            // product does not clear the portfolio. This relies on at least one product existing
            // for the market, because UnderlyingProduct is dereferenced right after.
            if (OptionMarket != null)
            {
                this.UnderlyingProducts = AllUnderlyingProducts.Where(c => c.MarketType == OptionMarket.Value).ToList();
                this.UnderlyingProduct = this.AllUnderlyingProducts.Where(c => c.MarketType == OptionMarket.Value).FirstOrDefault();
                UnderlyingProductCode = UnderlyingProduct.Underlying;
            }
        }

        /// <summary>
        /// 从可选期权中查询当前保存的组合中是否还存在该期权组合
        /// </summary>
        /// <param name="temporyList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetStockOptionItem(OptionHoldItem temporyList)
        {
            // The result depends only on the first portfolio that is not the current one: true
            // when it has a leg with this option code and the hold's direction as Buy or Sell,
            // otherwise false. The outer loop only decides whether that check runs, so an empty
            // AllSelectOptionLists, or no portfolio besides the current one, gives false.
            foreach (MCombHoldSelectItem item in this._Portfolios.AllSelectOptionLists)
            {
                var entrustBS = temporyList.HoldType == OptionHoldDirection.Long ? EntrustBS.Buy : EntrustBS.Sell;
                foreach (var portfolio in _Portfolios.Portfolios)
                {
                    if (portfolio != _Portfolios.Portfolio)
                    {
                        MCombHoldSelectItem holdSelectItem = portfolio.Details.Where(t => t.OptionCode == temporyList.OptionCode && t.EntrustBS == entrustBS).FirstOrDefault();
                        if (holdSelectItem == null)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 从可选期权中查询当前保存的组合中是否还存在该期权组合
        /// </summary>
        /// <param name="temporyList"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetFuturetionItem(FutureHoldInfoQueryResponse temporyList)
        {
            // Returns true only when every portfolio, the current one included, has a leg with
            // this contract code and direction. An empty portfolio list gives true.
            var entrustBS = temporyList.EntrustBS;
            foreach (MCombPortfolio item in this._Portfolios.Portfolios)
            {
                MCombHoldSelectItem holdSelectItem = item.Details.Where(d => d.OptionCode == temporyList.ContractCode && d.EntrustBS == entrustBS).FirstOrDefault();
                if (holdSelectItem == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 按期权合约查询期权持仓
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<MCombHoldSelectItem> SearchOptionHold()
        {
            // Refreshes the Position of every saved leg from live holdings and returns the legs
            // that still have a matching hold. SetContainer stores the result as
            // AllSelectOptionLists.
            var holds = new List<MCombHoldSelectItem>();
            var fAccount = this.Container.GetAccount(OptionGroupAccountType.Future);
            var sAccount = this.Container.GetAccount(OptionGroupAccountType.StockOption);
            // When an account is missing, every leg in portfolios of that kind has its Position
            // set to 0 and is left out of the result.
            var futureable = fAccount == null ? false : true;
            var stockable = sAccount == null ? false : true;
            try
            {
                foreach (MCombPortfolio p in this._Portfolios.Portfolios)
                {//设置请求的持仓列表
                    if (p.OptionMarket.Value == MarketType.Stock)
                    {
                        if (!stockable)
                        {
                            foreach (var temp in p.Details)
                            {
                                temp.Position = 0;
                            }
                            continue;
                        }
                        // Holdings are queried again for each portfolio of this kind.
                        var temporyList = SELLAFENContext.EntrustData.GetOptionHoldInfos(this.Container.GetAccount(OptionGroupAccountType.StockOption));
                        foreach (MCombHoldSelectItem temp in p.Details)
                        {
                            // Stock holds are matched to saved legs by option code and direction,
                            // and the first hold found supplies the quantity.
                            var t = temporyList.FirstOrDefault(h => h.OptionCode == temp.OptionCode && h.HoldType == (temp.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Long : OptionHoldDirection.Short));
                            // A leg with no matching hold keeps its old Position and is left out
                            // of the result.
                            if (t != null)
                            {
                                temp.Position = t.HoldAmount;
                                holds.Add(temp);
                            }
                        }
                    }
                    else
                    {//期货期权
                        if (!futureable)
                        {
                            foreach (var temp in p.Details)
                            {
                                temp.Position = 0;
                            }
                            continue;
                        }
                        else
                        {
                            var temporyList = SELLAFENContext.EntrustData.GetFutuHoldInfos(Container.GetAccount(OptionGroupAccountType.Future));
                            foreach (MCombHoldSelectItem temp in p.Details)
                            {
                                if (futureable)
                                {
                                    // Futures holds are likewise matched by contract code and direction.
                                    var t = temporyList.FirstOrDefault(h => h.ContractCode == temp.OptionCode && h.EntrustBS == temp.EntrustBS);
                                    if (t != null)
                                    {
                                        temp.Position = t.HoldAmount;
                                        holds.Add(temp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // On any failure the error is logged and an empty list is returned instead of a
                // partial one. Position values written before the failure stay changed.
                Container.LogRegion.AddLog("查询期权持仓错误", HSLogLevel.Exception);
                holds = new List<MCombHoldSelectItem>();
            }
            return holds;
        }

        /// <summary>
        /// Maps the trading market type to the quote-side market code stored on rows and legs. Any
        /// unlisted type falls back to SSE, the same code used for Stock.
        /// </summary>
        private string GetIUVOptionMarketCode(string hsMarketType)
        {
            switch (hsMarketType)
            {//市场代码
                case MarketType.Stock:
                    {//股票期权，上交所
                        return IUVMarketCode.SSE;
                    }
                case MarketType.CffEx:
                    {//金融期权，中金所
                        return IUVMarketCode.CFFEX;
                    }
                case MarketType.Czce:
                    {//商品期权，郑商所
                        return IUVMarketCode.CZCE;
                    }
                case MarketType.Dce:
                    {//商品期权，大商所
                        return IUVMarketCode.DCE;
                    }
                default:
                    return IUVMarketCode.SSE;
            }
        }

        /// <summary>
        /// Order matters here. The base call sets the container first. The product list must be
        /// copied before InitOptionClass filters it. _Portfolios must already be set by
        /// SetSettting, because its AllSelectOptionLists is assigned without a null check at the
        /// end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.Container = ((MultipleCombRiskManager)base.Container);
            this.AllUnderlyingProducts = this.Container.AllUnderlyingProducts;
            this.InitOptionClass();
            // AllSelectOptionLists becomes the legs confirmed by live holdings. CheckAction later
            // adds legs to it and removes them alongside the current portfolio.
            this._Portfolios.AllSelectOptionLists = SearchOptionHold();
        }

        /// <summary>
        /// 设置组合配置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSettting(MCombPortfolioSetting set)
        {
            // Only stores the reference; nothing is refreshed until SetContainer or a product
            // selection runs.
            this._Portfolios = set;
        }

        /// <summary>
        /// 勾选或取消勾选期权持仓时更新当前组合明细
        /// </summary>
        /// <param name="c"></param>
        /// <param name="isCheck"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool CheckAction(MCombOptionHoldItem c, bool isCheck, EntrustBS entrustBS, bool isCall)
        {
            // Invoked through each row's CheckAction delegate. Returns false when no row is
            // selected or on any exception, and true otherwise, even when an untick finds nothing
            // to remove.
            try
            {
                var code = SelOptionTCode;
                if (code == null)
                {
                    return false;
                }
                // Picks the call or put side of the clicked row. If the row has no leg for that
                // side, code1 is null, the access below throws into the catch, and the method
                // returns false.
                var code1 = isCall ? c.CallCode : c.PutCode;
                if (isCheck)
                {
                    MCombHoldSelectItem item1 = new MCombHoldSelectItem();
                    item1.OptionCode = code1.OptionCode;
                    // The leg takes the long amount for Buy and the short amount for Sell: with
                    // Position 3 and SellPosition 2, Buy gives 3 and Sell gives 2. The market
                    // fields come from the selected row SelOptionTCode, not from c.
                    item1.Position = entrustBS == EntrustBS.Buy ? code1.Position : code1.SellPosition;
                    item1.OptionPutCallCode = code1.OptionPutCallCode;
                    item1.EntrustBS = entrustBS;
                    item1.MarketCode = code.MarketCode;
                    item1.OptionUnderlyingType = code.OptionUnderlyingType;
                    item1.IUVOptionMarketCode = code.IUVOptionMarketCode;
                    item1.Multiplier = c.GetMultiplier(item1, code);
                    item1.IsCall = isCall;
                    item1.Name = code1.OptionName;
                    // The same object goes into both the current portfolio and
                    // AllSelectOptionLists, so the reference-based Remove below takes it out of
                    // both.
                    this._Portfolios.Portfolio.Details.Add(item1);
                    this._Portfolios.AllSelectOptionLists.Add(item1);
                }
                else
                {
                    // Unticking removes the first current-portfolio leg with this code and
                    // direction, and then removes that same instance from AllSelectOptionLists.
                    var detail = this._Portfolios.Portfolio.Details.Where(h => h.OptionCode == code1.OptionCode && h.EntrustBS == entrustBS).FirstOrDefault();
                    if (detail != null)
                    {
                        this._Portfolios.Portfolio.Details.Remove(detail);
                        this._Portfolios.AllSelectOptionLists.Remove(detail);
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                return false;
            }
        }

        /// <summary>
        /// 设置持仓项的容器及勾选回调
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitFinished()
        {
            // Gives each row the container and points its CheckAction delegate at this object's
            // CheckAction, so ticking a row updates the current portfolio.
            foreach (var item in OptionHoldItems)
            {
                item.SetContainer(this.Container);
                item.CheckAction = CheckAction;
            }
        }

        /// <summary>
        /// 按期权合约按履约价格和月份排序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Sorted()
        {
            // Sorts a copy using the rows' own comparison and assigns it as a new collection. That
            // replaces the bound instance and rewires every row through the setter.
            var orders = this.OptionHoldItems.ToList();
            orders.Sort();
            OptionHoldItems = new ObservableCollection<MCombOptionHoldItem>(orders);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarket(MCombPortfolio portfolio)
        {
            // Changes only the selected market; the product lists and rows are not refreshed here.
            OptionMarket = portfolio.OptionMarket;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void MarketTypeSeleted()
        {
            // With a current portfolio, the portfolio's market is set to the matching instance
            // from OptionMarkets and its product to the first product of that market, keeping it
            // in step with the view. Without a portfolio, only the view's product list and
            // selection change. Neither branch queries holdings again.
            if (this.OptionMarket != null && this._Portfolios.Portfolio != null)
            {
                this.UnderlyingProducts = AllUnderlyingProducts.Where(c => c.MarketType == OptionMarket?.Value).ToList();
                this.UnderlyingProduct = this.UnderlyingProducts.Where(c => c.MarketType == OptionMarket?.Value).FirstOrDefault();
                this._Portfolios.Portfolio.OptionMarket = this.OptionMarkets.Where(c => c.Value == OptionMarket?.Value).FirstOrDefault();
                this._Portfolios.Portfolio.UnderlyingProduct = this.UnderlyingProducts.Where(c => c.MarketType == this._Portfolios.Portfolio.OptionMarket?.Value).FirstOrDefault();
            }
            else if (this.OptionMarket != null)
            {
                this.UnderlyingProducts = AllUnderlyingProducts.Where(c => c.MarketType == OptionMarket?.Value).ToList();
                this.UnderlyingProduct = this.UnderlyingProducts.Where(c => c.MarketType == OptionMarket?.Value).FirstOrDefault();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OptionClassSelected()
        {
            try
            {
                // The chosen product is written to the current portfolio before any requery. A
                // missing portfolio or missing settings throws here, and the catch logs it.
                _Portfolios.Portfolio.UnderlyingProduct = UnderlyingProduct;
                if (NeedChanging)
                {
                    ChangeOptionClass();
                }
            }
            catch (Exception exp)
            {
                UcfContext.LogException(exp, null);
            }
        }
    }
}
