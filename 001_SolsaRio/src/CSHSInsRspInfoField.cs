/*
 * Pairs an integer error ID with its message text; they default to zero and null.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspInfoField
    {
        public int ErrorID
        {
            get;
            set;
        }

        public string ErrorMsg
        {
            get;
            set;
        }
    }

}
