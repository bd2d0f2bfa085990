namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row for the covered short volumes of one underlying.
    /// </summary>
    public class CSHSInsRspQryCoveredShortField
    {
        /// <summary>
        /// 客户的资金账号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户的资金账号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        /// <summary>
        /// 交易所的Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所的Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约的Id
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 合约的Id
        /// </summary>
        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
	
        /// <summary>
        /// 认购行权锁定备兑量
        /// </summary>
        private int coveredLockVolume;

        /// <summary>
        /// 认购行权锁定备兑量
        /// </summary>
        public int CoveredLockVolume
        {
            // Lock, short and estimated-short volumes are independent ints. Any sum or limit among
            // them is not enforced here.
            get { return coveredLockVolume; }
            set { coveredLockVolume = value; }
        }
	
        /// <summary>
        /// 已生成备兑空头占用量
        /// </summary>
        private int coveredShortVolume;

        /// <summary>
        /// 已生成备兑空头占用量
        /// </summary>
        public int CoveredShortVolume
        {
            get { return coveredShortVolume; }
            set { coveredShortVolume = value; }
        }
	
        /// <summary>
        /// 预计生成备兑空头占用量
        /// </summary>
        private int coveredEstimateShortVolume;

        /// <summary>
        /// 预计生成备兑空头占用量
        /// </summary>
        public int CoveredEstimateShortVolume
        {
            get { return coveredEstimateShortVolume; }
            set { coveredEstimateShortVolume = value; }
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        private string msgContent;

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MsgContent
        {
            // MsgContent is a free-form string and may be null.
            get { return msgContent; }
            set { msgContent = value; }
        }
	
    };
}
