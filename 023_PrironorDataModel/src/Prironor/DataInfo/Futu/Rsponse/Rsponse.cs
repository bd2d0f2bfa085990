using System.Xml.Serialization;

namespace Prironor.DataInfo.Futu.Rsponse
{
    /// <summary>
    /// 资金查询应答
    /// </summary>
    public class RspFutuamtQry
    {
        /// <summary>
        /// 请求编号        
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }
    }

    /// <summary>
    /// Margin-rate reply for one exchange, contract, hedge flag and buy/sell direction. OpenRatio
    /// is the margin proportion and OpenMargin the margin coefficient; both are plain doubles with
    /// no unit conversion here. Read ErrorNo before the rate fields, and use RequestID to match the
    /// reply to its query.
    /// </summary>
    public class RspFutuExchangeMarginQry
    {
        /// <summary>
        /// 请求编号        
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 套期保值标示
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 合约类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 开仓保证金比例
        /// </summary>
        public double OpenRatio { get; set; }
        /// <summary>
        /// 开仓保证金系数
        /// </summary>
        public double OpenMargin { get; set; }
        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }
    }

    /// <summary>
    /// 批量撤单应答
    /// </summary>
    public class RspFutuOrderAllAction
    {
        /// <summary>
        /// 请求编号        
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// One row of the all-orders query reply. Amounts count contracts: EntrustAmount is what was
    /// ordered, BusinessAmount what filled and CancelAmount what was withdrawn, so the part neither
    /// filled nor withdrawn is EntrustAmount minus the other two; for example 10 ordered, 4 filled
    /// and 2 cancelled leaves 4. InitDate, EntrustTime and ReportTime are integers, not DateTime
    /// values. Status, direction, hedge and force-reduce reason are single char codes.
    /// </summary>
    public class RspFutuOrderAllQry
    {
        /// <summary>
        /// 请求编号        
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 仓位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 交易市场名称
        /// </summary>
        public string ExchangeName { get; set; }
        /// <summary>
        /// 合约名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 持仓方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 套期保值标示
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 每手数量
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 成交张数
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 委托张数
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 撤单张数
        /// </summary>
        public int CancelAmount { get; set; }
        /// <summary>
        /// 委托持仓金额
        /// </summary>
        public double HoldBalance { get; set; }
        /// <summary>
        /// 当前占用保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 状态描述
        /// </summary>
        public string StatusName { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 报盘时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 确认号
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 当前手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }
        /// <summary>
        /// 强减原因
        /// </summary>
        public char ForcedropReason { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
