namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权定价模型的接口函数，用于统一BSM和BAW函数的样式
    /// </summary>
    public interface IOptionPricing
    {
        /// <summary>
        /// 计算理论价格
        /// </summary>
        /// <param name="S">Spot price现货价格</param>
        /// <param name="K">Strike price行权价</param>
        /// <param name="r">Risk free rate无风险利率/折现率</param>
        /// <param name="d">Divident Yield股息率</param>
        /// <param name="sigma">Implied volatility of option隐含波动率</param>
        /// <param name="t">Time to maturity day 剩余年化交易天数</param>
        /// <param name="type">Type of option 期权类型</param>
        /// <param name="epsilon">Tolerate error 迭代误差</param>
        /// <returns></returns>
        double CalcOptionPrice(double S, double K, double r, double d,
                               double sigma, double t, OptionType type,
                               double epsilon, int maxIteration = 500
                               );
    }
}
