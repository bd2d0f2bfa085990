/*
 * Holds six scenario-analysis summary figures as bindable strings: maximum profit and loss,
 * premium, margin, and the two probabilities. The same six property names also appear on
 * SituationAnalysisReslut, which adds a balance point and two ranges. The two classes are not
 * related by inheritance, so moving data between them means copying each property.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    public class SituationAnalysisDataInfo:ViewModelBase
    {
        /// <summary>
        /// 最大收益
        /// </summary>
        public string MaxProfit {
            get{ return GetValue(() => MaxProfit); }
            set{ SetValue(() => MaxProfit, value); }
        }
        /// <summary>
        /// 最大损失
        /// </summary>
        public string MaxLoss {
            get { return GetValue(() => MaxLoss); }
            set { SetValue(() => MaxLoss, value); }
        }
        /// <summary>
        /// 权利金
        /// </summary>
        public string Royalty {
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
        /// <summary>
        /// 获利概率
        /// </summary>
        public string ProfitProbability {
            // ProfitProbability and LossProbability are set independently, and nothing here keeps
            // them adding up to a whole.
            get { return GetValue(() => ProfitProbability); }
            set { SetValue(() => ProfitProbability, value); }
        }
        /// <summary>
        /// 损失概率
        /// </summary>
        public string LossProbability {
            get { return GetValue(() => LossProbability); }
            set { SetValue(() => LossProbability, value); }
        }
    }
}
