/*
 * Describes one trade fill as read-write properties over private fields. The members are
 * identifier strings, int branch, volume, date, time and session values, double prices and
 * commission, and char flags marked for 2-byte interop marshaling. Each accessor only stores or
 * returns its field, so trade and order figures sit side by side with no link or check between
 * them. Unset members read as null, zero or '\0'.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcTradeField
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
        /// BrokerOrderID, TradeID and OrderSysID are separate strings, and the class checks none of
        /// them for presence or uniqueness.
        /// </summary>
        private string _BrokerOrderID;
        public string BrokerOrderID
        {
            get { return _BrokerOrderID; }
            set { _BrokerOrderID = value; }
        }

        private string _TradeID;
        public string TradeID
        {
            get { return _TradeID; }
            set { _TradeID = value; }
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
            // Under interop this accessor passes the char as a 2-byte unsigned integer; managed
            // reads and writes behave as for any char property.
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
        /// Trade and order values are not reconciled. TradeVolume 3, OrderVolume 10 and
        /// TotalTradeVolume 2 can coexist, although the single fill alone exceeds the running
        /// total.
        /// </summary>
        private double _TradePrice;
        public double TradePrice
        {
            get { return _TradePrice; }
            set { _TradePrice = value; }
        }

        private int _TradeVolume;
        public int TradeVolume
        {
            get { return _TradeVolume; }
            set { _TradeVolume = value; }
        }

        private int _OrderVolume;
        public int OrderVolume
        {
            get { return _OrderVolume; }
            set { _OrderVolume = value; }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return _OrderPrice; }
            set { _OrderPrice = value; }
        }

        private int _TotalTradeVolume;
        public int TotalTradeVolume
        {
            get { return _TotalTradeVolume; }
            set { _TotalTradeVolume = value; }
        }

        /// <summary>
        /// OrderStatus is stored as given and is not updated when the volume fields change.
        /// </summary>
        private char _OrderStatus;
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OrderStatus; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OrderStatus = value; }
        }

        /// <summary>
        /// TradingDay, TradeDate and TradeTime are raw ints with no format or ordering check.
        /// </summary>
        private int _TradingDay;
        public int TradingDay
        {
            get { return _TradingDay; }
            set { _TradingDay = value; }
        }

        private int _TradeDate;
        public int TradeDate
        {
            get { return _TradeDate; }
            set { _TradeDate = value; }
        }

        private int _TradeTime;
        public int TradeTime
        {
            get { return _TradeTime; }
            set { _TradeTime = value; }
        }

        /// <summary>
        /// Commission is a double stored as set; it is not computed from TradePrice, TradeVolume or
        /// any rate.
        /// </summary>
        private double _Commission;
        public double Commission
        {
            get { return _Commission; }
            set { _Commission = value; }
        }

        private string _OrderSysID;
        public string OrderSysID
        {
            get { return _OrderSysID; }
            set { _OrderSysID = value; }
        }

        /// <summary>
        /// OrderRef and SessionID are set independently, and the class never combines them.
        /// </summary>
        private string _OrderRef;
        public string OrderRef
        {
            get { return _OrderRef; }
            set { _OrderRef = value; }
        }

        private int _SessionID;
        public int SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }

    }
}
