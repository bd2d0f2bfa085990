/*
 * Works out option analytics for one expiry from the underlying's price. It finds the nearest
 * strike and a second strike on the other side of the price. It marks each strike's call and put
 * as in, at or out of the money and refreshes their implied volatilities. It then merges each
 * strike's call and put IV into one shared theoretical IV, interpolates an at-the-money IV, and
 * recomputes greeks and quote data. UpdateTcodesInfo drives this, and UpdateDividendYieldParallel
 * first checks near-the-money quotes and then calls it. OptionTCodes, ATMInfo and the
 * NeedCalc/NeedPublish flags carry state between calls.
 */
using HSUCF.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权合约计算单元
    /// </summary>
    public class CMOptionExpiration
   {
        protected static object _expirationLock = new object();
        protected double _daysOfYear = 245;//计算方法参考CBOE中每年交易天数为245天；
        /// <summary>
        /// 合约组标识
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 标的
        /// </summary>
        public CMUnderlyingCode Underlying { get; set; }
        /// <summary>
        /// 期权分类
        /// </summary>
        public CMOptionClass OptionClass { get; set; }
        /// <summary>
        /// 剩余自然日天数
        /// </summary>
        public int CalendarDaysRemaining { get; set; }
        /// <summary>
        /// 剩余自然日天数转化
        /// </summary>
        public double CalendarMaturityTime { get; set; }
        /// <summary>
        /// 期权合约列表
        /// </summary>
        public List<CMOptionTCodeInfo> OptionTCodes { get; set; }
        /// <summary>
        /// 执行价平值期权合约
        /// </summary>
        public CMOptionTCodeInfo ATMOptionTCode { get; set; }
        /// <summary>
        /// 执行价平值期权合约2
        /// </summary>
        public CMOptionTCodeInfo ATMOptionTCode2 { get; set; }
        /// <summary>
        /// ATM信息
        /// </summary>
        public CMContractAtmCode ATMInfo { get; set; }
        /// <summary>
        /// 是否增量计算
        /// </summary>
        public bool IncrementalComputeFlag { get; set; }
        /// <summary>
        /// delay timer
        /// </summary>
        private Timer _pDelayTimer { get; set; }
        /// <summary>
        /// 是否更新所有合约IV
        /// </summary>
        public void UpdateTcodesInfo(double dividend = 0)
        {
            try
            {
                // The timer is built once per instance, on the first update. System.Timers.Timer
                // repeats by default, so every 3000 ms the Elapsed handler clears
                // IncrementalComputeFlag on a thread-pool thread, apart from anything set in
                // between.
                if (_pDelayTimer == null)
                {
                    _pDelayTimer = new Timer();
                    _pDelayTimer.Interval = 3000;
                    IncrementalComputeFlag = false;
                    _pDelayTimer.Elapsed += (d, e) =>
                    {
                        IncrementalComputeFlag = false;
                    };
                    _pDelayTimer.Start();
                }
                // Both early returns leave ATMInfo, the IVs and the NeedCalc/NeedPublish flags as
                // the last successful run left them.
                if (OptionTCodes == null)
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,OptionTcodes为空.");
                    return;
                }
                // The list is replaced by a copy sorted by ascending strike. OrderBy is a stable
                // sort, so InitAtmCode's distance sort keeps the lower strike first when two
                // strikes are equally far from the price. For example, with strikes 2.50 and 2.60
                // the same distance from the price, 2.50 becomes the ATM contract.
                OptionTCodes = OptionTCodes.OrderBy(p => p.StrikePrice).ToList();
                if (Underlying == null)
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,Underlying为空.");
                    return;
                }
                // Must run before the loops, because SetMoneynessType and SetAtmIV read the ATM
                // contracts it stores in ATMInfo.
                InitAtmCode();

                // First pass: classify moneyness and refresh both legs' first IV for every strike
                // that has a call and a put. Nothing is merged yet.
                foreach (var option in OptionTCodes)
                {
                    if (option == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option为空.");
                        continue;
                    }
                    if (option.COptionCode == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option.COptionCode为空.");
                        continue;
                    }
                    if (option.POptionCode == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option.POptionCode为空.");
                        continue;
                    }
                    if (ATMInfo.ATMOptionTCode != null && ATMInfo != null)
                    {
                        // Moneyness is judged by comparing against the ATM contract chosen by
                        // InitAtmCode.
                        SetMoneynessType(option, ATMInfo.ATMOptionTCode);
                    }
                    else 
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,ATMInfo.ATMOptionTCode或ATMInfo为空.");
                        continue;
                    }

                    object _calcContractIvLock = new object();
                    // Both legs get this expiry and the dividend passed in by the caller.
                    option.COptionCode.UpdateFirstIV(_calcContractIvLock, this, dividend);
                    option.POptionCode.UpdateFirstIV(_calcContractIvLock, this, dividend);
                }
                // Second pass: by the time it runs, each complete strike has already had
                // UpdateFirstIV called once. This pass refreshes again, gives both legs the ATM
                // data, and writes one merged IV back to both legs.
                foreach (var option in OptionTCodes)
                {
                    if (option == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option为空.");
                        continue;
                    }
                    if (option.COptionCode == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option.COptionCode为空.");
                        continue;
                    }
                    if (option.POptionCode == null)
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,option.POptionCode为空.");
                        continue;
                    }
                    if (ATMInfo.ATMOptionTCode != null && ATMInfo != null)
                    {
                        SetMoneynessType(option, ATMInfo.ATMOptionTCode);
                    }
                    else
                    {
                        CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,ATMInfo.ATMOptionTCode或ATMInfo为空.");
                        continue;
                    }

                    object _calcContractIvLock = new object();
                    option.COptionCode.UpdateFirstIV(_calcContractIvLock, this, dividend);
                    option.POptionCode.UpdateFirstIV(_calcContractIvLock, this, dividend);
                    // Both legs receive the same ATMInfo instance. Its AtmIV is only recalculated
                    // by SetAtmIV after this loop finishes.
                    option.COptionCode.SetAtmInfo(ATMInfo);
                    option.POptionCode.SetAtmInfo(ATMInfo);
                    //一期取P和C的IV平均值
                    bool _valid_iv_P_MidIV = option.POptionCode.MidIV != double.NaN && !double.IsNaN(option.POptionCode.MidIV) && !double.IsInfinity(option.POptionCode.MidIV);                   //有效的iv
                    bool _valid_iv_C_MidIV = option.COptionCode.MidIV != double.NaN && !double.IsNaN(option.COptionCode.MidIV) && !double.IsInfinity(option.COptionCode.MidIV);
                    double _valid_iv_MidIV = double.NaN;
                    // Choose the merged IV in order of preference: the average of both mid IVs, or
                    // the one valid mid IV, or the same rule applied to the theoretical IVs, or
                    // NaN. For example, put 0.22 and call 0.20 give 0.21. A NaN put with a call of
                    // 0.20 gives 0.20.
                    if (_valid_iv_P_MidIV && _valid_iv_C_MidIV)
                    {
                        
                        _valid_iv_MidIV = (option.POptionCode.MidIV + option.COptionCode.MidIV) / 2;
                    }else if (!_valid_iv_P_MidIV && _valid_iv_C_MidIV)
                    {

                        _valid_iv_MidIV =  option.COptionCode.MidIV;
                    }else if (_valid_iv_P_MidIV && !_valid_iv_C_MidIV)
                    {
                        _valid_iv_MidIV = option.POptionCode.MidIV;
                    }
                    else
                    {
                        //再使用理论IV
                        bool _valid_iv_P_TheoryIV = option.POptionCode.TheoreticalIV != double.NaN && !double.IsNaN(option.POptionCode.TheoreticalIV) && !double.IsInfinity(option.POptionCode.TheoreticalIV);
                        bool _valid_iv_C_TheoryIV = option.COptionCode.TheoreticalIV != double.NaN && !double.IsNaN(option.COptionCode.TheoreticalIV) && !double.IsInfinity(option.COptionCode.TheoreticalIV);
                        if (_valid_iv_P_TheoryIV && _valid_iv_C_TheoryIV)
                        {
                            _valid_iv_MidIV = (option.POptionCode.TheoreticalIV + option.COptionCode.TheoreticalIV) / 2;
                        }
                        else if (!_valid_iv_P_TheoryIV && _valid_iv_C_TheoryIV)
                        {
                            _valid_iv_MidIV = option.COptionCode.TheoreticalIV;
                        }
                        else if (_valid_iv_P_TheoryIV && !_valid_iv_C_TheoryIV)
                        {
                            _valid_iv_MidIV = option.POptionCode.TheoreticalIV;
                        }
                        else
                        {
                            _valid_iv_MidIV = double.NaN;
                        }

                    }
                    // After this, the call and put at a strike share one TheoreticalIV.
                    // CalculateAtmIv reads it from the call leg.
                    option.POptionCode.TheoreticalIV = _valid_iv_MidIV;
                    option.COptionCode.TheoreticalIV = _valid_iv_MidIV;
                }
                // Runs after the merge so the ATM interpolation uses merged values. Greeks and
                // quote data are recomputed after that.
                SetAtmIV();
                UpdateGeeks();
                // The flags change only when the whole run finishes without an exception.
                NeedCalc = false;
                NeedPublish = true;
            }
            catch (Exception e)
            {
                // The exception is logged and passed on to the caller, so the flags are not
                // updated.
                CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateTcodesInfo,计算期权理论波动率报错." + e.ToString() + "," + e.Source.ToString());
                throw e;
            }
        }
        /// <summary>
        /// 根据ATM波动率步骤，得到期权平价合约的IV
        /// </summary>
        /// <param name="down">较低行权价</param>
        /// <param name="up">较高行权价</param>
        /// <returns></returns>
        private double CalculateAtmIv(CMOptionTCodeInfo down, CMOptionTCodeInfo up)
        {
            // Null contracts or a missing underlying give 0, not NaN.
            double _result = 0.0d;
            try
            {
                double _underlyingValue = 0.0d;
                if (down == null || up == null)
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration, 计算ATM IV期权合约信息为空.");
                    return _result;
                }
                if (Underlying == null)
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration, 计算ATM IV标的合约信息为空.");
                    return _result;
                }
                // Uses the same price rule as InitAtmCode, so the interpolation point matches the
                // price used to pick the two strikes.
                _underlyingValue = GetAppropriatePrice(Underlying.LastPrice, Underlying.BuyPrice, Underlying.SellPrice);
                // Happens when InitAtmCode stored the same contract twice, for example when the
                // price sits exactly on a strike or no strike lies on the other side. The call
                // leg's IV is then used as is.
                if (down == up || Math.Abs((double)(down.StrikePrice - up.StrikePrice)) < 0.00000001)
                {
                    double _calcContractIv = down.COptionCode.TheoreticalIV;
                    if (_calcContractIv != double.NaN)
                        _result = _calcContractIv;
                }
                else
                {
                    double _calcValue = 0;
                    if (Math.Abs((double)(down.StrikePrice - up.StrikePrice)) >= 0.00000001)
                    {
                        // Straight-line interpolation of the call IVs at the underlying price.
                        // Which argument is the higher strike does not change the result. For
                        // example: down strike 2.50 with IV 0.20, up strike 2.60 with IV 0.24,
                        // price 2.55. The weight is (2.55-2.60)/(2.50-2.60) = 0.5, giving
                        // 0.5×(0.20-0.24)+0.24 = 0.22.
                        _calcValue = ((double)(_underlyingValue - up.StrikePrice) / (double)(down.StrikePrice - up.StrikePrice)) * (down.COptionCode.TheoreticalIV - up.COptionCode.TheoreticalIV) + up.COptionCode.TheoreticalIV;
                    }                    
                    if (_calcValue != double.NaN)
                        _result = _calcValue;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the expiry's UnderlyingCode and passed on to
                // SetAtmIV's caller.
                CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.计算期权平价IV波动率报错." + UnderlyingCode);
                throw ex;
            }
            return _result;
        }
        /// <summary>
        /// 取平值附近合约，设置平值信息后更新期权合约信息
        /// </summary>
        /// <param name="range">平值上下各取的合约档数</param>
        public void UpdateDividendYieldParallel(int range = 2)
        {
            // Updates the ATM contracts before the quote check. The ATM contract is still chosen
            // with GetAppropriatePrice, while the nearby strikes below are ranked by the bid/ask
            // midpoint.
            InitAtmCode();
            double _underlyingValue = Convert.ToDouble(Underlying.SellPrice + Underlying.BuyPrice) / 2;
            // Takes the 2×range+1 strikes closest to the bid/ask midpoint. The default range of 2
            // gives five strikes.
            var _nearCodes = OptionTCodes.OrderBy(p => Math.Abs(_underlyingValue - p.StrikePrice)).Take(2 * range + 1).ToList();
            var _validCodes = new List<CMOptionTCodeInfo>();
            foreach (var option in _nearCodes)
            {
                // A strike counts only when its call and its put both have a positive bid and a
                // positive ask.
                if (option.COptionCode.SellPrice > 0 && option.COptionCode.BuyPrice > 0 && option.POptionCode.SellPrice > 0 && option.POptionCode.BuyPrice > 0)
                {
                    _validCodes.Add(option);
                }
            }
            // With no usable quotes near the money, moneyness is set and the full update still
            // runs with a zero dividend.
            if (_validCodes.Count == 0)
            {
                OptionTCodes.ForEach(p => SetMoneynessType(p, ATMInfo.ATMOptionTCode));
                UpdateTcodesInfo(0);
                return;
            }
            double _callSum = 0;
            double _putSum = 0;
            foreach (var option in _validCodes)
            {
                _callSum += (double)(option.COptionCode.BuyPrice + option.COptionCode.SellPrice);
                _putSum += (double)(option.POptionCode.BuyPrice + option.POptionCode.SellPrice);
            }
            // Time to expiry is taken from the first usable strike's call leg.
            double _maturityTime = _validCodes[0].COptionCode.CalendarMaturityTime;
            // A non-positive time to expiry or price sum only refreshes moneyness.
            // UpdateTcodesInfo is skipped, so the IVs, greeks and flags keep their previous
            // values.
            if (_maturityTime <= 1e-08 || _callSum <= 1e-08 || _putSum <= 1e-08)
            {
                OptionTCodes.ForEach(p => SetMoneynessType(p, ATMInfo.ATMOptionTCode));
                return;
            }
            // Reached only when usable quotes exist and all three values pass the 1e-08 check. The
            // dividend passed on is 0.
            UpdateTcodesInfo(0);
        }
        /// <summary>
        /// 设置期权为平值、实值或虚值
        /// </summary>
        private void SetMoneynessType(CMOptionTCodeInfo option, CMOptionTCodeInfo atmOption)
        {
            // Does nothing if either contract is null.
            if (atmOption != null && option != null)
            {
                // Compares references, so only the exact ATM contract is marked at the money. A
                // different contract with an equal strike matches none of the branches and keeps
                // its previous moneyness.
                if (option == atmOption)
                {
                    option.COptionCode.SetMoneyness(OptionMoneyness.AtTheMoney);
                    option.POptionCode.SetMoneyness(OptionMoneyness.AtTheMoney);
                }
                else if (option.StrikePrice < atmOption.StrikePrice)
                {
                    // A strike below the ATM strike makes the call in the money and the put out of
                    // the money, for example strike 2.40 against an ATM strike of 2.50.
                    option.COptionCode.SetMoneyness(OptionMoneyness.InTheMoney);
                    option.POptionCode.SetMoneyness(OptionMoneyness.OutOfTheMoney);
                }
                else if (option.StrikePrice > atmOption.StrikePrice)
                {
                    option.COptionCode.SetMoneyness(OptionMoneyness.OutOfTheMoney);
                    option.POptionCode.SetMoneyness(OptionMoneyness.InTheMoney);
                }
            }
        }
        /// <summary>
        /// 初始化平值期权指标
        /// </summary>
        /// <returns></returns>
        public void InitAtmCode()
        {
            try
            {
                // Created on first use so later code can store the ATM contracts without checking
                // for null.
                if (ATMInfo == null)
                {
                    ATMInfo = new CMContractAtmCode();
                }
                if (Underlying == null)
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateAtmCode期权ATM，标的为空，UnderlyingCode:" + OptionTCodes.FirstOrDefault().COptionCode?.OptionCode);
                    return;
                }
                double _underlyingValue = GetAppropriatePrice(Underlying.LastPrice, Underlying.BuyPrice, Underlying.SellPrice);
                // The whole chain sorted by distance from the price. The first entry becomes the
                // ATM contract, and the rest of the order is used below to choose the second
                // strike.
                var _ATMCode = OptionTCodes.OrderBy(p=>Math.Abs(_underlyingValue - p.StrikePrice)).ToList();
                if (_ATMCode != null && _ATMCode.Count() > 0)
                {
                    ATMInfo.ATMOptionTCode = _ATMCode.FirstOrDefault();
                }
                else
                {
                    CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.UpdateAtmCode期权ATM，期权合约为空，UnderlyingCode:维度" 
                        + _ATMCode + (_ATMCode == null ? "null" : _ATMCode.Count().ToString() + OptionTCodes.FirstOrDefault().COptionCode?.OptionCode));
                    return;
                }
                //ATM期权IV计算方法：ATMiv=(ATMlowerSpan-((F-Klower)/(Kupper-Klower))x(ATMlowerSpan-ATMupperspan))
                //ATMiv：ATMiv
                //ATMlowerSpan：较低大于F的期权合约ATM iv，默认周>月
                //ATMupperspan：较高执行价小于F的期权合约ATM iv，默认周>月
                //Klower：min|K-F|执行价最小的价格ATM合约
                //Kupper：max|K-F|执行价最大的价格ATM合约
                //F：标的期货价格
                if (Math.Abs(ATMInfo.ATMOptionTCode.StrikePrice - _underlyingValue)< 0.00000001)
                {
                    ATMInfo.ATMOptionTCode2 = ATMInfo.ATMOptionTCode;
                }
                else if (ATMInfo.ATMOptionTCode.StrikePrice > _underlyingValue)
                {
                    // Because _ATMCode is sorted by distance, the first strike below the ATM
                    // strike is the one nearest the price on that side.
                    var list = _ATMCode.Where(p => p.StrikePrice < ATMInfo.ATMOptionTCode.StrikePrice);
                    if (list != null && list.Count() >= 1)
                    {
                        ATMInfo.ATMOptionTCode2 = list != null ? (list.FirstOrDefault()) : null;
                    }
                    else
                    {
                        ATMInfo.ATMOptionTCode2 = ATMInfo.ATMOptionTCode;
                    }
                    
                }
                else
                {
                    var list = _ATMCode.Where(p => p.StrikePrice > ATMInfo.ATMOptionTCode.StrikePrice);
                    if (list != null && list.Count() >= 1)
                    {
                        ATMInfo.ATMOptionTCode2 = list != null ? (list.FirstOrDefault()) : null;
                    }
                    else
                    {
                        ATMInfo.ATMOptionTCode2 = ATMInfo.ATMOptionTCode;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // Exceptions stop here and are only logged. ATMInfo can be left half updated, and
                // UpdateTcodesInfo carries on with whatever it holds.
                CMLog.Logering(HSLogLevel.ERROR, "CMOptionExpiration.InitAtmCode期权合约列表报错." + ex.ToString() + "," + ex.Source.ToString());
            }
        }
        /// <summary>
        /// 计算每个合约的希腊值及报价信息
        /// </summary>
        /// <returns></returns>
        private void UpdateGeeks()
        {
            // Skips strikes that lack a call or put leg. For every other strike, greeks, then
            // quote prices, then quote IVs are refreshed for the call and then the put.
            foreach (var option in OptionTCodes)
            {
                if (option == null || option.COptionCode == null || option.POptionCode == null)
                    continue;
                option.COptionCode.UpdateGeeks();
                option.POptionCode.UpdateGeeks();
                option.COptionCode.UpdateOfferPriceInfos();
                option.POptionCode.UpdateOfferPriceInfos();
                option.COptionCode.UpdateOfferIVs();
                option.POptionCode.UpdateOfferIVs();
            }
        }

        /// <summary>
        /// 表示该期权是否需要进行计算
        /// </summary>
        public bool NeedCalc
        {
            // Cleared at the end of a successful UpdateTcodesInfo.
            get;set;
        }
        /// <summary>
        /// 表示该期权是否需要进行发布
        /// </summary>
        public bool NeedPublish
        {
            // Set to true at the end of a successful UpdateTcodesInfo.
            get; set;
        }

        /// <summary>
        /// 获取一个价格，用于GREEKS计算
        /// </summary>
        /// <param name="lastPrice">最新价</param>
        /// <param name="BidPrice">买价</param>
        /// <param name="AskPrice">卖价</param>
        /// <returns></returns>
        public double GetAppropriatePrice(double lastPrice, double BidPrice, double AskPrice)
        {
            // Examples with bid 2.50 and ask 2.52: a last price of 2.55 lies outside the quotes
            // and gives the midpoint 2.51; a last price of 2.51 is returned as is. If bid and ask
            // are both at or below 1e-08, the last price is returned whatever it is.
            double _result = 0;
            if (BidPrice <= 1e-08 && AskPrice <= 1e-08) //买价和卖价均为空返回最新价
                return lastPrice;
            if (lastPrice > AskPrice || lastPrice < BidPrice || lastPrice <= 1e-08)  //最新价不在买卖价之间时取买卖中间价，否则返回最新价
                _result = (BidPrice + AskPrice) / 2;
            else
                _result = lastPrice;
            return _result;
        }

        /// <summary>
        /// Calculate at atm
        /// </summary>
        public void SetAtmIV()
        {
            // If either ATM contract is missing, AtmIV keeps its previous value.
            if (ATMInfo != null && ATMInfo.ATMOptionTCode != null && ATMInfo.ATMOptionTCode2 != null)
            {
                 ATMInfo.AtmIV = CalculateAtmIv(ATMInfo.ATMOptionTCode, ATMInfo.ATMOptionTCode2);
            }
        }
    }
}
