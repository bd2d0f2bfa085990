/*
 * Holds one bank account record returned by a client bank account query, together with the shared
 * request number and error fields. Every member is an unchecked auto-property, so text fields that
 * are never set stay null.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspClientBankacctQry
    /// </summary>
    public class RspClientBankacctQry
    {
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// OpenDate is kept as a plain integer, not a DateTime, so no calendar check applies here.
        /// </summary>
        public int OpenDate { get; set; }
        public string FundAccount { get; set; }
        public string MoneyType { get; set; }
        public string BankNo { get; set; }
        public string BankName { get; set; }
        public string BankAccount { get; set; }
        public char BkaccountStatus { get; set; }

    }
}
