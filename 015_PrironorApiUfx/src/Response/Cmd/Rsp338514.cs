/*
 * Carries the query reply for a single futures strategy, filled by Parser from an IT2UnPacker. It
 * holds the same command, account, instrument and order fields as the execution push, plus the
 * extra-parameter bytes and their length and a position string. Each value is read by a fixed key
 * with a fallback value, and the IT2DataHandler argument is not used.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 执行单个期货策略的查询应答
    /// </summary>
    public class Rsp338514 : IApiRsp
    {
        #region 接口响应字段

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }


        /// <summary>
        /// 交易指令单号
        /// </summary>
        public string CmdID { get; set; }

        /// <summary>
        /// 用户代码
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 交易指令类型
        /// </summary>
        public string StrategyID { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合账户代码
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 交易营业部
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 交易代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char Direction { get; set; }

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
        ///组合持仓
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char CmdRunStatus { get; set; }

        /// <summary>
        /// 报盘日期
        /// </summary>
        public int OrderDate { get; set; }

        /// <summary>
        /// 报盘时间
        /// </summary>
        public int OrderTime { get; set; }

        /// <summary>
        /// 本次成交个数
        /// </summary>
        public int TradeAmount { get; set; }

        /// <summary>
        /// 本次成交价格
        /// </summary>
        public double TradePrice { get; set; }

        /// <summary>
        /// 取消数量
        /// </summary>
        public int CancelAmount { get; set; }

        #endregion

        #region 解析对象
        /// <summary>
        /// Parser assigns the properties in the order they are declared. RequestID and UserID are
        /// not assigned here and keep their prior values.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error pair is read like every other field. Nothing here stops on a nonzero error
            // number, so all the reads below still run.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            CmdID = unPacker.GetStr("CmdID", "");
            StrategyID = unPacker.GetStr("StrategyID", "");
            ProdAccount = unPacker.GetStr("ProdAccount", "");
            CombiNo = unPacker.GetStr("CombiNo", "");
            TraderId = unPacker.GetStr("TraderId", "");
            ExchangeID = unPacker.GetStr("ExchangeID", "");
            InstrumentID = unPacker.GetStr("InstrumentID", "");
            Direction = unPacker.GetChar("Direction", ' ');
            // OrderVolume is an int and OrderPrice a double; the execution reply reads the same
            // volume key as a double instead.
            OrderVolume = unPacker.GetInt("OrderVolume", 0);
            OrderPrice = unPacker.GetDouble("OrderPrice", 0);
            // ExtraParamLen is read from its own key, not computed from the ExtraParam bytes.
            // GetRaw gets null as its fallback, so ExtraParam must be null-checked before use.
            ExtraParamLen = unPacker.GetInt("ExtraParamLen", 0);
            ExtraParam = unPacker.GetRaw("ExtraParam", null);
            // PositionStr is kept as a raw string; nothing in this class splits or parses it.
            PositionStr = unPacker.GetStr("PositionStr", "");
            CmdRunStatus = unPacker.GetChar("CmdRunStatus", ' ');
            OrderDate = unPacker.GetInt("OrderDate", 0);
            OrderTime = unPacker.GetInt("OrderTime", 0);
            // The fill and cancel counts fall back to 0, so a reply without them reads as no fill
            // and no cancel.
            TradeAmount = unPacker.GetInt("TradeAmount",0);
            TradePrice = unPacker.GetDouble("TradePrice",0);
            CancelAmount = unPacker.GetInt("CancelAmount",0);
        }

        #endregion
    }
}
