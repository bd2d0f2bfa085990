/*
 * Carries the reply to a futures-strategy cancel request. Parser copies the following out of an
 * IT2UnPacker: the error pair, the strategy and command identifiers, the seat, operator and
 * account strings, the order volume and price, and the run status.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 取消期货策略应答
    /// </summary>
    public class Rsp338512 : IApiRsp
    {
        #region 成员变量

        /// <summary>
        /// 请求ID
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

        public string UserID { get; set; }

        /// <summary>
        /// 交易指令类型
        /// </summary>
        public string StrategyType { get; set; }

        /// <summary>
        /// 交易指令单号
        /// </summary>
        public string CmdId { get; set; }

        /// <summary>
        /// 交易席位TradeAddress
        /// </summary>
        public string TradeAddress { get; set; }

        /// <summary>
        /// 操作员OperatorID
        /// </summary>
        public string OperatorID { get; set; }

        /// <summary>
        /// 资金帐户AccountID
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice { get; set; }

        /// <summary>
        /// 附加信息长度
        /// </summary>
        public int ExtraParamLen { get; set; }

        /// <summary>
        /// 附加信息
        /// </summary>
        public byte[] ExtraParam { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char CmdRunStatus { get; set; }

        #endregion

        #region 解析对象

        /// <summary>
        /// Each value is read by a fixed key with a fallback of 0, an empty string or a space, and
        /// the IT2DataHandler argument is ignored. RequestID, UserID and the ExtraParam pair are
        /// not touched here, so they keep whatever values they had before the call.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // StrategyType is read from the StrategyID key, the same key-to-name mapping the
            // execution reply uses.
            StrategyType = unPacker.GetStr("StrategyID", "");
            CmdId = unPacker.GetStr("CmdID", "");
            TradeAddress = unPacker.GetStr("TradeAddress", "");
            OperatorID= unPacker.GetStr("OperatorID", "");
            AccountID = unPacker.GetStr("AccountID", "");
            // OrderVolume is read as an int here, unlike the execution reply, which reads the same
            // key as a double.
            OrderVolume = unPacker.GetInt("OrderVolume", 0);
            OrderPrice = unPacker.GetDouble("OrderPrice", 0);
            CmdRunStatus = unPacker.GetChar("CmdRunStatus", ' ');
        }

        #endregion
    }
}
