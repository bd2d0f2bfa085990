/*
 * Holds one combined-position record as mutable properties. Each property reads and writes its own
 * private field with no checks. The members are identifier strings, an int branch number, two char
 * flags, an int volume and a double margin. Nothing is validated or initialised, so a new instance
 * has null strings, zero numbers and '\0' chars until a caller sets them. Instances are reference
 * objects, so two holders of the same instance see each other's writes.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalInvestorPositionCombineField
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

        private char _HedgeType;
        public char HedgeType
        {
            // The MarshalAs attributes act only when this accessor is invoked through interop,
            // where the char crosses as a 2-byte unsigned integer; plain managed get and set
            // ignore them.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _HedgeType; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _HedgeType = value; }
        }

        private char _Direction;
        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _Direction; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _Direction = value; }
        }

        /// <summary>
        /// Volume and margin are stored exactly as passed, so a negative volume or a margin that
        /// does not fit the volume is accepted.
        /// </summary>
        private int _PositionVolume;
        public int PositionVolume
        {
            get { return _PositionVolume; }
            set { _PositionVolume = value; }
        }

        private double _PositionMargin;
        public double PositionMargin
        {
            get { return _PositionMargin; }
            set { _PositionMargin = value; }
        }

    }
}
