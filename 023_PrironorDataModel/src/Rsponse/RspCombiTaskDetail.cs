using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One stock line of a batch task. It shares BatchNo, ProdAccount, CombiNo and OperatorNo with
    /// RspCombiTaskInfo. The int counters TargetAmount, EntrustAmount, ShortAmount, ReportAmount
    /// and BusinessAmount record progress, while BusinessBalance and CostPrice are doubles. Nothing
    /// here keeps the counters consistent with each other, so a reader must not assume, for
    /// example, that BusinessAmount is at most EntrustAmount.
    /// </summary>
    public class RspCombiTaskDetail
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 投资账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 批次编号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码(重置后)
        /// </summary>
        public string StockCodeReset { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 目标数量
        /// </summary>
        public int TargetAmount { get; set; }
        /// <summary>
        /// 已委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 已短信数量
        /// </summary>
        public int ShortAmount { get; set; }
        /// <summary>
        /// 已回报数量
        /// </summary>
        public int ReportAmount { get; set; }
        /// <summary>
        /// 已成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public string PositionStr { get; set; }
    }
}
