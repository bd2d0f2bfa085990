/*
 * Holds the branch number and account ID for an account query; BranchID reads zero until set.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryAccountField
    {
        public int BranchID
        {
            get;
            set;
        }
        public string AccountID
        {
            get;
            set;
        }

    }

}
