/*
 * Holds one position-detail row as mutable properties with private backing fields. The members are
 * identifier strings, int branch, date, serial, volume and leg values, two char flags, and double
 * prices and margin. Accessors store and return values unchanged, so the class keeps no relation
 * between members. A new instance reads back null, zero or '\0' everywhere.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcInvestorPositionDetailField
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
            // Direction and HedgeType carry MarshalAs U2, which affects only interop calls to the
            // accessors, where each char is passed as a 2-byte unsigned integer.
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
        /// OpenDate and SerialID are raw ints; the class neither formats nor checks them.
        /// </summary>
        private int _OpenDate;
        public int OpenDate
        {
            get { return _OpenDate; }
            set { _OpenDate = value; }
        }

        private int _SerialID;
        public int SerialID
        {
            get { return _SerialID; }
            set { _SerialID = value; }
        }

        private string _TradeID;
        public string TradeID
        {
            get { return _TradeID; }
            set { _TradeID = value; }
        }

        /// <summary>
        /// Volume and CloseVolume are not linked here, so a CloseVolume larger than Volume, e.g. 5
        /// against 3, is stored as is.
        /// </summary>
        private int _Volume;
        public int Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }

        private double _OpenPrice;
        public double OpenPrice
        {
            get { return _OpenPrice; }
            set { _OpenPrice = value; }
        }

        private double _Margin;
        public double Margin
        {
            get { return _Margin; }
            set { _Margin = value; }
        }

        private int _CloseVolume;
        public int CloseVolume
        {
            get { return _CloseVolume; }
            set { _CloseVolume = value; }
        }

        /// <summary>
        /// ArbitPositionID and LegID are set independently; a null or empty ArbitPositionID with a
        /// nonzero LegID is accepted.
        /// </summary>
        private string _ArbitPositionID;
        public string ArbitPositionID
        {
            get { return _ArbitPositionID; }
            set { _ArbitPositionID = value; }
        }

        private int _LegID;
        public int LegID
        {
            get { return _LegID; }
            set { _LegID = value; }
        }

        /// <summary>
        /// PreSettlementPrice is a double kept apart from OpenPrice, and no profit or margin is
        /// derived from either here.
        /// </summary>
        private double _PreSettlementPrice;
        public double PreSettlementPrice
        {
            get { return _PreSettlementPrice; }
            set { _PreSettlementPrice = value; }
        }

    }
}
