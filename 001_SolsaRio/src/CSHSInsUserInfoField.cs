/*
 * Holds user identity and client details: broker, branch number, operator, password, a signed-byte
 * application type, application info and version, MAC and IP address, and OpStation.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsUserInfoField
    {
        public string BrokerID
        {
            get;
            set;
        }
        public int BranchID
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
        /// <summary>
        /// Application type is one signed byte that reads zero until set, while the other
        /// application details are strings.
        /// </summary>
        public SByte UserApplicationType
        {
            get;
            set;
        }
        public string UserApplicationInfo
        {
            get;
            set;
        }
        public string UserApplicationVersion
        {
            get;
            set;
        }
        public string MacAddress
        {
            get;
            set;
        }
        public string IPAddress
        {
            get;
            set;
        }
        public string OpStation
        {
            get;
            set;
        }
       
    }

}
