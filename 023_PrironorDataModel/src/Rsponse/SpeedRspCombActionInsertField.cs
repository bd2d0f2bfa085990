/*
 * Implements IRequest and IRspErrorInfo with plain auto-properties, so this combination insert
 * response can be passed through either interface. It carries identifiers, direction, hedge type,
 * status, volume and insert time.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合申报响应：SpeedRspCombActionInsertField
    /// </summary>
    public class SpeedRspCombActionInsertField : IRequest, IRspErrorInfo
    {
        public string AccountID { get; set; }
        public char CombDirection { get; set; }
        public string CombOrderSysID { get; set; }
        public string CombPositionID { get; set; }
        public string CombStrategyID { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public char HedgeType { get; set; }
        public int InsertTime { get; set; }
        public string InstrumentID { get; set; }
        public char OrderStatus { get; set; }
        /// <summary>
        /// Volume is a double, matching the other combination responses.
        /// </summary>
        public double OrderVolume { get; set; }
        public int RequestID { get; set; }
    }
}
