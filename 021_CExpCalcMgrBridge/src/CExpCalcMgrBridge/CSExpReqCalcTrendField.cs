using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 单字段一段时间走势数据
    /// </summary>
    public class CSExpReqCalcTrendField
    {
        /// <summary>
        /// 交易地址
        /// </summary>
        public string TradeAddress { set; get; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { set; get; }

        /// <summary>
        /// 用户自定义合约
        /// </summary>
        public string UserInstrumentID { set; get; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { set; get; }

        /// <summary>
        /// 合约代码 学生软件合约代码
        /// </summary>
        public string InstrumentID { set; get; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string ProductID { set; get; }

        /// <summary>
        /// 走势数据集，当前只提供一个走势数据集，为了与行情进行反算
        /// </summary>
        public List<CSExpTrendListField> TrendList { set; get; }
    };
}
