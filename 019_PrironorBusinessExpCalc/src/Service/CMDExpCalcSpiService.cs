/*
 * Receives the calculation bridge's callbacks once CMDExpCalcService registers it. Create and
 * modify responses only log failures. K-line and trend responses look up the callback parked under
 * their request ID, remove it, and invoke it with the converted result. Pushed computed quotes are
 * converted to snapshots and handed to the service singleton.
 */
using CExpCalcMgrBridge;
using Prironor.Business.ExpCalc.Common;
using Prironor.DataModel.KLines;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;


namespace Prironor.Business.ExpCalc.Service
{
    public class CMDExpCalcSpiService : CCLRExpCalcSpi
    {
        #region 构造函数
        public CMDExpCalcSpiService() { }
        #endregion
        #region 回调函数
        public void OnRspActionUserInstrument(CSExpRspUserInstrumentField pUserInstrument, CSExpRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // A nonzero ErrorID is logged with the combination code; a success does nothing.
            if (pRspInfo.ErrorID != 0)
            {
                //响应修改错误
                NLogger.LogSysError("自由组合修改后,计算模块失败； 组合名称：" + pUserInstrument.InstrumentID + " 错误信息：" + pRspInfo.ErrorID + pRspInfo.ErrorMsg, "");
            }
        }

        public void OnRspCreateUserInstrument(CSExpRspUserInstrumentField pUserInstrument, CSExpRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            if (pRspInfo.ErrorID != 0)
            {
                //响应创建失败
                NLogger.LogSysError("自由组合创建,计算模块失败； 组合名称：" + pUserInstrument.InstrumentID + " 错误信息：" + pRspInfo.ErrorID + pRspInfo.ErrorMsg, "");
            }
        }

        public void OnRspCalcUserInstrumentKLine(CSExpKLineListField pKLineList, CSExpRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // With a nonzero ErrorID or an unknown ID nothing is invoked, and on error the stored
            // callback stays in the dictionary. bIsLast is not read: the first successful response
            // removes the entry, so a later one with the same ID finds nothing.
            if (pRspInfo.ErrorID == 0 && this.DepthKlineDataReceivedDic.ContainsKey(nRequestID))
            {
                Action<List<KLineData>> combKlinesAction = null;

                // TryRemove leaves the callback null if another thread removed the entry after the
                // check, and the test that follows handles that case.
                this.DepthKlineDataReceivedDic.TryRemove(nRequestID, out combKlinesAction);

                if (combKlinesAction != null)
                {
                    combKlinesAction(CMDMarketDataConvert.ConvertFromCSExpReqCalcKLineField(pKLineList));
                }
            }
        }

        public void OnRspQryUserDepthMarketData(CSExpDepthMarketDataField pDepthMarketData, CSExpRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            
        }

        public void OnRspCalcUserInstrumentTrend(CSExpTrendListField pTrendList, CSExpRspInfoField pRspInfo, int nRequestID, bool bIsLast)
        {
            // Same handling as the K-line response, using the trend dictionary.
            if (pRspInfo.ErrorID == 0 && this.DepthTrendDataReceivedDic.ContainsKey(nRequestID))
            {
                Action<List<TrendData>> combTrendsAction = null;

                this.DepthTrendDataReceivedDic.TryRemove(nRequestID, out combTrendsAction);

                if (combTrendsAction != null)
                {
                    combTrendsAction(CMDMarketDataConvert.ConvertFromCSExpReqCalcTrendField(pTrendList));
                }
            }
        }

        /// <summary>
        /// 更新后的行情
        /// </summary>
        /// <param name="pDepthMarketData"></param>
        public void OnRtnMarketData(CSExpDepthMarketDataField pDepthMarketData)
        {
            var calcedMarketData = CMDMarketDataConvert.ConvertFormCalcedMarketData(pDepthMarketData);
            // The service is reached through GetInstance rather than through a stored reference.
            CMDExpCalcService.GetInstance().OnRtnExpDepthMarketDataReceived(calcedMarketData);
        }
        #endregion



        //更新计算K线请求后的行情的Action
        public ConcurrentDictionary<int, Action<List<KLineData>>> DepthKlineDataReceivedDic = new ConcurrentDictionary<int, Action<List<KLineData>>>();
        //更新计算走势请求后的行情的Action
        public ConcurrentDictionary<int, Action<List<TrendData>>> DepthTrendDataReceivedDic = new ConcurrentDictionary<int, Action<List<TrendData>>>();
    }
}
