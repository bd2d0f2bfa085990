/*
 * Tracks combined option portfolios: top-level portfolio items each hold child items, and each
 * child holds option legs. The region subscribes market quotes for legs that have not expired and
 * registers option contracts with the shared calculation cache, whose option-publish results land
 * in SnapShotDict. Each publish queues UpdateSnapShot, which prices every matching leg and
 * computes its Greeks, sums the legs per child, then folds the children into each portfolio with
 * correlation- and notional-scaled weights before triggering hedging. SnapShotDict and every
 * update pass are guarded by _Lock. SetContainer must run before Init, because Init and the
 * aggregation read the container's regions and data.
 */
using DevExpress.Xpf.Core;
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.Core;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using IUV.Common.Models;
using IUV.Adapter.Quote;
using IUV.Core;
using IUV.Component.Quote;
using IUV.Component.Quote.Adapter;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Threading;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombPortfolioMonitorRegion : Region
    {
        #region 字段

        /// <summary>
        /// Queue that receives each update request under the MCOMBPORTFOLIOMONITOR_EVENT id, the
        /// same id the constructor registers.
        /// </summary>
        OEventQueue _EventQueue;
        private static int MCOMBPORTFOLIOMONITOR_EVENT = 1000;
        /// <summary>
        /// Held both while published results are written into SnapShotDict and for a whole
        /// UpdateSnapShot pass, so the dictionary is never changed while that pass enumerates its
        /// keys.
        /// </summary>
        private object _Lock;
        /// <summary>
        /// Public so code outside the region can also lock it; UpdateSnapShot takes it while
        /// writing leg values for each snapshot key.
        /// </summary>
        public object MonitorItemsLock;

        #endregion
        #region 构造方法及析构方法
        /// <summary>
        /// The calculation cache's QuotationsManager is static and created here only if still null.
        /// Removing the handler before adding it keeps at most one copy of this instance's handler
        /// on that shared manager.
        /// </summary>
        public MCombPortfolioMonitorRegion()
        {
            _Lock = new object();
            MonitorItemsLock = new object();
            _EventQueue = new OEventQueue();
            this.MonitorItems = new ObservableCollection<MonitorItemBase>();
            HuiZongMonitorItems = new ObservableCollection<MCombPortfolioMonitorItem>();
            TableValueDitc = new Dictionary<string, double>();
            UnderlyingTypeDict = new Dictionary<string, List<string>>();
            SnapShotDict = new Dictionary<string, CMOptionAggregationCalcResponse>();

            if (CMOptionBaseDataCache.QuotationsManager == null)
                CMOptionBaseDataCache.QuotationsManager = new CMQuotationManager();
            CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent -= QuotationsManager_OptionPublishEvent;
            CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent += QuotationsManager_OptionPublishEvent;
            _EventQueue.RegisterEventOnce(MCOMBPORTFOLIOMONITOR_EVENT);
        }
        #endregion

        #region 自改事件
        /// <summary>
        /// Stores every incoming result by option code, then queues one UpdateSnapShot; the queued
        /// callback sleeps one second after each update.
        /// </summary>
        private void QuotationsManager_OptionPublishEvent(object sender, CMOptionEventArgs args)
        {
            lock (_Lock)
            {
                foreach (var res in args.OptionCalcRes)
                {
                    try
                    {
                        // The indexer overwrites an existing entry, so only the latest result per
                        // code is kept; a null code throws, which unsubscribes that code for this
                        // region.
                        SnapShotDict[res.OptionCode] = res;
                    }
                    catch
                    {
                        CMOptionBaseDataCache.QuotationsManager.RemoveCMSubscribe(new List<string> { res.OptionCode }, this);
                    }
                }
                // The lambda only runs later from the queue; UpdateSnapShot takes _Lock again on
                // its own.
                _EventQueue.AddEvent(MCOMBPORTFOLIOMONITOR_EVENT, null, p =>
                {
                    UpdateSnapShot();
                    Thread.Sleep(1000);
                });
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// JsonIgnore keeps these members out of Newtonsoft.Json serialization, so Save does not
        /// persist them; HuiZongMonitorItems carries no such attribute.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<MonitorItemBase> MonitorItems
        {
            get { return GetValue(() => MonitorItems); }
            set { SetValue(() => MonitorItems, value); }
        }
        [JsonIgnore]
        public Dictionary<string, CMOptionAggregationCalcResponse> SnapShotDict
        {
            get { return GetValue(() => SnapShotDict); }
            set { SetValue(() => SnapShotDict, value); }
        }

        /// <summary>
        /// Top-level portfolio items; each one keeps its child items in its own
        /// HuiZongMonitorItems.
        /// </summary>
        public ObservableCollection<MCombPortfolioMonitorItem> HuiZongMonitorItems
        {
            get { return GetValue(() => HuiZongMonitorItems); }
            set { SetValue(() => HuiZongMonitorItems, value); }
        }
        /// <summary>
        /// Currently selected row, which may be either a child item or a portfolio item;
        /// SelectedChangedCommand reads it.
        /// </summary>
        [JsonIgnore]
        public MonitorItemBase MonitorItem
        {
            get { return GetValue(() => MonitorItem); }
            set { SetValue(() => MonitorItem, value); }
        }

        /// <summary>
        /// Correlation values keyed as "first:second" names; both GetCorrelationCoefficientNum and
        /// the InitResult handler replace the whole reference.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, double> TableValueDitc { get; set; }
        [JsonIgnore]
        public Dictionary<string, double> LastPriceDitc { get; set; }

        /// <summary>
        /// Maps a name to the list of subject codes it covers; while empty, it is filled from the
        /// container on first lookup.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, List<string>> UnderlyingTypeDict { get; set; }

        /// <summary>
        /// Every read builds a new command. The command resolves the portfolio that either is the
        /// selection or contains it, then passes it to the hedge monitor and the chart; any
        /// exception, including a failed cast of Container, is swallowed.
        /// </summary>
        public ICommand SelectedChangedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    try
                    {
                        // Selecting a child returns its parent portfolio; selecting a portfolio
                        // returns that portfolio itself.
                        var item = HuiZongMonitorItems.FirstOrDefault(p => p.HuiZongMonitorItems.Contains(this.MonitorItem) || p == this.MonitorItem);
                        if (item != null)
                        {
                            ((MultipleCombRiskManager)Container).MCombHedgeMonitor.AutoHedgeMonitor.SelectHedgingGroup = item;
                            ((MultipleCombRiskManager)Container).MultipleChart.SetMonitorItem(item, this.MonitorItem);
                        }
                    }
                    catch
                    {

                    }
                });
            }
        }
        #endregion
        #region 公共方法

        #region 订阅部分
        /// <summary>
        /// Collects quote codes for the legs of every child, drops expired legs and refreshes each
        /// child. It then subscribes market quotes for all codes at once, but only if the snapshot
        /// check finds none unusable.
        /// </summary>
        public void Subscribe(MCombPortfolioMonitorItem monitor)
        {
            List<QuoteCode> quoteCodes = new List<QuoteCode>();
            // Today as a yyyyMMdd integer, so numeric order matches calendar order when compared
            // with ExpireDate.
            int now = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            foreach (McombMonitorItem item in monitor.HuiZongMonitorItems)
            {
                List<MComDetailMonitorItem> removeitem = new List<MComDetailMonitorItem>();
                foreach (MComDetailMonitorItem monitorItem in item.HoldDetails)
                {
                    // The comparison is strict, so a leg expiring today is still subscribed.
                    // Expired legs are only collected here and removed after the loop, so
                    // HoldDetails is not changed while it is enumerated.
                    if (now > monitorItem.Detail.ExpireDate)
                    { removeitem.Add(monitorItem); continue; }
                    // Codes are uppercased before being paired with the leg's market code.
                    quoteCodes.Add(new QuoteCode(monitorItem.Detail.OptionCode.ToUpper(), monitorItem.Detail.IUVOptionMarketCode));
                }
                foreach (MComDetailMonitorItem detailMonitorItem in removeitem)
                {
                    item.HoldDetails.Remove(detailMonitorItem);
                }
                item.UpdateDetials();
            }

            // Subscription is skipped if the snapshot count differs from the code count or any
            // snapshot looks empty. If GetSnapshot throws, the flag stays true and the
            // subscription still goes ahead.
            bool issubscribe = true;
            try
            {
                var list = ((IQuoteBase)IuvContext.QuoteAdapter).GetSnapshot(quoteCodes, null, null);
                if (list.Count != quoteCodes.Count)
                {
                    issubscribe = false;
                }
                else
                {
                    foreach (QuoteSnapshot ss in list)
                    {
                        // A snapshot whose previous close and last price are both below 1e-8 and
                        // whose MarketInfo is null counts as unsubscribable; one such snapshot
                        // rejects the whole batch.
                        if (ss.PreClose - 0 < (decimal)0.00000001 && ss.LastPrice < (decimal)0.00000001 && ss.MarketInfo == null)
                        {
                            (Container as QCControl)?.LogRegion.AddLog(string.Format("行权组合存在不可订阅行情码:{0}", monitor.Name), HSUCF.Log.HSLogLevel.INFO);
                            issubscribe = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                (Container as QCControl)?.LogRegion.AddLog("行权组合行情码订阅校验失败", HSUCF.Log.HSLogLevel.INFO);
            }

            if(issubscribe == true)
            ((IQuoteBase)IuvContext.QuoteAdapter).Subscribe(quoteCodes, this, SubscribeType.MARKET);
        }
        #endregion
        #region 连接算法控件
        /// <summary>
        /// Turns listed stock options and contract-code records into contract infos for the
        /// calculation cache, then subscribes their codes. Results for those codes come back
        /// through OptionPublishEvent into SnapShotDict. Stock options get fixed SSE market codes,
        /// a risk-free rate of 0.05, a 0.0001 tick and zero dividend.
        /// </summary>
        public void ConnetCommonAlgoControl(List<OptionCodeItem> OptionCodes, List<ContractCodeQueryResponse> ContractCodes)
        {
            List<CMOptionContractInfo> CMOptionContracts = new List<CMOptionContractInfo>();
            IList<string> optionCodes = new List<string>();
            if (OptionCodes != null)
            {
                for (int i = 0; i < OptionCodes.Count; i++)
                {
                    CMOptionContractInfo item = new CMOptionContractInfo()
                    {
                        Multiplier = OptionCodes[i].AmountPerHand,
                        OptionCode = OptionCodes[i].OptionCode,
                        StrikePrice = OptionCodes[i].ExercisePrice,
                        RiskFreeRate = 0.05,
                        Type = OptionCodes[i].OptionType == OptionType.CALL ? OptionType.Call : OptionType.Put,
                        Style = OptionCodes[i].OptionMode == OptionStyle.EUROPEAN ? OptionStyle.European : OptionStyle.American,
                        ImpliedDividend = 0,
                        UnderlyingCode = OptionCodes[i].StockCode,
                        PriceTick = 0.0001,
                        UnderlyingMarketCode = "SSE",
                        OptionMarketCode = "SSE",
                    };
                    // Trade days from today to expiry; a negative count leaves
                    // CalendarDaysRemaining unset. Otherwise the value becomes days + 1, so 0
                    // gives 1 and 3 gives 4.
                    int days = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), OptionCodes[i].EndDate);
                    if (days >= 0)
                    {
                        item.CalendarDaysRemaining = days <= 0 ? 1 : days + 1;
                    }
                    CMOptionContracts.Add(item);

                    optionCodes.Add(item.OptionCode);
                }
            }
            if (ContractCodes != null)
            {
                for (int i = 0; i < ContractCodes.Count; i++)
                {
                    // Records without an expiry date are skipped. A non-numeric date makes
                    // int.Parse throw, which ends the method before anything is registered.
                    if (!string.IsNullOrEmpty(ContractCodes[i].ExpireDate))
                    {
                        int temp = int.Parse(ContractCodes[i].ExpireDate);
                        // Market codes come from the first underlying product whose MarketType
                        // matches the record's exchange type; without a match the record is
                        // skipped.
                        var uly = ((MultipleCombRiskManager)Container).AllUnderlyingProducts.Where(p => p.MarketType == ContractCodes[i].ExchangeType).FirstOrDefault();
                        if (uly != null)
                        {
                            CMOptionContractInfo item = new CMOptionContractInfo()
                            {
                                Multiplier = ContractCodes[i].Multiplier,
                                OptionCode = ContractCodes[i].ContractCode,
                                StrikePrice = ContractCodes[i].StrikePrice,
                                RiskFreeRate = 0.05,
                                Type = ContractCodes[i].OptionsType == OptionType.CALL ? OptionType.Call : OptionType.Put,
                                Style = OptionStyle.American,
                                ImpliedDividend = 0,
                                UnderlyingCode = ContractCodes[i].UnderlyingContractCode,
                                PriceTick = ContractCodes[i].PriceTick,
                                UnderlyingMarketCode = uly.MainMarketCode,
                                OptionMarketCode = uly.IUVMarketCode,
                            };
                            int days = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), temp);
                            if (days >= 0)
                            {
                                item.CalendarDaysRemaining = days <= 0 ? 1 : days + 1;
                            }
                            CMOptionContracts.Add(item);

                            optionCodes.Add(item.OptionCode);
                        }
                    }
                }
            }
            // All contracts are registered before subscribing; if no QuotationsManager exists, the
            // subscription is silently skipped.
            CMOptionBaseDataCache.InitAddBaseData(CMOptionContracts, 0.05, true, SELLAFEN.CalculateModule.Common.Enum.ContractCodeType.NONSTANDARD);
            CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(optionCodes, this);
        }
        #endregion
        #region 更新部分
        /// <summary>
        /// Runs in two phases. First, for each snapshot key, it finds in every portfolio the first
        /// child with a detail of that code and prices that child's matching legs. Second, it sums
        /// the legs into each child, then aggregates and hedges each portfolio.
        /// </summary>
        public void UpdateSnapShot()
        {
            lock (_Lock)
            {
                foreach (var key in SnapShotDict.Keys)
                {
                    lock (MonitorItemsLock)
                    {
                        try
                        {
                            // Update the HedgingDetail of the tree node
                            foreach (MCombPortfolioMonitorItem item in HuiZongMonitorItems)
                            {
                                // Matches when any detail of the child carries the key; only the
                                // first such child per portfolio is updated for that key.
                                var monitor = item.HuiZongMonitorItems.Where(p => p.Details.Where(d => d.OptionCode == key).FirstOrDefault()?.OptionCode == key).FirstOrDefault();
                                if (monitor != null)
                                {
                                    // A child with no hold details gets them built from its
                                    // Details before pricing.
                                    if (monitor.HoldDetails == null || monitor.HoldDetails.Count == 0)
                                    {
                                        monitor.SetDetails(monitor.Details);
                                    }
                                    foreach (MComDetailMonitorItem monitorItem in monitor.HoldDetails)
                                    {
                                        // Without a quote snapshot, no leg of this child is priced
                                        // for this key, so its earlier values are kept.
                                        if (SnapShotDict[key].SnapShot == null)
                                            break;

                                        // Signed quantity: Position, negated unless HoldDirection
                                        // is BID, then times Multiplier for OTC or SSE markets.
                                        // For example, 10 ASK at multiplier 10000 gives -100000,
                                        // so a delta of 0.5 becomes -50000.
                                        double temp = (double)(monitorItem.Detail.Position * (monitorItem.HoldDirection == EntrustBS.BID ? 1 : -1));
                                        if (monitorItem.Detail.MarketCode.Contains("OTC") || monitorItem.Detail.MarketCode.Contains("SSE"))
                                        {
                                            temp = temp * monitorItem.Detail.Multiplier;
                                        }

                                        if (monitorItem.Code.Equals(key))
                                        {
                                            // Right value applies only to BID legs and obligation
                                            // value only to ASK legs. For example, last 0.2 × 10 ×
                                            // 10000 gives 20000 on the matching side and 0 on the
                                            // other.
                                            monitorItem.RightMarketValue = monitorItem.Detail.EntrustBS == EntrustBS.BID ? (double)SnapShotDict[key].SnapShot.LastPrice * monitorItem.Detail.Position * monitorItem.Detail.Multiplier : 0;
                                            monitorItem.ObligationsMarketValue = monitorItem.Detail.EntrustBS == EntrustBS.ASK ? (double)SnapShotDict[key].SnapShot.LastPrice * monitorItem.Detail.Position * monitorItem.Detail.Multiplier : 0;
                                            monitorItem.UnwindDeviation = monitorItem.RightMarketValue - monitorItem.ObligationsMarketValue;
                                            monitorItem.Delta = SnapShotDict[key].Delta * temp;
                                            monitorItem.Gamma = SnapShotDict[key].Gamma * temp;
                                            monitorItem.Theta = SnapShotDict[key].Theta * temp;
                                            monitorItem.Vega = SnapShotDict[key].Vega * temp;
                                            if (item.HedgingCode != null && item.HedgingCode.UnderlyingSnapshot != null)
                                            {
                                                // With underlying last price S, money gamma is gamma
                                                // × (S × 0.01)² × 0.5 × quantity. For example, gamma
                                                // 2 and S 3.0 give 0.0009 × quantity.
                                                monitorItem.MoneyDelta = SnapShotDict[key].Delta * (double)item.HedgingCode.UnderlyingSnapshot.LastPrice * 0.1 * temp;
                                                monitorItem.MoneyGamma = SnapShotDict[key].Gamma * Math.Pow((double)item.HedgingCode.UnderlyingSnapshot.LastPrice * 0.01, 2) * 0.5 * temp;
                                            }
                                            else
                                            {
                                                // The two calls that follow overwrite TheoryHedge
                                                // and BareHeadPositions, so in this case only
                                                // UnwindDeviation stays null.
                                                monitorItem.TheoryHedge = null;
                                                monitorItem.BareHeadPositions = null;
                                                monitorItem.UnwindDeviation = null;
                                            }
                                            monitorItem.TheoryHedge = item.HandlerHedgingCalc(monitor, monitorItem.Delta.Value);
                                            monitorItem.BareHeadPositions = item.ExposureAmountCalc(monitor, monitorItem);
                                        }
                                    }
                                }

                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                try
                {
                    foreach (var item in HuiZongMonitorItems)
                    {
                        foreach (var mitem in item.HuiZongMonitorItems)
                        {
                            // Nullable sums: if any leg value is null, the lifted addition makes
                            // the child's total null too.
                            double? rightMarketValue = 0;
                            double? obligationsMarketValue = 0;
                            double? delta = 0;
                            double? theta = 0;
                            double? vega = 0;
                            double? gamma = 0;
                            double? theory = 0;
                            double? UnwindDeviation = 0;
                            double? bareHeadPositions = 0;
                            double? moneyDelta = 0;
                            double? moneyGamma = 0;
                            foreach (MComDetailMonitorItem monitorItem in mitem.HoldDetails)
                            {
                                rightMarketValue += monitorItem.RightMarketValue;
                                obligationsMarketValue += monitorItem.ObligationsMarketValue;
                                delta += monitorItem.Delta;
                                gamma += monitorItem.Gamma;
                                theta += monitorItem.Theta;
                                vega += monitorItem.Vega;
                                theory += monitorItem.TheoryHedge;
                                UnwindDeviation += monitorItem.UnwindDeviation;
                                bareHeadPositions += monitorItem.BareHeadPositions;
                                moneyDelta += monitorItem.MoneyDelta;
                                moneyGamma += monitorItem.MoneyGamma;
                            }
                            mitem.RightMarketValue = rightMarketValue;
                            mitem.ObligationsMarketValue = obligationsMarketValue;
                            mitem.Delta = delta;
                            mitem.Theta = theta;
                            mitem.Vega = vega;
                            mitem.Gamma = gamma;
                            mitem.TheoryHedge = theory;
                            mitem.UnwindDeviation = UnwindDeviation;
                            mitem.BareHeadPositions = bareHeadPositions;
                            mitem.MoneyDelta = moneyDelta;
                            mitem.MoneyGamma = moneyGamma;
                        }
                        // Children are summed before the portfolio is aggregated, because
                        // UpdateHuiZong reads the child totals; any exception abandons all
                        // remaining portfolios.
                        this.UpdateHuiZong(item);
                        item.UpdateOpenWidth();
                        item.TriggerHedging();
                    }
                }
                catch (Exception)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// Folds child totals into the portfolio. Market values are added plainly, while Greeks and
        /// hedge figures are added with a weight per child. The method returns without change if
        /// there is no hedging code. It also returns right after initializing the underlying if
        /// quotes were not yet initialized, so aggregation waits for a later call.
        /// </summary>
        public void UpdateHuiZong(MCombPortfolioMonitorItem item)
        {
            try
            {
                if (item != null)
                {
                    var Item = item as MCombPortfolioMonitorItem;
                    if (Item.HedgingCode == null) { return; }
                    double? rightMarketValue = 0;
                    double? obligationsMarketValue = 0;
                    double? delta = 0;
                    double? theta = 0;
                    double? vega = 0;
                    double? gamma = 0;
                    double? theory = 0;
                    double? UnwindDeviation = 0;
                    double? bareHeadPositions = 0;
                    double? moneyDelta = 0;
                    double? moneyGamma = 0;
                    double UnderlyingLastPrice = 0;

                    if (!item.IsQuoteInited)
                    {
                        item.InitUnderlying();
                        return;
                    }
                    QuoteSnapshot ss = QuoteHelper.GetSnapshot(item.Underlying.ProdCode, item.Underlying.MarketCode);
                    if (ss != null)
                    {
                        item.Underlying.LastPirce = ss.SELLAFENGetLastPrice(true);
                        // Portfolio underlying notional is last price × multiplier; it stays 0
                        // without a snapshot, and then the weights remain plain correlation
                        // values.
                        UnderlyingLastPrice = (double)item.Underlying.LastPirce * item.Underlying.Multiplier;
                    }

                    foreach (var mitem in Item.HuiZongMonitorItems)
                    {
                        double Weight = GetCorrelationCoefficientNum(mitem, Item);
                        rightMarketValue += mitem.RightMarketValue;
                        obligationsMarketValue += mitem.ObligationsMarketValue;
                        if (UnderlyingLastPrice > 0.00000001)
                        {
                            ss = QuoteHelper.GetSnapshot(mitem.Underlying.ProdCode, mitem.Underlying.MarketCode);
                            if (ss != null)
                            {
                                mitem.Underlying.LastPirce = ss.SELLAFENGetLastPrice(true);
                                // Weight = correlation × child notional ÷ portfolio notional. For
                                // example, 0.8 × 40000 ÷ 20000 gives 1.6.
                                Weight = (double)ss.SELLAFENGetLastPrice(true) * mitem.Underlying.Multiplier * Weight / UnderlyingLastPrice;
                            }
                        }
                        UnwindDeviation += mitem.UnwindDeviation * Weight;
                        delta += mitem.Delta * Weight;
                        moneyDelta += mitem.MoneyDelta * Weight;
                        gamma += mitem.Gamma * Weight;
                        moneyGamma += mitem.MoneyGamma * Weight;
                        vega += mitem.Vega * Weight;
                        theta += mitem.Theta * Weight;
                        // The theoretical hedge is only added for children whose Delta is not
                        // null.
                        if (mitem.Delta != null)
                        {
                            theory += mitem.TheoryHedge * Weight;
                        }
                        bareHeadPositions += mitem.BareHeadPositions * Weight;
                    }
                    Item.ObligationsMarketValue = obligationsMarketValue;
                    Item.RightMarketValue = rightMarketValue;
                    Item.UnwindDeviation = UnwindDeviation;
                    Item.Delta = delta;
                    Item.MoneyGamma = moneyGamma;
                    Item.MoneyDelta = moneyDelta;
                    Item.Gamma = gamma;
                    Item.Vega = vega;
                    Item.Theta = theta;
                    Item.TheoryHedge = theory;
                    Item.BareHeadPositions = bareHeadPositions;
                }
            }
            catch (Exception e)
            {
                SELLAFENUserContext.Logger.LogException(e, null, HSUCF.Log.HSLogLevel.ERROR);
                // Clearing IsQuoteInited makes the next call reinitialize the underlying instead
                // of aggregating.
                item.IsQuoteInited = false;
                ((QCControl)Container).LogRegion.AddLog(item.Name + " 汇总计算异常", HSUCF.Log.HSLogLevel.ERROR);
            }
        }

        /// <summary>
        /// Reloads the matrix from the container on every call. The hedge subject and the child's
        /// first leg underlying type are mapped through GetStockSubjectName, then "A:B" is tried
        /// before "B:A"; 0 is returned if neither key exists, which drops that child from the
        /// weighted sums. The cast and name mapping sit outside the try, so their exceptions reach
        /// the caller.
        /// </summary>
        public double GetCorrelationCoefficientNum(MonitorItemBase monitor, MCombPortfolioMonitorItem io)
        {
            string Stock0 = "", Stock1 = "";            
            TableValueDitc = ((MultipleCombRiskManager)Container).CorrelationCoefficientMatrixRegion.TableValueDitc;
            Stock0 = GetStockSubjectName(io.HedgingCode.SubjectCode);
            Stock1 = GetStockSubjectName((monitor as McombMonitorItem).HoldDetails.FirstOrDefault()?.Detail.OptionUnderlyingType.ToUpper() ?? "");
            try
            {             
                var resultStr = Stock0 + ":" + Stock1;
                return TableValueDitc[resultStr];
            }
            catch
            {
                try
                {
                    var resultStr = Stock1 + ":" + Stock0;
                    return TableValueDitc[resultStr];
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// "INDEX" or any code containing "OTHER" maps to "INDEX". Otherwise it returns the
        /// uppercased key of the first list holding the code, or the code unchanged; a missing
        /// match yields a default pair whose Key is null.
        /// </summary>
        public string GetStockSubjectName(string SubjectCodeName)
        {
            if (SubjectCodeName == "INDEX" || SubjectCodeName.Contains("OTHER"))
            {
                return "INDEX";
            }
            else
            {
                if(UnderlyingTypeDict.Count == 0)
                {
                    UnderlyingTypeDict = ((MultipleCombRiskManager)Container).UnderlyingTypeDict;  
                }
                var Item = UnderlyingTypeDict?.FirstOrDefault(q => q.Value.Contains(SubjectCodeName)).Key;             
                return Item != null ? Item.ToUpper() : SubjectCodeName;
            }
        }
        #endregion
        #region 保存部分

        /// <summary>
        /// Persists the region under the holding account with fixed labels; any failure, including
        /// a missing account, is ignored.
        /// </summary>
        public void Save()
        {
            try
            {
                var accountId = ((QCControl)Container).GetAccount(OptionGroupAccountType.Holding).AccountID;
                SELLAFENContext.EntrustData.Save<MCombPortfolioMonitorRegion>(accountId, "区域", "监控", this);
            }
            catch (Exception)
            {
            }
        }
        #endregion


        /// <summary>
        /// The base call comes first so Container is set. The handler keeps TableValueDitc in step
        /// with later matrix results, and ReAppend is called after subscribing; failures are
        /// swallowed.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            try
            {
                var view = (container as MultipleCombRiskManager).CorrelationCoefficientMatrixRegion;
                view.InitResult += delegate (Dictionary<string, double> TableValueDitc)
                {
                    this.TableValueDitc = TableValueDitc;
                };
                (container as MultipleCombRiskManager).CorrelationCoefficientMatrixRegion.ReAppend();
            }
            catch { }
        }
        /// <summary>
        /// Rebuilds the flat MonitorItems list as each portfolio's children followed by the
        /// portfolio itself, and subscribes each portfolio, which removes expired legs. It also
        /// rebinds the hedging code to the entry in HedgingHoldList with the same SubjectCode,
        /// which is null if none matches. Underlyings are initialized and contracts connected only
        /// after every portfolio is handled.
        /// </summary>
        public void Init()
        {
            this.MonitorItems.Clear();
            int itemcount = HuiZongMonitorItems.Count;
            for (int u = 0; u < itemcount; u++)
            {
                var item = HuiZongMonitorItems[u];
                item.SetContainer(this.Container);
                Subscribe(item);
                foreach (McombMonitorItem monitor in item.HuiZongMonitorItems)
                {
                    this.MonitorItems.Add(monitor);
                }
                this.MonitorItems.Add(item);
                if (item.HedgingCode != null)
                {
                    item.HedgingCode = item.HedgingHoldList.FirstOrDefault(e => e.SubjectCode == item.HedgingCode.SubjectCode);
                }
            }

            InitUnderlying();
            ((this.Container as MultipleCombRiskManager).PortfolioMonitorRegion).ConnetCommonAlgoControl((this.Container as MultipleCombRiskManager).StockOptionCodes, (this.Container as MultipleCombRiskManager).ContractCodes);
        }

        /// <summary>
        /// Initializes the underlying of every portfolio.
        /// </summary>
        public void InitUnderlying()
        {
            foreach (MCombPortfolioMonitorItem item in HuiZongMonitorItems)
            {
                item.InitUnderlying();
            }
        }
        #endregion
    }
}
