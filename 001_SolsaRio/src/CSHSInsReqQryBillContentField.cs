/*
 * Asks for one account's bill content between a begin date and an end date, both held as ints,
 * with currency, bill type and language each stored in one signed byte.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryBillContentField
    {
        public string AccountID
        {
            get;
            set;
        }
        public int BeginDate
        {
            get;
            set;
        }
        public int EndDate
        {
            get;
            set;
        }
        //货币代码
        public SByte CurrencyID
        {
            get;
            set;
        }
        //账单类型
        public SByte BillType
        {
            get;
            set;
        }
        //账单语言
        public SByte LanguageType
        {
            get;
            set;
        }

    }
}
