/*
 * Holds the response to an exercise order action: account, exchange, broker order and exercise
 * order identifiers, the exercise reference, a status char, a session number and an action
 * reference, plus the shared request and error fields. All are plain auto-properties.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Rsp反回：RspExerciseOrderActionField
    /// </summary>
    public class RspExerciseOrderActionField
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
        public char OrderStatus
        {
            get;
            set;
        }
        /// <summary>
        /// SessionID and the reference strings are kept exactly as given; nothing here links them
        /// or checks them against each other.
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }
        public string ExecOrderActionRef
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
