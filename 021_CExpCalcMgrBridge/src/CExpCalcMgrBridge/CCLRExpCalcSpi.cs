namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 计算器回调接口
    /// </summary>
    public interface CCLRExpCalcSpi
    {
        /// <summary>
        /// 权投合约创建请求响应
        /// </summary>
        /// <param name="pUserInstrument"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        void OnRspCreateUserInstrument(CSExpRspUserInstrumentField pUserInstrument, CSExpRspInfoField pRspInfo,
            int nRequestID, bool bIsLast);

        /// <summary>
        /// 权组合更新请求响应
        /// </summary>
        /// <param name="pUserInstrument"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        void OnRspActionUserInstrument(CSExpRspUserInstrumentField pUserInstrument, CSExpRspInfoField pRspInfo,
            int nRequestID, bool bIsLast);

        /// <summary>
        /// 查询期权深度度查询响应
        /// </summary>
        /// <param name="pDepthMarketData"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        void OnRspQryUserDepthMarketData(CSExpDepthMarketDataField pDepthMarketData, 
            CSExpRspInfoField pRspInfo,
                                        int nRequestID, bool bIsLast);

        /// <summary>
        /// 查询合约K线响应
        /// </summary>
        /// <param name="pKLineList"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        void OnRspCalcUserInstrumentKLine(CSExpKLineListField pKLineList, CSExpRspInfoField pRspInfo,
                                        int nRequestID, bool bIsLast);

        /// <summary>
        /// 查询合约走势Trend响应
        /// </summary>
        /// <param name="pKLineList"></param>
        /// <param name="pRspInfo"></param>
        /// <param name="nRequestID"></param>
        /// <param name="bIsLast"></param>
        void OnRspCalcUserInstrumentTrend(CSExpTrendListField pKLineList, CSExpRspInfoField pRspInfo,
                                        int nRequestID, bool bIsLast);

        /// <summary>
        /// 期权深度行情通知
        /// </summary>
        /// <param name="pDepthMarketData"></param>
        void OnRtnMarketData(CSExpDepthMarketDataField pDepthMarketData);
    }
}
