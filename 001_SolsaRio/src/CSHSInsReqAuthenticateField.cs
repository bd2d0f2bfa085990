/*
 * Carries the values for an authentication request: broker, operator, password, application info,
 * app ID and auth code, all as strings.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Unset members remain null, and nothing here checks for them.
    /// </summary>
    public class CSHSInsReqAuthenticateField
    {
        public string BrokerID
        {
            get;
            set;
        }
        public string OperatorID
        {
            get;
            set;
        }
        public string Password
        {
            get;
            set;
        }
        public string UserApplicationInfo
        {
            get;
            set;
        }
        public string AppID
        {
            get;
            set;
        }
        public string AuthCode
        {
            get;
            set;
        }

    }

}
