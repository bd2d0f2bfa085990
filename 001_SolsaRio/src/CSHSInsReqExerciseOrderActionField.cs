/*
 * Carries seven values in private fields behind plain get/set properties that store and return
 * values unchanged. AccountID, BrokerOrderID, ExchangeID, ExerciseOrderSysID, ExerciseRef,
 * SessionID and ExecOrderActionRef reappear under the same names and types in
 * CSHSInsRspExerciseOrderActionField, which adds only OrderStatus.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so a new instance has null strings and SessionID 0 until
    /// properties are set.
    /// </summary>
    public class CSHSInsReqExerciseOrderActionField
    {
        private string accountID;
        private string brokerOrderID;
        private string exchangeID;
        private string exerciseOrderSysID;
        private string exerciseRef;
        /// <summary>
        /// SessionID is an int while the other identifiers are strings, so a missing value reads as
        /// 0 rather than null.
        /// </summary>
        private int sessionID;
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
