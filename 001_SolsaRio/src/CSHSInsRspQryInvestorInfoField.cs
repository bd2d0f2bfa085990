namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply with the investor's personal details as plain strings. Every field is null until set.
    /// </summary>
    public class CSHSInsRspQryInvestorInfoField
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户编号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        /// <summary>
        /// 客户名称
        /// </summary>
        private string userName;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
	
        /// <summary>
        /// 联系地址
        /// </summary>
        private string address;

        /// <summary>
        /// 联系地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
	
        /// <summary>
        /// 联系电话
        /// </summary>
        private string telephone;

        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone
        {
            get { return telephone; }
            set { telephone = value; }
        }
	
        /// <summary>
        /// 证件类型, 参见#THSIfIDCardType
        /// </summary>
        private sbyte identifiedCardType;

        /// <summary>
        /// 证件类型, 参见#THSIfIDCardType
        /// </summary>
        public sbyte IdentifiedCardType
        {
            // IdentifiedCardType is a raw sbyte from the THSIfIDCardType codes. The card number is
            // stored separately and is not checked against the type.
            get { return identifiedCardType; }
            set { identifiedCardType = value; }
        }
	
        /// <summary>
        /// 证件编号
        /// </summary>
        private string identifiedCardNo;

        /// <summary>
        /// 证件编号
        /// </summary>
        public string IdentifiedCardNo
        {
            get { return identifiedCardNo; }
            set { identifiedCardNo = value; }
        }
    };
}
