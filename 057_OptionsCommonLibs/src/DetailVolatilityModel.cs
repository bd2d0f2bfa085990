namespace OptionsCommonLibs
{
    /// <summary>
    /// 个股期权各个合约计算后的波动率数据
    /// </summary>
    public class DetailVolatilityModel
    {
        /// <summary>
        /// 合约名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 指标期权合约代码
        /// </summary>
        public string volatilityIndexCode { get; set; }

        /// <summary>
        /// 波动率
        /// </summary>
        public double range { get; set; }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double changRate { get; set; }

        /// <summary>
        /// 涨跌额
        /// </summary>
        public double changValue { get; set; }

        /// <summary>
        /// 当前
        /// </summary>
        public double current { get; set; }

        /// <summary>
        /// 最高
        /// </summary>
        public double high { get; set; }

        /// <summary>
        /// 最低
        /// </summary>
        public double low { get; set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public double close { get; set; }

        /// <summary>
        /// 昨收
        /// </summary>
        public double lastClose { get; set; }

        /// <summary>
        /// 开盘
        /// </summary>
        public double open { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public double business_amount { get; set; }

        /// <summary>
        /// 数据时间
        /// </summary>
        public string tradeTime { get; set; }
    }
}
