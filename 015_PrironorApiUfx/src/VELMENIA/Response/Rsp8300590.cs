/*
 * Holds one risk-control notice and fills it from a T2 unpacker. Parser reads account, exchange,
 * contract and code type, then the risk id, flag, type and message text, and finally the position
 * string. Strings fall back to empty and the two chars to a space, and RequestID, ErrorNo and
 * ErrorInfo are not assigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     风控提示应答
    /// </summary>
    public class Rsp8300590 : IApiRsp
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
        ///     交易账号
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        ///     交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///     期货合约
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///     期货代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        ///     风控编号
        /// </summary>
        public string FutuRiskId { get; set; }

        /// <summary>
        ///     风控标识
        /// </summary>
        public char FutuRiskFlag { get; set; }

        /// <summary>
        ///     风控类型
        /// </summary>
        public char FutuRiskType { get; set; }

        /// <summary>
        ///     风控提示内容
        /// </summary>
        public string FutuRiskContent { get; set; }

        /// <summary>
        ///     结果集位置
        /// </summary>
        public string PositionStr { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TraderAccount = unPacker.GetStr("trader_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            // FutuRiskId is kept as a string, not an int, so leading zeros or letters in it are
            // preserved.
            FutuRiskId = unPacker.GetStr("futu_risk_id", "");
            FutuRiskFlag = unPacker.GetChar("futu_risk_flag", ' ');
            FutuRiskType = unPacker.GetChar("futu_risk_type", ' ');
            // FutuRiskContent holds the message text as returned, and Parser does no trimming.
            FutuRiskContent = unPacker.GetStr("futu_risk_content", "");
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
