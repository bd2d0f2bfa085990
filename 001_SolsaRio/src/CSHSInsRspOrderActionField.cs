/*
 * Holds an order action reply with the same identifying keys as the action request, plus the
 * order's status as one signed byte and an insert time as an int.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOrderActionField
    {
        public string AccountID
        {
            get;
            set;
        }
        public string BrokerOrderID
        {
            get;
            set;
        }
        public string OrderSysID
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }
        public string InstrumentID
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
        public string OrderRef
        {
            get;
            set;
        }
        public string OrderActionRef
        {
            get;
            set;
        }
        /// <summary>
        /// Status is a single signed byte that reads zero until set; this class lists no status
        /// values.
        /// </summary>
        public SByte OrderStatus
        {
            get;
            set;
        }
        //报单委托时间 
        public int InsertTime
        {
            get;
            set;
        }

    }

}
