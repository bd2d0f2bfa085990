/*
 * Holds AccountID, ExchangeID, UnderlyingInstrID and an sbyte LockType behind get/set properties.
 * CSHSInsRspQueryLockVolumeField carries the same four and adds AvailablePositionVolume.
 * CSHSInsReqLockInsertField also carries them, alongside LockRef and OrderVolume.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQueryLockVolumeField
    {
        private string accountID;
        private string exchangeID;
        private string underlyingInstrID;
        /// <summary>
        /// LockType reads 0 when left unset, and any sbyte value is accepted.
        /// </summary>
        private sbyte lockType;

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
      
    }
}
