/*
 * Holds an authentication reply: broker, operator, application info and app ID as strings, plus
 * two signed-byte codes for app ID type and system type.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Both byte codes read zero until set.
    /// </summary>
    public class CSHSInsRspAuthenticateField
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
        //应用类型
        public SByte AppIDType
        {
            get;
            set;
        }
        //系统类型
        public SByte SystemType
        {
            get;
            set;
        }

    }

}
