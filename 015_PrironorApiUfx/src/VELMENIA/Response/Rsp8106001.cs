/*
 * Holds one order record from an order query: batch, branch and order numbers, account and
 * operator identifiers, market, contract and currency, codes, times, entrusted, filled and
 * withdrawn amounts, occupied margin and fee, combination details, third-party references, dates,
 * position strings and withdrawal details. Parser copies all forty-nine of these from the T2
 * unpacker by field name, with typed defaults of empty string, 0, 0.0 or a space. Unlike the other
 * Parser methods here, this one is virtual, so a derived type can extend it. The request and error
 * properties, BrokerId and AccessPlatType are not written by Parser.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 委托查询
    ///</summary>
    public class Rsp8106001 : IApiRsp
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
        /// 批次号
        /// </summary>
        public Int32 BatchNo { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 委托序列号
        /// </summary>
        public Int32 DirectNo { get; set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        /// 产品资产账户
        /// </summary>
        public String ProdAccount { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public String FutuCode { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        /// 开平仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public Double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 买卖标志
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        /// <summary>
        /// 发生时间
        /// </summary>
        public Int32 ReportTime { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public Int32 WithdrawAmount { get; set; }
        /// <summary>
        /// 占用保证金
        /// </summary>
        public Double CurrEntrustMargin { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public Char EntrustType { get; set; }
        /// <summary>
        /// 占用手续费
        /// </summary>
        public Double CurrEntrustFare { get; set; }
        /// <summary>
        /// 强平原因
        /// </summary>
        public Char ForcedropReason { get; set; }
        /// <summary>
        /// 第三方错误原因
        /// </summary>
        public String PtErrorMsg { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public Double BusinessBalance { get; set; }
        /// <summary>
        /// 第三方委托属性
        /// </summary>
        public String PtEntrustProp { get; set; }
        /// <summary>
        /// 时间条件
        /// </summary>
        public Char TimeCondition { get; set; }
        /// <summary>
        /// 有效期
        /// </summary>
        public Int32 ValidDate { get; set; }
        /// <summary>
        /// 数量条件
        /// </summary>
        public Char VolumeCondition { get; set; }
        /// <summary>
        /// 最小成交量
        /// </summary>
        public Int32 FexMinVolume { get; set; }
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        /// 组合策略第二腿合约
        /// </summary>
        public String SecondCode { get; set; }
        /// <summary>
        /// 组合类型
        /// </summary>
        public Char WeaveType { get; set; }
        /// <summary>
        /// 弹簧价格
        /// </summary>
        public Double SpringPrice { get; set; }
        /// <summary>
        /// 组合策略腿个数
        /// </summary>
        public Int32 ArbitlegCount { get; set; }
        /// <summary>
        /// 第三方合同编号
        /// </summary>
        public String PtEntrustReference { get; set; }
        /// <summary>
        /// 第三方会话号
        /// </summary>
        public Int32 PtSessionNo { get; set; }
        /// <summary>
        /// 委托自动回退编号
        /// </summary>
        public Int32 EntrustSerialNo { get; set; }
        /// <summary>
        /// 策略组合编号
        /// </summary>
        public String PtcombiNo { get; set; }
        /// <summary>
        /// 确认编号
        /// </summary>
        public String ConfirmId { get; set; }
        /// <summary>
        /// 业务发生日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        /// 持仓序列
        /// </summary>
        public String InstrNoStr { get; set; }
        /// <summary>
        /// 头寸合约串
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        /// 撤单员编号
        /// </summary>
        public String WithdrawOperator { get; set; }
        /// <summary>
        /// 撤单时间
        /// </summary>
        public Int32 WithdrawTime { get; set; }
        /// <summary>
        /// 委托申报方式
        /// </summary>
        public Char OpEntrustWay { get; set; }
        /// <summary>
        /// 当前日期
        /// </summary>
        public Int32 CurrDate { get; set; }

        #region IApiRsp 成员
        /// <summary>
        /// BrokerId is a public field initialised to an empty string. Parser never assigns it, so
        /// any value must come from other code.
        /// </summary>
        public string BrokerId = string.Empty;
        /// <summary>
        /// AccessPlatType is a char field that stays '\0' unless set outside Parser.
        /// </summary>
        public char AccessPlatType;
        /// <summary>
        /// Because it is virtual, a derived response can override it; an override that skips
        /// base.Parser leaves all forty-nine properties at their previous values. Each property is
        /// assigned exactly once, so a second call on the same object replaces every one of them.
        /// </summary>
        public virtual void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Batch, branch, order and counter numbers are integers defaulting to 0. EntrustNo and
            // DirectNo come from separate fields and are not linked here.
            this.BatchNo = unPacker.GetInt("batch_no", 0);
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.DirectNo = unPacker.GetInt("direct_no", 0);
            // Four account and operator identifiers are strings defaulting to empty.
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            // The price sits between the character codes, but it is a double with a 0.0 default,
            // not a code.
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0.0);
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            // EntrustTime and ReportTime are separate integer times, and ReportTime is not derived
            // from EntrustTime.
            this.EntrustTime = unPacker.GetInt("entrust_time", 0);
            this.ReportTime = unPacker.GetInt("report_time", 0);
            // The three amounts are copied independently and no property holds what is left of the
            // order. A caller computes it; for example, entrust 10, business 4 and withdraw 3
            // leave 10 - 4 - 3 = 3, exactly as stored values allow.
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            // CurrEntrustMargin and CurrEntrustFare are the occupied margin and fee, read as
            // doubles. They are not recomputed from price or amount.
            this.CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0.0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            // 0.00 is the same double default as the 0.0 used elsewhere.
            this.CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0.00);
            // ForcedropReason is a character code defaulting to a space, and PtErrorMsg is free
            // text defaulting to empty.
            this.ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            this.PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            this.PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            // TimeCondition and VolumeCondition are character codes, while ValidDate and
            // FexMinVolume between them are integers defaulting to 0.
            this.TimeCondition = unPacker.GetChar("time_condition", ' ');
            this.ValidDate = unPacker.GetInt("valid_date", 0);
            this.VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            this.FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            // SecondCode is held apart from FutuCode, so a combination order keeps both contract
            // codes.
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.SecondCode = unPacker.GetStr("second_code", "");
            this.WeaveType = unPacker.GetChar("weave_type", ' ');
            // SpringPrice is a double and ArbitlegCount an integer, both defaulting to zero. The
            // leg count is not checked against the codes above.
            this.SpringPrice = unPacker.GetDouble("spring_price", 0.0);
            this.ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
            // The third-party reference string and session integer are the same pair of field
            // names read by the order and withdrawal responses.
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            // EntrustSerialNo is a separate integer from EntrustNo and DirectNo.
            this.EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.InitDate = unPacker.GetInt("init_date", 0);
            // InstrNoStr and PositionStr are kept as raw strings. Neither is split into legs here,
            // even when ArbitlegCount is above 1.
            this.InstrNoStr = unPacker.GetStr("instr_no_str", "");
            this.PositionStr = unPacker.GetStr("position_str", "");
            // These last reads follow a different order from the property declarations. Each read
            // names its field and its target property, so they match by name, not by position.
            this.ConfirmId = unPacker.GetStr("confirm_id", "");
            this.CurrDate = unPacker.GetInt("curr_date", 0);
            // OpEntrustWay is a character code defaulting to a space.
            this.OpEntrustWay = unPacker.GetChar("op_entrust_way", ' ');
            // WithdrawOperator is a string and WithdrawTime an integer. Both keep their defaults
            // when the order has no withdrawal data in the record.
            this.WithdrawOperator = unPacker.GetStr("withdraw_operator", "");
            this.WithdrawTime = unPacker.GetInt("withdraw_time", 0);
        }
        #endregion
    }
}
