/*
 * Holds one row of a futures trade query: the order it belongs to, contract and account, direction
 * and hedge flags, trade price, time, quantity, fee and id, plus close-out profit and the
 * forced-close reason. Parser copies each property from its snake_case field in the T2 unpacker.
 * It reads no error_no or error_info, so ErrorNo and ErrorInfo keep their prior values, which are
 * 0 and null on a new instance.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货成交单查询
    /// </summary>
    public class Rsp338302 : IApiRsp
    {
        /// <summary>
        /// 请求号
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
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 资金币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 期货交易方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 委托买卖标志
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 套期保值标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 成交价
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
        /// 成交费用
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 委托主键
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 子系统ID
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 委托批号
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 报单场合
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 套利合约代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }

        /// <summary>
        /// 基础商品成交价
        /// </summary>
        public double UnderlyingPrice { get; set; }

        /// <summary>
        /// 当前日期
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// Reads are independent lookups by key, so their order has no effect; each property type
        /// matches the getter used (GetStr, GetChar, GetInt or GetDouble).
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            EntrustNo = unPacker.GetInt("entrust_no");
            FutuExchType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            FuturesDirection = unPacker.GetChar("futures_direction");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            // FutuBusinessPrice is the fill price, distinct from the order price that Rsp338301
            // carries.
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price");
            EntrustType = unPacker.GetChar("entrust_type");
            // BusinessTime is kept as an int, not as a time type.
            BusinessTime = unPacker.GetInt("business_time");
            // BusinessAmount is an int quantity and BusinessFare a double fee; neither is derived
            // from price times quantity here.
            BusinessAmount = unPacker.GetInt("business_amount");
            BusinessFare = unPacker.GetDouble("business_fare");
            // BusinessId is a string trade id, separate from the order keys EntrustNo and
            // ConfirmId.
            BusinessId = unPacker.GetStr("business_id");
            // PositionStr is copied as an opaque string; nothing here interprets it.
            PositionStr = unPacker.GetStr("position_str");
            ConfirmId = unPacker.GetStr("confirm_id");
            SessionNo = unPacker.GetInt("session_no");
            // SessionNo and EntrustReference are the same pair that Rsp338301 and Rsp338224 carry.
            EntrustReference = unPacker.GetStr("entrust_reference");
            EntrustOccasion = unPacker.GetStr("entrust_occasion");
            ArbitCode = unPacker.GetStr("arbit_code");
            // Close-out profit and its floating counterpart are read as given; this class does not
            // compute them from prices.
            DropIncome = unPacker.GetDouble("drop_income");
            DropIncomeFloat = unPacker.GetDouble("drop_income_float");
            // ForcedropReason is a single char code; this class gives it no meaning.
            ForcedropReason = unPacker.GetChar("forcedrop_reason");
            UnderlyingPrice = unPacker.GetDouble("underlying_price");
            // Dates are ints, as sent, with no DateTime conversion.
            CurrDate = unPacker.GetInt("curr_date");
            InitDate = unPacker.GetInt("init_date");
        }

    }
}
