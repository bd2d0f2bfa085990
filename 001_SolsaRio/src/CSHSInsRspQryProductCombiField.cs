/*
 * One row relating an account to a product account and a product group, each with an identifier
 * and a name. All five properties are independent strings, so a row can carry a group without a
 * product or the reverse. Nothing here checks that identifiers and names match.
 */
namespace CLRHSInsTraderApi
{
    /// 产品与产品组
    public class CSHSInsRspQryProductCombiField
    {
        
        /// 账户编号
        private string accountID;
        
        /// 账户编号
        public string AccountID
        {

            // AccountID is set independently of the product fields.
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
        
        /// 产品账户编号
        private string productAccountID;
        
        /// 产品账户编号
        public string ProductAccountID
        {

            // ProductAccountID and ProductAccountName are stored separately; setting one leaves
            // the other unchanged.
            get
            {
                return this.productAccountID;
            }
            set
            {
                this.productAccountID = value;
            }
        }
        
        /// 产品账户名称
        private string productAccountName;
        
        /// 产品账户名称
        public string ProductAccountName
        {

            get
            {
                return this.productAccountName;
            }
            set
            {
                this.productAccountName = value;
            }
        }
        
        /// 产品组编号
        private string productCombiID;
        
        /// 产品组编号
        public string ProductCombiID
        {

            // The group identifier and name follow the same pair pattern and default to null.
            get
            {
                return this.productCombiID;
            }
            set
            {
                this.productCombiID = value;
            }
        }
        
        /// 产品组名称
        private string productCombiName;
        
        /// 产品组名称
        public string ProductCombiName
        {

            get
            {
                return this.productCombiName;
            }
            set
            {
                this.productCombiName = value;
            }
        }
    }
}
