using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 期权数据管理适配器 (public方法封装)
    /// </summary>
    public interface CCLRExpMdAdptApi
    {
        /// <summary>
        /// 数据接口对象初始化
        /// 确保数据容器对象优先初始化
        /// </summary>
        /// <param name="pSpi"></param>
        void RegisterSpi(CCLRExpMdAdptSpi pSpi);

        /// <summary>
        /// 订阅行情。
        /// </summary>
        /// <param name="reqData">欲订阅行情的合约列表</param>
        /// <returns>代表成功订阅。</returns>
        int SubscribeQuote(List<CSExpReqDepthMarketDataField> reqData);

        /// <summary>
        /// 退订行情。
        /// </summary>
        /// <param name="reqData">欲退订行情的合约列表</param>
        /// <returns>代表成功退订。</returns>
        int UnSubscribeQuote(List<CSExpReqDepthMarketDataField> reqData);

        /// <summary>
        /// 查询期权的深度行情
        /// </summary>
        /// <param name="pReqQryDepthMarketData"></param>
        /// <returns></returns>
        int ReqQryMarketData(CSExpReqQryDepthMarketDataField pReqQryDepthMarketData);
    }
}
