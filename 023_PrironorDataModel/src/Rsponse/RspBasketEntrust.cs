using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Basket order reply. StockCode and EntrustCode are separate strings. EntrustNo and BatchNo
    /// are Int32, and BatchNo has the same name and type in RspBatchEntrust. Unset numbers read 0
    /// and strings read null.
    /// </summary>
    public class RspBasketEntrust
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///交易单元
        /// </summary>
        public String TradeUnit { get; set; }
        /// <summary>
        ///委托合同号
        /// </summary>
        public String EntrustReference { get; set; }
        /// <summary>
        ///会话编号
        /// </summary>
        public Int32 SessionNo { get; set; }
        /// <summary>
        ///订单代码
        /// </summary>
        public String StockCode { get; set; }
        /// <summary>
        ///委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///批量号
        /// </summary>
        public Int32 BatchNo { get; set; }
        /// <summary>
        ///合同编号
        /// </summary>
        public String EntrustCode { get; set; }
        /// <summary>
        ///交易市场
        /// </summary>
        public String ExchangeType { get; set; }
    }
}
