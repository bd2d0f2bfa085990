/*
 * Names an existing order for an order action by several keys at once: account, BrokerOrderID,
 * OrderSysID, exchange, instrument, FrontID, SessionID and OrderRef, plus the action's own
 * OrderActionRef.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOrderActionField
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
        /// <summary>
        /// FrontID and SessionID are ints, so an unset value reads as zero.
        /// </summary>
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


    }

}
