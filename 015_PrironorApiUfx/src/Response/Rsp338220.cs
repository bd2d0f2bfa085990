/*
 * Holds the reply to a futures quote request: Parser copies the error number and text, the quote
 * number, the quote batch reference and the subsystem session number out of a T2 unpacker by field
 * name.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货行情询价
    /// </summary>
    public class Rsp338220 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 询价号
        /// </summary>
        public int QuoteNo { get; set; }

        /// <summary>
        /// 询价批号
        /// </summary>
        public string QuoteReference { get; set; }

        /// <summary>
        /// 子系统ID
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// Fills each property from its snake_case field in unPacker, matching the getter to the
        /// property type (GetInt or GetStr); RequestID is not assigned here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            QuoteNo = unPacker.GetInt("quote_no");
            QuoteReference = unPacker.GetStr("quote_reference");
            SessionNo = unPacker.GetInt("session_no");

        }

    }
}
