/*
 * Carries one reply to a futures-strategy query, filled by Parser from an IT2UnPacker. It holds
 * the error pair, the user, seat, operator and account strings, the command and strategy
 * identifiers, the product and combination accounts, and the run status.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 期货策略查询应答
    /// </summary>
    public class Rsp338513 : IApiRsp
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

        /// <summary>
        /// 用户代码

        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 交易席位
        /// </summary>
        public string TradeAddress { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorID { get; set; }

        /// <summary>
        /// 资金帐户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易指令单号
        /// </summary>
        public string CmdId { get; set; }

        /// <summary>
        /// 交易指令类型
        /// </summary>
        public string StrategyType { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合账户
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 交易营业部
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char CmdStatus { get; set; }

        #endregion

        #region 解析对象

        /// <summary>
        /// Each value is read by a fixed key with a fallback of 0, an empty string or a space. The
        /// IT2DataHandler argument is not used, and RequestID is left as it was before the call.
        /// </summary>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            UserID = unPacker.GetStr("UserID", "");
            TradeAddress = unPacker.GetStr("TradeAddress", "");
            OperatorID = unPacker.GetStr("OperatorID", "");
            AccountID = unPacker.GetStr("AccountID", "");
            // CmdId and StrategyType come from the keys CmdID and StrategyID. The key strings must
            // stay as the reply spells them even though the property names differ.
            CmdId = unPacker.GetStr("CmdID", "");
            StrategyType = unPacker.GetStr("StrategyID", "");
            ProdAccount = unPacker.GetStr("ProdAccount", "");
            CombiNo = unPacker.GetStr("CombiNo", "");
            TraderId = unPacker.GetStr("TraderId", "");
            // The status key is CmdRunStatus but the property is CmdStatus, and a space is the
            // fallback character.
            CmdStatus = unPacker.GetChar("CmdRunStatus", ' ');
        }

        #endregion
    }
}
