using System;
using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// K线刻度点集
    /// </summary>
    public class CSExpKLineListField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public String ExchangeID { set; get; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public String InstrumentID { set; get; }

        /// <summary>
        /// 相应的K线数据
        /// </summary>
        public List<CSExpKLineDataField> KLineData { set; get; }
    };


    /// <summary>
    /// 请求查询深度市场行情为Api设计的结构
    /// </summary>
    public class CSExpReqQryUserDepthMarketDataField
    {
        /// <summary>
        /// 交易地址
        /// </summary>
        public String TradeAddress { set; get; }

        /// <summary>
        /// These strings are the same request fields as CSExpReqCalcKLineField, minus ProductID.
        /// </summary>
        public String OperatorNo { set; get; }

        public String UserInstrumentID { set; get; }

        public String ExchangeID{ set; get; }

        public String InstrumentID { set; get; }
    }
}
