/*
 * Holds an order insert reply. It repeats the request's order terms, from account, OrderRef,
 * exchange and instrument through the three extra account IDs, and adds OrderSysID, BrokerOrderID,
 * SessionID, status and insert time.
 */
using System;
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOrderInsertField
    {
        public string AccountID
        {
            get;
            set;
        }
        //报单编号
        public string OrderSysID
        {
            get;
            set;
        }
        /// <summary>
        /// Together with OrderSysID, SessionID and OrderRef, this gives keys that the order action
        /// request also accepts for naming the order.
        /// </summary>
        public string BrokerOrderID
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
        public string InstrumentID
        {
            get;
            set;
        }
        public string ExchangeID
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
        public int OrderVolume
        {
            get;
            set;
        }
        /// <summary>
        /// Status and the direction, offset and hedge codes are single signed bytes that read zero
        /// until set.
        /// </summary>
        public SByte OrderStatus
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
        /// A plain int with no time encoding enforced here.
        /// </summary>
        public int InsertTime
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
