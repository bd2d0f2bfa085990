/*
 * Groups settings whose names share the Sks prefix, plus one signed-byte flag, as settable
 * properties with no validation.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsGMConfigField
    {
        /// <summary>
        /// A single signed byte (-128 to 127) rather than bool; it starts at zero until set.
        /// </summary>
        public SByte SksCheckCertFlag
        {
            get;
            set;

        }
        public string SksEncryptFile
        {
            get;
            set;
        }
        public string SksEncryptPwd
        {
            get;
            set;
        }
        public string SksServer
        {
            get;
            set;
        }
        public string SksUser
        {
            get;
            set;
        }
        public string SksPassword
        {
            get;
            set;
        }
        public string SksPin
        {
            get;
            set;
        }

    }
}
