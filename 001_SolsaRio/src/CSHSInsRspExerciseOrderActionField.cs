/*
 * Holds eight values behind get/set properties: the seven members of
 * CSHSInsReqExerciseOrderActionField, with the same names and types, plus an sbyte OrderStatus.
 * Nothing is checked or converted on read or write.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor or method is declared, so an instance is filled only by setting its
    /// properties.
    /// </summary>
    public class CSHSInsRspExerciseOrderActionField
    {
        private string accountID;
        private string brokerOrderID;
        private string exchangeID;
        private string exerciseOrderSysID;
        private string exerciseRef;
        /// <summary>
        /// SessionID defaults to 0 and the string identifiers to null, so the class cannot tell an
        /// unset SessionID from a real 0.
        /// </summary>
        private int sessionID;
        /// <summary>
        /// OrderStatus accepts any sbyte from -128 to 127 and is only stored.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// ExecOrderActionRef, like the other strings, may be null or empty, since no check is
        /// made.
        /// </summary>
        private string execOrderActionRef;
       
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
        public string ExecOrderActionRef
        {
            get
            {
                return this.execOrderActionRef;
            }
            set
            {
                this.execOrderActionRef = value;
            }
        }
      
    }
}
