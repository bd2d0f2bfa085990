/*
 * Describes the response to a combination-action insert: identifiers for account, exchange,
 * instrument, strategy and position, the directions, volume, hedge types and status, plus the
 * shared request and error fields. All members are unchecked auto-properties.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Rsp请求：RspCombActionInsertField
    /// </summary>
    public class RspCombActionInsertField

    {
        public string AccountID
        {
            get;
            set;
        }
        public string CombOrderSysID
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }
        public string InstrumentID
        {
            get;
            set;
        }
        public string CombStrategyID
        {
            get;
            set;
        }

        /// <summary>
        /// Declared in short form, but it behaves exactly like the expanded properties around it.
        /// </summary>
        public string CombPositionID { get; set; }
        public char CombDirection
        {
            get;
            set;
        }
        public double OrderVolume
        {
            get;
            set;
        }
        public char HedgeType
        {
            get;
            set;
        }
        public char SecondHedgeType
        {
            get;
            set;
        }
        public char OrderStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Only an insert time is kept here; unlike RspCombActionField, this type has no insert
        /// date property.
        /// </summary>
        public int InsertTime { get; set; }

        public char Direction { get; set; }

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
