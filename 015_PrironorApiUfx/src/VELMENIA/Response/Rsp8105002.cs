/*
 * Holds one order record: counter and order numbers, third-party reference and session, market and
 * contract, direction codes, amount, price, order property, status and time, and the combination
 * fields (weave type, strategy code, second-leg contract, time and volume conditions, minimum
 * volume, combination number). It also holds the business date and a fund risk flag. Parser copies
 * all twenty-five of these from the T2 unpacker by field name in one pass. RequestID, ErrorNo and
 * ErrorInfo are not written by Parser, so the caller fills them.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货委托开仓
    ///</summary>
    public class Rsp8105002 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        /// 柜台委托序号2
        /// </summary>
        public Int32 DirectNo { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 第三方委托合同号
        /// </summary>
        public String PtEntrustReference { get; set; }
        /// <summary>
        /// 第三方会话编号
        /// </summary>
        public Int32 PtSessionNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String FutuCode { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        /// 开平仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        /// 投保类型
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public Double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public String PtEntrustProp { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public Char EntrustType { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 组合类型
        /// </summary>
        public Char WeaveType { get; set; }
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        /// 组合策略第二腿合约
        /// </summary>
        public String SecondCode { get; set; }
        /// <summary>
        /// 时间条件
        /// </summary>
        public Char TimeCondition { get; set; }
        /// <summary>
        /// 数量条件
        /// </summary>
        public Char VolumeCondition { get; set; }
        /// <summary>
        /// 最小成交数量
        /// </summary>
        public Int32 FexMinVolume { get; set; }
        /// <summary>
        /// 策略组合编号
        /// </summary>
        public String PtcombiNo { get; set; }
        /// <summary>
        /// 业务发生日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        /// 资金风险控管标识
        /// </summary>
        public Char FundRiskFlag { get; set; }
        #region IApiRsp 成员
        /// <summary>
        /// Assigns each property once: integers default to 0, the price to 0.0, strings to empty
        /// and character codes to a space. Nothing is computed or cross-checked, so the values
        /// reach the caller exactly as the unpacker returned them.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // DirectNo and EntrustNo are two distinct integers read from direct_no and entrust_no.
            // Neither is derived from the other.
            this.DirectNo = unPacker.GetInt("direct_no", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            // The third-party reference is a string and its session an integer. They are read side
            // by side but stored independently.
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            // The buy/sell, open/close and hedge codes are single characters. When the getter
            // falls back, each holds a space.
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            // EntrustAmount is the only quantity here and defaults to 0.
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            // Price is the only double in this response. A 0.0 here is also what the default
            // yields.
            this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0.0);
            // PtEntrustProp is read as a string, unlike the single-character codes around it, so
            // it may hold more than one character.
            this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            // TraderAccount is read after the order fields, but that position has no effect,
            // because each read names its own field.
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            // SecondCode is kept apart from FutuCode, so the two contract codes of a combination
            // order stay in separate properties.
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            // The time and volume conditions are character codes, while the minimum volume that
            // follows is an integer defaulting to 0.
            this.TimeCondition = unPacker.GetChar("time_condition", ' ');
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // InitDate is an integer default-0 date.
            this.InitDate = unPacker.GetInt("init_date", 0);
            // FundRiskFlag is the last read and, like the other codes, defaults to a space.
            this.FundRiskFlag = unPacker.GetChar("fund_risk_flag", ' ');
        }
        #endregion
    }
}
