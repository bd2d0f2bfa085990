/*
 * Holds one row of the 委托流水查询 (order flow) response for orders on futures and options contracts,
 * and fills it from an IT2UnPacker. The caller constructs the object and calls Parser. Parser
 * first reads error_no and error_info into the IApiRsp members, then copies 42 further fields,
 * each through the getter matching its property type. Some properties come from wire names that
 * differ from the property name: ExchageType from futu_exch_type, Code from futu_code and
 * WithdrawReason from withdraw_reason_type. A search by property name alone will not find these
 * wire fields. Parser performs no checks, so each value is exactly what its getter returns.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 委托流水查询
    /// </summary>
    public class Rsp339852 : IApiRsp
    {
        /// <summary>
        /// RequestID is declared for IApiRsp but Parser does not assign it. ErrorNo and ErrorInfo
        /// are filled as the first two reads.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchageType { get; set; }
        /// <summary>
        /// 交易账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保标志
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
        /// 每手股数
        /// </summary>
        public int AmountPerHand { get; set; }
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
        /// 当前冻结保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 成交前提标识
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 当前冻结的费用
        /// </summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 批量单顺序号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 错误原因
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
        /// 套利合约对码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 第二腿合约
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 飞单类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 触发价
        /// </summary>
        public double SpringPrice { get; set; }
        /// <summary>
        /// is time condition[1 有效/0 无效]
        /// </summary>
        public char TimeCondition { get; set; }
        /// <summary>
        /// 有效期
        /// </summary>
        public int ValidDate { get; set; }
        /// <summary>
        /// 是成交量条件[1 有效/0 无效]
        /// </summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        /// 最小成交量
        /// </summary>
        public int FexMinVolume { get; set; }
        /// <summary>
        /// 期权交易品种
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权类型 1为看涨 2为看跌
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 执行价格
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 标的期货交易所期权代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// PositionStr is filled from position_str, the same wire field that Rsp339306 documents as
        /// 定位串.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 撤单原因类型
        /// </summary>
        public char WithdrawReason { get; set; }

        /// <summary>
        /// Parser assigns every property except RequestID, in the same order as they are declared.
        /// A property added to this class gets no value from the response unless a matching getter
        /// line is added here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Reading error_no and error_info first fills the IApiRsp error members, so ErrorNo
            // can be inspected on this object once Parser returns.
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            InitDate = unPacker.GetInt("init_date");
            EntrustNo = unPacker.GetInt("entrust_no");
            FundAccount = unPacker.GetStr("fund_account");
            ClientName = unPacker.GetStr("client_name");
            // ExchageType and Code take the futu_-prefixed wire names futu_exch_type and futu_code
            // rather than names built from the property.
            ExchageType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            Code = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            // The order price comes from futu_entrust_price, also futu_-prefixed. It is a double,
            // like the margin, fare and price fields further down.
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price");
            FuturesDirection = unPacker.GetChar("futures_direction");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            EntrustStatus = unPacker.GetChar("entrust_status");
            EntrustTime = unPacker.GetInt("entrust_time");
            ReportTime = unPacker.GetInt("report_time");
            // AmountPerHand, BusinessAmount, EntrustAmount and WithdrawAmount are all ints. No
            // relation among them, such as filled plus withdrawn against the ordered amount, is
            // computed or checked here.
            AmountPerHand = unPacker.GetInt("amount_per_hand");
            BusinessAmount = unPacker.GetInt("business_amount");
            EntrustAmount = unPacker.GetInt("entrust_amount");
            WithdrawAmount = unPacker.GetInt("withdraw_amount");
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin");
            EntrustType = unPacker.GetChar("entrust_type");
            ConfirmId = unPacker.GetStr("confirm_id");
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare");
            ForcedropReason = unPacker.GetChar("forcedrop_reason");
            BatchNo = unPacker.GetInt("batch_no");
            // ErrorMessage is read from its own error_message field and is separate from
            // ErrorInfo, so a row can carry both an overall error text and a per-order one.
            ErrorMessage = unPacker.GetStr("error_message");
            BusinessBalance = unPacker.GetDouble("business_balance");
            EntrustProp = unPacker.GetStr("entrust_prop");
            ArbitCode = unPacker.GetStr("arbit_code");
            SecondCode = unPacker.GetStr("second_code");
            WeaveType = unPacker.GetChar("weave_type");
            SpringPrice = unPacker.GetDouble("spring_price");
            // TimeCondition and VolumeCondition are read as single chars. Their documentation
            // gives 1 for an active condition and 0 for an inactive one. ValidDate and
            // FexMinVolume, read beside them, are ints.
            TimeCondition = unPacker.GetChar("time_condition");
            ValidDate = unPacker.GetInt("valid_date");
            VolumeCondition = unPacker.GetChar("volume_condition");
            FexMinVolume = unPacker.GetInt("fex_min_volume");
            FutuProductType = unPacker.GetChar("futu_product_type");
            // FoptType is a char whose documentation gives 1 for a call and 2 for a put. The
            // character is stored as received, with no check of its value.
            FoptType = unPacker.GetChar("fopt_type");
            ExercisePrice = unPacker.GetDouble("exercise_price");
            UnderlyingCode = unPacker.GetStr("underlying_code");
            PositionStr = unPacker.GetStr("position_str");
            // WithdrawReason is read from withdraw_reason_type, whose name differs from the
            // property name, and is kept as a single char.
            WithdrawReason = unPacker.GetChar("withdraw_reason_type");
        }
    }
}
