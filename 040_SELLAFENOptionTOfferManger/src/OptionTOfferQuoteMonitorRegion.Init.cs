/*
 * A partial view model for an option quote monitor that builds its option classes, expirations and
 * T-quote rows and keeps quote subscriptions in step with them. The constructor creates the locks,
 * dictionaries and collections, attaches OnSnapshotReceived to the quote adapter, and then runs
 * Init. Init loads reference data, selects the first option class and expiration, and builds the
 * rows before the first SubscribeQuotes call. UpdateOptionTCodes later rewrites the displayed rows
 * in place, under portfolioLock and then optionLock, and resubscribes. SubscribeQuotes compares
 * the previous code lists with the current ones, unsubscribes the dropped codes, caches IV
 * snapshots in pendingSnapshotsByKey and subscribes the new codes.
 */
using DevExpress.Xpf.Grid;
using SELLAFEN.Common;
using HSUCF.WPF.Core;
using HSUCF.WPF.UI.MD;
using IUV.Adapter.Quote;
using IUV.Common.Entity.OptionTrade;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Threading;
using System.Windows.Controls.Primitives;
using SELLAFEN.OptionBase;
using IUV.Common.Extend;
using System.Windows.Media.Effects;
using SELLAFEN.OptionTOfferManger.Themes;

using SELLAFEN.CalculateModule;
using Newtonsoft.Json;
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using IUV.Common.Extend.KeySnapshot;

namespace SELLAFEN.OptionTOfferManger
{
    public partial class OptionTOfferQuoteMonitorRegion : ViewModelBase
    {
        #region 事件处理

        #region 显示VIX指数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnVIXIndexShow()
        {
            // Window settings are passed as a dynamic property bag, so each property name must
            // match what WindowHelper.Show reads. The window has a fixed 400 by 630 size
            // and cannot be resized.
            dynamic VIXIndexWindowStyle = new System.Dynamic.ExpandoObject();
            VIXIndexWindowStyle.ResizeMode = ResizeMode.NoResize;
            VIXIndexWindowStyle.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            VIXIndexWindowStyle.ThumbnailsScrollHorizontalOffset = "4";
            VIXIndexWindowStyle.Width = 400;
            VIXIndexWindowStyle.Height = 630;
            VIXIndexWindowStyle.WindowStyle = WindowStyle.SingleBorderWindow;

            // A new OptionTOfferVIXIndex is created on each call and passed to WindowHelper.Show
            // along with the VIX template key from OptionTOfferMangerThemeKeys.
            OptionTOfferVIXIndex femap = new OptionTOfferVIXIndex();
            WindowHelper.Show(typeof(Window), femap, OptionTOfferMangerThemeKeys.OptionTOfferVIXIndexTemplateKey, VIXIndexWindowStyle);


        }





