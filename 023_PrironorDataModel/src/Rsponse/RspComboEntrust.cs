using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Reply to a batch order. BatchNo ties it to the batch, while EntrustNo, EntrustReference and
    /// SessionNo identify the order placed. EntrustTime is an int, like the other times in these
    /// replies.
    /// </summary>
    public class RspComboEntrust
    {
        public int RequestID { get; set; }
        /// <summary>
        /// 批次编号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 委托校验字符
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 会话代码
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

    }

}
