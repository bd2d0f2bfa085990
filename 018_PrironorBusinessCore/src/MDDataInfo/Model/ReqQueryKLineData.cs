/*
 * Answers K-line queries from data cached by KLineDataService, or requests candles through
 * ClientService and builds the answer when they arrive. QueryKLineData and Init share one flow:
 * the first publishes through the KLinesFieldNotic event, the second writes into the MsgUnit, and
 * each has a matching pair of callbacks. Daily and longer periods request daily candles for every
 * leg once; shorter periods request one-minute candles day by day. Combination codes are split
 * into legs by CombCodeSplit, each leg's response is parked in ArbCodeSingle until CheckAllData
 * sees every leg of a request, and ArbCodeDataMerge then turns the legs into spread candles.
 */
using System.Collections.Generic;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.MDDataInfo.Service;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Linq;

namespace Prironor.Business.Core.MDDataInfo.Model
{
    /// <summary>
    /// Single shared instance; its state is the leg cache and the request counter, both kept across
    /// all queries.
    /// </summary>
    public class ReqQueryKLineData
    {
        //行情模块订阅唯一标识
        public string SubID => "SubReqQueryKLine";
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards; the private constructor
        /// leaves GetInstance as the only way to obtain it.
        /// </summary>
        private static ReqQueryKLineData Instance;
        // 存放组合合约分线数据
        Dictionary<string, RspKLines> ArbCodeSingle = new Dictionary<string, RspKLines>();
        // Numbers the daily-bar queries; the legs of one query share its number as RequestID.
        int DayRequestID = 0;
        private ReqQueryKLineData()
        {
           
        }
        public static ReqQueryKLineData GetInstance()
        {
            if(Instance == null)
            {
                Instance = new ReqQueryKLineData();
            }
            return Instance;
        }

        /// <summary>
        /// Raised with the finished response for queries made through QueryKLineData; Init delivers
        /// through its MsgUnit instead.
        /// </summary>
        public event Action<RspKLinesField> KLinesFieldNotic;

