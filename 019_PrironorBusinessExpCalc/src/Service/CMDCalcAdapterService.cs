/*
 * Serves as the quote adapter of the calculation bridge. The bridge's subscribe, unsubscribe and
 * query calls are forwarded to ClientService under this object's own QuoteSubscriber. Every
 * snapshot pushed to that subscriber is converted to a bridge depth record and passed to the SPI
 * set through RegisterSpi. Dispose undoes the event hookup made in the constructor.
 */
using CExpCalcMgrBridge;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;
using Prironor.Business.ExpCalc.Common;
using Prironor.DataModel.KLines;

namespace Prironor.Business.ExpCalc.Service
{
    /// <summary>
    /// 行情适配器服务类
    /// </summary>
    public class CMDCalcAdapterService : CCLRExpMdAdptApi, IQuoteSubscriber
    {
        /// <summary>
        /// Receiver of converted quotes; until RegisterSpi sets it, incoming pushes are dropped.
        /// </summary>
        private CCLRExpMdAdptSpi _cmdCalcAdaterSpi;

        public QuoteSubscriber QuoteSubscriber { get; set; }
        /// <summary>
        /// 存放行情键值对：key = Exchange，value = code List
        /// </summary>
        private ConcurrentDictionary<string, List<string>> _subMarketDataDictionary = new ConcurrentDictionary<string, List<string>>();

        public CMDCalcAdapterService() {
            // Subscriptions are requested with this subscriber object, so their pushes reach
            // HqApiObject_OnHQReceived through QuotePushReceived.
            this.QuoteSubscriber = new QuoteSubscriber { Subscriber = "CMDCalcAdapterService" };//注册订阅者服务
            QuoteSubscriber.QuotePushReceived += new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot,bool>(HqApiObject_OnHQReceived);
        }

        public void Dispose()
        {
            // Removing a newly created delegate works because delegate equality compares target
            // and method, so this detaches the handler added in the constructor.
            QuoteSubscriber.QuotePushReceived -= new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>(HqApiObject_OnHQReceived);
        }

        /// <summary>
        /// 行情里的SPI注册
        /// </summary>
        /// <param name="pSpi"></param>
        public void RegisterSpi(CCLRExpMdAdptSpi pSpi)
        {
            _cmdCalcAdaterSpi = pSpi;
        }

        /// <summary>
        /// 注册行情快照订阅
        /// </summary>
        /// <param name="reqData"></param>
        /// <returns></returns>
        public int SubscribeQuote(List<CSExpReqDepthMarketDataField> reqData)
        {
            // Returns 0 in every case; no result is kept per item.
            int ret = 0;

            foreach (var depthMarketData in reqData)
            {
                // Sends one request per entry, in list order; an empty list sends nothing.
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, depthMarketData.InstrumentID, depthMarketData.ExchangeID);
            }
            return ret;
        }

        /// <summary>
        /// 取消行情快照订阅
        /// </summary>
        /// <param name="reqData"></param>
        /// <returns></returns>
        public int UnSubscribeQuote(List<CSExpReqDepthMarketDataField> reqData)
        {
            int ret = 0;

            foreach (var depthMarketData in reqData)
            {
                ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, depthMarketData.InstrumentID, depthMarketData.ExchangeID);
            }
            return ret;
        }

        /// <summary>
        /// 查询行情，请求远程行情服务
        /// </summary>
        /// <param name="reqMarket"></param>
        /// <returns></returns>
        public int ReqQryMarketData(CSExpReqQryDepthMarketDataField reqMarket)
        {
            // Forwards only the instrument and exchange, and returns 0 whatever the request's
            // outcome.
            ClientService.GetInstance().ReqQuoteQry(reqMarket.InstrumentID, reqMarket.ExchangeID);
            return 0;
        }

        /// <summary>
        /// 行情推送完成，调用计算模块进行计算
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="isPush"></param>
        private void HqApiObject_OnHQReceived(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot snapshot,bool isPush)
        {
            // isPush is not read, so both of its values are handled alike.
            if (_cmdCalcAdaterSpi != null)
            {
                //自由组合和组合商品推送的行情都走计算模块
                var depthMarketData = CMDMarketDataConvert.ConvertToCalcedMarketData(snapshot);
                {
                    _cmdCalcAdaterSpi.OnRtnMarketData(depthMarketData);
                }
            }
        }

        /// <summary>
        /// True only when the exchange key exists, its list is non-null, and the list contains the
        /// code. List.Contains compares with ordinal, case-sensitive string equality.
        /// </summary>
        private bool MatchSubSnapshot(string exchange, string code)
        {
            bool ret = false;
            if (_subMarketDataDictionary.ContainsKey(exchange) && _subMarketDataDictionary[exchange] != null)
            {
                if (_subMarketDataDictionary[exchange].Contains(code))
                {
                    ret = true;
                }
            }
            return ret;
        }
    }
}
