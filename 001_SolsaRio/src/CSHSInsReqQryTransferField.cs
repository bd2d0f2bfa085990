/*
 * A request for bank-transfer records, narrowed by account, bank identifier and transfer serial
 * number, all plain pass-through properties.
 */
namespace CLRHSInsTraderApi
{
    /// 查询银期转账
    public class CSHSInsReqQryTransferField
    {
        
        /// 账户编号
        private string accountID;
        
        /// 账户编号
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
        
        /// 银行编码
        private string bankID;
        
        /// 银行编码
        public string BankID
        {

            get
            {
                return this.bankID;
            }
            set
            {
                this.bankID = value;
            }
        }
        
        /// 银期转账流水号
        private int transferSerialID;
        
        /// 银期转账流水号
        public int TransferSerialID
        {

            // The serial is an int that reads 0 until set. The class does not treat 0 as a
            // wildcard or give it any other special meaning.
            get
            {
                return this.transferSerialID;
            }
            set
            {
                this.transferSerialID = value;
            }
        }
    }
}
