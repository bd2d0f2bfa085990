using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
    /// <summary>
    /// 单合约一段时间内的刻度点数据
    /// </summary>
    public class CSExpReqCalcKLineField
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
        /// 合约代码
        /// </summary>
        public string InstrumentID { set; get; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string ProductID { set; get; }

        /// <summary>
        /// 刻度点时间集
        /// </summary>
        public List<CSExpKLineListField> KLineList { set; get; }
    }
}
