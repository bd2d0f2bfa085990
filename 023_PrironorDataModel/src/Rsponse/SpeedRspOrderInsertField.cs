/*
 * Carries the response to an order insert through IRspErrorInfo and IRequest. It holds account and
 * broker order identifiers, direction, offset and hedge flags, instrument and exchange, prices and
 * volumes, the order reference and system ID, session, status and a swap flag, plus the request
 * and error fields. It has no behaviour of its own.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：SpeedRspOrderInsertField
    /// </summary>
    public class SpeedRspOrderInsertField : IRspErrorInfo, IRequest

    {
        public string AccountID
        {
            get;
            set;
        }
        public string BrokerOrderID
        {
            get;
            set;
        }
        public char Direction
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }
        public char HedgeType
        {
            get;
            set;
        }
        public int InsertTime
        {
            get;
            set;
        }
        public string InstrumentID
        {
            get;
            set;
        }
        /// <summary>
        /// Volumes and prices are doubles with no range checks, and a zero here cannot be told
        /// apart from an unset value.
        /// </summary>
        public double MinVolume
        {
            get;
            set;
        }
        public char OffsetFlag
        {
            get;
            set;
        }
        /// <summary>
        /// OrderCommand is a double as declared; this class does not interpret it.
        /// </summary>
        public double OrderCommand
        {
            get;
            set;
        }
        public double OrderPrice
        {
            get;
            set;
        }
        /// <summary>
        /// OrderRef and OrderSysID are separate strings; nothing here ties one to the other.
        /// </summary>
        public string OrderRef
        {
            get;
            set;
        }
        public char OrderStatus
        {
            get;
            set;
        }
        public string OrderSysID
        {
            get;
            set;
        }
        public double OrderVolume
        {
            get;
            set;
        }
        public int SessionID
        {
            get;
            set;
        }
        public double SpringPrice
        {
            get;
            set;
        }
        public char SwapOrderFlag
        {
            get;
            set;
        }
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }


    }

}
