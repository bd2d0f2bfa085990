/*
 * Recalculates option analytics for a batch of option codes through a shared in-memory cache.
 * Under one static lock it copies each request's option and underlying quotes into the matching
 * CMOptionBaseDataCache.OptionBaseDict entry and flags that option's expiration. It then runs
 * CalcMethod, which works in parallel over every cached expiration and processes the flagged ones,
 * and builds one response per cached code from that entry's fields. Codes absent from the cache
 * are skipped in both passes and produce no response. The quotes must be in the cache before
 * CalcMethod runs, and the responses are read after it.
 */
using SELLAFEN;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 通过期权编码判断是否为计算合约
    /// 通过计算引擎计算参数,并且将计算后的值返回
    /// 然后将值赋给创建对象
    /// 
    /// 传入参数列表，此方法判断参数的计算反回需要计算的结果
    /// 依次计算每一个的期权
    /// </summary>
    public class OptionParamsCalc
    {

        /// <summary>
        /// Static, so every OptionCalc call in the process shares it and batches run one at a time.
        /// </summary>
        static object locker = new object();

        public static List<CMOptionAggregationCalcResponse> OptionCalc(List<CMOptionCodeRequest> OptionCodes)
        {
            List<CMOptionAggregationCalcResponse> res = new List<CMOptionAggregationCalcResponse>();


            try
            {
                // Holding the lock across writing quotes, calculating and reading back keeps
                // another batch from overwriting these quotes before their results are copied out.
                lock (locker)
                {
                    foreach(var optionCode in OptionCodes)
                    {
                        // Codes not present in the cache are ignored here.
                        if (CMOptionBaseDataCache.OptionBaseDict.ContainsKey(optionCode.OptionCode))
                        {
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].BuyPrice = optionCode.BuyPrice;
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].SellPrice = optionCode.SellPrice;
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].LastPrice = optionCode.LastPrice;
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Underlying.LastPrice = optionCode.UnderlyingLastPrice;
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Underlying.BuyPrice = optionCode.UnderlyingBuyPrice;
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Underlying.SellPrice = optionCode.UnderlyingSellPrice;

                            // The flag is set on the option's expiration, so CalcMethod selects
                            // work per expiration rather than per option.
                            CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].OptionExpiration.NeedCalc = true;                        
                        }
                    }

                    // Runs once after every quote in the batch is written, so one calculation
                    // covers all flagged expirations.
                    CalcMethod();

                    foreach (var optionCode in OptionCodes)
                    {
                        // For a code missing from the cache, temp remains a default-constructed
                        // response; the check below adds only responses with a non-null
                        // OptionCode.
                        CMOptionAggregationCalcResponse temp = new CMOptionAggregationCalcResponse();
                        if (CMOptionBaseDataCache.OptionBaseDict.ContainsKey(optionCode.OptionCode))
                        {
                            // Fields are copied by name except AskPrice from BuyPrice, BidPrice
                            // from SellPrice, IntrinsicValue from InnerValue and TheroeticalIV
                            // from TheoreticalIV.
                            temp = new CMOptionAggregationCalcResponse()
                            {
                                OptionCode = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].OptionCode,
                                UnderlyingCode = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].UnderlyingCode,
                                LastIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].LastIV,
                                MidIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].MidIV,
                                AskIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].AskIV,
                                BidIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].BidIV,
                                TheroeticalIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].TheoreticalIV,
                                TheroeticalPrice = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].TheroeticalPrice,
                                IntrinsicValue = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].InnerValue,
                                TimeValue = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].TimeValue,
                                Delta = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Delta,
                                Gamma = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Gamma,
                                Psi = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Psi,
                                Rho = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Rho,
                                Theta = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Theta,
                                Vega = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Vega,
                                Vanna = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Vanna,
                                Vomma = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Vomma,
                                OfferInfos = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].OfferInfos,
                                ItemCalculator = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].ItemCalculator,
                                LastPrice = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].LastPrice,
                                AskPrice = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].BuyPrice,
                                BidPrice = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].SellPrice,
                                LastPayoff = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].LastPayoff,
                                AskPayoff = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].AskPayoff,
                                BidPayoff = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].BidPayoff,
                                NullableMidIV = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].NullableMidIV,
                                Speed = CMOptionBaseDataCache.OptionBaseDict[optionCode.OptionCode].Speed
                            };
                        }
                        if (temp.OptionCode != null)
                        {
                            res.Add(temp);
                        }
                    }
                }
            }
            catch
            {
                // Any exception is rethrown unchanged, and the lock is released as it leaves the
                // lock block.
                throw;
            }
            return res;
        }




        /// <summary>
        /// Takes no lock itself; within OptionCalc it runs under locker.
        /// </summary>
        public static void CalcMethod()
        {
            // Expirations may be processed on different thread pool threads at the same time.
            Parallel.ForEach(CMOptionBaseDataCache.OptionExpirations, expiration =>
            {
                try
                {
                    // An exception from one expiration is swallowed here, so the others still
                    // finish and the caller gets no error for it.
                    if (expiration.Value.NeedCalc == true)
                    {
                        expiration.Value.UpdateDividendYieldParallel(2);
                    }
                }
                catch (Exception)
                {
                }
            }
            );

        }
    }
}
