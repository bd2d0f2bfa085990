/*
 * Holds a server name, user name, password and a pair of send and receive queue names as
 * unvalidated strings that start null until set.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsKCBPConfigField
    {
        public string ServerName
        {
            get;
            set;
        }
        public string ServerUserName
        {
            get;
            set;
        }
        public string Password
        {
            get;
            set;
        }
        public string SendQueueName
        {
            get;
            set;
        }
        public string ReceiveQueueName
        {
            get;
            set;
        }
    }
}
