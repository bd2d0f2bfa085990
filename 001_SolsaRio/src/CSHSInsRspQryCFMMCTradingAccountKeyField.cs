/*
 * Holds the key query reply: broker, account and participant IDs, an integer KeyID and the
 * CurrentKey string; unset values read null or zero.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQryCFMMCTradingAccountKeyField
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
        public string ParticipantID
        {
            get;
            set;
        }
        public int KeyID
        {
            get;
            set;
        }
        public string CurrentKey
        {
            get;
            set;
        }

    }

}
