/*
 * Takes quote snapshots from the IUV quote adapter, applies them to the option and underlying data
 * held in CMOptionBaseDataCache, runs OptionParamsCalc.CalcMethod and pushes the results to
 * subscribers through OptionPublishEvent. QuoteAdapter_OnPublished stores a clone of each accepted
 * quote in two buffers and queues work on HQEventQueue and _quoteCloneQueue.
 * Thread_TimeChangedQuote applies all known quotes to the cache, and
 * Thread_TimeChangedQuote_PublishThread recalculates and publishes for subscribed codes. Each of
 * these handlers swaps its buffer with a spare under _locker and works on the swapped-out copy, so
 * the feed keeps writing while a batch is processed. A subscriber is any object passed to
 * AddCMSubscribe, and it receives results only through an OptionPublishEvent handler whose Target
 * is that same object. _locker also guards the subscription dictionaries, which the add and remove
 * methods change and the publish path reads.
 */
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// Option quotation manager
    /// </summary>
    public class CMQuotationManager
    {
        #region Fields

        /// <summary>
        /// Newest clone per product code, kept only for codes in _UpperCmSubscribeMarketOptions;
        /// the publish handler swaps it with _optionRealPublishQuote.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _optionNewestQuotesBack;
        /// <summary>
        /// Newest clone per product code for every code accepted by QuoteAdapter_OnPublished;
        /// Thread_TimeChangedQuote swaps it with _optionNewestQuotesBack1.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _optionNewestQuotes;
        /// <summary>
        /// Spare buffer paired with _optionNewestQuotes; it holds the batch being applied, and it
        /// is cleared after use so it is empty when swapped back in.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _optionNewestQuotesBack1;
        /// <summary>
        /// Spare buffer paired with _optionNewestQuotesBack; it holds the batch being published.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _optionRealPublishQuote;

        /// <summary>
        /// Option codes per subscriber object, kept as the caller gave them; its key set also
        /// decides which event handlers may receive results.
        /// </summary>
        private Dictionary<object, HashSet<string>> _AddOptionsDTO;
        /// <summary>
        /// Same subscribers as _AddOptionsDTO with the codes in upper case; entries are added and
        /// removed together with _AddOptionsDTO, so both always have the same keys.
        /// </summary>
        private Dictionary<object, HashSet<string>> _AddOptionsUpper;
        /// <summary>
        /// Maps an upper-case code to the code as a subscriber gave it, filled through
        /// ArbitrageHelper.AddOrPeplace and rebuilt from scratch by UpdateSubscribeOption after any
        /// removal.
        /// </summary>
        private Dictionary<string, string> _OptionUpper2Lower;
        /// <summary>
        /// Union of upper-case codes over all subscribers; QuoteAdapter_OnPublished checks the
        /// incoming ProdCode against it without changing case, so only a code that already arrives
        /// in upper case goes into the publish buffer.
        /// </summary>
        private HashSet<string> _UpperCmSubscribeMarketOptions;
        /// <summary>
        /// Guards the buffer swaps and all reads and writes of the subscription dictionaries.
        /// </summary>
        private readonly object _locker;

        /// <summary>
        /// Queue on which accepted subscribed quotes schedule
        /// Thread_TimeChangedQuote_PublishThread.
        /// </summary>
        private OEventQueue _quoteCloneQueue

        {
            get;
            set;
        }

        /// <summary>
        /// Queue on which each accepted quote schedules Thread_TimeChangedQuote; the constructor
        /// creates it and registers event id 1 on it.
        /// </summary>
        public OEventQueue HQEventQueue
        {
            get;
            set;
        }

        /// <summary>
        /// Raised when an option calculation round has finished
        /// </summary>
        public event OnOptionCalcFinishedEventHandler OnOptionCalcFinished;

        /// <summary>
        /// Publishes option calculation results to subscribers
        /// </summary>
        public event EventHandler<CMOptionEventArgs> OptionPublishEvent;
        #endregion

        #region Quote subscription

        /// <summary>
        /// Subscribes quotes from the IUV system
        /// </summary>
        /// <param name="quoteCode"></param>
        public void IUVQuoteSubscribe(List<QuoteCode> quoteCode)
        {
            // Removing before adding means repeated calls leave exactly one attachment of the
            // handler, so each quote is not processed twice.
            IuvContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            IuvContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;

            // The snapshot list is discarded here, and any adapter exception is swallowed inside
            // GetSnapShotQuote.
            GetSnapShotQuote(quoteCode);

            // Subscribes with this instance as owner; CancelMarketSubscribe cancels by the same
            // owner.
            IuvContext.QuoteAdapter.Subscribe(quoteCode, this, SubscribeType.Detail);
        }

        /// <summary>
        /// Gets snapshots
        /// </summary>
        /// <param name="quoteCode"></param>
        private IList<QuoteSnapshot> GetSnapShotQuote(List<QuoteCode> quoteCode)
        {
            // Stays null when the adapter throws, so callers must allow a null result.
            IList<QuoteSnapshot> _snapshotQuote = null;
            try
            {
                // The two null arguments are passed through to the adapter unchanged.
                _snapshotQuote = IuvContext.QuoteAdapter.GetSnapshot(quoteCode, null, null);
            }
            catch (Exception)
            {
            }

            return _snapshotQuote;
        }

        /// <summary>
        /// Cancels the quote subscription
        /// </summary>
        private void CancelMarketSubscribe()
        {
            // Cancels every subscription made with this instance as owner.
            IuvContext.QuoteAdapter.CancelSubscribe(this);
        }

        /// <summary>
        /// Handles a published quote
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot e)
        {
            // A quote whose last, buy and sell prices are all zero is dropped before it reaches
            // any buffer.
            if ((decimal.Zero == e.LastPrice) &&
                (decimal.Zero == e.BuyPrice) &&
                (decimal.Zero == e.SellPrice))
            {
                return;
            }

            #region Filter known codes
            // Only product codes that are keys in CMOptionBaseDataCache.QuoteCodes go on; others
            // are ignored.
            if (CMOptionBaseDataCache.QuoteCodes.ContainsKey(e.ProdCode) == false)
            {
                return;
            }
            #endregion

            #region Quote buffers
            // Buffers are created on first use; the swaps in the handlers rely on all four being
            // non-null.
            if (_optionNewestQuotesBack == null)
                _optionNewestQuotesBack = new Dictionary<string, QuoteSnapshot>();

            if (_optionNewestQuotes == null)
                _optionNewestQuotes = new Dictionary<string, QuoteSnapshot>();

            if (_optionRealPublishQuote == null)
                _optionRealPublishQuote = new Dictionary<string, QuoteSnapshot>();

            if (_optionNewestQuotesBack1 == null)
                _optionNewestQuotesBack1 = new Dictionary<string, QuoteSnapshot>();
            #endregion

            #region Store quote
            // One clone is made and the same instance is stored in both buffers, so the adapter's
            // object is never kept.
            QuoteSnapshot quote = QuoteSnapshot.Clone(e);
            // Taken because both handlers swap these dictionaries under the same lock; without it
            // a quote could be written into a buffer while it is being swapped out.
            lock (_locker)
            {
                // item1: newest quotes
                if (_optionNewestQuotes != null)
                {
                    // Overwriting keeps only the newest quote per code: two ticks for one code
                    // before the handler runs leave just the second to be applied.
                    if (_optionNewestQuotes.ContainsKey(e.ProdCode))
                    {
                        _optionNewestQuotes[e.ProdCode] = quote;
                    }
                    else
                    {
                        _optionNewestQuotes.Add(e.ProdCode, quote);
                    }
                }

                // item2: quotes of subscribed options
                if (_optionNewestQuotesBack != null
                    && _UpperCmSubscribeMarketOptions != null
                    && _UpperCmSubscribeMarketOptions.Contains(e.ProdCode))
                {
                    // Only codes some subscriber asked for reach the publish buffer; the same
                    // overwrite rule applies.
                    if (_optionNewestQuotesBack.ContainsKey(e.ProdCode))
                    {
                        _optionNewestQuotesBack[e.ProdCode] = quote;
                    }
                    else
                    {
                        _optionNewestQuotesBack.Add(e.ProdCode, quote);
                    }
                }
            }
            #endregion

            // Every accepted quote schedules the apply handler, which drains whatever has
            // collected in _optionNewestQuotes by the time it runs.
            HQEventQueue.AddEvent(
                                     0001,
                                     null,
                                     (eItem) =>
                                     {
                                         Thread_TimeChangedQuote(eItem);
                                     }
                                 );

            // Read outside the lock; a non-zero count means at least one subscribed quote is
            // waiting to be published.
            if (_optionNewestQuotesBack.Count > 0)
            {
               // Schedules the publish handler only when there is something for it to swap out.
               _quoteCloneQueue.AddEvent(
                                     0001,
                                     null,
                                     (eItem) =>
                                     {
                                         Thread_TimeChangedQuote_PublishThread(eItem);
                                     }
                                 );
            }
        }
        #endregion

        #region Construction and subscriptions
        /// <summary>
        /// Constructor
        /// </summary>
        public CMQuotationManager()
        {
            // Created first because the quote handler and all subscription methods lock on it.
            _locker = new object();

            // The publish queue is private and set up here with event id 1, the id that
            // QuoteAdapter_OnPublished queues.
            _quoteCloneQueue = new OEventQueue();
            // Event id 1 is registered on each queue before QuoteAdapter_OnPublished adds events
            // with that id.
            _quoteCloneQueue.RegisterEventOnce(0001);

            // Created here, but the public setter lets a caller replace it; the quote handler uses
            // whichever queue is set.
            this.HQEventQueue = new OEventQueue();
            this.HQEventQueue.RegisterEventOnce(0001);

            // These collections start empty; the null checks in the public methods recreate them
            // only if they have been set to null.
            this._AddOptionsDTO = new Dictionary<object, HashSet<string>>();
            this._AddOptionsUpper = new Dictionary<object, HashSet<string>>();
            this._UpperCmSubscribeMarketOptions = new HashSet<string>();
            this._OptionUpper2Lower = new Dictionary<string, string>();
        }

        #region Add subscriptions
        /// <summary>
        /// Subscribes the given option codes for a subscriber
        /// </summary> 
        /// <param name="optionCodes"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool AddCMSubscribe(IList<string> optionCodes, object obj)
        {
            #region Ensure dictionaries
            // Ensures the subscription collections exist before they are locked and used below.
            if (_AddOptionsDTO == null)
            {
                _AddOptionsDTO = new Dictionary<object, HashSet<string>>();
            }

            if (_AddOptionsUpper == null)
            {
                _AddOptionsUpper = new Dictionary<object, HashSet<string>>();
            }

            if (_UpperCmSubscribeMarketOptions == null)
            {
                _UpperCmSubscribeMarketOptions = new HashSet<string>();
            }
            #endregion

            // A null or empty list returns false and changes nothing, with no recalculation or
            // event.
            if (optionCodes == null || optionCodes.Count() == 0)
            {
                return false;
            }

            // Held across the update, the recalculation and the reply, so the publish handler
            // never sees a half-added subscriber.
            lock (_locker)
            {
                #region Existing subscriber
                // An existing subscriber gets the new codes merged into its sets; HashSet ignores
                // codes it already holds.
                if (_AddOptionsDTO.ContainsKey(obj))
                {
                    // _AddOptionsUpper[obj] is indexed without a check because both dictionaries
                    // are always given the same keys.
                    foreach (var optionCode in optionCodes)
                    {
                        // item1: subscriber codes
                        _AddOptionsDTO[obj].Add(optionCode);

                        // item2: all subscribed codes in upper case
                        _UpperCmSubscribeMarketOptions.Add(optionCode.ToUpper());

                        // item3: subscriber codes in upper case
    	                _AddOptionsUpper[obj].Add(optionCode.ToUpper());

                        // item4: upper to original code
                        ArbitrageHelper.AddOrPeplace(this._OptionUpper2Lower, optionCode.ToUpper(), optionCode);
                    }
                }
                #endregion
                else
                {
                    #region New subscriber
                    // A first-time subscriber gets fresh sets that are stored together after the
                    // loop.
                    var newOptions = new HashSet<string>();
                    var newUpperOptions = new HashSet<string>();
                    foreach (var optionCode in optionCodes)
                    {
                        // item1: subscriber codes
                        newOptions.Add(optionCode);

                        // item2: all subscribed codes in upper case
                        _UpperCmSubscribeMarketOptions.Add(optionCode.ToUpper());

                        // item3: subscriber codes in upper case
    	                newUpperOptions.Add(optionCode.ToUpper());

                        // item4: upper to original code
                        ArbitrageHelper.AddOrPeplace(this._OptionUpper2Lower, optionCode.ToUpper(), optionCode);
                    }

                    // Both dictionaries take the same key here, keeping the pairing that the
                    // existing-subscriber branch relies on.
                    _AddOptionsDTO.Add(obj, newOptions);
                    _AddOptionsUpper.Add(obj, newUpperOptions);

                    #endregion
                }

                // Recomputes before reading results, so the first reply reflects the values
                // currently in the cache.
                OptionParamsCalc.CalcMethod();
                // Results cover only the requested codes that exist as keys in OptionBaseDict;
                // unknown codes are skipped.
                var result = QuerySingleOptionCalcRes(optionCodes);
                // Delivered only to OptionPublishEvent handlers whose Target is obj; a subscriber
                // with no such handler receives nothing.
                FireOptionCalcResponseInternal(obj, result);
            }
            // True once the codes are recorded, whether or not any handler received the reply.
            return true;
        }

        /// <summary>
        /// Subscribes all known options for a subscriber
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool AddCMSubscribe(object obj)
        {
            #region Ensure dictionaries
            // Ensures the subscription collections exist before they are locked and used below.
            if (_AddOptionsDTO == null)
            {
                _AddOptionsDTO = new Dictionary<object, HashSet<string>>();
            }

            if (_AddOptionsUpper == null)
            {
                _AddOptionsUpper = new Dictionary<object, HashSet<string>>();
            }

            if (_UpperCmSubscribeMarketOptions == null)
            {
                _UpperCmSubscribeMarketOptions = new HashSet<string>();
            }
            #endregion

            // Same locking rule as the list overload; the whole cache is subscribed and answered
            // under one lock.
            lock (_locker)
            {
                #region Existing subscriber
                // An existing subscriber has every known option merged into its sets.
                if (_AddOptionsDTO.ContainsKey(obj))
                {
                    // Uses each entry's OptionCode value, not the dictionary key, as the
                    // subscribed code.
                    foreach (var optionCode in CMOptionBaseDataCache.OptionBaseDict)
                    {
                        // item1: subscriber codes
                        _AddOptionsDTO[obj].Add(optionCode.Value.OptionCode);
                        // item2: all subscribed codes in upper case
                        _UpperCmSubscribeMarketOptions.Add(optionCode.Value.OptionCode.ToUpper());

                        // item3: subscriber codes in upper case
	                    _AddOptionsUpper[obj].Add(optionCode.Value.OptionCode.ToUpper());

                        // item4: upper to original code
                        ArbitrageHelper.AddOrPeplace(this._OptionUpper2Lower, optionCode.Value.OptionCode.ToUpper(), optionCode.Value.OptionCode);
                    }
                }
                #endregion
                else
                {
                    // item1: subscriber codes
                    var newOptions = new HashSet<string>();
                    // item3: subscriber codes in upper case
                    var newUpperOptions = new HashSet<string>();
                    // A new subscriber's sets are filled from the whole option cache.
                    foreach (var optionCode in CMOptionBaseDataCache.OptionBaseDict)
                    {
                        // item1: subscriber codes
                        newOptions.Add(optionCode.Value.OptionCode);

                        // item2: all subscribed codes in upper case
                        _UpperCmSubscribeMarketOptions.Add(optionCode.Value.OptionCode.ToUpper());

                        // item3: subscriber codes in upper case
	                    newUpperOptions.Add(optionCode.Value.OptionCode.ToUpper());

                        // item4: upper to original code
                        ArbitrageHelper.AddOrPeplace(this._OptionUpper2Lower, optionCode.Value.OptionCode.ToUpper(), optionCode.Value.OptionCode);
                    }

                    // Both dictionaries take the same key, as in the list overload.
                    _AddOptionsDTO.Add(obj, newOptions);
                    _AddOptionsUpper.Add(obj, newUpperOptions);
                }

                // Recomputes before building the full result set.
                OptionParamsCalc.CalcMethod();
                // Results cover every call and put listed under each expiration, not only the
                // codes just subscribed.
                var result = QueryAllOptionCalcRes();
                FireOptionCalcResponseInternal(obj, result);
            }
            // Always true; there is no input to reject.
            return true;
        }
        #endregion

        #region Remove subscriptions
        /// <summary>
        /// Removes the given option codes from a subscriber
        /// </summary>
        /// <param name="optionCodes"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool RemoveCMSubscribe(IList<string> optionCodes, object obj)
        {
            #region Ensure dictionaries
            // Ensures the subscription collections exist before they are locked and used below.
            if (_AddOptionsDTO == null)
            {
                _AddOptionsDTO = new Dictionary<object, HashSet<string>>();
            }

            if (_AddOptionsUpper == null)
            {
                _AddOptionsUpper = new Dictionary<object, HashSet<string>>();
            }

            if (_UpperCmSubscribeMarketOptions == null)
            {
                _UpperCmSubscribeMarketOptions = new HashSet<string>();
            }
            #endregion  

            // A null or empty list returns false without touching any subscription.
            if (optionCodes == null || optionCodes.Count() == 0)
            {
                return false;
            }

            lock (_locker)
            {
                // An unknown subscriber removes nothing, yet the shared sets are still rebuilt
                // from _AddOptionsDTO afterwards.
                if (_AddOptionsDTO.ContainsKey(obj) && optionCodes != null)
                {
                    // Codes are matched exactly against the stored originals; codes the subscriber
                    // does not hold are ignored.
                    optionCodes?.ToList()?.ForEach(x =>
                    {
                        if (_AddOptionsDTO[obj].Contains(x))
                        {
                            _AddOptionsDTO[obj].Remove(x);
                            // The upper-case form is removed too, so the two per-subscriber sets
                            // stay aligned.
                            _AddOptionsUpper[obj].Remove(x.ToUpper());
                        }
                    });
                }
                // rebuild subscriptions
                UpdateSubscribeOption();
            }
            // True even when the subscriber or codes were not found.
            return true;
        }

        /// <summary>
        /// Removes a subscriber
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool RemoveCMSubscribe(object obj)
        {
            #region Ensure dictionaries
            // Ensures the subscription collections exist before they are locked and used below.
            if (_AddOptionsDTO == null)
            {
                _AddOptionsDTO = new Dictionary<object, HashSet<string>>();
            }

            if (_AddOptionsUpper == null)
            {
                _AddOptionsUpper = new Dictionary<object, HashSet<string>>();
            }

            if (_UpperCmSubscribeMarketOptions == null)
            {
                _UpperCmSubscribeMarketOptions = new HashSet<string>();
            }
            #endregion

            lock (_locker)
            {
                // Removing an unknown object is a no-op apart from the rebuild.
                if (_AddOptionsDTO.ContainsKey(obj))
                {
                    // Both dictionaries drop the key together, keeping them aligned.
                    _AddOptionsDTO.Remove(obj);
                    _AddOptionsUpper.Remove(obj);
                }
                // rebuild subscriptions
                UpdateSubscribeOption();
            }
            // True whether or not the subscriber existed.
            return true;
        }

        #endregion
        #endregion

        #region Queries
        /// <summary>
        /// Queries calculation results of the given options
        /// </summary>
        /// <param name="optionCodes"></param>
        /// <returns></returns>
        private CMOptionEventArgs QuerySingleOptionCalcRes(IList<string> optionCodes) 
        {
            // Builds results from current cache values and does not recalculate; callers that need
            // fresh values run OptionParamsCalc.CalcMethod first.
            CMOptionEventArgs results = new CMOptionEventArgs();
            foreach (string option in optionCodes)
            {
                #region Single option
                // Codes are looked up exactly; one that is not a key is skipped silently, so input
                // ["A","B"] with only "A" cached gives one result.
                if (CMOptionBaseDataCache.OptionBaseDict.ContainsKey(option))
                {
                    // A found option's Underlying is dereferenced below, so each cached option
                    // must have one.
                    CMOptionCode CM_res = CMOptionBaseDataCache.OptionBaseDict[option];
                    
                    // Copies the cached values into a new response; the snapshot, offer and
                    // calculator members are assigned as references, not copied.
                    CMOptionAggregationCalcResponse res = new CMOptionAggregationCalcResponse
                    {
                        // basic data
                        OptionCode = CM_res.OptionCode,
                        UnderlyingCode = CM_res.UnderlyingCode,
                        LastIV = CM_res.LastIV,
                        MidIV = CM_res.MidIV,
                        AskIV = CM_res.AskIV,
                        BidIV = CM_res.BidIV,

                        TheroeticalIV = CM_res.TheoreticalIV,
                        TheroeticalPrice = CM_res.TheroeticalPrice,
                        IntrinsicValue = CM_res.InnerValue,
                        TimeValue = CM_res.TimeValue,

                        // greeks
                        Delta = CM_res.Delta,
                        Gamma = CM_res.Gamma,
                        Speed = CM_res.Speed,
                        Psi = CM_res.Psi,
                        Rho = CM_res.Rho,
                        Theta = CM_res.Theta,
                        Vega = CM_res.Vega,
                        Vanna = CM_res.Vanna,
                        Vomma = CM_res.Vomma,

                        SnapShot = CM_res.SnapShot,
                        LastPrice = CM_res.LastPrice,
                        BidPrice = CM_res.BuyPrice,
                        AskPrice = CM_res.SellPrice,

                        UnderlyingSnapshot = CM_res.Underlying.SnapShot,
                        
                        OfferInfos = CM_res.OfferInfos,

                        ItemCalculator = CM_res.ItemCalculator
                    };
                    // Results keep the order of the requested codes.
                    results.OptionCalcRes.Add(res);
                }
                #endregion
            }

            // Never null; it may hold no results.
            return results;
        }

        /// <summary>
        /// Gets calculation results of the given options
        /// </summary>
        /// <param name="optionCodes"></param>
        /// <returns></returns>
        public CMOptionEventArgs GetResults(IList<string> optionCodes)
        {
            // Returns null, not an empty result, for null or empty input, so callers must check
            // for null.
            if (optionCodes == null || optionCodes.Count() == 0)
            {
                return null;
            }
            // Reads cached values without recalculating or sending any event.
            CMOptionEventArgs results = this.QuerySingleOptionCalcRes(optionCodes);

            return results;
        }

        /// <summary>
        /// Queries calculation results of all options
        /// </summary>
        /// <returns></returns>
        private CMOptionEventArgs QueryAllOptionCalcRes()
        {
            // Unlike the single-option query, this one walks expirations rather than a code list.
            CMOptionEventArgs results = new CMOptionEventArgs();
            // Copies the expirations into a list before walking them.
            List<CMOptionExpiration> cmOptionExpiration = CMOptionBaseDataCache.OptionExpirations.Values.ToList();

            // Defensive check; the list comes from a ToList call.
            if (cmOptionExpiration != null)
            {
                foreach (var p in cmOptionExpiration)
                {
                    // Each strike pair adds a call and then a put, so the result holds two entries
                    // per pair in expiration order.
                    foreach (var tcode in p.OptionTCodes)
                    {
                        // Both codes of the pair are indexed directly, so every pair must have
                        // non-null call and put codes that are keys in OptionBaseDict, each with
                        // an Underlying.
                        CMOptionAggregationCalcResponse resCall = new CMOptionAggregationCalcResponse
                        {
                            // call
                            OptionCode = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].OptionCode,
                            UnderlyingCode = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].UnderlyingCode,
                            LastIV = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].LastIV,
                            MidIV = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].MidIV,
                            AskIV = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].AskIV,
                            BidIV = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].BidIV,

                            TheroeticalIV = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].TheoreticalIV,

                            TheroeticalPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].TheroeticalPrice,
                            IntrinsicValue = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].InnerValue,
                            TimeValue = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].TimeValue,

                            // greeks
                            Delta = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Delta,
                            Gamma = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Gamma,
                            Psi = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Psi,
                            Rho = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Rho,
                            Theta = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Theta,
                            Vega = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Vega,
                            Vanna = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Vanna,
                            Vomma = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Vomma,

                            SnapShot = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].SnapShot,

                            UnderlyingSnapshot = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Underlying.SnapShot,
                            OfferInfos = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].OfferInfos,

                            ItemCalculator = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].ItemCalculator,
                            LastPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].LastPrice,
                            BidPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].BuyPrice,
                            AskPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].SellPrice,

                            Speed =  CMOptionBaseDataCache.OptionBaseDict[tcode.COptionCode.OptionCode].Speed
                        };
                        // Call first; the put for the same pair follows it.
                        results.OptionCalcRes.Add(resCall);

                        // Same fields as the call, read from the put's cache entry.
                        CMOptionAggregationCalcResponse resPut = new CMOptionAggregationCalcResponse
                        {
                            // put
                            OptionCode = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].OptionCode,
                            UnderlyingCode = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].UnderlyingCode,
                            LastIV = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].LastIV,
                            MidIV = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].MidIV,
                            AskIV = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].AskIV,
                            BidIV = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].BidIV,

                            TheroeticalIV = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].TheoreticalIV,

                            TheroeticalPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].TheroeticalPrice,
                            IntrinsicValue = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].InnerValue,
                            TimeValue = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].TimeValue,

                            // greeks
                            Delta = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Delta,
                            Gamma = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Gamma,
                            Psi = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Psi,
                            Rho = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Rho,
                            Theta = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Theta,
                            Vega = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Vega,
                            Vanna = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Vanna,
                            Vomma = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Vomma,

                            SnapShot = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].SnapShot,
                            UnderlyingSnapshot = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Underlying.SnapShot,
                            LastPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].LastPrice,
                            BidPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].BuyPrice,
                            AskPrice = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].SellPrice,

                            OfferInfos = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].OfferInfos,

                            ItemCalculator = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].ItemCalculator,
                            Speed = CMOptionBaseDataCache.OptionBaseDict[tcode.POptionCode.OptionCode].Speed
                        };
                        // Put added right after its call.
                        results.OptionCalcRes.Add(resPut);
                    }
                }
            }
            // Never null; it is empty when there are no expirations.
            return results;
        }
        /// <summary>
        /// Sends results to the handlers registered by the given subscriber
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="results"></param>
        private void FireOptionCalcResponseInternal(object obj, CMOptionEventArgs results)
        {
            // Takes a copy of the handler list; it is null when nothing is attached to
            // OptionPublishEvent.
            List<Delegate> delegateList = OptionPublishEvent?.GetInvocationList()?.ToList();
            if (delegateList == null)
            {
                return;
            }
            // Each attached delegate is cast to EventHandler<CMOptionEventArgs>, the event's
            // declared type.
            foreach (EventHandler<CMOptionEventArgs> single in delegateList)
            {
                // A handler gets results only if its Target is a registered subscriber and is the
                // object given; BeginInvoke runs it asynchronously, so the caller does not wait
                // and the handler may run after _locker is released.
                if (this._AddOptionsDTO.ContainsKey(single.Target) && 
                    single.Target == obj)
                    single.BeginInvoke(this, results, null, null);
            }
        }
        #endregion

        #region Quote processing

        /// <summary>
        /// Runs the option parameter calculation
        /// </summary>
        private void Thread_ExpirationCalcSpot()
        {
            // Recalculates option parameters from whatever prices have been applied to the cache
            // so far.
            OptionParamsCalc.CalcMethod();
        }

        /// <summary>
        /// Applies new quotes to options and underlyings
        /// </summary>
        /// <param name="cloneNewestQuote"></param>
        private void OnTimeChanged(IList<QuoteSnapshot> cloneNewestQuote)
        {
            #region Checks
            // With no underlyings or no options cached there is nothing to update, and the quotes
            // are dropped.
            if ((CMOptionBaseDataCache.Underlyings == null) ||  CMOptionBaseDataCache.Underlyings?.Count() == 0)
            {
                return;
            }

            if ((CMOptionBaseDataCache.OptionBaseDict == null) || CMOptionBaseDataCache.OptionBaseDict?.Count() == 0)
            {
                return;
            }
            #endregion

            // Null or empty input does nothing.
            if (cloneNewestQuote != null && cloneNewestQuote.Count() > 0)
            {
                foreach (QuoteSnapshot aiQuote in cloneNewestQuote)
                {
                    // case1: option quote
                    if (aiQuote.Underlying != null)
                    {
                        // A quote with an Underlying is treated as an option quote.
                        string lowerCode;
                        // Locked because UpdateSubscribeOption replaces _OptionUpper2Lower under
                        // the same lock.
                        lock (_locker)
                        {
                            // ProdCode is used as the upper-case key; an option no subscriber
                            // holds has no entry here, so its quote does not update the cache.
                            _OptionUpper2Lower.TryGetValue(aiQuote.ProdCode, out lowerCode);
                        }
                        // The mapped original code must also be a key in OptionBaseDict.
                        if (lowerCode != null &&
                            CMOptionBaseDataCache.OptionBaseDict.ContainsKey(lowerCode))
                        {
                            // The cached option object is changed in place, so later queries see
                            // the new prices.
                            CMOptionCode option = CMOptionBaseDataCache.OptionBaseDict[lowerCode];
                            // Decimal quote prices are stored as doubles in the cache.
                            option.BuyPrice = (double)aiQuote.BuyPrice; 
                                option.SellPrice = (double)aiQuote.SellPrice;
                            option.LastPrice = (double)aiQuote.LastPrice;
                            // Cloned again so the cache keeps its own copy, separate from the
                            // buffered quote.
                            option.SnapShot = QuoteSnapshot.Clone(aiQuote);
                            // Flags the option's expiration so the next calculation includes it.
                            option.OptionExpiration.NeedCalc = true;
                        }
                    }
                    // case2: underlying quote
                    else
                    {
                        // Underlyings are matched by prefix: a key must be longer than ProdCode
                        // and its leading part, in upper case, must equal ProdCode. For ProdCode
                        // "AB", key "ab1" matches because "ab" becomes "AB", while key "AB" does
                        // not because its length is not greater.
                        List<CMUnderlyingCode> underlyings = new List<CMUnderlyingCode>();
                        foreach (var pair in CMOptionBaseDataCache.Underlyings)
                        {
                            if (pair.Key.Length > aiQuote.ProdCode.Length &&
                                pair.Key.Substring(0, aiQuote.ProdCode.Length).ToUpper() == aiQuote.ProdCode)
                            {
                                underlyings.Add(pair.Value);
                            }
                        }

                        // Always non-null here; an empty list means no underlying matched.
                        if (underlyings != null && underlyings.Count > 0)
                        {
                            foreach (var underlying in underlyings)
                            {
                                // Every matching underlying gets the same prices and its own clone
                                // of the quote.
                                underlying.LastPrice = (double)aiQuote.LastPrice;
                                underlying.BuyPrice = (double)aiQuote.BuyPrice;
                                underlying.SellPrice = (double)aiQuote.SellPrice;
                                underlying.SnapShot = QuoteSnapshot.Clone(aiQuote);
                            }
                        }

                        // The loop variable holds an expiration; one is flagged only when its
                        // UnderlyingCode in upper case equals ProdCode exactly, unlike the prefix
                        // match above.
                        foreach (var underlying in CMOptionBaseDataCache.OptionExpirations.Values)
                        {
                            if (underlying.UnderlyingCode.ToUpper() == aiQuote.ProdCode)
                            {
                                underlying.NeedCalc = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the subscribed code sets
        /// </summary>
        private void UpdateSubscribeOption()
        {
            // Builds new collections and then assigns them, so the shared ones are replaced whole
            // rather than edited; callers hold _locker.
            HashSet<string> results = new HashSet<string>();
            Dictionary<string, string> _resulutUpper = new Dictionary<string, string>();
            var values = _AddOptionsDTO.Values.ToList();
            foreach (var setValue in values)
            {
                foreach (var single in setValue)
                {
                    // Every code still held by any subscriber is kept, so removing a code one
                    // subscriber shares with another keeps it subscribed.
                    results.Add(single.ToUpper());
                    ArbitrageHelper.AddOrPeplace(_resulutUpper, single.ToUpper(), single);
                }
            }
            // Replaces both shared collections; _AddOptionsUpper is not rebuilt here.
            _UpperCmSubscribeMarketOptions = results;
            _OptionUpper2Lower = _resulutUpper;
        }

        /// <summary>
        /// Applies the buffered newest quotes
        /// </summary>
        private void Thread_TimeChangedQuote(OEventItem eItem)
        {
            // Swap step: the spare buffer becomes the one the feed writes to, and the filled
            // buffer becomes this batch. With quotes for X and Y pending, Back1 takes {X, Y} and
            // _optionNewestQuotes starts empty.
            Dictionary<string, QuoteSnapshot> temp = _optionNewestQuotesBack1;
            lock (_locker)
            {
                _optionNewestQuotesBack1 = this._optionNewestQuotes;
                _optionNewestQuotes = temp;
            }
            // Read outside the lock; this is safe from the feed because the feed now writes into
            // the other dictionary.
            if (_optionNewestQuotesBack1.Count > 0)
            {
                OnTimeChanged(_optionNewestQuotesBack1.Values.ToList());
                // Cleared so it is empty when it is swapped back in as the write buffer on the
                // next call.
                _optionNewestQuotesBack1.Clear();
            }
        }

        /// <summary>
        /// Publishes results for the buffered subscribed quotes
        /// </summary>
        /// <param name="eItem"></param>
        private void Thread_TimeChangedQuote_PublishThread(OEventItem eItem)
        {
            // Same swap scheme as Thread_TimeChangedQuote, using the subscribed-code buffers.
            Dictionary<string, QuoteSnapshot> temp = _optionRealPublishQuote;
            // Collects the codes to publish in this round, without duplicates.
            var batch_options = new HashSet<string>();
            lock (_locker)
            {
                // After this, the feed writes into the emptied spare while this round reads the
                // swapped-out quotes.
                _optionRealPublishQuote = this._optionNewestQuotesBack;
                _optionNewestQuotesBack = temp;
            }

            // With no handler attached the batch is neither processed nor cleared; the next call
            // swaps it back in as the write buffer, so those quotes are kept and overwritten by
            // newer ones.
            if (_optionRealPublishQuote.Count > 0 && OptionPublishEvent != null)
            {
                // Recalculates before publishing so subscribers get values computed from the
                // prices applied so far.
                Thread_ExpirationCalcSpot();

                // Codes are taken as received in ProdCode, normally upper case.
                _optionRealPublishQuote.Values.ToList()?.ForEach(x => {
                    batch_options.Add(x.ProdCode);
                });
                // Cleared so it is empty when it is next swapped in as the write buffer.
                _optionRealPublishQuote.Clear();
                // Raised after the calculation and before any results are sent.
                OnOptionCalcFinished?.Invoke();

                // options of expirations that need publishing
                foreach (var aiTContent in CMOptionBaseDataCache.OptionExpirations.Values)
                {
                    // Adds every call and put code of each expiration flagged for publishing.
                    if (aiTContent.NeedPublish)
                    {
                        foreach (var tcode in aiTContent.OptionTCodes)
                        {
                            // Either side of a pair may be null and is then skipped.
                            if (tcode.COptionCode != null)
                            {
                                batch_options.Add(tcode.COptionCode.OptionCode);
                            }
                            if (tcode.POptionCode != null)
                            {
                                batch_options.Add(tcode.POptionCode.OptionCode);
                            }
                        }

                        // Reset after its codes are collected, so each flag yields one publish
                        // round.
                        aiTContent.NeedPublish = false;
                    }
                }

                // Each attached handler's Target is treated as a possible subscriber.
                foreach(var method in OptionPublishEvent.GetInvocationList())
                {
                    // Holds the codes of this batch that the target has subscribed, in the form it
                    // used.
                    IList<string> value_options = new List<string>();
                    // The result building and delivery below run while the lock is held.
                    lock(_locker)
                    {
                        // This lock is _locker, so it excludes the subscribe and remove methods.
                        if(_AddOptionsDTO.ContainsKey(method.Target))
                        {
                            // A code is matched first in its original form, then through its
                            // upper-case form.
                            foreach(var x in batch_options)
                            {
                                if(_AddOptionsDTO[method.Target].Contains(x))
                                {
                                    value_options.Add(x);
                                   continue;
                                }
                                // Translates an upper-case code back to the subscriber's original,
                                // for example "AB1" to "ab1" for a subscriber that added "ab1".
                                if(_AddOptionsUpper[method.Target].Contains(x) && _OptionUpper2Lower.ContainsKey(x))
                                {
                                    value_options.Add(_OptionUpper2Lower[x]);
                                }
                            }
                            // Results hold only codes cached in OptionBaseDict; a target with no
                            // matching codes still receives an empty result.
                            var e = QuerySingleOptionCalcRes(value_options);
                            // Delivered only to handlers whose Target is this object, via
                            // FireOptionCalcResponseInternal.
                            FireOptionCalcResponseInternal(method.Target, e);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
