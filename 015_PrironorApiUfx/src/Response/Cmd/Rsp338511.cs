/*
 * Carries the reply to a futures-strategy execution request, filled by Parser from an IT2UnPacker.
 * Several properties are read from wire keys with other names; for example, EntrustCode comes from
 * InstrumentID and InitDate from TradingDay. Message and Sequence are set to fixed values instead
 * of being read, and the IT2DataHandler argument is not used.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response.Cmd
{
    /// <summary>
    /// 执行期货策略应答
    /// </summary>
    public class Rsp338511 : IApiRsp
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
        /// 交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 交易代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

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
        public char CmdStatus { get; set; }

        /// <summary>
        /// 信息提示
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 交易日
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 顺序号
        /// </summary>
        public int Sequence { get; set; }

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
        /// Parser overwrites every property it touches on each call, so reusing one instance for a
        /// second reply leaves none of the first reply's values in those properties. RequestID is
        /// not among the properties it touches.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The key is CmdID with a capital D while the property is CmdId; it is the key string,
            // not the property name, that must match the reply.
            CmdId = unPacker.GetStr("CmdID", "");
            StrategyType = unPacker.GetStr("StrategyID", "");
            ProdAccount = unPacker.GetStr("ProdAccount", "");
            CombiNo = unPacker.GetStr("CombiNo", "");
            TraderId = unPacker.GetStr("TraderId", "");
            ExchangeType = unPacker.GetStr("ExchangeID", "");
            EntrustCode = unPacker.GetStr("InstrumentID", "");
            EntrustBs = unPacker.GetChar("Direction", ' ');
            // OrderVolume is read with GetDouble here, so EntrustAmount is a double, unlike the
            // int OrderVolume in the other strategy replies.
            EntrustAmount = unPacker.GetDouble("OrderVolume", 0);
            EntrustPrice = unPacker.GetDouble("OrderPrice", 0);
            // The length is read from its own key rather than computed from the byte array. GetRaw
            // is given null as its fallback, so consumers should check ExtraParam for null before
            // using it.
            ExtraParamLen = unPacker.GetInt("ExtraParamLen", 0);
            ExtraParam = unPacker.GetRaw("ExtraParam", null);
            CmdStatus = unPacker.GetChar("CmdRunStatus", ' ');
            // Message and Sequence are assigned constants (an empty string and 0) rather than read
            // from the unpacker, so after Parser they never carry reply data.
            Message = "";
            // The trading day arrives under the key TradingDay and is stored in InitDate.
            InitDate = unPacker.GetInt("TradingDay", 0);
            Sequence = 0;
            OrderDate = unPacker.GetInt("OrderDate", 0);
            OrderTime = unPacker.GetInt("OrderTime", 0);
            TradeAmount = unPacker.GetInt("TradeAmount", 0);
            TradePrice = unPacker.GetDouble("TradePrice", 0);
            CancelAmount = unPacker.GetInt("CancelAmount", 0);
        }

        #endregion
    }
}
