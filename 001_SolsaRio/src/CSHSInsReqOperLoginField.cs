/*
 * Carries operator login values: broker, operator, password and auth code, plus details about the
 * calling application and the client machine's MAC, IP and station info.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOperLoginField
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
        public string AuthCode
        {
            get;
            set;
        }
        /// <summary>
        /// Application type is one signed byte that reads zero until set, unlike the other
        /// application fields, which are strings.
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
        public string UserStationInfo
        {
            get;
            set;
        }


    }

}
