/*
 * Mirrors most order-insert fields (account, exchange, instrument, command, direction, offset,
 * hedge, price and combined position) for a max-volume query, but has no volume, order reference
 * or extra account IDs.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQueryMaxOrderVolumeField
    {
        public string AccountID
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
        public int OrderCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Direction, offset and hedge codes are one signed byte each and read zero until set.
        /// </summary>
        public SByte Direction
        {
            get;
            set;
        }
        public SByte OffsetFlag
        {
            get;
            set;
        }
        public SByte HedgeType
        {
            get;
            set;
        }
        public double OrderPrice
        {
            get;
            set;
        }
        public string CombPositionID
        {
            get;
            set;
        }

        
    }

}
