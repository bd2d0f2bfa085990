/*
 * Computes the annualized historical volatility of a contract from daily K-line closes fetched
 * through IuvContext.QuoteAdapter, and exposes thin static forwards to the CalcBsModel.Dll pricing
 * and Greek functions. The synchronous GetHistoricalVolatility first checks a static per-code
 * cache. On a miss it issues a daily K-line request and blocks for up to five seconds on a shared
 * AutoResetEvent, which the request callback signals after storing the result. The asynchronous
 * overload issues the same request but hands the value to a caller callback without caching it.
 * Both overloads compute the figure through GetHisVolatilityByDay and fall back to 0.2 when too
 * few bars arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using StringLookup;
using Prironor.Log;

using IUV.Core;
using Prironor.Common.Extend;
using IUV.Common.Models;

namespace Prironor.Common.Utilities
{
    public class OptionUtility
    {
        /// <summary>
        /// Per-code cache of computed volatility, keyed by the code as passed rather than
        /// upper-cased. It also holds the 0.2 fallback when a request returned 30 bars or fewer, so
        /// that code is not requested again.
        /// </summary>
        private static Dictionary<string, double> _hisVolatilityDic = new Dictionary<string, double>();
        /// <summary>
        /// Signalled by the sync request callback; it starts unsignalled and is reset before each
        /// request so a leftover signal cannot release the wait early.
        /// </summary>
        private static AutoResetEvent waitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Annualized value returned whenever no computed figure is available: blank code, no
        /// server info, offline session, short history, timeout or exception.
        /// </summary>
        private static readonly double defaultHistoricalVolatility = 0.2;

        #region 1.3	定价C++动态库函数引用
        /// <summary>
        /// The entry points of CalcBsModel.dll, served by its managed stand-in; all take and
        /// return doubles.
        /// </summary>
        public static double SetDecimalAccuracy(double dDecimalAccuracy) => CalcBsModel.Dll.SetDecimalAccuracy(dDecimalAccuracy);
        /// <summary>
        /// Each wrapper passes its arguments through unchanged and in the same order, and returns
        /// the library's double; the inverse-volatility pair takes an observed option price plus a
        /// top and floor value in place of a volatility.
        /// </summary>
        public static double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcDeltaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcDeltaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcGamMaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcGamMaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcThetaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcThetaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcVegaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcVegaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcRhoCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.CalcRhoPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.OptionPriceCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend) => CalcBsModel.Dll.OptionPricePut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        public static double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend) => CalcBsModel.Dll.InverseVolCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        public static double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend) => CalcBsModel.Dll.InverseVolPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        #endregion

        /// <summary>
        /// 获取历史波动率(同步)
        /// </summary>
        /// <param name="code">期权合约代码</param>
        /// <returns>历史波动率(年化)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetHistoricalVolatility(string code, string exchange, int Count = 30)
        {
            // Starts from the fallback; the callback below overwrites this captured local, so the
            // value returned after the wait is whatever the callback has written by then.
            double hisVol = defaultHistoricalVolatility;
            if (string.IsNullOrWhiteSpace(code))
            {
                return hisVol;
            }
            try
            {
                // Cache miss, so bars must be fetched; a hit is served from the else branch
                // without contacting the server.
                if (!_hisVolatilityDic.ContainsKey(code))
                {
                    var info = IuvContext.QuoteAdapter.GetServerInfo(null);
                    if (info == null)
                    {
                        return hisVol;
                    }
                    // An offline session returns the fallback without caching it, so a later call
                    // retries the request.
                    if (info.Status == SessionStatus.OnLine)
                    {
                        waitHandle.Reset();
                        // Asks for Count + 1 unadjusted daily bars; with the default 30 that is 31
                        // closes, which give 30 log returns.
                        IuvContext.QuoteAdapter.GetKLineByOffset(code.ToUpper(), exchange.SelfTypeToH5(), KLinePeriod.Day, 0, 0, Count + 1, SearchDirection.Down, RightRecoveryMode.None, (s1, s2, klineList) =>
                        {
                            // Needs at least 31 bars, matching the default request size; with
                            // fewer, the fallback is cached instead.
                            if (klineList.Count > 30)
                            {
                                hisVol = Math.Round(GetHisVolatilityByDay(klineList), 4);
                            }
                            _hisVolatilityDic[code] = hisVol;
                            waitHandle.Set();
                        });
                        // Blocks at most 5000 ms; on timeout the fallback is returned, though a
                        // late callback still fills the cache for the next call.
                        waitHandle.WaitOne(5000);
                    }
                    return hisVol;
                }
                else
                {
                    double his = 0.0;
                    if (_hisVolatilityDic.TryGetValue(code, out his))
                    {
                        return his;
                    }
                    return hisVol;
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; execution falls through to return the fallback.
                NLogger.LogSysError(ex, StringTable.sXfyPdI0cJ(472));
            }
            return hisVol;
        }

        /// <summary>
        /// 获取历史波动率(异步)
        /// </summary>
        /// <param name="code">期权合约代码</param>
        /// <param name="hisVolatilityCallBack">返回历史波动率(年化)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetHistoricalVolatility(string code, string exchange, Action<double> hisVolatilityCallBack, int count = 30)
        {
            double hisVol = defaultHistoricalVolatility;
            // Unlike the sync overload, this neither reads nor fills the cache and does not wait;
            // the request starts and true is returned at once, before the callback runs.
            IuvContext.QuoteAdapter.GetKLineByOffset(code.ToUpper(), exchange.SelfTypeToH5(), KLinePeriod.Day, 0, 0, count + 1, SearchDirection.Down, RightRecoveryMode.None, (s1, s2, klineList) =>
            {
                // Uses the same 31-bar threshold; shorter histories report 0.2 to the callback.
                if (klineList.Count > 30)
                {
                    hisVol = Math.Round(GetHisVolatilityByDay(klineList), 4);
                }
                // With a null callback the computed value is discarded.
                if (hisVolatilityCallBack != null)
                {
                    hisVolatilityCallBack(hisVol);
                }
            });
            return true;
        }

        /// <summary>
        /// 获取历史波动率
        /// </summary>
        /// <returns>历史波动率</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double GetHisVolatilityByDay(IList<KLineInfo> datas)
        {
            //第一步：计算日对数收益率
            int length = datas.Count - 1;
            double[] Rm = new double[length];
            for (int i = 0; i < length; i++)
            {
                // Each entry is ln(close[i+1]) − ln(close[i]); if the list runs newest first the
                // signs flip, which changes the mean's sign but not the variance or the result.
                Rm[i] = Math.Log((double)datas[i + 1].ClosePrice) - Math.Log((double)datas[i].ClosePrice);
            }

            //第二步：计算平均日对数收益率
            double M = Rm.Average();

            //第三步：计算收益率方差
            double Sum = 0;
            for (int i = 0; i < length; i++)
            {
                Sum += Math.Pow((Rm[i] - M), 2);
            }

            //第四步：计算日标准差

            double C = Math.Sqrt(Sum / (length - 1));

            //第五步：年化波动率
            int year = 252;

            // Scales the daily deviation by √252 trading days, so a daily deviation of 0.01
            // becomes about 0.1587, which the callers round to four decimals.
            return Math.Sqrt(year) * C;
        }
    }
}
