/*
 * Holds one record of a full order-flow query reply and fills it from a T2 unpacker. Parser reads
 * each field by its wire name and gives every getter a fallback: 0 for ints, 0d for doubles, an
 * empty string for text and a space for one-character codes. It leaves RequestID, ErrorNo and
 * ErrorInfo untouched, so those keep whatever values they held before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     查询委托流水信息（全量）应答
    /// </summary>
    public class Rsp8020008 : IApiRsp
    {
        /// <summary>
        ///     请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     批次号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        ///     营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        ///     委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        ///     委托序号
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        ///     交易账户
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        ///     交易员ID
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        ///     产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        ///     交易所类别
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///     期货合约
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///     币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///     开平方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        ///     委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        ///     买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        ///     投资类型
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        ///     委托状态
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        ///     委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        ///     申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        ///     成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        ///     委托手数
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        ///     撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }

        /// <summary>
        ///     当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        ///     委托类别
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        ///     当前委托费用
        /// </summary>
        public double CurrEntrustFare { get; set; }

        /// <summary>
        ///     强平原因
        /// </summary>
        public char ForcedropReason { get; set; }

        /// <summary>
        ///     错误消息
        /// </summary>
        public string PtErrorMsg { get; set; }

        /// <summary>
        ///     成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        ///     委托扩展信息
        /// </summary>
        public string PtEntrustProp { get; set; }

        /// <summary>
        ///     有效期类型
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        ///     有效日期
        /// </summary>
        public int ValidDate { get; set; }

        /// <summary>
        ///     成交量类型
        /// </summary>
        public char VolumeCondition { get; set; }

        /// <summary>
        ///     最小成交量
        /// </summary>
        public int FexMinVolume { get; set; }

        /// <summary>
        ///     套利组合代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        ///     第二代码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        ///     编织类别
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        ///     弹簧价格
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        ///     套利腿个数
        /// </summary>
        public int ArbitlegCount { get; set; }

        /// <summary>
        ///     委托引用
        /// </summary>
        public string PtEntrustReference { get; set; }

        /// <summary>
        ///     会话编号
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        ///     委托流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        ///     组合编号
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        ///     交易日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        ///     清算日期
        /// </summary>
        public int ClearDate { get; set; }

        /// <summary>
        ///     定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Copies the unpacker's values into this object's properties with one getter call per
        /// property. Nothing here moves the unpacker, so it reads from whatever position the
        /// unpacker is at. Every property listed is reassigned on each call, so reusing an instance
        /// carries no earlier values in these fields.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Numeric identifiers fall back to 0, so a 0 here can be a real 0 or the fallback, and
            // this object cannot tell the two apart.
            BatchNo = unPacker.GetInt("batch_no", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            DirectNo = unPacker.GetInt("direct_no", 0);
            // Account, trader and product identifiers are kept as strings as returned. The
            // fallback is an empty string rather than null.
            TraderAccount = unPacker.GetStr("trader_account", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // One-character codes are stored as char with a space as fallback, so code that tests
            // them against a letter sees ' ' whenever the fallback was used.
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            // Prices and money amounts are doubles with a 0d fallback, so a missing price reads
            // the same as a price of zero.
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0d);
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            // Times are plain ints with no conversion; EntrustTime and ReportTime keep the raw
            // numbers the unpacker returns.
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            ReportTime = unPacker.GetInt("report_time", 0);
            // The three quantities are read independently. With business_amount 4, entrust_amount
            // 10 and withdraw_amount 6, the properties become 4, 10 and 6 as given, and no
            // relation among them is checked or derived here.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0d);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0d);
            ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            // PtErrorMsg is a field of the record itself and is separate from ErrorInfo, which
            // this method does not fill.
            PtErrorMsg = unPacker.GetStr("pt_error_msg", "");
            BusinessBalance = unPacker.GetDouble("business_balance", 0d);
            PtEntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            // Time and volume conditions are char codes, while ValidDate and FexMinVolume are ints
            // with a fallback of 0.
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            ValidDate = unPacker.GetInt("valid_date", 0);
            VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            // Arbitrage fields are read unconditionally. When they fall back, they become an empty
            // string, a space, 0d and 0.
            ArbitCode = unPacker.GetStr("arbit_code", "");
            SecondCode = unPacker.GetStr("second_code", "");
            WeaveType = unPacker.GetChar("weave_type", ' ');
            SpringPrice = unPacker.GetDouble("spring_price", 0d);
            ArbitlegCount = unPacker.GetInt("arbitleg_count", 0);
            // The reference is a string and the session number an int. EntrustSerialNo is a
            // separate int from EntrustNo, and both use a fallback of 0.
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // InitDate and ClearDate are raw ints, and any date formatting is left to whatever
            // consumes this object.
            InitDate = unPacker.GetInt("init_date", 0);
            ClearDate = unPacker.GetInt("clear_date", 0);
            // PositionStr is read last and kept verbatim as a string, with an empty string as
            // fallback.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
