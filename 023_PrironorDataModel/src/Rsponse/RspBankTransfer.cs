using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// BankNo is an Int32 here, unlike the String in the bank query replies. Converting a string
    /// code to int drops leading zeros, so "007" becomes 7.
    /// </summary>
    public class RspBankTransfer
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
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///银行编码
        /// </summary>
        public Int32 BankNo { get; set; }
        /// <summary>
        ///发生金额
        /// </summary>
        public Double OccurBalance { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
    }
}
