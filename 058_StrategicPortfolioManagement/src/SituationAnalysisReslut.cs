/*
 * Holds a scenario-analysis result as nine strings for balance point, profit and loss extremes,
 * ranges, probabilities, royalty and exchange margin, each read and written through the inherited
 * ViewModelBase GetValue/SetValue helpers. It matches SituationAnalysisDataInfo name for name, in
 * a different order and with no shared interface. Data therefore moves between the two one
 * property at a time, and nothing in either class copies it.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    public class SituationAnalysisReslut : ViewModelBase
    {
        /// <summary>
        /// 平衡点
        /// </summary>
        public string BalancePoint
        {
            get { return GetValue<string>(() => BalancePoint); }
            set { SetValue<string>(() => BalancePoint, value); }
        }

        /// <summary>
        /// 最大盈利
        /// </summary>
        public string MaxProfit
        {
            get { return GetValue<string>(() => MaxProfit); }
            set { SetValue<string>(() => MaxProfit, value); }
        }

        /// <summary>
        /// 盈利区间
        /// </summary>
        public string ProfitSection
        {
            get { return GetValue<string>(() => ProfitSection); }
            set { SetValue<string>(() => ProfitSection, value); }
        }

        /// <summary>
        /// 盈利概率
        /// </summary>
        public string ProfitProbability
        {
            // Independent of LossProbability; the class does not check that the two add up to
            // 100%.
            get { return GetValue<string>(() => ProfitProbability); }
            set { SetValue<string>(() => ProfitProbability, value); }
        }

        /// <summary>
        /// 最大亏损
        /// </summary>
        public string MaxLoss
        {
            get { return GetValue<string>(() => MaxLoss); }
            set { SetValue<string>(() => MaxLoss, value); }
        }

        /// <summary>
        /// 亏损区间
        /// </summary>
        public string LossSection
        {
            get { return GetValue<string>(() => LossSection); }
            set { SetValue<string>(() => LossSection, value); }
        }

        /// <summary>
        /// 亏损概率
        /// </summary>
        public string LossProbability
        {
            get { return GetValue<string>(() => LossProbability); }
            set { SetValue<string>(() => LossProbability, value); }
        }

        /// <summary>
        /// 权责金
        /// </summary>
        public string Royalty
        {
            // Royalty and ExchangeMargin are text, so summing them across several results requires
            // parsing each value.
            get { return GetValue<string>(() => Royalty); }
            set { SetValue<string>(() => Royalty, value); }
        }

        /// <summary>
        /// 交易所保证金
        /// </summary>
        public string ExchangeMargin
        {
            get { return GetValue<string>(() => ExchangeMargin); }
            set { SetValue<string>(() => ExchangeMargin, value); }
        }
    }
}
