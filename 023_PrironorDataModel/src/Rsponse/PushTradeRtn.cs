using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed trade notice. Many fields match PushOrderRtn by name and type. The second price,
    /// however, is FutuEntrustPrice2 here and EntrustPrice2 there, so copying by property name
    /// skips it. BusinessAmount is an Int32 while BusinessAmountTot is a Double, and comparing them
    /// converts the Int32 to Double. Three trade numbers sit side by side: BusinessId as a String,
    /// and BusinessNo and BusinessSerialNo as Int32. Nothing in this class ties them together. The
    /// Delta properties are plain Double values with no link to any total in this class, so any
    /// running total they feed is kept outside it. CurrDate, CurrTime, BusinessTime, JoinInitDate
    /// and ReportTime are Int32, not DateTime. Unset numbers read 0, Char flags read '\0' and
    /// strings read null. Money values are Double, so sums of fares or margins carry binary
    /// rounding.
    /// </summary>
    public class PushTradeRtn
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
        ///证券代码
        /// </summary>
        public String Code { get; set; }
        /// <summary>
        ///证券名称
        /// </summary>
        public String CodeName { get; set; }
        /// <summary>
        ///委托状态
        /// </summary>
        public Char EntrustStatus { get; set; }
        /// <summary>
        ///成交总数量
        /// </summary>
        public Double BusinessAmountTot { get; set; }
        /// <summary>
        ///买卖标志
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        ///投机套保标志
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        ///期货持仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        ///成交编号
        /// </summary>
        public String BusinessId { get; set; }
        /// <summary>
        ///成交时间
        /// </summary>
        public Int32 BusinessTime { get; set; }
        /// <summary>
        ///发生日期
        /// </summary>
        public Int32 CurrDate { get; set; }
        /// <summary>
        ///发生时间
        /// </summary>
        public Int32 CurrTime { get; set; }
        /// <summary>
        ///成交数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        ///成交手续费
        /// </summary>
        public Double BusinessFare { get; set; }
        /// <summary>
        ///成交保证金
        /// </summary>
        public Double BusinessMargin { get; set; }
        /// <summary>
        ///批次委托序号
        /// </summary>
        public Int32 SerialNo { get; set; }
        /// <summary>
        ///币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        ///合约成交金额
        /// </summary>
        public Double BusinessBalance { get; set; }
        /// <summary>
        ///交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        ///交易所股东代码
        /// </summary>
        public String PtinvestAccount { get; set; }
        /// <summary>
        ///操作用户代码
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        ///机构属性
        /// </summary>
        public Char OrganProp { get; set; }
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
        ///委托合同号
        /// </summary>
        public String EntrustReference { get; set; }
        /// <summary>
        ///成交序号
        /// </summary>
        public Int32 BusinessSerialNo { get; set; }
        /// <summary>
        ///会话编号
        /// </summary>
        public Int32 SessionNo { get; set; }
        /// <summary>
        ///委托序号
        /// </summary>
        public Int32 EntrustSerialNo { get; set; }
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
        ///确认编号
        /// </summary>
        public String ConfirmId { get; set; }
        /// <summary>
        ///委托端点
        /// </summary>
        public String EntrustOccasion { get; set; }
        /// <summary>
        ///委托属性
        /// </summary>
        public String EntrustProp { get; set; }
        /// <summary>
        ///套利合约代码
        /// </summary>
        public String ArbitCode { get; set; }
        /// <summary>
        ///持仓股东代码
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        ///集群号
        /// </summary>
        public Int32 ClientGroup { get; set; }
        /// <summary>
        ///委托数量
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        ///撤单数量
        /// </summary>
        public Int32 WithdrawAmount { get; set; }
        /// <summary>
        ///批量号
        /// </summary>
        public Int32 BatchNo { get; set; }
        /// <summary>
        ///委托方式
        /// </summary>
        public Char EntrustType { get; set; }
        /// <summary>
        ///每手数量
        /// </summary>
        public Double AmountPerHand { get; set; }
        /// <summary>
        ///强平原因
        /// </summary>
        public Char ForcedropReason { get; set; }
        /// <summary>
        ///期货交易委托价格2
        /// </summary>
        public Double FutuEntrustPrice2 { get; set; }
        /// <summary>
        ///委托手续费增量
        /// </summary>
        public Double DeltaEntrustFare { get; set; }
        /// <summary>
        ///成交手续费增量
        /// </summary>
        public Double DeltaBusinessFare { get; set; }
        /// <summary>
        ///委托保证金增量
        /// </summary>
        public Double DeltaEntrustMargin { get; set; }
        /// <summary>
        ///持仓保证金增量
        /// </summary>
        public Double DeltaHoldMargin { get; set; }
        /// <summary>
        ///委托权利金增量
        /// </summary>
        public Double DeltaEntrustPremium { get; set; }
        /// <summary>
        ///权利金增量
        /// </summary>
        public Double DeltaPremium { get; set; }
        /// <summary>
        ///平仓收益增量
        /// </summary>
        public Double DeltaDropIncome { get; set; }
        /// <summary>
        ///平仓收益浮动增量
        /// </summary>
        public Double DeltaDropIncomeFloat { get; set; }
        /// <summary>
        ///开仓日期
        /// </summary>
        public Int32 JoinInitDate { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorMessage { get; set; }
        /// <summary>
        ///强平标志
        /// </summary>
        public Char RealType { get; set; }
        /// <summary>
        ///实盘状态
        /// </summary>
        public Char RealStatus { get; set; }
        /// <summary>
        ///期货证券代码类型
        /// </summary>
        public String CodeType { get; set; }
        /// <summary>
        ///成交序号
        /// </summary>
        public Int32 BusinessNo { get; set; }
        /// <summary>
        ///成交价格
        /// </summary>
        public Double BusinessPrice { get; set; }
        /// <summary>
        ///委托价格
        /// </summary>
        public Double EntrustPrice { get; set; }
        /// <summary>
        ///开平标志
        /// </summary>
        public Char OfFlag { get; set; }
        /// <summary>
        ///申报席位
        /// </summary>
        public String ReportSeat { get; set; }
        /// <summary>
        ///申报营业部代码
        /// </summary>
        public Int32 ReportNo { get; set; }
        /// <summary>
        ///申报人
        /// </summary>
        public String ReportAccount { get; set; }
        /// <summary>
        ///申报记录号
        /// </summary>
        public Int32 RecordNo { get; set; }
        /// <summary>
        ///申报买卖标志
        /// </summary>
        public Char ReportBs { get; set; }
        /// <summary>
        ///外部代码
        /// </summary>
        public String ExternCode { get; set; }
        /// <summary>
        ///申报时间
        /// </summary>
        public Int32 ReportTime { get; set; }
        /// <summary>
        ///唯一订单号
        /// </summary>
        public String OrderId { get; set; }
        /// <summary>
        ///原唯一订单号
        /// </summary>
        public String OrigOrderId { get; set; }
        /// <summary>
        ///清算金额
        /// </summary>
        public Double ClearBalance { get; set; }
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
        ///组合持仓ID
        /// </summary>
        public String CombPositionID { get; set; }
    }
}
