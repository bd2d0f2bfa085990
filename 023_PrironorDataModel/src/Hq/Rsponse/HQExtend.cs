/*
 * Option risk records, snapshot classification helpers and a parser for combination instrument
 * codes. OptRiskInfo holds one strike's contract terms and its call and put figures; SetCall and
 * SetPut fill each side's instrument id and key from the first snapshot that reaches them.
 * HQExtend reads a snapshot's ProductType, OptionsType and ExchangeType to choose a quote group,
 * an option side and swap support. CodeParseHelper turns a code string into a CombCodeComposition
 * naming its legs and stores the result in a static concurrent dictionary shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// One row per strike: the leading fields hold the shared contract terms, and the Call and Put
    /// groups hold each side's greeks, values, leverage, premium and last price. Fields are filled
    /// piecemeal, so any of them may still hold its default (null or 0) until set.
    /// </summary>
    public class OptRiskInfo
    {
        public string ExchangeID;

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode;

        /// <summary>
        /// 期货合约月份 
        /// </summary>      
        public string CurrMonth;

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExePrice;

        // 开始行权日
        public int ExeBeginDate;

        // 到期日
        public int ExeEndDate;

        /// <summary>
        /// 产品类型
        /// </summary>
        public Common.ProductType PdType;

        /// <summary>
        /// 到期日剩余天数
        /// </summary>
        public int RemainingDays;

        /// <summary>
        /// 到期年化 
        /// </summary>
        public double ExpirationTime;

        /// <summary>
        /// 回调后标的价格
        /// </summary>
        public double TargetPrice;

        public double CalcTargetPrice;

        /// <summary>
        /// Digits starts at 0 and only SetCall changes it; FmtDigits is the matching standard
        /// numeric format string, e.g. Digits 3 gives "F3", so value.ToString(FmtDigits) prints
        /// three decimals.
        /// </summary>
        public int Digits;
        public string FmtDigits;

        #region 看涨期权信息
        /// <summary>
        /// 合约代码 call            
        /// </summary>
        public string CallKey;
        public string CallInstrumentID;

        /// <summary>
        /// IV call
        /// </summary>
        public double CallIV
        {
            get;
            set;
        }

        /// <summary>
        /// Delta call
        /// </summary>
        public double CallDelta
        {
            get;
            set;
        }

        /// <summary>
        /// Gamma call
        /// </summary>
        public double CallGamma
        {
            get;
            set;
        }

        /// <summary>
        /// Vega call
        /// </summary>
        public double CallVega
        {
            get;
            set;
        }

        /// <summary>
        /// Theta call
        /// </summary>
        public double CallTheta
        {
            get;
            set;
        }

        /// <summary>
        /// Rho call
        /// </summary>
        public double CallRho
        {
            get;
            set;
        }

        /// <summary>
        /// Vanna call
        /// </summary>
        public double CallVanna
        {
            get;
            set;
        }

        /// <summary>
        /// Vomma call
        /// </summary>
        public double CallVomma
        {
            get;
            set;
        }

        /// <summary>
        /// Psi call
        /// </summary>
        public double CallPsi
        {
            get;
            set;
        }

        /// <summary>
        /// 时间价值 call
        /// </summary>
        public double CallValueTime
        {
            get;
            set;
        }

        /// <summary>
        /// 内在价值 call
        /// </summary>
        public double CallValueIntrinsic
        {
            get;
            set;
        }

        /// <summary>
        /// 实际杠杆 call
        /// </summary>
        public double CallRealLever
        {
            get;
            set;
        }

        /// <summary>
        /// 名义杠杆 call
        /// </summary>
        public double CallLever
        {
            get;
            set;
        }

        /// <summary>
        /// 溢价率 call
        /// </summary>
        public double CallPremiumPercent
        {
            get;
            set;
        }
        public double CallLastPx;
        #endregion  

        #region 看跌期权信息 put

        /// <summary>
        /// 合约代码 put            
        /// </summary>
        public string PutInstrumentID
        {
            get;
            set;
        }
        public string PutKey;

        /// <summary>
        /// IV put
        /// </summary>
        public double PutIV
        {
            get;
            set;
        }

        /// <summary>
        /// Delta put
        /// </summary>
        public double PutDelta
        {
            get;
            set;
        }

        /// <summary>
        /// Gamma put
        /// </summary>
        public double PutGamma
        {
            get;
            set;
        }

        /// <summary>
        /// Vega put
        /// </summary>
        public double PutVega
        {
            get;
            set;
        }

        /// <summary>
        /// Theta put
        /// </summary>
        public double PutTheta
        {
            get;
            set;
        }

        /// <summary>
        /// Rho put
        /// </summary>
        public double PutRho
        {
            get;
            set;
        }

        /// <summary>
        /// Vanna put
        /// </summary>
        public double PutVanna
        {
            get;
            set;
        }

        /// <summary>
        /// Vomma put
        /// </summary>
        public double PutVomma
        {
            get;
            set;
        }

        /// <summary>
        /// Psi put
        /// </summary>
        public double PutPsi
        {
            get;
            set;
        }

        /// <summary>
        /// 时间价值 put
        /// </summary>
        public double PutValueTime
        {
            get;
            set;
        }

        /// <summary>
        /// 内在价值 put
        /// </summary>
        public double PutValueIntrinsic
        {
            get;
            set;
        }

        /// <summary>
        /// 实际杠杆 put
        /// </summary>
        public double PutRealLever
        {
            get;
            set;
        }

        /// <summary>
        /// 名义杠杆 put
        /// </summary>
        public double PutLever
        {
            get;
            set;
        }

        /// <summary>
        /// 溢价率 put
        /// </summary>
        public double PutPremiumPercent
        {
            get;
            set;
        }
        public double PutLastPx;

        #endregion
        /// <summary>
        /// Refreshes the digit count whenever the snapshot reports a different one, then claims the
        /// call side. A first snapshot with Digits 0 matches the initial 0, so FmtDigits stays null
        /// until a non-zero count arrives.
        /// </summary>
        public void SetCall(RspQryHQSnapshot info)
        {
            if (this.Digits != info.Digits)
            {
                this.Digits = info.Digits;
                this.FmtDigits = string.Format("F{0}", info.Digits);
            }
            // The call side is set once, and a later snapshot never replaces a non-blank
            // CallInstrumentID. CallKey concatenates exchange type and code with no separator,
            // e.g. "F1" and "AB" give "F1AB".
            if (string.IsNullOrWhiteSpace(this.CallInstrumentID))
            {
                this.CallInstrumentID = info.Code;
                this.CallKey =(info.ExchangeType+info.Code);
            }
        }
        /// <summary>
        /// Same first-wins rule as SetCall for the put side, but Digits and FmtDigits are left
        /// untouched.
        /// </summary>
        public void SetPut(RspQryHQSnapshot info)
        {
            if (string.IsNullOrWhiteSpace(this.PutInstrumentID))
            {
                this.PutInstrumentID = info.Code;
                this.PutKey =(info.ExchangeType+info.Code);
            }
        }
    }

    public static class HQExtend
    {
        /// <summary>
        /// ProductType '3' puts the snapshot in the shared ConstDefine.CombCode group; every other
        /// snapshot is grouped by its own ExchangeType.
        /// </summary>
        public static string GetHQGroup(this RspQryHQSnapshot code)
        {
            if (code.ProductType == '3')
            {
                return ConstDefine.CombCode;
            }
            else
            {
                return code.ExchangeType;
            }
        }

        /// <summary>
        /// The option side has two encodings: product type '2' compares OptionsType with CALL '1'
        /// and PUT '2', while product type '7' compares it with CallOptions 'C' and PutOptions 'P'.
        /// Any other product type, or a side code in the wrong encoding (e.g. '2' with 'C'),
        /// returns OptionType.None.
        /// </summary>
        public static OptionType GetOptionType(this RspQryHQSnapshot code)
        {
            if (code.ProductType == '2')
            {
                if (code.OptionsType == ConstDefine.CALL)
                {
                    return OptionType.Call;
                }
                else if (code.OptionsType == ConstDefine.PUT)
                {
                    return OptionType.Put;
                }
            }
            else if (code.ProductType == '7')//期权组合单
            {
                if (code.OptionsType == ConstDefine.CallOptions)
                {
                    return OptionType.Call;
                }
                else if (code.OptionsType == ConstDefine.PutOptions)
                {
                    return OptionType.Put;
                }
            }

            return OptionType.None;
        }

        /// <summary>
        /// True only when the exchange is DCE "F2" or CZCE "F1" and ProductType is '3', the same
        /// product type GetHQGroup sends to CombCode. string Equals makes the exchange match exact
        /// and case-sensitive.
        /// </summary>
        public static bool IsSupportSwap(this RspQryHQSnapshot code)
        {
            if (ConstDefine.DCE.Equals(code.ExchangeType) || ConstDefine.CZCE.Equals(code.ExchangeType))
            {
                if (code.ProductType == '3')
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Parse result: First and Second are a combination's two leg codes, and the Standby variants
    /// are set only for four-part codes. For a plain code only First is set and IsCombCode is
    /// false.
    /// </summary>
    public class CombCodeComposition
    {
        //是否是组合行情代码
        public bool IsCombCode
        {
            get;
            set;
        }

        //第一个代码
        public string First
        {
            get;
            set;
        }

        //第一个代码备用
        public string FirstStandby
        {
            get;
            set;
        }

        //第二个代码
        public string Second
        {
            get;
            set;
        }

        //第二个代码备用
        public string SecondStandby
        {
            get;
            set;
        }
    }

    public class CodeParseHelper
    {
        /// <summary>
        /// Static, so every thread and every call share it, and nothing in this class removes
        /// entries; returned instances are the cached ones, so changing a field changes what later
        /// calls for that code receive.
        /// </summary>
        static ConcurrentDictionary<string, CombCodeComposition> codeParseCache = new ConcurrentDictionary<string, CombCodeComposition>();

        /// <summary>
        /// code must not be null, since the cache lookup throws ArgumentNullException for a null
        /// key.
        /// </summary>
        public static CombCodeComposition Parse(string code)
        {
            CombCodeComposition result;

            // A hit returns the stored instance. Entries are keyed by the code after the space
            // trimming below, e.g. "X A/B" is stored as "A/B".
            if (codeParseCache.TryGetValue(code, out result))
            {
                return result;
            }

            result = new CombCodeComposition();
            result.IsCombCode = false;
            // Only the text after the last space is parsed, so "X Y/Z" becomes "Y/Z". A leading
            // space gives pos 0, which fails pos > 0, so the string is then kept whole.
            int pos = code.LastIndexOf(' ');
            if (pos > 0)
            {
                code = code.Substring(pos + 1);
            }

            string leftCode;
            string rightCode;
            char[] separ = new char[] { '/' };

            // An '&' after the first character marks a two-leg combination; one at index 0 gives
            // index 0 and falls through to the slash branch instead.
            int index = code.IndexOf('&');
            if (index > 0)//跨期组合
            {
                result.IsCombCode = true;
                leftCode = code.Substring(0, index);
                rightCode = code.Substring(index + 1);

                string[] left = leftCode.Split(separ);
                string[] right = rightCode.Split(separ);
                // When each side has exactly one '/', each leg is completed from the other:
                // "X/A&Y/B" gives First "X/A/B" and Second "X/Y/B". Otherwise both halves are kept
                // exactly as split at '&'.
                if (left.Count() == 2 && right.Count() == 2)
                {
                    leftCode = String.Format("{0}/{1}", leftCode, right[1]);
                    rightCode = String.Format("{0}/{1}", left[0], rightCode);
                }

                result.First = leftCode;
                result.Second = rightCode;

                // If another thread stored this key first, TryAdd keeps that entry and this call
                // still returns its own instance with the same content.
                CodeParseHelper.codeParseCache.TryAdd(code, result);
            }
            else
            {
                string[] codes = code.Split(separ);
                // Without '&', exactly four slash-separated parts make a combination: "P/Q/R/T"
                // gives First "P/Q/R" and Second "P/Q/T", which share the first two parts. Any
                // other count, including a code with no slash, is treated as one plain code.
                if (codes.Count() == 4)
                {
                    // TrimEnd removes every trailing 'S' and 'W' from the second part for the
                    // Standby codes: "P/QSW/R/T" gives FirstStandby "P/Q/R" and SecondStandby
                    // "P/Q/T". A part without such a suffix makes each Standby equal its main
                    // code.
                    char[] filters = new char[] { 'S', 'W' };
                    result.IsCombCode = true;
                    result.First = String.Format("{0}/{1}/{2}", codes[0], codes[1], codes[2]);
                    result.FirstStandby = //移仓跨市换品种后的code有可能和正常的重复或被判为无效code
                                          String.Format("{0}/{1}/{2}", codes[0], codes[1].TrimEnd(filters), codes[2]);
                    result.Second = String.Format("{0}/{1}/{2}", codes[0], codes[1], codes[3]);
                    result.SecondStandby = //移仓跨市换品种后的code有可能和正常的重复或被判为无效code
                                           String.Format("{0}/{1}/{2}", codes[0], codes[1].TrimEnd(filters), codes[3]);
                    CodeParseHelper.codeParseCache.TryAdd(code, result);
                }
                else
                {
                    result.IsCombCode = false;
                    result.First = code;
                    CodeParseHelper.codeParseCache.TryAdd(code, result);
                }
            }

            return result;
        }
    }
}
