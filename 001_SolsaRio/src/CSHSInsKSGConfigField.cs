/*
 * Holds a single signed-byte log flag that reads zero until set.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsKSGConfigField
    {
        public SByte LogFlag
        {
            get;
            set;
        }
    }
}
