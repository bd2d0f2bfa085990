/*
 * Carries only the account ID for a bill confirmation request.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqBillConfirmField
    {
        public string AccountID
        {
            get;
            set;
        }

    }

}
