/*
 * Describes one exercise request as mutable properties backed by private fields. The members are
 * identifier strings, int session, volume, date and time values, char flags and two double
 * pre-frozen amounts. Every accessor passes values straight through, so the class enforces no
 * format, range or consistency between members, and a fresh instance holds null strings, zeros and
 * '\0' chars. Only the char properties are marked with MarshalAs, and those attributes apply
 * solely when the accessors are reached through interop.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcExerciseField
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
        /// ExerciseOrderSysID, BrokerOrderID, SessionID and ExerciseRef are independent fields;
        /// nothing here ties them together or checks that any of them is unique or non-empty.
        /// </summary>
        private string _ExerciseOrderSysID;
        public string ExerciseOrderSysID
        {
            get { return _ExerciseOrderSysID; }
            set { _ExerciseOrderSysID = value; }
        }

        private string _BrokerOrderID;
        public string BrokerOrderID
        {
            get { return _BrokerOrderID; }
            set { _BrokerOrderID = value; }
        }

        private int _SessionID;
        public int SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }

        private string _ExerciseRef;
        public string ExerciseRef
        {
            get { return _ExerciseRef; }
            set { _ExerciseRef = value; }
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

        private char _HedgeType;
        public char HedgeType
        {
            // Under interop this char is marshaled as a 2-byte unsigned integer; in-process
            // managed code sees an ordinary char.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _HedgeType; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _HedgeType = value; }
        }

        private char _ExerciseType;
        public char ExerciseType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _ExerciseType; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _ExerciseType = value; }
        }

        /// <summary>
        /// OrderVolume is an unconstrained int, so zero or negative volumes are stored without
        /// complaint.
        /// </summary>
        private int _OrderVolume;
        public int OrderVolume
        {
            get { return _OrderVolume; }
            set { _OrderVolume = value; }
        }

        private char _OrderStatus;
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OrderStatus; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OrderStatus = value; }
        }

        /// <summary>
        /// InsertDate and InsertTime are kept as separate ints with no format check; the class
        /// neither combines nor converts them.
        /// </summary>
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

        /// <summary>
        /// ErrorMsg is an independent string; setting it does not change OrderStatus or any other
        /// member.
        /// </summary>
        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return _UnderlyingInstrID; }
            set { _UnderlyingInstrID = value; }
        }

        /// <summary>
        /// OrderSource, CloseFlag and OffsetFlag, like the other char flags, accept any char,
        /// including '\0', which is also their unset value.
        /// </summary>
        private char _OrderSource;
        public char OrderSource
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OrderSource; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OrderSource = value; }
        }

        private char _CloseFlag;
        public char CloseFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _CloseFlag; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _CloseFlag = value; }
        }

        private char _OffsetFlag;
        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _OffsetFlag; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _OffsetFlag = value; }
        }

        /// <summary>
        /// Both pre-frozen amounts are doubles stored as given; the class computes neither from
        /// OrderVolume nor from any other member.
        /// </summary>
        private double _ExercisePreFrozenMargin;
        public double ExercisePreFrozenMargin
        {
            get { return _ExercisePreFrozenMargin; }
            set { _ExercisePreFrozenMargin = value; }
        }

        private double _ExercisePreFrozenCommission;
        public double ExercisePreFrozenCommission
        {
            get { return _ExercisePreFrozenCommission; }
            set { _ExercisePreFrozenCommission = value; }
        }

    }
}
