/*
 * Represents one aggregated position as read-write properties over private fields. The members are
 * identifier strings, two char flags, six int volume counts and two double costs. Every accessor
 * is a direct pass-through, so the volumes are never recomputed from each other and any
 * combination, including negatives, can be stored. Unset members read as null, zero or '\0'.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcInvestorPositionField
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
            // The char accessors are annotated for interop marshaling as 2-byte unsigned values;
            // these attributes have no effect on ordinary managed access.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _Direction; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _Direction = value; }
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
        /// The six volume counts are set separately and no sum is checked. For instance,
        /// YdPositionVolume 4, TodayPositionVolume 6 and PositionVolume 7 is accepted even though 4
        /// + 6 gives 10.
        /// </summary>
        private int _YdPositionVolume;
        public int YdPositionVolume
        {
            get { return _YdPositionVolume; }
            set { _YdPositionVolume = value; }
        }

        private int _PositionVolume;
        public int PositionVolume
        {
            get { return _PositionVolume; }
            set { _PositionVolume = value; }
        }

        private int _TodayPositionVolume;
        public int TodayPositionVolume
        {
            get { return _TodayPositionVolume; }
            set { _TodayPositionVolume = value; }
        }

        private int _AvailablePositionVolume;
        public int AvailablePositionVolume
        {
            get { return _AvailablePositionVolume; }
            set { _AvailablePositionVolume = value; }
        }

        private int _TodayAvailablePositionVolume;
        public int TodayAvailablePositionVolume
        {
            get { return _TodayAvailablePositionVolume; }
            set { _TodayAvailablePositionVolume = value; }
        }

        /// <summary>
        /// This class does not subtract ExerciseFrozenVolume from AvailablePositionVolume or from
        /// any other count.
        /// </summary>
        private int _ExerciseFrozenVolume;
        public int ExerciseFrozenVolume
        {
            get { return _ExerciseFrozenVolume; }
            set { _ExerciseFrozenVolume = value; }
        }

        /// <summary>
        /// OpenCost and PositionCost are independent doubles; neither is derived from volumes or
        /// prices here.
        /// </summary>
        private double _OpenCost;
        public double OpenCost
        {
            get { return _OpenCost; }
            set { _OpenCost = value; }
        }

        private double _PositionCost;
        public double PositionCost
        {
            get { return _PositionCost; }
            set { _PositionCost = value; }
        }

    }
}
