/*
 * Holds one pushed notice about a strategy command's progress, filled in by Parser from an
 * IT2UnPacker. Parser reads the error pair first, then the command, account and instrument fields
 * and the order figures, and last this round's traded and cancelled amounts. Each value is read
 * under a fixed wire key with a fallback: 0 for numbers, an empty string for text and a space for
 * single characters. The optional IT2DataHandler argument is never consulted.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 组合策略执行任务响应信息推送
    /// </summary>
    public class Push33333 : IApiRsp
    {
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Parser does not assign this, so it stays 0 unless a caller sets it after parsing.
        /// </summary>
        public int RequestID { get; set; }


        /// <summary>
        /// 代码(sock号+本地单号)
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
        /// 组合账户栏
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
        /// 期货代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 买卖方向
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



        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error keys are lower-case with underscores, while the body keys below match the
            // property names in PascalCase. A renamed property must keep its original key string,
            // or the read silently returns the fallback.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            CmdID = unPacker.GetStr("CmdID", "");
            StrategyID = unPacker.GetStr("StrategyID", "");
            ProdAccount = unPacker.GetStr("ProdAccount", "");
            CombiNo = unPacker.GetStr("CombiNo", "");
            TraderId = unPacker.GetStr("TraderId", "");
            ExchangeID = unPacker.GetStr("ExchangeID", "");
            InstrumentID = unPacker.GetStr("InstrumentID", "");
            // Direction and CmdRunStatus are read as single characters with a space as the
            // fallback, so code comparing them to letter codes should also expect ' '.
            Direction = unPacker.GetChar("Direction", ' ');
            OrderVolume = unPacker.GetInt("OrderVolume", 0);
            // The price is read as a double while the volume above is an int, so OrderVolume
            // cannot hold fractional quantities.
            OrderPrice = unPacker.GetDouble("OrderPrice", 0);
            CmdRunStatus = unPacker.GetChar("CmdRunStatus", ' ');
            // Date and time arrive as two separate ints rather than one timestamp, so any combined
            // moment has to be built by the caller.
            OrderDate = unPacker.GetInt("OrderDate", 0);
            OrderTime = unPacker.GetInt("OrderTime", 0);
            // TradeAmount and TradePrice carry this round's fill and CancelAmount the cancelled
            // quantity. All three fall back to 0, so a push without them reads as zero traded and
            // zero cancelled.
            TradeAmount = unPacker.GetInt("TradeAmount", 0);
            TradePrice = unPacker.GetDouble("TradePrice", 0);
            CancelAmount = unPacker.GetInt("CancelAmount", 0);
        }

        #endregion
    }
}
