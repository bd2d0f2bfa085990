/*
 * Reports the outcome of a client password change: the request number, an error number and
 * message, plus a flag char, an initial date and a serial number, all as unchecked
 * auto-properties.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspClientPwdMod
    /// </summary>
    public class RspClientPwdMod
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
        /// A char property that is never set holds '\0', which a reader must not take for a real
        /// flag value.
        /// </summary>
        public char SpecialFlag { get; set; }
        public int InitDate { get; set; }
        public int SerialNo { get; set; }
    }
}
