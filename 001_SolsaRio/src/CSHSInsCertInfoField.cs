/*
 * Carries one certificate record as independent settable properties with no checks; strings start
 * null and IsCurrent starts at zero until assigned.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsCertInfoField
    {
        public string CertID
        {
            get;
            set;
        }
        public string OperatorID
        {
            get;
            set;
        }
        public string DeviceID
        {
            get;
            set;
        }
        public string CertInfo
        {
            get;
            set;
        }
        public string SksPin
        {
            get;
            set;
        }
        /// <summary>
        /// A plain int rather than bool, so any value can be stored.
        /// </summary>
        public int IsCurrent
        {
            get;
            set;
        }

        
    }
}
