using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// A futures order push read from a single row of named fields. A property that has no read in
    /// Parser keeps its default value after parsing.
    /// </summary>
    public class Push10000 : IApiRsp
    {
        /// <summary>
        /// topic_name 消息订阅用
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// issue_type 推送消息类型
        /// </summary>
        public int IssueType { get; set; }
        public int InitDate { get; set; }
        /// <summary>
        /// trade_unit 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// trader_id 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// prod_account 产品账号
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// broker_id 中介机构代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// fund_account 资金帐号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// branch_no 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// entrust_no 委托序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 开平仓方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保类型
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 强平原因
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 数量条件
        /// </summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        /// 时间条件
        /// </summary>
        public char TimeCondition { get; set; }
        /// <summary>
        /// batch_no 批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// orig_entrust_no 原委托序号
        /// </summary>
        public int OrigEntrustNo { get; set; }
        /// <summary>
        /// entrust_time 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// report_time 申报时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// feedback_time 确认时间
        /// </summary>
        public int FeedbackTime { get; set; }
        /// <summary>
        /// entrust_margin 委托保证金
        /// </summary>
        public double EntrustMargin { get; set; }
        /// <summary>
        /// entrust_fare 委托手续费
        /// </summary>
        public double EntrustFare { get; set; }
        /// <summary>
        /// exch_entrust_margin 交易所委托保证金
        /// </summary>
        public double ExchEntrustMargin { get; set; }
        /// <summary>
        /// curr_entrust_margin 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        /// curr_entrust_fare 当前委托手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        /// curr_exch_entrust_margin 当前交易所委托保证金
        /// </summary>
        public double CurrExchEntrustMargin { get; set; }
        /// <summary>
        /// futu_entrust_price 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// business_balance 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// entrust_price2 止损/止盈（期权为委托权利金）
        /// </summary>
        public double EntrustPrice2 { get; set; }
        /// <summary>
        /// entrust_amount 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// business_amount 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// withdraw_amount 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// fex_min_volume 最小成交量
        /// </summary>
        public int FexMinVolume { get; set; }
        /// <summary>
        /// operator_no 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// exchange_type 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// ptinvest_account 投资材料帐号
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// futu_code 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// futu_name 期货名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// entrust_prop 委托属性
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// confirm_id 成交确认代码
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// pt_error_msg 平台盘中回馈信息
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// organ_prop 机构性质
        /// </summary>
        public char OrganProp { get; set; }
        /// <summary>
        /// direct_no 渠道
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// weave_type 组合类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// arbit_code 套利代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// second_code 第二腿代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// spring_price 触发价价格
        /// </summary>
        public double SpringPrice { get; set; }
        /// <summary>
        /// valid_date 委托有效日期
        /// </summary>
        public int ValidData { get; set; }
        /// <summary>
        /// real_mode 实盘虚盘
        /// </summary>
        public char RealMode { get; set; }
        /// <summary>
        /// error_no 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// error_info 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        public int RequestID { get; set; }
        /// <summary>
        /// pt_entrust_reference  摘要
        /// </summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// pt_session_no 整个增量文件共享的SESSIONNO
        /// </summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        /// entrust_serial_no 申报流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }
        /// <summary>
        /// ptcombi_no 组合编号
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// futures_account 期货帐户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 报单编号
        /// </summary>
        public string ReportId { get; set; }
        /// <summary>
        /// 投资单元代码
        /// </summary>
        public string FirmId { get; set; }
        /// <summary>
        /// 客户分组
        /// </summary>
        public int ClientGroup { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 当前持仓信息
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// delta_entrust_fare 委托手续费增量
        /// </summary>
        public double DeltaEntrustFare { get; set; }
        /// <summary>
        /// delta_entrust_margin 委托保证金增量
        /// </summary>
        public double DeltaEntrustMargin { get; set; }
        /// <summary>
        /// delta_entrust_premium 委托权利金增量
        /// </summary>
        public double DeltaEntrustPremium { get; set; }
        /// <summary>
        /// withdraw_reference 撤单摘要
        /// </summary>
        public string WithdrawReference { get; set; }
        /// <summary>
        /// curr_entrust_premium 当前委托权利金
        /// </summary>
        public double CurrEntrustPremium { get; set; }
        /// <summary>
        /// curr_date 当前日期
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// withdraw_operator 撤销操作员
        /// </summary>
        public string WithdrawOperator { get; set; }
        /// <summary>
        /// withdraw_time 撤销时间
        /// </summary>
        public int WithdrawTime { get; set; }
        /// <summary>
        /// op_entrust_way 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        public bool IsEnd = false;
        /// <summary>
        /// Reads only the unpacker's current row, and reads each field by name, so the order of the
        /// reads does not matter. Absent string fields become "", numbers become 0, and chars
        /// become a space.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            TradeUnit = unPacker.GetStr("trade_unit", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            FundAccount = unPacker.GetStr("fund_account", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            BatchNo = unPacker.GetInt("batch_no", 0);
            OrigEntrustNo = unPacker.GetInt("orig_entrust_no", 0);
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            ReportTime = unPacker.GetInt("report_time", 0);
            FeedbackTime = unPacker.GetInt("feedback_time", 0);
            EntrustMargin = unPacker.GetDouble("entrust_margin", 0.0);
            EntrustFare = unPacker.GetDouble("entrust_fare", 0.0);
            ExchEntrustMargin = unPacker.GetDouble("exch_entrust_margin", 0.0);
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0.0);
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0.0);
            CurrExchEntrustMargin = unPacker.GetDouble("curr_exch_entrust_margin", 0.0);
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0.0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            EntrustPrice2 = unPacker.GetDouble("entrust_price2", 0.0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            FexMinVolume = unPacker.GetInt("fex_min_volume", 0);
            OperatorNo = unPacker.GetStr("operator_no", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            EntrustProp = unPacker.GetStr("entrust_prop", "");
            ConfirmId = unPacker.GetStr("confirm_id", "");
            ErrorMessage = unPacker.GetStr("pt_error_msg", "");
            OrganProp = unPacker.GetChar("organ_prop", ' ');
            DirectNo = unPacker.GetInt("direct_no", 0);
            WeaveType = unPacker.GetChar("weave_type", ' ');
            // The default here is a one-space string, not "". Code testing these two fields for
            // emptiness will see " " when the field is absent.
            ArbitCode = unPacker.GetStr("arbit_code", ' '.ToString());
            SecondCode = unPacker.GetStr("second_code", ' '.ToString());
            SpringPrice = unPacker.GetDouble("spring_price", 0.0);
            RealMode = unPacker.GetChar("real_mode", ' ');
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            CombiNo = unPacker.GetStr("ptcombi_no", "");
            // This value is read into a local variable only and is not stored on the object.
            var TotalBusinessAmount = unPacker.GetInt("total_business_amount", 0);
            CurrDate = unPacker.GetInt("curr_date", 0);
            FuturesAccount = unPacker.GetStr("futures_account", "");
            OpEntrustWay = unPacker.GetChar("op_entrust_way", ' ');
            WithdrawOperator = unPacker.GetStr("withdraw_operator", "");
            WithdrawTime = unPacker.GetInt("withdraw_time", 0);
        }
    }
}
