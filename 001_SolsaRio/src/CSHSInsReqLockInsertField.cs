/*
 * Stores six values behind get/set properties with no checks. CSHSInsRspLockInsertField carries
 * all six and adds LockOrderSysID, SessionID, UnderlyingAccountID, OrderStatus and InsertTime.
 * CSHSInsReqQueryLockVolumeField shares AccountID, ExchangeID, UnderlyingInstrID and LockType.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqLockInsertField
    {
        private string accountID;
        /// <summary>
        /// LockRef is a plain string that stays null until set, and nothing here checks its format
        /// or uniqueness.
        /// </summary>
        private string lockRef;
        private string exchangeID;
        private string underlyingInstrID;
        /// <summary>
        /// LockType is an sbyte, so any value from -128 to 127 is accepted, and none is interpreted
        /// here.
        /// </summary>
        private sbyte lockType;
        /// <summary>
        /// OrderVolume defaults to 0 and accepts negatives as well.
        /// </summary>
        private int orderVolume;

        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
        public string LockRef
        {
            get
            {
                return this.lockRef;
            }
            set
            {
                this.lockRef = value;
            }
        }
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }  
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
        public sbyte LockType
        {
            get
            {
                return this.lockType;
            }
            set
            {
                this.lockType = value;
            }
        }
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
      
    }
}
