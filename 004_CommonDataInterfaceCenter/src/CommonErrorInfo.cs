/*
 * Result of a call such as Login: ErrorNo 0 means success, otherwise ErrorInfo carries the
 * message.
 */
namespace CommonDataInterfaceCenter
{
    public class CommonErrorInfo
    {
        /// <summary>
        /// 错误号，0为成功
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
    }
}
