/*
 * Carries a new order: account and the caller's order reference, exchange and instrument,
 * direction, offset and hedge codes, price, volume, command, minimum volume, spring price, swap
 * flag, combined position, and the three extra account identifiers noted below.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOrderInsertField
    {
        public string AccountID
        {
            get;
            set;
        }
        //报单引用
        public string OrderRef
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
        /// Direction, OffsetFlag and HedgeType are single signed bytes that read zero until set;
        /// this class defines no allowed values for them.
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
        /// <summary>
        /// Price fields are double, so some exact decimal prices cannot be represented.
        /// </summary>
        public double OrderPrice
        {
            get;
            set;
        }
        /// <summary>
        /// Volume is a plain int with no range check, so zero or negative values are accepted here.
        /// </summary>
        public int OrderVolume
        {
            get;
            set;
        }
        public int OrderCommand
        {
            get;
            set;
        }
        public int MinVolume
        {
            get;
            set;
        }
        public double SpringPrice
        {
            get;
            set;
        }
        public SByte SwapOrderFlag
        {
            get;
            set;
        }
        public string CombPositionID
        {
            get;
            set;
        }
        //交易账户
        public string ExchangeAccountID
        {
            get;
            set;
        }
        //衍生品账户
        public string ProductAccountID
        {
            get;
            set;
        }
        //加载账户（组合）代码
        public string ProductCombiID
        {
            get;
            set;
        }

        

    }

}
