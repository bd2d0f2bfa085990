/*
 * Keeps a set of option classes loaded from a JSON config file, or built from market defaults when
 * the reader returns null, and routes option codes, quotes, holdings and pending orders to the
 * class that owns each code. The constructor builds the classes and hooks the quote adapter's
 * publish event. InitOptionInfo and InitStockOptionInfo then add codes to the classes and
 * subscribe their quotes; InitOptionInfo needs Container set first through SetContainer. Holding
 * and order monitors are wired through InitHoldRiskCallBack and InitEntrustCallBack. Their updates
 * find the owning class by scanning each class's quote codes, then either update the underlying
 * directly or queue an event on the class's EventQueue.
 */
using SELLAFEN;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Option 期权管理器
    /// </summary>
    public class OAOptionManager : Region
    {
        /// <summary>
        /// 切换期权类的通知事件
        /// </summary>
        public event OnOptionClassChangeEventHandler OnOptionClassChange;
        /// <summary>
        /// 期权计算结束的通知事件
        /// </summary>
        public event OnOptionCalcFinishedEventHandler OnOptionCalcFinished;

        /// <summary>
        /// 锚组信息：注意 这不是合约对应的合约组！只是合约简称的别名
        /// </summary>
        public Dictionary<string, OAOptionClass> OptionClassAllInfo { get; private set; }
        /// <summary>
        /// 当前选择的期权合约组
        /// </summary>
        public OAOptionClass SelOptionClass { get; private set; }
        /// <summary>
        /// 期权日期列表
        /// </summary>
        public List<OAOptionExpiration> SelOptionExpirations { get; private set; }

        /// <summary>
        /// 持仓监控器
        /// </summary>
        private OAHoldMonitor holdMonitor;
        /// <summary>
        /// 委托监控器
        /// </summary>
        private OAEntrustMonitor entrustMonitor;
        public OAOptionManager()
        {
            // Keys are each entry's Name. Dictionary.Add throws ArgumentException if two config
            // entries share a Name, which aborts construction.
            OptionClassAllInfo = new Dictionary<string, OAOptionClass>();
            //锚组信息：注意 这不是合约对应的合约组！只是合约简称的别名
            var optionClasses = InitOptionClassInfo();
            for (int i = 0; i < optionClasses.Count; i++)
            {
                OAOptionClass tempOptionClass = new OAOptionClass(optionClasses[i]);
                OptionClassAllInfo.Add(optionClasses[i].Name, tempOptionClass);
            }

            //订阅报价回调
            IuvContext.QuoteAdapter.OnPublished += CTPAdapter_OnPublished;
        }
        /// <summary>
        /// 初始化就的配置文件
        /// </summary>
        /// <returns></returns>
        public List<OAOptionClassInfo> InitOptionClassInfo()
        {
            // Starts as an empty list so that, if reading the config throws before assignment, an
            // empty list is returned instead of null. An exception while building the defaults
            // returns the entries added so far.
            var optionClasses = new List<OAOptionClassInfo>();
            try
            {
                //加载历史配置文件
                optionClasses = JsonHelper.Read<List<OAOptionClassInfo>>(Path.Combine(PathHelper.ConfigDir, "OAOptionClass.Config.json"));
                //如果没有历史记录，那么加入一些默认值
                if (optionClasses == null)
                {
                    // Only a null result from the reader triggers the defaults. The defaults are
                    // copied field by field from the market helper's entries.
                    optionClasses = new List<OAOptionClassInfo>();
                    List<OptionClassInfo> classInfos = IUVMarketHelper.GetInitOptionClass();
                    foreach (var classInfo in classInfos)
                    {
                        OAOptionClassInfo optionClassInfo = new OAOptionClassInfo();

                        optionClassInfo.CTPMarketCode = classInfo.CTPMarketCode;
                        optionClassInfo.IUVMarketCode = classInfo.IUVMarketCode;
                        optionClassInfo.MainMarketCode = classInfo.MainMarketCode;

                        optionClassInfo.MainName = classInfo.MainName;
                        optionClassInfo.MarketCode = classInfo.MarketCode;
                        optionClassInfo.MarketType = classInfo.MarketType;
                        optionClassInfo.Name = classInfo.Name;
                        optionClassInfo.UnderlyingMarketCode = classInfo.UnderlyingMarketCode;
                        optionClassInfo.UnderlyingMarketType = classInfo.UnderlyingMarketType;
                        optionClassInfo.UnderlyingCode = classInfo.UnderlyingCode;
                        optionClasses.Add(optionClassInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the list is returned as it stood. The constructor
                // then carries on with fewer classes, or none.
                UcfContext.LogDebug($"ex:{ex.Message},ex.StackTrace:{ex.StackTrace},ex.Source:{ex.Source}");
            }
            return optionClasses;
        }
        /// <summary>
        /// 通过代码获取类型（除了股指期权和商品期权都一样）
        /// </summary>
        /// <param name="optionCode"></param>
        /// <returns></returns>
        public string GetTypeFromCode(string optionCode)
        {
            // Also guarantees the string is non-empty, so Substring(0, 1) below cannot throw.
            if (string.IsNullOrWhiteSpace(optionCode))
                return null;

            string type = null;
            var firstChar = optionCode.Substring(0, 1)[0];
            //上期所 大数
            if (Char.IsLetter(firstChar))
            {
                // "-C-" is turned into "-P-" so calls and puts split alike. Only the second
                // alternative can match: a position after an uppercase letter and before a hyphen.
                // For "CU2101-C-50000" the text becomes "CU2101-P-50000" and splits after the P
                // into "CU2101-P", "" (the empty captured group) and "-50000". The type is
                // "CU2101-P".
                string[] str = Regex.Split(optionCode.Replace("-C-", "-P-"), @"((?=[A-Z])(?=\-)|(?<=[A-Z])(?=\-))");
                if (str.Count() >= 1)
                {
                    type = str[0];
                }
            }
            //商品期权 郑州商品
            else if (Char.IsDigit(firstChar))
            {
                string[] str = Regex.Split(optionCode.Replace("-C-", "-P-"), @"((?=\d)(?=\-)|(?<=\d)(?=\-))");
            }

            return type;
        }

        /// <summary>
        /// 初始化合约信息
        /// </summary>
        /// <param name="allContractCodes"></param>
        public void InitOptionInfo(List<ContractCodeQueryResponse> allOptionCodes, List<ContractCodeQueryResponse> allContractCodes)
        {
            foreach (var code in allOptionCodes)
            {
                var marketType = code.ExchangeType;
                // The cast requires Container to be an OptionArbitrage, otherwise it throws
                // InvalidCastException. Container must therefore be set through SetContainer
                // before this is called.
                var type = OptionHelper.GetTypeFromCode(code, ((OptionArbitrage)Container).UnderlyingTypeDict);

                // Picks the first class whose key appears case-insensitively in ContractType,
                // equals the computed type exactly, and whose CTPMarketCode equals the code's
                // exchange. Codes that match no class are skipped.
                var curOptionClassName = OptionClassAllInfo.FirstOrDefault(p => code.ContractType.ToUpper().IndexOf(p.Key.ToUpper(), 0) >= 0 && p.Key == type && p.Value.CTPMarketCode == code.ExchangeType).Key;
                if (!string.IsNullOrEmpty(curOptionClassName))
                {
                    var curOptionClass = OptionClassAllInfo[curOptionClassName];
                    curOptionClass.MarketType = marketType;

                    // The underlying is looked up by UnderlyingContractCode. When no contract
                    // matches, null is passed to AddOptionCode.
                    var curContractCode = allContractCodes.FirstOrDefault(p => p.ContractCode == code.UnderlyingContractCode);
                    //添加期权合约
                    curOptionClass.AddOptionCode(code, curContractCode, allContractCodes);
                }
            }

            foreach (var optionClass in OptionClassAllInfo.Values)
            {
                // Subscribes every class whose MarketType is neither SHFE nor DCE, including
                // classes that matched no code in this call. InitStockOptionInfo subscribes the
                // complementary set, so a class's MarketType at call time decides which of the two
                // methods subscribes it.
                if (optionClass.MarketType != ExchangeType.SHFE
                    &&
                    optionClass.MarketType != ExchangeType.DCE)
                {
                    SubsribeQuote(optionClass, optionClass.QuoteCodes.Values.ToList());
                }
            }
        }

        /// <summary>
        /// 初始化合约信息
        /// </summary>
        /// <param name="allContractCodes"></param>
        public void InitStockOptionInfo(List<OptionCodeItem> allOptionCodes, List<ContractCodeQueryResponse> allContractCodes)
        {
            foreach (var code in allOptionCodes)
            {
                var marketType = code.ExchangeType;

                // Picks the first key, in enumeration order, that appears case-insensitively in
                // StockCode. There is no exchange check here. A short key contained in several
                // stock codes therefore claims all of them, and a key that is a substring of a
                // longer key can win over it.
                var curOptionClassName = OptionClassAllInfo.Keys.FirstOrDefault(p => code.StockCode.ToUpper().IndexOf(p.ToUpper(), 0) >= 0);
                if (!string.IsNullOrEmpty(curOptionClassName))
                {
                    var curOptionClass = OptionClassAllInfo[curOptionClassName];
                    curOptionClass.MarketType = marketType;

                    //添加期权合约
                    curOptionClass.AddStockOptionCode(code, allContractCodes);
                }
            }

            foreach (var optionClass in OptionClassAllInfo.Values)
            {
                // Only SHFE and DCE classes are subscribed here, the counterpart of the filter in
                // InitOptionInfo.
                if (optionClass.MarketType == ExchangeType.SHFE
                    ||
                    optionClass.MarketType == ExchangeType.DCE)
                {
                    SubsribeQuote(optionClass, optionClass.QuoteCodes.Values.ToList());
                }
            }
        }

        /// <summary>
        /// 修改期权类
        /// </summary>
        /// <param name="curOptionClass"></param>
        public void ModifySelOptionClass(OAOptionClass curOptionClass)
        {
            // Uses reference comparison, so selecting the same instance again raises no event.
            // Passing null is accepted and announced as a change.
            if (SelOptionClass == curOptionClass)
                return;
            SelOptionClass = curOptionClass;

            if (OnOptionClassChange != null)
                OnOptionClassChange(this, SelOptionClass);
        }

        /// <summary>
        /// 通过市场名字找到期权组
        /// </summary>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public List<OAOptionClass> GetOptionClasssByMarket(string marketType)
        {
            if (OptionClassAllInfo != null)
            {
                // Exact, case-sensitive match against the MarketType assigned during
                // initialisation.
                return OptionClassAllInfo.Values.Where(p => p.MarketType == marketType).ToList();
            }
            return null;
        }

        /// <summary>
        /// 根据合约代码查找到对应查找的合约组
        /// </summary>
        /// <param name="strCode"></param>
        /// <returns></returns>
        public OAOptionClass GetOptionClassByCode(string strCode)
        {
            // Linear scan in which the first class whose QuoteCodes holds the key wins. The
            // monitor paths upper-case codes before calling this; the quote callback passes
            // ProdCode as published.
            foreach (var curOptionClass in OptionClassAllInfo.Values)
            {
                if (curOptionClass.QuoteCodes.ContainsKey(strCode))
                    return curOptionClass;
            }
            return null;
        }

        /// <summary>
        /// 订阅报价
        /// </summary>
        /// <param name="optionCodes"></param>
        private void SubsribeQuote(OAOptionClass optionClass, List<QuoteCode> optionCodes)
        {
            IList<QuoteSnapshot> sanpshots = null;
            try
            {
                // A failed snapshot request is swallowed, and UpdateSnapshot is still called with
                // a null list.
                sanpshots = IuvContext.QuoteAdapter.GetSnapshot(optionCodes, null, null);
            }
            catch { }
            // An empty dictionary is handed to UpdateSnapshot. Afterwards InitAtmCode runs on each
            // expiration it now contains.
            Dictionary<string, OAOptionExpiration> expirations = new Dictionary<string, OAOptionExpiration>();
            optionClass.UpdateSnapshot(expirations, sanpshots, false);
            foreach (var expiration in expirations.Values)
            {
                expiration.InitAtmCode();
            }
            // Subscription comes after the snapshot pass, so each class has its initial data
            // before pushes for these codes are requested. Passing this as the subscriber lets
            // CancelSubsribeQuote cancel everything registered by this manager.
            IuvContext.QuoteAdapter.Subscribe(optionCodes, this, SubscribeType.MORE);
        }

        /// <summary>
        /// 取消对期权模块的订阅
        /// </summary>
        private void CancelSubsribeQuote()
        {
            IuvContext.QuoteAdapter.CancelSubscribe(this);
        }

        /// <summary>
        /// 报价推送回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void CTPAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            // The handler receives every snapshot the adapter publishes, not only codes subscribed
            // here. Codes that belong to no class are dropped.
            var optionClass = GetOptionClassByCode(snapshot.ProdCode);
            if (optionClass == null)
                return;

            // The class receives the Clone result, not the instance the adapter published.
            QuoteSnapshot curSnapShot = QuoteSnapshot.Clone(snapshot);
            optionClass.AddSnapshot(curSnapShot);
        }

        /// <summary>
        /// 初始化持仓监听回调
        /// </summary>
        /// <param name="holdMonitor"></param>
        public void InitHoldRiskCallBack(OAHoldMonitor holdMonitor)
        {
            // Removing each handler before adding it keeps a single registration when this is
            // called repeatedly with the same monitor.
            holdMonitor.OnStockHoldUpdate -= OAHoldMonitor_OnStockHoldUpdate;
            holdMonitor.OnFutuHoldUpdate -= ORHoldMonitor_OnFutuHoldUpdate;
            holdMonitor.OnStockOptionHoldUpdate -= ORHoldMonitor_OnStockOptionHoldUpdate;

            holdMonitor.OnStockHoldReflash -= ORHoldMonitor_OnStockHoldReflash;
            holdMonitor.OnFutuHoldReflash -= ORHoldMonitor_OnFutuHoldReflash;
            holdMonitor.OnStockOptionHolReflash -= ORHoldMonitor_OnStockOptionHolReflash;


            holdMonitor.OnStockHoldUpdate += OAHoldMonitor_OnStockHoldUpdate;
            holdMonitor.OnFutuHoldUpdate += ORHoldMonitor_OnFutuHoldUpdate;
            holdMonitor.OnStockOptionHoldUpdate += ORHoldMonitor_OnStockOptionHoldUpdate;

            holdMonitor.OnStockHoldReflash += ORHoldMonitor_OnStockHoldReflash;
            holdMonitor.OnFutuHoldReflash += ORHoldMonitor_OnFutuHoldReflash;
            holdMonitor.OnStockOptionHolReflash += ORHoldMonitor_OnStockOptionHolReflash;
        }

        /// <summary>
        /// 股票持仓回调
        /// </summary>
        /// <param name="info"></param>
        public void OAHoldMonitor_OnStockHoldUpdate(StockHoldInfoQueryResponse info)
        {
            // Stock holdings are always recorded as Buy, using CurrentAmount.
            UpdateHoldInfo(info.StockCode, OptionHoldDirection.Buy, info.CurrentAmount);
        }

        /// <summary>
        /// 期权持仓回调
        /// </summary>
        /// <param name="info"></param>
        public void ORHoldMonitor_OnFutuHoldUpdate(FutureHoldInfoQueryResponse info)
        {
            // Any EntrustBS other than Buy is recorded as Sell.
            UpdateHoldInfo(info.ContractCode, info.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Buy : OptionHoldDirection.Sell, info.HoldAmount);
        }

        /// <summary>
        /// 期权持仓回调
        /// </summary>
        /// <param name="info"></param>
        public void ORHoldMonitor_OnStockOptionHoldUpdate(OptionHoldItem info)
        {
            // Buy and Sell pass through unchanged; any other HoldType becomes Covered.
            UpdateHoldInfo(info.OptionCode, info.HoldType == OptionHoldDirection.Buy ? OptionHoldDirection.Buy : info.HoldType == OptionHoldDirection.Sell ? OptionHoldDirection.Sell : OptionHoldDirection.Covered, info.HoldAmount);
        }

        /// <summary>
        /// 股票持仓回调
        /// </summary>
        /// <param name="info"></param>
        public void ORHoldMonitor_OnStockHoldReflash(List<StockHoldInfoQueryResponse> infoList)
        {
            // Replays each item through the single-item handler; a null list is ignored.
            infoList?.ForEach(e => OAHoldMonitor_OnStockHoldUpdate(e));
        }

        /// <summary>
        /// 期权持仓回调
        /// </summary>
        /// <param name="infoList"></param>
        public void ORHoldMonitor_OnFutuHoldReflash(List<FutureHoldInfoQueryResponse> infoList)
        {
            infoList?.ForEach(e => ORHoldMonitor_OnFutuHoldUpdate(e));
        }

        /// <summary>
        /// 期权持仓回调
        /// </summary>
        /// <param name="infoList"></param>
        public void ORHoldMonitor_OnStockOptionHolReflash(List<OptionHoldItem> infoList)
        {
            infoList?.ForEach(e => ORHoldMonitor_OnStockOptionHoldUpdate(e));
        }

        /// <summary>
        /// 更新持仓数据
        /// </summary>
        /// <param name="code">期权代码</param>
        /// <param name="direction">方向0买1卖</param>
        /// <param name="amount">数量</param>
        private void UpdateHoldInfo(string code, OptionHoldDirection direction, int amount)
        {
            // The class is found with the upper-cased code, but SubjectCode below is compared with
            // the code as given. Underlying matching is therefore case-sensitive, while the option
            // lookup is not.
            var optionClass = this.GetOptionClassByCode(code.ToUpper());
            if (optionClass == null) return;
            //是否是标的持仓信息
            var subjectCode = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode == code);
            if (subjectCode != null)
            {
                var bsDirection = EntrustBS.Buy;
                // For an underlying, only Buy and Sell update the hold. A Covered direction leaves
                // it unchanged, and the option branch is not tried.
                if (direction == OptionHoldDirection.Buy || direction == OptionHoldDirection.Sell)
                {
                    bsDirection = (direction == OptionHoldDirection.Buy ? EntrustBS.Buy : EntrustBS.Sell);
                    subjectCode.UpdateHold(bsDirection, amount);
                    return;
                }
            }
            else if (optionClass.OptionCodes.ContainsKey(code.ToUpper()))
            {
                var curOptionCode = optionClass.OptionCodes[code.ToUpper()];

                OAOptionHoldInfo optionHoldInfo = new OAOptionHoldInfo();
                optionHoldInfo.OptionCode = curOptionCode;
                optionHoldInfo.BSDirection = direction;
                optionHoldInfo.HoldAmount = amount;

                // Option holdings are not applied directly. They are queued on the class's
                // EventQueue with tag 2; pending-order changes use tag 3.
                optionClass.EventQueue.AddEvent(2, optionHoldInfo);
            }
        }

        /// <summary>
        /// 初始化委托回调函数
        /// </summary>
        /// <param name="entrustMonitor"></param>
        public void InitEntrustCallBack(OAEntrustMonitor entrustMonitor)
        {
            // Removes each handler before adding it, the same as InitHoldRiskCallBack, so repeated
            // calls do not double-register.
            entrustMonitor.OnStockEntrustUpdate -= EntrustMonitor_OnStockEntrustUpdate;
            entrustMonitor.OnStockEntrustUpdate += EntrustMonitor_OnStockEntrustUpdate;

            entrustMonitor.OnFutuEntrustUpdate -= EntrustMonitor_OnFutuEntrustUpdate;
            entrustMonitor.OnFutuEntrustUpdate += EntrustMonitor_OnFutuEntrustUpdate;

            entrustMonitor.OnStockOptionEntrustUpdate -= EntrustMonitor_OnStockOptionEntrustUpdate;
            entrustMonitor.OnStockOptionEntrustUpdate += EntrustMonitor_OnStockOptionEntrustUpdate;
        }

        /// <summary>
        /// 股票委托
        /// </summary>
        /// <param name="info"></param>
        private void EntrustMonitor_OnStockEntrustUpdate(StockEntrustQueryResponse info, int historyHangAmount, int hangAmountDiff, OptionGroupChangeType hangType)
        {
            // Any stock EntrustBS other than Buy becomes Sell. A buy maps to Long and a sell to
            // Short.
            var eBS = info.EntrustBS == EntrustBS.Buy ? EntrustBS.Buy : EntrustBS.Sell;
            var fBS = eBS == EntrustBS.Buy ? FuturesDirection.Long : FuturesDirection.Short;
            UpdateEntrustInfo(info.StockCode, info.EntrustPrice, eBS, fBS, info.EntrustAmount, hangAmountDiff);
        }

        /// <summary>
        /// 期权委托
        /// </summary>
        /// <param name="info"></param>
        private void EntrustMonitor_OnFutuEntrustUpdate(FutureEntrustQueryResponse info, int historyHangAmount, int hangAmountDiff, OptionGroupChangeType hangType)
        {
            var eBS = info.EntrustBS;
            var fBS = info.FuturesDirection;
            // Futures orders already carry both directions, so they are forwarded unchanged.
            UpdateEntrustInfo(info.ContractCode, info.EntrustPrice, eBS, fBS, info.EntrustAmount, hangAmountDiff);
        }

        /// <summary>
        /// 期权委托
        /// </summary>
        /// <param name="info"></param>
        private void EntrustMonitor_OnStockOptionEntrustUpdate(OptionEntrustItem info, int historyHangAmount, int hangAmountDiff, OptionGroupChangeType hangType)
        {
            var eBS = info.EntrustBS;
            // EntrustOC Long stays Long; any other value becomes Short. Like the other entrust
            // handlers, only hangAmountDiff is forwarded; historyHangAmount and hangType are not.
            var fBS = info.EntrustOC == FuturesDirection.Long ? FuturesDirection.Long : FuturesDirection.Short;
            UpdateEntrustInfo(info.OptionCode, info.EntrustPrice, eBS, fBS, info.EntrustAmount, hangAmountDiff);
        }

        /// <summary>
        /// 更新委托数据
        /// </summary>
        /// <param name="code"></param>
        /// <param name="price"></param>
        /// <param name="BSDirection"></param>
        /// <param name="OCDirection"></param>
        /// <param name="amount"></param>
        private OAOptionCode UpdateEntrustInfo(string code, double price, EntrustBS BSDirection, FuturesDirection OCDirection, int amount, int diffAmount)
        {
            // Pending orders are applied to the class whose quote codes contain the code. Codes
            // that belong to no class are ignored.
            var optionClass = this.GetOptionClassByCode(code.ToUpper());
            if (optionClass == null) return null;
            //是否是标的挂单信息
            OAOptionCode optionCode = null;
            // SubjectCode is compared with the code's original casing, while OptionCodes is
            // checked with the upper-cased code.
            var subjectCode = optionClass.UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode == code);
            if (subjectCode != null)
            {
                subjectCode.UpdateHangAmount(BSDirection, OCDirection, diffAmount);
                // The conversion from double to decimal throws OverflowException for NaN, infinity
                // or values outside decimal's range.
                subjectCode.LastHangPrice = (decimal)price;
            }
            else if (optionClass.OptionCodes.ContainsKey(code.ToUpper()))
            {
                optionCode = optionClass.OptionCodes[code.ToUpper()];
                // The queued event carries only the buy/sell direction and the amount change;
                // OCDirection and price are not included.
                OAOptionHangInfo optionHangInfo = new OAOptionHangInfo();
                optionHangInfo.OptionCode = optionCode;
                optionHangInfo.BSDirection = BSDirection;
                optionHangInfo.DiffAmount = diffAmount;
                optionClass.EventQueue.AddEvent(3, optionHangInfo);
            }
            // Returns the option code only when the option branch ran. It returns null for
            // underlyings and unknown codes, and the handlers in this class ignore the return
            // value.
            return optionCode;
        }

        public override void SetContainer(IContainer container)
        {
            // InitOptionInfo reads Container, so this must run before InitOptionInfo.
            base.SetContainer(container);
        }
    }
}
