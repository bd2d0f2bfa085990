/*
 * Stores nine values in fields behind get/set properties that store and return each value with no
 * validation. Every value here also appears in CSHSInsRspExerciseOrderInsertField under the same
 * name and type. That class adds BrokerOrderID, ExerciseOrderSysID, SessionID, OrderStatus and
 * InsertTime.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqExerciseOrderInsertField
    {
        /// <summary>
        /// These fields carry no access modifier, which in C# makes them private, the same as the
        /// explicitly private fields in the other classes here.
        /// </summary>
        string accountID;
        string  exchangeID;
        string  instrumentID;
        /// <summary>
        /// OrderVolume takes any int, so a zero or negative count is stored as given.
        /// </summary>
        int  orderVolume;
        /// <summary>
        /// ExerciseType, HedgeType, OffsetFlag and CloseFlag are each a single sbyte from -128 to
        /// 127, and the class attaches no meaning to them and accepts any value.
        /// </summary>
        sbyte  exerciseType;
        sbyte  hedgeType;
        string  exerciseRef;
        sbyte  offsetFlag;
        sbyte  closeFlag;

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
        public string  InstrumentID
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
        public  int OrderVolume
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
        public  sbyte HedgeType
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
        public  string ExerciseRef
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
        public  sbyte OffsetFlag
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
        public  sbyte CloseFlag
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
