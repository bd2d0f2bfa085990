namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答证券请求账户资金
    /// </summary>
    public class RspSecuQryFund
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 产品资产账户
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 参考总资产
        /// </summary>
        public double TotalAsset { get; set; }

        /// <summary>
        /// 总收益
        /// </summary>
        public double SumIncome { get; set; }

        /// <summary>
        /// 参考市值
        /// </summary>
        public double MarketValue { get; set; }

        /// <summary>
        /// 现金余额
        /// </summary>
        public double CurrentBalance { get; set; }

        /// <summary>
        /// 可用余额
        /// </summary>
        public double EnableBalance { get; set; }

        /// <summary>
        /// 冻结资金
        /// </summary>
        public double FrozenBalance { get; set; }

        /// <summary>
        /// 解冻资金
        /// </summary>
        public double UnFrozenBalance { get; set; }

        /// <summary>
        /// 托管余额
        /// </summary>
        public double FundBalance { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 买入委托冻结总金额
        /// </summary>
        public double EntrustBuyBalance { get; set; }

        /// <summary>
        /// 提取金额
        /// </summary>
        public double FetchBalance { get; set; }

        /// <summary>
        /// 买入成交金额
        /// </summary>
        public double RealBuyBalance { get; set; }
    }
}
