/*
 * Keeps an in-memory cache of each user's positions and combined positions, and keeps their price,
 * market value and income current from live quotes. Positions arrive in one of two ways. Trade-API
 * queries (ReqQryHold, ReqQryHoldComb) flow through OnRspQryHold/SetHold and OnRspQryCombHold. For
 * users with IsTradeCalc, TradeCalcService position events arrive through CalcInvestorPosition.
 * Each new position is stored once per user and hold key in HoldTDic, and the same object is
 * appended to the flat AllUserHold list before a quote subscription is requested for its code.
 * Incoming snapshots go to the stop-loss manager and, when FundRealTimeCalc is on, update every
 * matching cached position; updates are reported to ClientService.
 */
using Prironor.Api.CmdApi;
using Prironor.Api.CmdApi.Api;
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using HSUCF.Lang;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Business.Core.Services.Detail
{
    public class HoldsMgr : IQuoteSubscriber
    {
        /// <summary>
        /// The constructor has no access modifier and is therefore private, so GetInstance is the
        /// only way to reach the instance; Lazy builds it once, on first use, with thread-safe
        /// initialization by default.
        /// </summary>
        private static Lazy<HoldsMgr> singleton = new Lazy<HoldsMgr>(() => new HoldsMgr());
        public static HoldsMgr GetInstance()
        {
            return singleton.Value;
        }

        /// <summary>
        /// 持仓数据
        /// </summary>
        private ConcurrentDictionary<UserBase, UserHoldCache> holdCoreDataDict = new ConcurrentDictionary<UserBase, UserHoldCache>();

        /// <summary>
        /// 所有用户持仓数据
        /// </summary>
        private List<RspQryHold> AllUserHold = new List<RspQryHold>();
        /// <summary>
        /// 所有套利持仓
        /// </summary>
        private List<RspCombHold> AllUserCombHold = new List<RspCombHold>();

        /// <summary>
        /// Maps each user to its hold key (GetHoldKey) and cached position. The values are the same
        /// instances held in AllUserHold, so updates copy fields into the cached object instead of
        /// replacing it. SetHold fills it for non-IsTradeCalc users and CalcInvestorPosition for
        /// IsTradeCalc users.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspQryHold>> HoldTDic = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspQryHold>>();
        /// <summary>
        /// Uses the same per-user layout for combined positions and is filled by OnRspQryCombHold;
        /// its values are the instances held in AllUserCombHold.
        /// </summary>
        private ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspCombHold>> CombHoldTDic = new ConcurrentDictionary<UserBase, ConcurrentDictionary<string, RspCombHold>>();

        /// <summary>
        /// Receives every quote snapshot and every newly cached position, the latter through
        /// addHoldToAllHoldList.
        /// </summary>
        private HoldStopLossProfitMgr holdStopMgr;


        /// <summary>
        /// This subscription handle is passed to ReqSubHq for each new position, and its
        /// QuoteReceived event drives QuoteReceived below.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// Each handler is removed before it is added, so the shared services hold at most one
        /// registration from this instance; removing a handler that is not attached does nothing.
        /// </summary>
        HoldsMgr()
        {
            holdStopMgr = new HoldStopLossProfitMgr();
            ClientService.GetInstance().CodeInfoInitNotify -= CalAveragePrice;
            ClientService.GetInstance().CodeInfoInitNotify += CalAveragePrice;

            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= CalcInvestorPosition;
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += CalcInvestorPosition;

            // The subscriber name is the type name, "HoldsMgr".
            QuoteSubscriber = new QuoteSubscriber { Subscriber = this.GetType().Name };
            QuoteSubscriber.QuoteReceived += QuoteReceived;
        }

        /// <summary>
        /// 处理快照数据
        /// </summary>
        /// <param name="obj"></param>
        private void QuoteReceived(RspQryHQSnapshot obj)
        {
            // The stop-loss manager sees every snapshot, whatever FundRealTimeCalc says; only the
            // profit recalculation depends on that flag.
            this.holdStopMgr.PushQuote(obj);
            if (ConfigManager.GetInstance().BizConfig.FundRealTimeCalc)
            {
                CalcHoldProfit(obj);
            }
        }
        /// <summary>
        /// Re-entrancy flag for CalcHoldProfit. A snapshot that arrives while a calculation is
        /// running is dropped, not queued, and the next snapshot for that code recalculates. Every
        /// exit path of CalcHoldProfit resets it, and any new early return must do the same or no
        /// later calculation will run.
        /// </summary>
        private bool isCaling = false;
        /// <summary>
        /// 计算盈亏
        /// </summary>
        public void CalcHoldProfit(RspQryHQSnapshot value)
        {
            // Chooses a price from the snapshot, then recomputes LastPrice, MarketValue,
            // HoldIncome and HoldIncomeFloat for every cached position with that code. It finishes
            // with one SetHoldProfitNotify per fund account touched.
            if (isCaling) return;
            isCaling = true;
            if (value == null)
            {
                isCaling = false;
                return;
            }
            // A value below 1e-6 counts as missing, so the price falls back from LastPx to
            // PrevSettlement to PreClosePx. For example, LastPx 0 with PrevSettlement 3500 gives
            // calcPrice 3500. If all three are missing, nothing is updated.
            double calcPrice = value.LastPx;
            if (calcPrice < 1e-6)
            {
                calcPrice = value.PrevSettlement;
            }
            if (calcPrice < 1e-6)
            {
                calcPrice = value.PreClosePx;
            }
            if (calcPrice < 1e-6)
            {
                isCaling = false;
                return;
            }
            BusiType busiType = BusiType.BUSINESS_OTHER;
            List<RspQryHold> clist;
            // The matches are copied out under the lock, but the loop below writes into the shared
            // position objects, and other readers of AllUserHold see those writes.
            lock (AllUserHold)
            {
                clist = AllUserHold.Where(p => p.EntrustCode == value.Code).ToList();
            }
            // Collects the distinct fund accounts among the matches, each with its money type,
            // where the last one seen wins. Each account is then notified once, however many of
            // its positions matched.
            var fundAccountDic = new Dictionary<string, string>();
            foreach (var item in clist)
            {
                fundAccountDic[item.FundAccount] = item.MoneyType;
                item.LastPrice = calcPrice;
                // The branch depends on the snapshot's product type, not the position's, so every
                // match takes the same branch and busiType ends with one value for the call. With
                // no matches it stays BUSINESS_OTHER, but no notification is sent.
                switch (value.ProductType)
                {
                    case QuotedProductType.STOCK: //股票 先留着
                        // When CostPrice is zero or below, HoldIncomeFloat keeps its old value,
                        // and HoldIncome is still copied from it.
                        if (item.CostPrice > 0)
                        {
                            item.HoldIncomeFloat = (calcPrice - item.CostPrice) * item.HoldAmount;
                        }

                        item.HoldIncome = item.HoldIncomeFloat;
                        item.MarketValue = item.HoldAmount * calcPrice;
                        busiType = BusiType.BUSINESS_STOCK;
                        break;
                    case QuotedProductType.LOF:
                        item.HoldIncome = 0;
                        // The value is rounded to the snapshot's Digits, or to 4 places when
                        // Digits is 0. Example: price 2.5, HoldAmount 1000 and ContractUnit 1 give
                        // mValue 2500. With CostPrice 2.3, a buy gets HoldIncomeFloat 200, and a
                        // sell gets MarketValue -2500 and HoldIncomeFloat -200.
                        double mValue = Math.Round(calcPrice * item.HoldAmount * value.ContractUnit, value.Digits == 0 ? 4 : value.Digits);
                        if (item.EntrustBs == EntrustBsType.BSBS_Buy)
                        {
                            item.MarketValue = mValue;
                        }
                        else
                        {
                            // Sell-side positions carry a negative market value. HoldIncomeFloat
                            // below is cost minus market value for them.
                            item.MarketValue = -mValue;
                        }
                        item.HoldIncomeFloat = Math.Round((item.EntrustBs == EntrustBsType.BSBS_Buy ? 1 : -1) * (mValue - item.CostPrice * item.HoldAmount * value.ContractUnit), value.Digits == 0 ? 4 : value.Digits);
                        busiType = BusiType.BUSINESS_LOF;
                        break;
                    // Example for a sell: price 0.12, CostPrice 0.15, HoldAmount 3 and
                    // ContractUnit 10000 give MarketValue -3600 and HoldIncomeFloat
                    // (0.15-0.12)*3*10000 = 900. A direction other than buy or sell keeps the
                    // positive market value and its old income.
                    case QuotedProductType.OPTION: //期权
                        item.HoldIncome = 0;
                        item.MarketValue = calcPrice * item.HoldAmount * value.ContractUnit;
                        if (item.EntrustBs == EntrustBsType.BSBS_Buy)
                        {
                            if (item.CostPrice > 0)
                            {
                                item.HoldIncomeFloat = (calcPrice - item.CostPrice) * item.HoldAmount * value.ContractUnit;
                            }
                        }
                        else if (item.EntrustBs == EntrustBsType.BSBS_Sell)
                        {
                            item.MarketValue = item.MarketValue * -1;
                            if (item.CostPrice > 0)
                            {
                                item.HoldIncomeFloat = (item.CostPrice - calcPrice) * item.HoldAmount * value.ContractUnit;
                            }
                        }
                        busiType = BusiType.BUSINESS_FUTURES;
                        break;
                    // Gold futures and every other product type use the same futures formula; only
                    // busiType differs.
                    case QuotedProductType.GOLD_FUTURES:
                        CalFutuIncome(item, calcPrice, value.ContractUnit);
                        busiType = BusiType.BUSINESS_GOLD;
                        break;
                    default: // 国内期货
                        CalFutuIncome(item, calcPrice, value.ContractUnit);
                        busiType = BusiType.BUSINESS_FUTURES;
                        break;
                }
            }

            // Notifications go out only after every matched position is updated, so the receiver
            // sees new figures for the whole account.
            foreach (var item in fundAccountDic)
            {
                ClientService.GetInstance().SetHoldProfitNotify(busiType, item.Key, item.Value);
            }

            isCaling = false;
        }

        #region 计算逻辑
        /// <summary>
        /// 计算期货盈亏
        /// </summary>
        /// <param name="hold"></param>
        /// <param name="calcPrice"></param>
        /// <param name="contractUnit"></param>
        private void CalFutuIncome(RspQryHold hold, double calcPrice, double contractUnit)
        {
            // Futures income excludes the TAS part: the gain of TASPositionVolumn at
            // TASPositionPrice is subtracted before the result is scaled by contractUnit. Buy
            // example: price 3510, CostPrice 3500, HoldAmount 2, TASPositionPrice 3505,
            // TASPositionVolumn 1 and contractUnit 10 give asrgellocIncome 5 and HoldIncomeFloat
            // (10*2-5)*10 = 150. HoldIncomeFloat is based on CostPrice and HoldIncome on
            // AveragePrice.
            if (hold.EntrustBs == EntrustBsType.BSBS_Buy)
            {
                double asrgellocIncome = ((calcPrice - hold.TASPositionPrice) * hold.TASPositionVolumn);//套利账户的总盈亏（估算）
                if (hold.CostPrice > 0)
                {
                    hold.HoldIncomeFloat = (((calcPrice - hold.CostPrice) * hold.HoldAmount) - asrgellocIncome) * contractUnit;
                }
                // HoldIncome is computed only when AveragePrice > 0, as on the sell side below.
                if (hold.AveragePrice > 0)
                {
                    hold.HoldIncome = (((calcPrice - hold.AveragePrice) * hold.HoldAmount) - asrgellocIncome) * contractUnit;
                }
            }
            else if (hold.EntrustBs == EntrustBsType.BSBS_Sell)
            {
                double asrgellocIncome = ((hold.TASPositionPrice - calcPrice) * hold.TASPositionVolumn);//套利账户的总盈亏（估算）
                if (hold.CostPrice > 0)
                {
                    hold.HoldIncomeFloat = (((hold.CostPrice - calcPrice) * hold.HoldAmount) - asrgellocIncome) * contractUnit;
                }
                if (hold.AveragePrice > 0)
                {
                    hold.HoldIncome = (((hold.AveragePrice - calcPrice) * hold.HoldAmount) - asrgellocIncome) * contractUnit;
                }
            }
        }

        /// <summary>
        /// 深圳持仓均价 =（持仓成本除以持仓手数）除以 合约单位
        /// </summary>
        private void CalAveragePrice(CodeInfoInit info)
        {
            // Runs when ClientService raises CodeInfoInitNotify. It loops over a copy of
            // AllUserHold but writes into the shared position objects. Zero-amount positions are
            // skipped, which also keeps the division below from using a zero amount.
            foreach (RspQryHold item in GetAllHolds())
            {
                if (item.HoldAmount == 0)
                {
                    continue;
                }
                // Only positions with ExchangeType "10" or "20" are recalculated; all others keep
                // their AveragePrice.
                if ("10" != item.ExchangeType && "20" != item.ExchangeType)
                {
                    continue;
                }
                RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                if (hq != null)
                {
                    item.LastPrice = hq.LastPx;
                    // AveragePrice is CostPrice / HoldAmount / ContractUnit, rounded to Digits, or
                    // to 4 places when Digits is 0. For example, CostPrice 50000, HoldAmount 10
                    // and ContractUnit 100 give 50. Without a last quote the position is left
                    // unchanged.
                    item.AveragePrice = Math.Round(item.CostPrice / item.HoldAmount / hq.ContractUnit, hq.Digits == 0 ? 4 : hq.Digits);
                }
            }
        }
        #endregion
        /// <summary>
        /// Turns one TradeCalcService position into a RspQryHold, merges it into HoldTDic and
        /// AllUserHold in the same way as SetHold, and notifies ClientService. It acts only for
        /// users with IsTradeCalc, whom SetHold turns away, so each user's cached positions come
        /// from exactly one of the two paths.
        /// </summary>
        private void CalcInvestorPosition(CalcInvestorPosition position)
        {
            // When an operator user is logged in, every calculated position is attributed to it;
            // the lookups below run only when there is none.
            UserBase user = UserLoginMgr.GetInstance().GetUserOperator();
            if (user == null)
            {
                BusiType busiType = PublicDataService.GetInstance().GetCodeType(position.InstrumentID, position.ExchangeID);
                // A position of another business than its account's (an option account's
                // underlying shares) belongs to the account that holds it.
                user = ClientService.GetInstance().GetUserBaseByBusiType(busiType, position.FundAccount) ?? UserLoginMgr.GetInstance().GetUserBase(position.FundAccount);
            }
            if (user == null || !user.IsTradeCalc)
            {
                return;
            }
            if (user != null)
            {
                RspQryHold hold = new RspQryHold();
                hold.BrokerId = position.BrokerID;
                hold.FundAccount = position.FundAccount;
                hold.ExchangeType = position.ExchangeID;

                hold.EntrustCode = position.InstrumentID;
                hold.EntrustBs = position.Direction;
                hold.Hedge = position.HedgeType;
                hold.HoldAmount = position.Position;//总持仓
                hold.EnableAmount = position.Position - position.PositionFrozen;//可用 总持仓-今冻结-昨冻结
                hold.CurrentAmount = position.TodayPosition;
                hold.RealEnableAmount = position.TodayPosition - position.TodayPositionFrozen;//真实可用
                hold.OpenCost = position.OpenCost;
                hold.CostBalace = position.PositionCost;
                // MoneyType is fixed to "0" for every calculated position, and it is the value
                // CalcHoldProfit reports per fund account.
                hold.MoneyType = "0";
                #region 新增处理查询的时候同时处理持仓的费用信息
                var hq = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                if (hq != null)
                {
                    hold.CodeName = hq.CodeName;
                    hold.OptionType = hq.OptionsType;
                }
                // Missing prices are derived from totals, but only with a positive amount and a
                // quote: CostPrice = OpenCost / HoldAmount / ContractUnit and AveragePrice =
                // CostBalace / HoldAmount / ContractUnit. For example, OpenCost 700000, HoldAmount
                // 2 and ContractUnit 10 give CostPrice 35000.
                if (hold.AveragePrice == 0 || hold.CostPrice == 0)
                {
                    if (hold.HoldAmount > 0 && hq != null)
                    {
                        if (hold.CostPrice == 0)
                        {
                            hold.CostPrice = hold.OpenCost / hold.HoldAmount / hq.ContractUnit;
                        }
                        if (hold.AveragePrice == 0)
                        {
                            hold.AveragePrice = hold.CostBalace / hold.HoldAmount / hq.ContractUnit;
                        }
                        // For LOF, CostPrice is replaced by AveragePrice whenever this block runs,
                        // even if CostPrice was already set.
                        if (hq.ProductType == QuotedProductType.LOF)
                        {
                            hold.CostPrice = hold.AveragePrice;//港股这里进行一次修正
                        }
                    }
                }
                #endregion

                ConcurrentDictionary<string, RspQryHold> tDic = null;
                HoldTDic.TryGetValue(user, out tDic);
                if (tDic == null)
                {
                    tDic = new ConcurrentDictionary<string, RspQryHold>();
                    HoldTDic.TryAdd(user, tDic);
                }
                var key = hold.GetHoldKey();
                RspQryHold cacheHold = null;
                tDic.TryGetValue(key, out cacheHold);
                bool isNotify = false;
                // For a new key, the built object itself is stored, whereas SetHold stores a copy.
                // It is appended to AllUserHold and the stop-loss manager, and quotes for its code
                // are requested. Later events for the key only update this object.
                if (cacheHold == null)
                {
                    isNotify = true;
                    cacheHold = hold;
                    hold.UserInfo = user;
                    tDic.TryAdd(key, hold);
                    //增加持仓列表
                    addHoldToAllHoldList(hold);
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, hold.EntrustCode, hold.ExchangeType);
                }
                // ContractInfo, ExchangeType and ProductType are filled from the quote the first
                // time one exists. A position cached before its quote arrived picks them up on a
                // later event.
                if (cacheHold.ContractInfo == null)
                {
                    cacheHold.ContractInfo = hq;
                }
                //处理 ExchangeType ProductType
                if (cacheHold.ProductType == QuotedProductType.Unknown && hq != null)
                {
                    cacheHold.ExchangeType = hq.ExchangeType;
                    cacheHold.ProductType = hq.ProductType;
                }

                // Only the compared fields decide whether ClientService is told. RealEnableAmount,
                // HoldIncome and HoldIncomeFloat are copied along, but a change in them alone
                // sends nothing. For a new key the object is compared with itself, so isNotify is
                // already true from above.
                if (cacheHold.EnableAmount != hold.EnableAmount || cacheHold.CurrentAmount != hold.CurrentAmount || cacheHold.HoldAmount != hold.HoldAmount || cacheHold.CostPrice != hold.CostPrice || cacheHold.AveragePrice != hold.AveragePrice || cacheHold.HoldMargin != hold.HoldMargin || cacheHold.TASPositionVolumn != hold.TASPositionVolumn || cacheHold.TASPositionPrice != hold.TASPositionPrice || cacheHold.CanCombAmount != hold.CanCombAmount)
                {
                    isNotify = true;
                    cacheHold.HoldAmount = hold.HoldAmount;
                    cacheHold.EnableAmount = hold.EnableAmount;
                    cacheHold.RealEnableAmount = hold.RealEnableAmount;
                    cacheHold.CurrentAmount = hold.CurrentAmount;
                    cacheHold.AveragePrice = hold.AveragePrice;
                    cacheHold.CostPrice = hold.CostPrice;
                    cacheHold.HoldIncome = hold.HoldIncome;
                    cacheHold.HoldIncomeFloat = hold.HoldIncomeFloat;
                    cacheHold.HoldMargin = hold.HoldMargin;
                    cacheHold.TASPositionPrice = hold.TASPositionPrice;
                    cacheHold.TASPositionVolumn = hold.TASPositionVolumn;
                    cacheHold.CanCombAmount = hold.CanCombAmount;
                }
                if (isNotify)
                {
                    ClientService.GetInstance().SetRspQryHold(cacheHold);
                }
            }
        }
        #region 内部方法
        /// <summary>
        /// Every cached position passes here once, when its key first appears, and the stop-loss
        /// manager is given the same object.
        /// </summary>
        private void addHoldToAllHoldList(RspQryHold hold)
        {
            lock (AllUserHold)
            {
                AllUserHold.Add(hold);
            }
            holdStopMgr.AddHoldStopLossProfit(hold);
        }

        /// <summary>
        /// Combined positions are only added to the flat list; they are not passed to the stop-loss
        /// manager.
        /// </summary>
        private void addCombHoldToAllHoldList(RspCombHold hold)
        {
            lock (AllUserCombHold)
            {
                AllUserCombHold.Add(hold);
            }
        }
        #endregion

        /// <summary>
        /// 清空所有用户持仓
        /// </summary>
        internal void ClearAllHolds()
        {
            // A position reported after this counts as new: it is cached again, re-added to the
            // list and subscribed again. This method does not touch combined positions,
            // holdCoreDataDict or the stop-loss manager.
            lock (AllUserHold)
            {
                // The flat list and HoldTDic are both cleared, so later holds are added back.
                AllUserHold.Clear();
                HoldTDic.Clear();
            }
        }

        /// <summary>
        /// 获得所有用户的持仓
        /// </summary>
        /// <returns></returns>
        internal List<RspQryHold> GetAllHolds()
        {
            // Returns a copy of the list taken under the lock, so callers can enumerate it freely.
            // The positions in it are the cached objects themselves, so changes to them show in
            // the cache.
            List<RspQryHold> list = new List<RspQryHold>();
            lock (AllUserHold)
            {
                list = AllUserHold.ToList<RspQryHold>();
            }
            return list;
        }
        internal List<RspCombHold> GetAllCombHolds()
        {
            // Same snapshot copy as GetAllHolds, for combined positions.
            List<RspCombHold> list = new List<RspCombHold>();
            lock (AllUserCombHold)
            {
                list = AllUserCombHold.ToList<RspCombHold>();
            }
            return list;
        }

        /// <summary>
        /// 获得账户持仓
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal List<RspQryHold> GetHoldByUserBase(UserBase info)
        {
            List<RspQryHold> clist = new List<RspQryHold>();
            lock (AllUserHold)
            {
                // Positions are matched by GetUserKey, not by UserBase reference, and info must
                // not be null.
                clist = AllUserHold.Where(x => x.GetUserKey() == info.GetUserKey()).ToList();
            }
            return clist;
        }

        /// <summary>
        /// 获得账户持仓
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal List<RspCombHold> GetCombHoldByUserBase(UserBase info)
        {
            List<RspCombHold> clist = new List<RspCombHold>();
            lock (AllUserCombHold)
            {
                clist = AllUserCombHold.Where(x => x.GetUserKey() == info.GetUserKey()).ToList();
            }
            return clist;
        }

        /// <summary>
        /// 获得核心 本地持仓
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal List<RspQryHold> GetCoreHoldByUserBase(UserBase info)
        {
            List<RspQryHold> clist = new List<RspQryHold>();
            UserHoldCache holdCache;
            // Reads the raw per-user cache that OnRspQryHold fills for every user, including
            // IsTradeCalc users whose query rows never reach HoldTDic. Returns an empty list for
            // an unknown user.
            if (holdCoreDataDict.TryGetValue(info, out holdCache) && holdCache != null)
            {
                return holdCache.GetHolds();
            }
            return clist;
        }
        internal List<RspQryHold> GetHoldByTraderID(string traderID)
        {
            List<RspQryHold> clist = new List<RspQryHold>();
            lock (AllUserHold)
            {
                // Positions are matched on TraderId with string equality, so a null traderID
                // matches positions whose TraderId is null.
                clist = AllUserHold.Where(x => x.TraderId == traderID).ToList();
            }
            return clist;
        }
        internal List<RspCombHold> GetCombHoldByTraderID(string traderID)
        {
            List<RspCombHold> clist = new List<RspCombHold>();
            lock (AllUserCombHold)
            {
                clist = AllUserCombHold.Where(x => x.TraderId == traderID).ToList();
            }
            return clist;
        }

        internal List<RspQryHold> GetHoldByTraderIDFundAccount(string traderID, UserBase user)
        {
            List<RspQryHold> clist = new List<RspQryHold>();
            lock (AllUserHold)
            {
                clist = AllUserHold.Where(x => x.TraderId == traderID && x.GetUserKey() == user.GetUserKey()).ToList();
            }
            return clist;
        }

        internal List<RspCombHold> GetCombHoldByTraderIDFundAccount(string traderID, UserBase user)
        {
            List<RspCombHold> clist = new List<RspCombHold>();
            lock (AllUserCombHold)
            {
                clist = AllUserCombHold.Where(x => x.TraderId == traderID && x.GetUserKey() == user.GetUserKey()).ToList();
            }
            return clist;
        }

        internal List<RspQryHold> GetHoldByUserBaseAndCodeBs(UserBase info, string code, Char bs, Char hedgetype = ' ')
        {
            List<RspQryHold> clist = new List<RspQryHold>();
            // A null user or an empty code returns an empty list without taking the lock.
            if (info == null || String.IsNullOrEmpty(code))
            {
                return clist;
            }
            lock (AllUserHold)
            {
                // A whitespace hedgetype, such as the default ' ', matches every hedge type; any
                // other value must equal Hedge.
                clist = AllUserHold.Where(x => x.GetUserKey() == info.GetUserKey() && x.EntrustCode == code && x.EntrustBs == bs && (Char.IsWhiteSpace(hedgetype) || x.Hedge == hedgetype)).ToList();
            }
            return clist;
        }

        /// <summary>
        /// Entry point for each query row. Rows with an error or no code are ignored. The rest are
        /// filled in from the last quote, stored in the user's UserHoldCache and then merged by
        /// SetHold. The row is modified in place, so callers that keep it see the derived prices.
        /// </summary>
        internal void OnRspQryHold(UserBase info, RspQryHold rsp, bool isEnd)
        {
            if (rsp.ErrorNo != 0 || String.IsNullOrEmpty(rsp.EntrustCode))
            {
                return;
            }
            if (info == null) { return; }
            UserHoldCache holdCache;
            holdCoreDataDict.TryGetValue(info, out holdCache);
            if (holdCache == null)
            {
                holdCache = new UserHoldCache();
                holdCoreDataDict.TryAdd(info, holdCache);
            }
            #region 新增处理查询的时候同时处理持仓的费用信息
            var hq = PublicDataService.GetInstance().GetLastHQ(rsp.EntrustCode, rsp.ExchangeType);
            if (hq != null)
            {
                rsp.CodeName = hq.CodeName;
                rsp.OptionType = hq.OptionsType;
            }
            // Uses the same derivation as CalcInvestorPosition, applied only when a price is zero,
            // the amount is positive and a quote exists.
            if (rsp.AveragePrice == 0 || rsp.CostPrice == 0)
            {
                if (rsp.HoldAmount > 0 && hq != null)
                {
                    if (rsp.CostPrice == 0)
                    {
                        rsp.CostPrice = rsp.OpenCost / rsp.HoldAmount / hq.ContractUnit;
                    }
                    if (rsp.AveragePrice == 0)
                    {
                        rsp.AveragePrice = rsp.CostBalace / rsp.HoldAmount / hq.ContractUnit;
                    }
                    if (hq.ProductType == QuotedProductType.LOF)
                    {
                        rsp.CostPrice = rsp.AveragePrice;//港股这里进行一次修正
                    }
                }
            }
            #endregion
            // ExchangeType and ProductType come from the quote only when the row has no product
            // type.
            if (rsp.ProductType == QuotedProductType.Unknown && hq != null)
            {
                rsp.ExchangeType = hq.ExchangeType;
                rsp.ProductType = hq.ProductType;
            }
            // The raw cache receives every valid row, whether the user is IsTradeCalc or not;
            // SetHold then skips IsTradeCalc users.
            holdCache.SetHold(rsp);
            SetHold(info, rsp, isEnd);
        }

        /// <summary>
        /// Merges a combined-position row into CombHoldTDic and AllUserCombHold. A new key stores a
        /// copy of the row, so later changes to rsp do not reach the cache. Changes in
        /// EnableAmount, HoldAmount or HoldMargin are copied in and reported, with isEnd passed
        /// through.
        /// </summary>
        internal void OnRspQryCombHold(UserBase info, RspCombHold rsp, bool isEnd)
        {
            if (rsp.ErrorNo != 0 || String.IsNullOrEmpty(rsp.EntrustCode))
            {
                return;
            }
            if (info == null) { return; }
            ConcurrentDictionary<string, RspCombHold> tDic = null;
            CombHoldTDic.TryGetValue(info, out tDic);
            if (tDic == null)
            {
                tDic = new ConcurrentDictionary<string, RspCombHold>();
                CombHoldTDic.TryAdd(info, tDic);
            }

            var key = rsp.GetHoldKey();
            RspCombHold cacheHold = null;
            tDic.TryGetValue(key, out cacheHold);
            bool isNotify = false;
            if (cacheHold == null)
            {
                isNotify = true;
                cacheHold = rsp.Copy();
                cacheHold.UserInfo = info;
                tDic.TryAdd(key, cacheHold);
                addCombHoldToAllHoldList(cacheHold);
            }

            if (cacheHold.EnableAmount != rsp.EnableAmount || cacheHold.HoldAmount != rsp.HoldAmount || cacheHold.HoldMargin != rsp.HoldMargin)
            {
                isNotify = true;
                cacheHold.HoldAmount = rsp.HoldAmount;
                cacheHold.EnableAmount = rsp.EnableAmount;
                cacheHold.HoldMargin = rsp.HoldMargin;
            }
            if (isNotify)
            {
                ClientService.GetInstance().SetRspQryCombHold(cacheHold, isEnd);
            }
        }

        /// <summary>
        /// Merges a query row into HoldTDic. A new key stores a copy of the row with UserInfo set,
        /// adds it to AllUserHold and the stop-loss manager, and subscribes to quotes. An existing
        /// key gets its fields copied in when any compared field differs. ClientService is told
        /// only in these two cases.
        /// </summary>
        internal void SetHold(UserBase info, RspQryHold rsp, bool isEnd)
        {
            if (info.IsTradeCalc)
            {
                return;//运营运算账户的持仓由计算服务处理
            }
            if (rsp.ErrorNo != 0 || String.IsNullOrEmpty(rsp.EntrustCode))
            {
                return;
            }
            if (info != null)
            {
                ConcurrentDictionary<string, RspQryHold> tDic = null;
                HoldTDic.TryGetValue(info, out tDic);
                if (tDic == null)
                {
                    tDic = new ConcurrentDictionary<string, RspQryHold>();
                    HoldTDic.TryAdd(info, tDic);
                }

                var key = rsp.GetHoldKey();
                RspQryHold cacheHold = null;
                tDic.TryGetValue(key, out cacheHold);
                bool isNotify = false;
                if (cacheHold == null)
                {
                    isNotify = true;
                    cacheHold = rsp.Copy();
                    cacheHold.UserInfo = info;
                    tDic.TryAdd(key, cacheHold);
                    //增加持仓列表
                    addHoldToAllHoldList(cacheHold);
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, rsp.EntrustCode, rsp.ExchangeType);
                }
                // ContractInfo comes from the last quote once one exists; until then it stays null
                // and is looked up again on the next row for the key.
                if (cacheHold.ContractInfo == null)
                {
                    cacheHold.ContractInfo = PublicDataService.GetInstance().GetLastHQ(cacheHold.EntrustCode, cacheHold.ExchangeType);
                }
                // Income fields are overwritten from the row here, so figures computed by
                // CalcHoldProfit are replaced by the query's values until the next quote arrives.
                if (cacheHold.EnableAmount != rsp.EnableAmount 
                    || cacheHold.CurrentAmount != rsp.CurrentAmount 
                    || cacheHold.HoldAmount != rsp.HoldAmount 
                    || cacheHold.CostPrice != rsp.CostPrice 
                    || cacheHold.AveragePrice != rsp.AveragePrice 
                    || cacheHold.HoldMargin != rsp.HoldMargin 
                    || cacheHold.TASPositionVolumn != rsp.TASPositionVolumn 
                    || cacheHold.TASPositionPrice != rsp.TASPositionPrice
                    || cacheHold.CanCombAmount != rsp.CanCombAmount)
                {
                    isNotify = true;
                    cacheHold.HoldAmount = rsp.HoldAmount;
                    cacheHold.EnableAmount = rsp.EnableAmount;
                    cacheHold.RealEnableAmount = rsp.RealEnableAmount;
                    cacheHold.CurrentAmount = rsp.CurrentAmount;
                    cacheHold.AveragePrice = rsp.AveragePrice;
                    cacheHold.CostPrice = rsp.CostPrice;
                    cacheHold.HoldIncome = rsp.HoldIncome;
                    cacheHold.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    cacheHold.HoldMargin = rsp.HoldMargin;
                    cacheHold.TASPositionPrice = rsp.TASPositionPrice;
                    cacheHold.TASPositionVolumn = rsp.TASPositionVolumn;
                    cacheHold.CanCombAmount = rsp.CanCombAmount;
                }
                if (isNotify)
                {
                    ClientService.GetInstance().SetRspQryHold(cacheHold);
                }
            }
        }
        /// <summary>
        /// Queries positions through the user's trade API and sends every row through OnRspQryHold
        /// and TradeCalcService. Returns -1 when the user has no trade API, otherwise the value
        /// QryHold returns.
        /// </summary>
        internal int ReqQryHold(Prironor.DataModel.Request.ReqQryField req, UserBase user, Action<RspTaskInfo> callBack = null)
        {
            Prironor.DataModel.Request.ReqQryField newReq = req.CopyNew();
            ClientTradeApi trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (trade == null)
            {
                return -1;
            }
            HoldZeroDeal holdZeroDeal = null;
            // A HoldZeroDeal is set up over the user's dictionary only for these two system types,
            // and only when positions are already cached for the user. Its callback passes a
            // position along the same path as a normal row.
            if (user.SysType == SystemType.SYSTEM_QUANETRA || user.SysType == SystemType.SYSTEM_SFCSAASTRADE)
            {
                ConcurrentDictionary<string, RspQryHold> tDic = null;
                if (HoldTDic.TryGetValue(user, out tDic) && tDic != null)
                {
                    holdZeroDeal = new HoldZeroDeal(tDic, delHold =>
                    {
                        OnRspQryHold(user, delHold, false);
                        if (ClientService.GetInstance().GetOprUsers() == user)
                        {
                            TradeCalcService.GetInstance().OnRtnInvestorPosition(user, null, delHold);
                        }
                        else
                        {
                            TradeCalcService.GetInstance().OnRtnInvestorPosition(null, user, delHold);
                        }
                    });
                }
            }
            // One RspTaskInfo is made per request and updated in place on every row. callBack
            // therefore receives the same object each time, holding the latest status, with Finish
            // true on the last row.
            RspTaskInfo rspTaskInfo = new RspTaskInfo();
            return trade.QryHold(newReq, (rsp, isEnd) =>
            {
                // Each row first reports the request status to UserLoginMgr, then updates the task
                // info and calls callBack, and then hands the row to the zero handling before it
                // is cached.
                UserLoginMgr.GetInstance().RmRequest("ReqQryHold", user, new ResponseInfo()
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo,
                    isFinish = isEnd
                }, false);
                rspTaskInfo.Finish = isEnd;
                rspTaskInfo.ErrorNo = rsp.ErrorNo;
                rspTaskInfo.ErrorInfo = rsp.ErrorInfo;
                if (callBack != null)
                {
                    callBack(rspTaskInfo);
                }
                //持仓零处理
                if (holdZeroDeal != null)
                {
                    holdZeroDeal.SetHold(rsp, isEnd);
                }
                // OnRspQryHold runs before TradeCalcService sees the row, so the service receives
                // it with CodeName and the derived prices already filled in.
                OnRspQryHold(user, rsp, isEnd);
                // The user goes in the first argument when it is the operator user returned by
                // GetOprUsers, otherwise in the second.
                if (ClientService.GetInstance().GetOprUsers() == user)
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPosition(user, null, rsp);
                }
                else
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPosition(null, user, rsp);
                }
            });
        }
        /// <summary>
        /// A plain query: rows go only to callBack, which must not be null, and nothing is cached
        /// or notified. Returns -1 without a trade API.
        /// </summary>
        internal int ReqQryHold(Prironor.DataModel.Request.ReqQryField req, UserBase user, Action<RspQryHold, bool> callBack)
        {
            ClientTradeApi trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (trade == null)
            {
                return -1;
            }
            return trade.QryHold(req, (rsp, isEnd) =>
            {
                callBack(rsp, isEnd);
            });
        }

        /// <summary>
        /// Combined-position counterpart of ReqQryHold. CombHoldZeroDeal is set up whenever the
        /// user already has cached combined positions, for any system type.
        /// </summary>
        internal int ReqQryHoldComb(ReqCombHold req, UserBase user)
        {
            ReqCombHold newReq = req.CopyNew();
            ClientTradeApi trade = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (trade == null)
            {
                return -1;
            }
            CombHoldZeroDeal combHoldZeroDeal = null;//套利持仓零处理
            ConcurrentDictionary<string, RspCombHold> tDic = null;
            if (CombHoldTDic.TryGetValue(user, out tDic) && tDic != null)
            {
                combHoldZeroDeal = new CombHoldZeroDeal(tDic, delHold =>
                {
                    OnRspQryCombHold(user, delHold, false);
                    if (ClientService.GetInstance().GetOprUsers() == user)
                    {
                        TradeCalcService.GetInstance().OnRtnInvestorPositionCombine(user, null, delHold);
                    }
                    else
                    {
                        TradeCalcService.GetInstance().OnRtnInvestorPositionCombine(null, user, delHold);
                    }
                });
            }

            return trade.ReqQryInvestorPositionCombine(newReq, (rsp, isEnd) =>
            {
                // Rows with a code get FundAccount set to the user's AccountID before zero
                // handling and caching; blank rows keep their own value.
                if (!string.IsNullOrWhiteSpace(rsp.EntrustCode))
                    rsp.FundAccount = user.AccountID;

                if (combHoldZeroDeal != null)
                {
                    combHoldZeroDeal.SetHold(rsp, isEnd);
                }

                OnRspQryCombHold(user, rsp, isEnd);
                if (ClientService.GetInstance().GetOprUsers() == user)
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPositionCombine(user, null, rsp);
                }
                else
                {
                    TradeCalcService.GetInstance().OnRtnInvestorPositionCombine(null, user, rsp);
                }
            });
        }
    }
}
