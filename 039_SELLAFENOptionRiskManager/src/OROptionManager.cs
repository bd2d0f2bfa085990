/*
 * Keeps the option risk client's catalogue of option classes and a flat index of option codes, and
 * feeds quotes, holdings and pricing results into them. The constructor builds one OROptionClass
 * per configured class and hooks the quote adapter and the shared CMQuotationManager.
 * InitOptionInfo or InitStockOptionInfo then assigns contract codes to classes, merges their codes
 * into OptionCodes, takes initial snapshots and subscribes. After that, quote pushes, hold updates
 * and pricing results are routed to the owning class's EventQueue or straight onto the
 * OROptionCode objects.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;

using SELLAFEN.CalculateModule;
using IUV.Common;
using IUV.Common.Models;
using IUV.Core;
using HSUCF.Core;
using HSUCF.Core.Configuration;
#endregion


namespace SELLAFEN.OptionRiskManager
{
    public class OROptionManager : Region
    {
        #region  Propety

        /// <summary>
        /// Keyed by OROptionClassInfo.Name as loaded in the constructor; Dictionary.Add throws on a
        /// repeated name, so the class list must have unique names.
        /// </summary>
        public Dictionary<string, OROptionClass> OptionClassAllInfo { get; private set; } //期权分类信息表

        /// <summary>
        /// Flat index over every class's call and put codes, filled by InitOptionCodes; a code
        /// present in two classes keeps the entry from the class merged last.
        /// </summary>
        public Dictionary<string, OROptionCode> OptionCodes { get; set; }               //OptionCode集合(合约代码为key)

        /// <summary>
        /// Changed only through ModifySelOptionClass; the month-refresh handler reacts only to this
        /// class.
        /// </summary>
        public OROptionClass SelOptionClass { get; private set; }                       //正在选择模块

        public OptionRiskManager RiskManager { get; set; }                              //风控管理模块

        #endregion

        #region  event

        /// <summary>
        /// 选择模块改变
        /// </summary>
        public event OnOptionClassChangeEventHandler OnOptionClassChange;

        /// <summary>
        /// 期权计算完毕
        /// </summary>
        public event OnOptionCalcFinishedEventHandler OnOptionCalcFinished;

        #endregion

        #region  Constructor and Init

        /// <summary>
        /// Building the classes needs no container; the container-dependent setup happens later in
        /// InitOptionInfo/InitStockOptionInfo, which call SetContainer on each matched class.
        /// </summary>
        public OROptionManager(OptionRiskManager riskManager)
        {
         
            RiskManager = riskManager;

            OptionClassAllInfo=new Dictionary<string, OROptionClass>();

            // A failed load yields an empty or partial list rather than an exception, so the
            // manager can start with no classes.
            var optionClassInfos = InitOptionClassInfo();

            OptionCodes=new Dictionary<string, OROptionCode>();

            for (int i = 0; i < optionClassInfos.Count; i++)
            {
                var optionClass = new OROptionClass(optionClassInfos[i]);
                // Removing before adding keeps exactly one handler attached even if the same
                // delegate were already present.
                optionClass.OnNotifyRefreshMonth -= new OnNotifyRefreshMonthEventHandler(OROptionClass_OnNotifyRefreshMonthEventHandler);
                optionClass.OnNotifyRefreshMonth += new OnNotifyRefreshMonthEventHandler(OROptionClass_OnNotifyRefreshMonthEventHandler);

                OptionClassAllInfo.Add(optionClassInfos[i].Name, optionClass);
            }
            // The same remove-then-add pattern keeps Publish attached once to the shared adapter.
            IuvContext.QuoteAdapter.OnPublished -= Publish;
            IuvContext.QuoteAdapter.OnPublished += Publish;


            // The quotation manager lives in a static cache shared by all instances, so it is
            // created only if no earlier code has set it.
            if (CMOptionBaseDataCache.QuotationsManager == null)
                CMOptionBaseDataCache.QuotationsManager = new CMQuotationManager();
            CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent -= QuotationsManager_OptionPublishEvent;
            CMOptionBaseDataCache.QuotationsManager.OptionPublishEvent += QuotationsManager_OptionPublishEvent;
        }

        /// <summary>
        /// 初始化期权分类信息
        /// </summary>
        public List<OROptionClassInfo> InitOptionClassInfo()
        {
            // If the JSON read throws, this empty list is what gets returned; if the fallback loop
            // throws part-way, the classes copied so far are returned.
            var ocs = new List<OROptionClassInfo>();

            try
            {
                //先从UserOptionClass.json读取
                ocs = JsonHelper.Read<List<OROptionClassInfo>>(Path.Combine(PathConstants.GWFileDirectory, "UserOptionClass.json"));
                // A null result from the user file means no saved configuration, so the default
                // classes from IUVMarketHelper are copied field by field into the local info type.
                if (ocs == null)
                {
                    ocs = new List<OROptionClassInfo>();
                    foreach (OptionClassInfo optionClassInfo in IUVMarketHelper.GetInitOptionClass())
                    {
                        OROptionClassInfo classInfo = new OROptionClassInfo();
                        classInfo.CTPMarketCode = optionClassInfo.CTPMarketCode;
                        classInfo.IUVMarketCode = optionClassInfo.IUVMarketCode;
                        classInfo.MainMarketCode = optionClassInfo.MainMarketCode;
                        classInfo.MainName = optionClassInfo.MainName;
                        classInfo.MarketCode = optionClassInfo.MarketCode;
                        classInfo.MarketType = optionClassInfo.MarketType;
                        classInfo.Name = optionClassInfo.Name;
                        classInfo.UnderlyingMarketCode = optionClassInfo.UnderlyingMarketCode;
                        classInfo.UnderlyingMarketType = optionClassInfo.UnderlyingMarketType;
                        classInfo.UnderlyingCode = optionClassInfo.UnderlyingCode;
                        ocs.Add(classInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged; the caller receives whatever ocs held at the time of the exception.
                UcfContext.LogDebug(string.Format("OPTION_RISK_CLIENT/OROptionManager.cs 根据文件加载分类ocs数据 报错Exception:{0},实例:{1},报错位置:{2}", ex.Message, ex.StackTrace, ex.Source));
            }

            return ocs;
        }

        /// <summary>
        /// 根据期权code获取类型
        /// </summary>
        public string GetTypeFromCode(string optionCode)
        {
            // Null, empty or whitespace-only codes give null before the first character is read,
            // so Substring never sees an empty string.
            if (string.IsNullOrWhiteSpace(optionCode))
            {
                return null;
            }
            string type = null;

            char first = optionCode.Substring(0, 1)[0];
            
            // Only a code starting with a letter can produce a non-null result; the digit branch
            // computes a split but leaves type null.
            if (Char.IsLetter(first))
            {
                // Spaces are removed first, then the string is split at a run anchored at the
                // start made of the characters in the class (letters, '-', ':' and the literal
                // '|'); element 0 is returned.
                string[] strArr = System.Text.RegularExpressions.Regex.Split(optionCode.Replace(" ", ""), @"^[A-Z|a-z|-|:]*");

                if (strArr.Count() >= 1)
                {
                    type = strArr[0];
                }
            }
            else if (Char.IsDigit(first))
            {
                string[] expressions = System.Text.RegularExpressions.Regex.Split(optionCode.Replace(" ", ""), @"^\d*");
            }
            return type;
        }

        /// <summary>
        /// 初始化期权信息(期权合约码以及期权合约码的T型报价)
        /// </summary>
        public void InitOptionInfo(List<ContractCodeQueryResponse> allOptionCodes, List<ContractCodeQueryResponse> allContractCodes)
        {
            List<OROptionClass> optionClassList = new List<OROptionClass>();

            // The matched classes receive the manager's container as an OptionRiskManager, so they
            // share its UnderlyingTypeDict and other state.
            OptionRiskManager optionRiskManager = (this.Container as OptionRiskManager);
            foreach (var code in allOptionCodes)
            {
                string exType = code.ExchangeType;
                string _type = OptionHelper.GetTypeFromCode(code, ((OptionRiskManager)this.Container).UnderlyingTypeDict);

                // A class matches only when its name occurs in the contract type
                // (case-insensitively), equals the type derived from the code, and its CTP market
                // code equals the exchange; with no match FirstOrDefault yields a default pair
                // whose Key is null.
                string optionClassName = OptionClassAllInfo.FirstOrDefault(p => code.ContractType.ToUpper().IndexOf(p.Key.ToUpper(), 0) >= 0 && p.Key == _type && p.Value.CTPMarketCode == code.ExchangeType).Key;

                if (!string.IsNullOrEmpty(optionClassName))
                {
                    OROptionClass curOptionClass = OptionClassAllInfo[optionClassName];
                    // MarketType is overwritten for every matching code, so the exchange of the
                    // last matched code is the one kept.
                    curOptionClass.MarketType = exType;
                    curOptionClass.SetContainer(optionRiskManager);
                    // The underlying is looked up by exact ContractCode; if none exists, null is
                    // passed and AddOptionCode must cope with it.
                    curOptionClass.AddOptionCode(code, allContractCodes.FirstOrDefault(p => p.ContractCode == code.UnderlyingContractCode), allContractCodes);
                    optionClassList.Add(curOptionClass);
                }
            }

            // Every class is processed here, not only those matched in this call, so classes
            // filled by an earlier call are merged and subscribed again.
            foreach (var e in OptionClassAllInfo.Values)
            {
                InitOptionCodes(e);

                if (e.MarketType != "NC" && e.MarketType != "YM")   //上期所、大商所不订阅快照，磨人而且没用
                {
                    InitQuoteSnapshot(e, e.QuoteCodes.Values.ToList());
                    //自订阅T型报价行情
                    GeekAddSubscribe(e);
                }
            }
            // Warning settings are loaded only when an ordinary account exists; without one the
            // classes still get codes and subscriptions.
            var account = (this.Container as QCControl).GetAccount(OptionGroupAccountType.普通账户);
            if (account != null)
            {
                // A class is appended once per matching code, e.g. three codes of one class add it
                // three times; Distinct cuts that to one so LoadWarningSet runs once per class.
                optionClassList = optionClassList.Distinct().ToList();
                foreach (OROptionClass optionClass in optionClassList)
                {
                    optionClass.LoadWarningSet(account);
                }
            }
        }

        /// <summary>
        /// 初始化期权信息(期权合约码以及期权合约码的T型报价)
        /// </summary>
        public void InitStockOptionInfo(List<OptionCodeItem> allOptionCodes, List<ContractCodeQueryResponse> allContractCodes)
        {
            List<OROptionClass> optionClassList = new List<OROptionClass>();

            OptionRiskManager optionRiskManager = (this.Container as OptionRiskManager);
            foreach (var code in allOptionCodes)
            {
                string exType = code.ExchangeType;

                // The first class name contained in the stock code (case-insensitive) wins; if two
                // names both occur, the one the dictionary enumerates first is used.
                string optionClassName = OptionClassAllInfo.Keys.FirstOrDefault(p => code.StockCode.ToUpper().IndexOf(p.ToUpper(), 0) >= 0);

                if (!string.IsNullOrEmpty(optionClassName))
                {
                    OROptionClass curOptionClass = OptionClassAllInfo[optionClassName];
                    curOptionClass.MarketType = exType;
                    curOptionClass.SetContainer(optionRiskManager);
                    curOptionClass.AddStockOptionCode(code, allContractCodes);
                    optionClassList.Add(curOptionClass);
                }
            }

            foreach (var e in OptionClassAllInfo.Values)
            {
                InitOptionCodes(e);

                // The market filter is the opposite of InitOptionInfo's, so the two calls between
                // them snapshot and subscribe each class by market type rather than twice.
                if (e.MarketType == "NC" || e.MarketType == "YM")
                {
                    InitQuoteSnapshot(e, e.QuoteCodes.Values.ToList());
                    //自订阅T型报价行情
                    GeekAddSubscribe(e);
                }
            }
            // Same as InitOptionInfo, but warnings come from the stock account.
            var account = (this.Container as QCControl).GetAccount(OptionGroupAccountType.股票账户);
            if (account != null)
            {
                optionClassList = optionClassList.Distinct().ToList();
                foreach (OROptionClass optionClass in optionClassList)
                {
                    optionClass.LoadWarningSet(account);
                }
            }
        }

        private void InitOptionCodes(OROptionClass curOptionClass)
        {
            // Classes without expirations add nothing, and OptionCodes is left as it was.
            if (curOptionClass == null || curOptionClass.OptionExpirations == null || curOptionClass.OptionExpirations.Count == 0)
            {
                return;
            }

            // Recreated lazily because the setter is public and callers may have cleared it to
            // null.
            if (OptionCodes == null)
            {
                OptionCodes = new Dictionary<string, OROptionCode>();
            }
            foreach (var expiration in curOptionClass.OptionExpirations)
            {
                foreach (var tCode in expiration.OptionTCodes)
                {
                    // A strike whose call or put code is null ends the merge for the whole class,
                    // so its later strikes and expirations are not indexed; GeekAddSubscribe
                    // instead skips only that strike.
                    if (tCode.COptionCode.OptionCode == null || tCode.POptionCode.OptionCode == null)
                    {
                        return;
                    }
                    // Existing keys are overwritten rather than added, so running this again for
                    // the same class does not throw on duplicates.
                    if (OptionCodes.ContainsKey(tCode.COptionCode.OptionCode))
                    {
                        OptionCodes[tCode.COptionCode.OptionCode] = tCode.COptionCode;
                    }
                    else
                    {
                        OptionCodes.Add(tCode.COptionCode.OptionCode, tCode.COptionCode);
                    }

                    if (OptionCodes.ContainsKey(tCode.POptionCode.OptionCode))
                    {
                        OptionCodes[tCode.POptionCode.OptionCode] = tCode.POptionCode;
                    }
                    else
                    {
                        OptionCodes.Add(tCode.POptionCode.OptionCode, tCode.POptionCode);
                    }
                }
            }
        }

        /// <summary>
        /// 根据市场查询对应的类型
        /// </summary>
        public List<OROptionClass> GetOptionClasssByMarket(string marketType)
        {
            // The constructor always creates the dictionary, so in practice a list (possibly
            // empty) is returned; the comparison on MarketType is exact and case-sensitive.
            if (OptionClassAllInfo != null)
            {
                return OptionClassAllInfo.Values.Where(p => p.MarketType == marketType).ToList();
            }
            return null;
        }

        /// <summary>
        /// Linear search over each class's QuoteCodes with an exact key match; the first class
        /// containing the code wins, and callers that uppercase the code first only find classes
        /// whose keys are uppercase.
        /// </summary>
        public OROptionClass GetOptionClassByCode(string strCode)
        {
            foreach (var cur in OptionClassAllInfo.Values)
            {
                if (cur.QuoteCodes.ContainsKey(strCode))
                {
                    return cur;
                }
            }
            return null;
        }

        /// <summary>
        /// 修改选择的模块 
        /// </summary>
        public void ModifySelOptionClass(OROptionClass curOptionClass)
        {
            // Re-selecting the current class raises no event; passing null clears the selection
            // and does raise it.
            if (SelOptionClass == curOptionClass)
            {
                return;
            }
            SelOptionClass = curOptionClass;
            if (OnOptionClassChange != null)
            {
                OnOptionClassChange(SelOptionClass);
            }
        }

        public void OROptionClass_OnNotifyRefreshMonthEventHandler(OROptionClass optionClass)
        {
            // Refresh notifications from classes other than the selected one are dropped.
            if (SelOptionClass != optionClass)
            {
                return;
            }
            // The update is queued on the WPF dispatcher, so it runs later on the UI thread and
            // reads SelOptionClass then; if the selection changed in between, the newly selected
            // class is the one shown.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Nothing happens if the hold-risk region has not been created.
                RiskManager.HoldRiskMonitorRegion?.UpdateHoldMonth(SelOptionClass);
            }));
        }

        /// <summary>
        /// 初始化合约状态信息
        /// </summary>
        /// <param name="e">OROptionClass</param>
        private void InitQuoteSnapshot(OROptionClass e, List<QuoteCode> codes)
        {
            IList<QuoteSnapshot> snapshots = null;
            // A failed snapshot request is swallowed, leaving snapshots null; UpdateSnapshot is
            // still called with that null list.
            try
            {
                snapshots= IuvContext.QuoteAdapter.GetSnapshot(codes);
            }
            catch 
            {
                
            }

           
            // Starts empty; UpdateSnapshot is given it to fill, and each expiration it ends up
            // holding gets its at-the-money code set.
            var lastTimeExpirations = new Dictionary<string, OROptionExpiration>();

            // The initial snapshot is applied before the push subscription below, so the class has
            // prices before live updates arrive.
            e.UpdateSnapshot(lastTimeExpirations, snapshots, false);

            foreach (var expiration in lastTimeExpirations.Values)
            {
                expiration.InitAtmCode();
            }
            //开始推送
            IuvContext.QuoteAdapter.Subscribe(codes, this);
        }

        /// <summary>
        /// Runs for every quote the shared adapter publishes, not only those subscribed by this
        /// manager.
        /// </summary>
        private void Publish(object sender, QuoteSnapshot quoteSnapshot) //发布-行情
        {
            // A quote with last, bid and ask all zero carries no price and is dropped before any
            // lookup.
            if (decimal.Zero == quoteSnapshot.LastPrice && decimal.Zero == quoteSnapshot.BuyPrice && decimal.Zero == quoteSnapshot.SellPrice)
            {
                return;
            }
            // Uses ProdCode exactly as received, unlike the hold path, which uppercases its code.
            var e = GetOptionClassByCode(quoteSnapshot.ProdCode);
            if (e == null)
            {
                return;
            }
            // AddSnapshot receives the result of QuoteSnapshot.Clone, not the adapter's own
            // instance.
            var i = QuoteSnapshot.Clone(quoteSnapshot);
            e.AddSnapshot(i);
        }

        #endregion

        #region  OptionHoldRiskManager

        /// <summary>
        /// 初始化持仓回调函数
        /// </summary>
        public void InitHoldRiskCallBack(ORHoldRiskMonitor holdRiskMonitor)
        {
            // Removing every handler first means calling this again with the same monitor leaves
            // one subscription per event rather than stacking duplicates.
            holdRiskMonitor.OnStockHoldUpdate -= ORHoldRiskMonitor_OnStockHoldUpdate;
            holdRiskMonitor.OnFutuHoldUpdate -= ORHoldRiskMonitor_OnFutuHoldUpdate;
            holdRiskMonitor.OnStockOptionHoldUpdate -= ORHoldRiskMonitor_OnStockOptionHoldUpdate;
            holdRiskMonitor.OnStockHoldReflash -= ORHoldRiskMonitor_OnStockHoldReflash;
            holdRiskMonitor.OnFutuHoldReflash -= ORHoldRiskMonitor_OnFutuHoldReflash;
            holdRiskMonitor.OnStockOptionHoldReflash -= ORHoldRiskMonitor_OnStockOptionHolReflash;

            holdRiskMonitor.OnStockHoldUpdate += ORHoldRiskMonitor_OnStockHoldUpdate;
            holdRiskMonitor.OnFutuHoldUpdate += ORHoldRiskMonitor_OnFutuHoldUpdate;
            holdRiskMonitor.OnStockOptionHoldUpdate += ORHoldRiskMonitor_OnStockOptionHoldUpdate;
            holdRiskMonitor.OnStockHoldReflash += this.ORHoldRiskMonitor_OnStockHoldReflash;
            holdRiskMonitor.OnFutuHoldReflash += this.ORHoldRiskMonitor_OnFutuHoldReflash;
            holdRiskMonitor.OnStockOptionHoldReflash += this.ORHoldRiskMonitor_OnStockOptionHolReflash;
        }

        /// <summary>
        /// 持仓-股票标的-增加
        /// </summary>
        public void ORHoldRiskMonitor_OnStockHoldUpdate(StockHoldInfoQueryResponse info)
        {
            // Stock holdings are always recorded as buy-side with the current amount.
            InsertOptionHold(info.StockCode, EntrustBS.买, info.CurrentAmount);
        }

        public void ORHoldRiskMonitor_OnStockHoldReflash(List<StockHoldInfoQueryResponse> infoList)
        {
            // A refresh is handled as one update per item; a null list does nothing.
            infoList?.ForEach(e => ORHoldRiskMonitor_OnStockHoldUpdate(e));
        }

        /// <summary>
        /// 持仓-期权-增加
        /// </summary>
        public void ORHoldRiskMonitor_OnFutuHoldUpdate(FutureHoldInfoQueryResponse info)
        {
            // Future holdings keep their own buy/sell direction.
            InsertOptionHold(info.ContractCode, info.EntrustBS, info.HoldAmount);
        }

        public void ORHoldRiskMonitor_OnFutuHoldReflash(List<FutureHoldInfoQueryResponse> infoList)
        {
            infoList?.ForEach(e => ORHoldRiskMonitor_OnFutuHoldUpdate(e));
        }

        /// <summary>
        /// 持仓-商品期权-增加
        /// </summary>
        public void ORHoldRiskMonitor_OnStockOptionHoldUpdate(OptionHoldItem info)
        {
            // Two-sided holdings are ignored; any direction other than sell is treated as buy.
            if (info.HoldType == OptionHoldDirection.双边)
            {
                return;
            }
            EntrustBS entrustBS = EntrustBS.买;
            if (info.HoldType == OptionHoldDirection.卖)
            {
                entrustBS = EntrustBS.卖;
            }

            InsertOptionHold(info.OptionCode, entrustBS, info.HoldAmount);
        }

        public void ORHoldRiskMonitor_OnStockOptionHolReflash(List<OptionHoldItem> infoList)
        {
            infoList?.ForEach(e => ORHoldRiskMonitor_OnStockOptionHoldUpdate(e));
        }

        private void InsertOptionHold(string code, EntrustBS eBS, int amount)
        {
            // The class is found with the uppercased code, but the underlying match below compares
            // the code as given, while the option lookup uppercases it again.
            var oRClass = GetOptionClassByCode(code.ToUpper());
            if (oRClass == null)
            {
                return;
            }

            // An underlying match takes precedence; a code that is both an underlying and an
            // option code of the class is queued only as an underlying hold.
            ORSubjectCode OROptionMonthStrickCode = oRClass.UnderlyingCodes?.FirstOrDefault(e => e.SubjectCode == code);
            //标的持仓
            if (OROptionMonthStrickCode != null)
            {
                ORSubjectHoldInfo info = new ORSubjectHoldInfo() { SubjectCode = OROptionMonthStrickCode, BSDirection = eBS, HoldAmount = amount };
                // Underlying holds go on the class's queue with id 4 and option holds with id 2,
                // so the class handles them on its own queue rather than in this handler.
                oRClass.EventQueue.AddEvent(4, info);
            }
            else if (oRClass.OptionCodes.ContainsKey(code.ToUpper()))
            {
                //期权持仓
                OROptionCode optionCode = oRClass.OptionCodes[code.ToUpper()];
                OROptionHoldInfo optionHoldInfo = new OROptionHoldInfo() { OptionCode = optionCode, BSDirection = eBS, HoldAmount = amount };
                oRClass.EventQueue.AddEvent(2, optionHoldInfo);
            }
        }
        #endregion

        #region  T型报价行情


        /// <summary>
        /// 自订阅行情
        /// </summary>
        /// <param name="OptionClass"></param>
        public void GeekAddSubscribe(OROptionClass OptionClass)
        {
            // A null class still produces an empty list, and that empty list is still passed to
            // AddCMSubscribe when a quotation manager exists.
            IList<string> codes = new List<string>();
            if (OptionClass != null)
            {
                foreach (var entiry in OptionClass.OptionExpirations)
                {
                    foreach (var nextCode in entiry.OptionTCodes)
                    {
                        // A strike with a null call or put code is skipped and not subscribed.
                        if (nextCode.COptionCode.OptionCode == null || nextCode.POptionCode.OptionCode == null)
                        {
                            continue;
                        }
                        codes.Add(nextCode.COptionCode.OptionCode);
                        codes.Add(nextCode.POptionCode.OptionCode);
                    }
                }
            }

            // Read from the shared static cache, which the constructor normally sets; returning on
            // null avoids subscribing against a missing manager.
            var mQuotationManager = CMOptionBaseDataCache.QuotationsManager;
            if (mQuotationManager == null)
            {
                return;
            }

            // Call and put codes are added in pairs, so a class with 5 complete strikes subscribes
            // 10 codes under this manager as the subscriber.
            mQuotationManager.AddCMSubscribe(codes, this);
        }


        /// <summary>
        /// 自订阅行情
        /// </summary>
        public void GeekRemoveSubscribe()
        {
            var mQuotationManager = CMOptionBaseDataCache.QuotationsManager;

            // Drops every subscription made by this manager; with no quotation manager it does
            // nothing.
            mQuotationManager?.RemoveCMSubscribe(this);
        }

        /// <summary>
        /// 计算行情结果
        /// </summary>
        private void QuotationsManager_OptionPublishEvent(object sender, CMOptionEventArgs e)
        {
            // A set, so each class is queued once per batch no matter how many of its codes were
            // updated.
            HashSet<OROptionClass> ocs = new HashSet<OROptionClass>();
            foreach (var cmoption in e.OptionCalcRes)
            {
                var curCode = cmoption.OptionCode.ToUpper();
                var oldCode = cmoption.OptionCode;
                // The exact code is tried before its uppercase form; e.g. a result "ab1" against
                // an index holding only "AB1" updates "AB1", and if both keys exist the exact
                // "ab1" is used.
                var isNeedCurCode = OptionCodes.ContainsKey(curCode);
                var isNeedOldCode = OptionCodes.ContainsKey(oldCode);
                string key = "";
                if (isNeedOldCode || isNeedCurCode)
                {
                    key = isNeedOldCode ? oldCode : curCode;

                    // Delta2, LastIV2 and TheoreticalIV2 receive the same values as Delta, LastIV
                    // and TheoreticalIV set further down.
                    OptionCodes[key].Delta2 = cmoption.Delta;
                    OptionCodes[key].LastIV2 = cmoption.LastIV;
                    OptionCodes[key].TheoreticalIV2 = cmoption.TheroeticalIV;

                    // Prices are converted to decimal to match the quote fields filled elsewhere.
                    OptionCodes[key].LastPrice = (decimal)cmoption.LastPrice;
                    OptionCodes[key].BuyPrice = (decimal)cmoption.BidPrice;
                    OptionCodes[key].SellPrice = (decimal)cmoption.AskPrice;

                    OptionCodes[key].TheoreticalIV = cmoption.TheroeticalIV;
                    OptionCodes[key].TheoreticValue = cmoption.TheroeticalPrice;
                    OptionCodes[key].LastIV = cmoption.LastIV;

                    OptionCodes[key].BidIV = cmoption.BidIV;
                    OptionCodes[key].AskIV = cmoption.AskIV;
                    OptionCodes[key].LastPayoff = cmoption.LastPayoff;

                    OptionCodes[key].BidPayoff = cmoption.BidPayoff;
                    OptionCodes[key].AskPayoff = cmoption.AskPayoff;
                    OptionCodes[key].MidIV = cmoption.MidIV;

                    OptionCodes[key].NullableMidIV = cmoption.NullableMidIV;
                    OptionCodes[key].TimeValue = cmoption.TimeValue;
                    OptionCodes[key].IntrinsicValue = cmoption.IntrinsicValue;

                    OptionCodes[key].Delta = cmoption.Delta;
                    OptionCodes[key].Vega = cmoption.Vega;
                    OptionCodes[key].Gamma = cmoption.Gamma;

                    OptionCodes[key].Theta = cmoption.Theta;
                    OptionCodes[key].Rho = cmoption.Rho;
                    OptionCodes[key].Vanna = cmoption.Vanna;

                    // The calculator's Vomma is stored in the option's Volga field.
                    OptionCodes[key].Volga = cmoption.Vomma;
                    OptionCodes[key].Psi = cmoption.Psi;

                    // Runs after every field is written, so hold risk is recomputed from the full
                    // new set of values.
                    OptionCodes[key].UpdateHoldRiskInfo();

                    // The owning class is found through its QuoteCodes with the uppercased key;
                    // codes not present there update the option but queue no class event.
                    OROptionClass curOptionClass = GetOptionClassByCode(key.ToUpper());
                    if (curOptionClass != null)
                    {
                        ocs.Add(curOptionClass);
                    }
                }
            }
            foreach (var optionClass in ocs)
            {
                // One event with id 3 and no payload per affected class, e.g. ten updated codes
                // from one class still produce a single event.
                optionClass.EventQueue.AddEvent(3, null);
            }
        }
        #endregion


        /// <summary>
        /// Only delegates to the base; the container it sets is what InitOptionInfo and
        /// InitStockOptionInfo cast to OptionRiskManager and QCControl.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
    }
}
