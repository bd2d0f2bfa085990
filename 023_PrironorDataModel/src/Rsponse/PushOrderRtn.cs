using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed notice of an order's current state. It holds the same fields as PushErrOrderActionRtn
    /// plus OrderCommand, CurrDate and CombPositionID. With no shared base class, a change to one
    /// field list needs a matching change in the other. EntrustAmount, BusinessAmount and
    /// WithdrawAmount are Int32, while AmountPerHand is a Double, so multiplying them gives a
    /// Double. Unset numbers read 0, Char flags read '\0' and strings read null. Dates and times
    /// are Int32, not DateTime. Money and price values are Double, so 0.1 + 0.2 gives
    /// 0.30000000000000004; round before comparing.
    /// </summary>
    public class PushOrderRtn
    {
        /// <summary>
        ///更新主题名
        /// </summary>
        public String TopicName { get; set; }
               /// <summary>
        ///发行类型
        /// </summary>
        public Int32 IssueType { get; set; }
        /// <summary>
        /// IsEnd is a public field, not a property, so property reflection and WPF binding paths do
        /// not see it. It reads false until set.
        /// </summary>
        public bool IsEnd;
        /// <summary>
        ///发行日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        ///营业部代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        ///期货持仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        ///买卖标志
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        ///投机套保标志
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        ///委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        ///委托方式
        /// </summary>
        public Char EntrustType { get; set; }
        /// <summary>
        ///强平原因
        /// </summary>
        public Char ForcedropReason { get; set; }
        /// <summary>
        ///成交量类型
        /// </summary>
        public Char VolumeCondition { get; set; }
        /// <summary>
        ///有效期类型
        /// </summary>
        public Char TimeCondition { get; set; }
        /// <summary>
        ///批量号
        /// </summary>
        public Int32 BatchNo { get; set; }
        /// <summary>
        ///原始委托序号
        /// </summary>
        public Int32 OrigEntrustNo { get; set; }
        /// <summary>
        ///委托时间
        /// </summary>
        public Int32 EntrustTime { get; set; }
        /// <summary>
        ///申报时间
        /// </summary>
        public Int32 ReportTime { get; set; }
        /// <summary>
        ///最新反馈时间
        /// </summary>
        public Int32 FeedbackTime { get; set; }
        /// <summary>
        ///委托保证金
        /// </summary>
        public Double EntrustMargin { get; set; }
        /// <summary>
        ///委托手续费
        /// </summary>
        public Double EntrustFare { get; set; }
        /// <summary>
        ///交易所委托保证金
        /// </summary>
        public Double ExchEntrustMargin { get; set; }
        /// <summary>
        ///当前委托保证金
        /// </summary>
        public Double CurrEntrustMargin { get; set; }
        /// <summary>
        ///当前委托手续费
        /// </summary>
        public Double CurrEntrustFare { get; set; }
        /// <summary>
        ///当前交易所委托保证金
        /// </summary>
        public Double CurrExchEntrustMargin { get; set; }
        /// <summary>
        ///委托价格
        /// </summary>
        public Double EntrustPrice { get; set; }
        /// <summary>
        ///合约成交金额
        /// </summary>
        public Double BusinessBalance { get; set; }
        /// <summary>
        ///期货交易委托价格2
        /// </summary>
        public Double EntrustPrice2 { get; set; }
        /// <summary>
        ///委托数量
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        ///成交数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        ///撤单数量
        /// </summary>
        public Int32 WithdrawAmount { get; set; }
        /// <summary>
        ///前置框架期货交易最小下单数量
        /// </summary>
        public Int32 FexMinVolume { get; set; }
        /// <summary>
        ///操作用户代码
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        ///交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        ///交易所股东代码
        /// </summary>
        public String PtinvestAccount { get; set; }
        /// <summary>
        ///证券代码
        /// </summary>
        public String Code { get; set; }
        /// <summary>
        ///证券名称
        /// </summary>
        public String CodeName { get; set; }
        /// <summary>
        ///委托属性
        /// </summary>
        public String EntrustProp { get; set; }
        /// <summary>
        ///委托指令
        /// </summary>
        public Int32 OrderCommand { get; set; }
        /// <summary>
        ///确认编号
        /// </summary>
        public String ConfirmId { get; set; }
        /// <summary>
        ///出错信息
        /// </summary>
        public String ErrorMessage { get; set; }
        /// <summary>
        ///机构属性
        /// </summary>
        public Char OrganProp { get; set; }
        /// <summary>
        ///节点号
        /// </summary>
        public Int32 DirectNo { get; set; }
        /// <summary>
        ///组合策略类别
        /// </summary>
        public Char WeaveType { get; set; }
        /// <summary>
        ///套利合约代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        ///期权合并套利第二腿代码
        /// </summary>
        public String SecondCode { get; set; }
        /// <summary>
        ///期权合并套利第二腿委托价格
        /// </summary>
        public Double SpringPrice { get; set; }
        /// <summary>
        ///有效时间
        /// </summary>
        public Int32 ValidData { get; set; }
        /// <summary>
        ///模拟真实类型
        /// </summary>
        public Char RealMode { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        ///会话编号
        /// </summary>
        public Int32 SessionNo { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public Int32 SerialNo { get; set; }
        /// <summary>
        ///组合编号
        /// </summary>
        public String CombiNo { get; set; }
        /// <summary>
        ///资金账号
        /// </summary>
        public String FuturesAccount { get; set; }
        /// <summary>
        ///指令编号 (instr_no_str)
        /// </summary>
        public String InstructNo { get; set; }
        /// <summary>
        ///申报序号
        /// </summary>
        public String ReportId { get; set; }
        /// <summary>
        ///远程委托会员
        /// </summary>
        public String FirmId { get; set; }
        /// <summary>
        ///集群号
        /// </summary>
        public Int32 ClientGroup { get; set; }
        /// <summary>
        ///每手数量
        /// </summary>
        public Double AmountPerHand { get; set; }
        /// <summary>
        ///委托端点
        /// </summary>
        public String EntrustOccasion { get; set; }
        /// <summary>
        ///持仓股东代码
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        ///委托手续费增量
        /// </summary>
        public Double DeltaEntrustFare { get; set; }
        /// <summary>
        ///委托保证金增量
        /// </summary>
        public Double DeltaEntrustMargin { get; set; }
        /// <summary>
        ///委托权利金增量
        /// </summary>
        public Double DeltaEntrustPremium { get; set; }
        /// <summary>
        ///本地委托编号
        /// </summary>
        public String WithdrawReference { get; set; }
        /// <summary>
        ///当前委托权利金
        /// </summary>
        public Double CurrEntrustPremium { get; set; }
        /// <summary>
        ///撤单原因
        /// </summary>
        public Int32 WithdrawReason { get; set; }
        /// <summary>
        ///TraderId
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        ///产品账户
        /// </summary>
        public String ProdAccount { get; set; }
        /// <summary>
        ///经纪商ID
        /// </summary>
        public String BrokerId { get; set; }
        /// <summary>
        ///资金账号
        /// </summary>
        public String FundAccount { get; set; }
        /// <summary>
        ///接入平台
        /// </summary>
        public Char AccessPlatType { get; set; }
        /// <summary>
        ///主题名字
        /// </summary>
        public String TopicNmae { get; set; }
        /// <summary>
        ///委托合同号
        /// </summary>
        public String AlgoOrdid { get; set; }
        /// <summary>
        ///方案ID
        /// </summary>
        public String SchemeNo { get; set; }
        /// <summary>
        ///方案ID
        /// </summary>
        public String SchemedetailNo { get; set; }

        /// <summary>
        ///成交价格
        /// </summary>
        public Double BusinessPrice { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public Int32 Batch_no { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public String EntrustReference { get; set; }
        /// <summary>
        /// These three are stored separately from SessionNo, SerialNo and CombiNo. Nothing here
        /// copies between them, so a reader must use whichever the filling code sets. Batch_no and
        /// BatchNo, TopicNmae and TopicName, and FuturesAccount and FundAccount are paired the same
        /// way.
        /// </summary>
        public Int32 Pt_session_no { get; set; }
        public Int32 Entrust_serial_no { get; set; }
        public String Combi_no { get; set; }
        /// <summary>
        /// 申报交易所股东代码
        /// </summary>
        public string ReportAccount { get; set; }
        /// <summary>
        /// 申报营业部代码
        /// </summary>
        public int ReportNo { get; set; }
        /// <summary>
        ///发生日期
        /// </summary>
        public Int32 CurrDate { get; set; }
        /// <summary>
        ///组合持仓ID
        /// </summary>
        public String CombPositionID { get; set; }
    }
}
