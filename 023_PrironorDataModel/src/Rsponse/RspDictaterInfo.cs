/*
 * Returns holder details for a fund account: the account name, a DictaterName, an ID number, a
 * telephone and an AuthCode, alongside the shared request and error fields. All of these are
 * unchecked auto-properties, so unset strings stay null.
 */
using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspDictaterInfo
    /// </summary>
    public class RspDictaterInfo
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


        public string FundAccount { get; set; }

        public string FundAccountName { get; set; }

        public string DictaterName { get; set; }

        public string IdNo { get; set; }

        public string Telephone { get; set; }

        public string AuthCode { get; set; }
    }
}
