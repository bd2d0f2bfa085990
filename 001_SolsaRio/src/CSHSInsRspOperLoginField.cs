/*
 * Holds a login reply: broker, branch and operator identity, user name, current and previous
 * trading day, a bill-confirm flag, FrontID and SessionID, MaxOrderRef, application details, risk
 * level, the last MAC, IP and login time, a password risk code and a user ID.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOperLoginField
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
        public string UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Trading days and LastLoginTime are plain ints, and the class imposes no date or time
        /// encoding on them.
        /// </summary>
        public int TradingDay
        {
            get;
            set;
        }
        public int PreTradingDay
        {
            get;
            set;
        }
        public SByte BillConfirmFlag
        {
            get;
            set;
        }
        public int FrontID
        {
            get;
            set;
        }
        public int SessionID
        {
            get;
            set;
        }
        /// <summary>
        /// Kept as a string, so any numeric comparison on it needs parsing first.
        /// </summary>
        public string MaxOrderRef
        {
            get;
            set;
        }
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
        public string RiskLevel
        {
            get;
            set;
        }
        public string LastMacAddress
        {
            get;
            set;
        }
        public string LastIPAddress
        {
            get;
            set;
        }
        public int LastLoginTime
        {
            get;
            set;
        }
        public SByte PasswordRiskType
        {
            get;
            set;

        }
        public string UserID
        {
            get;
            set;
        }


    }

}
