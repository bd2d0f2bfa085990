/*
 * Holds the broker and account IDs for a query, as strings that stay null until set.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryCFMMCTradingAccountKeyField
    {
        public string BrokerID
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
