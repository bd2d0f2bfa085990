/*
 * Carries one order's state as mutable properties, each wrapping a private field. The members are
 * identifier and message strings, int branch, volume, date, time, session and command values,
 * double prices, and char flags marked for 2-byte marshaling. No accessor validates input or
 * updates another member, so status, volumes and prices stay consistent only if callers set them
 * together. A fresh instance holds null strings, zero numbers and '\0' chars.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcOrderField
    {
        private string _BrokerID;
        public string BrokerID
        {
            get { return _BrokerID; }
            set { _BrokerID = value; }
        }

        private int _BranchNo;
        public int BranchNo
        {
            get { return _BranchNo; }
            set { _BranchNo = value; }
        }

        private string _OperatorNo;
        public string OperatorNo
        {
            get { return _OperatorNo; }
            set { _OperatorNo = value; }
        }

        private string _FundAccount;
        public string FundAccount
        {
            get { return _FundAccount; }
            set { _FundAccount = value; }
        }

        /// <summary>
        /// BrokerOrderID is an unchecked string and is not compared with ConfirmId or OrderRef.
        /// </summary>
        private string _BrokerOrderID;
        public string BrokerOrderID
        {
            get { return _BrokerOrderID; }
            set { _BrokerOrderID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        private string _InstrumentID;
        public string InstrumentID
        {
            get { return _InstrumentID; }
            set { _InstrumentID = value; }
        }

        private char _Direction;
        public char Direction
        {
            // When the getter or setter is reached through interop, MarshalAs U2 sends this char
            // as a 2-byte unsigned integer; managed callers are unaffected.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _Direction; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _Direction = value; }
        }

        private char _OffsetFlag;
        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OffsetFlag; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OffsetFlag = value; }
        }

        private char _HedgeType;
        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _HedgeType; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _HedgeType = value; }
        }

        /// <summary>
        /// OrderVolume, TotalTradeVolume and CancelVolume are independent. OrderVolume 10 with
        /// TotalTradeVolume 8 and CancelVolume 5 is stored even though 8 + 5 gives 13.
        /// </summary>
        private int _OrderVolume;
        public int OrderVolume
        {
            get { return _OrderVolume; }
            set { _OrderVolume = value; }
        }

        /// <summary>
        /// TradePrice and OrderPrice are separate doubles; a trade price is never copied from or
        /// checked against the order price.
        /// </summary>
        private double _TradePrice;
        public double TradePrice
        {
            get { return _TradePrice; }
            set { _TradePrice = value; }
        }

        private int _TotalTradeVolume;
        public int TotalTradeVolume
        {
            get { return _TotalTradeVolume; }
            set { _TotalTradeVolume = value; }
        }

        private int _CancelVolume;
        public int CancelVolume
        {
            get { return _CancelVolume; }
            set { _CancelVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return _OrderPrice; }
            set { _OrderPrice = value; }
        }

        /// <summary>
        /// OrderStatus and ForceCloseReason accept any char, and changing the status does not touch
        /// the volumes or ErrorMsg.
        /// </summary>
        private char _OrderStatus;
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OrderStatus; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OrderStatus = value; }
        }

        private char _ForceCloseReason;
        public char ForceCloseReason
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _ForceCloseReason; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _ForceCloseReason = value; }
        }

        /// <summary>
        /// TradingDay, InsertDate and InsertTime are raw ints with no format or ordering check.
        /// </summary>
        private int _TradingDay;
        public int TradingDay
        {
            get { return _TradingDay; }
            set { _TradingDay = value; }
        }

        private int _InsertDate;
        public int InsertDate
        {
            get { return _InsertDate; }
            set { _InsertDate = value; }
        }

        private int _InsertTime;
        public int InsertTime
        {
            get { return _InsertTime; }
            set { _InsertTime = value; }
        }

        private string _ConfirmId;
        public string ConfirmId
        {
            get { return _ConfirmId; }
            set { _ConfirmId = value; }
        }

        /// <summary>
        /// SessionID is an int and OrderRef a string, set independently; the class does not combine
        /// them.
        /// </summary>
        private int _SessionID;
        public int SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }

        private string _OrderRef;
        public string OrderRef
        {
            get { return _OrderRef; }
            set { _OrderRef = value; }
        }

        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

        /// <summary>
        /// OrderCommand and MinVolume are plain ints, and MinVolume is not compared with
        /// OrderVolume.
        /// </summary>
        private int _OrderCommand;
        public int OrderCommand
        {
            get { return _OrderCommand; }
            set { _OrderCommand = value; }
        }

        private int _MinVolume;
        public int MinVolume
        {
            get { return _MinVolume; }
            set { _MinVolume = value; }
        }

        /// <summary>
        /// SpringPrice is an unchecked double, zero until set.
        /// </summary>
        private double _SpringPrice;
        public double SpringPrice
        {
            get { return _SpringPrice; }
            set { _SpringPrice = value; }
        }

        /// <summary>
        /// SwapOrderFlag, the last char flag, follows the same interop marshaling rule and defaults
        /// to '\0'.
        /// </summary>
        private char _SwapOrderFlag;
        public char SwapOrderFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _SwapOrderFlag; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _SwapOrderFlag = value; }
        }

    }
}
