/*
 * Builds and holds the option trading setup for one option class: its underlying contracts, its
 * expiry groups, its option contracts, the codes to subscribe for quotes and its trading sessions.
 * The constructor copies the class settings, installs default day sessions and may swap them for
 * the market's own sessions. AddOptionCode or AddStockOptionCode is then called once per option
 * contract; the first call also finds the hot main contract, because UnderlyingCodes starts out
 * null. Each call groups the option under an OptionExpiration keyed by month and links that group
 * to its underlying. The calls fill QuoteCodes and OptionCodes, and InitTradePeriod later reads
 * OptionCodes to turn the sessions into dated periods.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using OxyPlot;
using OxyPlot.Axes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELLAFEN.OptionCombTrade
{
    public class OTOptionClass : ViewModelBase
    {
        #region 成员变量
        /// <summary>
        /// Opening and closing times used by IsTradeTime and InitTradePeriod. InitTradePeriod
        /// clears and refills this same list in place, so anything holding the list sees the new
        /// sessions.
        /// </summary>
        private List<TradeSection> _TradeSections; // 交易时间段
        private TradePeriods _TradePeriods; // 交易时间段
        private List<OptionExpiration> _OptionExpirations;  // 期权合约到期日列表
        /// <summary>
        /// Smallest ExpireDate among OptionExpirations, in the same yyyyMMdd integer form (for
        /// example 20240621), not a count of days.
        /// </summary>
        private int _LastedExpireDay; // 最近的期权到期天数。
        /// <summary>
        /// Stays null until the first Add call. That null is the signal to look up the main
        /// contract, so setting it from outside skips that lookup.
        /// </summary>
        private List<OTSubjectCode> _UnderlyingCodes; // 标的代码列表
        private string _IUVMarketCode;
        private string _CTPMarketCode;
        private OTSubjectCode _MainSubjectCode; // 主力合约代码
        private string _MainClassName;
        private string _MainMarketCode;
        private string _MainMarketType;
        /// <summary>
        /// Upper-cased contract code mapped to its subscription entry. Entries are added with
        /// Dictionary.Add, so a key that is already present makes the call throw.
        /// </summary>
        private Dictionary<string, QuoteCode> _QuoteCodes; // 用来发行行情的代码表
        private string _UnderlyingMarketType;
        /// <summary>
        /// Upper-cased option code mapped to the option object; the Add methods check this map
        /// before adding to it and to QuoteCodes.
        /// </summary>
        private Dictionary<string, OTOptionCode> _OptionCodes;
        private List<string> _MonthInfo;
        #endregion

        #region 成员属性
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(() => Name); }
            set { SetValue<string>(() => Name, value); }
        }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string MarketType
        {
            get { return GetValue<string>(() => MarketType); }
            set { SetValue<string>(() => MarketType, value); }
        }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get { return GetValue<string>(() => MarketCode); }
            set { SetValue<string>(() => MarketCode, value); }
        }

        /// <summary>
        /// 标的市场代码
        /// </summary>
        public string UnderlyingMarketCode
        {
            get { return GetValue<string>(() => UnderlyingMarketCode); }
            set { SetValue<string>(() => UnderlyingMarketCode, value); }
        }

        /// <summary>
        /// 交易时间段
        /// </summary>
        public List<TradeSection> TradeSections
        {
            get { return _TradeSections; }
            set { _TradeSections = value; }
        }

        /// <summary>
        /// 交易时间段
        /// </summary>
        public TradePeriods TradePeriods
        {
            get { return _TradePeriods; }
            set { _TradePeriods = value; }
        }

        /// <summary>
        /// 期权合约到期日列表
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<OptionExpiration> OptionExpirations
        {
            get { return _OptionExpirations; }
            set { _OptionExpirations = value; }
        }

        /// <summary>
        /// 最近的期权到期天数
        /// </summary>
        public int LastedExpireDay
        {
            get { return _LastedExpireDay; }
            set { _LastedExpireDay = value; }
        }


        /// <summary>
        /// 标的合约列表
        /// </summary>
        public List<OTSubjectCode> UnderlyingCodes
        {
            get { return _UnderlyingCodes; }
            set { _UnderlyingCodes = value; }
        }

        /// <summary>
        /// IUV市场代码
        /// </summary>
        public string IUVMarketCode
        {
            get { return _IUVMarketCode; }
            set { _IUVMarketCode = value; }
        }

        /// <summary>
        /// CTP市场代码
        /// </summary>
        public string CTPMarketCode
        {
            get { return _CTPMarketCode; }
            set { _CTPMarketCode = value; }
        }

        /// <summary>
        /// 主力合约代码
        /// </summary>
        public OTSubjectCode MainSubjectCode
        {
            get { return _MainSubjectCode; }
            set { _MainSubjectCode = value; }
        }

        /// <summary>
        /// 主力合约名称
        /// </summary>
        public string MainClassName
        {
            get { return _MainClassName; }
            set { _MainClassName = value; }
        }

        /// <summary>
        /// 主力合约的市场代码
        /// </summary>
        public string MainMarketCode
        {
            get { return _MainMarketCode; }
            set { _MainMarketCode = value; }
        }

        /// <summary>
        /// 主力合约的市场类型
        /// </summary>
        public string MainMarketType
        {
            get { return _MainMarketType; }
            set { _MainMarketType = value; }
        }

        /// <summary>
        /// 用来订阅行情的代码表
        /// </summary>
        public Dictionary<string, QuoteCode> QuoteCodes
        {
            get { return _QuoteCodes; }
            set { _QuoteCodes = value; }
        }

        public string UnderlyingMarketType
        {
            get { return _UnderlyingMarketType; }
            set { _UnderlyingMarketType = value; }
        }
        public Dictionary<string, OTOptionCode> OptionCodes
        {
            get { return _OptionCodes; }
            set { _OptionCodes = value; }
        }

        /// <summary>
        /// 月份信息
        /// </summary>
        public List<string> MonthInfo
        {
            get { return _MonthInfo; }
            set { _MonthInfo = value; }
        }


        #endregion


        #region 构造函数
        /// <summary>
        /// Copies the class settings from info and creates the empty collections before any Add
        /// call can use them. UnderlyingCodes is left null so that the first Add call runs the main
        /// contract lookup.
        /// </summary>
        public OTOptionClass(OptionClassInfo info)
        {
            this.Name = info.Name;
            this.IUVMarketCode = info.IUVMarketCode;
            this.CTPMarketCode = info.CTPMarketCode;
            this.MarketType = info.MarketType;
            this.MainClassName = info.MainName;

            this.QuoteCodes = new Dictionary<string, QuoteCode>();
            this.OptionCodes = new Dictionary<string, OTOptionCode>();
            this.OptionExpirations = new List<OptionExpiration>();
            this.MarketCode = info.MarketCode; // 市场代码
            this.UnderlyingMarketCode = info.UnderlyingMarketCode; // 标的市场代码
            this.MainMarketCode = info.MainMarketCode; // 主力合约的市场代码
            this.MainMarketType = info.MainMarketType; // 主力合约的市场类型
            this.UnderlyingMarketType = info.UnderlyingMarketType;
            // Installs fixed 09:30–11:30 and 13:00–15:00 sessions, so IsTradeTime has something to
            // test even if the market list below yields nothing.
            InitTradeSections();

            // Replaces the defaults only when the market list holds an entry whose MarketCode
            // equals IUVMarketCode and that has at least one session. Otherwise the defaults stay.
            IList<MarketInfo> minfos = IuvContext.QuoteAdapter.GetMarketList(MarketCode);
            if (minfos != null)
            {
                MarketInfo minfo = minfos.Where(c => c.TradeSections != null && c.TradeSections.Count() > 0 && c.MarketCode == IUVMarketCode).FirstOrDefault();
                if (minfo != null)
                {
                    TradeSections = minfo.TradeSections.ToList();
                }
            }


        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 增加期权组合
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="underlyContraceCode"></param>
        /// <param name="allContractCodes"></param>
        public void AddOptionCode(ContractCodeQueryResponse contractCode, ContractCodeQueryResponse underlyContraceCode, List<ContractCodeQueryResponse> allContractCodes)
        {
            // Both the option and its underlying must be present; otherwise the call adds nothing
            // at all.
            if (contractCode == null || underlyContraceCode == null)
                return;

            string month = "";

            // Runs only on the first call. It asks for up to 100 hot-marked snapshots in
            // MainMarketCode, sorted descending on the PDS00 field, and takes the first whose
            // leading letters match MainClassName.
            if(UnderlyingCodes == null)
            {
                UnderlyingCodes = new List<OTSubjectCode>();
                // 寻找主力合约
                IList<QuoteSnapshot> mainCodes = IuvContext.QuoteAdapter.GetSortGroup(null,
                                                                        new List<string>() { this.MainMarketCode },
                                                                SpecialMarker.HOT, "PDS00",
                                                                null, 0, 100, SortType.DESC);
                // The regex keeps the leading run of letters, so a ProdCode of "IF2406" gives
                // "IF"; the comparison ignores case on both sides.
                var mainCode = mainCodes.FirstOrDefault(c => Regex.Match(c.ProdCode, @"^([A-Za-z]+)").ToString().ToUpper() == this.MainClassName.ToUpper());
                if (mainCode != null)
                {
                    // 从合约列表中查找
                    ContractCodeQueryResponse mainCC = allContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == mainCode.ProdCode.ToUpper());
                    // The main subject is created only if the hot code is also in
                    // allContractCodes. Otherwise MainSubjectCode stays null, and later subjects
                    // get a null HVSubjectCode.
                    if (mainCC != null)
                    {
                        MainSubjectCode = new OTSubjectCode();
                        MainSubjectCode.SubjectCode = mainCC.ContractCode;
                        MainSubjectCode.MarketCode = this.MainMarketCode;
                        MainSubjectCode.SubjectName = mainCC.ContractCodeName;
                        MainSubjectCode.ExpireDate = int.Parse(mainCC.ExpireDate);
                        MainSubjectCode.Multiplier = mainCC.Multiplier;
                        MainSubjectCode.MarketType = this.MainMarketCode;
                        MainSubjectCode.MoneyMultiplier = mainCC.Multiplier;
                        MainSubjectCode.OptionClass = this;
                        UnderlyingCodes.Add(MainSubjectCode);
                        // This key is the ProdCode as returned, not upper-cased, unlike the other
                        // QuoteCodes keys.
                        QuoteCodes.Add(mainCode.ProdCode, new QuoteCode(mainCode.ProdCode, this.MainMarketCode));
                    }
                }
                
            }

            // 计算期权到期日期
            int expireDate = int.Parse(contractCode.ExpireDate);
            // Sets the grouping key. For market type "3100" it is the expiry year and month, so
            // 20240621 gives "202406". For any other type it is the underlying contract code,
            // which puts every option on one future in one group.
            if (MarketType == "3100")
                month = (expireDate / 100).ToString();
            else
                month = underlyContraceCode.ContractCode;
            OptionExpiration option_exp = OptionExpirations.FirstOrDefault(p => p.Month == month);
            // A new expiry group is built only the first time a month key is seen. Later options
            // with the same key go straight to the AddOptionCode call below.
            if (option_exp == null)
            {
                 // 构造期权到计算日期
                option_exp = new OptionExpiration();
                option_exp.isLastTradeDay = false;
                option_exp.Month = month;
                option_exp.ExpireDate = expireDate;
                DateTime now = DateTime.Now;
                DateTime expireTimestamp =
                    new DateTime(expireDate / 10000, (expireDate % 10000) / 100, expireDate % 100, now.Hour, now.Minute, now.Second);
                expireTimestamp = expireTimestamp.AddMinutes(1);
                // Counts trading days from today to expiry. A result of 0 or less becomes 1, and
                // any other result gets 1 added, so 4 trading days gives 5 and the label "5天".
                int tr_day = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), expireDate);

                int srpday = tr_day <= 0 ? 1 : tr_day + 1;
                option_exp.ExpireDay = srpday + "天";
                option_exp.CalendarDaysRemaining = srpday;

                // This lookup compares codes exactly, with case, while the QuoteCodes key below is
                // upper-cased. So a second subject whose code differs only in case would make
                // QuoteCodes.Add throw.
                OTSubjectCode subject_code = UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.UnderlyingContractCode);
                if (subject_code == null)
                {
                    subject_code = new OTSubjectCode();
                    subject_code.SubjectCode = contractCode.UnderlyingContractCode;
                    subject_code.MarketCode = this.UnderlyingMarketCode; // 交易市场
                    subject_code.SubjectName = underlyContraceCode.ContractCodeName;
                    subject_code.ExpireDate = int.Parse(underlyContraceCode.ExpireDate);
                    subject_code.Multiplier = underlyContraceCode.Multiplier;
                    subject_code.MarketType = this.UnderlyingMarketType;
                    subject_code.MoneyMultiplier = underlyContraceCode.Multiplier;
                    subject_code.OptionClass = this;

                    // When the underlying trades in the same market as the main contract, the
                    // underlying points at the main subject through HVSubjectCode.
                    if (this.UnderlyingMarketCode == MainMarketCode)// 同一市场的使用一样的行情数据
                    {
                        subject_code.HVSubjectCode = MainSubjectCode;
                    }
                    
                    UnderlyingCodes.Add(subject_code);

                    QuoteCodes.Add(subject_code.SubjectCode.ToUpper(), new QuoteCode(subject_code.SubjectCode.ToUpper(), subject_code.MarketCode));
                }

                // The group is attached to its underlying and also points back at it, so either
                // side can reach the other.
                if (subject_code != null)
                    subject_code.OptionQuotations.Add(option_exp);
                option_exp.UnderlyingCode = subject_code;

                OptionExpirations.Add(option_exp);
                // Both sorts use the element types' own ordering and run after each insert, so the
                // lists stay ordered without the caller sorting.
                OptionExpirations.Sort();
                UnderlyingCodes.Sort();
                // 找出最近的期权合约到期日
                if (OptionExpirations != null && OptionExpirations.Count > 0)
                {
                    // Recomputed over all groups after each new group, and pushed into every
                    // group, so each one always carries the current nearest expiry date.
                    LastedExpireDay = OptionExpirations.Min(exp => exp.ExpireDate);
                    foreach (OptionExpiration p in OptionExpirations)
                        p.LastedExpireDate = LastedExpireDay;
                }
            }

            // The group builds the option object. A null result means nothing is added to
            // OptionCodes or QuoteCodes.
            OTOptionCode oc = option_exp.AddOptionCode(contractCode, this.MarketCode, this.MarketType);
            if (oc != null)
            {
                // Only OptionCodes is checked, so a code that is new here but already in
                // QuoteCodes, such as an underlying's code, would make QuoteCodes.Add throw.
                if (!(OptionCodes.ContainsKey(contractCode.ContractCode.ToUpper())))
                {
                    QuoteCodes.Add(contractCode.ContractCode.ToUpper(), new QuoteCode(contractCode.ContractCode.ToUpper(), this.MarketCode));
                    OptionCodes.Add(contractCode.ContractCode.ToUpper(), oc);
                }
            }


        }

        /// <summary>
        /// 增加期权组合
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="allContractCodes"></param>
        public void AddStockOptionCode(OptionCodeItem contractCode, List<ContractCodeQueryResponse> allContractCodes)
        {
            // Stock-option form of AddOptionCode. It has no separate underlying argument: the
            // underlying comes from StockCode and ExchangeType on the item itself.
            if (contractCode == null)
                return;

            string month = "";

            if (UnderlyingCodes == null)
            {
                UnderlyingCodes = new List<OTSubjectCode>();
                // 寻找主力合约
                IList<QuoteSnapshot> mainCodes = IuvContext.QuoteAdapter.GetSortGroup(null,
                                                                        new List<string>() { this.MainMarketCode },
                                                                SpecialMarker.HOT, "PDS00",
                                                                null, 0, 100, SortType.DESC);
                var mainCode = mainCodes.FirstOrDefault(c => Regex.Match(c.ProdCode, @"^([A-Za-z]+)").ToString().ToUpper() == this.MainClassName.ToUpper());
                // Needs both a hot match and a contract list. If allContractCodes is null,
                // UnderlyingCodes is still created but stays empty.
                if (mainCode != null && allContractCodes != null)
                {
                    // 从合约列表中查找
                    ContractCodeQueryResponse mainCC = allContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == mainCode.ProdCode.ToUpper());
                    if (mainCC != null)
                    {
                        MainSubjectCode = new OTSubjectCode();
                        MainSubjectCode.SubjectCode = mainCC.ContractCode;
                        MainSubjectCode.MarketCode = this.MainMarketCode;
                        MainSubjectCode.SubjectName = mainCC.ContractCodeName;
                        MainSubjectCode.ExpireDate = int.Parse(mainCC.ExpireDate);
                        MainSubjectCode.Multiplier = mainCC.Multiplier;
                        MainSubjectCode.MarketType = this.MainMarketCode;
                        // The money multiplier comes from IHto50ETFRatio.GetRatio and is cast to
                        // int, which drops any fraction, so 2.7 becomes 2.
                        MainSubjectCode.MoneyMultiplier = (int)IHto50ETFRatio.GetRatio();
                        MainSubjectCode.OptionClass = this;
                        UnderlyingCodes.Add(MainSubjectCode);
                        QuoteCodes.Add(mainCode.ProdCode, new QuoteCode(mainCode.ProdCode, this.MainMarketCode));
                    }
                    // 添加其他标的
                    foreach (ContractCodeQueryResponse c in allContractCodes.Where(c => c.ContractType.ToUpper() == this.MainClassName.ToUpper()).ToList())
                    {
                        // This is a reference comparison, so it skips the very object chosen as
                        // main, not a different object with the same code. When mainCC is null,
                        // every matching contract is added.
                        if (c != mainCC)
                        {
                            var otherCC = new OTSubjectCode();
                            otherCC.SubjectCode = c.ContractCode;
                            otherCC.MarketCode = this.MainMarketCode;
                            otherCC.SubjectName = c.ContractCodeName;
                            otherCC.ExpireDate = int.Parse(c.ExpireDate);
                            otherCC.Multiplier = c.Multiplier;
                            otherCC.MoneyMultiplier = (int)IHto50ETFRatio.GetRatio();
                            otherCC.MarketType = this.MainMarketCode;
                            otherCC.OptionClass = this;
                            UnderlyingCodes.Add(otherCC);
                            QuoteCodes.Add(otherCC.SubjectCode.ToUpper(), new QuoteCode(otherCC.SubjectCode.ToUpper(), this.MainMarketCode));
                        }
                    }
                }
            }

            // 计算到期日
            month = contractCode.StockCode + (int)(contractCode.EndDate / 100 % 10000);
            // The final key is EndDate/100 % 10000, the two-digit year and month, so 20240626
            // gives 202406 % 10000 = 2406, or "2406".
            month = ((int)(contractCode.EndDate / 100 % 10000)).ToString();
            OptionExpiration option_exp = OptionExpirations.FirstOrDefault(p => p.Month == month);
            if (option_exp == null)
            {
                // 构造期权到计算日期
                option_exp = new OptionExpiration();
                option_exp.isLastTradeDay = false;
                option_exp.Month = month;
                option_exp.ExpireDate = contractCode.EndDate;
                DateTime now = DateTime.Now;
                DateTime expireTimestamp =
                    new DateTime(contractCode.EndDate / 10000, (contractCode.EndDate % 10000) / 100, contractCode.EndDate % 100, now.Hour, now.Minute, now.Second);
                expireTimestamp = expireTimestamp.AddMinutes(1);
                // Same day count as in AddOptionCode: zero or fewer trading days gives 1,
                // otherwise the count plus 1.
                int tr_day = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), contractCode.EndDate);

                int srpday = tr_day <= 0 ? 1 : tr_day + 1;
                option_exp.ExpireDay = srpday + "天";
                option_exp.CalendarDaysRemaining = srpday;

                OTSubjectCode subject_code = UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.StockCode);
                if (subject_code == null)
                {
                    // A stock underlying gets neutral values: ExpireDate 0 and both multipliers 1.
                    // Its name is just the stock code.
                    subject_code = new OTSubjectCode();
                    subject_code.SubjectCode = contractCode.StockCode;
                    subject_code.MarketCode = contractCode.ExchangeType;
                    subject_code.SubjectName = contractCode.StockCode;
                    subject_code.ExpireDate = 0;
                    subject_code.Multiplier = 1;
                    subject_code.MarketType = contractCode.ExchangeType;
                    subject_code.MoneyMultiplier = 1;
                    subject_code.OptionClass = this;

                    if (this.UnderlyingMarketCode == MainMarketCode)// 同一市场的使用一样的行情数据
                    {
                        subject_code.HVSubjectCode = MainSubjectCode;
                    }

                    UnderlyingCodes.Add(subject_code);

                    QuoteCodes.Add(subject_code.SubjectCode.ToUpper(), new QuoteCode(subject_code.SubjectCode.ToUpper(), subject_code.MarketCode));
                }

                if (subject_code != null)
                    subject_code.OptionQuotations.Add(option_exp);
                option_exp.UnderlyingCode = subject_code;

                OptionExpirations.Add(option_exp);
                OptionExpirations.Sort();
                UnderlyingCodes.Sort();
                // 找出最近的期权合约到期日
                if (OptionExpirations != null && OptionExpirations.Count > 0)
                {
                    LastedExpireDay = OptionExpirations.Min(exp => exp.ExpireDate);
                    foreach (OptionExpiration p in OptionExpirations)
                        p.LastedExpireDate = LastedExpireDay;
                }
            }

            // Keys here come from the built object's OptionCode, not from the item passed in, and
            // are upper-cased the same way as in AddOptionCode.
            OTOptionCode oc = option_exp.AddStockOptionCode(contractCode, this.MarketCode, this.MarketType);
            if (oc != null)
            {
                if (!(OptionCodes.ContainsKey(oc.OptionCode.ToUpper())))
                {
                    QuoteCodes.Add(oc.OptionCode.ToUpper(), new QuoteCode(oc.OptionCode.ToUpper(), this.MarketCode));
                    OptionCodes.Add(oc.OptionCode.ToUpper(), oc);
                }
            }
        }


        /// <summary>
        /// 是否是交易时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool IsTradeTime(DateTime time)
        {
            // With no sessions the answer is false.
            if (TradeSections == null || TradeSections.Count < 0)
                return false;
            // Time becomes an HHmm integer, so 10:15 gives 1015. Both ends count, so 11:30 is
            // inside 930–1130. A section whose close is below its open, such as 2100–0230, matches
            // no time.
            int timeInt = time.Hour * 100 + time.Minute;
            return TradeSections.Where(q => q.OpenTime <= timeInt && q.CloseTime >= timeInt).Any();
        }

        /// <summary>
        /// Rebuilds the periods from OptionCodes at the current clock and stores them in
        /// TradePeriods. The result can be null, as InitTradePeriod allows.
        /// </summary>
        public TradePeriods GetTradePeriods(DateTime now)
        {
            TradePeriods = InitTradePeriod(OptionCodes, DateTime.Now);
            return TradePeriods;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 初始化交易时间段
        /// </summary>
        public void InitTradeSections()
        {

            // Each time is stored twice: as HHmm and as minutes since midnight. For example 930 is
            // 9*60+30 = 570, and 1500 is 900.
            TradeSection tradeSection1 = new TradeSection()
            {
                CloseMinutes = 690,
                CloseTime = 1130,
                OpenMinutes = 570,
                OpenTime = 930
            };

            TradeSection tradeSection2 = new TradeSection()
            {
                CloseMinutes = 900,
                CloseTime = 1500,
                OpenMinutes = 780,
                OpenTime = 1300
            };
            // Makes a new list, so any list taken from TradeSections earlier is not changed by
            // this call.
            TradeSections = new List<TradeSection>();
            TradeSections.Add(tradeSection1);
            TradeSections.Add(tradeSection2);
        }


        /// <summary>
        /// 初始化交易时间段
        /// </summary>
        public TradePeriods InitTradePeriod(Dictionary<string, OTOptionCode> optioncodes, DateTime time)
        {
            // Returns null for a null or empty map, since there is no option to take a market
            // from.
            if (optioncodes == null || optioncodes.Count < 1)
                return null;
            TradePeriods tradePeriods = new TradePeriods();
            QuoteSnapshot quote = null;
            OTOptionCode quoteCode = null;
            int initdate = 0;
            int marketdate = 0;
            DateTime now = time;
            int daynum = int.Parse(now.ToString("yyyyMMdd"));
            // 找到一个有效的产品的交易时间段
            foreach (var oc in optioncodes)
            {
                // Takes the sessions of the first option whose snapshot has market sessions. Any
                // exception from the snapshot call ends the whole method with null rather than
                // moving on to the next option.
                try
                {
                    quote = IuvContext.QuoteAdapter.GetSnapshot(oc.Value.OptionCode.ToUpper(), oc.Value.MarketCode.ToUpper());
                }
                catch (Exception)
                {
                    return null;
                }
                if (quote != null && quote.MarketInfo != null && quote.MarketInfo.TradeSections != null && quote.MarketInfo.TradeSections.Count() > 0)
                {
                    // Cleared and refilled in place, so the sessions seen by IsTradeTime change to
                    // this market's sessions too.
                    TradeSections.Clear();
                    foreach (var tradesection in quote.MarketInfo.TradeSections)
                    {
                        TradeSections.Add(tradesection);
                    }
                    quoteCode = oc.Value;
                    break;
                }

            }
            // 查找初始化日期
            try
            {
                // If no option had sessions, quoteCode is still null. That null, or an empty
                // market list, raises an exception that is caught below and returns null.
                IList<MarketInfo> infos = IuvContext.QuoteAdapter.GetMarketList(quoteCode.MarketCode);
                marketdate = infos.FirstOrDefault().MarketDate;
                initdate = infos.FirstOrDefault().InitDate;
            }
            catch (Exception)
            {
                return null;
            }

            foreach (var tradeSection in TradeSections)
            {
                DateTime start = new DateTime();
                DateTime end = new DateTime();

                // Sessions opening after 15:00 are night sessions, dated on the market date.
                // Sessions at or before 15:00 are dated on the init date.
                if (tradeSection.OpenTime > 1500)
                {
                    start = new DateTime(marketdate / 10000, (marketdate / 100) % 100, (marketdate) % 100, tradeSection.OpenTime / 100, tradeSection.OpenTime % 100, 0);
                    // A night close before 08:00 falls after midnight, so it moves to the next
                    // day. With market date 20240620 and 2100–0230, the period runs from
                    // 2024-06-20 21:00 to 2024-06-21 02:30. A close such as 2300 stays on the same
                    // day.
                    if (tradeSection.CloseTime < 800)
                    {
                        DateTime closeTime = start.AddDays(1);
                        end = new DateTime(closeTime.Year, closeTime.Month, closeTime.Day,
                            tradeSection.CloseTime / 100, tradeSection.CloseTime % 100, 0);
                    }
                    else
                    {
                        // (marketdate % 10000) / 100 and (marketdate / 100) % 100 give the same
                        // month for a yyyyMMdd value, so both forms here agree.
                        end = new DateTime(marketdate / 10000, (marketdate % 10000) / 100, (marketdate) % 100
                            , tradeSection.CloseTime / 100, tradeSection.CloseTime % 100, 0);
                    }

                }
                else
                {
                    start = new DateTime(initdate / 10000, (initdate / 100) % 100, (initdate) % 100, tradeSection.OpenTime / 100, tradeSection.OpenTime % 100, 0);
                    end = new DateTime(initdate / 10000, (initdate / 100) % 100, (initdate) % 100
                        , tradeSection.CloseTime / 100, tradeSection.CloseTime % 100, 0);
                }

                // One period per session, in the order the sessions are listed.
                tradePeriods.Add(new TradePeriod(start, end));
            }

            return tradePeriods;
        }
        #endregion
    }
}