        /// <summary>
        /// 查询k线
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public void QueryKLineData(ReqKLinesField value)
        {
            // A cache hit answers at once; a miss starts asynchronous requests, and the answer
            // arrives only through a callback.
            bool bExist = KLineDataService.GetInstance().CheckKDataExist(value.ExchangeType,value.Code,(int)value.BeginDate,(int)value.EndDate,value.KLineType,value.IsForceRefresh);
            if (bExist)
            {
                RspKLinesField tmp = KLineDataService.GetInstance().InitKData(value, null);
                KLineDataService.GetInstance().DealKData(tmp);
                KLinesFieldNotic?.Invoke(tmp);
            }
            else
            {
                // tmp is the response object that the callbacks later process with DealKData and
                // publish; every callback of this query captures the same instance.
                RspKLinesField tmp = KLineDataService.GetInstance().GetKData(value);
                // Daily, weekly, monthly and yearly bars are all built from the legs' daily
                // candles.
                if (value.KLineType == KLinesType.EnumMonth || value.KLineType == KLinesType.EnumWeek || value.KLineType == KLinesType.EnumDate || value.KLineType == KLinesType.EnumYear)
                {
                    // If the code yields no legs the query ends here and nothing is published.
                    List<string[]> codeSplits = CombCodeSplit(value.Code, value.ExchangeType);
                    if (codeSplits == null || codeSplits.Count == 0)
                    {
                        return;
                    }
                    // One RequestID per query, shared by its legs, so CheckAllData and the merge
                    // pair a leg only with the other legs of the same query.
                    int requestID = ++DayRequestID;
                    for (int i = 0; i < codeSplits.Count; i++)
                    {
                        ReqKLinesStruct req = new ReqKLinesStruct();
                        req.Code = codeSplits[i][0];
                        req.HqTypeCode = codeSplits[i][1];
                        req.RequestID = requestID;
                        // 比请求的时间多请求一月的数据，以免请求不到收盘数据（例如从1月1日的数据需要12月份的收盘数据才可计算）
                        DateTime bTime = Util.IntToDate((int)value.BeginDate);
                        req.StartData = (uint)Util.DateToInt(bTime.AddMonths(-1));
                        // The range always ends at KLineDataService's current date, whatever
                        // EndDate asks for.
                        req.EndData = (uint)KLineDataService.GetInstance().GetCurrDate();
                        req.CandlePeriod = KLinesType.EnumDate;
                        req.CandleMode = KlinesMode.KLinesModeNomal;
                        // Every leg's callback receives the same value and tmp; for combination
                        // exchanges a single leg's response produces no output on its own.
                        ClientService.GetInstance().ReqKLines(req, (obj, isEnd) =>
                        {
                            KDayLineCallBack(value, tmp, obj);
                        }); // 多空K线是1月内的日K线和月K线
                    }
                }
                else if ((int)value.KLineType < 10)
                {
                    DateTime currDate = Util.IntToDate((int)value.BeginDate);
                    List<string[]> codeSplits = CombCodeSplit(value.Code, value.ExchangeType);
                    if (codeSplits == null || codeSplits.Count == 0)
                    {
                        return;
                    }
                    while (Util.DateToInt(currDate) <= value.EndDate)
                    {
                        string dayOfWeek = currDate.DayOfWeek.ToString();
                        // Weekends are skipped; each weekday from BeginDate through EndDate
                        // inclusive gets one request per leg.
                        if (dayOfWeek != "Saturday" && dayOfWeek != "Sunday")
                        {
                            for (int i = 0; i < codeSplits.Count; i++)
                            {
                                // The lookup uses the request's own code and day, so it gives the
                                // same answer for every leg; when data for that day is already
                                // present, no request is sent.
                                var kInfo = KLineDataService.GetInstance().GetKBaseDataByDay(value.ExchangeType, value.Code, Util.DateToInt(currDate), value.KLineType);
                                if (kInfo != null)
                                {
                                    // 价格更新
                                    continue;
                                }
                                ReqKLinesStruct req = new ReqKLinesStruct();
                                req.Code = codeSplits[i][0];
                                req.HqTypeCode = codeSplits[i][1];
                                req.StartData = (uint)Util.DateToInt(currDate);
                                req.EndData = req.StartData;
                                req.CandlePeriod = KLinesType.EnumMinute1;
                                req.CandleMode = KlinesMode.KLinesModeNomal;
                                // The date number doubles as RequestID, so all legs requested for
                                // one day share a key in CheckAllData.
                                req.RequestID = Util.DateToInt(currDate);
                                ClientService.GetInstance().ReqKLines(req, (rsp, isEnd) =>
                                {
                                    KMinuteLineCallBack(value, tmp, rsp);
                                });
                            }
                        }
                        currDate = currDate.AddDays(1);
                    }
                }
            }
        }

