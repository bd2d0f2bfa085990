/*
 * Pairs an int ErrorID with an ErrorMsg string as plain properties that accept any value and
 * default to zero and null.
 */
namespace CCalcMgrBridge
{
    public class CSCalcRspInfoField
    {
        private int _ErrorID;
        public int ErrorID
        {
            get { return _ErrorID; }
            set { _ErrorID = value; }
        }

        private string _ErrorMsg;
        public string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }

    }
}
