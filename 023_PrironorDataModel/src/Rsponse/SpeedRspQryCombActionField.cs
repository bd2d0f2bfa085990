/*
 * Holds one row of a combination order query response, exposed through IRspErrorInfo and IRequest.
 * It carries identifiers, strategy, both directions, hedge type, volume, status, trading day,
 * insert date and time, an error message and the order source.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 组合委托查询响应：SpeedRspQryCombActionField
    /// </summary>
    public class SpeedRspQryCombActionField : IRspErrorInfo, IRequest
    {
        public string AccountID { get; set; }
        public string CombOrderSysID { get; set; }
        public string CombPositionID { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public string CombStrategyID { get; set; }
        public char Direction { get; set; }
        public char CombDirection { get; set; }
        public char HedgeType { get; set; }
        public double OrderVolume { get; set; }
        public char OrderStatus { get; set; }
        public int TradingDay { get; set; }
        public int InsertDate { get; set; }
        public int InsertTime { get; set; }
        /// <summary>
        /// ErrorMsg is separate from ErrorInfo; setting either leaves the other unchanged.
        /// </summary>
        public string ErrorMsg { get; set; }
        public char OrderSource { get; set; }

        public int RequestID { get; set; }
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
