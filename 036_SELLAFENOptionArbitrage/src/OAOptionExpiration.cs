/*
 * Groups the option contracts of one underlying and expiry month into rows keyed by strike price
 * and multiplier, with a call and a put per row. AddOptionCode and AddStockOptionCode add
 * contracts from two different source records and link each one back to this expiry and its
 * underlying. InitAtmCode picks the at-the-money row from the underlying's last price, then
 * CheckOption marks every row's call and put as at, in or out of the money relative to that row.
 * ATMOptionTCode persists between calls, so each new choice is weighed against the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using IUV.Common.Models.Quote.Market;
using IUV.Common.Models.Quotation;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 期权到期月份
    /// </summary>
    public class OAOptionExpiration : HSUCF.WPF.Core.ViewModelBase, IComparable<OAOptionExpiration>
    {
        /// <summary>
        /// 到期月份
        /// </summary>
        public string Month
        {
            get
            {
                return GetValue(() => Month);
            }
            set
            {
                SetValue(() => Month, value);
            }
        }
        /// <summary>
        /// 标的物
        /// </summary>
        public OASubjectCode UnderlyingCode
        {
            get
            {
                return GetValue(() => UnderlyingCode);
            }
            set
            {
                SetValue(() => UnderlyingCode, value);
            }
        }

        /// <summary>
        /// 期权行权价集合
        /// </summary>
        public List<OAOptionTCode> OptionTCodes { get; set; }
        /// <summary>
        /// 平价期权
        /// </summary>
        public OAOptionTCode ATMOptionTCode { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public int ExpireDate { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public int ExpireDay { get; set; }

        public bool IsCheckDisplay { get; set; }
        #region IComparable 成员
        /// <summary>
        /// A null other sorts before any instance; otherwise expiries order by their Month strings,
        /// using string comparison rather than numeric comparison.
        /// </summary>
        public int CompareTo(OAOptionExpiration other)
        {
            if (other == null)
            {
                return 1;
            }
            return this.Month.CompareTo(other.Month);
            
        }
        #endregion

        /// <summary>
        ///     根据合约资料增加新OptionCode,若行权价满足有则不新增
        /// </summary>
        /// <param name="contractCode"></param>
        /// <returns></returns>
        public OAOptionCode AddOptionCode(ContractCodeQueryResponse contractCode, string strMarketCode,string marketType)
        {
            // A null contract adds nothing and returns null, leaving OptionTCodes untouched.
            if (contractCode == null)
            {
                return null;
            }

            if (this.OptionTCodes == null)
            {
                this.OptionTCodes = new List<OAOptionTCode>();
            }

            // A row is shared only when both strike and multiplier match, so the same strike with
            // two multipliers gives two separate rows.
            OAOptionTCode innerOpTCode = this.OptionTCodes.FirstOrDefault(p => p.ExercisePrice == contractCode.StrikePrice&&p.Multiplier==contractCode.Multiplier);
            if (innerOpTCode == null)
            {
                innerOpTCode = new OAOptionTCode();
                innerOpTCode.ExercisePrice = contractCode.StrikePrice;
                innerOpTCode.Multiplier = contractCode.Multiplier;
                this.OptionTCodes.Add(innerOpTCode);
                // Re-sorting after each insert keeps OptionTCodes ordered by OAOptionTCode's
                // default comparison as rows arrive in any order.
                OptionTCodes.Sort();
            }
            OAOptionCode tempCode = null;
            // Any OptionsType other than C is filed as the put, so the call and put of a row are
            // filled by two separate calls.
            if (contractCode.OptionsType == OptionType.C)
            {
                tempCode = innerOpTCode.COptionCode;
                tempCode.Underlying = this.UnderlyingCode;
                tempCode.OptionQuotation = this;
                // ExpireDate must be a numeric string, or int.Parse throws; integer division by
                // 100 drops its last two digits, e.g. 123456 gives 1234.
                tempCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                tempCode.Tcode = innerOpTCode;

            }
            else
            {
                tempCode = innerOpTCode.POptionCode;
                tempCode.Underlying = this.UnderlyingCode;
                tempCode.OptionQuotation = this;
                tempCode.ContractCode2OptionCode(contractCode, strMarketCode, marketType, int.Parse(contractCode.ExpireDate) / 100);
                tempCode.Tcode = innerOpTCode;

            }
            return tempCode;
        }
        /// <summary>
        ///     根据合约资料增加新OptionCode(场外)
        /// </summary>
        /// <param name="contractCode"></param>
        /// <returns></returns>
        public OAOptionCode AddStockOptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType)
        {
            // Same flow as AddOptionCode, but the source is an OptionCodeItem: AmountPerHand plays
            // the role of the multiplier and EndDate is already an integer.
            if (contractCode == null)
            {
                return null;
            }
            if (this.OptionTCodes == null)
            {
                this.OptionTCodes = new List<OAOptionTCode>();
            }
            OAOptionTCode innerOpTCode = this.OptionTCodes.FirstOrDefault(p => p.ExercisePrice == contractCode.ExercisePrice && p.Multiplier == contractCode.AmountPerHand);
            if (innerOpTCode == null)
            {
                innerOpTCode = new OAOptionTCode();
                innerOpTCode.ExercisePrice = contractCode.ExercisePrice;
                innerOpTCode.Multiplier = contractCode.AmountPerHand;
                this.OptionTCodes.Add(innerOpTCode);
                OptionTCodes.Sort();
            }
            OAOptionCode tempCode = null;
            if (contractCode.OptionType == OptionType.C)
            {
                tempCode = innerOpTCode.COptionCode;
                tempCode.Underlying = this.UnderlyingCode;
                tempCode.OptionQuotation = this;
                // EndDate / 100 drops the last two digits before the value is passed on, matching
                // the ExpireDate handling in AddOptionCode.
                tempCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate / 100);
                tempCode.Tcode = innerOpTCode;
            }
            else
            {
                tempCode = innerOpTCode.POptionCode;
                tempCode.Underlying = this.UnderlyingCode;
                tempCode.OptionQuotation = this;
                tempCode.OptionCodeItem2OptionCode(contractCode, strMarketCode, marketType, contractCode.EndDate / 100);
                tempCode.Tcode = innerOpTCode;
            }
            return tempCode;
        }

        /// <summary>
        /// 
        ///     初始化平价合约
        ///     规格：根据标的价格确定平价期权
        /// </summary>
        /// <returns></returns>
        public void InitAtmCode()
        {
            //注：此处不应作为卖方价计算平价合约，
            //标的物
            double underlyingPrice = Convert.ToDouble(this.UnderlyingCode.LastPrice);

            // Rows are ranked by distance from the last price: with a last price of 3.07 and
            // strikes 3.0 and 3.1, 3.1 (distance 0.03) ranks before 3.0 (0.07); equal distances
            // keep list order because the LINQ sort is stable.
            var sortStrikeCodes =//期权行权价集合
                (from q in this.OptionTCodes
                 orderby Math.Abs(underlyingPrice - q.ExercisePrice)
                 select q).ToList();

            OAOptionTCode tempCode = sortStrikeCodes.FirstOrDefault();
            // When a different row is now nearest, it replaces the current at-the-money row only
            // if its TotalAmount is at least as large, which damps switching when the price sits
            // between two strikes.
            if (tempCode != null && ATMOptionTCode != null&&tempCode!=ATMOptionTCode)
            {
                //与当前值不同，判断总成交量，再确定是否赋值，即，若成交量一致，取上一个平值期权价。
                if (tempCode.TotalAmount >= ATMOptionTCode.TotalAmount)
                {
                    ATMOptionTCode = tempCode;
                }

            }
            else if (ATMOptionTCode == null && sortStrikeCodes != null && sortStrikeCodes.Count() > 0)
            {
                ATMOptionTCode = sortStrikeCodes.First();
            }

            // The loop runs even when ATMOptionTCode is null, but CheckOption then changes
            // nothing.
            foreach (OAOptionTCode item in this.OptionTCodes)
            {
                CheckOption(item, ATMOptionTCode);
            }
        }
        /// <summary>
        /// Refreshes the at-the-money row through InitAtmCode, then reclassifies every row against
        /// it; it always returns true.
        /// </summary>
        public bool UpdateDividendYieldParallel(int range)
        {
            this.InitAtmCode();
            
            // The bid/ask midpoint, e.g. bid 2.98 and ask 3.02 give 3.00.
            double underlyingPrice = Convert.ToDouble(UnderlyingCode.SellPrice + UnderlyingCode.BuyPrice) / 2d;
            System.Collections.Generic.List<OAOptionTCode> ll = this.OptionTCodes.OrderBy(q => Math.Abs(underlyingPrice - q.ExercisePrice)).Take(2 * range + 1).ToList();

            this.OptionTCodes.ForEach((o) =>
            {
                CheckOption(o, this.ATMOptionTCode);

            });
         

            return true;
        }
        /// <summary>
        /// 初始化期权状态（见：C,P置灰的情况）
        /// </summary>
        /// <param name="oPoption"></param>
        /// <param name="ATMOPoption"></param>
        private void CheckOption(OAOptionTCode oPoption, OAOptionTCode ATMOPoption)
        {
            if (ATMOPoption != null && oPoption != null)
            {
                if (oPoption == ATMOPoption)
                {
                    oPoption.COptionCode.OptionProperty = (int)OptionProperty.ATM;
                    oPoption.POptionCode.OptionProperty = (int)OptionProperty.ATM;
                }
                else if (oPoption.ExercisePrice < ATMOPoption.ExercisePrice)//虚值PUT实值CALL
                {
                    oPoption.COptionCode.OptionProperty = (int)OptionProperty.InTheMoney;
                    oPoption.POptionCode.OptionProperty = (int)OptionProperty.OutOfTheMoney;


                }
                else if (oPoption.ExercisePrice > ATMOPoption.ExercisePrice)//实值PUT虚值CALL
                {
                    oPoption.COptionCode.OptionProperty = (int)OptionProperty.OutOfTheMoney;
                    oPoption.POptionCode.OptionProperty = (int)OptionProperty.InTheMoney;

                }
            }
        }

    }
}