        /// <summary>
        /// 查询k线
        /// </summary>
        /// <param name="mu"></param>
        /// <returns></returns>
        public bool Init(MsgUnit mu)
        {
            // Same flow as QueryKLineData, but returns true only on a cache hit, when the response
            // is already set; false means any response is set later by a callback, or that the
            // code could not be split.
            ReqKLinesField value = (ReqKLinesField)mu.Req;
            bool bExist = KLineDataService.GetInstance().CheckKDataExist(value.ExchangeType,value.Code,(int)value.BeginDate,(int)value.EndDate,value.KLineType,value.IsForceRefresh);
            if (bExist)
            {
                RspKLinesField tmp = KLineDataService.GetInstance().InitKData(value,mu.PreSubID);
                KLineDataService.GetInstance().DealKData(tmp);
                mu.SetRsponse(tmp);
                return true;
            }
            else
            {
                RspKLinesField tmp = KLineDataService.GetInstance().GetKData(value);
                if (value.KLineType == KLinesType.EnumMonth || value.KLineType == KLinesType.EnumWeek || value.KLineType == KLinesType.EnumDate || value.KLineType == KLinesType.EnumYear)
                {
                    List<string[]> codeSplits = CombCodeSplit(value.Code, value.ExchangeType);
                    if (codeSplits == null || codeSplits.Count == 0)
                    {
                        return false;
                    }

                    // The counter is shared with QueryKLineData, so IDs stay distinct across both
                    // entry points.
                    int requestID = ++DayRequestID;
                    for (int i = 0; i < codeSplits.Count; i++)
                    {
                        ReqKLinesStruct req = new ReqKLinesStruct();
                        req.Code = codeSplits[i][0];
                        req.HqTypeCode = codeSplits[i][1];
                        req.RequestID = requestID;
                        // 比请求的时间多请求一月的数据，以免请求不到收盘数据（例如从1月1日的数据需要12月份的收盘数据才可计算）
                        DateTime bTime = Util.IntToDate((int)value.BeginDate);
                        req.StartData = (uint)Util.DateToInt(bTime.AddMonths(-1));
                        req.EndData = (uint)KLineDataService.GetInstance().GetCurrDate();
                        req.CandlePeriod = KLinesType.EnumDate;
                        req.CandleMode = KlinesMode.KLinesModeNomal;
                        ClientService.GetInstance().ReqKLines(req, (obj, isEnd) =>
                        {
                            KDayLineCallBack(value, tmp, mu, obj);
                        }); // 多空K线是1月内的日K线和月K线
                    }
                }
                else if ((int)value.KLineType < 10)
                {
                    DateTime currDate = Util.IntToDate((int)value.BeginDate);
                    List<string[]> codeSplits = CombCodeSplit(value.Code, value.ExchangeType);
                    if (codeSplits == null || codeSplits.Count == 0)
                    {
                        return false;
                    }
                    while (Util.DateToInt(currDate) <= value.EndDate)
                    {
                        string dayOfWeek = currDate.DayOfWeek.ToString();
                        if (dayOfWeek != "Saturday" && dayOfWeek != "Sunday")
                        {
                            for (int i = 0; i < codeSplits.Count; i++)
                            {
                                var kInfo = KLineDataService.GetInstance().GetKBaseDataByDay(value.ExchangeType, value.Code, Util.DateToInt(currDate), value.KLineType);
                                if (kInfo != null)
                                {
                                    // 价格更新
                                    continue;
                                }
                                ReqKLinesStruct req = new ReqKLinesStruct();
                                req.Code = codeSplits[i][0];
                                req.HqTypeCode = codeSplits[i][1];
                                req.StartData = (uint)Util.DateToInt(currDate);
                                req.EndData = req.StartData;
                                req.CandlePeriod = KLinesType.EnumMinute1;
                                req.CandleMode = KlinesMode.KLinesModeNomal;
                                req.RequestID = Util.DateToInt(currDate);
                                ClientService.GetInstance().ReqKLines(req, (rsp, isEnd) =>
                                {
                                    KMinuteLineCallBack(value, tmp, mu, rsp);
                                });
                            }
                        }
                        currDate = currDate.AddDays(1);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Day callback for Init. For combination exchange types it returns without output until
        /// every leg of this RequestID has arrived, then replaces the response with the merged
        /// spread under the combination's code. The result updates the daily bars, is processed
        /// into tmp, set on mu and cached with SetKLineData.
        /// </summary>
        private void KDayLineCallBack(ReqKLinesField value, RspKLinesField tmp, MsgUnit mu, object obj)
        {
            RspKLines klinse = (RspKLines)obj;
            if (value.ExchangeType == "combcode" || value.ExchangeType == "UserComb")
            {
                // 组合行情的返回值合并
                if (CheckAllData(value, klinse))
                {
                    klinse = ArbCodeDataMerge(value, klinse);
                }
                else
                {
                    return;
                }
                if (klinse.Code != value.Code)
                {
                    klinse.Code = value.Code;
                }
            }
            CUpdateKLineData.UpdateDateKLineData(value,klinse);
            KLineDataService.GetInstance().DealKData(tmp);
            mu.SetRsponse(tmp);
            KLineDataService.GetInstance().SetKLineData(value.ExchangeType, value.Code, value.KLineType, tmp);
        }

        /// <summary>
        /// Same as the MsgUnit overload, but publishes through KLinesFieldNotic.
        /// </summary>
        private void KDayLineCallBack(ReqKLinesField value, RspKLinesField tmp, object obj)
        {
            RspKLines klinse = (RspKLines)obj;
            if (value.ExchangeType == "combcode" || value.ExchangeType == "UserComb")
            {
                // 组合行情的返回值合并
                if (CheckAllData(value, klinse))
                {
                    klinse = ArbCodeDataMerge(value, klinse);
                }
                else
                {
                    return;
                }
                if (klinse.Code != value.Code)
                {
                    klinse.Code = value.Code;
                }
            }
            CUpdateKLineData.UpdateDateKLineData(value,klinse);
            KLineDataService.GetInstance().DealKData(tmp);
            KLinesFieldNotic?.Invoke(tmp);
            KLineDataService.GetInstance().SetKLineData(value.ExchangeType, value.Code, value.KLineType, tmp);
        }

        /// <summary>
        /// Minute callback for Init. Responses without code or exchange are ignored. After the same
        /// leg merge, UpdateKLineData folds the candles in, and if it reports no update nothing is
        /// sent. Output is produced only when CheckKDataExist, without forced refresh, finds the
        /// whole requested range, so earlier days' callbacks stay silent until the range is filled.
        /// </summary>
        private void KMinuteLineCallBack(ReqKLinesField value, RspKLinesField tmp, MsgUnit mu, object obj)
        {
            RspKLines klinse = (RspKLines)obj;
            if (string.IsNullOrWhiteSpace(klinse.Code) || string.IsNullOrWhiteSpace(klinse.ExchangeType))
            {
                return;
            }
            if (value.ExchangeType == "combcode" || value.ExchangeType == "UserComb")
            {
                // 组合行情的返回值合并
                if (CheckAllData(value, klinse))
                {
                    klinse = ArbCodeDataMerge(value, klinse);
                }
                else
                {
                    return;
                }
                if (klinse.Code != value.Code)
                {
                    klinse.Code = value.Code;
                }
            }
            bool isPxUpdate = CalFunc.CUpdateKLineData.UpdateKLineData(klinse);
            if (isPxUpdate == false)
            {
                return;
            }
            if (KLineDataService.GetInstance().CheckKDataExist(klinse.ExchangeType, klinse.Code, (int)value.BeginDate, (int)value.EndDate, value.KLineType, false))
            {
                KLineDataService.GetInstance().DealKData(tmp);
                mu.SetRsponse(tmp);
                KLineDataService.GetInstance().SetKLineData(klinse.ExchangeType, klinse.Code, value.KLineType, tmp);
            }
        }

        /// <summary>
        /// Event-publishing twin of the MsgUnit minute callback, with the same filters and range
        /// check.
        /// </summary>
        private void KMinuteLineCallBack(ReqKLinesField value, RspKLinesField tmp, object obj)
        {
            RspKLines klinse = (RspKLines)obj;
            if (string.IsNullOrWhiteSpace(klinse.Code) || string.IsNullOrWhiteSpace(klinse.ExchangeType))
            {
                return;
            }
            if (value.ExchangeType == "combcode" || value.ExchangeType == "UserComb")
            {
                // 组合行情的返回值合并
                if (CheckAllData(value, klinse))
                {
                    klinse = ArbCodeDataMerge(value, klinse);
                }
                else
                {
                    return;
                }
                if (klinse.Code != value.Code)
                {
                    klinse.Code = value.Code;
                }
            }
            bool isPxUpdate = CalFunc.CUpdateKLineData.UpdateKLineData(klinse);
            if (isPxUpdate == false)
            {
                return;
            }
            if (KLineDataService.GetInstance().CheckKDataExist(klinse.ExchangeType, klinse.Code, (int)value.BeginDate, (int)value.EndDate, value.KLineType, false))
            {
                KLineDataService.GetInstance().DealKData(tmp);
                KLinesFieldNotic?.Invoke(tmp);
                KLineDataService.GetInstance().SetKLineData(klinse.ExchangeType, klinse.Code, value.KLineType, tmp);
            }
        }

        /// <summary>
        /// Looks up code among the "combcode" market entries and returns that entry's
        /// OriginalExchangeType; returns null when the market, the list or a match is absent. Only
        /// the first match counts.
        /// </summary>
        private string GetCombAllExchange(string code)
        {
            string exchangeCode = null;
            if (PublicDataService.GetInstance().Market.ContainsKey("combcode") == false)
            {
                return exchangeCode;
            }
            var combCodes = PublicDataService.GetInstance().Market["combcode"];
            if (combCodes == null || combCodes.Count == 0)
            {
                return exchangeCode;
            }
            foreach (var item in combCodes)
            {
                if (item.Code == code && item.ExchangeType == "combcode")
                {
                    exchangeCode = item.OriginalExchangeType;
                    break;
                }
            }
            return exchangeCode;
        }

        /// <summary>
        /// 拆分组合合约
        /// </summary>
        /// <param name="code">组合合约</param>
        /// <param name="exchange">组合合约对应的交易所</param>
        /// <returns>合约数组</returns>
        private List<string[]> CombCodeSplit(string code, string exchange)
        {
            // Returns null rather than an empty list for blank input, for "UserComb", and whenever
            // no leg is found, so callers test for both null and empty.
            List<string[]> ret = null;
            if (string.IsNullOrWhiteSpace(code)|| string.IsNullOrWhiteSpace(exchange))
            {
                return ret;
            }
            List<string[]> retList = new List<string[]>();
            if (exchange == "UserComb")
            {
                // 策略
                // 目前策略是不支持K线查询
            }
            else if (exchange == "combcode")
            {
                // 期货套利，期结和期权
                // 直接显示信息
                string formatCode = System.Text.RegularExpressions.Regex.Replace(code, @"\s+", " ");
                int index = formatCode.IndexOf(" ");
                if (index + 1 > formatCode.Length)
                {
                    index = index - 1;
                }
                // Everything up to the first space is dropped; with no space IndexOf gives -1 and
                // the whole code is kept. E.g. "X a-b&c" becomes "a-b&c".
                formatCode = formatCode.Substring(formatCode.IndexOf(" ") + 1);
                // "&" separates the two sides of the combination; more than two sides are
                // rejected.
                var codes = formatCode.Split('&');
                if (codes == null || codes.Length == 0 || codes.Length > 2)
                {
                    return ret;
                }
                string[] tmpExchanges = null;
                if (exchange == "combcode")
                {
                    // The exchange list comes from the market entry, with "-" and "&" both treated
                    // as separators and blank pieces removed.
                    tmpExchanges = GetCombAllExchange(code)?.Replace('-', '&')?.Split('&');
                }
                else
                {
                    tmpExchanges = exchange.Replace('-', '&').Split('&');
                }
                var exchanges = tmpExchanges?.Where(str => !string.IsNullOrWhiteSpace(str)).ToArray();
                if (exchanges == null || exchanges.Length == 0)
                {
                    return ret;
                }

                // Each side may hold several "-"-separated codes, and every code becomes [code,
                // exchange, side number]. The nth leg takes the nth exchange, or the first one
                // when there are fewer exchanges than legs. E.g. "a-b&c" with exchanges [E1, E2]
                // gives [a,E1,1], [b,E2,1], [c,E1,2].
                for (int i = 0; i < codes.Length; i++)
                {
                    var codeifo = codes[i].Split('-');
                    foreach (var cd in codeifo)
                    {
                        if(!string.IsNullOrWhiteSpace(cd))
                        {
                            string[] item = new string[3];
                            retList.Add(item);  
                            item[0] = cd;
                            
                            if(exchanges.Length < retList.Count)
                            {
                                item[1] = exchanges[0];
                            }
                            else
                            {
                                item[1] = exchanges[retList.Count - 1];
                            }item[2] = (i+1).ToString();
                        }
                    }
                }
            }
            else
            {
                // 商品
                retList.Add(new string[] { code, exchange ,"1"});
            }
            if (retList != null && retList.Count>0)
            {
                ret = retList;
            }
            return ret;
        }

        /// <summary>
        /// 验证组合的单一行情是否全部存在
        /// </summary>
        /// <param name="req">请求</param>
        /// <param name="rsp">单一合约的请求结果</param>
        /// <returns></returns>
        bool CheckAllData(ReqKLinesField req,RspKLines rsp)
        {
            // The response is cached first, keyed by RequestID, code, exchange and requested
            // KLineType, so each call adds its own leg before checking. Returns true only if every
            // leg's key is present; a later response with the same key replaces the earlier one.
            bool ret = false;
            var splits = CombCodeSplit(req.Code, req.ExchangeType);
            // 加入缓存
            string codeKeyTmp = rsp.RequestID.ToString() + rsp.Code + rsp.ExchangeType + req.KLineType.ToString();
            ArbCodeSingle[codeKeyTmp] = rsp;

            if (splits == null || splits.Count == 0)
            {
                return ret;
            }
            foreach (var single in splits)
            {
                string codeKey = rsp.RequestID.ToString() + single[0] + single[1] + req.KLineType.ToString();
                if (ArbCodeSingle.ContainsKey(codeKey) == false)
                {
                    ret = false;
                    break;
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 调整组合行情返回值
        /// </summary>
        /// <param name="req"></param>
        /// <param name="rsptcik"></param>
        /// <returns></returns>
        RspKLines ArbCodeDataMerge(ReqKLinesField req,RspKLines rsptcik)
        {
            // Returns null if any leg's response is not cached. Each leg's candles are indexed by
            // Date plus MinTime padded to four digits, so MinTime 931 on date D gives D followed
            // by "0931", and candles of different legs line up by that key.
            RspKLines ret = null;
            List<string[]> codeSplits = CombCodeSplit(req.Code, req.ExchangeType);
            // 临时清洗后的价格信息
            Dictionary<string[], Dictionary<string, CandleGrp>> candleTmps = new Dictionary<string[], Dictionary<string, CandleGrp>>();
            foreach (var single in codeSplits)
            {
                candleTmps[single] = new Dictionary<string, CandleGrp>();
                string codeKey = rsptcik.RequestID.ToString() + single[0] + single[1] + req.KLineType.ToString();
                if (ArbCodeSingle.ContainsKey(codeKey))
                {
                    foreach (var candl in ArbCodeSingle[codeKey].Candle)
                    {
                        string candlKey = candl.Date.ToString() + candl.MinTime.ToString("D4");
                        candleTmps[single][candlKey] = candl;
                    }
                }
                else
                {
                    return ret;
                }
            }
            ret = new RspKLines();
            // The entry FirstOrDefault yields becomes the base; it is removed so the inner loop
            // visits only the other legs.
            KeyValuePair<string[], Dictionary<string, CandleGrp>> firstItem = candleTmps.FirstOrDefault();
            candleTmps.Remove(firstItem.Key);
            // 以第一个合约为基础
            foreach (var itemBase in firstItem.Value)
            {
                CandleGrp singe1 = new CandleGrp();
                CandleGrp singe2 = new CandleGrp();
                // Legs of side 1 are summed into singe1 and all other legs into singe2 with
                // CandleGrp's + operator.
                if (firstItem.Key[2] == "1")
                {
                    singe1 += itemBase.Value;
                }
                else if (firstItem.Key[2] == "2")
                {
                    singe2 += itemBase.Value;
                }
                foreach (var items in candleTmps)
                {
                    if (items.Value.ContainsKey(itemBase.Key))
                    {
                        if (items.Key[2] == "1")
                        {
                            singe1 += items.Value[itemBase.Key];
                        }
                        else
                        {
                            singe2 += items.Value[itemBase.Key];
                        }
                    }
                    else
                    {
                        // A time missing from any other leg drops that time from the result.
                        singe1 = null;
                        singe2 = null;
                        break;
                    }
                }
                // Only times where both sides exist with nonzero closes produce a candle, side 1
                // minus side 2, and only for "combcode"; if no time qualifies, ret gets no code
                // and no candle is added.
                if (singe1 != null && singe2 != null && singe1.ClosePx != 0 && singe2.ClosePx != 0)
                {
                    ret.Code = req.Code;
                    ret.ExchangeType = req.ExchangeType;
                    ret.RequestID = rsptcik.RequestID;
                    ret.CandleMode = rsptcik.CandleMode;
                    ret.CandlePeriod = rsptcik.CandlePeriod;
                    if (req.ExchangeType != "UserComb")
                    {
                        if (req.ExchangeType == "combcode")
                        {
                            // 期货套利
                            ret.Candle.Add(singe1 - singe2);
                        }
                    }
                }
            }
            return ret;
        }
    }
}
