namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Account asset snapshot; every member is a double or a char, so absent values read as 0.
    /// </summary>
    public class CommonOptionAsset
    {
        /// <summary>
        /// 总资产
        /// </summary>
        public double TotalAsset;

        /// <summary>
        /// 资金资产
        /// </summary>
        public double FundAsset;

        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance;

        /// <summary>
        /// 可用权利金额度
        /// </summary>
        public double EnableBailBalance;

        /// <summary>
        /// 已用权利金额度
        /// </summary>
        public double UsedBailBalance;

        /// <summary>
        /// 冻结权利金额度
        /// </summary>
        public double CombBailBalance;

        /// <summary>
        /// 手续费
        /// </summary>
        public double Commission;

        /// <summary>
        /// 已用买入金额
        /// </summary>
        public double UsedPurBalance;

        /// <summary>
        /// 可用买入金额
        /// </summary>
        public double EnablePurBalance;

        /// <summary>
        /// 已占买入级别一（上证）数
        /// </summary>
        public double UsedPurQuotaSh;

        /// <summary>
        /// 可买入级别一（上证）数
        /// </summary>
        public double EnablePurQuotaSh;

        /// <summary>
        /// 已占买入级别一（深证）数
        /// </summary>
        public double UsedPurQuotaSz;

        /// <summary>
        /// 可买入级别一（深证）数
        /// </summary>
        public double EnablePurQuotaSz;

        /// <summary>
        /// 买入额度 
        /// </summary>
        public double PurQuota;

        /// <summary>
        /// 期权盈亏
        /// </summary>
        public double IncomeBalance;

        /// <summary>
        /// 风险度
        /// </summary>
        public double RiskDegree;

        /// <summary>
        /// 客户实时风险度（不含铺底资金和组合保证金优惠）
        /// </summary>
        public double RealRiskDegree;

        /// <summary>
        /// 动态权益
        /// </summary>
        public double DynaMarketValue;

        /// <summary>
        /// 客户实时权利方保证金（不含铺底资金和组合保证金优惠）
        /// </summary>
        public double RealUsedBail;

        /// <summary>
        /// 权限标识
        /// </summary>
        public char OptriskType;

        /// <summary>
        /// 可专项维持担保物价值
        /// </summary>
        public double ShortBalance;

        /// <summary>
        /// 履约担保物价值
        /// </summary>
        public double HedgeRiskDegree;

        /// <summary>
        /// 自主换券可用担保物价值
        /// </summary>
        public double SplitMargin;

        /// <summary>
        /// 员工购股权（上证）可买入级别一数
        /// </summary>
        public double SplitRiskDegree;

        /// <summary>
        /// 提取余额
        /// </summary>
        public double FetchBalance;

        /// <summary>
        /// 员工购股权（深证）可买入数
        /// </summary>
        public double HedgeExchRiskDegree;

    }
}
