/*
 * Stores AccountID, ExchangeID, UnderlyingInstrID and LockType, the four members of
 * CSHSInsReqQueryLockVolumeField, plus an int AvailablePositionVolume, each behind a get/set
 * property with no checks.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQueryLockVolumeField
    {
        private string accountID;
        private string exchangeID;
        private string underlyingInstrID;
        private sbyte lockType;
        /// <summary>
        /// AvailablePositionVolume defaults to 0 and accepts any int, so a 0 read back may mean
        /// either unset or set to 0.
        /// </summary>
        private int availablePositionVolume;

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
        public int AvailablePositionVolume
        {
            get
            {
                return this.availablePositionVolume;
            }
            set
            {
                this.availablePositionVolume = value;
            }
        }  
    }
}
