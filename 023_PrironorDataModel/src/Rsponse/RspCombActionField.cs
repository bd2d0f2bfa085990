/*
 * Holds one combination-action record: account, exchange and instrument identifiers, combination
 * direction and position, hedge types, order source and status, volume, dates and time, plus the
 * shared request number and error fields. It is a plain property bag with no behaviour, so any
 * consumer must interpret the char codes and integer dates itself.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspCombActionField
    /// </summary>
    public class RspCombActionField
    {
        public string AccountID
        {
            get;
            set;
        }
        public char CombDirection
        {
            get;
            set;
        }
        public string CombOrderSysID
        {
            get;
            set;
        }
        public string CombPositionID
        {
            get;
            set;
        }
        public char Direction
        {
            get;
            set;
        }
        /// <summary>
        /// ErrorMsg is a separate property from ErrorInfo below; setting one never touches the
        /// other.
        /// </summary>
        public string ErrorMsg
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
        /// <summary>
        /// Insert date and time are separate integers with no combined timestamp and no validation.
        /// </summary>
        public int InsertDate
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
        public char OrderSource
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
        /// OrderVolume is a double rather than an integer, so fractional values pass through
        /// unchanged.
        /// </summary>
        public double OrderVolume
        {
            get;
            set;
        }
        public int TradingDay
        {
            get;
            set;
        }

        public char SecondHedgeType { get; set; }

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
