/*
 * Holds an account query reply: branch number, account ID, user name and a signed-byte asset
 * property code that reads zero until set.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQryAccountField
    {
        public int BranchID
        {
            get;
            set;
        }
        public string AccountID
        {
            get;
            set;
        }
        public string UserName
        {
            get;
            set;
        }
        public SByte AssetProperty
        {
            get;
            set;
        }

    }

}
