/*
 * Carries a password change: broker, operator, current and new password strings, and a signed-byte
 * password type that is zero until set.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOperPasswordUpdateField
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
        public string NewPassword
        {
            get;
            set;
        }
        public SByte PasswordType
        {
            get;
            set;
        }


    }

}
