/*
 * Carries client system information for submission: broker and operator, login time and public
 * address as strings, an int AppSysInfoLeg, the system info text and its integrity string, an
 * abnormal-type byte, the app ID and an encryption-type byte.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqSubmitUserSystemInfoField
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
        public string AppLoginTime
        {
            get;
            set;
        }
        public string AppPublicAdrr
        {
            get;
            set;
        }
        /// <summary>
        /// Nothing in this class ties AppSysInfoLeg to AppSysInfo; each one is set on its own.
        /// </summary>
        public int AppSysInfoLeg
        {
            get;
            set;
        }
        public string AppSysInfo
        {
            get;
            set;
        }
        public string AppSysInfoIntegrity
        {
            get;
            set;
        }
        public SByte AppAbnormalType
        {
            get;
            set;
        }
        public string AppID
        {
            get;
            set;
        }
        public SByte EncryptType
        {
            get;
            set;
        }


    }

}
