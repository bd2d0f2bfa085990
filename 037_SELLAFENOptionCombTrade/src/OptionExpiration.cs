/*
 * Groups the options of one underlying that share one expiry into rows keyed by strike and
 * multiplier, each row holding a call leg and a put leg. Contracts arrive through AddOptionCode or
 * AddStockOptionCode, which find or create the row, keep the rows and the strike list sorted, and
 * fill the matching leg. UpdateDividendYieldParallel drives the pricing pass. InitAtmCode picks
 * the at-the-money row and labels every row through CheckOptionProperty, an implied dividend yield
 * is derived from put-call parity on strikes near the underlying mid price, and
 * UpdateAfterChangeDividendYield applies that yield to every leg, recomputes volatilities, fills
 * gaps through SplitIV and refreshes the legs. The ATM row's theoretical volatility is also
 * written back to the underlying as a percentage string.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Common.Models.Request;
using IUV.Common.Models.Response;
using IUV.Component.Quote.Common.UtilityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Threading;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Instances sort by Month through CompareTo. InitAtmCode and the update methods use
    /// OptionTCodes and UnderlyingCode without null checks, so they must run after UnderlyingCode
    /// is set and at least one add call has created the lists.
    /// </summary>
    public class OptionExpiration: ViewModelBase,IComparable<OptionExpiration>
    {
        public string Month { get => GetValue(() => Month); set => SetValue(() => Month, value); }
        /// <summary>
        /// Only read in the ATM volatility branches, where it must equal ExpireDate before ATMVol
        /// is written for one market-code pairing.
        /// </summary>
        public int LastedExpireDate { get => GetValue(() => LastedExpireDate); set => SetValue(() => LastedExpireDate, value); }
        public bool isLastTradeDay { get => GetValue(() => isLastTradeDay); set => SetValue(() => isLastTradeDay, value); }
        //标的
        public OTSubjectCode UnderlyingCode
        {
            get => GetValue(() => UnderlyingCode);
            set
            {
                // This setter and the CalendarDaysRemaining setter both rebuild MonthInfo as
                // subject code, a dash and the day count, so 30 days gives "<code>-30". Whichever
                // of the two is set last leaves it current, and nothing is built while
                // UnderlyingCode is null.
                SetValue(() => UnderlyingCode, value);
                if (UnderlyingCode != null)
                {
                    MonthInfo = UnderlyingCode.SubjectCode + "-" + CalendarDaysRemaining.ToString(); 
                }
            }
        }
        //合约列表
        private List<OTOptionTCode> optionTCodes;
        /// <summary>
        /// The rows, strikes, ATM row and expiry fields below are stored in plain fields rather
        /// than through GetValue/SetValue.
        /// </summary>
        public List<OTOptionTCode> OptionTCodes { get => optionTCodes; set => optionTCodes=value; }
        //行权价列表
        private List<double> strikePrices;
        public List<double> StrikePrices { get => strikePrices; set =>strikePrices=value; }
        //平值合约
        private OTOptionTCode atmOptionTCode;
        public OTOptionTCode ATMOptionTCode { get=>atmOptionTCode;  set=> atmOptionTCode=value; }
        //行权日
        private int expireDate;
        public int ExpireDate { get=>expireDate;  set=> expireDate=value; }
        //行权日
        private string expireDay;
        public string ExpireDay { get=> expireDay;  set=> expireDay =value; }
        //剩余行权日
        public int CalendarDaysRemaining
        {
            get => GetValue(() => CalendarDaysRemaining);
            set
            {
                SetValue(() => CalendarDaysRemaining, value);
                if (UnderlyingCode != null)
                {
                    MonthInfo = UnderlyingCode.SubjectCode + "-" + CalendarDaysRemaining.ToString();
                }
            }
        }
        //月份信息
        public string MonthInfo { get => GetValue(() => MonthInfo); set => SetValue(() => MonthInfo, value); }
        //是否显示在TreeView中
        private bool isCheckDisplay;
        public bool IsCheckDisplay { get => isCheckDisplay; set => isCheckDisplay=value; }


        /// <summary>
        /// 按月份比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(OptionExpiration other)
        {
            // A null comparand puts this instance after it.
            if (other == null)
            {
                return 1;
            }

            // String.CompareTo is a culture-sensitive text comparison, so month order holds only
            // if Month values sort correctly as text, for example when zero-padded.
            return this.Month.CompareTo(other.Month);//字符串比较
        }
        /// <summary>
        /// 依据一组合约信息构造一个合约代码对象
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="strMarketCode"></param>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public OTOptionCode AddOptionCode(ContractCodeQueryResponse contractCode, string strMarketCode, string marketType)
        {
            // Null input returns null and leaves the lists untouched.
            if (contractCode == null) return null;
            //如果没有合约 或者合约list没有初始化
            if (OptionTCodes == null)
            {
                OptionTCodes = new List<OTOptionTCode>();
            }
            if (StrikePrices == null)
            {
                StrikePrices = new List<double>();
            }
            // Rows are keyed by strike and multiplier together, so one strike with two multipliers
            // makes two rows, while StrikePrices holds that strike only once.
            OTOptionTCode oTOptionTCode = OptionTCodes.FirstOrDefault(p => p.ExercisePrice == contractCode.StrikePrice && p.Multiplier == contractCode.Multiplier);
            if (oTOptionTCode == null)
            {
                oTOptionTCode = new OTOptionTCode();
                oTOptionTCode.ExercisePrice = contractCode.StrikePrice;
                oTOptionTCode.Multiplier = contractCode.Multiplier;
                OptionTCodes.Add(oTOptionTCode);
                // Re-sorting after every insert keeps the rows in the order that SplitIV walks.
                // StrikePrices is kept ascending as plain doubles.
                OptionTCodes.Sort();
                if (!StrikePrices.Contains(contractCode.StrikePrice))
                {
                    StrikePrices.Add(contractCode.StrikePrice);                    
                    StrikePrices.Sort();
                }
            }
           
            // Any type other than Call goes into the put leg. The chosen leg is linked to the
            // underlying, to this expiry and to its own row, then filled from the response.
            if (contractCode.OptionsType == OptionType.Call)
            {
                oTOptionTCode.COptionCode.Underlying = UnderlyingCode;
                oTOptionTCode.COptionCode.OptionQuotation = this;
                // ExpireDate is parsed as an integer and divided by 100, so an eight-digit
                // year-month-day value becomes its six-digit year-month prefix. A non-numeric
                // string makes int.Parse throw.
                oTOptionTCode.COptionCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                oTOptionTCode.COptionCode.Tcode = oTOptionTCode;
                return oTOptionTCode.COptionCode;
            }
            else
            {
                oTOptionTCode.POptionCode.Underlying = UnderlyingCode;
                oTOptionTCode.POptionCode.OptionQuotation = this;
                oTOptionTCode.POptionCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                oTOptionTCode.POptionCode.Tcode = oTOptionTCode;
                return oTOptionTCode.POptionCode;
            }
        }
        /// <summary>
        /// 依据一组合约信息构造一个股指合约代码对象
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="strMarketCode"></param>
        /// <param name="marketType"></param>
        /// <returns></returns>
        public OTOptionCode AddStockOptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType)
        {
            if (contractCode == null) return null;
            //如果没有合约 或者合约list没有初始化
            if (OptionTCodes == null)
            {
                OptionTCodes = new List<OTOptionTCode>();
            }
            if (StrikePrices == null)
            {
                StrikePrices = new List<double>();
            }
            // Same lookup as AddOptionCode, with AmountPerHand as the multiplier key.
            OTOptionTCode oTOptionTCode = OptionTCodes.FirstOrDefault(p => p.ExercisePrice == contractCode.ExercisePrice && p.Multiplier == contractCode.AmountPerHand);
            if (oTOptionTCode == null)
            {
                oTOptionTCode = new OTOptionTCode();
                oTOptionTCode.ExercisePrice = contractCode.ExercisePrice;
                oTOptionTCode.Multiplier = contractCode.AmountPerHand;
                OptionTCodes.Add(oTOptionTCode);
                OptionTCodes.Sort();
                if (!StrikePrices.Contains(contractCode.ExercisePrice))
                {
                    StrikePrices.Add(contractCode.ExercisePrice);
                    StrikePrices.Sort();
                }
            }

            if (contractCode.OptionType == OptionType.Call)
            {
                oTOptionTCode.COptionCode.Underlying = UnderlyingCode;
                oTOptionTCode.COptionCode.OptionQuotation = this;
                // EndDate is already an integer, so the same divide-by-100 truncation is applied
                // without parsing.
                oTOptionTCode.COptionCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate/100);
                oTOptionTCode.COptionCode.Tcode = oTOptionTCode;
                return oTOptionTCode.COptionCode;
            }
            else
            {
                oTOptionTCode.POptionCode.Underlying = UnderlyingCode;
                oTOptionTCode.POptionCode.OptionQuotation = this;
                oTOptionTCode.POptionCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate / 100);
                oTOptionTCode.POptionCode.Tcode = oTOptionTCode;
                return oTOptionTCode.POptionCode;
            }
        }
        /// <summary>
        /// 选出每个行权月里的平值合约
        /// </summary>
        public void InitAtmCode()
        {
            // The ATM choice uses the last traded price, while the dividend calculation uses the
            // bid/ask mid.
            double underlyingPrice = Convert.ToDouble(UnderlyingCode.LastPrice);
            // Rows are ranked by distance from strike to price. With a last price of 3.02 and
            // strikes 2.9, 3.0 and 3.1, the distances are 0.12, 0.02 and 0.08, so 3.0 comes first.
            // OrderBy is stable, so rows tied on distance keep their list order.
            List<OTOptionTCode> codes = OptionTCodes.OrderBy(p => Math.Abs(underlyingPrice - p.ExercisePrice)).ToList();
            OTOptionTCode code = codes.First();
            if (code != null && ATMOptionTCode != null && code != ATMOptionTCode)
            {
                // An existing ATM row is replaced only if the new nearest row's TotalAmount is at
                // least the current one's, so a price move alone does not switch the ATM row.
                if (code.TotalAmount >= ATMOptionTCode.TotalAmount)
                {
                    ATMOptionTCode = code;
                }
            }
            else if (ATMOptionTCode == null)
            {
                if (codes != null && codes.Count() > 0)
                {
                    ATMOptionTCode = codes.First();
                }
            }
            // Every row is relabelled against whichever row ends up as ATM.
            OptionTCodes.ForEach(p => CheckOptionProperty(p, ATMOptionTCode));
        }
        /// <summary>
        /// 取到算出股息率为止
        /// </summary>
        public bool UpdateDividendYieldParallel(int range)
        {
            //选出最新的平值合约
            InitAtmCode();
            //求隐含股息率
            double underlyingPrice = Convert.ToDouble(UnderlyingCode.SellPrice + UnderlyingCode.BuyPrice) / 2;
            // The window is 2*range+1 rows nearest the underlying mid, so range 2 gives up to 5
            // rows, or fewer if the list is shorter.
            List<OTOptionTCode> codes = OptionTCodes.OrderBy(p => Math.Abs(underlyingPrice - p.ExercisePrice)).Take(range*2 + 1).ToList();
            List<OTOptionTCode> correctcodes = new List<OTOptionTCode>();
            foreach (var code in codes)
            {
                // Only rows with positive bid and ask on both legs enter the parity sum, so
                // one-sided quotes are skipped.
                if (code.COptionCode.SellPrice > 0 && code.COptionCode.BuyPrice > 0 && code.POptionCode.SellPrice > 0 && code.POptionCode.BuyPrice > 0)
                {
                    correctcodes.Add(code);
                }
            }
            // With no usable row, a yield of 0 is still applied and the full recalculation runs
            // before false is returned.
            if (correctcodes.Count == 0)
            {
                OptionTCodes.ForEach(p => CheckOptionProperty(p, ATMOptionTCode));
                double dividend1 = 0;
                UpdateAfterChangeDividendYield(dividend1);
                return false;
            }
                
            double callPrices = 0, putPrices = 0, strikePrices = 0;
            foreach (var correctcode in correctcodes)
            {
                callPrices += (double)((double)(correctcode.COptionCode.BuyPrice + correctcode.COptionCode.SellPrice));
                strikePrices += correctcode.ExercisePrice;
                putPrices += (double)((double)(correctcode.POptionCode.BuyPrice + correctcode.POptionCode.SellPrice));
            }
            // Time to maturity and rate are read from the first usable row's call; all rows belong
            // to this one expiry.
            double ttm = correctcodes[0].COptionCode.MaturityTime, riskfreeRate = correctcodes[0].COptionCode.RiskFreeRate;
            // This exit returns false without calling UpdateAfterChangeDividendYield, so leg
            // volatilities keep their previous values.
            if (ttm <= 0 || callPrices == 0.0d || putPrices == 0.0d)
            {
                OptionTCodes.ForEach(p => CheckOptionProperty(p, ATMOptionTCode));
                return false;
            }
            // Put-call parity C − P = S·e^(−qT) − K·e^(−rT) is summed over n rows; halving the
            // bid+ask sums gives Σ(Cmid − Pmid), so q = ln(n·S / (Σ(Cmid − Pmid) + ΣK·e^(−rT))) /
            // T, rounded to 4 places. For one row with S 3.0, K 3.0, mid difference 0.02, r 0.02
            // and T 0.5, the denominator is 2.97015 + 0.02 = 2.99015, ln(1.003294) = 0.003289, and
            // dividing by 0.5 gives 0.0066.
            double dividendYield = Math.Round(Math.Log(correctcodes.Count * underlyingPrice / ((callPrices - putPrices) * 0.5 + strikePrices * Math.Exp(-riskfreeRate * ttm))) / ttm, 4);
            UpdateAfterChangeDividendYield(dividendYield);
            return true;
        }

       
        /// <summary>
        /// 股息率变化后重新计算一系列指标
        /// </summary>
        /// <param name="dividendYield"></param>
        private void UpdateAfterChangeDividendYield(double dividendYield)
        {
            // Sorting first makes failToCalIvCodes come out in the same order as OptionTCodes,
            // which SplitIV's single failIndex walk depends on.
            OptionTCodes.Sort();
            List<OTOptionTCode> failToCalIvCodes = new List<OTOptionTCode>();

            // The first pass sets the yield and runs UpdateFirstIV on both legs of every row
            // before any MidIV is read.
            foreach (var code in OptionTCodes)
            {
                CheckOptionProperty(code, ATMOptionTCode);
                object obj = new object();
                code.COptionCode.ImpliedDividend = dividendYield;
                code.COptionCode.UpdateFirstIV(obj, this);
                code.POptionCode.ImpliedDividend = dividendYield;
                code.POptionCode.UpdateFirstIV(obj, this);
            }

           
            // The second pass repeats the same calls and then uses the resulting MidIV values to
            // choose each row's TheoreticalIV.
            foreach (var code in OptionTCodes)
            {
                //报价
                CheckOptionProperty(code, ATMOptionTCode);
                object obj = new object();
                code.COptionCode.ImpliedDividend = dividendYield;
                code.COptionCode.UpdateFirstIV(obj, this);
                code.POptionCode.ImpliedDividend = dividendYield;
                code.POptionCode.UpdateFirstIV(obj, this);
                //理论隐波
                if (double.IsNaN(code.POptionCode.MidIV) && double.IsNaN(code.COptionCode.MidIV))
                {
                    failToCalIvCodes.Add(code);
                }
                else if (!double.IsNaN(code.POptionCode.MidIV) && double.IsNaN(code.COptionCode.MidIV))
                {
                    code.POptionCode.TheoreticalIV = code.COptionCode.TheoreticalIV = code.POptionCode.MidIV;
                }
                else if (double.IsNaN(code.POptionCode.MidIV) && !double.IsNaN(code.COptionCode.MidIV))
                {
                    code.POptionCode.TheoreticalIV = code.COptionCode.TheoreticalIV = code.COptionCode.MidIV;
                }
                else
                {
                    code.POptionCode.TheoreticalIV = code.COptionCode.TheoreticalIV = (code.POptionCode.MidIV + code.COptionCode.MidIV) / 2;
                }

            }
            // Gaps are filled before UpdateALL so the refreshed legs see the interpolated values.
            SplitIV(failToCalIvCodes);
            UpdateALL();
        }

        #region 截断插值处理
        /// <summary>
        /// 截断插值法处理边界插值
        /// </summary>
        /// <param name="failToCalIvCodes"></param>
        private void SplitIV(List<OTOptionTCode> failToCalIvCodes)
        {
            if (OptionTCodes == null || OptionTCodes.Count() < 1) return;
            if (failToCalIvCodes == null || failToCalIvCodes.Count() < 1) return;
            OptionTCodes.Sort(); //根据行权价生序排列
            int failIndex = 0;
            List<OTOptionTCode> broadCodes = new List<OTOptionTCode>();
            List<OTOptionTCode> correctCodes = new List<OTOptionTCode>();
            // correctCodes holds the rows not in the failure list. If every row failed there is
            // nothing to interpolate from, and the failed rows keep their previous TheoreticalIV.
            correctCodes = SetRemove(correctCodes, OptionTCodes, failToCalIvCodes);
            if (correctCodes.Count == 0) return;
            int i = 0;
            // i walks the sorted rows while failIndex walks the failures in the same order, so
            // each failed row is handled when OptionTCodes[i] reaches it.
            while (i < OptionTCodes.Count())
            {
                double sEt = OptionTCodes[i].ExercisePrice;
                if (failIndex > failToCalIvCodes.Count() - 1) break;
                if (OptionTCodes[i] == failToCalIvCodes[failIndex])
                {
                    //获取序列Set中失败隐波的下标序列
                    int indexHead = OptionTCodes.FindIndex(code => (code.ExercisePrice > OptionTCodes[i].ExercisePrice) && (!double.IsNaN(code.COptionCode.MidIV)) && (!double.IsNaN(code.POptionCode.MidIV)));
                    int indexTail = OptionTCodes.FindLastIndex(code => (code.ExercisePrice < OptionTCodes[i].ExercisePrice) && (!double.IsNaN(code.COptionCode.MidIV)) && (!double.IsNaN(code.POptionCode.MidIV)));
                    if (indexHead != -1 && indexTail != -1)
                    {
                        // With valid neighbours on both sides, the value is interpolated linearly
                        // between them by strike.
                        failToCalIvCodes[failIndex].COptionCode.TheoreticalIV = failToCalIvCodes[failIndex].POptionCode.TheoreticalIV = Interpolation(OptionTCodes[indexHead].COptionCode.TheoreticalIV, OptionTCodes[indexTail].COptionCode.TheoreticalIV, OptionTCodes[indexHead].COptionCode.StrikePrice, OptionTCodes[indexTail].COptionCode.StrikePrice, failToCalIvCodes[failIndex].COptionCode.StrikePrice);
                    }
                    else if (indexHead == -1 && indexTail != -1)
                    {
                        // Outside the range of valid strikes, the nearest valid neighbour's value
                        // is copied flat.
                        failToCalIvCodes[failIndex].COptionCode.TheoreticalIV = failToCalIvCodes[failIndex].POptionCode.TheoreticalIV = OptionTCodes[indexTail].COptionCode.TheoreticalIV;
                    }
                    else if (indexHead != -1 && indexTail == -1)
                    {
                        failToCalIvCodes[failIndex].COptionCode.TheoreticalIV = failToCalIvCodes[failIndex].POptionCode.TheoreticalIV = OptionTCodes[indexHead].COptionCode.TheoreticalIV;
                    }
                    // failIndex advances only when at least one neighbour was found.
                    if (indexHead != -1 || indexTail != -1)
                    {
                        failIndex++;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Clears clist, fills it with the members of dlist not found in elist by Contains, sorts
        /// it and returns it. Any null argument returns null.
        /// </summary>
        private List<OTOptionTCode> SetRemove(List<OTOptionTCode> clist, List<OTOptionTCode> dlist, List<OTOptionTCode> elist)
        {
            if ((clist == null) || (dlist == null) || (elist == null)) return null;
            clist.Clear();
            foreach (var d in dlist)
            {
                if(!elist.Contains(d))
                    clist.Add(d);
            }
            clist.Sort();
            return clist;
        }

        /// <summary>
        /// 线性插值法计算隐波
        /// </summary>
        /// <param name="IV1">A点隐波值</param>
        /// <param name="IV2">B点隐波值</param>
        /// <param name="strikePrice1">A点行权价</param>
        /// <param name="strikePrice2">B点行权价</param>
        /// <param name="curStrike">待求点位的行权价</param>
        /// <returns></returns>
        private double Interpolation(double IV1, double IV2, double strikePrice1, double strikePrice2, double curStrike)
        {
            // Evaluates the straight line through (strike2, IV2) and (strike1, IV1) at curStrike.
            // With 0.20 at 3.0, 0.30 at 2.8 and curStrike 2.9, the result is 0.30 +
            // (−0.10)(0.1)/(0.2) = 0.25. SplitIV only passes strikes strictly above and below
            // curStrike, so the divisor is never zero.
            return IV2 + (IV1 - IV2) * (curStrike - strikePrice2) / (strikePrice1 - strikePrice2);
        }
        #endregion
        /// <summary>
        /// Refreshes both legs of every row once TheoreticalIV is final.
        /// </summary>
        private void UpdateALL()
        {
            foreach (var OTOptionTCode in OptionTCodes)
            {
                OTOptionTCode.COptionCode.UpdateALL();
                OTOptionTCode.POptionCode.UpdateALL();
            }
        }

        /// <summary>
        /// Writes the ATM row's call TheoreticalIV to the underlying's ATMVol as a percentage with
        /// two decimals, or "-" when it is NaN; 0.23456 becomes "23.46".
        /// </summary>
        public void UpdateUnderlyAtmVol()
        {
            foreach (var OTOptionTCode in OptionTCodes)
            {
                if (OTOptionTCode == ATMOptionTCode)
                {
                    // For this market-code pairing, ATMVol is written only when LastedExpireDate
                    // equals ExpireDate, so only that expiry updates it. For other pairings it is
                    // written whenever the call's OptionProperty is 1.
                    if (UnderlyingCode.MarketCode == "中金所" && OTOptionTCode.POptionCode.MarketCode == "上交所")
                    {
                        if (LastedExpireDate == ExpireDate)
                        {
                            double vol = OTOptionTCode.COptionCode.TheoreticalIV * 100;
                            if (double.IsNaN(vol))
                            {
                                UnderlyingCode.ATMVol = "-";
                                continue;
                            }
                            vol = Math.Round(vol, 2);
                            UnderlyingCode.ATMVol = vol.ToString();
                            continue;
                        }
                    }
                    else if (1 == OTOptionTCode.COptionCode.OptionProperty && UnderlyingCode != null)
                    {
                        double vol = OTOptionTCode.COptionCode.TheoreticalIV * 100;
                        if (double.IsNaN(vol))
                        {
                            UnderlyingCode.ATMVol = "-";
                            continue;
                        }
                        vol = Math.Round(vol, 2);
                        UnderlyingCode.ATMVol = vol.ToString();
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Labels the legs of TCode relative to the ATM row and does nothing when either argument
        /// is null.
        /// </summary>
        private void CheckOptionProperty(OTOptionTCode TCode, OTOptionTCode atmTCode)
        {
            if (atmTCode != null && TCode != null)
            {
                if (TCode == atmTCode)
                {
                    // The ATM row gets 1 on both legs, then ATMVol is updated with the same rules
                    // as UpdateUnderlyAtmVol.
                    TCode.COptionCode.OptionProperty = 1;
                    TCode.POptionCode.OptionProperty = 1;
                    if (UnderlyingCode.MarketCode == "中金所" && TCode.POptionCode.MarketCode == "上交所")
                    {
                        if (LastedExpireDate == ExpireDate)
                        {
                            double atmvol = TCode.COptionCode.TheoreticalIV * 100;
                            if (double.IsNaN(atmvol))
                            {
                                UnderlyingCode.ATMVol = "-";
                                return;
                            }
                            atmvol = Math.Round(atmvol, 2);
                            UnderlyingCode.ATMVol = atmvol.ToString();
                            return;
                        }
                    }
                    else if (1 == TCode.COptionCode.OptionProperty && UnderlyingCode != null)
                    {
                        double atmvol = TCode.COptionCode.TheoreticalIV * 100;
                        if (double.IsNaN(atmvol))
                        {
                            UnderlyingCode.ATMVol = "-";
                            return;
                        }
                        atmvol = Math.Round(atmvol, 2);
                        UnderlyingCode.ATMVol = atmvol.ToString();
                        return;
                    }
                }
                else if (TCode.ExercisePrice < atmTCode.ExercisePrice)
                {
                    TCode.COptionCode.OptionProperty = 2;
                    TCode.POptionCode.OptionProperty = 0;
                    return;
                }
                else if (TCode.ExercisePrice > atmTCode.ExercisePrice)
                {
                    TCode.COptionCode.OptionProperty = 0;
                    TCode.POptionCode.OptionProperty = 2;
                    return;
                }
            }
        }
    }
}