        #endregion

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionTOfferQuoteMonitorRegion()
        {
            initLock = new object();
            portfolioLock = new object();
            optionLock = new object();
            refreshCancellation = new CancellationTokenSource();
            DefaultWindowTemplateName = "OptionTOfferQuoteMonitorRegion";
            pendingCount = 10000;
            pendingSnapshotsByKey = new ConcurrentDictionary<QuoteKey, QuoteSnapshot>();
            latestSnapshotsByCode = new ConcurrentDictionary<string, QuoteSnapshot>();
            snapshotLock = new object();
            subscribeLock = new object();
            // Any exception from here on, including the empty-product check in Init, is shown in a
            // message box instead of being thrown, so the instance is still constructed.
            try
            {
                IuvContext.QuoteAdapter.OnPublished += OnSnapshotReceived;
                OptionExpirations = new ObservableCollection<OptionExpiration>();
                CurOptionExpirations = new ObservableCollection<OptionExpiration>();
                lastCurOptionExpirations = new ObservableCollection<OptionExpiration>();
                SubjectCodeInfos = new ObservableCollection<HSQCOTSubjectCode>();
                LastMonitorInfos = new Dictionary<string, OTMonitorInfo>();
                
                OptionClasss = new List<OTOptionClass>();
                SetCurrentMarketCode("UZ");
                OptionClassInfos = SELLAFENOptionHelper.Instance.GetOptionInfos();
                AllOptionClasss = new List<OTOptionClass>();
                ProductOptionList = new List<QuoteSnapshot>();
                OptionTCodeInfos = new ObservableCollection<OTOptionTCode>();
                ExercisePriceNumberList = new ObservableCollection<string>();
                ClassfiyAggregates = new ObservableCollection<FiyAggregateClass>();
                AllColumnSubject = new ObservableCollection<ColumnSubject>();
                BaseOptionQuoteList = new List<QuoteCode>();
                OptionIVQuoteList = new List<QuoteCode>();
                UnderlyingQuoteList = new List<QuoteCode>();
                SetProductSnapshots(new Dictionary<string, QuoteSnapshot>());
                SetSnapshotsByCode(new Dictionary<string, QuoteSnapshot>());
                // The 10000 set earlier is overwritten with this instance's hash code, and that
                // value is what RegisterEventOnce receives.
                pendingCount = this.GetHashCode();
                eventQueue.RegisterEventOnce(pendingCount);
                Init();
            }
            catch (Exception exp)
            {
                MessageBox.Show(ExceptionHelper.ConvertToStringMessageAndSetLog(exp, "期权监控模块初始化异常!!"));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshOptionClasses()
        {
            // The list the property currently holds is emptied before the property is pointed at a
            // new list.
            this.OptionClasss.Clear();
            List<OTOptionClass> optionClassList = new List<OTOptionClass>();
            var dataList = this.AllOptionClasss.Where(IsSameMarketType).ToList();
            foreach (var item in dataList)
            {
                optionClassList.Add(item);
            }
            // CurOptionClass becomes null when no class passes IsSameMarketType, and
            // RefreshExpirations then does nothing.
            this.CurOptionClass = optionClassList.FirstOrDefault();
            this.OptionClasss = optionClassList;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshExpirations()
        {
            if (this.CurOptionClass != null)
            {
                ObservableCollection<OptionExpiration> optionExpirations = new ObservableCollection<OptionExpiration>();
                ObservableCollection<OptionExpiration> optionExpiration = this.GetMonth();
                this.OptionExpirations = optionExpiration;
                this.SubjectCodeInfos = this.GetSubjectCode();
                var dataItem = optionExpiration.FirstOrDefault();
                // Only the first expiration is selected. If GetMonth returns none, the collection
                // holds a single null entry.
                ObservableCollection<OptionExpiration> curOptionExpirations = new ObservableCollection<OptionExpiration> { dataItem }; ;
                this.CurOptionExpirations = curOptionExpirations;

            }





        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateOptionTCodes()
        {
            // Both locks are taken in this order, portfolioLock then optionLock, and are held
            // through the resubscription at the end.
            lock (portfolioLock)
            {
                lock (optionLock)
                {
                    ObservableCollection<OTOptionTCode> optionTCodeInfos = this.InitOptionTCodes();
                    // TemoOptionTCodeInfos holds the rows from the previous call, so this compares
                    // the new row count with the old one. OptionTCodeInfos is updated slot by slot
                    // rather than replaced as a collection.
                    if (optionTCodeInfos.Count > TemoOptionTCodeInfos.Count)
                    {
                        // With more rows than before, the first rows are overwritten and the extra
                        // rows are appended. In 智能 mode the split point is the previous row count,
                        // and otherwise it is the displayed collection's count.
                        if (this.ExercisePriceNumber == "智能")
                        {
                            for (int i = 0; i < TemoOptionTCodeInfos.Count; i++)
                            {
                                this.OptionTCodeInfos[i] = optionTCodeInfos[i];
                            }
                            for (int i = TemoOptionTCodeInfos.Count; i < optionTCodeInfos.Count; i++)
                            {
                                this.OptionTCodeInfos.Add(optionTCodeInfos[i]);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < this.OptionTCodeInfos.Count; i++)
                            {
                                OptionTCodeInfos[i] = optionTCodeInfos[i];
                            }
                            for (int i = this.OptionTCodeInfos.Count; i < optionTCodeInfos.Count; i++)
                            {
                                this.OptionTCodeInfos.Add(optionTCodeInfos[i]);
                            }
                        }
                    }
                    else if (this.ExercisePriceNumber == "智能")
                    {
                        for (int i = 0; i < optionTCodeInfos.Count; i++)
                        {
                            this.OptionTCodeInfos[i] = optionTCodeInfos[i];
                        }
                        for (int i = optionTCodeInfos.Count; i < TemoOptionTCodeInfos.Count; i++)
                        {
                            this.OptionTCodeInfos.Remove(TemoOptionTCodeInfos[i]);
                        }
                    }
                    else if (optionTCodeInfos.Count != 0)
                    {
                        for (int i = 0; i < OptionTCodeInfos.Count && i < optionTCodeInfos.Count; i++)
                        {
                            this.OptionTCodeInfos[i] = optionTCodeInfos[i];
                        }
                    }
                    // The new rows become the baseline for the next call's comparison.
                    TemoOptionTCodeInfos = optionTCodeInfos;

                    this.RefreshOptionTCodes();
                    this.SubscribeQuotes();
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeQuotes()
        {



            List<QuoteCode> chartProdModelQuoteCodes = new List<QuoteCode>();
            List<QuoteCode> subscribeProdModelQuoteCodes = new List<QuoteCode>();
            List<QuoteCode> chartBaseOptionQuoteCodes = new List<QuoteCode>();
            List<QuoteCode> subscribeBaseOptionQuoteCodes = new List<QuoteCode>();
            List<QuoteCode> subscribeUnderlyingQuoteCodes = new List<QuoteCode>();

            #region 订阅标的行情

            // This query is deferred, and it is evaluated each time the nested query below
            // compares against it.
            var lastUndSubjectCodes = AllSublectCodes.Where(IsInCurrentMarket);


            // The result is the underlyings in the previous UnderlyingQuoteList with no current
            // code matching on both ProdCode and MarketCode, which are the codes to unsubscribe.
            var chnageUlySubjectCodes = from newTradeCode in UnderlyingQuoteList
                                        where (from lastTradeCode in lastUndSubjectCodes
                                               where lastTradeCode.ProdCode == newTradeCode.ProdCode && lastTradeCode.MarketCode == newTradeCode.MarketCode
                                               select lastTradeCode).FirstOrDefault() == null
                                        select newTradeCode;

            subscribeUnderlyingQuoteCodes.AddRange(chnageUlySubjectCodes);
            // The whole current underlying list replaces the old one and is subscribed again
            // below, not just the new codes.
            UnderlyingQuoteList = lastUndSubjectCodes.Cast<QuoteCode>().ToList();

            #endregion

            #region 订阅期权行情及IV行情

            List<QuoteSnapshot> tmpProductOptionList = new List<QuoteSnapshot>();
            foreach (var item in CurOptionExpirations)
            {
                // An expiration's options are those whose ContractCflag, EndTime and option class
                // key all match it. An expiration with no options is skipped.
                var tmpOptionList = from p in ProductOptionList where p.ContractCflag == item.ProdBelongType && p.EndTime == item.EndTime && p.ReqInfo.ReqSubject.Key == item.OptionClassKey select p;
                if (tmpOptionList.Count() == 0)
                    continue;
                var tmpProdModel = tmpOptionList.First();
                // Only the first option of the group is checked. If it was not subscribed before,
                // all of that expiration's options and their IV codes are treated as new.
                if (BaseOptionQuoteList.Exists(r => r.ProdCode == tmpProdModel.ProdCode && r.MarketCode == tmpProdModel.MarketCode) == false)
                {
                    chartProdModelQuoteCodes.AddRange(tmpOptionList.Select(p => ConvertSnapshotToIvCode(p)));
                    subscribeProdModelQuoteCodes.AddRange(tmpOptionList.Cast<QuoteCode>());
                }
                tmpProductOptionList.AddRange(tmpOptionList);
            }

            // The result is the previously subscribed options that are absent from the current
            // set, such as those of an expiration that was deselected. Their IV codes and option
            // codes are collected for unsubscribing.
            var chnageProdTradeCodes = BaseOptionQuoteList.Where(p => tmpProductOptionList.Find(r => r.ProdCode == p.ProdCode && r.MarketCode == p.MarketCode) == null);
            chartBaseOptionQuoteCodes.AddRange(chnageProdTradeCodes.Select(p => ConvertCodeToIvCode(p)));
            subscribeBaseOptionQuoteCodes.AddRange(chnageProdTradeCodes.Cast<QuoteCode>());

            // The lists are rebuilt from the current set only after the dropped codes have been
            // collected from the old list.
            BaseOptionQuoteList = tmpProductOptionList.Cast<QuoteCode>().ToList();
            OptionIVQuoteList = tmpProductOptionList.Select(p => ResolveIvCodeFromSnapshot(p)).ToList();


            #endregion

            //删除已经取消订阅的行情切片
            foreach (var item in chartBaseOptionQuoteCodes)
            {
                // Cached IV snapshots of the dropped codes are removed so they no longer sit in
                // the pending set.
                QuoteKey key = new QuoteKey(item.ProdCode, item.MarketCode);
                if (pendingSnapshotsByKey.ContainsKey(key))
                {
                    QuoteSnapshot oldItem = null;
                    pendingSnapshotsByKey.TryRemove(key, out oldItem);
                }
            }

            //订阅新增行情(假设开始批量更新行情之间底层已经是缓存行情，则不用担心批量查询行情造成不同步刷新的问题)
            var quoteSnapshots = IuvContext.QuoteAdapter.GetSnapshot(chartProdModelQuoteCodes, null, null);

            foreach (var item in quoteSnapshots)
            {
                QuoteKey key = new QuoteKey(item.ProdCode, item.MarketCode);
                if (pendingSnapshotsByKey.ContainsKey(key) == false)
                {
                    pendingSnapshotsByKey.TryAdd(key, item);
                }
            }

            // The first three calls cover the dropped underlyings, options and IV codes, and use
            // SubscribeType.Unsubscribe. The last three cover the current or newly added codes, and
            // use SubscribeType.Base.
            IuvContext.QuoteAdapter.Subscribe(subscribeUnderlyingQuoteCodes, this, SubscribeType.Unsubscribe);

            IuvContext.QuoteAdapter.Subscribe(subscribeBaseOptionQuoteCodes, this, SubscribeType.Unsubscribe);

            IuvContext.QuoteAdapter.Subscribe(chartBaseOptionQuoteCodes, this, SubscribeType.Unsubscribe);

            IuvContext.QuoteAdapter.Subscribe(UnderlyingQuoteList, this, SubscribeType.Base);

            IuvContext.QuoteAdapter.Subscribe(subscribeProdModelQuoteCodes, this, SubscribeType.Base);

            IuvContext.QuoteAdapter.Subscribe(chartProdModelQuoteCodes, this, SubscribeType.Base);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            // Init runs only after the constructor has created the collections it fills. Any
            // exception it throws reaches the constructor's catch.
            this.MarketTypeList = IUVMarketHelper.GetIuvMarketType();
            this.MarketType = "UZ";
            this.LoadUnderlyingCodes();
            this.GetColumnClass();
            this.InitDefaultSettings();
            // The empty list set in the constructor must have been filled by the loader calls
            // above, otherwise initialisation stops here.
            if (this.ProductOptionList == null || this.ProductOptionList.Count == 0)
            {
                throw new Exception("期权品种信息为空!");
            }
            this.OptionClasss = GetOptionClass();
            ObservableCollection<OptionExpiration> optionlp = this.GetMonth();
            // Expirations are attached to the first class matching the market type. If no class
            // matches, the null result throws here.
            OptionClasss.Where(IsMatchingMarketType).FirstOrDefault().OptionExpirations = optionlp.ToList();
            this.CurOptionExpirations.Add(optionlp.FirstOrDefault());
            this.OptionExpirations = optionlp;

            // Both the displayed rows and the comparison baseline used by UpdateOptionTCodes are
            // seeded here from separate InitOptionTCodes calls.
            this.OptionTCodeInfos = InitOptionTCodes();
            this.TemoOptionTCodeInfos = InitOptionTCodes();
            this.GetNumber();
            this.GetClassfiyAggregates();

            // RefreshOptionClasses must run before RefreshExpirations, because the latter reads
            // the CurOptionClass set here and replaces the expiration selection made above.
            this.RefreshOptionClasses();
            this.RefreshExpirations();
            this.ReloadSettings();
            // At this point the previous code lists are still the empty lists from the
            // constructor, so nothing is unsubscribed and every current code is subscribed.
            SubscribeQuotes();
            this.RefreshBaseOptionData();




        }
    }
}
