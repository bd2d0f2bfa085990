/*
 * Keeps the tradable option classes, each grouped with its option and underlying contract codes.
 * It tracks which class and expirations are selected and keeps that class's quotes, calculated
 * Greeks, holds and hanging orders up to date. Quote callbacks write the latest snapshot per code
 * into two locked write buffers and post an event to a display queue and a calculation queue. Each
 * queue handler swaps its buffer pair and processes the drained side outside the lock. Hold and
 * entrust monitors are taken from the container in SetContainer, and until then every hold or
 * entrust refresh returns without doing anything. ModifySelOptionClass drives the order of work on
 * each selection: quote subscription, calculation-module resubscription, hold reset and reload,
 * then hang reset and entrust reload.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.HSFramework.Lib;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 加载持久化数据
    /// 行情订阅及编辑
    /// 计算相关
    /// </summary>
    public class OTOptionManager : Region
    {
        /// <summary>
        /// Guards the fast and slow write maps. QuoteAdapter_OnPublished writes into them while the
        /// two queue handlers swap them out, so every access to the write side and every swap
        /// happens under this lock.
        /// </summary>
        private readonly object myLock = new object();

        /// <summary>
        /// Write buffer for display. QuoteAdapter_OnPublished stores the newest cloned snapshot per
        /// product code here. The key may be an underlying code or an option code, whichever
        /// appears in the selected class's QuoteCodes.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _fast_OptionQuotationMap;
        /// <summary>
        /// Read buffer for display. HQQuoteEventHandle swaps it with the write buffer under the
        /// lock, hands its values to HQQuoteReceived, then clears it so it is empty when it becomes
        /// the write buffer again.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _fast_UnderlyingCodeMap;
        /// <summary>
        /// Write and read buffers for the calculation path. They follow the same swap-and-drain
        /// cycle as the fast pair, but CalcQuoteEventHandle drains them, so display and calculation
        /// each consume every update independently.
        /// </summary>
        private Dictionary<string, QuoteSnapshot> _slow_OptionQuotationMap;
        private Dictionary<string, QuoteSnapshot> _slow_UnderlyingCodeMap;
        /// <summary>
        /// Scratch map reused across calculation passes. CalculateQuoteReceived clears it and
        /// refills it, keyed by month, with the expirations touched by the current batch of
        /// snapshots.
        /// </summary>
        private Dictionary<string, OptionExpiration> _showDataDic;

        #region 事件
        /// <summary>
        /// Raised by ModifySelOptionClass after SelOptionClass is replaced and before any
        /// subscription work, also when the new class is null.
        /// </summary>
        public event OnOptionClassChangeEventHandler OnOptionClassChange;

        /// <summary>
        /// Raised by ModifySelOptionExpiration every time it is called, with no check whether the
        /// list changed.
        /// </summary>
        public event OnOptionExpirationChangeEventHandler OnOptionExpirationChange;

        /// <summary>
        /// Raised by CheckOptionCode with its arguments unchanged; this class keeps no checked
        /// state itself.
        /// </summary>
        public event OnCheckOptionCodeEventHandler OnCheckOptionCode;

        /// <summary>
        /// Raised after a calculation pass that processed at least one snapshot, and after every
        /// arbitrage-hold event handled on the calculation queue.
        /// </summary>
        public event OnOptionCalcFinishedEventHandler OnOptionCalcFinished;

        #endregion

        #region 属性
        /// <summary>
        /// Keyed by OptionClassInfo.Name and filled once in the constructor. InitOptionInfo and
        /// InitStockOptionInfo later add codes to these entries but never add or remove keys.
        /// </summary>
        public Dictionary<string, OTOptionClass> OptionClassAllInfo { get; private set; }

        /// <summary>
        /// 当前选择的期权品种信息
        /// </summary>
        public OTOptionClass SelOptionClass { get; private set; }

        /// <summary>
        /// 当前选择的到期月份
        /// </summary>
        public List<OptionExpiration> SelOptionExpirations { get; private set; }

        /// <summary>
        /// Both stay null until SetContainer assigns them from the container; HoldRefresh,
        /// EntrustRefresh and the list entrust handlers return early while they are null.
        /// </summary>
        private OTHoldMonitor HoldMonitor { get; set; }
        private OTEntrustMonitor EntrustMonitor { get; set; }

        #endregion


        #region 计算逻辑相关
        /// <summary>
        /// 计算用事件队列，跟前台互不影响
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public OEventQueue CalcEventQueue { get; set; }

        /// <summary>
        /// 行情用事件队列，跟前台互不影响
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public OEventQueue HQEventQueue { get; set; }
        #endregion


        /// <summary>
        /// Sets up both queues before attaching the quote handler, so the event id posted by
        /// QuoteAdapter_OnPublished is already registered. QuoteAdapter_OnPublished returns early
        /// while SelOptionClass is null, so the buffers being created after the handlers are
        /// attached does not expose them to a callback.
        /// </summary>
        public OTOptionManager()
        {
            CalcEventQueue = new OEventQueue();
            // Both queues register the same event id; QuoteAdapter_OnPublished posts that id to
            // each queue with a different handler.
            CalcEventQueue.RegisterEventOnce((int)OptionGroupEventType.OEvent_ModifyOptionClass_1);

            HQEventQueue = new OEventQueue();
            HQEventQueue.RegisterEventOnce((int)OptionGroupEventType.OEvent_ModifyOptionClass_1);

            this.OptionClassAllInfo = new Dictionary<string, OTOptionClass>();
            // InitOptionClassInfo returns an empty or partly built list when loading fails, so
            // OptionClassAllInfo can end up with fewer classes or none.
            List<OptionClassInfo> curOptionClassInfo = InitOptionClassInfo();
            for (int i = 0; i < curOptionClassInfo.Count; ++i)
            {
                OTOptionClass optionClass = new OTOptionClass(curOptionClassInfo[i]);
                // Dictionary.Add throws on a repeated Name, which would abort construction; names
                // in the loaded list must be unique.
                OptionClassAllInfo.Add(curOptionClassInfo[i].Name, optionClass);
            }

            // Removing before adding keeps this instance's handler attached exactly once.
            IuvContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            IuvContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            // QuotationsManager is a static, shared slot; it is created here only if nothing has
            // set it yet, and every manager instance then attaches to that same object.
            if (SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager == null)
            {
                SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager = new SELLAFEN.CalculateModule.CMQuotationManager();
            }
            // Same remove-then-add pattern, so results from the calculation module reach
            // QuotationsManager_OptionPublishEvent exactly once per publish.
            SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent -= new EventHandler<SELLAFEN.CalculateModule.CMOptionEventArgs>(QuotationsManager_OptionPublishEvent);
            SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent += new EventHandler<SELLAFEN.CalculateModule.CMOptionEventArgs>(QuotationsManager_OptionPublishEvent);
            _fast_OptionQuotationMap = new Dictionary<string, QuoteSnapshot>();
            _fast_UnderlyingCodeMap = new Dictionary<string, QuoteSnapshot>();
            _slow_OptionQuotationMap = new Dictionary<string, QuoteSnapshot>();
            _slow_UnderlyingCodeMap = new Dictionary<string, QuoteSnapshot>();
            _showDataDic = new Dictionary<string, OptionExpiration>();
        }

        #region 数据加载和界面数据展示

        /// <summary>
        /// 初始化所有交易的期权并盘品种列表
        /// </summary>
        public List<OptionClassInfo> InitOptionClassInfo()
        {
            // Starts as an empty list so that a failure before any assignment still returns a
            // non-null list.
            var json = new List<OptionClassInfo>();
            try
            {
                // Reads the class list from a JSON text file below the process's current
                // directory, which makes the result depend on the working directory at start-up.
                json = JsonHelper.Read<List<OptionClassInfo>>(Path.Combine(Environment.CurrentDirectory, @"ToolCirculation\OTOptionClassInfo.txt"));
                // When the read yields null, the list is rebuilt field by field from
                // IUVMarketHelper.GetInitOptionClass instead.
                if (json == null)
                {
                    json = new List<OptionClassInfo>();
                    var IUVMarketHelperList = IUVMarketHelper.GetInitOptionClass();
                    foreach (var item in IUVMarketHelperList)
                    {
                        var OptionClassInfo = new OptionClassInfo();
                        OptionClassInfo.CTPMarketCode = item.CTPMarketCode;
                        OptionClassInfo.IUVMarketCode = item.IUVMarketCode;
                        OptionClassInfo.MainMarketCode = item.MainMarketCode;
                        OptionClassInfo.MainName = item.MainName;
                        OptionClassInfo.MarketCode = item.MarketCode;
                        OptionClassInfo.MarketType = item.MarketType;
                        OptionClassInfo.Name = item.Name;
                        OptionClassInfo.UnderlyingMarketCode = item.UnderlyingMarketCode;
                        OptionClassInfo.UnderlyingMarketType = item.UnderlyingMarketType;
                        OptionClassInfo.UnderlyingCode = item.UnderlyingCode;
                        json.Add(OptionClassInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged. The method then returns whatever json holds at
                // that point: either the initial empty list or a fallback list filled up to the
                // failing item.
                UcfContext.LogDebug(string.Format("期权主要功能：{0}-{1}-{2}", ex.Message, ex.StackTrace, ex.Source), null);
            }
            return json;
        }

        /// <summary>
        /// 根据期权合约编码匹配期权类型
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        public string GetTypeFromCode(string optionCode)
        {
            // Null, empty or whitespace-only codes yield null before any character is read.
            if (string.IsNullOrWhiteSpace(optionCode))
            {
                return null;
            }
            string type = null;
            // The first character decides the parsing branch: a letter uses the call/put split
            // below, while any other character leaves type as null.
            char c = optionCode.Substring(0, 1)[0];
            if (Char.IsLetter(c))
            {
                // After removing "&&&", Regex.Split cuts at the first C, P or '|' and returns the
                // text before it as element 0. For example "AU2306C400" splits into "AU2306",
                // "C400" and a trailing empty string, so the type is "AU2306". A code that starts
                // with C or P gives an empty element 0.
                string[] typeArr = System.Text.RegularExpressions.Regex.Split(optionCode.Replace("&&&", ""), @"([C|P].*)");
                if (typeArr.Count() >= 1)
                {
                    type = typeArr[0];
                }
            }
            else if (Char.IsDigit(c))
            {
                string[] typeArr = System.Text.RegularExpressions.Regex.Split(optionCode.Replace("&&&", ""), @"(\d.*)");
            }
            return type;
        }

        /// <summary>
        /// 根据期权合约编码匹配合约类型
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string GetTypeFromCode(ContractCodeQueryResponse code)
        {
            // Requires Container to be an OptionGroupTrade, otherwise the cast throws. Returns the
            // key of the first UnderlyingTypeDict entry whose value contains the response's
            // underlying contract code, or null when no entry does.
            return ((OptionGroupTrade)Container).UnderlyingTypeDict.FirstOrDefault(q => q.Value.Contains(code.UnderlyingContractCode)).Key;
        }

        /// <summary>
        /// 初始化期权持久化信息
        /// </summary>
        /// <param name="allOptionCodes"></param>
        public void InitOptionInfo(List<ContractCodeQueryResponse> allOptionCodes,
                                   List<ContractCodeQueryResponse> allContractCodes)
        {
            // Records every class that received codes, so each class's trade periods are rebuilt
            // once after all codes are added rather than once per code.
            HashSet<String> changedKeySet = new HashSet<String>();
            foreach (var code in allOptionCodes)
            {
                var exchangeType = code.ExchangeType;
                // Derives the class key from the response and the container's UnderlyingTypeDict;
                // the match below requires the class key to equal this value exactly.
                var type = OptionHelper.GetTypeFromCode(code, ((OptionGroupTrade)Container).UnderlyingTypeDict);
                string findKey = "";
                // First attempt: the class key must appear, case-insensitively, inside the
                // contract type, must equal the derived type, and the class's CTPMarketCode must
                // equal the exchange type. FirstOrDefault on a dictionary gives a default pair
                // with a null Key when nothing matches.
                var findResult = this.OptionClassAllInfo.FirstOrDefault(p => (code.ContractType.ToUpper().IndexOf(p.Key.ToUpper(), 0) >= 0 && p.Key == type && p.Value.CTPMarketCode == code.ExchangeType)).Key;
                if (findResult != null)
                {
                    findKey = findResult;
                }
                else
                {
                    // Fallback with the same conditions, except that the key is searched for
                    // inside the exchange type instead of the contract type.
                    findKey = this.OptionClassAllInfo.FirstOrDefault(p => (code.ExchangeType.ToUpper().IndexOf(p.Key.ToUpper(), 0) >= 0 && p.Key == type && p.Value.CTPMarketCode == code.ExchangeType)).Key;
                }
                // Codes that match no class are skipped silently.
                if (!String.IsNullOrEmpty(findKey))
                {
                    changedKeySet.Add(findKey);

                    OTOptionClass optionClass = this.OptionClassAllInfo[findKey];
                    // MarketType is overwritten by each matched code, so the class keeps the
                    // exchange type of the last code added to it.
                    optionClass.MarketType = exchangeType;
                    // The underlying is the first contract whose ContractCode equals the option's
                    // UnderlyingContractCode; it is null when the contract list has no such entry.
                    optionClass.AddOptionCode(code, allContractCodes.FirstOrDefault(p => p.ContractCode == code.UnderlyingContractCode), allContractCodes);
                }
            }
            foreach (string key in changedKeySet)
            {
                OTOptionClass optionClass = this.OptionClassAllInfo[key];
                // Rebuilds trade periods from the class's full OptionCodes using the current local
                // time, after every code of this batch has been added.
                optionClass.TradePeriods = optionClass.InitTradePeriod(optionClass.OptionCodes, System.DateTime.Now);
            }
        }
        /// <summary>
        /// 初始化股票期权信息
        /// </summary>
        /// <param name="allOptionCodes"></param>
        public void InitStockOptionInfo(List<OptionCodeItem> allOptionCodes,
                                   List<ContractCodeQueryResponse> allContractCodes)
        {
            HashSet<String> changedKeySet = new HashSet<String>();
            foreach (var code in allOptionCodes)
            {
                var exchangeType = code.ExchangeType;
                // A stock option matches the first class key, in dictionary order, that appears
                // case-insensitively anywhere inside its StockCode; no exchange or type check is
                // made here.
                var findKey = OptionClassAllInfo.Keys.FirstOrDefault(p => code.StockCode.ToUpper().IndexOf(p.ToUpper(), 0) >= 0);
                if (!String.IsNullOrEmpty(findKey))
                {
                    changedKeySet.Add(findKey);

                    OTOptionClass optionClass = this.OptionClassAllInfo[findKey];
                    optionClass.MarketType = exchangeType;
                    optionClass.AddStockOptionCode(code, allContractCodes);
                }
            }
            foreach (string key in changedKeySet)
            {
                OTOptionClass optionClass = this.OptionClassAllInfo[key];
                // Same once-per-class rebuild of trade periods as in InitOptionInfo.
                optionClass.TradePeriods = optionClass.InitTradePeriod(optionClass.OptionCodes, System.DateTime.Now);
            }
        }
        /// <summary>
        /// 修改当前选择的期权品种
        /// </summary>
        /// <param name="curOptionClass"></param>
        public void ModifySelOptionClass(OTOptionClass curOptionClass)
        {
            // Reference equality: choosing the same class again does nothing, so subscriptions and
            // hold state are not rebuilt.
            if (this.SelOptionClass == curOptionClass)
            {
                return;
            }
            this.SelOptionClass = curOptionClass;
            // Subscribers are notified before subscriptions change, and also when the selection is
            // cleared to null.
            OnOptionClassChange?.Invoke(this, this.SelOptionClass);
            if (this.SelOptionClass != null)
            {
                // Steps run in this order. Subscribe to the class's quote codes. Drop this
                // manager's previous calculation-module subscription, then add one for the new
                // class's call and put codes. Zero holds and reload them from HoldMonitor. Zero
                // hang amounts and reload entrusts from EntrustMonitor. Resetting before each
                // reload keeps amounts from an earlier selection of the same class from staying on
                // codes the monitors no longer report.
                QuoteSubscribe(SelOptionClass.QuoteCodes.Values.ToList());
                GeekRemoveSubscribe();
                GeekAddSubscribe();
                StockHoldCheck();
                HoldRefresh();
                StockHangCheck();
                EntrustRefresh();
            }
        }

        public void ModifySelOptionExpiration(List<OptionExpiration> selOptionExpirations)
        {
            // The list is stored as given and the event is raised even if it is the same list as
            // before.
            this.SelOptionExpirations = selOptionExpirations;
            OnOptionExpirationChange?.Invoke(this, this.SelOptionExpirations);
        }
        #endregion

        /// <summary>
        /// 修改期权代码勾选状态
        /// </summary>
        /// <param name="code"></param>
        /// <param name="entrustBS"></param>
        /// <param name="bChecked"></param>
        /// <param name="entrustAmount"></param>
        public void CheckOptionCode(OTOptionCode code, EntrustBS entrustBS, bool bChecked, int entrustAmount = 1)
        {
            // Only forwards the request to subscribers; nothing in this class records the checked
            // state.
            OnCheckOptionCode?.Invoke(code, entrustBS, bChecked, entrustAmount);
        }

        /// <summary>
        /// 根据市场类型获取期权品种列表
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public List<OTOptionClass> GetOptionClasssByMarket(string marketType)
        {
            if (this.OptionClassAllInfo != null)
            {
                // Exact, case-sensitive match on UnderlyingMarketCode; unknown markets give an
                // empty list.
                return this.OptionClassAllInfo.Values.Where(p => p.UnderlyingMarketCode == marketType).ToList();
            }
            return new List<OTOptionClass>();
        }

        /// <summary>
        /// 根据期权合约代码查找期权品种对象
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        public OTOptionClass GetOptionClassByOptionCode(string optionCode)
        {
            // Reads the property once into a local so the null check and the lookup use the same
            // dictionary.
            var oldDic = OptionClassAllInfo;
            if (oldDic == null)
            {
                return null;
            }
            // The code is uppercased before lookup, so OptionCodes keys must be uppercase to be
            // found; a null optionCode throws at ToUpper. Returns the first class holding the
            // code, or null.
            return oldDic.Values.Where(q => q.OptionCodes.ContainsKey(optionCode.ToUpper())).FirstOrDefault();
        }

        #region 行情订阅

        /// <summary>
        /// 行情订阅
        /// </summary>
        /// <param name="quoteCode"></param>
        public void QuoteSubscribe(List<QuoteCode> quoteCode)
        {
            // A snapshot is requested first, then the codes are subscribed with this manager as
            // the owner; pushed updates arrive through QuoteAdapter_OnPublished.
            GetHQ(quoteCode);
            IuvContext.QuoteAdapter.Subscribe(quoteCode, this, SubscribeType.Public);
        }

        /// <summary>
        /// GEEK新增订阅
        /// </summary>
        public void GeekAddSubscribe()
        {
            // Collects the call and put code of every T-row in every expiration of the selected
            // class; with no selection an empty list is passed on.
            IList<string> allCodes = new List<string>();
            if (this.SelOptionClass != null)
            {
                foreach (OptionExpiration exp in this.SelOptionClass.OptionExpirations)
                {
                    try
                    {
                        foreach (OTOptionTCode t in exp.OptionTCodes)
                        {
                            // A row is used only when both its call and put codes are non-null, so
                            // calls and puts are always added in pairs.
                            if (t.COptionCode.OptionCode != null && t.POptionCode.OptionCode != null)
                            {
                                allCodes.Add(t.COptionCode.OptionCode);
                                allCodes.Add(t.POptionCode.OptionCode);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Subscribes under this manager as owner; results come back through
            // QuotationsManager_OptionPublishEvent. Nothing happens if the shared manager is null.
            SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager?.AddCMSubscribe(allCodes, this);
        }


        /// <summary>
        /// 删除geek订阅
        /// </summary>
        public void GeekRemoveSubscribe()
        {
            // Removes every calculation-module subscription registered with this manager as owner;
            // ModifySelOptionClass calls it before GeekAddSubscribe so the codes of the previous
            // class are dropped.
            SELLAFEN.CalculateModule.CMOptionBaseDataCache.QuotationsManager?.RemoveCMSubscribe(this);
        }

        #region 报盘通道
        /// <summary>
        /// 获取快照
        /// </summary>
        /// <param name="quoteCode"></param>
        public IList<QuoteSnapshot> GetHQ(List<QuoteCode> quoteCode)
        {
            IList<QuoteSnapshot> quotes = null;
            try
            {
                // Any exception from the adapter is swallowed, and the method then returns null.
                quotes = IuvContext.QuoteAdapter.GetSnapshot(quoteCode, null, null);
            }
            catch (Exception)
            {
            }
            return quotes;
        }
        #endregion

        /// <summary>
        /// 取消行情订阅
        /// </summary>
        private void QuoteCancelSubscribe()
        {
            // Cancels the quote subscriptions registered with this manager as owner.
            IuvContext.QuoteAdapter.CancelSubscribe(this);
        }

        /// <summary>
        /// 行情的回调
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        private void QuoteAdapter_OnPublished(object arg1, QuoteSnapshot arg2)
        {
            // Snapshots whose last, bid and ask prices are all zero are dropped before any lookup.
            if ((decimal.Zero == arg2.LastPrice && decimal.Zero == arg2.BuyPrice && decimal.Zero == arg2.SellPrice))
            {
                return;
            }
            // Copies SelOptionClass into a local so the null check and the code check use the same
            // class even if the selection changes during the callback.
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            // Only codes in the selected class's QuoteCodes keys are buffered; quotes for any
            // other code are ignored.
            if (!optionClass.QuoteCodes.ContainsKey(arg2.ProdCode))
            {
                return;
            }

            // A clone is buffered, so later changes to the adapter's object do not reach the
            // buffers. The same clone instance is stored in both the fast and the slow map.
            QuoteSnapshot curSnapshot = QuoteSnapshot.Clone(arg2);

            // Only the newest snapshot per code is kept until a handler drains it. For example,
            // three ticks for one code before the next swap leave a single entry holding the third
            // tick.
            lock (myLock)
            {
                if (this._fast_OptionQuotationMap.ContainsKey(arg2.ProdCode))
                {
                    this._fast_OptionQuotationMap[arg2.ProdCode] = curSnapshot;
                }
                else
                {
                    this._fast_OptionQuotationMap.Add(arg2.ProdCode, curSnapshot);
                }
                if (this._slow_OptionQuotationMap.ContainsKey(arg2.ProdCode))
                {
                    this._slow_OptionQuotationMap[arg2.ProdCode] = curSnapshot;
                }
                else
                {
                    this._slow_OptionQuotationMap.Add(arg2.ProdCode, curSnapshot);
                }
            }
            // One event is posted per accepted tick to each queue; the display and calculation
            // handlers drain their own buffers independently.
            this.HQEventQueue.AddEvent((int)OptionGroupEventType.OEvent_ModifyOptionClass_1, null, new Action<OEventItem>(HQQuoteEventHandle));
            this.CalcEventQueue.AddEvent((int)OptionGroupEventType.OEvent_ModifyOptionClass_1, null, new Action<OEventItem>(CalcQuoteEventHandle));
        }

        private void QuotationsManager_OptionPublishEvent(object sender, CalculateModule.CMOptionEventArgs e)
        {
            try
            {
                HashSet<OptionExpiration> upExpiration = new HashSet<OptionExpiration>();
                foreach (var item in e.OptionCalcRes)
                {
                    // Despite the names, lowerCode holds the uppercased code and upperCode the
                    // code as received. The received form is preferred, and the uppercased form is
                    // used only when the received form is absent. For example, "io2306-c-4000"
                    // missing but "IO2306-C-4000" present selects the uppercased key.
                    string lowerCode = item.OptionCode.ToUpper();
                    string upperCode = item.OptionCode;
                    // Throws if SelOptionClass is null, and the catch below then drops the whole
                    // batch.
                    bool hasLower = this.SelOptionClass.OptionCodes.ContainsKey(lowerCode);
                    bool hasUpper = this.SelOptionClass.OptionCodes.ContainsKey(upperCode);
                    string useCode = "";
                    if (hasUpper || hasLower)
                    {
                        useCode = hasUpper ? upperCode : lowerCode;
                        if (this.SelOptionClass.OptionCodes.ContainsKey(useCode))
                        {
                            OTOptionCode updateCode = this.SelOptionClass.OptionCodes[useCode];

                            // The "2"-suffixed fields receive the same delta and IV values as the
                            // plain fields assigned below.
                            updateCode.Delta2 = item.Delta;
                            updateCode.LastIV2 = item.LastIV;
                            updateCode.TheoreticalIV2 = item.TheroeticalIV;

                            // Casting double to decimal throws OverflowException for NaN or
                            // infinity. Such a value ends the loop, leaves the remaining results
                            // unapplied and skips InitAtmCode.
                            updateCode.LastPrice = (decimal)item.LastPrice;
                            updateCode.BuyPrice = (decimal)item.BidPrice;
                            updateCode.SellPrice = (decimal)item.AskPrice;
                            updateCode.TheoreticalIV = item.TheroeticalIV;
                            updateCode.TheoreticValue = item.TheroeticalPrice;
                            updateCode.LastIV = item.LastIV;
                            updateCode.BidIV = item.BidIV;
                            updateCode.AskIV = item.AskIV;
                            updateCode.LastPayoff = item.LastPayoff;
                            updateCode.BidPayoff = item.BidPayoff;
                            updateCode.AskPayoff = item.AskPayoff;
                            updateCode.MidIV = item.MidIV;
                            updateCode.NullableMidIV = item.NullableMidIV;
                            updateCode.TimeValue = item.TimeValue;
                            updateCode.IntrinsicValue = item.IntrinsicValue;
                            updateCode.Delta = item.Delta;
                            updateCode.Vega = item.Vega;
                            updateCode.Gamma = item.Gamma;
                            updateCode.Theta = item.Theta;
                            updateCode.Rho = item.Rho;
                            updateCode.Vanna = item.Vanna;
                            // Volga is filled from the result's Vomma.
                            updateCode.Volga = item.Vomma;
                            updateCode.Psi = item.Psi;

                            updateCode.ItemCalculator = item.ItemCalculator;
                            // Depth arrays are replaced only when the result carries them;
                            // otherwise the previous bid and offer depth stay on the code.
                            if (item.SnapShot != null && item.SnapShot.BidInfos != null)
                            {
                                this.SelOptionClass.OptionCodes[useCode].BidInfo = item.SnapShot.BidInfos;
                            }
                            if (item.SnapShot != null && item.SnapShot.OfferInfos != null)
                            {
                                this.SelOptionClass.OptionCodes[useCode].OfferInfo = item.SnapShot.OfferInfos;
                            }

                            // Recomputes the code's derived fields after all result fields above
                            // are written.
                            this.SelOptionClass.OptionCodes[useCode].UpdateOtherInfo();

                            // The HashSet keeps each expiration once, however many of its codes
                            // appear in the batch.
                            upExpiration.Add(this.SelOptionClass.OptionCodes[useCode].OptionQuotation);
                        }
                    }
                }
                // InitAtmCode runs once per affected expiration, after every code in the batch has
                // been updated, with expirations processed in parallel.
                Parallel.ForEach(upExpiration, n => { n.InitAtmCode(); });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 行情更新
        /// </summary>
        private void HQQuoteReceived(List<QuoteSnapshot> valueList)
        {
            OTOptionClass optionClass = this.SelOptionClass;
            if (optionClass != null && valueList != null)
            {
                foreach (var item in valueList)
                {
                    // Underlyings are matched by uppercasing SubjectCode and comparing it with
                    // ProdCode as received. With no underlying list the lookup yields null and the
                    // option-code branch is tried.
                    var cur = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode.ToUpper() == item.ProdCode);
                    if (cur != null)
                    {
                        cur.UpdateSnapshotDisplay(item);
                    }
                    else if (optionClass.OptionCodes.ContainsKey(item.ProdCode))
                    {
                        // Option codes are looked up by ProdCode exactly as received; codes found
                        // in neither place are ignored.
                        optionClass.OptionCodes[item.ProdCode].UpdateSnapshotDisplay(item);
                    }
                }
            }

        }

        /// <summary>
        /// 计算相关行情变动
        /// </summary>
        private void CalculateQuoteReceived(List<QuoteSnapshot> valueList, Dictionary<string, OptionExpiration> showDataDic, bool isCalcIv = true)
        {
            OTOptionClass optionClass = this.SelOptionClass;
            if (optionClass != null && valueList != null)
            {
                // The shared map is cleared at the start of each pass, so it only lists
                // expirations touched by this batch.
                showDataDic.Clear();
                foreach (var quoteSnapshot in valueList)
                {
                    var cur = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode.ToUpper() == quoteSnapshot.ProdCode);
                    if (cur != null)
                    {
                        // An underlying marks all of its expirations only when UpdateSnapshot
                        // returns true. An option code marks its own expiration whatever its
                        // update returns.
                        if (cur.UpdateSnapshot(quoteSnapshot))
                        {
                            foreach (var item in cur.OptionQuotations)
                            {
                                // Keyed by Month; if two expirations share a month, the first one
                                // added stays.
                                if (!showDataDic.ContainsKey(item.Month))
                                    showDataDic.Add(item.Month, item);
                            }
                        }
                    }
                    else if (optionClass.OptionCodes.ContainsKey(quoteSnapshot.ProdCode))
                    {
                        var code = optionClass.OptionCodes[quoteSnapshot.ProdCode];
                        code.UpdateSnapshot(quoteSnapshot);
                        if (!showDataDic.ContainsKey(code.OptionQuotation.Month))
                            showDataDic.Add(code.OptionQuotation.Month, code.OptionQuotation);
                    }
                }

                if (isCalcIv && showDataDic.Count > 0)
                {
                    Parallel.ForEach(showDataDic, expiration =>
                    {
                    });
                }
            }
        }

        /// <summary>
        /// 行情队列事件处理，交换缓存后刷新显示
        /// </summary>
        /// <param name="evtItem"></param>
        private void HQQuoteEventHandle(OEventItem evtItem)
        {
            // Double-buffer swap. Under the lock, the filled write map becomes the read map and
            // the drained read map becomes the write map. QuoteAdapter_OnPublished can keep
            // writing while the display update below runs outside the lock.
            Dictionary<string, QuoteSnapshot> temp = _fast_UnderlyingCodeMap;
            lock (myLock)
            {
                _fast_UnderlyingCodeMap = _fast_OptionQuotationMap;
                _fast_OptionQuotationMap = temp;
            }
            if (_fast_UnderlyingCodeMap.Count > 0)
            {
                HQQuoteReceived(_fast_UnderlyingCodeMap.Values.ToList());
                // Cleared after processing so it is empty when the next swap turns it into the
                // write buffer.
                _fast_UnderlyingCodeMap.Clear();
            }
        }

        /// <summary>
        /// 计算队列事件处理，交换缓存后计算
        /// </summary>
        /// <param name="evtItem"></param>
        private void CalcQuoteEventHandle(OEventItem evtItem)
        {
            // Same swap as the display handler, applied to the slow pair used for calculation.
            Dictionary<string, QuoteSnapshot> temp = _slow_UnderlyingCodeMap;
            lock (myLock)
            {
                _slow_UnderlyingCodeMap = _slow_OptionQuotationMap;
                _slow_OptionQuotationMap = temp;
            }
            if (_slow_UnderlyingCodeMap.Count > 0)
            {
                // Passes the shared _showDataDic in; it is cleared and refilled on every pass.
                CalculateQuoteReceived(_slow_UnderlyingCodeMap.Values.ToList(), _showDataDic, true);
                _slow_UnderlyingCodeMap.Clear();
                // Raised only when this swap had snapshots to process.
                OnOptionCalcFinished?.Invoke();
            }
        }


        #endregion

        #region 计算逻辑

        #region 行情计算逻辑


        /// <summary>
        /// 增加订阅
        /// </summary>
        /// <param name="strGroupCode"></param>
        /// <param name="groupCode"></param>
        public void AddArbitrageHoldHandler(string strGroupCode, OTGroupCode groupCode)
        {
            // Handled on the calculation queue, not on the caller's thread; the group code travels
            // as the event's parameter.
            this.CalcEventQueue.AddEvent((int)OptionGroupEventType.OEvent_UpdateAbitrageHold_2, groupCode, new Action<OEventItem>(UpdateAbitrageHold));
        }

        /// <summary>
        /// 持仓更新
        /// </summary>
        void HoldRefresh()
        {
            // Does nothing before SetContainer has supplied the monitor.
            if (HoldMonitor == null)
            {
                return;
            }
            // Each list is fed to the single-item overloads; a null list from the monitor is
            // skipped.
            HoldMonitor.GetStockHoldInfos()?.ForEach(RefreshStockHold);
            HoldMonitor.GetFutuHoldInfos()?.ForEach(RefreshFutuHold);
            HoldMonitor.GetStockOptionHoldInfos()?.ForEach(RefreshStockOptionHold);
        }

        /// <summary>
        /// 手工持仓刷新
        /// </summary>
        private void StockHoldCheck()
        {
            // Zeros buy and sell holds on every underlying and resets the hold part of every
            // option code in the selected class, across all markets, before HoldRefresh reapplies
            // what the monitor reports.
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            if (optionClass.UnderlyingCodes != null)
            {
                foreach (var optionCode in optionClass.UnderlyingCodes)
                {
                    optionCode.BuyHoldAmount = 0;
                    optionCode.SellHoldAmount = 0;
                }
            }
            foreach (var optionCode in optionClass.OptionCodes.Values)
            {
                optionCode.ResetHoldEntrust(OptionRefreshType.Hold);
            }
        }

        /// <summary>
        /// 委托更新
        /// </summary>
        void EntrustRefresh()
        {
            if (EntrustMonitor == null)
            {
                return;
            }
            // Every entrust is reapplied with its business and hang amounts and the Update change
            // type.
            EntrustMonitor.GetStockEntrustInfos()?.ForEach(p => RefreshStockEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
            EntrustMonitor.GetFutuEntrustInfos()?.ForEach(p => RefreshFutuEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
            EntrustMonitor.GetStockOptionEntrustInfos()?.ForEach(p => RefreshStockOptionEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
        }

        /// <summary>
        /// 手工委托刷新
        /// </summary>
        private void StockHangCheck()
        {
            // Like StockHoldCheck, but it clears hanging amounts and the last hang price instead
            // of holds, for every market.
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            if (optionClass.UnderlyingCodes != null)
            {
                foreach (var optionCode in optionClass.UnderlyingCodes)
                {
                    optionCode.BuyHangAmount = 0;
                    optionCode.SellHangAmount = 0;
                    optionCode.LastHangPrice = 0;
                }
            }
            foreach (var optionCode in optionClass.OptionCodes.Values)
            {
                optionCode.ResetHoldEntrust(OptionRefreshType.Entrust);
            }
        }

        private void UpdateAbitrageHold(OEventItem evtItem)
        {
            // A parameter that is not an OTGroupCode is ignored, but OnOptionCalcFinished is still
            // raised.
            OTGroupCode groupCode = evtItem.ParamInfo as OTGroupCode;
            if (groupCode != null)
            {
                groupCode.IsHoldChange = true;
            }
            OnOptionCalcFinished?.Invoke();
        }

        /// <summary>
        /// 刷新股票持仓信息
        /// </summary>
        /// <param name="response"></param>
        private void RefreshStockHold(StockHoldInfoQueryResponse response)
        {
            // Stock holds always count as buy holds. The current amount fills both the total and
            // old hold, today's fields are zero, and the enable amount goes to old available.
            UpdateHoldEntrust(response.StockCode, OptionHoldDirection.OptionBuyHold, response.CurrentAmount, 0, response.CurrentAmount, 0, response.EnableAmount);
        }

        /// <summary>
        /// 刷新全部股票持仓信息
        /// </summary>
        /// <param name="responses"></param>
        private void RefreshStockHold(List<StockHoldInfoQueryResponse> responses)
        {
            // Applies the given holds directly, with no reset of earlier amounts beforehand.
            if (responses != null)
            {
                foreach (var response in responses)
                {
                    RefreshStockHold(response);
                }
            }
        }

        /// <summary>
        /// 刷新期货持仓信息
        /// </summary>
        /// <param name="reponse"></param>
        private void RefreshFutuHold(FutureHoldInfoQueryResponse reponse)
        {
            // Direction follows EntrustBS, so Buy gives a buy hold and any other value a sell
            // hold. Today's and old amounts are passed separately.
            UpdateHoldEntrust(reponse.ContractCode, reponse.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.OptionBuyHold : OptionHoldDirection.OptionSellHold, reponse.HoldAmount, reponse.TodayHoldAmount, reponse.OldHoldAmount, reponse.TodayEnableAmount, reponse.OldEnableAmount);
        }

        /// <summary>
        /// 刷新全部期货持仓信息
        /// </summary>
        /// <param name="responses"></param>
        private void RefreshFutuHold(List<FutureHoldInfoQueryResponse> responses)
        {
            if (responses != null)
            {
                // With no selected class the list is dropped without being applied.
                OTOptionClass optionClass = SelOptionClass;
                if (optionClass == null)
                {
                    return;
                }
                if (optionClass.UnderlyingCodes != null)
                {
                    foreach (var optionCode in optionClass.UnderlyingCodes)
                    {
                        // Only codes whose MarketType is one of these four futures exchanges are
                        // zeroed, so stock-market holds in the same class keep their amounts.
                        if (optionCode.MarketType == "中金" || optionCode.MarketType == "上期" || optionCode.MarketType == "郑商" || optionCode.MarketType == "大商")
                        {
                            optionCode.BuyHoldAmount = 0;
                            optionCode.SellHoldAmount = 0;
                        }
                    }
                }
                foreach (var optionCode in optionClass.OptionCodes.Values)
                {
                    if (optionCode.MarketType == "中金" || optionCode.MarketType == "上期" || optionCode.MarketType == "郑商" || optionCode.MarketType == "大商")
                    {
                        optionCode.ResetHoldEntrust(OptionRefreshType.Hold);
                    }
                }
                foreach (var response in responses)
                {
                    // Holds are applied only after the reset above, so the resulting amounts
                    // reflect just this list.
                    RefreshFutuHold(response);
                }
            }
        }

        /// <summary>
        /// 刷新期权持有信息
        /// </summary>
        /// <param name="response"></param>
        private void RefreshStockOptionHold(OptionHoldItem response)
        {
            // Buy maps to buy hold and Sell to sell hold; any other hold type is treated as a
            // covered hold. Total and old amounts both take HoldAmount.
            UpdateHoldEntrust(response.OptionCode, response.HoldType == OptionHoldDirection.OptionBuyHold ? OptionHoldDirection.OptionBuyHold : response.HoldType == OptionHoldDirection.OptionSellHold ? OptionHoldDirection.OptionSellHold : OptionHoldDirection.OptionCoveredHold, response.HoldAmount, 0, response.HoldAmount, 0, response.EnableAmount);
        }

        /// <summary>
        /// 刷新全部期权持有信息
        /// </summary>
        /// <param name="responses"></param>
        private void RefreshStockOptionHold(List<OptionHoldItem> responses)
        {
            // Like the stock list handler, applies each item without resetting first.
            if (responses != null)
            {
                foreach (var response in responses)
                {
                    RefreshStockOptionHold(response);
                }
            }
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrust"></param>
        /// <param name="dealAmount"></param>
        /// <param name="hangAmount"></param>
        /// <param name="changeType"></param>
        private void RefreshStockEntrust(StockEntrustQueryResponse entrust, int dealAmount, int hangAmount, OptionGroupChangeType changeType)
        {
            // Any direction other than Buy is treated as Sell, and the futures direction mirrors
            // it.
            EntrustBS curEntrust = entrust.EntrustBS == EntrustBS.Buy ? EntrustBS.Buy : EntrustBS.Sell;
            FuturesDirection direction = curEntrust == EntrustBS.Buy ? FuturesDirection.Buy : FuturesDirection.Sell;
            UpdateShowEntrust(entrust.StockCode, entrust.EntrustPrice, curEntrust, direction, entrust.EntrustAmount, hangAmount);
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrust"></param>
        /// <param name="dealAmount"></param>
        /// <param name="hangAmount"></param>
        /// <param name="changeType"></param>
        private void RefreshFutuEntrust(FutureEntrustQueryResponse entrust, int dealAmount, int hangAmount, OptionGroupChangeType changeType)
        {
            EntrustBS curEntrust = entrust.EntrustBS;
            FuturesDirection direction = entrust.FuturesDirection;
            // UpdateShowEntrust returns an option code only when the contract matched an option,
            // so the quote-monitor follow-up runs only for option contracts.
            UpdateShowEntrust(entrust.ContractCode, entrust.EntrustPrice, curEntrust, direction, entrust.EntrustAmount, hangAmount)?.UpdateQuoteMonitorEntrust(entrust, curEntrust);
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrust"></param>
        /// <param name="dealAmount"></param>
        /// <param name="hangAmount"></param>
        /// <param name="changeType"></param>
        private void RefreshStockOptionEntrust(OptionEntrustItem entrust, int dealAmount, int hangAmount, OptionGroupChangeType changeType)
        {
            EntrustBS curEntrust = entrust.EntrustBS;
            // EntrustOC equal to Buy gives Buy; any other value gives Sell.
            FuturesDirection direction = entrust.EntrustOC == FuturesDirection.Buy ? FuturesDirection.Buy : FuturesDirection.Sell;
            UpdateShowEntrust(entrust.OptionCode, entrust.EntrustPrice, curEntrust, direction, entrust.EntrustAmount, hangAmount)?.UpdateQuoteMonitorStockOptionEntrust(entrust, curEntrust);
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrusts"></param>
        private void RefreshStockEntrust(List<StockEntrustQueryResponse> entrusts)
        {
            // Returns without changes before SetContainer or while no class is selected.
            if (EntrustMonitor == null)
            {
                return;
            }
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            if (optionClass.UnderlyingCodes != null)
            {
                foreach (var optionCode in optionClass.UnderlyingCodes)
                {
                    // Clears hanging amounts only on underlyings in the two A-share markets. The
                    // entrusts then reapplied come from EntrustMonitor's full stock list.
                    if (optionCode.MarketType == "上海A股" || optionCode.MarketType == "深圳A股")
                    {
                        optionCode.BuyHangAmount = 0;
                        optionCode.SellHangAmount = 0;
                        optionCode.LastHangPrice = 0;
                    }
                }
            }
            EntrustMonitor.GetStockEntrustInfos()?.ForEach(p => RefreshStockEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrusts"></param>
        private void RefreshFutuEntrust(List<FutureEntrustQueryResponse> entrusts)
        {
            if (EntrustMonitor == null)
            {
                return;
            }
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            if (optionClass.UnderlyingCodes != null)
            {
                foreach (var optionCode in optionClass.UnderlyingCodes)
                {
                    if (optionCode.MarketType == "中金" || optionCode.MarketType == "上期" || optionCode.MarketType == "郑商" || optionCode.MarketType == "大商")
                    {
                        optionCode.BuyHangAmount = 0;
                        optionCode.SellHangAmount = 0;
                        optionCode.LastHangPrice = 0;
                    }
                }
            }
            // Unlike the stock handler, futures also reset the entrust part of matching option
            // codes, limited to the four futures exchanges.
            foreach (var optionCode in optionClass.OptionCodes.Values)
            {
                if (optionCode.MarketType == "中金" || optionCode.MarketType == "上期" || optionCode.MarketType == "郑商" || optionCode.MarketType == "大商")
                {
                    optionCode.ResetHoldEntrust(OptionRefreshType.Entrust);
                }
            }
            EntrustMonitor.GetFutuEntrustInfos()?.ForEach(p => RefreshFutuEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
        }

        /// <summary>
        /// 刷新委托信息
        /// </summary>
        /// <param name="entrusts"></param>
        private void RefreshStockOptionEntrust(List<OptionEntrustItem> entrusts)
        {
            if (EntrustMonitor == null)
            {
                return;
            }
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            // Resets entrust state only on option codes whose MarketType is one of the two A-share
            // markets, then reapplies every stock option entrust the monitor holds.
            foreach (var optionCode in optionClass.OptionCodes.Values)
            {
                if (optionCode.MarketType == "上海A股" || optionCode.MarketType == "深圳A股")
                {
                    optionCode.ResetHoldEntrust(OptionRefreshType.Entrust);
                }
            }
            EntrustMonitor.GetStockOptionEntrustInfos()?.ForEach(p => RefreshStockOptionEntrust(p, p.BusinessAmount, p.GetHangAmount(), OptionGroupChangeType.Update));
        }

        #region 持仓和委托相关操作
        /// <summary>
        /// 更新期权的持仓情况
        /// </summary>
        /// <param name="code"></param>
        /// <param name="holdType"></param>
        /// <param name="holdAmount"></param>
        /// <param name="todayHoldAmount"></param>
        /// <param name="oldHoldAmount"></param>
        /// <param name="todayAvailableAmount"></param>
        /// <param name="oldAvailableAmount"></param>
        private void UpdateHoldEntrust(string code, OptionHoldDirection holdType, int holdAmount, int todayHoldAmount, int oldHoldAmount, int todayAvailableAmount, int oldAvailableAmount)
        {
            OTSubjectCode curSubjectCode = null;
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return;
            }
            // Underlyings match SubjectCode exactly, case-sensitively. Option codes are looked up
            // by the uppercased code, and only when no underlying matched.
            curSubjectCode = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode == code);
            if (curSubjectCode != null)
            {
                EntrustBS bs = EntrustBS.Buy;
                // For an underlying only buy and sell holds are applied; a covered hold on an
                // underlying changes nothing.
                if (holdType == OptionHoldDirection.OptionBuyHold || holdType == OptionHoldDirection.OptionSellHold)
                {
                    bs = holdType == OptionHoldDirection.OptionBuyHold ? EntrustBS.Buy : EntrustBS.Sell;
                    curSubjectCode.UpdateHold(bs, holdAmount, todayHoldAmount, oldHoldAmount, todayAvailableAmount, oldAvailableAmount);
                    return;
                }
            }
            else if (optionClass.OptionCodes.ContainsKey(code.ToUpper()))
            {
                optionClass.OptionCodes[code.ToUpper()].UpdateHold(holdType, holdAmount, todayHoldAmount, oldHoldAmount, todayAvailableAmount, oldAvailableAmount);
            }
        }


        /// <summary>
        /// 更新挂单数量
        /// </summary>
        /// <param name="code"></param>
        /// <param name="price"></param>
        /// <param name="entrustBS"></param>
        /// <param name="futuDirection"></param>
        /// <param name="allEntrustAmount"></param>
        /// <param name="hangAmount"></param>
        private OTOptionCode UpdateShowEntrust(string code, double price, EntrustBS entrustBS, FuturesDirection futuDirection, int allEntrustAmount, int hangAmount)
        {
            // A null code or no selected class returns null without changing anything.
            if (code == null)
            {
                return null;
            }
            OTOptionClass optionClass = SelOptionClass;
            if (optionClass == null)
            {
                return null;
            }
            OTOptionCode curOptionCode = null;
            try
            {
                // When the code names an underlying, its hang amount and last hang price are
                // updated and the method returns null.
                OTSubjectCode curSubjectCode = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode == code);
                if (curSubjectCode != null)
                {
                    curSubjectCode.UpdateHangAmount(entrustBS, futuDirection, hangAmount);
                    // A NaN price is stored as zero; any other double is cast to decimal.
                    curSubjectCode.LastHangPrice = (decimal)(double.IsNaN(price) ? 0 : price);
                }
                else if (code != null && optionClass.OptionCodes.ContainsKey(code.ToUpper()))
                {
                    // When an option code matches, it is updated and returned so callers can pass
                    // it the entrust details.
                    curOptionCode = optionClass.OptionCodes[code.ToUpper()];
                    curOptionCode.UpdateHangAmount(entrustBS, futuDirection, hangAmount);
                }
            }
            catch (Exception)
            {
            }
            return curOptionCode;
        }
        #endregion

        #endregion

        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="message"></param>
        private void LogAndSave(string message, HSLogLevel logLevel)
        {
            ((QCControl)Container).LogRegion.AddLog(message, logLevel);
        }

        public override void SetContainer(IContainer container)
        {
            // Requires an OptionGroupTrade container; the cast throws otherwise. The monitors are
            // taken from it before any handler is attached.
            base.SetContainer(container);
            EntrustMonitor = ((OptionGroupTrade)container).EntrustMonitorRegion;
            HoldMonitor = ((OptionGroupTrade)container).HoldMonitorRegion;
            // Each handler is removed before it is added, so repeated calls with the same monitors
            // leave a single subscription per event.
            HoldMonitor.OnStockHoldUpdate -= RefreshStockHold;
            HoldMonitor.OnStockHoldReflash -= RefreshStockHold;
            HoldMonitor.OnFutuHoldUpdate -= RefreshFutuHold;
            HoldMonitor.OnFutuHoldReflash -= RefreshFutuHold;
            HoldMonitor.OnStockOptionHoldUpdate -= RefreshStockOptionHold;
            HoldMonitor.OnStockOptionHoldReflash -= RefreshStockOptionHold;

            EntrustMonitor.OnStockEntrustUpdate -= RefreshStockEntrust;
            EntrustMonitor.OnFutuEntrustUpdate -= RefreshFutuEntrust;
            EntrustMonitor.OnStockOptionEntrustUpdate -= RefreshStockOptionEntrust;

            EntrustMonitor.OnStockEntrustReflash -= RefreshStockEntrust;
            EntrustMonitor.OnFutuEntrustReflash -= RefreshFutuEntrust;
            EntrustMonitor.OnStockOptionEntrustReflash -= RefreshStockOptionEntrust;

            // Update and Reflash events bind to the same method group, and the compiler picks the
            // overload that matches each event's delegate type.
            HoldMonitor.OnStockHoldUpdate += RefreshStockHold;
            HoldMonitor.OnStockHoldReflash += RefreshStockHold;
            HoldMonitor.OnFutuHoldUpdate += RefreshFutuHold;
            HoldMonitor.OnFutuHoldReflash += RefreshFutuHold;
            HoldMonitor.OnStockOptionHoldUpdate += RefreshStockOptionHold;
            HoldMonitor.OnStockOptionHoldReflash += RefreshStockOptionHold;

            // Entrust events are wired the same way as the hold events above.
            EntrustMonitor.OnStockEntrustUpdate += RefreshStockEntrust;
            EntrustMonitor.OnFutuEntrustUpdate += RefreshFutuEntrust;
            EntrustMonitor.OnStockOptionEntrustUpdate += RefreshStockOptionEntrust;

            EntrustMonitor.OnStockEntrustReflash += RefreshStockEntrust;
            EntrustMonitor.OnFutuEntrustReflash += RefreshFutuEntrust;
            EntrustMonitor.OnStockOptionEntrustReflash += RefreshStockOptionEntrust;
        }
        #endregion

    }
}
