/*
 * Holds the summary of a strategy scenario as nine display strings for profit and loss extremes,
 * probabilities, ranges, balance point, royalty and exchange margin. Each one is routed through
 * the inherited ViewModelBase GetValue/SetValue helpers. SituationAnalysisReslut declares the same
 * nine names, but the two classes share no type beyond ViewModelBase, so moving data between them
 * means assigning each property.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    public class SituationAnalysisDataInfo : ViewModelBase
    {
        /// <summary>
        /// 最大盈利 
        /// </summary>
        public string MaxProfit
        {
            get { return GetValue<string>(() => MaxProfit); }
            set { SetValue<string>(() => MaxProfit, value); }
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
        /// 权责金
        /// </summary>
        public string Royalty
        {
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

        /// <summary>
        /// 盈利概率
        /// </summary>
        public string ProfitProbability
        {
            // ProfitProbability and LossProbability are set separately, and nothing here keeps
            // them complementary, as 60% and 40% would be.
            get { return GetValue<string>(() => ProfitProbability); }
            set { SetValue<string>(() => ProfitProbability, value); }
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
        /// 平衡点
        /// </summary>
        public string BalancePoint
        {
            get { return GetValue<string>(() => BalancePoint); }
            set { SetValue<string>(() => BalancePoint, value); }
        }

        /// <summary>
        /// 盈利区间
        /// </summary>
        public string ProfitSection
        {
            // ProfitSection and LossSection are single strings, so each range is held as formatted
            // text, not as numeric bounds.
            get { return GetValue<string>(() => ProfitSection); }
            set { SetValue<string>(() => ProfitSection, value); }
        }
 
        /// <summary>
        /// 亏损区间
        /// </summary>
        public string LossSection
        {
            get { return GetValue<string>(() => LossSection); }
            set { SetValue<string>(() => LossSection, value); }
        }
    }
}
