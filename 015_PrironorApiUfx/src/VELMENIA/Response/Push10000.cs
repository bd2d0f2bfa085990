/*
 * Carries one pushed futures order message, filled by a virtual Parser from an IT2UnPacker,
 * together with a subclass that extends it. Parser reads the topic and message type, then the
 * order's identifiers, direction and status characters, timing ints, margin, fare and price
 * doubles, volume ints, text codes and reference fields, each by a fixed key with a fallback.
 * Push10000Ext runs the base Parser first and then replaces ErrorMessage from a different key.
 * Several declared properties and the three public fields are not assigned by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 期货消息推送
    /// </summary>
    public class Push10000 : IApiRsp
    {
        /// <summary>
        /// IsEnd is a plain public field rather than a property, and Parser never writes it, so it
        /// stays false unless a caller sets it.
        /// </summary>
        public bool IsEnd;

        /// <summary>
        /// AccessPlatType is also a public field left untouched by Parser. Its default is the char
        /// value with code 0, not the space used as the fallback for the parsed char fields.
        /// </summary>
        public char AccessPlatType;

        /// <summary>
        /// 期货消息主题
        /// </summary>
        public string TopicName { get; set; }

        /// <summary>
        /// 消息类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 交易中心交易席位代码
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 合同序号
        /// </summary>
        public int EntrustNo { get; set; }


        /// <summary>
        /// 币种类别
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投机/套保标志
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
        /// 指定会员
        /// </summary>
        public char VolumeCondition { get; set; }

        /// <summary>
        /// 委托时间条件
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        /// 批量序号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 原始委托序号
        /// </summary>
        public int OrigEntrustNo { get; set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 反馈时间
        /// </summary>
        public int FeedbackTime { get; set; }

        /// <summary>
        /// 会员冻结保证金
        /// </summary>
        public double EntrustMargin { get; set; }

        /// <summary>
        /// 委托费用
        /// </summary>
        public double EntrustFare { get; set; }


        /// <summary>
        /// 交易所冻结保证金
        /// </summary>
        public double ExchEntrustMargin { get; set; }

        /// <summary>
        /// 会员当前冻结保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// 会员当前冻结费用
        /// </summary>
        public double CurrEntrustFare { get; set; }

        /// <summary>
        /// 交易所当前冻结保证金
        /// </summary>
        public double CurrExchEntrustMargin { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 买入_开老合约平仓价
        /// </summary>
        public double EntrustPrice2 { get; set; }


        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }

        /// <summary>
        /// 最小变动价位
        /// </summary>
        public int FexMinVolume { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }


        /// <summary>
        ///交易所类别 
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// PT中投保账户
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 期货名称
        /// </summary>
        public string FutuName { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 期货成交确认号
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 出错原因
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 机构属性
        /// </summary>
        public char OrganProp { get; set; }

        /// <summary>
        /// 直接席位编号
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 套利类型
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 组合代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 二级组合代码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        /// 期就触发价格
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int ValidData { get; set; }

        /// <summary>
        /// 真实性标志
        /// </summary>
        public char RealMode { get; set; }


        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易所唯一号
        /// </summary>
        public string PtEntrustReference { get; set; }

        /// <summary>
        /// 交易所session
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        /// 为流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// 组合账户栏
        /// </summary>
        public string CombiNo { get; set; }


        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 原始交易委托号
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// 经纪人号
        /// </summary>
        public string FirmId { get; set; }

        /// <summary>
        /// 客户群
        /// </summary>
        public int ClientGroup { get; set; }

        /// <summary>
        /// 委托渠道
        /// </summary>
        public string EntrustOccasion { get; set; }


        /// <summary>
        /// 组合持仓
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 委托费用差值
        /// </summary>
        public double DeltaEntrustFare { get; set; }

        /// <summary>
        /// 委托保证金差值
        /// </summary>
        public double DeltaEntrustMargin { get; set; }

        /// <summary>
        /// 委托权利金差值
        /// </summary>
        public double DeltaEntrustPremium { get; set; }

        /// <summary>
        /// 撤单原合同编号
        /// </summary>
        public string WithdrawReference { get; set; }

        /// <summary>
        /// 会员当前权利金
        /// </summary>
        public double CurrEntrustPremium { get; set; }

        /// <summary>
        /// 当前日期
        /// </summary>
        public int CurrDate { get; set; }

        /// <summary>
        /// 指令编号
        /// </summary>
        public string InstrNoStr { get; set; }

        /// <summary>
        /// 撤单操作员
        /// </summary>
        public string WithdrawOperator { get; set; }

        /// <summary>
        /// 撤单时间
        /// </summary>
        public int WithdrawTime { get; set; }

        /// <summary>
        /// _OpEntrustWay
        /// </summary>
        public char OpEntrustWay { get; set; }


        /// <summary>
        /// Parser is virtual so a subclass can run it and then adjust fields; it overwrites each
        /// property it reads on every call and never reads from the IT2DataHandler argument.
        /// Properties it skips, such as FutuName, ErrorNo, ErrorInfo, RequestID and the Delta
        /// values, keep whatever they held before.
        /// </summary>
        public virtual void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The topic name and message type are read first, with an empty string and 0 as
            // fallbacks.
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            // FundAccount is read from the trader_account key, not from a fund_account key, so
            // renaming the property does not change what is read.
            FundAccount = unPacker.GetStr("trader_account", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            MoneyType = unPacker.GetStr("money_type", "");
            FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');

            // The order-state flags in this block are all single characters with a space fallback;
            // compare them as chars, and expect ' ' as a possible value.
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            ForcedropReason = unPacker.GetChar("forcedrop_reason", ' ');
            VolumeCondition = unPacker.GetChar("volume_condition", ' ');
            TimeCondition = unPacker.GetChar("time_condition", ' ');
            // The batch number, original entrust number and the entrust, report and feedback times
            // are all read as ints; the times carry no date of their own.
            BatchNo = unPacker.GetInt("batch_no", 0);
            OrigEntrustNo = unPacker.GetInt("orig_entrust_no", 0);
            EntrustTime = unPacker.GetInt("entrust_time", 0);
            ReportTime = unPacker.GetInt("report_time", 0);
            FeedbackTime = unPacker.GetInt("feedback_time", 0);

            // Margin, fare, price and balance values are doubles with 0 as the fallback. The
            // Curr-prefixed fields are read from their own curr_ keys, not derived from the plain
            // ones.
            EntrustMargin = unPacker.GetDouble("entrust_margin", 0);
            EntrustFare = unPacker.GetDouble("entrust_fare", 0);
            ExchEntrustMargin = unPacker.GetDouble("exch_entrust_margin", 0);
            CurrEntrustMargin = unPacker.GetDouble("curr_entrust_margin", 0);
            CurrEntrustFare = unPacker.GetDouble("curr_entrust_fare", 0);
            CurrExchEntrustMargin = unPacker.GetDouble("curr_exch_entrust_margin", 0);
            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
            BusinessBalance = unPacker.GetDouble("business_balance", 0);
            EntrustPrice2 = unPacker.GetDouble("entrust_price2", 0);

            // Volumes are read as ints here, unlike the double amounts in the status-query reply.
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            FexMinVolume = unPacker.GetInt("fex_min_volume", 0);

            // Text codes follow. EntrustProp and ErrorMessage come from pt_entrust_prop and
            // pt_error_msg, whose names differ from the property names.
            OperatorNo = unPacker.GetStr("operator_no", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            EntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            ConfirmId = unPacker.GetStr("confirm_id", "");
            ErrorMessage = unPacker.GetStr("pt_error_msg", "");

            OrganProp = unPacker.GetChar("organ_prop", ' ');
            DirectNo = unPacker.GetInt("direct_no", 0);
            WeaveType = unPacker.GetChar("weave_type", ' ');
            // ArbitCode and SecondCode pass a single space as their fallback, unlike the other
            // string reads, so checks for a blank code should trim before testing for empty.
            ArbitCode = unPacker.GetStr("arbit_code", " ");
            SecondCode = unPacker.GetStr("second_code", " ");
            SpringPrice = unPacker.GetDouble("spring_price", 0);

            // real_mode is read as one character with a space fallback.
            RealMode = unPacker.GetChar("real_mode", ' ');

            // The exchange reference string and the session and serial ints are read next, and
            // CombiNo comes from the ptcombi_no key.
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            CombiNo = unPacker.GetStr("ptcombi_no", "");
            unPacker.GetInt("total_business_amount", 0);

            // CurrDate is read on its own; this Parser reads no matching current-time key.
            CurrDate = unPacker.GetInt("curr_date", 0);

            // futures_account and instr_no_str fill FuturesAccount and InstrNoStr. ReportId,
            // FirmId, ClientGroup and EntrustOccasion, declared between them, are not read.
            FuturesAccount = unPacker.GetStr("futures_account", "");
            InstrNoStr = unPacker.GetStr("instr_no_str", "");

            // The entrust-way char and the withdraw operator and time close the read;
            // WithdrawReference and CurrEntrustPremium are not read.
            OpEntrustWay = unPacker.GetChar("op_entrust_way", ' ');
            WithdrawOperator = unPacker.GetStr("withdraw_operator", "");
            WithdrawTime = unPacker.GetInt("withdraw_time", 0);

        }

        /// <summary>
        /// BrokerId is a public field initialised to an empty string and never written by Parser,
        /// so it holds that value unless a caller assigns one.
        /// </summary>
        public string BrokerId = string.Empty;
    }

    /// <summary>
    /// Push10000Ext keeps every base field and changes only where ErrorMessage comes from.
    /// </summary>
    public class Push10000Ext: Push10000
    {
        /// <summary>
        /// Order matters here: the base Parser must run first, or its pt_error_msg read would
        /// overwrite the assignment below.
        /// </summary>
        public override void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            base.Parser(unPacker, t2);
            // This replaces the value the base read from pt_error_msg rather than adding to it.
            // Whatever GetStr returns for uft_error_info, including the empty-string fallback,
            // becomes ErrorMessage.
            ErrorMessage = unPacker.GetStr("uft_error_info", "");
        }
    }
}
