using System;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 请求查询深度市场行情的结构
    /// </summary>
    public class CSExpReqQryDepthMarketDataField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public String ExchangeID { set; get; }

        /// <summary>
        /// 交易代码
        /// </summary>
        public String InstrumentID { set; get; }
    }
}
