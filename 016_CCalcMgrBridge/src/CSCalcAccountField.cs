/*
 * Bundles identifier strings and an int branch number with a char AssetProperty and a signed-byte
 * CalcMode, each a plain get/set property over a private field. No value is checked, so unset
 * members read back as null, zero or '\0'.
 */
using System.Runtime.InteropServices;


namespace CCalcMgrBridge
{
    public class CSCalcAccountField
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

        private char _AssetProperty;
        public char AssetProperty
        {
            // Only this char property carries MarshalAs U2, which matters solely under interop
            // marshaling, where it crosses as a 2-byte unsigned value.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _AssetProperty; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _AssetProperty = value; }
        }

        /// <summary>
        /// As an sbyte, CalcMode holds -128 through 127; an out-of-range int variable cast in an
        /// unchecked context wraps, e.g. 200 becomes -56.
        /// </summary>
        private sbyte _CalcMode;
        public sbyte CalcMode
        {
            get { return _CalcMode; }
            set { _CalcMode = value; }
        }

    }
}
