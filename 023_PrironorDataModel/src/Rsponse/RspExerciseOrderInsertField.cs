/*
 * Describes the response to an exercise order insert: account, exchange, broker order and exercise
 * order identifiers, the exercise reference and type, hedge type, instrument, status, volume,
 * insert time and session, plus the request and error fields. It has no logic; every member is an
 * auto-property.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Rsp新义请求:RspExerciseOrderInsertField
    /// </summary>
    public class RspExerciseOrderInsertField 

    {

        public string AccountID
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }
        public string BrokerOrderID
        {
            get;
            set;
        }
        public string ExerciseOrderSysID
        {
            get;
            set;
        }
        public string ExerciseRef
        {
            get;
            set;
        }
        public char ExerciseType
        {
            get;
            set;
        }
        public char HedgeType
        {
            get;
            set;
        }
        /// <summary>
        /// Only a time is stored; this response has no insert date member.
        /// </summary>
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
        public char OrderStatus
        {
            get;
            set;
        }
        /// <summary>
        /// OrderVolume is a double, so the type does not force a whole number of units.
        /// </summary>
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

        /// <summary>
        /// ETF行权使用，表示是否平仓
        /// </summary>
        public char CloseFlag
        {
            get;
            set;

        }

    }

}
