/*
 * Keeps the latest fund figures for each logged-in account and pushes them to ClientService and to
 * the main-page fund panels. Futures accounts keep one record per currency, securities and options
 * accounts keep one record each, and main-account funds are kept per operator. Records arrive from
 * trade API query callbacks, or from TradeCalcService notifications mapped into the same shapes,
 * and go through the same SetXxxFunds methods. A one-second timer re-sends queries every N ticks,
 * drains the queue of pending equity recalculations that CalDynamicFund fills, recomputes those
 * records from current holdings, and then refreshes each affected panel once. A record must be
 * cached by a SetXxxFunds call before a recalculation can change it, and panel values are written
 * on the UI dispatcher.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Business.Calc.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 资金管理
    /// </summary>
    public class FundsService
    {
        /// <summary>
        /// Lazy in its default thread-safe mode builds the instance once, on the first GetInstance
        /// call, and that construction subscribes to TradeCalcService and starts the timer.
        /// </summary>
        private static Lazy<FundsService> singleton = new Lazy<FundsService>(() =>
        {
            return new FundsService();
        });

        public static FundsService GetInstance()
        {
            return singleton.Value;
        }

        /// <summary>
        /// Per account, a list with at most one record per MoneyType, since SetFutuFunds merges a
        /// response with the same currency into the existing record rather than adding it.
        /// doCalDynamicFund and RefreshFundBoard read and change these same objects.
        /// </summary>
        private ConcurrentDictionary<UserBase, List<RspFutuQryFund>> FutuFunds = new ConcurrentDictionary<UserBase, List<RspFutuQryFund>>();

        /// <summary>
        /// Keyed by the operator user. Each entry is unique by FundAccount plus MoneyType and is
        /// filled only by ReqQryMainAccountFunds.
        /// </summary>
        private ConcurrentDictionary<UserBase, List<RspFutuQryFund>> RtrmMainAccountFunds = new ConcurrentDictionary<UserBase, List<RspFutuQryFund>>();

        /// <summary>
        /// One record per securities account. The first response object stays in the dictionary and
        /// later responses are merged into it.
        /// </summary>
        private ConcurrentDictionary<UserBase, RspSecuQryFund> SecuFunds = new ConcurrentDictionary<UserBase, RspSecuQryFund>();

        /// <summary>
        /// One record per options account. It is merged the same way as SecuFunds and recalculated
        /// in doCalDynamicFund.
        /// </summary>
        private ConcurrentDictionary<UserBase, SpeedRspQryTradingAccountField> SoptFunds = new ConcurrentDictionary<UserBase, SpeedRspQryTradingAccountField>();

        /// <summary>
        /// Pending recalculations keyed "fundAccount-moneyType". TryAdd keeps only the first
        /// request for a key until the timer drains the queue, so a burst of quote updates for one
        /// account costs one recalculation per tick.
        /// </summary>
        private ConcurrentDictionary<string, CalFundParam> tobeUpdateFundDict = new ConcurrentDictionary<string, CalFundParam>();
        /// <summary>
        /// A set of business types whose panel must be redrawn on this tick. Only the keys matter,
        /// and the value is always 1.
        /// </summary>
        private ConcurrentDictionary<BusiType, int> tobeUpdateUI = new ConcurrentDictionary<BusiType, int>();
        /// <summary>
        /// Holds the arguments of one queued CalDynamicFund call until the timer hands them to
        /// doCalDynamicFund.
        /// </summary>
        class CalFundParam
        {
            public BusiType BusiType;
            public string FundAccount;
            public string MoneyType;
        }
        /// <summary>
        /// Holds the record last handed to the futures panel. RefreshFundBoard replaces it with a
        /// new object or a cached record on every call.
        /// </summary>
        private RspFutuQryFund futuFundRsp = new RspFutuQryFund();



        /// <summary>
        /// Keeping the timer in a field holds a reference to it, so the running timer is not
        /// garbage collected.
        /// </summary>
        private System.Threading.Timer tmer;
        /// <summary>
        /// Counts logged-in ticks only. QryFunds resets it to 0 each time a full query round is
        /// sent.
        /// </summary>
        private int timerCount = 0;
        /// <summary>
        /// The timer period in milliseconds.
        /// </summary>
        private const int MinTime = 1000;
        /// <summary>
        /// The fallback number of ticks between full query rounds, used when the configured
        /// frequency is zero or negative.
        /// </summary>
        private const int NormalCount = 15;
        private const int SecuCount = 6;
        /// <summary>
        /// Set while doCalDynamicFund is working. A call that finds it set returns at once.
        /// </summary>
        private bool isCaling;


        /// <summary>
        /// Private so that only the singleton can create the service.
        /// </summary>
        private FundsService()
        {
            // Removing the handler before adding it keeps CalcTradingAccount subscribed once, even
            // if this code runs a second time against the same TradeCalcService instance.
            TradeCalcService.GetInstance().OnRtnCalcTradingAccountNotify -= CalcTradingAccount;
            TradeCalcService.GetInstance().OnRtnCalcTradingAccountNotify += CalcTradingAccount;
            QryTimer();
        }

        private void QryTimer()
        {
            // This request is passed to the timer as its state. The first tick comes after 5000
            // ms, and later ticks come every MinTime ms.
            ReqQryField req = new ReqQryField();

            //每隔1秒 查询一次
            tmer = new System.Threading.Timer(new TimerCallback((obj) =>
            {
                // Queries run first on each tick, then the queued recalculations, then the panel
                // refreshes.
                OnTimer();

                //自动计算权益
                var dict = tobeUpdateFundDict.Values.ToList();
                // The values are copied to a list before the clear, so requests queued while the
                // loop below runs are kept for the next tick.
                tobeUpdateFundDict.Clear();
                foreach (var item in dict)
                {
                    doCalDynamicFund(item.BusiType, item.FundAccount, item.MoneyType);
                    // Each business type is marked once, however many of its accounts were
                    // recalculated, so each panel is redrawn at most once per tick by this loop.
                    tobeUpdateUI.TryAdd(item.BusiType, 1);
                }

                foreach (var kvp in tobeUpdateUI)
                {
                    switch (kvp.Key)
                    {
                        // Both futures types share one panel, so if both are marked,
                        // RefreshFundBoard runs twice.
                        case BusiType.COMMON_FUTU:
                        case BusiType.COMMON_SFUTU:
                            RefreshFundBoard();
                            break;
                        case BusiType.COMMON_SOPT:
                            SoptFundUpdateUI();
                            break;
                        case BusiType.COMMON_SECU:
                            SecuFundUpdateUI();
                            break;
                        default:
                            break;
                    }
                }
                // Cleared after the loop so that the next tick starts with no panels marked.
                tobeUpdateUI.Clear();
            }), req, 5000, MinTime);
        }

        /// <summary>
        /// The timer's query step. It only delegates to QryFunds.
        /// </summary>
        private void OnTimer()
        {
            QryFunds();
        }
        /// <summary>
        /// 查询资金
        /// </summary>
        public void QryFunds()
        {
            // Nothing is queried and the tick counter does not advance until the current user
            // manager reports a logged-in status.
            IUserMgrBase curUserBase = ClientService.GetInstance().CurUserMgrBase;
            if (curUserBase == null || curUserBase.OprStatus != UserStatus.Logined)
            {
                return;
            }
            //创建请求共用对象
            ReqQryField req = new ReqQryField();
            // Counts ticks toward the next full query round.
            timerCount++;

            // These settings only reach ReqQryMainAccountFunds below.
            req.QueryMode = '1';
            req.RequestNum = 500;

            // The configured frequency is counted in timer ticks. With a value of 5 and a 1000 ms
            // period, a round is sent on every 5th logged-in tick, about every 5 s. With 0 or
            // less, the value becomes 15, about every 15 s.
            int lightTime = ConfigManager.GetInstance().BizConfig.FundQueryFrequency;
            if (lightTime <= 0)
                lightTime = NormalCount;

            // Resetting to 0 keeps the counter small and restarts the interval count.
            if (timerCount % (lightTime) == 0)
            {
                timerCount = 0;
                // The operator user is handled first. It gets the trader limits, the main-account
                // funds and a timer-triggered signal to CoreDataService.
                UserBase user = UserLoginMgr.GetInstance().GetUserOperator();
                if (user != null)
                {
                    QryOperatorLimit(new ReqOperatorLimitQry(), user);
                    ReqQryMainAccountFunds(req);
                    CoreDataService.GetCoreDataInstance().SetHFQrySignal(user, RefreshTriggerFlag.TimerTrigger);
                }

                // Every logged-in user base then gets the same timer-triggered signal.
                foreach (var item in UserLoginMgr.GetInstance().GetUserBases())
                {
                    CoreDataService.GetCoreDataInstance().SetHFQrySignal(item, RefreshTriggerFlag.TimerTrigger);
                }
            }
        }

        /// <summary>
        /// 外面的资金查询回调此接口 , 进行统计
        /// </summary>
        /// <param name="info"></param>
        /// <param name="rsp"></param>
        /// <param name="isend"></param>
        internal void SetSecuFunds(UserBase info, RspSecuQryFund rsp, bool isend)
        {
            // Null input and responses with a non-zero ErrorNo are dropped without any cache or UI
            // change.
            if (rsp == null || info == null)
                return;

            if (rsp.ErrorNo != 0)
            {
                return;
            }

            // Only responses that carry a TradeUnit are cached.
            if (!string.IsNullOrEmpty(rsp.TradeUnit))
            {
                // The lock keeps the check-then-add and the merge for one user from interleaving
                // between concurrent callbacks.
                lock (SecuFunds)
                {
                    // The first response for a user is stored as is, and that object becomes the
                    // cached record.
                    if (!SecuFunds.ContainsKey(info))
                    {
                        SecuFunds.TryAdd(info, rsp);
                    }
                    else
                    {
                        // For later responses, the cached entry is passed to AutoCopy rather than
                        // replaced, so the dictionary keeps the same object that doCalDynamicFund
                        // updates.
                        var cache = SecuFunds[info];

                        var mvs = ClientService.GetInstance().GetHoldByUserBase(info, "");
                        double mv = 0;
                        // MarketValue is rebuilt from the user's current holdings rather than
                        // taken from the response. With no holdings, the sum is 0.
                        mv = mvs.Sum(x => x.MarketValue);
                        rsp.MarketValue = mv;
                        rsp.TotalAsset = mv + rsp.FundBalance;

                        rsp.AutoCopy(cache);
                    }

                    // TotalAsset is recomputed on both paths. On the first response it uses the
                    // MarketValue as received, for example 300 + 700 FundBalance = 1000.
                    rsp.TotalAsset = rsp.MarketValue + rsp.FundBalance;

                    // ClientService and the securities panel are updated while the lock is still
                    // held.
                    ClientService.GetInstance().SetRspSecuQryFund(rsp, info);
                    SecuFundUpdateUI();
                }
            }
        }
        /// <summary>
        /// Builds the record shown on the securities panel and hands it to getProperties.
        /// </summary>
        private void SecuFundUpdateUI()
        {
            RspSecuQryFund tempItem1 = new RspSecuQryFund();
            UserBase curUser = ClientService.GetInstance().CurUserBase;
            if (curUser == null)
                return;
            // The lower-case comparison also accepts "All" or "ALL" as the combined view.
            if (curUser.AccountID.ToLower() == "all")
            {
                // The combined view sums only the nine fields below, and every other field of the
                // shown record keeps its default value.
                foreach (RspSecuQryFund info in SecuFunds.Values)
                {
                    tempItem1.EnableBalance += info.EnableBalance;
                    tempItem1.SumIncome += info.SumIncome;
                    tempItem1.MarketValue += info.MarketValue;
                    tempItem1.CurrentBalance += info.CurrentBalance;
                    tempItem1.TotalAsset += info.TotalAsset;
                    tempItem1.FundBalance += info.FundBalance;
                    tempItem1.FrozenBalance += info.FrozenBalance;
                    tempItem1.UnFrozenBalance += info.UnFrozenBalance;
                    tempItem1.FetchBalance += info.FetchBalance;
                }
            }
            else if (SecuFunds.ContainsKey(curUser))
            {
                // For a single account with no cached record, the empty record created above is
                // shown, so every field reads zero.
                tempItem1 = SecuFunds[curUser];
            }
            getProperties<RspSecuQryFund>(tempItem1, BusiType.COMMON_SECU);
        }

        /// <summary>
        /// 查远资金回调此接口
        /// </summary>
        /// <param name="info">登录信息</param>
        /// <param name="rsp">远期资金信息</param>
        /// <param name="IsEnd">是否是返回的最后一条记录</param>
        internal void SetFutuFunds(UserBase info, RspFutuQryFund rsp, bool IsEnd)
        {
            if (rsp == null || info == null)
                return;

            if (rsp.ErrorNo != 0)
            {
                return;
            }

            // The cache key comes from the response's FundAccount, not from the info argument. A
            // response whose account is unknown to ClientService is dropped.
            UserBase db = ClientService.GetInstance().GetUserBaseByStrAcount(rsp.FundAccount);
            if (db != null)
            {
                // The lock serializes the derived-field calculation and the per-currency merge.
                lock (FutuFunds)
                {
                    // Static equity example: begin equity 1000 - begin pledge 100 + pledge 150 -
                    // in-pledge 50 + in 200 - out 30 = 1170.
                    rsp.StaticBalance = rsp.BeginEquityBalance - rsp.BeginFutuImpawnBalance + rsp.FutuImpawnBalance - rsp.InImpawnBalance + rsp.InBalance - rsp.OutBalance;
                    rsp.TotalIncome = rsp.HoldIncome + rsp.DropIncome;
                    rsp.TotalIncomeFloat = rsp.HoldIncomeFloat + rsp.DropIncomeFloat;

                    double userEquity = 0;
                    // Continuing the example: 1170 + 50 + total income 20 - fare 5 + premium 0 =
                    // 1235. The server EquityBalance is replaced only if it differs from this by
                    // more than 0.01, so 1235.004 would be kept.
                    userEquity = rsp.StaticBalance + rsp.InImpawnBalance + rsp.TotalIncome - rsp.BusinessFare + rsp.Premium;
                    if (Math.Abs(userEquity - rsp.EquityBalance) > 0.01)
                        rsp.EquityBalance = userEquity;

                    // MarketBalance is equity plus the dynamic market value.
                    rsp.MarketBalance = rsp.EquityBalance + rsp.DynaMarketValue;

                    List<RspFutuQryFund> items;
                    if (FutuFunds.TryGetValue(db, out items))
                    {
                        // A matching currency is merged into the existing record. A new currency
                        // is appended, so the list stays unique by MoneyType.
                        var item = items.FirstOrDefault(x => x.MoneyType == rsp.MoneyType);
                        if (item == null)
                        {
                            items.Add(rsp);
                        }
                        else
                        {
                            rsp.AutoCopy(item);
                        }
                    }
                    else
                    {
                        items = new List<RspFutuQryFund>();
                        items.Add(rsp);
                        FutuFunds.TryAdd(db, items);
                    }

                    // ClientService gets the response object, and the futures panel is redrawn
                    // inside the lock.
                    ClientService.GetInstance().SetRspFutuQryFund(rsp, db);
                    RefreshFundBoard();
                }
            }
        }


        /// <summary>
        /// 可用浮盈处理
        /// </summary>
        /// <returns></returns>
        private double GetAvailableIncome(UserBase info, double income)
        {
            string ProfitInAvailable = "-1";
            var list = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;
            if (list != null)
            {
                ServerConfig cfg = list.FirstOrDefault(p => p.IP == info.ServiceConfigIP);
                if (cfg != null)
                {
                    ProfitInAvailable = cfg.ProfitInAvailable;
                    if (ProfitInAvailable == "2")
                    {
                        return 0;
                    }
                    if (ProfitInAvailable == "0")
                    {
                        return income;
                    }
                    else
                    {
                        return income >= 0 ? 0 : income;
                    }
                }
            }
            return income;
        }


        /// <summary>
        /// 计算动态权益
        /// 考虑到 资金返回完会立即行情返回
        /// 而行情消息变化却非常快
        /// 所以把非常快的行情消息缓存 每秒去更新一次权益
        /// </summary>
        internal void CalDynamicFund(BusiType busiType, string fundAccount, string moneyType)
        {
            var key = string.Format("{0}-{1}", fundAccount, moneyType);
            tobeUpdateFundDict.TryAdd(key, new CalFundParam()
            {
                BusiType = busiType,
                FundAccount = fundAccount,
                MoneyType = moneyType
            });
        }

        /// <summary>
        /// 根据持仓重新计算动态资金
        /// </summary>
        private void doCalDynamicFund(BusiType busiType, string fundAccount, string moneyType)
        {
            // The user is resolved from the account string. An unknown account ends the call.
            var info = ClientService.GetInstance().GetUserBaseByStrAcount(fundAccount);
            if (info == null)
                return;

            // A call made while another one is running is not queued again, because its entry has
            // already been removed from tobeUpdateFundDict.
            if (!isCaling)
            {
                isCaling = true;
                switch (busiType)
                {
                    // Both futures types update only an existing cached record for the requested
                    // currency. Without a prior SetFutuFunds for that currency, nothing changes.
                    case BusiType.COMMON_FUTU:
                    case BusiType.COMMON_SFUTU:
                        List<RspFutuQryFund> caches = null;
                        if (FutuFunds.TryGetValue(info, out caches))
                        {
                            double yingkui = 0f;
                            double yingkuiFloat = 0f;
                            double dynamicMV = 0f;

                            var cache = caches.FirstOrDefault(item2 => item2.MoneyType == moneyType);
                            if (cache != null)
                            {
                                //动态权益等于所有持仓总市值和
                                var arr = ClientService.GetInstance().GetHoldByUserBase(info, "").Where(x => x.MoneyType == moneyType);
                                foreach (RspQryHold cmm in arr)
                                {
                                    if (cmm.ProductType == '1' || cmm.ProductType == '2')
                                    {
                                        //浮动盈亏字段值赋值 begin
                                        yingkui += cmm.HoldIncome;
                                        yingkuiFloat += cmm.HoldIncomeFloat;
                                        dynamicMV += cmm.MarketValue;
                                        //浮动盈亏字段值赋值 end
                                    }
                                }
                                // These replace the floating figures with the fresh sums.
                                // DropIncome and DropIncomeFloat keep their last queried values.
                                cache.HoldIncome = yingkui;
                                cache.HoldIncomeFloat = yingkuiFloat;
                                cache.DynaMarketValue = dynamicMV;
                                cache.TotalIncome = yingkui + cache.DropIncome;
                                cache.TotalIncomeFloat = yingkuiFloat + cache.DropIncomeFloat;

                                #region  远期资金公式
                                //期货综合服务平台动态权益 = 静态权益部分 + 当前总浮动盈亏 - 当前手续费 （+ 入金质押金额 - 出金扣划金额）
                                if (busiType == BusiType.COMMON_FUTU)
                                {
                                    // This is the same formula as SetFutuFunds, but applied
                                    // without the 0.01 tolerance.
                                    cache.EquityBalance = cache.StaticBalance + cache.InImpawnBalance + cache.TotalIncome - cache.BusinessFare + cache.Premium;

                                    // Floating profit is counted here only as far as
                                    // GetAvailableIncome allows, while DropIncome is always
                                    // counted in full.
                                    double tmpIncome = GetAvailableIncome(info, yingkui);
                                    double enableBase = cache.StaticBalance + cache.InImpawnBalance + tmpIncome + cache.DropIncome - cache.BusinessFare + cache.Premium;
                                    // Example: base 1200 - margin 300 - frozen margin 50 - frozen
                                    // premium 0 - frozen commission 10 - frozen 20 + unfrozen 5 =
                                    // 825.
                                    cache.EnableBalance = enableBase - cache.HoldMargin - cache.FrozenMargin - cache.FrozenPremium - cache.FrozenCommission - cache.FrozenBalance + cache.UnFrozenBalance;
                                    cache.MarketBalance = cache.EquityBalance + cache.DynaMarketValue;
                                    // A near-zero or negative equity gives a risk rate of 0, which
                                    // avoids dividing by it.
                                    if (cache.EquityBalance < 0.00001)
                                    {
                                        cache.ClientRiskRate = 0;
                                    }
                                    else
                                    {
                                        // The rate is a percentage. For example, margin 300 on
                                        // equity 1200 gives 25.
                                        cache.ClientRiskRate = 100 * cache.HoldMargin / cache.EquityBalance;
                                    }
                                }
                                #endregion

                                ClientService.GetInstance().SetRspFutuQryFund(cache, info);
                            }
                        }
                        break;
                    case BusiType.COMMON_SOPT:
                        // The key is found by scanning with Equals rather than by a direct lookup.
                        // A user with no cached options record is skipped.
                        foreach (UserBase ub in SoptFunds.Keys)
                        {
                            if (ub.Equals(info))
                            {
                                var res = ClientService.GetInstance().GetHoldByUserBase(ub, "");
                                double yingkuiF = 0f;
                                double dynamicMVF = 0f;

                                SpeedRspQryTradingAccountField rspFutuQryFund = SoptFunds[ub];
                                // Every holding of the user is counted, with no currency or
                                // product filter.
                                foreach (RspQryHold cmm in res)
                                {
                                    yingkuiF += cmm.HoldIncomeFloat;
                                    dynamicMVF += cmm.MarketValue;
                                }
                                rspFutuQryFund.OptionsMarketValue = dynamicMVF;
                                rspFutuQryFund.PositionProfit = yingkuiF;
                                // Example: fund equity 10000 + options market value 1500 = equity
                                // 11500.
                                rspFutuQryFund.Equity = rspFutuQryFund.FundEquity + dynamicMVF;
                                ClientService.GetInstance().SetSoptFund(rspFutuQryFund, ub);
                            }
                        }
                        break;
                    case BusiType.COMMON_SECU:
                        // The key is found the same way as for options. TotalAsset becomes the
                        // holdings' market value plus FundBalance.
                        foreach (UserBase ub in SecuFunds.Keys)
                        {
                            if (ub.Equals(info))
                            {
                                var res = ClientService.GetInstance().GetHoldByUserBase(ub, "");
                                double dynamicMV = 0f;

                                RspSecuQryFund rspFutuQryFund = SecuFunds[ub];
                                foreach (RspQryHold cmm in res)
                                {
                                    dynamicMV += cmm.MarketValue;
                                }
                                rspFutuQryFund.MarketValue = dynamicMV;
                                rspFutuQryFund.TotalAsset = dynamicMV + rspFutuQryFund.FundBalance;
                                ClientService.GetInstance().SetRspSecuQryFund(rspFutuQryFund, ub);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The flag is cleared only after the switch, so every call made while it is set is
                // skipped.
                isCaling = false;
            }

        }

        /// <summary>
        /// 刷新资金面板
        /// </summary>
        internal void RefreshFundBoard()
        {
            if (ClientService.GetInstance().CurUserBase == null)
                return;

            // Unlike the other panels, this comparison is case-sensitive, so only "all" selects
            // the combined view.
            if (ClientService.GetInstance().CurUserBase.AccountID == "all")
            {
                // A new object is created on each call so that the sums start from zero.
                futuFundRsp = new RspFutuQryFund();
                foreach (var kvp in FutuFunds)
                {
                    // Only currency "0" records are summed, and records in other currencies do not
                    // appear in the combined view.
                    var item = kvp.Value.FirstOrDefault(x => x.MoneyType == "0");
                    if (item != null)
                    {
                        futuFundRsp.EnableBalance += item.EnableBalance;
                        futuFundRsp.HoldIncomeFloat += item.HoldIncomeFloat;
                        futuFundRsp.HoldIncome += item.HoldIncome;
                        futuFundRsp.MarketBalance += item.MarketBalance;
                        futuFundRsp.BeginEquityBalance += item.BeginEquityBalance;
                        futuFundRsp.EquityBalance += item.EquityBalance;
                        futuFundRsp.FutuImpawnBalance += item.FutuImpawnBalance;
                        futuFundRsp.PreEntrustBalance += item.PreEntrustBalance;
                        futuFundRsp.FrozenBalance += item.FrozenBalance;
                        futuFundRsp.UnFrozenBalance += item.UnFrozenBalance;
                        futuFundRsp.BusinessFare += item.BusinessFare;
                        futuFundRsp.HoldMargin += item.HoldMargin;
                        futuFundRsp.DropIncomeFloat += item.DropIncomeFloat;
                        futuFundRsp.DropIncome += item.DropIncome;
                        futuFundRsp.InBalance += item.InBalance;
                        futuFundRsp.OutBalance += item.OutBalance;
                        futuFundRsp.TotalIncome += item.TotalIncome;
                        futuFundRsp.TotalIncomeFloat += item.TotalIncomeFloat;
                        futuFundRsp.StaticBalance += item.StaticBalance;
                        futuFundRsp.FetchBalance += item.FetchBalance;
                        futuFundRsp.DynaMarketValue += item.DynaMarketValue;

                        futuFundRsp.FrozenPremium += item.FrozenPremium;
                        futuFundRsp.InPremium += item.InPremium;
                        futuFundRsp.OutPremium += item.OutPremium;
                        futuFundRsp.Premium += item.Premium;
                    }
                }
                // ClientRiskRate is not summed, and isAllSumed makes getProperties show "--" for
                // it.
                getProperties(futuFundRsp, BusiType.COMMON_FUTU, isAllSumed: true);
            }
            else
            {
                List<RspFutuQryFund> items;
                // A new record is created first, so an account with no cache shows a zeroed panel.
                futuFundRsp = new RspFutuQryFund();
                if (FutuFunds.TryGetValue(ClientService.GetInstance().CurUserBase, out items))
                {
                    var tempFutuItem = items.Find(x => x.MoneyType == "0");
                    if (tempFutuItem != null)
                    {
                        // If the selected account has no currency "0" entry, a blank record is
                        // shown.
                        futuFundRsp = tempFutuItem;
                    }
                }
                // The panel reads the cached record itself, so later recalculations show up on the
                // next refresh.
                getProperties(futuFundRsp, BusiType.COMMON_FUTU);
            }
        }

        /// <summary>
        /// 小3查询资金响应
        /// </summary>
        /// <param name="info"></param>
        /// <param name="rsp"></param>
        internal void SetSoptFunds(UserBase info, SpeedRspQryTradingAccountField rsp, bool IsEnd)
        {
            // Null input and responses with a non-zero ErrorNo are dropped.
            if (info == null || rsp == null)
                return;

            if (rsp.ErrorNo != 0)
            {
                return;
            }

            // Only responses that carry an AccountID are cached.
            if (!string.IsNullOrEmpty(rsp.AccountID))
            {
                lock (SoptFunds)
                {
                    // Example: fund equity 10000 - frozen 200 + unfrozen 50 = 9850.
                    rsp.TotalMargin = rsp.FundEquity - rsp.FrozenBalance + rsp.UnFrozenBalance;
                    // The first response becomes the cached object, and later ones are merged into
                    // that same object.
                    if (!SoptFunds.ContainsKey(info))
                    {
                        SoptFunds.TryAdd(info, rsp);
                    }
                    else
                    {
                        rsp.AutoCopy(SoptFunds[info]);
                    }

                    ClientService.GetInstance().SetSoptFund(rsp, info);
                    SoptFundUpdateUI();
                }
            }
        }
        /// <summary>
        /// Builds the record shown on the options panel, either summed over all accounts or for the
        /// current account.
        /// </summary>
        private void SoptFundUpdateUI()
        {
            SpeedRspQryTradingAccountField tempItem1 = new SpeedRspQryTradingAccountField();
            var curUser = ClientService.GetInstance().CurUserBase;
            if (curUser == null)
                return;
            if (curUser.AccountID.ToLower() == "all")
            {
                // The combined view sums only the listed fields, and the others keep their default
                // value.
                foreach (SpeedRspQryTradingAccountField info in SoptFunds.Values)
                {
                    tempItem1.Equity += info.Equity;
                    tempItem1.YdFundEquity += info.YdFundEquity;
                    tempItem1.AvailableBalance += info.AvailableBalance;
                    tempItem1.Commission += info.Commission;
                    tempItem1.Margin += info.Margin;
                    tempItem1.Premium += info.Premium;
                    tempItem1.CloseProfit += info.CloseProfit;
                    tempItem1.PositionProfit += info.PositionProfit;
                    tempItem1.PositionProfitByDate += info.PositionProfitByDate;
                    tempItem1.Deposit += info.Deposit;
                    tempItem1.Withdraw += info.Withdraw;
                    tempItem1.FundEquity += info.FundEquity;
                    tempItem1.OptionsMarketValue += info.OptionsMarketValue;
                    tempItem1.WithdrawBalance += info.WithdrawBalance;
                    tempItem1.TotalMargin += info.TotalMargin;
                    tempItem1.ShUsedBuyQuota += info.ShUsedBuyQuota;
                    tempItem1.SzUsedBuyQuota += info.SzUsedBuyQuota;
                    tempItem1.ShAvailableBuyQuota += info.ShAvailableBuyQuota;
                    tempItem1.SzAvailableBuyQuota += info.SzAvailableBuyQuota;
                }
            }
            else if (SoptFunds.ContainsKey(curUser))
            {
                // An account with no cached record shows the empty record created above.
                tempItem1 = SoptFunds[curUser];
            }
            getProperties(tempItem1, BusiType.COMMON_SOPT);
        }



        /// <summary>
        /// 获得所有用户权益
        /// </summary>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetAllUserFutuFundInfo()
        {
            // A new list of the cached record objects. Changing a record's fields changes the
            // cache, but adding or removing list items does not.
            List<RspFutuQryFund> items = new List<RspFutuQryFund>();
            foreach (var kvp in FutuFunds)
            {
                items.AddRange(kvp.Value);
            }
            return items;
        }


        /// <summary>
        /// 根据资产单元获得资金 以支持敞口计算需要
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetFutuFundListByUserBase(UserBase ub)
        {
            // Returns the cached list itself, so adding or removing items here changes the cache.
            // An account with no cache gets a new empty list.
            List<RspFutuQryFund> item = null;

            if (FutuFunds.TryGetValue(ub, out item))
            {
                return item;
            }
            else
                return new List<RspFutuQryFund>();
        }

        /// <summary>
        /// 获得所有主账户权益
        /// </summary>
        /// <returns></returns>
        internal List<RspFutuQryFund> GetAllMainAccountFundInfo()
        {
            // Flattens every operator's main-account records into a new list holding the same
            // objects.
            List<RspFutuQryFund> items = new List<RspFutuQryFund>();
            foreach (var kvp in RtrmMainAccountFunds)
            {
                items.AddRange(kvp.Value);
            }
            return items;
        }

        /// <summary>
        /// 获得所有现货资金信息
        /// </summary>
        /// <returns></returns>
        internal List<RspSecuQryFund> GetAllUserSecuFundInfo()
        {
            // A snapshot list of the cached securities records.
            return SecuFunds.Values.ToList<RspSecuQryFund>();
        }
        /// <summary>
        /// 获得所有期权资金信息
        /// </summary>
        /// <returns></returns>
        internal List<SpeedRspQryTradingAccountField> GetAllUserSoptFundInfo()
        {
            // A snapshot list of the cached options records.
            return SoptFunds.Values.ToList<SpeedRspQryTradingAccountField>();
        }

        /// <summary>
        /// 获得远期资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        internal RspFutuQryFund GetFutuFundInfoByUserBase(UserBase ub, string moneyType = "0")
        {
            RspFutuQryFund cache = null;
            if (ub == null)
                return cache;

            List<RspFutuQryFund> items;
            if (FutuFunds.TryGetValue(ub, out items))
            {
                cache = items.FirstOrDefault(x => x.MoneyType == moneyType);
            }
            return cache;
        }
        /// <summary>
        /// 获得现货资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        internal RspSecuQryFund GetSecuFundInfoByUserBase(UserBase ub)
        {
            // Returns the cached securities object itself, or null if the user has none.
            RspSecuQryFund cache = null;
            if (SecuFunds.ContainsKey(ub))
            {
                cache = SecuFunds[ub];
            }
            return cache;
        }

        /// <summary>
        /// 获得小3资金
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        internal SpeedRspQryTradingAccountField GetSoptFundInfoByUserBase(UserBase ub)
        {
            // Returns the cached options object itself, or null if the user has none.
            SpeedRspQryTradingAccountField cache = null;
            if (SoptFunds.ContainsKey(ub))
            {
                cache = SoptFunds[ub];
            }
            return cache;
        }


        /// <summary>
        /// Clears the three per-account caches. RtrmMainAccountFunds and the pending queue are left
        /// as they are.
        /// </summary>
        internal void RemoveUserDataInfoByBase()
        {
            FutuFunds.Clear();
            SecuFunds.Clear();
            SoptFunds.Clear();
        }
        /// <summary>
        /// Copies values from the given record into the configured fund items of one panel. It
        /// reads each property by the item's Field name through reflection and formats the value on
        /// the UI dispatcher.
        /// </summary>
        private static void getProperties<T>(T t, BusiType type, bool isAllSumed = false)
        {
            //修改部分主页面信息
            List<Funds> infos = ConfigManager.GetInstance().FundConfig.GetFundsParm(type);
            // The runtime type is read outside the dispatcher, and the properties are read when
            // the queued action runs.
            System.Type tp = t.GetType();
            // With no current Application, nothing is queued and the panel items are left
            // unchanged.
            Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (Funds pb in infos)
                {
                    // These two items are never written here and keep whatever value they already
                    // hold.
                    if (pb.Field == "TradeLimit" || pb.Field == "EnableLimit")
                        continue;

                    // A summed risk rate has no meaning, so the combined futures view shows "--".
                    if (isAllSumed && pb.Field == "ClientRiskRate")
                    {
                        pb.Value = "--";
                        continue;
                    }

                    object pt = string.Empty;
                    try
                    {
                        // A Field with no matching property gives null, and the item keeps its
                        // previous value.
                        pt = tp.GetProperty(pb.Field)?.GetValue(t, null);
                    }
                    catch
                    {
                        pt = string.Empty;
                    }
                    try
                    {
                        if (pt != null)
                        {
                            // "N" uses the current culture's grouping and its default decimal
                            // count, so 1234.5 becomes "1,234.50" under a culture that uses two
                            // decimals.
                            pb.Value = string.Format("{0:N}", pt);
                        }

                        //浮动盈亏字段颜色单独处理
                        if (pb.Field.ToLower().Contains("income") || pb.Field.ToLower().Contains("profit"))
                        {
                            double dValue;
                            if (double.TryParse(pb.Value, out dValue))
                            {
                                if (dValue > 0)
                                {
                                    pb.UpDownFlag = UpDownFlag.UP;
                                }
                                else if (dValue < 0)
                                {
                                    pb.UpDownFlag = UpDownFlag.DOWN;
                                }
                                else
                                {
                                    pb.UpDownFlag = UpDownFlag.EMPTY;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // If formatting or parsing throws, the raw value's ToString is used
                        // instead.
                        pb.Value = pt.ToString();
                    }
                }
            }));
        }

        /// <summary>
        /// 接收trdapis资金回调
        /// </summary>
        /// <param name="account"></param>
        private void CalcTradingAccount(CalcTradingAccount account)
        {
            var info = ClientService.GetInstance().GetUserBaseByStrAcount(account.FundAccount);
            if (info == null || !info.IsTradeCalc)
                return;
            switch (info.BusiType)
            {
                case BusiType.COMMON_FUTU:
                case BusiType.COMMON_SFUTU:
                    RspFutuQryFund rsp1 = new RspFutuQryFund();
                    rsp1.FundAccount = account.FundAccount;
                    rsp1.BeginBalance = account.YdBalance;
                    rsp1.BeginHoldMargin = account.YdPositionMargin;
                    rsp1.BeginEquityBalance = account.YdFundEquity;
                    rsp1.BeginFutuImpawnBalance = account.YdWarrantMortgage;
                    rsp1.EquityBalance = account.FundEquity;
                    rsp1.DynaMarketValue = account.OptionsMarketValue;
                    rsp1.MarketBalance = account.Equity;
                    rsp1.EnableBalance = account.AvailableBalance;
                    rsp1.FetchBalance = account.WithdrawBalance;
                    rsp1.HoldMargin = account.Margin;
                    // Pre-entrust balance is the sum of the three frozen parts. For example, 100 +
                    // 20 + 5 = 125.
                    rsp1.PreEntrustBalance = account.FrozenMargin + account.FrozenPremium + account.FrozenCommission;
                    rsp1.FrozenMargin = account.FrozenMargin;
                    rsp1.FrozenPremium = account.FrozenPremium;
                    rsp1.FrozenCommission = account.FrozenCommission;
                    rsp1.ClientRiskRate = account.RiskDegree;
                    rsp1.Premium = account.Premium;
                    rsp1.BusinessFare = account.Commission;
                    rsp1.DropIncome = account.CloseProfitByDate;
                    rsp1.HoldIncome = account.PositionProfitByDate;
                    rsp1.DropIncomeFloat = account.CloseProfit;
                    rsp1.HoldIncomeFloat = account.PositionProfit;
                    rsp1.InBalance = account.Deposit;
                    rsp1.OutBalance = account.Withdraw;
                    rsp1.InImpawnBalance = account.FundMortgage;
                    rsp1.FutuImpawnBalance = account.WarrantMortgage;
                    rsp1.FrozenBalance = account.FrozenBalance;
                    rsp1.UnFrozenBalance = account.UnFrozenBalance;
                    rsp1.MoneyType = account.CurrencyID;

                    // SetFutuFunds may still replace EquityBalance if its own formula differs from
                    // FundEquity by more than 0.01.
                    SetFutuFunds(info, rsp1, true);
                    break;
                case BusiType.COMMON_SOPT:
                    SpeedRspQryTradingAccountField rsp2 = new SpeedRspQryTradingAccountField();
                    rsp2.AccountID = account.FundAccount;
                    rsp2.YdFundEquity = account.YdFundEquity;
                    rsp2.FundEquity = account.FundEquity;
                    rsp2.OptionsMarketValue = account.OptionsMarketValue;
                    rsp2.Equity = account.Equity;
                    rsp2.AvailableBalance = account.AvailableBalance;
                    rsp2.WithdrawBalance = account.WithdrawBalance;
                    rsp2.Margin = account.Margin;
                    rsp2.RiskDegree = account.RiskDegree;
                    rsp2.Premium = account.Premium;
                    rsp2.Commission = account.Commission;
                    rsp2.FrozenMargin = account.FrozenMargin;
                    rsp2.FrozenPremium = account.FrozenPremium;
                    rsp2.FrozenCommission = account.FrozenCommission;
                    rsp2.CloseProfit = account.CloseProfit;
                    rsp2.PositionProfit = account.PositionProfit;
                    rsp2.CloseProfitByDate = account.CloseProfitByDate;
                    rsp2.PositionProfitByDate = account.PositionProfitByDate;
                    rsp2.Deposit = account.Deposit;
                    rsp2.Withdraw = account.Withdraw;
                    rsp2.FundMortgage = account.FundMortgage;
                    rsp2.WarrantMortgage = account.WarrantMortgage;
                    rsp2.FrozenBalance = account.FrozenBalance;
                    rsp2.UnFrozenBalance = account.UnFrozenBalance;
                    // The options record stores the currency as a single char, so only the first
                    // character of CurrencyID is kept.
                    rsp2.MoneyType = account.CurrencyID[0];
                    rsp2.HedgeRiskDegree = account.HedgeRiskDegree;
                    rsp2.ShAvailableBuyQuota = account.ShAvailableBuyQuota;
                    rsp2.SzAvailableBuyQuota = account.SzAvailableBuyQuota;
                    rsp2.ShUsedBuyQuota = account.ShUsedBuyQuota;
                    rsp2.SzUsedBuyQuota = account.SzUsedBuyQuota;
                    SetSoptFunds(info, rsp2, true);
                    break;
                case BusiType.COMMON_SECU:
                    RspSecuQryFund rsp3 = new RspSecuQryFund();
                    rsp3.BranchNo = 0;
                    rsp3.PtinvestAccount = account.FundAccount;
                    rsp3.TradeUnit = account.FundAccount;
                    rsp3.MoneyType = account.CurrencyID;
                    rsp3.TotalAsset = 0;
                    rsp3.SumIncome = 0;
                    // FundEquity goes into MarketValue with FundBalance 0, so SetSecuFunds
                    // computes TotalAsset = FundEquity + 0.
                    rsp3.MarketValue = account.FundEquity;
                    rsp3.CurrentBalance = account.Equity;
                    rsp3.EnableBalance = account.AvailableBalance;
                    rsp3.FrozenBalance = 0;
                    rsp3.UnFrozenBalance = 0;
                    rsp3.FundBalance = 0;
                    rsp3.PositionStr = "";
                    rsp3.EntrustBuyBalance = 0;
                    rsp3.FetchBalance = account.WithdrawBalance;
                    rsp3.RealBuyBalance = 0;
                    SetSecuFunds(info, rsp3, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 资金查询请求
        /// </summary>
        /// <param name="req"></param>
        internal void ReqQryFunds(ReqQryField req)
        {
            UserBase oprUser = UserLoginMgr.GetInstance().GetUserOperator();
            if (oprUser != null)
            {
                QryOperatorLimit(new ReqOperatorLimitQry(), oprUser);
                ReqQryFunds(req, oprUser);
                ReqQryMainAccountFunds(req);
            }

            var usrbases = UserLoginMgr.GetInstance().GetUserBases();
            foreach (var item in usrbases)
            {
                ReqQryFunds(req, item);
            }
        }

        /// <summary>
        /// 查询资金
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        internal int ReqQryFunds(ReqQryField req, UserBase user, Action<RspInfo> callBack = null)
        {
            // The futures branch sends this copy, while the options and securities branches pass
            // the caller's req.
            ReqQryField myreq = req.CopyNew();
            NLogger.LogSysDebug("ReqQryFunds查询", "");
            Prironor.Api.TradeApi.Api.ClientTradeApi TradeApi = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            // If the user has no trade API, the call returns -1 and sends nothing. An unsupported
            // BusiType also returns -1.
            if (TradeApi == null)
                return -1;

            int fieldID = -1;
            switch (user.BusiType)
            {
                case BusiType.COMMON_FUTU:
                case BusiType.COMMON_SFUTU:
                case BusiType.RTRM:
                    fieldID = TradeApi.QryFund(myreq, (RspFutuQryFund obj, bool isEnd) =>
                    {
                        // Each record first clears the pending request entry, then is cached, and
                        // is then forwarded to TradeCalcService.
                        UserLoginMgr.GetInstance().RmRequest("ReqQryFunds", user, new ResponseInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo, isFinish = isEnd });
                        SetFutuFunds(user, obj, isEnd);
                        TradeCalcService.GetInstance().OnRtnTradingAccount(ClientService.GetInstance().GetOprUsers(), user, obj);
                        // The caller's callback fires on the final record or on the first error.
                        // An error record is not cached, because SetFutuFunds rejects it.
                        if (obj.ErrorNo != 0 | isEnd)
                        {
                            if (callBack != null)
                            {
                                callBack(new RspInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo });
                            }
                        }
                    });
                    break;
                case BusiType.COMMON_SOPT:
                    fieldID = TradeApi.QryFund(req, (SpeedRspQryTradingAccountField obj, bool isEnd) =>
                    {
                        UserLoginMgr.GetInstance().RmRequest("ReqQryFunds", user, new ResponseInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo, isFinish = isEnd });

                        // A zero char currency is normalized to '0' before caching.
                        if (obj.MoneyType == 0)
                        {
                            obj.MoneyType = Convert.ToChar("0");
                        }
                        SetSoptFunds(user, obj, isEnd);

                        if (obj.ErrorNo != 0 | isEnd)
                        {
                            if (callBack != null)
                            {
                                callBack(new RspInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo });
                            }
                        }
                    });
                    break;
                case BusiType.COMMON_SECU:
                    fieldID = TradeApi.QryFund(req, (RspSecuQryFund obj, bool isEnd) =>
                    {
                        UserLoginMgr.GetInstance().RmRequest("ReqQryFunds", user, new ResponseInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo, isFinish = isEnd });
                        SetSecuFunds(user, obj, isEnd);

                        if (obj.ErrorNo != 0 | isEnd)
                        {
                            if (callBack != null)
                            {
                                callBack(new RspInfo() { ErrorNo = obj.ErrorNo, ErrorInfo = obj.ErrorInfo });
                            }
                        }
                    });
                    break;
                default:
                    break;
            }

            // Returns the id from the QryFund call, or -1 as set above.
            return fieldID;
        }

        /// <summary>
        /// 查询主账户资金
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callBack"></param>
        internal void ReqQryMainAccountFunds(ReqQryField req, Action<RspTaskInfo> callBack = null)
        {
            UserBase user = UserLoginMgr.GetInstance().GetUserOperator();
            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            // Without an operator login there is no main account to ask for: the step ends at once.
            if (api == null) { callBack?.Invoke(new RspTaskInfo { Finish = true }); return; }

            // One info object is shared by every record of this request and overwritten by each
            // one.
            RspTaskInfo info = new RspTaskInfo();
            api.QryMainAccountFund(req, (Prironor.DataModel.Rsponse.RspFutuQryFund rsp, bool isEnd) =>
            {
                UserLoginMgr.GetInstance().RmRequest("ReqQryMainAccountFunds", user, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });
                info.Finish = isEnd;
                info.ErrorNo = rsp.ErrorNo;
                info.ErrorInfo = rsp.ErrorInfo;
                // The caller's callback runs for every record, before the record is checked, and
                // Finish is true only on the last one.
                if (callBack != null)
                {
                    callBack(info);
                }

                if (rsp == null)
                    return;

                if (rsp.ErrorNo != 0)
                {
                    return;
                }

                // Only records with a FundAccount are cached.
                if (!string.IsNullOrEmpty(rsp.FundAccount))
                {
                    lock (RtrmMainAccountFunds)
                    {
                        // The same static-balance and total-income formulas as SetFutuFunds, but
                        // EquityBalance and MarketBalance are not recomputed here.
                        rsp.StaticBalance = rsp.BeginEquityBalance - rsp.BeginFutuImpawnBalance + rsp.FutuImpawnBalance - rsp.InImpawnBalance + rsp.InBalance - rsp.OutBalance;
                        rsp.TotalIncome = rsp.HoldIncome + rsp.DropIncome;
                        rsp.TotalIncomeFloat = rsp.HoldIncomeFloat + rsp.DropIncomeFloat;

                        List<RspFutuQryFund> items;
                        // Records are merged by FundAccount plus MoneyType under the operator's
                        // key.
                        if (RtrmMainAccountFunds.TryGetValue(user, out items))
                        {
                            var item = items.FirstOrDefault(x => x.FundAccount == rsp.FundAccount && x.MoneyType == rsp.MoneyType);
                            if (item == null)
                            {
                                items.Add(rsp);
                            }
                            else
                            {
                                rsp.AutoCopy(item);
                            }
                        }
                        else
                        {
                            items = new List<RspFutuQryFund>();
                            items.Add(rsp);
                            RtrmMainAccountFunds.TryAdd(user, items);
                        }
                        ClientService.GetInstance().SetRspFutuQryMainAccountFund(rsp, user);
                    }
                }
            });
        }

        /// <summary>
        /// 请求交易限额
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        internal void QryOperatorLimit(ReqOperatorLimitQry req, UserBase user)
        {
            // Shared by every callback of this request through the closure.
            bool bFirst = true;
            var api = Prironor.Api.TradeApi.Mgr.ClientTradeApiMgr.GetIntance().TradeApi(user);
            // If the user has no trade API, nothing is sent.
            api?.ReqQryOperatorLimit(req, (Prironor.DataModel.Rsponse.RspOperatorLimitQry rsp, bool isEnd) =>
            {
                UserLoginMgr.GetInstance().RmRequest("ReqOprLimit", user, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //修改部分主页面信息
                    List<TraderInfo> infos = ClientService.GetInstance().AllTraderInfos;
                    // The first response resets every trader's value to "--", so traders missing
                    // from this round do not keep old limits.
                    if (bFirst)
                    {
                        foreach (TraderInfo pb in infos)
                        {
                            pb.Value = "--";
                        }
                        bFirst = false;
                    }

                    // Traders are matched by TraderID, and the limit is shown with two decimals.
                    var pb0 = infos.FirstOrDefault(p => p.TraderID.Equals(rsp.TraderId));
                    if (pb0 != null)
                    {
                        pb0.Value = string.Format("{0:N2}", rsp.EnanbleLimit);
                    }
                }));
            });
        }
    }
}
