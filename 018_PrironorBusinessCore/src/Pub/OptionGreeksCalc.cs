/*
 * Derives implied volatility, Greeks, leverage and premium figures for exchange-listed call/put
 * pairs from live quotes and writes them back onto the quote snapshots. Init pairs each call with
 * its put of the same underlying, month, strike and exercise dates, and files the pairs in three
 * indexes: by leg key, by exchange-underlying-expiry month, and by underlying quote. UpdateByHQ
 * then routes each incoming snapshot. An option tick updates its leg's last price and reprices
 * that pair or its whole month. An underlying tick refreshes the underlying price of every linked
 * pair. Volatility is either the implied value or, in the history model, a daily-close estimate
 * that is fetched asynchronously, cached, and delivered through callbacks that reprice the pair.
 */
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Extend;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using HsOptGreeks = Prironor.Common.Utilities.OptionUtility;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Business.Core.Pub
{
    /// <summary>
    /// One shared instance is created when the type loads and is returned by GetInstance; the
    /// indexing and pricing methods read dictionaries that only Init creates, so Init has to run
    /// before them.
    /// </summary>
    public class OptionGreeksCalc
    {
        #region Class fields
        /// <summary>
        /// Key is the underlying quote's ExchangeType followed by its Code; each value lists
        /// MonthGroupDict keys without duplicates, so an underlying tick can reach every month of
        /// options written on it.
        /// </summary>
        private ConcurrentDictionary<string, List<string>> UnderlyGroups; //标的对应的期权月份分组键

        /// <summary>
        /// Key is exchange ID, underlying code and exercise end date concatenated with no
        /// separator; each value is that month's list of call/put pairs, sorted by strike when
        /// InitTCodeInfos builds it.
        /// </summary>
        private ConcurrentDictionary<string, List<OptRiskInfo>> MonthGroupDict;

        /// <summary>
        /// Maps both CallKey and PutKey of a pair to that pair, so a tick on either leg, looked up
        /// by its ExchangeType plus Code, reaches the same shared OptRiskInfo.
        /// </summary>
        private ConcurrentDictionary<string, OptRiskInfo> DetailDict;

        /// <summary>
        /// Accumulates every complete pair found across all InitTCodeInfos calls; the month
        /// grouping at the end of each call regroups this whole list, not only the exchange just
        /// scanned.
        /// </summary>
        private List<OptRiskInfo> AllOptRiskInfos;

        private static OptionGreeksCalc _OptionGreeksCalc = new OptionGreeksCalc();


        /// <summary>
        /// Maps each of eight exchange codes, "1", "2" and "F1" to "F6", to ProductType.Option.
        /// </summary>
        private Dictionary<string, ProductType> EPT = new Dictionary<string, ProductType>()
        {
            {"1",ProductType.Option},{"2",ProductType.Option},
            {"F1",ProductType.Option},{"F2",ProductType.Option},{"F3",ProductType.Option},
            {"F4",ProductType.Option},{"F5",ProductType.Option},{"F6",ProductType.Option}
        };

        public static OptionGreeksCalc GetInstance()
        {
            return _OptionGreeksCalc;
        }

        /// <summary>
        /// Set last in Init, after the dictionaries exist; until then UpdateByHQ ignores every
        /// snapshot.
        /// </summary>
        private bool IsInit = false;

        /// <summary>
        /// Fallback annualised volatility of 0.2, also stored in HisVolatilityDic as a placeholder
        /// while a history query is pending; StoreVolatility only overwrites a cached value equal
        /// to it.
        /// </summary>
        private readonly double ConstVolatility = 0.2;
        /// <summary>
        /// Signalled by the K-line callback so the background task in GetHistoryVolatility can wait
        /// up to 5000 ms for a result; that task holds the hisVolatilityDict lock while using it.
        /// </summary>
        private AutoResetEvent WaitEvent = new AutoResetEvent(false);
        /// <summary>
        /// Historical volatility keyed by underlying code alone; both GetHistoryVolatility
        /// overloads read it, and the synchronous one seeds it.
        /// </summary>
        private ConcurrentDictionary<string, double> HisVolatilityDic = new ConcurrentDictionary<string, double>();

        /// <summary>
        /// Historical volatility keyed by underlying code plus exchange ID, read by GetVolatility
        /// and filled by its callbacks; the same object is the lock that serialises background
        /// history fetches.
        /// </summary>
        private ConcurrentDictionary<string, double> hisVolatilityDict = new ConcurrentDictionary<string, double>();
        /// <summary>
        /// Shared subscriber passed to every ReqSubHq call in SuberHQByMonth.
        /// </summary>
        QuoteSubscriber quoteSubscriber;//期权订阅行情
        #endregion

        /// <summary>
        /// GetVolatility raises this event instead of running the built-in K-line query when the
        /// process is 32-bit. A handler gets the underlying code, the exchange ID and a callback to
        /// call with the volatility. Its bool result is not read.
        /// </summary>
        public event Func<string, string, Action<double>, bool> GetHisVolatility;

        public OptionGreeksCalc()
        {
        }

        /// <summary>
        /// Builds empty indexes, then pairs the options of exchanges "10" and "20", in that order.
        /// The "20" pass regroups its pairs together with the "10" pairs already in
        /// AllOptRiskInfos, but months that are already indexed are left as they are.
        /// </summary>
        public void Init()
        {
            UnderlyGroups = new ConcurrentDictionary<string, List<string>>();

            MonthGroupDict = new ConcurrentDictionary<string, List<OptRiskInfo>>();

            DetailDict = new ConcurrentDictionary<string, OptRiskInfo>();

            AllOptRiskInfos = new List<OptRiskInfo>();

            InitTCodeInfos("10");
            InitTCodeInfos("20");

            quoteSubscriber = new QuoteSubscriber();
            // Both handler lines use empty lambdas, so pushes to this subscriber run no code here.
            quoteSubscriber.QuotePushReceived -= (QuotePushReceived, isPush) => { };
            quoteSubscriber.QuotePushReceived += (QuotePushReceived, isPush) => { };

            IsInit = true;
        }

        #region 期权指标相关--期权订阅行情
        /// <summary>
        /// Re-queries and re-subscribes both legs of every pair in a month that is already indexed.
        /// Blank arguments, a zero end date or an unknown month make it return without doing
        /// anything.
        /// </summary>
        public void SuberHQByMonth(string exchangeID, string underlyingCode, int exeEndDate)
        {
            if (string.IsNullOrEmpty(exchangeID) || string.IsNullOrEmpty(underlyingCode) || exeEndDate == 0)
            { return; }
            List<OptRiskInfo> lisInfo;
            // The exchange ID is converted with ExchangeIdToServer before the key is built,
            // matching the keys InitTCodeInfos builds from converted IDs.
            string key = string.Format("{0}{1}{2}", exchangeID.ExchangeIdToServer(), underlyingCode, exeEndDate);
            if (MonthGroupDict.TryGetValue(key, out lisInfo))
            {
                lisInfo.ForEach(x =>
                {
                    //防止被顶掉，订阅下行情
                    ClientService.GetInstance().ReqQuoteQry(x.CallInstrumentID, x.ExchangeID);
                    ClientService.GetInstance().ReqSubHq(quoteSubscriber, x.CallInstrumentID, x.ExchangeID);

                    ClientService.GetInstance().ReqQuoteQry(x.PutInstrumentID, x.ExchangeID);
                    ClientService.GetInstance().ReqSubHq(quoteSubscriber, x.PutInstrumentID, x.ExchangeID);
                });
            }

        }
        #endregion

        /// <summary>
        /// Builds and indexes one month's pairs on demand. The empty list is stored under the key
        /// before it is filled, so a repeated call for the same month returns at once, and pairs
        /// are appended to that same stored list object.
        /// </summary>
        public void InitByMonth(string exchangeID, string UnderlyingCode, int exeEndDate)
        {
            string key = "";
            List<OptRiskInfo> lisInfo;
            // Here exchangeID goes into the key unconverted, so a caller must pass the same form
            // the stored keys use.
            key = string.Format("{0}{1}{2}", exchangeID, UnderlyingCode, exeEndDate);
            if (MonthGroupDict.TryGetValue(key, out lisInfo))
            {
                //已经初始化过了
                return;
            }
            lisInfo = new List<OptRiskInfo>();
            MonthGroupDict.TryAdd(key, lisInfo);
            // The underlying is looked up with an empty exchange argument. When it is found, this
            // month key is linked to it in UnderlyGroups; otherwise underlying ticks will not
            // reach this month.
            var targetQuote = PublicDataService.GetInstance().GetLastHQ(UnderlyingCode, "");
            if (targetQuote != null)
            {
                string targetKey = targetQuote.ExchangeType + targetQuote.Code;
                List<string> underlyingTOptkeys;
                if (UnderlyGroups.TryGetValue(targetKey, out underlyingTOptkeys))
                {
                    if (!underlyingTOptkeys.Contains(key))
                    {
                        underlyingTOptkeys.Add(key);
                    }
                }
                else
                {
                    underlyingTOptkeys = new List<string>();
                    underlyingTOptkeys.Add(key);
                    UnderlyGroups.TryAdd(targetKey, underlyingTOptkeys);
                }
            }
            //组成期权指标集
            var listQuotes = PublicDataService.GetInstance().GetMarket(exchangeID).Where(x => x.UnderlyingCode == UnderlyingCode && x.ExeEndDate == exeEndDate).ToList();
            // Legs are matched on underlying, month, strike and end date; a group with anything
            // other than exactly two quotes is skipped.
            var groupOpts = listQuotes.GroupBy(opt => new
            {
                opt.UnderlyingCode,
                opt.CurrMonth,
                opt.ExePrice,
                opt.ExeEndDate,
            });
            // May be null when no month record matches; RemainingDays then becomes 0.
            var m = PublicDataService.GetInstance().Month.FirstOrDefault(x => x.ExeEndDate == exeEndDate && x.InstrumentID == UnderlyingCode && x.ExchangeType == exchangeID);
            foreach (var groupOpt in groupOpts)
            {
                if (groupOpt.Count() == 2)//一对合约
                {
                    OptRiskInfo detail = new OptRiskInfo();
                    detail.UnderlyingCode = groupOpt.Key.UnderlyingCode;
                    detail.CurrMonth = groupOpt.Key.CurrMonth;
                    detail.ExePrice = groupOpt.Key.ExePrice;
                    detail.ExeEndDate = groupOpt.Key.ExeEndDate;
                    detail.ExchangeID = exchangeID;
                    detail.RemainingDays = m?.RemainingDays ?? 0;
                    // Years to expiry including the current day: 29 remaining days give (29 + 1) /
                    // 365 ≈ 0.0822.
                    detail.ExpirationTime = (detail.RemainingDays + 1f) / 365f;
                    foreach (var hq in groupOpt)
                    {
                        // OptionsType '1' or 'C' marks the call; any other value is taken as the
                        // put.
                        if (hq.OptionsType == '1' || hq.OptionsType == 'C')
                        {
                            detail.SetCall(hq);
                        }
                        else
                        {
                            detail.SetPut(hq);
                        }
                    }
                    lisInfo.Add(detail);
                    // TryAdd keeps an existing entry, so a leg that InitTCodeInfos has already
                    // indexed stays bound to its earlier pair.
                    DetailDict.TryAdd(detail.CallKey, detail);
                    DetailDict.TryAdd(detail.PutKey, detail);
                }
            }
        }

        /// <summary>
        /// Pairs every option of one exchange from the market snapshot, then groups all pairs
        /// collected so far into months. An exchange absent from the Market dictionary leaves every
        /// index unchanged.
        /// </summary>
        private void InitTCodeInfos(string exchangeID)
        {
            ObservableCollection<RspQryHQSnapshot> listQuotes = null;
            if (!(PublicDataService.GetInstance().Market.TryGetValue(exchangeID, out listQuotes)))
            {
                return;
            }
            // Only ProductType '2' and '7' quotes are considered. Unlike InitByMonth, the grouping
            // also includes the exercise begin date, so legs with different begin dates never
            // pair.
            var groupListTcodes = listQuotes.Where(x => x.ProductType == '2' || x.ProductType == '7').ToList().GroupBy(opt => new
            {
                opt.UnderlyingCode,
                opt.CurrMonth,
                opt.ExePrice,
                opt.ExeEndDate,
                opt.ExeBeginDate
            });

            foreach (var groupTCodes in groupListTcodes)
            {
                if (groupTCodes.Count() == 2)//一对合约
                {
                    OptRiskInfo detail = new OptRiskInfo();
                    // The stored exchange ID is the converted form, and it flows into the month
                    // key built below.
                    detail.ExchangeID = exchangeID.ExchangeIdToServer();
                    detail.UnderlyingCode = groupTCodes.Key.UnderlyingCode;
                    detail.CurrMonth = groupTCodes.Key.CurrMonth;
                    detail.ExePrice = groupTCodes.Key.ExePrice;
                    detail.ExeBeginDate = groupTCodes.Key.ExeBeginDate;
                    detail.ExeEndDate = groupTCodes.Key.ExeEndDate;
                    foreach (var hq in groupTCodes)
                    {
                        if (hq.GetOptionType() == OptionType.Call)
                        {
                            detail.SetCall(hq);
                        }
                        else if (hq.GetOptionType() == OptionType.Put)
                        {
                            detail.SetPut(hq);
                        }
                    }
                    // A group is kept only when SetCall and SetPut left both keys non-blank;
                    // otherwise the detail is discarded and neither leg reaches DetailDict or
                    // AllOptRiskInfos.
                    if (!string.IsNullOrWhiteSpace(detail.CallKey) && !string.IsNullOrWhiteSpace(detail.PutKey))
                    {
                        DetailDict.TryAdd(detail.CallKey, detail);
                        DetailDict.TryAdd(detail.PutKey, detail);
                        AllOptRiskInfos.Add(detail);
                    }
                }
            }
            // Regroups the complete AllOptRiskInfos list by exchange, underlying and end date,
            // including pairs from earlier calls; ToList takes a snapshot before grouping.
            var groupRiskInfos = AllOptRiskInfos.ToList().GroupBy(mopt => new
            {
                mopt.ExchangeID,
                mopt.UnderlyingCode,
                mopt.ExeEndDate,
            });
            foreach (var group in groupRiskInfos)
            {
                string exchange = group.Key.ExchangeID;
                string underlyCode = group.Key.UnderlyingCode;
                int exeEndDate = group.Key.ExeEndDate;

                List<OptionMonth> allMonths = PublicDataService.GetInstance().Month.ToList();
                string key = string.Format("{0}{1}{2}", exchange, underlyCode, exeEndDate);
                List<OptRiskInfo> tmpInfos;
                // Months already in MonthGroupDict are skipped entirely, so their pairs' expiry
                // values and order are not touched again.
                if (!(MonthGroupDict.TryGetValue(key, out tmpInfos)))
                {
                    if (exchange != "F4")
                    {
                        //关联到UnderlyGroups中去,F4不关联
                        var underlyQuote = PublicDataService.GetInstance().GetLastHQ(underlyCode, exchange);
                        // Without an underlying quote the month is not added to MonthGroupDict, so
                        // a later InitTCodeInfos call tries that group again.
                        if (underlyQuote == null)
                        {
                            continue;
                        }
                        string targetKey = underlyQuote.ExchangeType + underlyQuote.Code;
                        List<string> underlyingTOptkeys;
                        if (UnderlyGroups.TryGetValue(targetKey, out underlyingTOptkeys))
                        {
                            if (!underlyingTOptkeys.Contains(key))
                            {
                                underlyingTOptkeys.Add(key);
                            }
                        }
                        else
                        {
                            underlyingTOptkeys = new List<string>();
                            underlyingTOptkeys.Add(key);
                            UnderlyGroups.TryAdd(targetKey, underlyingTOptkeys);
                        }
                    }
                    // Remaining days come from the month record matching end date, underlying and
                    // exchange. With no match every pair gets 0 days, giving ExpirationTime 1/365
                    // ≈ 0.00274.
                    var m = allMonths.FirstOrDefault(x => x.ExeEndDate == exeEndDate && x.InstrumentID == underlyCode && x.ExchangeType == exchange);
                    tmpInfos = new List<OptRiskInfo>();
                    foreach (var tmpInfo in group)
                    {
                        tmpInfo.RemainingDays = m?.RemainingDays ?? 0;
                        tmpInfo.ExpirationTime = (tmpInfo.RemainingDays + 1f) / 365f;
                        tmpInfos.Add(tmpInfo);
                    }
                    // Orders the month by ascending strike; equal strikes compare as 0, and
                    // List.Sort does not keep their relative order fixed.
                    tmpInfos.Sort((x, y) =>
                    {
                        if (x.ExePrice > y.ExePrice)
                            return 1;
                        if (x.ExePrice == y.ExePrice)
                            return 0;
                        return -1;
                    });
                    MonthGroupDict.TryAdd(key, tmpInfos);
                }
            }
        }
        /// <summary>
        /// For an unknown month this returns a new empty list, so callers can iterate without a
        /// null check, but items added to that list are stored nowhere.
        /// </summary>
        private List<OptRiskInfo> GetMonthDatas(string exchangeID, string UnderlyingCode, int exeEndDate)
        {
            List<OptRiskInfo> infoByMonth = null;

            string key = string.Format("{0}{1}{2}", exchangeID, UnderlyingCode, exeEndDate);
            if (MonthGroupDict.TryGetValue(key, out infoByMonth))
            {
                return infoByMonth;
            }
            return new List<OptRiskInfo>();
        }

        /// <summary>
        /// Entry point for each quote snapshot; only ProductType '7' and '6' are handled. A
        /// snapshot whose key is a leg in DetailDict is priced as an option; otherwise only type
        /// '6' is treated as an underlying. Results are written back onto the same hq object.
        /// </summary>
        public void UpdateByHQ(RspQryHQSnapshot hq, bool isPush)
        {
            if (!IsInit)
            { return; }
            if (hq.ProductType != '7' && hq.ProductType != '6')
            {
                return;
            }
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            string key = hq.ExchangeType + hq.Code;
            OptRiskInfo riskInfo;
            if (DetailDict.TryGetValue(key, out riskInfo))//基准价变化期权自己数据也会变化
            {
                //计算隐指和Greeks
                bool isCall = true;
                // isCall starts true, so a key that matched neither leg is handled as a call.
                if (riskInfo.PutKey == key)
                {
                    riskInfo.PutLastPx = hq.LastPx;
                    isCall = false;
                }
                else if (riskInfo.CallKey == key)
                {
                    riskInfo.CallLastPx = hq.LastPx;
                    isCall = true;
                }
                // In the CurrentMonth model the underlying price is implied from this pair by
                // put-call parity, and the whole month is repriced with the average of its pairs'
                // implied prices.
                if (config.TargetModel == TargetModel.CurrentMonth)
                {
                    CalcUnderlyPx(riskInfo);
                    List<OptRiskInfo> tmpInfos;
                    // Rebuilds the month key from the snapshot with the converted exchange ID,
                    // matching the keys InitTCodeInfos stores.
                    string tmpKey = string.Format("{0}{1}{2}", hq.ExchangeType.ExchangeIdToServer(), hq.UnderlyingCode, hq.ExeEndDate);
                    if (MonthGroupDict.TryGetValue(tmpKey, out tmpInfos))
                    {
                        // Reprices every pair of the month, because the shared average moves with
                        // each tick. Only this pair's TargetPrice was refreshed just above; the
                        // other pairs keep their last values.
                        CalcGreeksByAvgPrice(tmpInfos);
                        if (isCall)
                        {
                            hq.IV = riskInfo.CallIV;
                            hq.Delta = riskInfo.CallDelta;
                            hq.Gamma = riskInfo.CallGamma;
                            hq.Vega = riskInfo.CallVega;
                            hq.Theta = riskInfo.CallTheta;
                            hq.Rho = riskInfo.CallRho;
                            hq.ValueTime = riskInfo.CallValueTime;
                            hq.ValueIntrinsic = riskInfo.CallValueIntrinsic;
                            hq.RealLever = riskInfo.CallRealLever;
                            hq.Lever = riskInfo.CallLever;
                            hq.PremiumPercent = riskInfo.CallPremiumPercent;
                        }
                        else
                        {
                            hq.IV = riskInfo.PutIV;
                            hq.Delta = riskInfo.PutDelta;
                            hq.Gamma = riskInfo.PutGamma;
                            hq.Vega = riskInfo.PutVega;
                            hq.Theta = riskInfo.PutTheta;
                            hq.Rho = riskInfo.PutRho;
                            hq.ValueTime = riskInfo.PutValueTime;
                            hq.ValueIntrinsic = riskInfo.PutValueIntrinsic;
                            hq.RealLever = riskInfo.PutRealLever;
                            hq.Lever = riskInfo.PutLever;
                            hq.PremiumPercent = riskInfo.PutPremiumPercent;
                        }
                    }
                }
                else
                {
                    // For F4 the parity price serves as the underlying price; it is replaced below
                    // whenever a last quote for the underlying is found.
                    if (hq.ExchangeType == "F4")
                    {
                        CalcUnderlyPx(riskInfo);
                        riskInfo.CalcTargetPrice = riskInfo.TargetPrice;
                    }
                    var targetQuote = PublicDataService.GetInstance().GetLastHQ(hq.UnderlyingCode, hq.ExchangeType.ExchangeIdToServer());
                    if (targetQuote != null)
                    {
                        riskInfo.TargetPrice = targetQuote.LastPx;
                        riskInfo.CalcTargetPrice = targetQuote.LastPx;
                    }
                    // Both implied volatilities are refreshed, but only the side that ticked gets
                    // its Greeks recomputed.
                    CalcInverseVolatility(riskInfo);
                    var vol = GetVolatility(riskInfo);
                    if (isCall)
                    {
                        CalcCallGreeks(riskInfo, vol.Item1);
                        hq.IV = riskInfo.CallIV;
                        hq.Delta = riskInfo.CallDelta;
                        hq.Gamma = riskInfo.CallGamma;
                        hq.Vega = riskInfo.CallVega;
                        hq.Theta = riskInfo.CallTheta;
                        hq.Rho = riskInfo.CallRho;
                        hq.ValueTime = riskInfo.CallValueTime;
                        hq.ValueIntrinsic = riskInfo.CallValueIntrinsic;
                        hq.RealLever = riskInfo.CallRealLever;
                        hq.Lever = riskInfo.CallLever;
                        hq.PremiumPercent = riskInfo.CallPremiumPercent;
                    }
                    else
                    {
                        CalcPutGreeks(riskInfo, vol.Item2);
                        hq.IV = riskInfo.PutIV;
                        hq.Delta = riskInfo.PutDelta;
                        hq.Gamma = riskInfo.PutGamma;
                        hq.Vega = riskInfo.PutVega;
                        hq.Theta = riskInfo.PutTheta;
                        hq.Rho = riskInfo.PutRho;
                        hq.ValueTime = riskInfo.PutValueTime;
                        hq.ValueIntrinsic = riskInfo.PutValueIntrinsic;
                        hq.RealLever = riskInfo.PutRealLever;
                        hq.Lever = riskInfo.PutLever;
                        hq.PremiumPercent = riskInfo.PutPremiumPercent;
                    }
                }
            }
            else
            {
                //标的行情变化，
                if (hq.ProductType != '6')
                {
                    // A type '7' snapshot that is not in DetailDict ends here.
                    return;
                }
                //标的行情变化对应的目标价格变化，
                SetTargetPrice(hq);
                if (config.TargetModel != TargetModel.CurrentMonth)
                {
                    CalcByTargetPrice(hq);
                }
            }
        }

        /// <summary>
        /// Reprices every pair in every month linked to the underlying. It passes the underlying's
        /// last price directly as CalcTargetPrice, not the stored TargetPrice. An underlying with
        /// no UnderlyGroups entry changes nothing.
        /// </summary>
        public void CalcByTargetPrice(RspQryHQSnapshot target)
        {
            List<OptRiskInfo> riskInfos;
            string key = target.ExchangeType + target.Code;
            List<string> tmpTOptKeys;
            if (UnderlyGroups.TryGetValue(key, out tmpTOptKeys))
            {
                foreach (var item in tmpTOptKeys)//没有全部计算，因为上面对每个月进行了筛选
                {
                    if (MonthGroupDict.TryGetValue(item, out riskInfos))
                    {
                        CalcGreeks(riskInfos, target.LastPx);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the underlying's last price as TargetPrice on every linked pair. In the RealTime
        /// model it is overwritten on each tick; in other models it is set only while still below
        /// 1e-06, so the first tick after a zero value fixes it.
        /// </summary>
        public void SetTargetPrice(RspQryHQSnapshot target)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            List<OptRiskInfo> tOptRiskInfos;
            string key = target.ExchangeType + target.Code;
            List<string> tmpTOptKeys;
            if (UnderlyGroups.TryGetValue(key, out tmpTOptKeys))
            {
                foreach (var tmpTOptKey in tmpTOptKeys)
                {
                    if (MonthGroupDict.TryGetValue(tmpTOptKey, out tOptRiskInfos))
                    {
                        foreach (var tOptRiskInfo in tOptRiskInfos)
                        {
                            if (config.TargetModel == TargetModel.RealTime)
                            {
                                tOptRiskInfo.TargetPrice = target.LastPx;
                            }
                            else
                            {
                                if (tOptRiskInfo.TargetPrice < 1e-06)
                                {
                                    tOptRiskInfo.TargetPrice = target.LastPx;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Implies the underlying price from the pair's last call and put prices by put-call
        /// parity, using the configured risk-free rate and dividend yield.
        /// </summary>
        private void CalcUnderlyPx(OptRiskInfo info)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            double rfr = config.RiskFreeRate;
            double dividend = config.Dividend;

            double tExpirationTime = info.ExpirationTime;
            if (info.ExeBeginDate != info.ExeEndDate)
            {
                // When the begin and end dates differ, no discounting is applied: call 0.12, put
                // 0.05 and strike 2.5 give 2.57.
                info.TargetPrice = info.CallLastPx - info.PutLastPx + info.ExePrice;
            }
            else if (info.PdType == ProductType.BondOption)
            {
                // The strike is discounted at the risk-free rate, then the whole sum is grown at
                // that same rate: with r = 0.03, T = 0.0822, C = 0.12, P = 0.05 and K = 2.5 the
                // result is about 2.5702.
                info.TargetPrice = (info.CallLastPx - info.PutLastPx + info.ExePrice * Math.Exp(-rfr * tExpirationTime)) * Math.Exp(rfr * tExpirationTime);
            }
            else
            {
                // Here the sum is grown at the dividend yield instead; with a dividend of 0 it is
                // just C − P + K·e^(−rT), about 2.5638 for the same inputs.
                info.TargetPrice = (info.CallLastPx - info.PutLastPx + info.ExePrice * Math.Exp(-rfr * tExpirationTime)) * Math.Exp(dividend * tExpirationTime);
            }
        }

        /// <summary>
        /// Averages the stored TargetPrice of all pairs and reprices them all with that average:
        /// 2.57, 2.55 and 2.56 give 2.56. LINQ Average throws on an empty sequence, so the list
        /// must hold at least one pair.
        /// </summary>
        private void CalcGreeksByAvgPrice(List<OptRiskInfo> optRiskInfos)
        {
            double avgPrice = optRiskInfos.Average(x => x.TargetPrice);
            CalcGreeks(optRiskInfos, avgPrice);
        }

        /// <summary>
        /// Sets the shared underlying price on each pair before that pair's IVs and Greeks are
        /// computed.
        /// </summary>
        private void CalcGreeks(List<OptRiskInfo> optRiskInfos, double targetPrice)
        {
            foreach (var item in optRiskInfos)
            {
                item.CalcTargetPrice = targetPrice;
                CalcGreeks(item);
            }
        }

        /// <summary>
        /// Same loop, but each pair keeps its existing CalcTargetPrice.
        /// </summary>
        private void CalcGreeks(List<OptRiskInfo> optRiskInfos)
        {
            foreach (var item in optRiskInfos)
            {
                CalcGreeks(item);
            }
        }

        /// <summary>
        /// Order matters: implied volatilities are computed first because GetVolatility may return
        /// them as the volatility input for both legs' Greeks.
        /// </summary>
        private void CalcGreeks(OptRiskInfo value)
        {
            CalcInverseVolatility(value);
            var vol = GetVolatility(value);
            CalcCallGreeks(value, vol.Item1);
            CalcPutGreeks(value, vol.Item2);
        }

        /// <summary>
        /// Returns the (call, put) volatilities used for the Greeks. Outside the DaysHistory model,
        /// or for exchanges other than "1" and "2", these are the implied values just computed.
        /// </summary>
        private Tuple<double, double> GetVolatility(OptRiskInfo value)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;

            double volatility = 0;
            if (config.VolatilityModel == VolatilityModel.DaysHistory)
            {
                if ((value.ExchangeID == "1" || value.ExchangeID == "2"))
                {
                    string underlyKey = value.UnderlyingCode + value.ExchangeID;
                    // On a cache hit the same historical volatility is used for both legs.
                    if (hisVolatilityDict.TryGetValue(underlyKey, out volatility))
                    {
                        return new Tuple<double, double>(volatility, volatility);
                    }
                    // On a cache miss a fetch is started: the K-line query in a 64-bit process,
                    // the GetHisVolatility event otherwise. Its callback caches the value and
                    // recomputes the pair's IVs and Greeks with it.
                    if (IntPtr.Size == 8)
                        GetHistoryVolatility(value.UnderlyingCode, value.ExchangeID, 30, rspVal =>
                               {
                                   StoreVolatility(hisVolatilityDict, underlyKey, rspVal);
                                   CalcInverseVolatility(value);
                                   CalcCallGreeks(value, rspVal);
                                   CalcPutGreeks(value, rspVal);
                               });
                    else
                        this.GetHisVolatility?.Invoke(value.UnderlyingCode, value.ExchangeID, rspVal =>
                          {
                              StoreVolatility(hisVolatilityDict, underlyKey, rspVal);
                              CalcInverseVolatility(value);
                              CalcCallGreeks(value, rspVal);
                              CalcPutGreeks(value, rspVal);
                          });
                    // After a miss, volatility holds the 0 that TryGetValue set, and that is what
                    // the caller receives; the fetched value reaches the pair only through the
                    // callback.
                    return new Tuple<double, double>(volatility, volatility);
                }
            }
            return new Tuple<double, double>(value.CallIV, value.PutIV);
        }

        /// <summary>
        /// Stores a volatility the history query reported. The first value is added; after that a
        /// value replaces only the 0.2 default, so a late default never overwrites a computed one.
        /// </summary>
        private void StoreVolatility(ConcurrentDictionary<string, double> cache, string key, double vol)
        {
            if (!cache.TryAdd(key, vol))
            {
                // With 0.2 cached, an arriving 0.18 replaces it; with 0.18 cached, an arriving 0.2
                // fails the TryUpdate comparison and 0.18 stays.
                cache.TryUpdate(key, vol, ConstVolatility);
            }
        }

        /// <summary>
        /// Synchronous lookup that never waits. It returns a cached value or the 0.2 fallback at
        /// once, and on a first miss starts a background fetch whose result serves later calls.
        /// Blank arguments, and exchanges other than "1" and "2", get 0.2.
        /// </summary>
        public double GetHistoryVolatility(string code, string exchange, int days)
        {
            double volatility = this.ConstVolatility;
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchange))
                return volatility;
            if (exchange != "1" && exchange != "2")
                return volatility;
            lock (this.HisVolatilityDic)
            {
                if (this.HisVolatilityDic.TryGetValue(code, out volatility))
                {
                    return volatility;
                }
                // The 0.2 placeholder makes concurrent callers for the same code return at once
                // instead of starting further fetches while this one is pending.
                this.HisVolatilityDic.TryAdd(code, this.ConstVolatility);

                Task.Factory.StartNew(
                    () =>
                    {
                        // Fetches run one at a time under this lock, which also keeps the shared
                        // WaitEvent to one waiter.
                        lock (hisVolatilityDict)
                        {
                            this.WaitEvent.Reset();
                            double seeded;
                            // The placeholder is removed first; otherwise the callback overload
                            // would find it in HisVolatilityDic and report 0.2 without querying.
                            this.HisVolatilityDic.TryRemove(code, out seeded);
                            this.GetHistoryVolatility(code, exchange, days, vol =>
                            {
                                volatility = vol;
                                StoreVolatility(this.HisVolatilityDic, code, vol);
                                this.WaitEvent.Set();
                            });
                            // Waits at most 5000 ms; when too few candles come back the callback
                            // never fires, and this timeout is what ends the wait.
                            this.WaitEvent.WaitOne(5000);
                            // TryAdd fails on an existing key, so the placeholder is restored only
                            // when no value was stored. That stops repeated fetches for the code,
                            // and a late result still replaces the placeholder through
                            // StoreVolatility.
                            this.HisVolatilityDic.TryAdd(code, this.ConstVolatility);
                        }
                    });
                return this.ConstVolatility;
            }
        }

        /// <summary>
        /// Reports an annualised historical volatility through volatilityCB: at once with 0.2 for
        /// blank arguments, at once with the cached HisVolatilityDic value when present, or later
        /// from daily candles. It does not store the result itself.
        /// </summary>
        public void GetHistoryVolatility(string code, string exchange, int days, Action<double> volatilityCB)
        {
            double volatility = this.ConstVolatility;
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchange))
            {
                volatilityCB?.Invoke(volatility);
                return;
            }
            if (this.HisVolatilityDic.TryGetValue(code, out volatility))
            {
                volatilityCB?.Invoke(volatility);
                return;
            }
            //计算启始日期
            DateTime today = DateTime.Now;
            // Looks back twice as many calendar days as the returns needed, so 30 days asks for
            // candles from 60 calendar days back.
            DateTime beginDate = today.AddDays(-2 * days);
            //查最近一个月的收盘行情
            var req = new ReqKLinesStruct();
            req.CandleMode = KlinesMode.ByCount;
            req.CandlePeriod = KLinesType.Day;
            req.Code = code;
            req.HqTypeCode = exchange.SelfTypeToH5();
            // Dates are packed as yyyyMMdd integers: year × 10000 + month × 100 + day.
            req.StartData = (uint)(beginDate.Year * 10000 + beginDate.Month * 100 + beginDate.Day);
            req.EndData = (uint)(today.Year * 10000 + today.Month * 100 + today.Day);
            var ret = HQServiceMgr.GetInstance().QryKLines(req, rspKLines =>
            {
                int count = rspKLines.Candle.Count;
                // Needs days + 1 closes to form days returns; with fewer candles the callback is
                // never invoked.
                if (count >= (days + 1))
                {
                    List<CandleGrp> gList = new List<CandleGrp>();
                    // Takes the last days + 1 candles: with 45 candles and days 30, that is
                    // indices 14 to 44.
                    for (int i = count - days - 1; i < count; i++)
                    {
                        gList.Add(rspKLines.Candle[i]);
                    }

                    int dCount = gList.Count - 1;
                    double[] daysCache = new double[dCount];
                    for (int i = 0; i < dCount; i++)
                    {
                        // Daily log return between consecutive closes, equal to ln(close[i+1] /
                        // close[i]).
                        daysCache[i] = Math.Log(gList[i + 1].ClosePx) - Math.Log(gList[i].ClosePx);
                    }
                    double ave = daysCache.Average();
                    double sum = 0;
                    for (int i = 0; i < dCount; i++)
                    {
                        sum = sum + Math.Pow(daysCache[i] - ave, 2);
                    }
                    // Sample standard deviation over dCount − 1, annualised with √252: a daily
                    // deviation of 0.01 gives about 0.159. days must be at least 2 for the divisor
                    // to be non-zero.
                    double hv = Math.Sqrt(sum / (dCount - 1));
                    double vol = Math.Sqrt(252) * hv;
                    volatilityCB?.Invoke(vol);
                }
            });
            // A non-zero return from QryKLines is answered with the 0.2 fallback straight away.
            if (ret != 0)
            {
                volatilityCB?.Invoke(this.ConstVolatility);
            }
        }

        /// <summary>
        /// Solves for call and put implied volatility from each leg's last price, the underlying
        /// price in CalcTargetPrice, the configured rate and dividend, and the FloatTop/FloatFloor
        /// settings. When CalcTargetPrice is not above 1e-07, both IVs keep their previous values.
        /// </summary>
        private void CalcInverseVolatility(OptRiskInfo value)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            if (value.CalcTargetPrice > 1e-07)
            {
                value.CallIV = HsOptGreeks.InverseVolCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, value.ExpirationTime, value.CallLastPx, config.FloatTop, config.FloatFloor, config.Dividend);
                value.PutIV = HsOptGreeks.InverseVolPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, value.ExpirationTime, value.PutLastPx, config.FloatTop, config.FloatFloor, config.Dividend);
            }
        }

        /// <summary>
        /// Computes call Greeks from the given volatility, plus the derived figures. With S = 2.56,
        /// K = 2.5 and a call price of 0.12, the premium is (2.62 / 2.56 − 1) × 100 ≈ 2.34%,
        /// leverage is 2.56 / 0.12 ≈ 21.3, and intrinsic and time value are 0.06 each.
        /// </summary>
        private void CalcCallGreeks(OptRiskInfo value, double volatility)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            value.CallDelta = HsOptGreeks.CalcDeltaCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.CallGamma = HsOptGreeks.CalcGamMaCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.CallTheta = HsOptGreeks.CalcThetaCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.CallVega = HsOptGreeks.CalcVegaCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.CallRho = HsOptGreeks.CalcRhoCall(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.CallPremiumPercent = ((value.ExePrice + value.CallLastPx) / value.CalcTargetPrice - 1) * 100;
            // Double division does not throw: a zero call price gives infinite leverage, and a
            // zero CalcTargetPrice makes the premium infinite or NaN.
            value.CallLever = value.CalcTargetPrice / (value.CallLastPx);
            // Effective leverage scales leverage by delta, so delta 0.6 turns 21.3 into about
            // 12.8.
            value.CallRealLever = value.CallLever * (value.CallDelta);
            value.CallValueIntrinsic = Math.Max(0, value.CalcTargetPrice - value.ExePrice);
            value.CallValueTime = value.CallLastPx - Math.Max(0, value.CalcTargetPrice - value.ExePrice);
        }

        /// <summary>
        /// Put counterpart. With S = 2.56, K = 2.5 and a put price of 0.05, the premium is (1 −
        /// 2.45 / 2.56) × 100 ≈ 4.30%. Intrinsic value is max(0, K − S) = 0, so the whole 0.05
        /// price is time value.
        /// </summary>
        private void CalcPutGreeks(OptRiskInfo value, double volatility)
        {
            OptionIndexConfig config = ConfigManager.GetInstance().OptionIndexConfig;
            value.PutDelta = HsOptGreeks.CalcDeltaPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.PutGamma = HsOptGreeks.CalcGamMaPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.PutTheta = HsOptGreeks.CalcThetaPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.PutVega = HsOptGreeks.CalcVegaPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.PutRho = HsOptGreeks.CalcRhoPut(value.CalcTargetPrice, value.ExePrice, config.RiskFreeRate, volatility, value.ExpirationTime, config.Dividend);
            value.PutPremiumPercent = (1 - (value.ExePrice - value.PutLastPx) / value.CalcTargetPrice) * 100;
            value.PutLever = value.CalcTargetPrice / (value.PutLastPx);
            value.PutRealLever = value.PutLever * (value.PutDelta);
            value.PutRealLever = value.PutLever * (value.PutDelta);
            value.PutValueIntrinsic = Math.Max(0, value.ExePrice - value.CalcTargetPrice);
            value.PutValueTime = value.PutLastPx - Math.Max(0, value.ExePrice - value.CalcTargetPrice);
        }
    }
}
