using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     检查扣费标识应答
    /// </summary>
    public class Rsp8020007 : IApiRsp
    {
        /// <summary>
        ///     请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     扣费标识
        /// </summary>
        public char BillFlag { get; set; }

        /// <summary>
        /// Reads only bill_flag, which defaults to a space when the field is absent.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BillFlag = unPacker.GetChar("bill_flag", ' ');
        }
    }
}
