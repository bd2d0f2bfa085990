/*
 * Holds operator ID, password, app ID, auth code and exchange ID as strings, plus an int
 * SessionID, all settable and unchecked.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsUFT4ConfigField
    {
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
        public string ExchangeID
        {
            get;
            set;
        }
        /// <summary>
        /// SessionID reads zero until set.
        /// </summary>
        public int SessionID
        {
            get;
            set;
        }

    }
}
