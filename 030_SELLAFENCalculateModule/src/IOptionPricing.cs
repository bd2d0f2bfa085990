namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权定价模型
    /// </summary>
    public interface IOptionPricing
    {
        /// <summary>
        /// 计算期权价格
        /// </summary>
        /// <param name="S">标的价格</param>
        /// <param name="K">行权价</param>
        /// <param name="r">无风险利率</param>
        /// <param name="d">分红率</param>
        /// <param name="sigma">波动率</param>
        /// <param name="t">到期时间</param>
        /// <param name="type">期权类型</param>
        /// <returns></returns>
        double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, SELLAFEN.OptionType type, double epsilon, int maxIteration = 500);
    }
}
