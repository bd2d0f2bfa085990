/*
 * Holds the exchange-time query reply and fills it from a T2 unpacker. Unlike most replies here,
 * Parser itself reads error_no and error_info into ErrorNo and ErrorInfo, which overwrites any
 * earlier values; RequestID is not set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     查询系统时间应答
    /// </summary>
    public class Rsp8106014 : IApiRsp
    {
        /// <summary>
        ///     请求ID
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
        ///     期货交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        ///     当前交易所交易时间
        /// </summary>
        public int CurrTime { get; set; }

        /// <summary>
        ///     交易服务器与交易所差异时间
        /// </summary>
        public int DiffTime { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            FutuExchType = unPacker.GetStr("futu_exch_type", "");
            // CurrTime and DiffTime are raw ints with a fallback of 0, and no unit conversion is
            // applied to either.
            CurrTime = unPacker.GetInt("curr_time", 0);
            DiffTime = unPacker.GetInt("diff_time", 0);
        }
    }
}
