using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Typed record for one fill reply row. Every field is filled by Parser, except those noted as
    /// never read there.
    /// </summary>
    public class Rsp6411502 : IApiRsp
    {
        /// <summary>
        /// Never set by Parser, so it keeps whatever the caller assigns before or after parsing.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 期货方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double FutuBusinessPrice { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交手续费
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 成交保证金
        /// </summary>
        public double BusinessMargin { get; set; }

        /// <summary>
        /// 成交资金
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 确认编号
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 套利申报单编码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 标的类型
        /// </summary>
        public char FoptType { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 逐日平仓盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// Reads one reply row by field name. Several declared properties are never read here
        /// (FuturesAccount, ConfirmId, EntrustOccasion, ArbitCode, FutuProductType, FoptType,
        /// ExercisePrice, UnderlyingCode, DropIncome, DropIncomeFloat, ForcedropReason, SessionNo),
        /// so they stay at their defaults: null for strings, zero for numbers, '\0' for chars. The
        /// t2 handler is accepted but not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read from the same row as the data, so a failed reply still
            // yields a record. Check ErrorNo before relying on the other values.
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            TradeUnit = unPacker.GetStr("trade_unit");
            EntrustNo = unPacker.GetInt("entrust_no");
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            FuturesDirection = unPacker.GetChar("futures_direction");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price");
            EntrustType = unPacker.GetChar("entrust_type");
            // Kept as an int, as the gateway sends it, not converted to a time value.
            BusinessTime = unPacker.GetInt("business_time");
            BusinessAmount = unPacker.GetInt("business_amount");
            BusinessFare = unPacker.GetDouble("business_fare");
            BusinessId = unPacker.GetStr("business_id");
            BusinessMargin = unPacker.GetDouble("business_margin");
            BusinessBalance = unPacker.GetDouble("business_balance");
            PositionStr = unPacker.GetStr("position_str");
            // The wire name carries a "pt_" prefix that the property name drops.
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
        }
    }
}
