/*
 * Holds one order record from a query reply: identifiers, account and broker data, contract and
 * direction, price, status, times, amounts, margin and fare, validity and volume conditions,
 * arbitrage and combination codes, session data and dates. Parser fills every data property from
 * the snake_case field of the same name in an IT2UnPacker, with one getter call each and no
 * checks, branches or arithmetic. Error fields are not read, so ErrorNo and ErrorInfo, like
 * RequestID, keep their defaults unless they are set outside Parser. Before Parser runs, each
 * property holds its C# default.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020008 : IApiRsp
    {
        /// <summary>
        /// Not assigned by Parser, so it stays 0 unless it is set outside Parser.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// Parser reads no error code, so this stays 0 unless it is assigned elsewhere. PtErrorMsg
        /// below is a separate string read from "pt_error_msg".
        /// </summary>
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 分支合并号
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 原委托号
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 经纪商代码
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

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
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投保标志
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
        /// 委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }

        /// <summary>
        /// 平仓原因
        /// </summary>
        public char ForcedropReason { get; set; }

        /// <summary>
        /// 委托失败原因
        /// </summary>
        public string PtErrorMsg { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string PtEntrustProp { get; set; }

        /// <summary>
        /// 有效类型
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        /// 有效日期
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
        /// 套利申报单编码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 二次委托编码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        /// 组合委托类型
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 触发价格
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        /// 组合腿个数
        /// </summary>
        public int ArbitlegCount { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string PtEntrustReference { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        /// 委托序列号
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// 组合流水号
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        /// 系统日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 清算日期
        /// </summary>
        public int ClearDate { get; set; }

        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Each line reads one field by its snake_case name with the getter that matches the
        /// property type: GetInt, GetDouble, GetChar or GetStr. The key string, not the property
        /// name, selects the field, so renaming a property is fine as long as its key stays as it
        /// is.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BatchNo = unPacker.GetInt("batch_no");
            BranchNo = unPacker.GetInt("branch_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            // DirectNo is a separate field from EntrustNo and is only copied here. Nothing in this
            // class links the two numbers.
            DirectNo = unPacker.GetInt("direct_no");
            TradeUnit = unPacker.GetStr("trade_unit");
            TraderId = unPacker.GetStr("trader_id");
            ProdAccount = unPacker.GetStr("prod_account");
            BrokerId = unPacker.GetStr("broker_id");
            AccessPlatType = unPacker.GetChar("access_plat_type");
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            FuturesDirection = unPacker.GetChar("futures_direction");
            // FutuEntrustPrice is kept as a double exactly as received, with no rounding or other
            // adjustment.
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            EntrustStatus = unPacker.GetChar("entrust_status");
            EntrustTime = unPacker.GetInt("entrust_time");
            ReportTime = unPacker.GetInt("report_time");
            // BusinessAmount, EntrustAmount and WithdrawAmount are read independently as ints.
            // None is derived from the others here, so any remaining quantity would have to be
            // computed outside this class.
            BusinessAmount = unPacker.GetInt("business_amount");
            EntrustAmount = unPacker.GetInt("entrust_amount");
            WithdrawAmount = unPacker.GetInt("withdraw_amount");
            // Margin, fare and balance come straight from the reply as doubles.
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin");
            EntrustType = unPacker.GetChar("entrust_type");
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare");
            // ForcedropReason, TimeCondition, VolumeCondition and WeaveType are single-character
            // codes stored without interpretation.
            ForcedropReason = unPacker.GetChar("forcedrop_reason");
            PtErrorMsg = unPacker.GetStr("pt_error_msg");
            BusinessBalance = unPacker.GetDouble("business_balance");
            // PtEntrustProp is a string, unlike the single-character codes around it, so it is
            // read with GetStr.
            PtEntrustProp = unPacker.GetStr("pt_entrust_prop");
            TimeCondition = unPacker.GetChar("time_condition");
            // ValidDate, InitDate and ClearDate are plain ints, with no date conversion.
            ValidDate = unPacker.GetInt("valid_date");
            VolumeCondition = unPacker.GetChar("volume_condition");
            FexMinVolume = unPacker.GetInt("fex_min_volume");
            ArbitCode = unPacker.GetStr("arbit_code");
            SecondCode = unPacker.GetStr("second_code");
            WeaveType = unPacker.GetChar("weave_type");
            // SpringPrice is read whatever the entrust type is. This class applies no condition to
            // it.
            SpringPrice = unPacker.GetDouble("spring_price");
            ArbitlegCount = unPacker.GetInt("arbitleg_count");
            // The reference and the session number use the "pt_entrust_reference" and
            // "pt_session_no" keys. Rsp6500000 and Rsp6500001 read the same keys into
            // EntrustReference and SessionNo.
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference");
            PtSessionNo = unPacker.GetInt("pt_session_no");
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no");
            PtcombiNo = unPacker.GetStr("ptcombi_no");
            InitDate = unPacker.GetInt("init_date");
            ClearDate = unPacker.GetInt("clear_date");
            // PositionStr is stored as the raw string, unparsed.
            PositionStr = unPacker.GetStr("position_str");
        }
    }
}
