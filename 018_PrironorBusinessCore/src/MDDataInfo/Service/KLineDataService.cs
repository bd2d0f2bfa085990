/*
 * Shared cache of K-line data between the quote client and the chart layer, keyed by instrument
 * code followed by exchange type. KBaseData holds one KLineBaseInfo of raw bars per instrument.
 * KLineData holds, per instrument and K-line type, the RspKLinesField that is displayed, whose
 * BaseDataList CCalKLineData builds from raw bars. Creating the instance fixes the current trading
 * date and subscribes OnHqRtn to snapshot notifications. Each snapshot updates the raw bars
 * through CUpdateKLineData and then recalculates the newest bar for each cached type of that
 * instrument. Queries use CheckKDataExist and Check to decide whether the cache can answer,
 * InitKData to start a response, and DealKData to fill it.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Prironor.Business.Core.MDDataInfo.Service
{
    class KLineDataService
    {
        #region 私有成员
        /// <summary>
        /// Created on first GetInstance call.
        /// </summary>
        private static KLineDataService _KLineDataService;
        /// <summary>
        /// Stored as a yyyyMMdd integer.
        /// </summary>
        private Int32 CurrDate;//当前交易日
        /// <summary>
        /// One entry per instrument regardless of K-line type, because the key has no type in it.
        /// </summary>
        private Dictionary<string, KLineBaseInfo> KBaseData;
        /// <summary>
        /// Inner map gives the displayed response per K-line type. InitKData compares its size with
        /// KBaseData to prune raw data.
        /// </summary>
        private Dictionary<string, Dictionary<KLinesType, RspKLinesField>> KLineData;
        #endregion

        #region 构造函数
        private KLineDataService()
        {
            // A nonzero trading date from PBoxContext takes precedence over the clock.
            if (PBoxContext.TradeDate != 0)
            {
                CurrDate = PBoxContext.TradeDate;
            }
            else
            {
                DateTime tradeDate = DateTime.Now;
                // From 21:00 onward the date moves to the next calendar day, so 21:30 on a Monday
                // yields Tuesday's yyyyMMdd. No weekend step is made here, so a Friday evening
                // yields Saturday.
                if (tradeDate.Hour >= 21)
                {
                    tradeDate = tradeDate.AddDays(1);
                }
                Int32.TryParse(tradeDate.ToString("yyyyMMdd"), out CurrDate);//交易日
            }

            KBaseData = new Dictionary<string, KLineBaseInfo>();
            KLineData = new Dictionary<string, Dictionary<KLinesType, RspKLinesField>>();

            // Because the subscription happens here, snapshots reach OnHqRtn from the first
            // GetInstance call onward.
            ClientService.GetInstance().RspQryHQSnapshotNotify += OnHqRtn;
        }
        #endregion

        #region 公有方法
        public static KLineDataService GetInstance()
        {
            if (_KLineDataService == null)
            {
                _KLineDataService = new KLineDataService();
            }
            return _KLineDataService;
        }

        /// <summary>
        /// 获取当前日期
        /// </summary>
        /// <returns></returns>
        public int GetCurrDate()
        {
            return CurrDate;
        }

        /// <summary>
        /// 获取当前交易日
        /// </summary>
        /// <returns></returns>
        public int GetTradingDate()
        {
            // Returns the same field as GetCurrDate.
            return CurrDate;
        }

        public uint CalTradingDate(uint date, uint time)
        {
            uint hour;
            // The time is padded to six digits so the first two are the hour: 93000 becomes
            // "093000", giving hour 9, and 213000 gives 21. Hours outside 21 to 23 return the date
            // unchanged. A failed parse leaves hour at 0, which also returns the date unchanged.
            uint.TryParse(time.ToString("D6").Substring(0, 2), out hour);
            if (hour >= 21 && hour <= 23)
            {
                DateTime dTemp;
                if (DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out dTemp))
                {
                    // A Friday bar moves three days to Monday and any other day moves one day. So
                    // Friday at 22:00 maps to Monday, and Tuesday at 21:15 maps to Wednesday.
                    dTemp = dTemp.AddDays(dTemp.DayOfWeek == DayOfWeek.Friday ? 3 : 1);
                    uint.TryParse(dTemp.ToString("yyyyMMdd", CultureInfo.InvariantCulture), out date);
                }
                else
                {
                    // A date that does not parse as yyyyMMdd is simply incremented as an integer.
                    ++date;
                }
            }
            return date;
        }

        /// <summary>
        /// 获取K线数据
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <returns></returns>
        public RspKLinesField GetKLineData(String szExchangeType, String szCode, KLinesType kType)
        {
            Dictionary<KLinesType, RspKLinesField> dicKLineType = null;
            RspKLinesField data = null;
            // Every lookup in this class builds the key the same way, code followed by exchange.
            // Get-or-create: the result is never null, and a new entry is registered so that
            // SetKBaseData and OnHqRtn later find it.
            String szKey = szCode + szExchangeType;
            if (KLineData.ContainsKey(szKey))
            {
                dicKLineType = KLineData[szKey];
                if (dicKLineType.ContainsKey(kType))
                {
                    data = dicKLineType[kType];

                }
                else
                {
                    data = new RspKLinesField();
                    dicKLineType.Add(kType, data);
                }
            }
            else
            {
                Dictionary<KLinesType, RspKLinesField> dic = new Dictionary<KLinesType, RspKLinesField>();
                data = new RspKLinesField();
                dic.Add(kType, data);
                KLineData.Add(szKey, dic);
            }
            return data;
        }

        /// <summary>
        /// 获取对应合约K线基础数据
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <param name="kType"></param>
        /// <returns></returns>
        public KLineBaseInfo GetKBaseInfo(String szExchangeType, String szCode, KLinesType kType, bool IsNew = true)
        {
            // With IsNew false, a missing instrument returns null and nothing is added. kType is
            // used only when a new entry is created.
            String szKey = szCode + szExchangeType;
            KLineBaseInfo baseInfo = null;
            if (KBaseData.ContainsKey(szKey))
            {
                baseInfo = KBaseData[szKey];
            }
            else
            {
                if (IsNew)
                {
                    baseInfo = new KLineBaseInfo(szCode, kType);
                    KBaseData.Add(szKey, baseInfo);
                }
            }          
            return baseInfo;
        }

        /// <summary>
        /// 获取K线单个查询结果
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public RspKLinesField GetKData(ReqKLinesField req)
        {
            RspKLinesField field = null;
            String szKey = req.Code + req.ExchangeType;
            // Returns the cached entry if present, otherwise a new response that is not registered
            // in KLineData.
            if (KLineData.ContainsKey(szKey) && KLineData[szKey].ContainsKey(req.KLineType))
            {
                field = KLineData[szKey][req.KLineType];
            }

            if (field == null)
            {
                field = new RspKLinesField();
            }
            // On a cached entry this overwrites its Req and RequestID in place, so later Check
            // calls compare against this request's range.
            field.Req = req;
            field.RequestID = req.RequestID;
            return field;
        }

        /// <summary>
        /// 按天获取分钟级别
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <param name="nDate"></param>
        /// <returns></returns>
        public List<KLineInfo> GetKBaseDataByDay(String szExchangeType, String szCode, Int32 nDate,KLinesType type)
        {
            // Never creates base data, so an unknown instrument returns null.
            KLineBaseInfo dataInfo = GetKBaseInfo(szExchangeType, szCode, type, false);
            if (dataInfo != null)
            { 
                // The current trading date is answered from today's list, which can be empty but
                // is not null. Any other date needs a HisData entry and returns null without one.
                if(CurrDate == nDate)
                {
                    return dataInfo.GetCurrDataList();
                }
                else
                {
                    if (dataInfo.HisData.ContainsKey(nDate))
                    {                        
                        return dataInfo.HisData[nDate];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按天获取天级别数据
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<KLineInfo> GetDateKBaseData(String szExchangeType, String szCode, KLinesType type)
        {
            // Returns the live sorted daily list, or null when the instrument has no base data.
            KLineBaseInfo dataInfo = GetKBaseInfo(szExchangeType, szCode, type, false);
            if (dataInfo != null)
            {
                return dataInfo.GetHisDateList();
            }
            return null;
        }

        /// <summary>
        /// 初始化KLine数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="srcHandleID"></param>
        /// <returns></returns>
        public RspKLinesField InitKData(ReqKLinesField obj, string srcHandleID = null)
        {
            // A fresh response that is not stored in KLineData. The request is attached and the
            // front accumulators are zeroed.
            RspKLinesField rsp = new RspKLinesField();
            try
            {
                String szKey = obj.Code + obj.ExchangeType;
                rsp.BaseDataList.Clear();
                rsp.FrontCurr.BusinessAmount = 0;
                rsp.FrontCurr.BusinessBalance = 0;
                rsp.FrontCurrDate.BusinessAmount = 0;
                rsp.FrontCurrDate.BusinessBalance = 0;
                rsp.srcHandleID = srcHandleID;

                rsp.Req = obj;

                int nCount = KLineData.Count;
                // Prunes raw data only when KBaseData exceeds KLineData by more than five. For
                // example, with 3 displayed entries and 9 raw entries, 9 - 3 = 6 > 5, so the first
                // raw key that has no displayed data and is not the requested key is removed. At
                // most one key is removed per call.
                if (KBaseData.Count - nCount > 5)//KBaseData存储数据 比 前端显示数超出5，需要清理异常数据
                {
                    String strKey = "";
                    foreach (String key in KBaseData.Keys)
                    {
                        if (!KLineData.ContainsKey(key) && key != szKey)
                        {
                            strKey = key;
                            break;
                        }                        
                    }

                    if (!String.IsNullOrEmpty(strKey)  && KBaseData.ContainsKey(strKey))
                    {
                        KBaseData.Remove(strKey);
                    }                   
                }

            }
            catch (Exception ex)
            {
                // Any exception is logged and the partly filled response is still returned.
                NLogger.LogSysError(ex, "InitKData");
            }
            return rsp;
        }

        /// <summary>
        /// K线数据查询是否存在需补充情况
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <param name="nBeginDate"></param>
        /// <param name="nEndDate"></param>
        /// <param name="KLineType"></param>
        /// <returns>true 不需要补充数据</returns>
        public bool CheckKDataExist(string szExchangeType, string szCode, Int32 nBeginDate, Int32 nEndDate, KLinesType KLineType, bool IsRefresh = false)
        {
            // true means the cache already covers the request, and false means a server query is
            // needed.
            bool ret = true;
            if (IsRefresh)
            {
                // A refresh drops the instrument from both maps and always reports false.
                DelKLineData(szCode, szExchangeType);
                ret = false;
            }
            else
            {
                // For daily-type bars, false when there is no base data or the daily list is
                // empty.
                if (KLineType == KLinesType.Day || KLineType == KLinesType.Week || KLineType == KLinesType.Month || KLineType == KLinesType.Year)
                {
                    KLineBaseInfo kBaseInfo = GetKBaseInfo(szExchangeType, szCode, KLineType, false);
                    if (kBaseInfo != null)
                    {
                        List<KLineInfo> dataList = kBaseInfo.GetHisDateList();
                        lock (dataList)
                        {
                            if (dataList.Count > 0)
                            {
                                KLineInfo beginField = dataList[0];
                                KLineInfo endField = dataList[dataList.Count - 1];

                                // A begin date before the first cached daily bar needs more data,
                                // unless IsEndQryDateData is set.
                                if (!kBaseInfo.IsEndQryDateData) //非 请求开始时间
                                {
                                    if (nBeginDate < beginField.Date)
                                        ret = false;
                                }

                                // An end date later than the current day bar's Date also needs
                                // more data.
                                if (nEndDate <= kBaseInfo.GetCurrData().Date)
                                {

                                }
                                else
                                {
                                    ret = false;
                                }
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else if (KLineType == KLinesType.Time || KLineType == KLinesType.OneMinute || KLineType == KLinesType.FiveMinute || KLineType == KLinesType.QuarterHour || KLineType == KLinesType.HalfHour || KLineType == KLinesType.Hour)
                {
                    int beginTime = nBeginDate;
                    int endTime = nEndDate;
                    // A zero begin or end narrows the check to the current trading date alone.
                    if (beginTime == 0 || endTime == 0)
                    {
                        beginTime = CurrDate;
                        endTime = CurrDate;
                    }

                    // Walks calendar days from begin to end, skipping Saturday and Sunday. The
                    // first weekday with no cached list gives false. For a range from a Friday to
                    // the next Monday, only Friday and Monday are checked.
                    for (DateTime dTemp = Util.IntToDate(beginTime); dTemp.DateToInt() <= endTime; dTemp = dTemp.AddDays(1.0))
                    {
                        String strWeek = dTemp.DayOfWeek.ToString();
                        if (strWeek == "Saturday" || strWeek == "Sunday")
                        {
                            continue;
                        }
                        List<KLineInfo> candleByRange = GetKBaseDataByDay(szExchangeType, szCode, dTemp.DateToInt(), KLineType);
                        if (candleByRange == null)
                        {
                            ret = false;
                            break;
                        }
                    }
                }
                else
                {
                    // Any other K-line type is never answered from the cache.
                    ret = false;
                }
            }
            return ret;
        }

    
        /// <summary>
        /// K线数据查询 check 用于查询重复验证用
        /// </summary>
        /// <param name="szExchangeType"></param>
        /// <param name="szCode"></param>
        /// <param name="nBeginDate"></param>
        /// <param name="nEndDate"></param>
        /// <param name="KLineType"></param>
        /// <returns></returns>
        public bool Check(string szExchangeType, string szCode, Int32 nBeginDate, Int32 nEndDate, KLinesType KLineType)
        {
            // true only when the cached response's request range contains the asked range. For
            // example, a cached range of 1 to 10 covers 3 to 8, but not 0 to 8 or 3 to 11.
            bool ret = false;
            String szKey = szCode + szExchangeType;
            if (KLineData.ContainsKey(szKey))
            {
                Dictionary<KLinesType, RspKLinesField> dicKLineType = KLineData[szKey];
                if (dicKLineType.ContainsKey(KLineType))
                {
                    RspKLinesField data = dicKLineType[KLineType];

                    if (data.Req != null && nBeginDate >= data.Req.BeginDate && nEndDate <= data.Req.EndDate)
                    {
                        ret = true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 处理查询K线数据
        /// </summary>
        /// <param name="rsp"></param>
        public void DealKData(RspKLinesField rsp)
        {
            // A response without its request is ignored, because the type and range come from Req.
            if (rsp == null || rsp.Req == null) return;            
            
            // Daily types: cached daily bars whose Date lies in the inclusive range are added to
            // BaseDataList with no front accumulator.
            if (rsp.Req.KLineType == KLinesType.Day || rsp.Req.KLineType == KLinesType.Week || rsp.Req.KLineType == KLinesType.Month || rsp.Req.KLineType == KLinesType.Year)
            {
                KLineBaseInfo kBaseInfo = GetKBaseInfo(rsp.Req.ExchangeType, rsp.Req.Code, rsp.Req.KLineType, false);
                if (kBaseInfo != null)
                {
                    List<KLineInfo> dataList = kBaseInfo.GetHisDateList();
                    // The lock is taken on the list instance returned by GetHisDateList.
                    lock (dataList)
                    {
                        foreach (KLineInfo obj in dataList)
                        {
                            if (obj.Date >= rsp.Req.BeginDate && obj.Date <= rsp.Req.EndDate)
                            {
                                CCalKLineData.CalculateDateKLineData(rsp.BaseDataList, rsp.Req.KLineType, obj, null);
                            }
                        }
                    }

                    // The current day's bar is added with FrontCurrDate only when its TradingDate
                    // equals the current trading date.
                    if (kBaseInfo.GetCurrData().TradingDate == GetTradingDate())
                    {
                        CCalKLineData.CalculateDateKLineData(rsp.BaseDataList, rsp.Req.KLineType, kBaseInfo.GetCurrData(), rsp.FrontCurrDate);
                    }
                }
            }
            else if (rsp.Req.KLineType == KLinesType.Time || rsp.Req.KLineType == KLinesType.OneMinute || rsp.Req.KLineType == KLinesType.FiveMinute || rsp.Req.KLineType == KLinesType.QuarterHour || rsp.Req.KLineType == KLinesType.HalfHour || rsp.Req.KLineType == KLinesType.Hour)
            {
                // Intraday types: every calendar day in the range, weekends included, and days
                // without cached bars are skipped.
                for (DateTime dTemp = Util.IntToDate((int)rsp.Req.BeginDate); dTemp.DateToInt() <= (int)rsp.Req.EndDate; dTemp = dTemp.AddDays(1.0))
                {
                    List<KLineInfo> candleByRange = GetKBaseDataByDay(rsp.Req.ExchangeType, rsp.Req.Code, dTemp.DateToInt(), rsp.Req.KLineType);
                    if (candleByRange == null)
                    {
                        continue;
                    }
                    // On the current trading day only the last bar passes true as the final flag.
                    // Bars of past days always pass false.
                    if (dTemp.DateToInt() == GetTradingDate())
                    {
                        for (int i = 0; i <= candleByRange.Count - 1; i++)
                        {
                            CCalKLineData.CalculateKLineData(rsp.BaseDataList, rsp.Req.KLineType, candleByRange[i], rsp.FrontCurr, i == candleByRange.Count - 1);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < candleByRange.Count; i++)
                        {
                            CCalKLineData.CalculateKLineData(rsp.BaseDataList, rsp.Req.KLineType, candleByRange[i], rsp.FrontCurr, false);
                        }
                    }
                }
            }           
        }

        /// <summary>
        /// 处理实时行情数据
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="isPush"></param>
        public void OnHqRtn(RspQryHQSnapshot obj, bool isPush)
        {
            // Snapshots that are null or have a zero timestamp are dropped.
            if (obj == null || obj.DataTimestamp == 0) return;

            String szKey = obj.Code + obj.ExchangeType;
            // Only instruments that already have base data are updated, because snapshots never
            // create it.
            KLineBaseInfo kInfo = GetKBaseInfo(obj.ExchangeType, obj.Code, KLinesType.OneMinute, false);
            if (kInfo != null)
            {
                int nUpdateCode = CUpdateKLineData.UpdateKLineData_Rtn(kInfo, obj);//返回值 结果（0 更新还是增加的返回）（1 当天无数据插入）（-1 不处理）
                if (nUpdateCode == -1)
                    return;
                else if (nUpdateCode == 1)
                {
                    // No bars exist for today, so today's one-minute bars are requested from the
                    // server with OnKLines as the callback.
                    ReqKLinesStruct reqStrt = new ReqKLinesStruct();
                    reqStrt.Code = obj.Code;
                    reqStrt.HqTypeCode = obj.ExchangeType;
                    reqStrt.StartData = (uint)CurrDate;
                    reqStrt.EndData = (uint)CurrDate;

                    reqStrt.CandlePeriod = KLinesType.OneMinute;
                    reqStrt.CandleMode = KlinesMode.NotUseRange;

                    ClientService.GetInstance().ReqKLines(reqStrt, OnKLines);
                }
                else if (nUpdateCode == 0)
                {
                    ReqKLinesField reqField = new ReqKLinesField()
                    {
                        Code = obj.Code,
                        ExchangeType = obj.ExchangeType,
                        BeginDate = (uint)CurrDate,
                        EndDate = (uint)CurrDate,
                        KLineType = KLinesType.OneMinute,
                        KLineMode = KlinesMode.NotUseRange,
                    };
                    // GetKData sets reqField as Req on the cached one-minute entry, or on a new
                    // unregistered one. The check below therefore passes with KLineType OneMinute,
                    // and that entry's stored range becomes the current day.
                    RspKLinesField field = KLineDataService.GetInstance().GetKData(reqField);

                    if (field.Req != null && field.Req.Code == obj.Code)
                    {
                        if (field.Req.KLineType == KLinesType.Day || field.Req.KLineType == KLinesType.Week || field.Req.KLineType == KLinesType.Month || field.Req.KLineType == KLinesType.Year)
                        {
                            KLineInfo info = CCalKLineData.CalculateDateKLineData(field.BaseDataList, field.Req.KLineType, kInfo.GetCurrData(), field.FrontCurrDate);
                            UcfContext.EventAggregator.Publish(info, true, "", field.srcHandleID);
                        }
                        else if (field.Req.KLineType == KLinesType.Time || field.Req.KLineType == KLinesType.OneMinute || field.Req.KLineType == KLinesType.FiveMinute || field.Req.KLineType == KLinesType.QuarterHour || field.Req.KLineType == KLinesType.HalfHour || field.Req.KLineType == KLinesType.Hour)
                        {
                           // Recalculates the last intraday bar into the one-minute display list
                           // and publishes the result.
                           KLineInfo info = CCalKLineData.CalculateKLineData(field.BaseDataList, field.Req.KLineType, kInfo.GetLastCurrKLine(), field.FrontCurr, true);
                           UcfContext.EventAggregator.Publish(info); //实时数据推送
                        }
                    }

                    // Then every cached type of the instrument is recalculated, daily types from
                    // the current day bar and intraday types from the last intraday bar, without
                    // publishing.
                    if (KLineData.ContainsKey(szKey))
                    {
                        foreach (var fieldValues in KLineData[szKey].Values)
                        {
                            RspKLinesField tempField = fieldValues;
                            if (tempField.Req != null && tempField.Req.Code == obj.Code)
                            {
                                if (tempField.Req.KLineType == KLinesType.Day || tempField.Req.KLineType == KLinesType.Week || tempField.Req.KLineType == KLinesType.Month || tempField.Req.KLineType == KLinesType.Year)
                                {
                                    CCalKLineData.CalculateDateKLineData(tempField.BaseDataList, tempField.Req.KLineType, kInfo.GetCurrData(), tempField.FrontCurrDate);
                                }
                                else if (tempField.Req.KLineType == KLinesType.Time || tempField.Req.KLineType == KLinesType.OneMinute || tempField.Req.KLineType == KLinesType.FiveMinute || tempField.Req.KLineType == KLinesType.QuarterHour || tempField.Req.KLineType == KLinesType.HalfHour || tempField.Req.KLineType == KLinesType.Hour)
                                {
                                    CCalKLineData.CalculateKLineData(tempField.BaseDataList, tempField.Req.KLineType, kInfo.GetLastCurrKLine(), tempField.FrontCurr, true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 曲线图订阅推送数据
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="kList"></param>
        public void SetKBaseData(String exchange, String code, KLinesType type, List<KLineInfo> kList)
        {
            // A null list is ignored. Each bar goes through the single-bar overload, so each one
            // is published separately.
            if (kList == null)
                return;
            foreach (KLineInfo info in kList)
            {
                SetKBaseData(exchange, code, type, info);
            }
        }

        /// <summary>
        /// 曲线图订阅推送数据
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="kData"></param>
        public void SetKBaseData(String exchange, String code, KLinesType type, KLineInfo kData)
        {
            if (kData == null)
                return;

            String szKey = code + exchange;
            Dictionary<KLinesType, RspKLinesField> dicKLineType = null;
            if (KLineData.ContainsKey(szKey))
            {
                dicKLineType = KLineData[szKey];
                RspKLinesField data = null;
                if (dicKLineType.ContainsKey(type))
                {
                    data = dicKLineType[type];
                }
                else
                {
                    data = new RspKLinesField();
                    dicKLineType.Add(type, data);
                }

                // Appended with no ordering or duplicate check.
                data.BaseDataList.Add(kData);
            }
            else
            {
                RspKLinesField data = new RspKLinesField();
                data.BaseDataList.Add(kData);

                dicKLineType = new Dictionary<KLinesType, RspKLinesField>();
                dicKLineType.Add(type, data);
                KLineData.Add(szKey, dicKLineType);                   
            }

            // Each stored bar is published to the event aggregator with false as the second
            // argument.
            UcfContext.EventAggregator.Publish(kData, false);
        }

        /// <summary>
        /// Replaces the response only when both the instrument and the type are already cached.
        /// Otherwise nothing changes.
        /// </summary>
        public void SetKLineData(String exchange, String code, KLinesType type, RspKLinesField kData)
        {
            String szKey = code + exchange;
            if (KLineData.ContainsKey(szKey))
            {
                Dictionary<KLinesType, RspKLinesField> dicKLineType = KLineData[szKey];
                if (dicKLineType.ContainsKey(type))
                {
                    dicKLineType[type] = kData;
                }
            }
        }

        /// <summary>
        /// 删除合约K线数据
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        public void DelKLineData(String code, String exchange)
        {
            String szKey = code + exchange;
            // The concatenated key is blank only when code and exchange are both empty or
            // whitespace. A null code and a null exchange also give an empty string here.
            if (String.IsNullOrWhiteSpace(szKey))
                return;
            KLineData.Remove(szKey);
            KBaseData.Remove(szKey);
        }

        /// <summary>
        /// Callback passed to ReqKLines in OnHqRtn. The cast throws if data is not an RspKLines.
        /// </summary>
        private void OnKLines(object data, bool isLast)
        {
            RspKLines temp = (RspKLines)data;
        }

        #endregion
    }
}
