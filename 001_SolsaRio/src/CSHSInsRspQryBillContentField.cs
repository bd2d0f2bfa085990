/*
 * Pairs an account ID with the returned bill content as one string.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQryBillContentField
    {
        public string AccountID
        {
            get;
            set;
        }
        public string BillContent
        {
            get;
            set;
        }

    }

}
