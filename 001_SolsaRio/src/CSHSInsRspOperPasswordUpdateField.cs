/*
 * Has the same members as the password update request: broker, operator, current and new password,
 * and a signed-byte password type.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOperPasswordUpdateField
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
