/*
 * Holds one exercise order row from an RspExpireSerialQry query: identifiers, exercise type, hedge
 * type, instrument and underlying, position direction, offset flag, status, volume, frozen margin
 * and commission, and insert date and time. It also carries the request and error fields.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{

    /// <summary>
    /// Rsp请求：RspExpireSerialQry
    /// </summary>
    public class RspExpireSerialQry
    {
		public string AccountID
		{
			get;
			set;
		}
		/// <summary>
		/// ErrorMsg is independent of ErrorInfo below; this class never copies one into the other.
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
        public string InstrumentName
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
		public string UnderlyingInstrID
		{
			get;
			set;
		}
        public char PositionDirection
        {
            get;
            set;
        }

        /// <summary>
        /// Frozen margin and frozen commission are stored as the doubles given; nothing here
        /// derives them from volume or price.
        /// </summary>
        public double FrozenMargin { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char OffsetFlag { get; set; }

        public double FrozenCommission { get; set; }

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
