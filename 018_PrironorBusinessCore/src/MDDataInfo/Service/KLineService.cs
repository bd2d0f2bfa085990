/*
 * Singleton front for chart code over KLineDataService. It reads and appends displayed K-line data
 * and turns range-candle responses into KLineInfo bars. Every call goes through
 * KLineDataService.GetInstance(), so the first use also creates that service and its snapshot
 * subscription.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.MDDataInfo.CalFunc;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.Generic;

namespace Prironor.Business.Core.MDDataInfo.Service
{
    public class KLineService
    {
        #region 私有成员
        /// <summary>
        /// Created on first GetInstance call.
        /// </summary>
        private static KLineService _KLienService;
        #endregion

        #region 属性
        public string SubID
        {
            // Fixed identifier, the same for every call.
            get { return "KLineService"; }
        }
        #endregion
        #region 构造函数
        private KLineService()
        {
           
        }
        #endregion

        #region 公有方法
        public static KLineService GetInstance()
        {
            if (_KLienService == null)
            {
                _KLienService = new KLineService();
            }
            return _KLienService;
        }

        /// <summary>
        /// 基础数据
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public RspKLinesField GetBaseData(string exchange, string code, KLinesType type)
        {
            // Get-or-create, so the result is never null and an unknown instrument gains an empty
            // cached entry.
            return KLineDataService.GetInstance().GetKLineData(exchange, code, type);
        }

        /// <summary>
        /// 曲线图订阅推送数据
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        /// <param name="type"></param>
        /// <param name="kList"></param>
        public void SetBaseData(string exchange, string code, KLinesType type, List<KLineInfo> kList)
        {            
            KLineDataService.GetInstance().SetKBaseData(exchange, code, type, kList);            
        }
     
        public void RspCandleByRangeRecv(RspCandleByRange value)
        {
            if (value == null)
                return;
            KLineInfo kData = new Prironor.DataModel.Hq.KLineInfo();
            // The period is cast through int, so its numeric values must line up with KLinesType.
            kData.KLineType = (KLinesType)(int)value.CandlePeriod;
            kData.ExchangeType = value.ExchangeType;
            kData.Code = value.Code;
            // TradingDate is taken straight from Date, with no move to the next trading day for
            // evening bars as CalTradingDate would apply.
            kData.TradingDate = value.Date;
            kData.Date = value.Date;
            kData.Time = value.DateTimestamp;
            kData.OpenPx = value.OpenPx;
            kData.HighPx = value.HighPx;
            kData.LowPx = value.LowPx;
            kData.ClosePx = value.ClosePx;
            kData.Settlement = value.Settlement;
            // OpenInterest is filled from the response's Amount field.
            kData.OpenInterest = value.Amount;
            kData.BusinessBalance = value.BusinessBalance;
            kData.BusinessAmount = value.BusinessAmount;
            // These fields are zeroed, so readers of previous-close, limit or average prices get 0
            // for bars built here.
            kData.PreClosePx = 0;
            kData.PrevSettlement = 0;
            kData.PreOpenInterest = 0;
            kData.UpperLimitPrice = 0;
            kData.LowerLimitPrice = 0;
            kData.AvgPx = 0;
            kData.WavgPx = 0;

            // Appends the bar to the displayed list for its exchange, code and type, then
            // publishes it.
            KLineDataService.GetInstance().SetKBaseData(kData.ExchangeType, kData.Code, kData.KLineType, kData);
        }
        #endregion
    }
}
