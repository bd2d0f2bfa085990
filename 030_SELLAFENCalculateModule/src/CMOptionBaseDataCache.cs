/*
 * Keeps process-wide static caches of option contracts, their expirations, their underlyings and
 * their quote codes, built from the contract lists passed to InitAddBaseData. Each call first
 * loads the class configuration through InitBasicConfigInfo. It then files each contract under an
 * "underlying-days" key, places it on a strike row of that expiration as the call or the put, and
 * sets its pricing model. It also registers upper-cased quote codes, whose market comes from
 * matching the code against the configuration by prefix or by name. New expirations are grouped by
 * class name in OptionClassDic, which RemoveOptionClass later walks to drop a class's options,
 * expirations and underlyings. InitAddBaseData has to run before GetGeeksByCodes, because it
 * creates the QuotationsManager that GetGeeksByCodes queries.
 */
using SELLAFEN.CalculateModule.Common.Enum;
using HSUCF.Log;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// All state is static, so every caller in the process shares one set of caches; the class
    /// declares no instance members.
    /// </summary>
    public class CMOptionBaseDataCache
    {
        /// <summary>
        /// Divisor that turns a day count into a year fraction: 49 days give 49 / 245 = 0.2, and a
        /// count of zero or below is treated as one day, giving 1 / 245.
        /// </summary>
        protected static double _daysOfYear = 245;
        /// <summary>
        /// Options keyed by OptionCode exactly as supplied, not upper-cased; a later contract with
        /// the same code replaces the cached object.
        /// </summary>
        public static Dictionary<string, CMOptionCode> OptionBaseDict;
        /// <summary>
        /// Expirations keyed by UnderlyingCode + "-" + CalendarDaysRemaining, e.g. "510050-30"; the
        /// same objects are also held in the lists of OptionClassDic.
        /// </summary>
        public static Dictionary<string, CMOptionExpiration> OptionExpirations;
        /// <summary>
        /// Shares the expiration key; only the first contract seen for a key stores its underlying,
        /// and every option filed under that key points to that one object.
        /// </summary>
        public static Dictionary<string, CMUnderlyingCode> Underlyings;

        /// <summary>
        /// 由CMOptionBaseDataCache统一获取的合约名及合约基本报价信息，便于后期取用，以免重复注册
        /// </summary>
        public static Dictionary<string,QuoteCode> QuoteCodes {  get; set; }

        /// <summary>
        /// 存储交易所的ContractName和对应交易所market
        /// </summary>
        public static List<OptionClassInfo> OptionClassInfo { get; set; }

        /// <summary>
        /// Created on the first InitAddBaseData call if still null and kept afterwards; it receives
        /// the subscription list and answers GetGeeksByCodes.
        /// </summary>
        public static CMQuotationManager QuotationsManager { get; set; }

        /// <summary>
        /// 每个期权大品种的信息，包括ClassCode,ExpirationClass
        /// </summary>
        public static Dictionary<string, List<CMOptionExpiration>> OptionClassDic { get; private set; }


        /// <summary>
        /// RemoveOptionClass holds this lock while it walks and edits the caches.
        /// </summary>
        private static readonly object mLockObject = new object();

        #region 静态获取期权基本数据静态方法

        /// <summary>
        /// Only three caches are created here; QuoteCodes and OptionClassDic stay null until
        /// InitAddBaseData is given a non-empty list.
        /// </summary>
        static CMOptionBaseDataCache()
        {
            OptionBaseDict = new Dictionary<string, CMOptionCode>();
            OptionExpirations = new Dictionary<string, CMOptionExpiration>();
            Underlyings = new Dictionary<string, CMUnderlyingCode>();
        }

        /// <summary>
        /// 累加请求的期权信息
        /// </summary>
        /// <param name="mOptionCodeInfos"></param>
        /// <param name="riskFreeRate">无风险利率</param>
        /// <param name="NeedQuoteSubscribe">是否需要增量订阅</param>
        /// <param name="contractCodeType">合约名类型</param>
        public static void InitAddBaseData(List<CMOptionContractInfo> mOptionCodeInfos, double riskFreeRate = 0.05, bool NeedQuoteSubscribe = true, ContractCodeType contractCodeType = ContractCodeType.StandardType)
        {
            // Logs the requested count, or zero for a null list, before any early return.
            CMLog.Logering(HSLogLevel.Debug, "请求了" + (mOptionCodeInfos == null ? 0 : mOptionCodeInfos.Count()).ToString());
            if (QuotationsManager == null)
            {
                QuotationsManager = new CMQuotationManager();
            }

            // The configuration is reloaded on every call, even when the list is empty, so
            // GetMarketCode and GetClassName below see the file contents or the built-in defaults.
            OptionClassInfo =InitBasicConfigInfo();
            // Null or empty input stops here, after the manager and configuration are set but
            // before any cache is touched or any subscription is sent.
            if (mOptionCodeInfos == null || mOptionCodeInfos.Count == 0)
            {
                return;
            }

            #region 保留原字典数据，补全缺失的请求过来的证券缓存信息

            // Existing entries are kept; these checks only create a cache that is null, as
            // QuoteCodes and OptionClassDic are on the first call.
            if (OptionExpirations == null)
                OptionExpirations = new Dictionary<string, CMOptionExpiration>();
            if (OptionBaseDict == null)
                OptionBaseDict = new Dictionary<string, CMOptionCode>();
            if (Underlyings == null)
                Underlyings = new Dictionary<string, CMUnderlyingCode>();
            if (QuoteCodes == null)
                QuoteCodes = new Dictionary<string, QuoteCode>();
            if(OptionClassDic==null)
                OptionClassDic =new Dictionary<string, List<CMOptionExpiration>>();


            // Contracts are processed in list order, so for a repeated option code the last one
            // wins; after the loop, when NeedQuoteSubscribe is set, every quote code in the cache,
            // old and new, goes to IUVQuoteSubscribe in one call.
            foreach (var contract in mOptionCodeInfos)
            {
                // Days are part of the key, so one underlying with two maturities gives two
                // expirations, and two contracts share an expiration only when both the underlying
                // and the day count match.
                var cacheKey = contract.UnderlyingCode + "-" + contract.CalendarDaysRemaining;//合约到期日
                // A fresh underlying is built for every contract, but it is stored only when the
                // key is new; options then take the stored one.
                CMUnderlyingCode underlying = new CMUnderlyingCode();
                underlying.UnderlyingCode = contract.UnderlyingCode;
                underlying.MarketCode = contract.UnderlyingMarketCode;
                //放入底层合约信息

                if (!Underlyings.ContainsKey(cacheKey))
                {
                    Underlyings.Add(cacheKey, underlying);
                }
                // Underlying quote codes are upper-cased; an existing entry is replaced by a new
                // QuoteCode carrying this contract's underlying market code.
                if (QuoteCodes.ContainsKey(underlying.UnderlyingCode.ToUpper()))
                {
                    QuoteCodes[underlying.UnderlyingCode.ToUpper()] = new QuoteCode(underlying.UnderlyingCode.ToUpper(), underlying.MarketCode);
                }
                else
                {
                    GetMarketCode(contract.UnderlyingCode,contractCodeType);
                    QuoteCodes.Add(underlying.UnderlyingCode.ToUpper(), new QuoteCode(underlying.UnderlyingCode.ToUpper(), underlying.MarketCode));
                }
                // One of three outcomes follows. A known expiration with no matching strike row
                // gets a new row. A known expiration with exactly one matching row gets this
                // option in that row. An unknown expiration is created together with its first
                // row. When more than one row matches, no branch runs and the contract adds
                // nothing.
                if (OptionExpirations.ContainsKey(cacheKey))
                {
                    //存在这一个合约
                    var opTcode = OptionExpirations[cacheKey].OptionTCodes.Where(op => op.Multiplier == contract.Multiplier && op.StrikePrice == contract.StrikePrice);
                    // A row matches on both multiplier and strike price; the Where query is lazy,
                    // so each Count() and FirstOrDefault() runs it again over the current list.
                    if (opTcode == null || opTcode.Count() == 0)
                    {
                        //同到期日不存在这个执行价合约
                        CMOptionTCodeInfo codeInfo = new CMOptionTCodeInfo
                        {
                            CalendarDaysRemaining = OptionExpirations[cacheKey].CalendarDaysRemaining,
                            CalendarMaturityTime = OptionExpirations[cacheKey].CalendarMaturityTime,
                            Multiplier = contract.Multiplier,
                            StrikePrice = contract.StrikePrice,
                            UnderlyingCode = contract.UnderlyingCode,
                            Underlying = Underlyings[cacheKey],
                        };
                        // Every analytic figure starts as NaN rather than zero and the implied
                        // dividend at 0; the maturity follows the same day-to-year rule as the
                        // expiration, and the other two branches set the same fields.
                        var newOption = new CMOptionCode()
                        {
                            CalendarDaysRemaining = contract.CalendarDaysRemaining,
                            ImpliedDividend = 0,
                            Multiplier = contract.Multiplier,
                            IUVMarketCode = contract.OptionMarketCode,
                            OptionCode = contract.OptionCode,
                            RiskFreeRate = riskFreeRate,
                            StrikePrice = contract.StrikePrice,
                            Style = contract.Style,
                            Type = contract.Type,
                            ItemCalculator = new OptionItemCalc(),
                            CalendarMaturityTime = contract.CalendarDaysRemaining <= 0 ? 1.0 / _daysOfYear : contract.CalendarDaysRemaining / _daysOfYear,
                            UnderlyingCode = contract.UnderlyingCode,
                            Underlying = Underlyings[cacheKey],
                            TickSize = contract.PriceTick,
                            LastIV = double.NaN,
                            BidIV = double.NaN,
                            AskIV = double.NaN,
                            TheroeticalPrice = double.NaN,
                            TheoreticalIV = double.NaN,
                            MidIV = double.NaN,
                            NullableMidIV = double.NaN,
                            InnerValue = double.NaN,
                            TimeValue = double.NaN,
                            LastPayoff = double.NaN,
                            BidPayoff = double.NaN,
                            AskPayoff = double.NaN,
                            Delta = double.NaN,
                            Gamma = double.NaN,
                            Vega = double.NaN,
                            Theta = double.NaN,
                            Rho = double.NaN,
                            Vanna = double.NaN,
                            Vomma = double.NaN,
                            Psi = double.NaN,
                            Speed = double.NaN,
                            PubSubList = new HashSet<string>(),
                        };


                        // InitOfferInfo is called on the fully built option, before its pricing
                        // model is attached.
                        newOption.InitOfferInfo();
                        // European style gets the BSM model and every other style gets BAW, each
                        // fetched from GetOptionCalc and set on the option's own OptionItemCalc.
                        if (newOption.Style == OptionStyle.European)
                        {
                            newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                        }
                        else
                        {
                            newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
                        }
                        // A row holds one call and one put for its strike; the option goes into
                        // the slot for its type, and any type other than Call is filed as the put.
                        if(newOption.Type== OptionType.Call)
                        {
                            //看涨
                            codeInfo.COptionCode = newOption;
                        }
                        else
                        {
                            codeInfo.POptionCode= newOption;
                        }

                        // The row joins the expiration's list, which is created here if it is
                        // null, and the expiration takes the row's underlying.
                        if (OptionExpirations[cacheKey].OptionTCodes!=null)
                        {
                            OptionExpirations[cacheKey].OptionTCodes.Add(codeInfo);
                            OptionExpirations[cacheKey].Underlying = codeInfo.Underlying;
                        }
                        else
                        {
                            OptionExpirations[cacheKey].OptionTCodes = new List<CMOptionTCodeInfo>();
                            OptionExpirations[cacheKey].OptionTCodes.Add(codeInfo);
                            OptionExpirations[cacheKey].Underlying = codeInfo.Underlying;
                        }
                        // Because OptionBaseDict is keyed by the raw code, sending the same code
                        // again replaces the cached object.
                        if (OptionBaseDict.ContainsKey(contract.OptionCode))
                        {
                            OptionBaseDict[contract.OptionCode] = newOption;
                        }
                        else
                        {
                            //放入期权字典
                            OptionBaseDict.Add(contract.OptionCode, newOption);
                        }
                        // The option's quote market comes from GetMarketCode on the underlying
                        // code, not from contract.OptionMarketCode, so it depends on the class
                        // configuration; the code itself is upper-cased.
                        if (QuoteCodes.ContainsKey(contract.OptionCode.ToUpper()))
                            QuoteCodes[contract.OptionCode.ToUpper()] = new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode, contractCodeType));
                        else
                            QuoteCodes.Add(contract.OptionCode.ToUpper(), new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode, contractCodeType)));
                        // The link back to the expiration is set last, after the row and the
                        // caches are updated.
                        newOption.OptionExpiration = OptionExpirations[cacheKey];
                    }
                    else if(opTcode.Count() == 1)
                    {
                        //存在且数量为1
                        var newOption = new CMOptionCode()
                        {
                            CalendarDaysRemaining = contract.CalendarDaysRemaining,
                            ImpliedDividend = 0,
                            Multiplier = contract.Multiplier,
                            IUVMarketCode = contract.OptionMarketCode,
                            OptionCode = contract.OptionCode,
                            RiskFreeRate = riskFreeRate,
                            StrikePrice = contract.StrikePrice,
                            Style = contract.Style,
                            Type = contract.Type,
                            ItemCalculator = new OptionItemCalc(),
                            CalendarMaturityTime = contract.CalendarDaysRemaining <= 0 ? 1.0 / _daysOfYear : contract.CalendarDaysRemaining / _daysOfYear,
                            UnderlyingCode = contract.UnderlyingCode,
                            Underlying = Underlyings[cacheKey],
                            TickSize = contract.PriceTick,
                            LastIV = double.NaN,
                            BidIV = double.NaN,
                            AskIV = double.NaN,
                            TheroeticalPrice = double.NaN,
                            TheoreticalIV = double.NaN,
                            MidIV = double.NaN,
                            NullableMidIV = double.NaN,
                            InnerValue = double.NaN,
                            TimeValue = double.NaN,
                            LastPayoff = double.NaN,
                            BidPayoff = double.NaN,
                            AskPayoff = double.NaN,
                            Delta = double.NaN,
                            Gamma = double.NaN,
                            Vega = double.NaN,
                            Theta = double.NaN,
                            Rho = double.NaN,
                            Vanna = double.NaN,
                            Vomma = double.NaN,
                            Psi = double.NaN,
                            Speed = double.NaN,
                            PubSubList = new HashSet<string>(),
                        };
                        // Same setup as in the new-row branch; only the place where the option is
                        // attached differs.
                        newOption.InitOfferInfo();
                        if (newOption.Style == OptionStyle.European)
                        {
                            newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                        }
                        else
                        {
                            newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
                        }
                        // With one matching row the option fills or overwrites that row's call or
                        // put slot and no row is added, so a call and a put with the same
                        // multiplier and strike share one row.
                        if (newOption.Type == OptionType.Call)
                        {
                            //看涨
                            opTcode.FirstOrDefault().COptionCode = newOption;
                        }
                        else
                        {
                            opTcode.FirstOrDefault().POptionCode = newOption;
                        }
                        if (OptionBaseDict.ContainsKey(contract.OptionCode))
                        {
                            OptionBaseDict[contract.OptionCode] = newOption;
                        }
                        else
                        {
                            //放入期权字典
                            OptionBaseDict.Add(contract.OptionCode, newOption);
                        }
                        if (QuoteCodes.ContainsKey(contract.OptionCode.ToUpper()))
                            QuoteCodes[contract.OptionCode.ToUpper()] = new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode, contractCodeType));
                        else
                            QuoteCodes.Add(contract.OptionCode.ToUpper(), new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode,contractCodeType)));
                        newOption.OptionExpiration = OptionExpirations[cacheKey];
                    }
                }
                else
                {
                    //不存在到期日
                    var exTdate = new CMOptionExpiration
                    {
                        UnderlyingCode = contract.UnderlyingCode,
                        CalendarDaysRemaining = contract.CalendarDaysRemaining,
                        CalendarMaturityTime = contract.CalendarDaysRemaining <= 0 ? 1.0 / _daysOfYear : contract.CalendarDaysRemaining / _daysOfYear
                    };
                    // First row of a new expiration; its days and maturity are copied from
                    // exTdate, which already holds the contract's values.
                    CMOptionTCodeInfo codeInfo = new CMOptionTCodeInfo
                    {
                        CalendarDaysRemaining = exTdate.CalendarDaysRemaining,
                        CalendarMaturityTime = exTdate.CalendarMaturityTime,
                        Multiplier = contract.Multiplier,
                        StrikePrice = contract.StrikePrice,
                        UnderlyingCode = contract.UnderlyingCode,
                        Underlying = Underlyings[cacheKey],
                    };
                    var newOption = new CMOptionCode()
                    {
                        CalendarDaysRemaining = contract.CalendarDaysRemaining,
                        ImpliedDividend = 0,
                        Multiplier = contract.Multiplier,
                        OptionCode = contract.OptionCode,
                        IUVMarketCode = contract.OptionMarketCode,
                        TickSize = contract.PriceTick,
                        RiskFreeRate = riskFreeRate,
                        StrikePrice = contract.StrikePrice,
                        Style = contract.Style,
                        Type = contract.Type,
                        ItemCalculator = new OptionItemCalc(),
                        CalendarMaturityTime = contract.CalendarDaysRemaining <= 0 ? 1.0 / _daysOfYear : contract.CalendarDaysRemaining / _daysOfYear,
                        UnderlyingCode = contract.UnderlyingCode,
                        Underlying = Underlyings[cacheKey],
                        LastIV = double.NaN,
                        BidIV = double.NaN,
                        AskIV = double.NaN,
                        TheroeticalPrice = double.NaN,
                        TheoreticalIV = double.NaN,
                        MidIV = double.NaN,
                        NullableMidIV = double.NaN,
                        InnerValue = double.NaN,
                        TimeValue = double.NaN,
                        LastPayoff = double.NaN,
                        BidPayoff = double.NaN,
                        AskPayoff = double.NaN,
                        Delta = double.NaN,
                        Gamma = double.NaN,
                        Vega = double.NaN,
                        Theta = double.NaN,
                        Rho = double.NaN,
                        Vanna = double.NaN,
                        Vomma = double.NaN,
                        Psi = double.NaN,
                        Speed = double.NaN,
                        PubSubList = new HashSet<string>(),
                    };
                    newOption.InitOfferInfo();
                    if (newOption.Style == OptionStyle.European)
                    {
                        newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                    }
                    else
                    {
                        newOption.ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
                    }
                    if (newOption.Type == OptionType.Call)
                    {
                        //看涨
                        codeInfo.COptionCode = newOption;
                    }
                    else
                    {
                        codeInfo.POptionCode = newOption;
                    }
                    if (exTdate.OptionTCodes != null)
                    {
                        exTdate.OptionTCodes.Add(codeInfo);
                        exTdate.Underlying = codeInfo.Underlying;
                    }
                    else
                    {
                        exTdate.OptionTCodes = new List<CMOptionTCodeInfo>();
                        exTdate.OptionTCodes.Add(codeInfo);
                        exTdate.Underlying = codeInfo.Underlying;
                    }    
                    //放入日期
                    OptionExpirations.Add(cacheKey, exTdate);
                    if (OptionBaseDict.ContainsKey(contract.OptionCode))
                    {
                        OptionBaseDict[contract.OptionCode] = newOption;
                    }
                    else
                    {
                        //放入期权字典
                        OptionBaseDict.Add(contract.OptionCode, newOption);
                    }
                    if (QuoteCodes.ContainsKey(contract.OptionCode.ToUpper()))
                        QuoteCodes[contract.OptionCode.ToUpper()] = new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode, contractCodeType));
                    else
                        QuoteCodes.Add(contract.OptionCode.ToUpper(), new QuoteCode(contract.OptionCode.ToUpper(), GetMarketCode(contract.UnderlyingCode, contractCodeType)));


                    //查询类别
                    var opCalss = GetClassName(contract.UnderlyingCode, contractCodeType);
                    // The class name comes from GetClassName, which returns "unknown" when nothing
                    // matches, so all unmatched underlyings share one group. Only the expiration
                    // list of the new CMOptionClass is stored in the dictionary, not the wrapper
                    // object.
                    if (!OptionClassDic.ContainsKey(opCalss))
                    {
                        var opclass = new CMOptionClass
                        {
                            OptionClassCode = opCalss,
                            OptionExpirations = new List<CMOptionExpiration>(),
                        };
                        opclass.OptionExpirations.Add(exTdate);
                        OptionClassDic.Add(opCalss, opclass.OptionExpirations);
                    }
                    else
                    {
                        if(OptionClassDic[opCalss]==null)
                          OptionClassDic[opCalss]= new List<CMOptionExpiration>();
                        else
                          OptionClassDic[opCalss].Add(exTdate);
                    }
                    // The back-link points at the new expiration, the same object that is stored
                    // in OptionExpirations and in the class group.
                    newOption.OptionExpiration = exTdate;
                }
            }

            //需要增量订阅
            if (NeedQuoteSubscribe)
                QuotationsManager.IUVQuoteSubscribe(QuoteCodes.Values.ToList());

            #endregion
        }

        /// <summary>
        /// 取市场信息
        /// </summary>
        /// <param name="underlyingCode"></param>
        /// <param name="contractCodeType"></param>
        /// <returns></returns>
        private static string GetMarketCode(string underlyingCode,ContractCodeType contractCodeType=ContractCodeType.StandardType)
        {
            // Stays empty when the configuration is null or no rule matches.
            string code = "";
            // StandardType uses the longest configured Name that prefixes the code; with the
            // defaults, "CU2405" resolves to the CU entry's market, "CZCExchange_Futu".
            if (contractCodeType == ContractCodeType.StandardType)
            {
                if (OptionClassInfo != null)
                {
                    var matched = MatchLongestPrefix(underlyingCode);
                    if (matched != null)
                        code = matched.MarketCode;
                }
            }
            else if (contractCodeType == ContractCodeType.H5Type)
            {
                // Under H5Type this code is handled before digits are stripped and maps straight
                // to SSE_Stock.
                if (underlyingCode == "510050")
                    code = "SSE_Stock";
                else
                {
                    // Every digit is removed, so "m2405" becomes "m", and the result is compared
                    // to IUVName case-sensitively; the loop does not break, so the last matching
                    // entry sets the code.
                    string name = Regex.Replace(underlyingCode, "[0-9]", "", RegexOptions.IgnoreCase);
                    if (OptionClassInfo != null)
                    {
                        foreach (var item in OptionClassInfo)
                        {
                            if (item.IUVName == name)
                                code = item.MarketCode;
                        }
                    }
                }
            }
            return code;
        }

        /// <summary>
        /// Matches by prefix and keeps scanning, so the longest matching name wins. With both "C"
        /// and "CU" configured, "CU2405" takes "CU"; for equal names the later entry wins. Null
        /// when no name matches.
        /// </summary>
        private static OptionClassInfo MatchLongestPrefix(string underlyingCode)
        {
            OptionClassInfo matched = null;
            foreach (var item in OptionClassInfo)
            {
                int len = item.Name.Length;
                // The length test comes first, so Substring is never asked for more characters
                // than the code has.
                if (len <= underlyingCode.Length && item.Name == underlyingCode.Substring(0, len) && (matched == null || len >= matched.Name.Length))
                {
                    matched = item;
                }
            }
            return matched;
        }

        /// <summary>
        /// 取类名
        /// </summary>
        /// <param name="underlyingCode"></param>
        /// <param name="contractCodeType"></param>
        /// <returns></returns>
        private static string GetClassName(string underlyingCode,ContractCodeType contractCodeType= ContractCodeType.StandardType)
        {
            // Codes that match no configured name fall into the "unknown" class.
            string className = "unknown";
            if (contractCodeType == ContractCodeType.StandardType)
            {
                if (OptionClassInfo != null)
                {
                    // The same entry as GetMarketCode's, so class names and market codes resolve
                    // together.
                    var matched = MatchLongestPrefix(underlyingCode);
                    if (matched != null)
                        className = matched.Name;
                }
            }
            else if (contractCodeType == ContractCodeType.H5Type)
            {
                // This code keeps its digits and is its own class name.
                if (underlyingCode == "510050")
                    className = "510050";
                else
                {
                    // Under H5Type the class is the code with its digits removed, e.g. "m2405"
                    // gives "m"; that name is used whether or not the configuration lists it, as
                    // long as OptionClassInfo is non-null.
                    string name = Regex.Replace(underlyingCode, "[0-9]", "", RegexOptions.IgnoreCase);
                    string ss = Regex.Replace(underlyingCode, "项目", "", RegexOptions.IgnoreCase);

                    if (OptionClassInfo != null)
                    {
                        className = name;
                    }
                }
            }
            return className;
        }

        /// <summary>
        /// 初始化基本交易所和tcg的转换，读取配置文件，无配置时使用默认值
        /// </summary>
        /// <returns></returns>
        public static List<OptionClassInfo> InitBasicConfigInfo()
        {
            // Reads ExchangeToTcgConfigInfo.json from the process's current directory, stores the
            // list in the static property, and also returns it.
            OptionClassInfo = JsonHelper.Read<List<OptionClassInfo>>(System.IO.Path.Combine(Environment.CurrentDirectory, "ExchangeToTcgConfigInfo.json"));
            // The built-in list below is used whenever the read gives null.
            if (OptionClassInfo == null)
            {
                // Prefix matching picks the longest matching name, so a shorter name does not
                // override a longer one that shares its prefix.
                OptionClassInfo = new List<OptionClassInfo>() {
                new OptionClassInfo { Name = "510050",IUVName="510050",IUVMarketCode="Shanghai_Stock",CTPMarketCode="SSE_Stock",MarketType="SSE_Stock",MainName="50ETF",MarketCode="SSE_Stock",UnderlyingMarketCode="SSE_Stock",UnderlyingMarketType="SSE_Stock",MainMarketCode="SSE_Stock",MainMarketType="SSE_Stock"},
                new OptionClassInfo { Name = "Agriculture",IUVName="Agriculture",IUVMarketCode="Dalian_Agriculture",CTPMarketCode="DCE_Futu",MarketType="DCE_Futu",MainName="Agriculture",MarketCode="DCE_Futu",UnderlyingMarketCode="DCE_Futu",UnderlyingMarketType="DCE_Futu",MainMarketCode="DCE_Futu",MainMarketType="DCE_Futu"},//农产品 豆粕 玉米 M5000
                new OptionClassInfo { Name = "AG",IUVName="AG",IUVMarketCode="Shanghai_AG",UnderlyingCode="DCE_AG",CTPMarketCode="DCE_Futu",MarketType="DCE_Futu",MainName="AG",MarketCode="DCE_Futu",UnderlyingMarketCode="DCE_Futu",UnderlyingMarketType="DCE_Futu",MainMarketCode="DCE_Futu",MainMarketType="DCE_Futu"},
                new OptionClassInfo { Name = "AU",IUVName="AU",IUVMarketCode="Shanghai_AU",CTPMarketCode="DCE_Futu",MarketType="DCE_Futu",MainName="AU",MarketCode="DCE_Futu",UnderlyingMarketCode="DCE_Futu",UnderlyingMarketType="DCE_Futu",MainMarketCode="DCE_Futu",MainMarketType="DCE_Futu"},
                new OptionClassInfo { Name = "Z50",IUVName="Z50",IUVMarketCode="China_Foreign_Index",CTPMarketCode="SHFE_Futu",MarketType="SHFE_Futu",MainName="Z50",MarketCode="CFFEX_Futu",UnderlyingMarketCode="SHFE_Futu",UnderlyingMarketType="SHFE_Futu",MainMarketCode="SHFE_Futu",MainMarketType="SHFE_Futu"},
                new OptionClassInfo { Name = "CF",IUVName="AP",IUVMarketCode="Zhengzhou_Commodity",CTPMarketCode="CZCExchange_Futu",MarketType="CZCExchange_Futu",MainName="CF",MarketCode="CZCExchange_Futu",UnderlyingMarketCode="CZCExchange_Futu",UnderlyingMarketType="CZCExchange_Futu",MainMarketCode="CZCExchange_Futu",MainMarketType="CZCExchange_Futu"},
                new OptionClassInfo { Name = "C",IUVName="C",IUVMarketCode="Shanghai_Stock",CTPMarketCode="SHFE_Futu",MarketType="SHFE_Futu",MainName="C",MarketCode="CFFEX_Futu",UnderlyingMarketCode="SHFE_Futu",UnderlyingMarketType="SHFE_Futu",MainMarketCode="SHFE_Futu",MainMarketType="SHFE_Futu"},
                new OptionClassInfo { Name = "CU",IUVName="CU",IUVMarketCode="Shanghai_CU",CTPMarketCode="CZCExchange_Futu",MarketType="CZCExchange_Futu",MainName="CU",MarketCode="CZCExchange_Futu",UnderlyingMarketCode="CZCExchange_Futu",UnderlyingMarketType="CZCExchange_Futu",MainMarketCode="CZCExchange_Futu",MainMarketType="CZCExchange_Futu"}
            };
            }

            return OptionClassInfo;
        }

        /// <summary>
        /// 删除品种下合约对应所有缓存的字典信息
        /// </summary>
        /// <param name="ClassNames"></param>
        public static void RemoveOptionClass(List<string> ClassNames)
        {
            // Nothing happens unless both the class dictionary and the name list are non-empty;
            // names not in OptionClassDic are skipped.
            if (OptionClassDic != null && OptionClassDic.Count > 0 && ClassNames != null && ClassNames.Count > 0)
            {
                foreach (var classNames in ClassNames)
                {
                    if (OptionClassDic.ContainsKey(classNames))
                    {
                        lock (mLockObject)
                        {
                            // For each expiration of the class, both options of every row are
                            // removed from OptionBaseDict, and then the expiration itself is
                            // removed from OptionExpirations.
                            foreach (var classItemExp in OptionClassDic[classNames])
                            {
                                foreach (var item in classItemExp.OptionTCodes)
                                {
                                    //每个执行价移除
                                    if (item.COptionCode != null && OptionBaseDict.ContainsKey(item.COptionCode.OptionCode))
                                        OptionBaseDict.Remove(item.COptionCode.OptionCode);
                                    if (item.POptionCode != null && OptionBaseDict.ContainsKey(item.POptionCode.OptionCode))
                                        OptionBaseDict.Remove(item.POptionCode.OptionCode);
                                }
                                //移除日期品种
                                //移除日期
                                string htKey = "";
                                // The key is found by reference equality with the grouped
                                // expiration and rebuilt in the same "underlying-days" form used
                                // when it was added. The loop breaks before Remove, so the
                                // dictionary is not changed while it is being enumerated.
                                foreach (var keyValue in CMOptionBaseDataCache.OptionExpirations)
                                {
                                    if (classItemExp == keyValue.Value)
                                    {
                                        htKey = keyValue.Value.UnderlyingCode + "-" + keyValue.Value.CalendarDaysRemaining;
                                        break;
                                    }
                                }
                                // When no cached expiration is the same object, nothing is removed
                                // here; the key pass below can still remove it.
                                if (htKey != "")
                                {
                                    CMOptionBaseDataCache.OptionExpirations.Remove(htKey);
                                }
                            }

                            //移除字典中key开头匹配的
                            List<string> optionExpsKeys = new List<string>();
                            // A second pass removes any expiration whose key part before the first
                            // "-" equals the class name, e.g. "510050-30" for class "510050". Keys
                            // are collected first, because removing entries inside the foreach
                            // would throw.
                            foreach (var item in CMOptionBaseDataCache.OptionExpirations)
                            {
                                var strKeys = item.Key.Split(new string[] { "-" }, StringSplitOptions.None);
                                if (strKeys[0] == classNames)
                                {
                                    optionExpsKeys.Add(item.Key);
                                }
                            }
                            foreach (var op in optionExpsKeys)
                            {
                                CMOptionBaseDataCache.OptionExpirations.Remove(op);
                            }
                            //遍历并移除
                            List<string> undsKeys = new List<string>();
                            // Underlyings use the same key format and are pruned the same way,
                            // again collecting the keys before removing them.
                            foreach (var item in CMOptionBaseDataCache.Underlyings)
                            {
                                var strKeys = item.Key.Split(new string[] { "-" }, StringSplitOptions.None);
                                if (strKeys[0] == classNames)
                                {
                                    undsKeys.Add(item.Key);
                                }
                            }
                            foreach (var underlying in undsKeys)
                            {
                                CMOptionBaseDataCache.Underlyings.Remove(underlying);
                            }
                            // The class entry is removed last, after everything reached through
                            // it; QuoteCodes entries are left in place.
                            OptionClassDic.Remove(classNames);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 获取期权Greeks通知
        /// </summary>
        /// <param name="optionCodes"></param>
        public static CMOptionEventArgs GetGeeksByCodes(List<string> optionCodes)
        {
            // Null or empty input returns null without touching the manager.
            if (optionCodes == null || optionCodes.Count() == 0)
            {
                return null;
            }
            // Relies on InitAddBaseData having already created QuotationsManager.
            return QuotationsManager.GetResults(optionCodes);
        }

        public static void InitLog()
        {
            // Passes fixed level names to CMLog; the second argument lists several levels joined
            // by "|".
            CMLog.SetEnableLevels("Debug", "Information|Warning|Error|Critical|Email|FatalEmail");
        }
    }
}
