/*
 * Holds a bill confirmation reply: the account, a signed-byte status, and the confirmation date
 * and time as plain ints that read zero until set.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspBillConfirmField
    {
        public string AccountID
        {
            get;
            set;
        }
        public SByte BillConfirmStatus
        {
            get;
            set;
        }
        public int ConfirmDate
        {
            get;
            set;
        }
        public int ConfirmTime
        {
            get;
            set;
        }

    }
}
