/// 期货期初持仓信息查询返回  
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to the futures opening-position query, one record per returned row. Like the other
    /// response records it starts with RequestID, ErrorNo and ErrorInfo. Dates such as InitDate,
    /// OpenDate and DeliverDate stay the plain int values the back end sends and are not converted
    /// to DateTime. Single-letter codes such as EntrustBs, HedgeType, WeaveType and DeliverFlag are
    /// kept as char exactly as received. PositionStr holds the row's detail string as returned.
    /// Amounts are whole lots in int, while prices, margins and per-lot values are double.
    /// </summary>
    public class RspFutuInvestorpositioninitQry
    {

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 初始化日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 期货交易所编码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 持仓/挂牌数量
        /// </summary>
        public int BeginAmount { get; set; }
        /// <summary>
        /// 开仓/挂牌价格
        /// </summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        /// 持仓/挂牌价
        /// </summary>
        public double SquarePrice { get; set; }
        /// <summary>
        /// 期初冻结客户保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }
        /// <summary>
        /// 期初冻结交易所保证金
        /// </summary>
        public double BeginExchHoldMargin { get; set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 实时盈亏
        /// </summary>
        public double RealHoldIncome { get; set; }
        /// <summary>
        /// 套利/期权组合持仓查询 
        /// </summary>
        public string ArbitholdId { get; set; }
        /// <summary>
        /// 合约编码类型
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 帐套序号
        /// </summary>
        public int FutulegNo { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 每手货值
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 行抵证券情况 
        /// </summary>
        public char DeliverFlag { get; set; }
        /// <summary>
        /// 交割日期
        /// </summary>
        public int DeliverDate { get; set; }
        /// <summary>
        /// 合约每手保证金
        /// </summary>
        public double MarginPerHand { get; set; }
        /// <summary>
        /// 交易所保证金
        /// </summary>
        public double ExchMarginPerHand { get; set; }
        /// <summary>
        /// 数据明细
        /// </summary>
        public string PositionStr { get; set; }
    }
}
