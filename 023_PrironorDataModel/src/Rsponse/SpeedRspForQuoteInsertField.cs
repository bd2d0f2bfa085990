/*
 * Reports a quote request insert through IRspErrorInfo and IRequest. It holds the account,
 * exchange and instrument, a status char, the request number and the error fields, all as plain
 * auto-properties.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 询价申报响应：SpeedRspForQuoteInsertField
    /// </summary>
    public class SpeedRspForQuoteInsertField : IRspErrorInfo, IRequest
    {
        public string AccountID { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public char OrderStatus { get; set; }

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
