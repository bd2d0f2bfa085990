/*
 * Stores fourteen values in private fields behind get/set properties that pass values straight
 * through. Nine of them match CSHSInsReqExerciseOrderInsertField: AccountID, ExchangeID,
 * InstrumentID, OrderVolume, ExerciseType, HedgeType, ExerciseRef, OffsetFlag and CloseFlag. The
 * other five are BrokerOrderID, ExerciseOrderSysID, SessionID, OrderStatus and InsertTime.
 * CSHSInsRspExerciseOrderActionField also holds BrokerOrderID, ExerciseOrderSysID, SessionID and
 * ExerciseRef.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so all strings begin null and all numbers at 0.
    /// </summary>
    public class CSHSInsRspExerciseOrderInsertField
    {
        private string accountID;
        /// <summary>
        /// BrokerOrderID and ExerciseOrderSysID are two separate strings, and neither is derived
        /// from the other.
        /// </summary>
        private string brokerOrderID;
        private string exerciseOrderSysID;
        /// <summary>
        /// SessionID is an int, so an unset value reads 0.
        /// </summary>
        private int sessionID;
        private string exerciseRef;
        private string exchangeID;
        private string instrumentID;
        /// <summary>
        /// OrderVolume takes any int, including zero or negatives, without checks.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// ExerciseType, HedgeType, OrderStatus, OffsetFlag and CloseFlag are sbyte codes, each
        /// ranging from -128 to 127 and stored without interpretation.
        /// </summary>
        private sbyte exerciseType;
        private sbyte hedgeType;
        private sbyte orderStatus;
        /// <summary>
        /// InsertTime is a plain int, and no date or time conversion is made here.
        /// </summary>
        private int insertTime;
        private sbyte offsetFlag;
        private sbyte closeFlag;
        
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
        public string BrokerOrderID
        {
            get
            {
                return this.brokerOrderID;
            }
            set
            {
                this.brokerOrderID = value;
            }
        }
        public string ExerciseOrderSysID
        {
            get
            {
                return this.exerciseOrderSysID;
            }
            set
            {
                this.exerciseOrderSysID = value;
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
        public string ExerciseRef
        {
            get
            {
                return this.exerciseRef;
            }
            set
            {
                this.exerciseRef = value;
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
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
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
        public  sbyte ExerciseType
        {
            get
            {
                return this.exerciseType;
            }
            set
            {
                this.exerciseType = value;
            }
        }
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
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
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
        public sbyte CloseFlag
        {
            get
            {
                return this.closeFlag;
            }
            set
            {
                this.closeFlag = value;
            }
        }    
    }
}
