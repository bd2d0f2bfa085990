/*
 * Carries the result of a password check as a plain settable record: a request number, an error
 * number with its message, and the fund account and branch number. It has no validation or
 * behaviour of its own.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求刷新：RspCheckPassword
    /// </summary>
    public class RspCheckPassword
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

        public string FundAccount
        {
            get;
            set;
        }

        public int BranchNo
        {
            get;
            set;
        }
    }
}
