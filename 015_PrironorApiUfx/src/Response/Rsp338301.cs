/*
 * Holds one row of a futures order query: identifiers, contract and account, direction and hedge
 * flags, price and quantities, the margin and fee charged, arbitrage and spread details, time and
 * volume conditions, and dates. Parser maps each property from its snake_case field in the T2
 * unpacker, using the getter that matches the property type. It reads no error_no or error_info,
 * so ErrorNo and ErrorInfo keep their prior values, which are 0 and null on a new instance.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货委托查询
    /// </summary>
    public class Rsp338301 : IApiRsp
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
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托资金账号
        /// </summary>
        public string FundAccount { get; set; }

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
        /// 委托价
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// 委托买卖标志
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 套期保值标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }

        /// <summary>
        /// 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 委托主键
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 当前委托手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }

        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 套利合约代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 第二合约代码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        /// 价差类型
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 价差
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        /// 有效期类型
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int ValidDate { get; set; }

        /// <summary>
        /// 成交量类型
        /// </summary>
        public char VolumeCondition { get; set; }

        /// <summary>
        /// 最小成交量
        /// </summary>
        public int FexMinVolume { get; set; }

        /// <summary>
        /// 交易所报单号
        /// </summary>
        public string ReportId { get; set; }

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
        /// 基础商品成交价
        /// </summary>
        public double UnderlyingPrice { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 当前日期
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// Every read is an independent lookup by key, so reordering lines does not change the
        /// result; adding a property means adding both the property and a read with its exact wire
        /// key.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BatchNo = unPacker.GetInt("batch_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            FundAccount = unPacker.GetStr("fund_account");
            FutuExchType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            // Direction, buy/sell flag, hedge flag and status are single-character codes read with
            // GetChar; this class attaches no meaning to them.
            FuturesDirection = unPacker.GetChar("futures_direction");
            // FutuEntrustPrice is the order price as a double, copied with no tick rounding.
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            EntrustStatus = unPacker.GetChar("entrust_status");
            // Times are kept as int, as sent; nothing here converts them to DateTime.
            EntrustTime = unPacker.GetInt("entrust_time");
            ReportTime = unPacker.GetInt("report_time");
            // Filled, ordered and withdrawn quantities are read separately; nothing here relates
            // them to one another.
            BusinessAmount = unPacker.GetInt("business_amount");
            EntrustAmount = unPacker.GetInt("entrust_amount");
            WithdrawAmount = unPacker.GetInt("withdraw_amount");
            // CurrEntrustMargin and CurrEntrustFare are read directly rather than computed from
            // price and quantity.
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin");
            EntrustType = unPacker.GetChar("entrust_type");
            // ConfirmId is a string key, kept apart from the integer EntrustNo.
            ConfirmId = unPacker.GetStr("confirm_id");
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare");
            ForcedropReason = unPacker.GetChar("forcedrop_reason");
            // error_message is a field separate from error_info; it fills ErrorMessage, not
            // ErrorInfo.
            ErrorMessage = unPacker.GetStr("error_message");
            BusinessBalance = unPacker.GetDouble("business_balance");
            EntrustProp = unPacker.GetStr("entrust_prop");
            // Arbitrage and spread details follow: the arbitrage contract code, the second leg
            // code, the spread type code, and the spread value, which goes to SpringPrice.
            ArbitCode = unPacker.GetStr("arbit_code");
            SecondCode = unPacker.GetStr("second_code");
            WeaveType = unPacker.GetChar("weave_type");
            SpringPrice = unPacker.GetDouble("spring_price");
            // Time and volume conditions are char codes; ValidDate and FexMinVolume hold the int
            // values that go with them.
            TimeCondition = unPacker.GetChar("time_condition");
            ValidDate = unPacker.GetInt("valid_date");
            VolumeCondition = unPacker.GetChar("volume_condition");
            FexMinVolume = unPacker.GetInt("fex_min_volume");
            // ReportId is the exchange order id as a string, separate from ConfirmId.
            ReportId = unPacker.GetStr("report_id");
            // SessionNo and EntrustReference are the same pair of fields that Rsp338224 carries
            // for a cancel reply.
            SessionNo = unPacker.GetInt("session_no");
            EntrustReference = unPacker.GetStr("entrust_reference");
            EntrustOccasion = unPacker.GetStr("entrust_occasion");
            UnderlyingPrice = unPacker.GetDouble("underlying_price");
            // PositionStr is copied as an opaque string; nothing here interprets it.
            PositionStr = unPacker.GetStr("position_str");
            // CurrDate and InitDate are ints; like the times above, they are not converted to
            // dates here.
            CurrDate = unPacker.GetInt("curr_date");
            InitDate = unPacker.GetInt("init_date");

        }

    }
}
