/*
 * Stores the outcome of a scenario analysis as nine bindable strings: a balance point, then a
 * profit group (maximum profit, profit range, profit probability), a loss group (maximum loss,
 * loss range, loss probability), and finally premium and trading margin. Values are stored as
 * given through the base class GetValue/SetValue, with no parsing or checks.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 情景分析结果
    /// </summary>
    public class SituationAnalysisReslut : ViewModelBase
    {
        /// <summary>
        /// 平衡点
        /// </summary>
        public string BalancePoint {
            get{ return GetValue(() => BalancePoint); }
            set{ SetValue(() => BalancePoint, value); }
        }

        /// <summary>
        /// 最大收益
        /// </summary>
        public string MaxProfit {
            get { return GetValue(() => MaxProfit); }
            set { SetValue(() => MaxProfit, value); }
        }
        /// <summary>
        /// 损益区间
        /// </summary>
        public string ProfitSection {
            // ProfitSection and LossSection hold separate values even though they share the same
            // Chinese description, so set each one for its own side.
            get { return GetValue(() => ProfitSection); }
            set { SetValue(() => ProfitSection, value); }
        }
        /// <summary>
        /// 获利概率
        /// </summary>
        public string ProfitProbability {
            get { return GetValue(() => ProfitProbability); }
            set { SetValue(() => ProfitProbability, value); }
        }


        /// <summary>
        /// 最大损失
        /// </summary>
        public string MaxLoss {
            get { return GetValue(() => MaxLoss); }
            set { SetValue(() => MaxLoss, value); }
        }
        /// <summary>
        /// 损益区间
        /// </summary>
        public string LossSection {
            get { return GetValue(() => LossSection); }
            set { SetValue(() => LossSection, value); }
        }
        /// <summary>
        /// 损失概率
        /// </summary>
        public string LossProbability {
            get { return GetValue(() => LossProbability); }
            set { SetValue(() => LossProbability, value); }
        }
        /// <summary>
        /// 权利金
        /// </summary>
        public string Royalty {
            // Royalty and ExchangeMargin share their names with properties on
            // SituationAnalysisDataInfo but belong to a different object, so a value set there
            // must be copied here explicitly.
            get { return GetValue(() => Royalty); }
            set { SetValue(() => Royalty, value); }
        }
        /// <summary>
        /// 交易保证金
        /// </summary>
        public string ExchangeMargin {
            get { return GetValue(() => ExchangeMargin); }
            set { SetValue(() => ExchangeMargin, value); }
        }
    }
}
