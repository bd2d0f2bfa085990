/*
 * Returns a combinable quantity as MaxOrderVolumeUnit for a given account, exchange, instrument,
 * strategy, position and direction. The request and error fields are exposed through IRspErrorInfo
 * and IRequest.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 可组合数量查询响应：SpeedRspQryCombVolumeField
    /// </summary>
    public class SpeedRspQryCombVolumeField : IRspErrorInfo, IRequest
    {
        public string AccountID { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public string CombStrategyID { get; set; }
        public string CombPositionID { get; set; }
        public char CombDirection { get; set; }
        /// <summary>
        /// Stored as a double; no unit conversion is done here.
        /// </summary>
        public double MaxOrderVolumeUnit { get; set; }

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
