using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Bank information reply. BankNo is a String here but an Int32 in RspBankTransfer, so codes
    /// from the two need converting before comparison.
    /// </summary>
    public class RspBankinfoQry
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///银行编码
        /// </summary>
        public String BankNo { get; set; }
        /// <summary>
        ///银行名称
        /// </summary>
        public String BankName { get; set; }
        /// <summary>
        ///银行帐号
        /// </summary>
        public String BankAccount { get; set; }
    }
}
