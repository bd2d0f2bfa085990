/*
 * Holds a max-volume reply: it repeats every field of the max-volume query class and adds two
 * ints, MaxOrderVolume and MaxOrderVolumeUnit.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQueryMaxOrderVolumeField
    {
        public string AccountID
        {
            get;
            set;
        }
        /// <summary>
        /// Both volume values are plain ints, and zero is also what an unset value reads, so zero
        /// alone cannot tell an empty result from a missing one.
        /// </summary>
        public int MaxOrderVolume
        {
            get;
            set;
        }
        public int MaxOrderVolumeUnit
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
