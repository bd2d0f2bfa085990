///账号资金历史信息查询
/// </summary>
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 账号资金历史信息查询
    /// </summary>
    public class RspFutuHisTradingAccountQry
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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// 期初余额
        /// </summary>
        public double BeginBalance { get; set; }
        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        /// 合计盈亏
        /// </summary>
        public double SumIncome { get; set; }
        /// <summary>
        /// 合计盈亏浮动
        /// </summary>
        public double SumIncomeFloat { get; set; }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }
        /// <summary>
        /// 持仓盈亏浮动
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 平仓盈亏浮动
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }
        /// <summary>
        ///交易所风险度 
        /// </summary>
        public double ExchRiskRate { get; set; }
        /// <summary>
        /// 期初冻结客户保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }
        /// <summary>
        /// 客户保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 期初冻结交易所保证金
        /// </summary>
        public double BeginExchHoldMargin { get; set; }
        /// <summary>
        /// 交易所保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }
        /// <summary>
        /// 追加保证金
        /// </summary>
        public double AdditionalMargin { get; set; }
        /// <summary>
        /// 滞纳金
        /// </summary>
        public double LateFee { get; set; }
        /// <summary>
        /// 滞纳金利率
        /// </summary>
        public double LatefeeRate { get; set; }
        /// <summary>
        /// 结算准备金
        /// </summary>
        public double PaymentBalance { get; set; }
        /// <summary>
        /// 合计持仓资金
        /// </summary>
        public double TotalHoldBalance { get; set; }
        /// <summary>
        /// 合计手续费
        /// </summary>
        public double TotalFare { get; set; }
        /// <summary>
        /// 银期转入
        /// </summary>
        public double InBalance { get; set; }
        /// <summary>
        /// 银期转出
        /// </summary>
        public double OutBalance { get; set; }
        /// <summary>
        ///可用资金 
        /// </summary>
        public double EnableBalance { get; set; }

    }
}
