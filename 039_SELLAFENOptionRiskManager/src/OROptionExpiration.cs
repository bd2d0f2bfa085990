/*
 * Groups the options of one expiry of an underlying into strike rows, each row holding a call and
 * a put, and derives month-level figures from them. AddOptionCode and AddStockOptionCode build the
 * rows from contract data. UpdateDividendYieldParallel picks the ATM row, infers an implied
 * dividend yield from put-call parity near the money, feeds it into each option's IV, fills rows
 * lacking IV by strike interpolation, and refreshes each option. MonthSummary sums per-option
 * Greeks, market values and hold amounts into totals and threshold monitors. OptionTCodes,
 * ATMOptionTCode, UnderlyingCode and Container are shared by all of these, so rows and the
 * underlying must be in place before the calculations run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;


using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using HSUCF.Core;
using HSUCF.Log;
using HSUCF.WPF.Core;

using SELLAFEN.DataCenter;
using SELLAFEN.CalculateModule;


using System.Windows.Threading;
using DevExpress.Xpf.Core;

using IUV.Common.Models;

using IUV.Core.Context;
using IUV.Service.Proxy;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// OROptionExpiration class, represents one month's options.
    /// </summary>
    public class OROptionExpiration : Region, IComparable<OROptionExpiration>
    {
        /// <summary>
        /// Gets or sets the option code.
        /// </summary>
        // 期权主体代码，例如IF500
        private string _strClassName;
        /// <summary>
        /// Plain backing-field property, unlike the GetValue/SetValue ones, and excluded from
        /// Json.NET serialization by JsonIgnore.
        /// </summary>
        [JsonIgnore]
        public string ClassName
        {
            get
            {
                return _strClassName;
            }
            set
            {
                _strClassName = value;
            }
        }

        /// <summary>
        /// The ...New monitors are created in the constructor, and MonthSummary feeds each one its
        /// summed value through Update, next to the matching plain Hold... property.
        /// </summary>
        public ORRiskMontiorParam<double> HoldVegaNew { 
            get { return GetValue(() => this.HoldVegaNew); }
            set { SetValue(() => this.HoldVegaNew, value); }
        }

        public ORRiskMontiorParam<double> HoldDeltaNew
        {
            get { return GetValue(() => this.HoldDeltaNew); }
            set { SetValue(() => this.HoldDeltaNew, value); }
        }

        public ORRiskMontiorParam<double> HoldMoneyDeltaNew {
            get { return GetValue(() => this.HoldMoneyDeltaNew); }
            set { SetValue(() => this.HoldMoneyDeltaNew, value); }
        }

        public ORRiskMontiorParam<double> HoldGammaNew
        {
            get { return GetValue(() => this.HoldGammaNew); }
            set { SetValue(() => this.HoldGammaNew, value); }
        }

        public ORRiskMontiorParam<double> HoldMoneyGammaNew {
            get { return GetValue(() => this.HoldMoneyGammaNew); }
            set { SetValue(() => this.HoldMoneyGammaNew, value); }
        }

        public ORRiskMontiorParam<double> HoldThetaNew
        {
            get { return GetValue(() => this.HoldThetaNew); }
            set { SetValue(() => this.HoldThetaNew, value); }
        }

        public ORRiskMontiorParam<int> ExposureAmountNew {
            get { return GetValue(() => this.ExposureAmountNew); }
            set { SetValue(() => this.ExposureAmountNew, value); }
        }

        /// <summary>
        /// Receives ExpireTradeDays from UpdateTradeDays each time that method runs.
        /// </summary>
        public ORRiskMonitorParamBase<int> ExpireTradeDaysSet
        {
            get { return GetValue(() => this.ExpireTradeDaysSet); }
            set { SetValue(() => this.ExpireTradeDaysSet, value); }
        }

        /// <summary>
        /// Short market value, including seller's position.
        ///A<> 期权头寸的空头市场价值
        /// </summary>
        public double ShortMarket
        {
            // Set by MonthSummary to the sum of call and put ShortMarketValue over all rows. A NaN
            // sum leaves the previous value in place.
            get { return GetValue(() => this.ShortMarket); }
            set { SetValue(() => this.ShortMarket, value); }
        }

        /// <summary>
        /// Long market value, including seller's position.
        /// A<> 期权头寸的多头市场价值
        /// </summary>
        public double LongMarket
        {
            // Set by MonthSummary to the sum of call and put LongMarketValue over all rows. A NaN
            // sum leaves the previous value in place.
            get { return GetValue(() => this.LongMarket); }
            set { SetValue(() => this.LongMarket, value); }
        }

        /// <summary>
        /// Delta of delivered premium,in physical amount.
        /// A<> 期权头寸对应的Delta
        /// </summary>
        public double HoldDelta
        {
            // Sum of HoldDelta over every call and put of the month, written by MonthSummary only
            // when the sum is not NaN.
            get { return GetValue(() => this.HoldDelta); }
            set { SetValue(() => this.HoldDelta, value); }
        }

        /// <summary>
        /// Delta of delivered premium,in money amount.
        /// A<> 期权头寸对应的金额Delta
        /// </summary>
        public double HoldMoneyDelta
        {
            get { return GetValue(() => this.HoldMoneyDelta); }
            set { SetValue(() => this.HoldMoneyDelta, value); }
        }

        /// <summary>
        /// Gamma of delivered premium,in physical amount.
        /// A<> 期权头寸对应的Gamma
        /// </summary>
        public double HoldGamma
        {
            get { return GetValue(() => this.HoldGamma); }
            set { SetValue(() => this.HoldGamma, value); }
        }

        /// <summary>
        /// Gamma of delivered premium,in money amount.
        /// A<> 期权头寸对应的金额Gamma
        /// </summary>
        public double HoldMoneyGamma
        {
            get { return GetValue(() => this.HoldMoneyGamma); }
            set { SetValue(() => this.HoldMoneyGamma, value); }
        }

        /// <summary>
        /// Vega of delivered premium.
        /// A<> 期权头寸对应的Vega
        /// </summary>
        public double HoldVega
        {
            get { return GetValue(() => this.HoldVega); }
            set { SetValue(() => this.HoldVega, value); }
        }

        /// <summary>
        /// Theta of delivered premium.
        /// A<> 期权头寸对应的theta
        /// </summary>
        public double HoldTheta
        {
            get { return GetValue(() => this.HoldTheta); }
            set { SetValue(() => this.HoldTheta, value); }
        }

        /// <summary>
        /// sum of delivered premium amount.
        /// A<> 期权头寸
        /// </summary>
        public int HedgingAmount
        {
            get { return GetValue(() => this.HedgingAmount); }
            set { SetValue(() => this.HedgingAmount, value); }
        }

        /// <summary>
        /// Last but one expiration's date, yyyyMMdd
        /// A<> 期权最近一个月的到期日
        /// </summary>
        public int LastedExpireDate
        {
            // Compared with ExpireDate in SetOptionsCount, where ATMVol for the NYSE/LSE case is
            // only taken from the month whose ExpireDate equals this value.
            get { return GetValue(() => this.LastedExpireDate); }
            set { SetValue(() => this.LastedExpireDate, value); }
        }

        /// <summary>
        /// Calculation:"Market Balance"=LongMarket-ShortMarket.
        /// A<> 期权头寸的市场价值，为LongMarket-ShortMarket
        /// </summary>
        public double CloseDiff
        {
            // MonthSummary recomputes this as LongMarket - ShortMarket, rounded to 4 decimals,
            // e.g. 1234.56789 - 0 gives 1234.5679.
            get { return GetValue(() => this.CloseDiff); }
            set { SetValue(() => this.CloseDiff, value); }
        }

        /// <summary>
        /// Seller's deposit.
        /// A<> 卖方必须付出的保证金
        /// </summary>
        public double SellerDeposit
        {
            // MonthSummary sets this to the sum over rows of strike × put SellHoldAmount × row
            // Multiple, e.g. strike 3.0, 10 sold puts and multiple 10000 give 300000.
            get { return GetValue(() => this.SellerDeposit); }
            set { SetValue(() => this.SellerDeposit, value); }
        }

        /// <summary>
        /// Receives the account's EnableBalance minus SellerDeposit from MonthSummary. The
        /// constructor configures it with Value 0, CompareType Less, EqualValue 1e-8 and
        /// NeedWarning; how these trigger a warning is decided in ORRiskMonitorParamBase.
        /// </summary>
        public ORRiskMonitorParamBase<double> SellerDepositSet
        {
            get { return GetValue(() => this.SellerDepositSet); }
            set { SetValue(() => this.SellerDepositSet, value); }
        }

        /// <summary>
        /// Seller's holds.
        /// A<> 卖方持仓数量，为卖出持仓张数乘以合约乘数
        /// </summary>
        public double SellerHolds
        {
            // MonthSummary sets this to the month's total sold contracts (calls and puts) times
            // the ATM row's Multiple, so every row is scaled by that one multiple.
            get { return GetValue(() => this.SellerHolds); }
            set { SetValue(() => this.SellerHolds, value); }
        }

        /// <summary>
        /// Receives the underlying's BuyHoldAmount minus SellerHolds, e.g. 50000 held and 3 sold
        /// contracts × 10000 give 20000.
        /// </summary>
        public ORRiskMonitorParamBase<double> SellerHoldsSet
        {
            get { return GetValue(() => this.SellerHoldsSet); }
            set { SetValue(() => this.SellerHoldsSet, value); }
        }

        /// <summary>
        /// Gets or sets the underlying month code.
        /// </summary>
        private string _underlyingMonth;

        public string UnderlyingMonth
        {
            get
            {
                return _underlyingMonth;
            }
            set
            {
                _underlyingMonth = value;
            }
        }
        

        /// <summary>
        /// Gets or sets the month code.
        /// </summary>
        private string _strMonth;

        public string Month
        {
            get
            {
                return _strMonth;
            }
            set
            {
                _strMonth = value;
            }
        }

        /// <summary>
        /// Gets or sets the expired month.
        /// </summary>
        private int _expireMonth;

        public int ExpireMonth
        {
            get
            {
                return _expireMonth;
            }
            set
            {
                _expireMonth = value;
            }
        }

        /// <summary>
        /// Gets or sets the month name.
        /// </summary>
        public string MonthInfo
        {
            // Built as SubjectCode + "--" + CalendarDaysRemaining whenever either source is set
            // while UnderlyingCode is non-null, e.g. "IF--23".
            get { return GetValue(() => this.MonthInfo); }
            set { SetValue(() => this.MonthInfo, value); }
        }

        /// <summary>
        /// Gets or sets the CalendarDaysRemaining.
        /// </summary>
        public int CalendarDaysRemaining
        {
            get { return GetValue(() => this.CalendarDaysRemaining); }
            set
            {
                // The value is stored first so that the getter used in the concatenation below
                // already returns the new day count.
                SetValue(() => this.CalendarDaysRemaining, value);
                if (this.UnderlyingCode != null)
                { 
                    this.MonthInfo = this.UnderlyingCode.SubjectCode + "--" + CalendarDaysRemaining.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ORSubjectCode for the expiration.
        /// </summary>
        public ORSubjectCode UnderlyingCode
        {
            get { return GetValue(() => this.UnderlyingCode); }
            set
            {
                // Stored before the getter is read back below. Assigning null leaves MonthInfo at
                // its last text.
                SetValue(() => this.UnderlyingCode, value);
                if (this.UnderlyingCode != null)
                {
                    this.MonthInfo = this.UnderlyingCode.SubjectCode + "--" + CalendarDaysRemaining.ToString();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IV rows.
        /// </summary>
        private List<OROptionTCode> _optionTCodes;

        /// <summary>
        /// Created lazily by the two Add methods and kept sorted by OROptionTCode's own comparison.
        /// InitAtmCode, UpdateDividendYieldParallel and MonthSummary iterate it without a null
        /// check, so at least one Add must run before them.
        /// </summary>
        public List<OROptionTCode> OptionTCodes
        {
            get
            {
                return _optionTCodes;
            }
            set
            {
                _optionTCodes = value;
            }
        }

        /// <summary>
        /// 期权的At-The-Money行权价
        /// </summary>
        private OROptionTCode _oRATMOptionTCode;

        /// <summary>
        /// Chosen by InitAtmCode. It is the reference row for SetTcodeProperty's classification,
        /// and MonthSummary uses its Multiple, so it must be set before MonthSummary runs.
        /// </summary>
        public OROptionTCode ATMOptionTCode
        {
            get
            {
                return _oRATMOptionTCode;
            }
            set
            {
                _oRATMOptionTCode = value;
            }
        }

        public int tempcccc
        {
            get; set;
        }

        /// <summary>
        /// 期权剩余交易日
        /// </summary>
        public int ExpireTradeDays
        {
            // UpdateTradeDays writes the trade-day count plus one here, which gives 0 when the
            // calendar lookup fails.
            get { return GetValue(() => this.ExpireTradeDays); }
            set
            {
                SetValue(() => this.ExpireTradeDays, value);

            }
        }

        /// <summary>
        /// Gets or sets the expire date.
        /// </summary>
        private int _expireDate;

        /// <summary>
        /// Integer date. UpdateTradeDays passes it to the trade calendar together with today's date
        /// as yyyyMMdd, e.g. 20140214.
        /// </summary>
        public int ExpireDate
        {
            get { return _expireDate; }
            set { _expireDate = value; }
        }

        /// <summary>
        /// Gets or sets the expire day.
        /// </summary>
        private int _expireDay;

        public int ExpireDay
        {
            get { return _expireDay; }
            set { _expireDay = value; }
        }

        public int TotalHoldsAmount
        {
            get { return GetValue(() => this.TotalHoldsAmount); }
            set
            {
                SetValue(() => this.TotalHoldsAmount, value);
            }
        }

        /// <summary>
        /// Each of the buy and sell setters recomputes TotalHoldsAmount from its new value plus the
        /// other side's current value, so after MonthSummary sets both, the total equals buy +
        /// sell.
        /// </summary>
        public int TotalBuyHoldAmount {
            get { return GetValue(() => this.TotalBuyHoldAmount); }
            set
            {
                SetValue(()=>this.TotalBuyHoldAmount,value);
                this.TotalHoldsAmount = value + this.TotalSellHoldAmount;
            }
        }

        public int TotalSellHoldAmount
        {
            get { return GetValue(() => this.TotalSellHoldAmount); }
            set
            {
                SetValue(()=>this.TotalSellHoldAmount,value);
                this.TotalHoldsAmount = this.TotalBuyHoldAmount + value;
            }
        }

        /// <summary>
        /// 与另一个月份期权比较.
        /// 注意：当前比较逻辑是即month值大小。月份小的代表“小于”
        /// </summary>
        /// <param name="other">另一个月份期权</param>
        /// <returns>比较结果</returns>
        public int CompareTo(OROptionExpiration other)
        {
            // A null other sorts this month after it. Otherwise the Month strings are compared
            // with string.CompareTo, which is culture-based text ordering: "1402" precedes "1403",
            // but strings of different lengths compare character by character. A null this.Month
            // throws.
            if (other == null)
            {
                return 1;
            }

            return this.Month.CompareTo(other.Month);
        }

        /// <summary>
        /// Initializes a new instance of the OROptionExpiration class.
        /// </summary>
        public OROptionExpiration()
        {
            // All monitors are created here so that MonthSummary and UpdateTradeDays can call
            // Update on them without null checks.
            this.HoldMoneyGammaNew = new ORRiskMontiorParam<double>();
            
            this.HoldMoneyDeltaNew = new ORRiskMontiorParam<double>();

            this.HoldDeltaNew = new ORRiskMontiorParam<double>();

            this.HoldGammaNew = new ORRiskMontiorParam<double>();

            this.HoldThetaNew = new ORRiskMontiorParam<double>();

            this.HoldVegaNew = new ORRiskMontiorParam<double>();

            this.ExposureAmountNew = new ORRiskMontiorParam<int>();

            ExpireTradeDaysSet = new ORRiskMonitorParamBase<int>();

            // Both seller monitors get the same configuration: compare Less against Value 0 with
            // tolerance 1e-8, with warnings enabled.
            this.SellerHoldsSet = new ORRiskMonitorParamBase<double> { Value = 0, CompareType = SELLAFENCompareEnum.Less, EqualValue = 0.00000001, NeedWarning = true };

            this.SellerDepositSet = new ORRiskMonitorParamBase<double> { Value = 0, CompareType = SELLAFENCompareEnum.Less, EqualValue = 0.00000001, NeedWarning = true };
        }

        /// <summary>
        /// Add a new OROptionCode item.
        /// </summary>
        /// <param name="contractCode"> a contract, presenting one call or put option. eg: IO1402-C-3970</param>
        public OROptionCode AddOptionCode(ContractCodeQueryResponse contractCode, string strMarketCode, string marketType)
        {
            // A null contract adds nothing and returns null. Otherwise the method returns the call
            // or put OROptionCode of the matching row, after filling it from the contract.
            if (contractCode == null)
            {
                return null;
            }

            if (this.OptionTCodes == null)
            {
                this.OptionTCodes = new List<OROptionTCode>();
            }

            // Rows are keyed by exact strike and multiplier equality, so the same strike with two
            // different multipliers yields two separate rows.
            OROptionTCode itcode = this.OptionTCodes.FirstOrDefault(p =>
                        p.ExercisePrice == contractCode.StrikePrice &&
                            p.Multiple == contractCode.Multiplier);
            if (itcode == null)
            {
                itcode = new OROptionTCode();
                itcode.ExercisePrice = contractCode.StrikePrice;
                itcode.Multiple = contractCode.Multiplier;

                // 修改集合时需要加lock
                this.OptionTCodes.Add(itcode);
                // The container is cast to OptionRiskManager and handed to both new options, so
                // SetContainer must have been called with such an object before rows are added.
                var rmc = (OptionRiskManager)this.Container;
                itcode.COptionCode.SetContainer(rmc);
                itcode.POptionCode.SetContainer(rmc);
                // Re-sorting after each insert keeps the list ordered, which SetDividendYield and
                // FillFlatIv rely on when they walk it by index.
                this.OptionTCodes.Sort();
            }

            // Any type other than Call is filled into the put side.
            if (contractCode.OptionsType == OptionType.Call)
            {
                itcode.COptionCode.Underlying = this.UnderlyingCode;
                itcode.COptionCode.OptionQuotation = this;
                // ExpireDate is parsed as an integer and divided by 100, e.g. "20140221" becomes
                // 201402. A non-numeric string makes int.Parse throw.
                itcode.COptionCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                itcode.COptionCode.Tcode = itcode;
                return itcode.COptionCode;
            }
            else
            {
                itcode.POptionCode.Underlying = this.UnderlyingCode;
                itcode.POptionCode.OptionQuotation = this;
                itcode.POptionCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                itcode.POptionCode.Tcode = itcode;
                return itcode.POptionCode;
            }
        }

        /// <summary>
        /// Same row lookup and creation as AddOptionCode, but from an OptionCodeItem: the strike
        /// comes from ExercisePrice and the multiplier from AmountPerHand.
        /// </summary>
        public OROptionCode AddStockOptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType)
        {
            if (contractCode == null)
            {
                return null;
            }

            if (this.OptionTCodes == null)
            {
                this.OptionTCodes = new List<OROptionTCode>();
            }

            OROptionTCode itcode = this.OptionTCodes.FirstOrDefault(p =>
                        p.ExercisePrice == contractCode.ExercisePrice &&
                            p.Multiple == contractCode.AmountPerHand);
            if (itcode == null)
            {
                itcode = new OROptionTCode();
                itcode.ExercisePrice = contractCode.ExercisePrice;
                itcode.Multiple = contractCode.AmountPerHand;

                // 修改集合时需要加lock
                this.OptionTCodes.Add(itcode);
                var rmc = (OptionRiskManager)this.Container;
                itcode.COptionCode.SetContainer(rmc);
                itcode.POptionCode.SetContainer(rmc);
                this.OptionTCodes.Sort();
            }

            if (contractCode.OptionType == OptionType.Call)
            {
                itcode.COptionCode.Underlying = this.UnderlyingCode;
                itcode.COptionCode.OptionQuotation = this;
                // EndDate is already an integer, so dividing by 100 drops the day, e.g. 20140226
                // becomes 201402.
                itcode.COptionCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate / 100);
                itcode.COptionCode.Tcode = itcode;
                return itcode.COptionCode;
            }
            else
            {
                itcode.POptionCode.Underlying = this.UnderlyingCode;
                itcode.POptionCode.OptionQuotation = this;
                itcode.POptionCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate / 100);
                itcode.POptionCode.Tcode = itcode;
                return itcode.POptionCode;
            }
        }

        /// <summary>
        /// 初始化缺失的ATM行权价
        /// </summary>
        public void InitAtmCode()
        {
            // get underlying price.
            double underlyingPrice = Convert.ToDouble(this.UnderlyingCode.LastPrice);

            // Orders rows by distance from the underlying's last price, e.g. with price 3.12 and
            // strikes 3.0, 3.1 and 3.2 the order is 3.1 (0.02), 3.2 (0.08), 3.0 (0.12). OrderBy is
            // stable, so ties keep list order.
            List<OROptionTCode> tlist = OptionTCodes.OrderBy(q => Math.Abs(underlyingPrice - q.ExercisePrice)).ToList();
            var newAtm = tlist.FirstOrDefault();
            // An existing ATM row is replaced only if the nearest row's TotalAmount is at least
            // the current one's. With no ATM yet, the nearest row is taken. With no rows, ATM
            // stays null and the classification loop below does nothing.
            if (newAtm != null
                && this.ATMOptionTCode != null
                && newAtm != this.ATMOptionTCode)
            {
                if (newAtm.TotalAmount >= ATMOptionTCode.TotalAmount)
                {
                    this.ATMOptionTCode = newAtm;
                }
            }
            else if (this.ATMOptionTCode == null && tlist != null && tlist.Count() > 0)
            {
                this.ATMOptionTCode = tlist.First();
            }

            // Every row is reclassified against the possibly new ATM row.
            foreach (var tcode in this.OptionTCodes)
            {
                this.SetTcodeProperty(tcode, ATMOptionTCode);
            }
        }

        /// <summary>
        /// Update the month's dividend yield.
        /// </summary>
        /// <returns>whether the month's dividend yield could be calculated</returns>
        public bool UpdateDividendYieldParallel(int range)
        {
            // Infers dividend yield q from put-call parity C - P = S·e^(-qT) - K·e^(-rT) summed
            // over n usable rows near the money: q = ln(n·S / (Σ(C - P) + ΣK·e^(-rT))) / T, with C
            // and P taken as bid/ask mids. InitAtmCode runs first so the ATM row is current for
            // the IV pass.
            this.InitAtmCode();
            double d;

            // get underlying price.
            double underlyingPrice = Convert.ToDouble(this.UnderlyingCode.LastPrice);

            // find it.
            List<OROptionTCode> iRows =
                this.OptionTCodes.OrderBy(q => Math.Abs(underlyingPrice - q.ExercisePrice)).Take(2 * range + 1).ToList();

            List<OROptionTCode> iRowsEffective = new List<OROptionTCode>();

            // remove empty code
            foreach (var itcode in iRows)
            {
                // A row is used only if both its call and its put have positive bid and ask,
                // because the parity sums need real quotes on both sides.
                if (itcode.COptionCode.SellPrice <= 0
                    || itcode.COptionCode.BuyPrice <= 0
                    || itcode.POptionCode.SellPrice <= 0
                    || itcode.POptionCode.BuyPrice <= 0)
                {
                    continue;
                }

                iRowsEffective.Add(itcode);
            }

            // With no usable rows, a yield of 0 is still pushed through SetDividendYield so IVs
            // and option values are refreshed, and the method returns false.
            if (iRowsEffective.Count == 0)
            {
                // update all tcodes.
                this.OptionTCodes.ForEach(q => this.SetTcodeProperty(q, ATMOptionTCode));
                double iv = 0;
                this.SetDividendYield(iv);
                return false;
            }

            // calculate
            double sum1 = 0, sum2 = 0, sum3 = 0;
            foreach (var itcode in iRowsEffective)
            {
                sum1 += (double)(itcode.COptionCode.BuyPrice + itcode.COptionCode.SellPrice);
                sum3 += itcode.ExercisePrice;
                sum2 += (double)(itcode.POptionCode.BuyPrice + itcode.POptionCode.SellPrice);
            }

            // T and r come from the call of the first usable row, which is the one nearest the
            // price, and are applied to the whole month.
            double t = iRowsEffective[0].COptionCode.MaturityTime;
            double r = iRowsEffective[0].COptionCode.RiskFreeRate;
            //// avoid zero.
            if (t <= 0 || sum1 == 0 || sum2 == 0)
            {
                // update all tcodes.
                this.OptionTCodes.ForEach(q => this.SetTcodeProperty(q, ATMOptionTCode));
                return false;
            }

            // sum1 and sum2 hold bid+ask totals, so (sum1 - sum2)·0.5 is Σ(C - P) at mid. Example:
            // n=1, S=100, call mid 5, put mid 4, K=100, r=0.03, t=0.5 gives denominator 1 +
            // 98.5112 = 99.5112, ln(1.004912) = 0.0049, divided by 0.5 is 0.0098. A negative
            // denominator gives NaN and a zero one gives infinity; either is passed on.
            d = Math.Log((iRowsEffective.Count * underlyingPrice) / ((sum1 - sum2) * 0.5 + sum3 * Math.Exp(-r * t))) / t;
            d = Math.Round(d, 4);
            this.SetDividendYield(d);

            // sucess.
            return true;
        }

        /// <summary>
        /// 设置指定上市月份到期月份的分红率
        /// </summary>
        /// <param name="dividendYield">分红率</param>
        private void SetDividendYield(double dividendYield)
        {
            // For every row: reclassify, set the yield on call and put, recompute their first IV,
            // then set both TheoreticalIVs from the MidIVs. Rows where both MidIVs are NaN are
            // queued for FillFlatIv.
            this.OptionTCodes.Sort();
            List<OROptionTCode> listQueue = new List<OROptionTCode>();

            foreach (var tcode in this.OptionTCodes)
            {
                this.SetTcodeProperty(tcode, ATMOptionTCode);

                Object objLock = new object();
                tcode.COptionCode.ImpliedDividend = dividendYield;
                tcode.COptionCode.UpdateFirstIV(objLock);
                tcode.POptionCode.ImpliedDividend = dividendYield;
                tcode.POptionCode.UpdateFirstIV(objLock);

                tcode.COptionCode.ImpliedDividend = dividendYield;
                tcode.COptionCode.UpdateFirstIV(objLock);
                tcode.POptionCode.ImpliedDividend = dividendYield;
                tcode.POptionCode.UpdateFirstIV(objLock);

                if (double.IsNaN(tcode.POptionCode.MidIV) && double.IsNaN(tcode.COptionCode.MidIV))
                {
                    listQueue.Add(tcode);
                }
                else if (!double.IsNaN(tcode.POptionCode.MidIV) && double.IsNaN(tcode.COptionCode.MidIV))
                {
                    // When only one side has a MidIV, both options take that value.
                    tcode.POptionCode.TheoreticalIV = tcode.COptionCode.TheoreticalIV = tcode.POptionCode.MidIV;
                }
                else if (double.IsNaN(tcode.POptionCode.MidIV) && !double.IsNaN(tcode.COptionCode.MidIV))
                {
                    tcode.POptionCode.TheoreticalIV = tcode.COptionCode.TheoreticalIV = tcode.COptionCode.MidIV;
                }
                else
                {
                    // When both sides have a MidIV, both take the average, e.g. call 0.22 and put
                    // 0.20 give 0.21.
                    tcode.POptionCode.TheoreticalIV =
                        tcode.COptionCode.TheoreticalIV =
                           (tcode.POptionCode.MidIV + tcode.COptionCode.MidIV) / 2;
                }
            }

            // This runs after the loop because interpolation needs the neighbouring rows'
            // TheoreticalIV values already set. SetOptionsCount then recomputes every option with
            // the final IVs.
            this.FillFlatIv(listQueue);

            // 计算所有期权的属性
            this.SetOptionsCount();
        }

        /// <summary>
        /// 填充平整的IV
        /// </summary>
        /// <param name="listQueue">待计算的序列</param>
        private void FillFlatIv(List<OROptionTCode> listQueue)
        {
            // 检查
            if (OptionTCodes == null || OptionTCodes.Count() < 1)
            {
                // There is nothing to fill when the month has no rows or no row was queued.
                return;
            }

            if (listQueue == null || listQueue.Count() < 1)
            {
                return;
            }

            // The queue was built from the sorted list, so sorting again keeps the list and the
            // queue in the same relative order for the lock-step walk below.
            OptionTCodes.Sort();

            int indexQueue = 0;
            List<OROptionTCode> originTcodes = new List<OROptionTCode>();
            List<OROptionTCode> exceptTcodes = new List<OROptionTCode>();
            // These are the rows that were not queued. If every row was queued, no row can donate
            // an IV and the method returns.
            exceptTcodes = ExceptedLists(exceptTcodes, OptionTCodes, listQueue);

            int indexLarger = 0;
            int indexSmaller = 0;

            if (exceptTcodes.Count == 0)
            {
                return;
            }

            // 遍历每一期权
            for (var i = 0; i < OptionTCodes.Count(); i++)
            {
                var strikePrice = OptionTCodes[i].ExercisePrice;

                // indexQueue advances only when a queued row is filled, and the walk stops once
                // every queued row has been handled.
                if (indexQueue > listQueue.Count() - 1)
                {
                    // End;
                    return;
                }

                if (OptionTCodes[i] == listQueue[indexQueue])
                {
                    // indexSmaller is the first row in list order with a higher strike and
                    // indexLarger is the last row with a lower strike, each needing both MidIVs.
                    // Filled rows still have NaN MidIV, so they never serve as neighbours.
                    indexSmaller = OptionTCodes.FindIndex(q => q.ExercisePrice > OptionTCodes[i].ExercisePrice
                        && !double.IsNaN(q.COptionCode.MidIV) && !double.IsNaN(q.POptionCode.MidIV));
                    indexLarger = OptionTCodes.FindLastIndex(q => q.ExercisePrice < OptionTCodes[i].ExercisePrice
                        && !double.IsNaN(q.COptionCode.MidIV) && !double.IsNaN(q.POptionCode.MidIV));

                    // With donors on both sides the IV is interpolated linearly by strike. With
                    // only one side it is copied flat from that donor, and both the call and the
                    // put get the result.
                    if (indexSmaller != -1 && indexLarger != -1)
                    {
                        listQueue[indexQueue].COptionCode.TheoreticalIV
                        = listQueue[indexQueue].POptionCode.TheoreticalIV
                        = this.InterPolation(OptionTCodes[indexSmaller].COptionCode.TheoreticalIV,
                            OptionTCodes[indexLarger].COptionCode.TheoreticalIV,
                            OptionTCodes[indexSmaller].COptionCode.StrikePrice,
                            OptionTCodes[indexLarger].COptionCode.StrikePrice,
                            listQueue[indexQueue].COptionCode.StrikePrice);
                    }
                    else if (indexSmaller == -1 && indexLarger != -1)
                    {
                        listQueue[indexQueue].COptionCode.TheoreticalIV
                        = listQueue[indexQueue].POptionCode.TheoreticalIV
                        = OptionTCodes[indexLarger].COptionCode.TheoreticalIV;
                    }
                    else if (indexSmaller != -1 && indexLarger == -1)
                    {
                        listQueue[indexQueue].COptionCode.TheoreticalIV
                        = listQueue[indexQueue].POptionCode.TheoreticalIV
                        = OptionTCodes[indexSmaller].COptionCode.TheoreticalIV;
                    }
                    else
                    {
                        // With no donor on either side, this row's TheoreticalIV is left as it is.
                        continue;
                    }

                    indexQueue++;
                }
            }
        }

        /// <summary>
        /// 差集
        /// </summary>
        /// <param name="A">一组期权</param>
        /// <param name="B">一组期权</param>
        /// <param name="C">一组期权.集合C 是集合B的一部分</param>
        /// <returns></returns>
        private List<OROptionTCode> ExceptedLists(List<OROptionTCode> A, List<OROptionTCode> B, List<OROptionTCode> C)
        {
            // Clears A and refills it with the items of B not contained in C, in B's order, using
            // List.Contains equality. Any null argument gives null.
            if (A == null || B == null || C == null)
            {
                return null;
            }

            A.Clear();
            foreach (var item in B)
            {
                if (!C.Contains(item))
                {
                    A.Add(item);
                }
            }

            return A;
        }

        /// <summary>
        /// 内插法
        /// </summary>
        /// <param name="smallerIV">行权价较小的</param>
        /// <param name="largerIV">行权价较大的</param>
        /// <param name="smallerStrike">行权价较小的</param>
        /// <param name="largerStrike">行权价较大的</param>
        /// <param name="midStrike">待插值的行权价</param>
        /// <returns></returns>
        private double InterPolation(double smallerIV, double largerIV, double smallerStrike, double largerStrike, double midStrike)
        {
            // Linear interpolation that returns largerIV at largerStrike and smallerIV at
            // smallerStrike. Example: smallerIV 0.20 at 3.2, largerIV 0.24 at 3.0, midStrike 3.1
            // gives 0.24 + (-0.04 × 0.1) / 0.2 = 0.22. FillFlatIv always passes two different
            // strikes, so the divisor is never zero.
            return largerIV + ((smallerIV - largerIV) * (midStrike - largerStrike)) / (smallerStrike - largerStrike);
        }

        private void SetOptionsCount()
        {
            // Each option is fully recomputed and its hold risk refreshed before MonthSummary can
            // sum HoldDelta and the other hold figures.
            foreach (var tcode in this.OptionTCodes)
            {
                tcode.COptionCode.UpdateALL();
                tcode.POptionCode.UpdateALL();
                tcode.COptionCode.UpdateHoldRiskInfo();
                tcode.POptionCode.UpdateHoldRiskInfo();

                // MarketCode is read before the null check below, so UnderlyingCode must already
                // be set here.
                if (this.UnderlyingCode.MarketCode == "NYSE"
                    && tcode.POptionCode.MarketCode == "LSE")
                {
                    // 一个月份有2个合约，1为标普月度，1为标普季度
                    // 计算ATM IV，
                    if (this.LastedExpireDate == this.ExpireDate    // 最近的月份
                        && tcode.COptionCode.OptionProperty == 1
                        && this.UnderlyingCode != null)
                    {
                        // ATMVol is the ATM call's TheoreticalIV scaled by 100, e.g. 0.21 becomes
                        // 21. In this branch it is taken only from the month whose ExpireDate
                        // equals LastedExpireDate.
                        this.UnderlyingCode.ATMVol = tcode.COptionCode.TheoreticalIV * 100;
                    }
                }
                else
                {
                    // 计算ATM IV，
                    if (tcode.COptionCode.OptionProperty == 1
                        && this.UnderlyingCode != null)
                    {
                        // The row marked OptionProperty 1 by SetTcodeProperty supplies ATMVol,
                        // scaled by 100.
                        this.UnderlyingCode.ATMVol = tcode.COptionCode.TheoreticalIV * 100;
                    }
                }
            }
        }

        /// <summary>
        /// 设置Tcode属性
        /// </summary>
        /// <param name="iRow">被测试项</param>
        /// <param name="rowAtm">平值行</param>
        private void SetTcodeProperty(OROptionTCode iRow, OROptionTCode rowAtm)
        {
            // The ATM row gets 1 on both sides. A lower strike gets call 2 and put 0, and a higher
            // strike gets call 0 and put 2. A different row with the ATM strike (another
            // multiplier) keeps its old values, and a null ATM leaves everything unchanged.
            if (rowAtm == null || iRow == null)
            {
                return;
            }

            if (iRow == rowAtm)
            {
                iRow.COptionCode.OptionProperty = iRow.POptionCode.OptionProperty = 1;
            }
            else if (iRow.ExercisePrice < rowAtm.ExercisePrice)
            {
                iRow.COptionCode.OptionProperty = 2;
                iRow.POptionCode.OptionProperty = 0;
            }
            else if (iRow.ExercisePrice > rowAtm.ExercisePrice)
            {
                iRow.COptionCode.OptionProperty = 0;
                iRow.POptionCode.OptionProperty = 2;
            }
        }

        /// <summary>
        /// Summary month's msg.
        /// </summary>
        public bool MonthSummary()
        {
            // Sums market values, Greeks, hold amounts and seller deposit over all rows. Each
            // total is stored only if it is not NaN, so one NaN option keeps the previous month
            // total. Returns true when the buy or sell hold total moves between zero and non-zero.
            double longMarketValue = 0;
            double shortMarketValue = 0;

            double sumDelta = 0, sumMoneyDelta = 0, sumGamma = 0, sumVega = 0;
            double sumMoneyGamma = 0, sumTheta = 0;

            int total_buy = 0;
            int total_sell = 0;

            double tempcccc = 0;

            foreach (var iRow in this.OptionTCodes)
            {
                longMarketValue += iRow.COptionCode.LongMarketValue + iRow.POptionCode.LongMarketValue;
                shortMarketValue += iRow.COptionCode.ShortMarketValue + iRow.POptionCode.ShortMarketValue;

                sumDelta += iRow.COptionCode.HoldDelta + iRow.POptionCode.HoldDelta;
                sumMoneyDelta += iRow.COptionCode.HoldMoneyDelta + iRow.POptionCode.HoldMoneyDelta;
                sumGamma += iRow.COptionCode.HoldGamma + iRow.POptionCode.HoldGamma;
                sumVega += iRow.COptionCode.HoldVega + iRow.POptionCode.HoldVega;

                sumMoneyGamma += iRow.COptionCode.HoldMoneyGamma + iRow.POptionCode.HoldMoneyGamma;
                sumTheta += iRow.COptionCode.HoldTheta + iRow.POptionCode.HoldTheta;

                // Only sold puts count toward the deposit: strike × contracts × multiple.
                tempcccc += iRow.ExercisePrice * iRow.POptionCode.SellHoldAmount * iRow.Multiple;
                
                total_buy += iRow.COptionCode.BuyHoldAmount + iRow.POptionCode.BuyHoldAmount;
                total_sell += iRow.COptionCode.SellHoldAmount + iRow.POptionCode.SellHoldAmount;
            }

            if (!double.IsNaN(longMarketValue))
            {
                this.LongMarket = longMarketValue;
            }

            if (!double.IsNaN(shortMarketValue))
            {
                this.ShortMarket = shortMarketValue;
            }

            if (!double.IsNaN(sumDelta))
            {
                this.HoldDeltaNew.Update(sumDelta);

                this.HoldDelta = sumDelta;
            }

            if (!double.IsNaN(sumMoneyDelta))
            {
                this.HoldMoneyDeltaNew.Update(sumMoneyDelta);
                this.HoldMoneyDelta = sumMoneyDelta;

            }

            if (!double.IsNaN(sumGamma))
            {
                this.HoldGammaNew.Update(sumGamma);
                this.HoldGamma = sumGamma;
            }

            if (!double.IsNaN(sumVega))
            {
                this.HoldVegaNew.Update(sumVega);
                this.HoldVega = sumVega;
            }

            if (!double.IsNaN(sumTheta))
            {
                this.HoldThetaNew.Update(sumTheta);
                this.HoldTheta = sumTheta;
            }

            if (!double.IsNaN(sumMoneyGamma))
            {
                this.HoldMoneyGammaNew.Update(sumMoneyGamma);
                this.HoldMoneyGamma = sumMoneyGamma;
            }

            this.CloseDiff = LongMarket - ShortMarket;
            if (!double.IsNaN(this.CloseDiff))
            {
                this.CloseDiff = Math.Round(this.CloseDiff, 4);
            }

            bool holdingsOpenedOrClosed = false;
            // The stored totals are compared before they are overwritten below, so this check must
            // stay ahead of those assignments.
            if ((this.TotalBuyHoldAmount == 0 && total_buy != 0)
                || (this.TotalSellHoldAmount == 0 && total_sell != 0)
                || (this.TotalBuyHoldAmount != 0 && total_buy == 0)
                || (this.TotalSellHoldAmount != 0 && total_sell == 0))
            {
                holdingsOpenedOrClosed = true;
            }

            // An int converted to double is never NaN, so both totals are always assigned.
            if (!double.IsNaN(total_buy))
            {
                this.TotalBuyHoldAmount = total_buy;
            }

            if (!double.IsNaN(total_sell))
            {
                this.TotalSellHoldAmount = total_sell;

                // This requires a non-null ATMOptionTCode and UnderlyingCode, since both are
                // dereferenced here.
                this.SellerHolds = total_sell * this.ATMOptionTCode.Multiple;
                this.SellerHoldsSet.Update(this.UnderlyingCode.BuyHoldAmount - this.SellerHolds);
            }

            if (!double.IsNaN(tempcccc))
            {
                this.SellerDeposit = tempcccc;

                // The "MINI" subject checks the deposit against the stock account's EnableBalance,
                // and any other subject against the future account's. A missing account or a null
                // query result leaves SellerDepositSet unchanged.
                if (this.UnderlyingCode.SubjectCode == "MINI")
                {
                    // Container is cast to QCControl here, so it must be of that type when
                    // MonthSummary runs.
                    var MINIAccount = ((QCControl)Container).GetAccount(OptionGroupAccountType.Stock);
                    if (MINIAccount != null)
                    {
                        StockQryBalanceResponse queryRes = DataCenter.SELLAFENContext.EntrustData.QueryStockBalance(MINIAccount);
                        if (queryRes != null)
                        {
                            this.SellerDepositSet.Update(queryRes.EnableBalance - this.SellerDeposit);
                        }
                    }
                }
                else
                {
                    var FutureAccount = ((QCControl)Container).GetAccount(OptionGroupAccountType.Future);
                    if (FutureAccount != null)
                    {
                        FutureQryBalanceResponse queryRes = DataCenter.SELLAFENContext.EntrustData.QueryFutureBalance(FutureAccount);
                        if (queryRes != null)
                        {
                            this.SellerDepositSet.Update(queryRes.EnableBalance - this.SellerDeposit);
                        }
                    }
                }
                
            }

            return holdingsOpenedOrClosed;
        }

        /// <summary>
        /// Set container.
        /// </summary>
        /// <param name="container">container</param>
        public override void SetContainer(IContainer container)
        {
            // Only forwards to the base class. The rows' options are given the container
            // separately when they are created.
            base.SetContainer(container);
        }

        public void UpdateTradeDays()
        {
            int retDay = -1;
            try
            {
                // Counts trade days from today, formatted as yyyyMMdd, to ExpireDate through the
                // trade calendar. Any exception, including a parse failure, results in -1.
                retDay = HTradeCalendar.TradeDate.GetTradeDateNum(Int32.Parse(DateTime.Now.ToString("yyyyMMdd")), this.ExpireDate);
            }
            catch (Exception)
            {
                retDay = -1;
            }

            // One is added to the calendar's count, so a failed lookup yields 0. The monitor then
            // receives the same number.
            this.ExpireTradeDays = retDay + 1;

            this.ExpireTradeDaysSet.Update(this.ExpireTradeDays);
        }
    }
}
