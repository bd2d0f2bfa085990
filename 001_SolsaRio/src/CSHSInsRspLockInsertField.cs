/*
 * Holds eleven values behind get/set properties. AccountID, LockRef, ExchangeID,
 * UnderlyingInstrID, LockType and OrderVolume match CSHSInsReqLockInsertField, and LockOrderSysID,
 * SessionID, UnderlyingAccountID, OrderStatus and InsertTime are added. Nothing is validated, so
 * any value that is set is returned as is.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so strings start null and numbers at 0.
    /// </summary>
    public class CSHSInsRspLockInsertField
    {
        private string accountID;
        /// <summary>
        /// LockOrderSysID and LockRef are separate strings, and this class never fills one from the
        /// other.
        /// </summary>
        private string lockOrderSysID;
        private int sessionID;
        private string lockRef;
        private string exchangeID;
        private string underlyingInstrID;
        private sbyte lockType;
        private int orderVolume;
        /// <summary>
        /// UnderlyingAccountID is stored separately from AccountID, so the two may hold different
        /// values.
        /// </summary>
        private string underlyingAccountID;
        /// <summary>
        /// OrderStatus and LockType are sbyte codes from -128 to 127, kept without interpretation.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// InsertTime is a plain int that reads 0 when unset, and the class cannot tell that apart
        /// from a real 0.
        /// </summary>
        private int insertTime;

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
        public string LockOrderSysID
        {
            get
            {
                return this.lockOrderSysID;
            }
            set
            {
                this.lockOrderSysID = value;
            }
        }
        public int SessionID
        {
            get
            {
                return this.sessionID;
            }
            set
            {
                this.sessionID = value;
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
        public string UnderlyingAccountID
        {
            get
            {
                return this.underlyingAccountID;
            }
            set
            {
                this.underlyingAccountID = value;
            }
        }
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
     
    }
}
