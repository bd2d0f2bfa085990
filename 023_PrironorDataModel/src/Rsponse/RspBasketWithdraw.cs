using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Basket withdraw reply. EntrustNo and OldEntrustNo are both Int32, and nothing here links
    /// them. Unlike RspBatchEntrust, this reply has no BatchNo.
    /// </summary>
    public class RspBasketWithdraw
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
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
        ///交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///原始委托序号
        /// </summary>
        public Int32 OldEntrustNo { get; set; }
    }
}
