/*
 * A reply giving an exchange's current time and the offset between server and exchange, stored as
 * two ints next to the exchange identifier.
 */
namespace CLRHSInsTraderApi
{
    /// 交易所当前时间
    public class CSHSInsRspQryExchangeTimeField
    {
        
        /// 交易所ID
        private string exchangeID;
        
        /// 交易所ID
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
        
        /// 交易所当前时间 格式 Hmmss 毫秒不填
        private int currTime;
        
        /// 交易所当前时间 格式 Hmmss 毫秒不填
        public int CurrTime
        {

            // In the noted Hmmss layout without a leading zero, 9:05:07 is stored as 90507 and
            // 14:30:00 as 143000.
            get
            {
                return this.currTime;
            }
            set
            {
                this.currTime = value;
            }
        }
        
        /// 服务器时间与交易所时间的差值 单位为秒
        private int diffTime;
        
        /// 服务器时间与交易所时间的差值 单位为秒
        public int DiffTime
        {

            // The offset is in whole seconds, and this class does not apply it to CurrTime.
            get
            {
                return this.diffTime;
            }
            set
            {
                this.diffTime = value;
            }
        }
    }
}
