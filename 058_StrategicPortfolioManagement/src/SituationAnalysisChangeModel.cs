/*
 * Carries scenario-analysis output for Delta, Gamma, Vega, Theta and Rho, each as the same four
 * text values: a risk figure, a Greek figure, a change amount and a profit-and-loss amount. All
 * twenty properties are strings read and written through the inherited ViewModelBase
 * GetValue/SetValue helpers. None of them is derived from another inside the class, so whatever
 * computes a scenario must format each number as text and assign every group itself.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 情景分析数据源
    /// </summary>
    public class SituationAnalysisChangeModel : ViewModelBase
    {
        /// <summary>
        /// 情景分析Delta(风险)
        /// </summary>
        public string DeltaRiskValue
        {
            // The Delta group comes first. Names follow the pattern Greek + Risk, RiskGreek,
            // Change or ProfitAndLoss + Value, and each later group repeats it.
            get { return GetValue<string>(() => DeltaRiskValue); }
            set { SetValue<string>(() => DeltaRiskValue, value); }
        }

        /// <summary>
        /// 情景分析Delta(希腊字母)
        /// </summary>
        public string DeltaRiskGreekValue
        {
            get { return GetValue<string>(() => DeltaRiskGreekValue); }
            set { SetValue<string>(() => DeltaRiskGreekValue, value); }
        }

        /// <summary>
        /// 情景分析Delta(δ变化量)
        /// </summary>
        public string DeltaChangeValue
        {
            // Stored independently of DeltaProfitAndLossValue; assigning it does not recompute the
            // profit-and-loss text.
            get { return GetValue<string>(() => DeltaChangeValue); }
            set { SetValue<string>(() => DeltaChangeValue, value); }
        }

        /// <summary>
        /// 情景分析Delta(δ损益)
        /// </summary>
        public string DeltaProfitAndLossValue
        {
            get { return GetValue<string>(() => DeltaProfitAndLossValue); }
            set { SetValue<string>(() => DeltaProfitAndLossValue, value); }
        }

        /// <summary>
        /// 情景分析Gamma(风险)
        /// </summary>
        public string GammaRiskValue
        {
            // The Gamma group has the same four facets, set separately from Delta's, so a scenario
            // update must assign each group on its own.
            get { return GetValue<string>(() => GammaRiskValue); }
            set { SetValue<string>(() => GammaRiskValue, value); }
        }

        /// <summary>
        /// 情景分析Gamma(希腊字母)
        /// </summary>
        public string GammaRiskGreekValue
        {
            get { return GetValue<string>(() => GammaRiskGreekValue); }
            set { SetValue<string>(() => GammaRiskGreekValue, value); }
        }

        /// <summary>
        /// 情景分析Gamma(δ变化量)
        /// </summary>
        public string GammaChangeValue
        {
            get { return GetValue<string>(() => GammaChangeValue); }
            set { SetValue<string>(() => GammaChangeValue, value); }
        }

        /// <summary>
        /// 情景分析Gamma(δ损益)
        /// </summary>
        public string GammaProfitAndLossValue
        {
            get { return GetValue<string>(() => GammaProfitAndLossValue); }
            set { SetValue<string>(() => GammaProfitAndLossValue, value); }
        }

        /// <summary>
        /// 情景分析Vega(风险)
        /// </summary>
        public string VegaRiskValue
        {
            // The Vega group repeats the four-value layout; its change and profit-and-loss strings
            // are likewise unrelated inside the class.
            get { return GetValue<string>(() => VegaRiskValue); }
            set { SetValue<string>(() => VegaRiskValue, value); }
        }

        /// <summary>
        /// 情景分析Vega(希腊字母)
        /// </summary>
        public string VegaRiskGreekValue
        {
            get { return GetValue<string>(() => VegaRiskGreekValue); }
            set { SetValue<string>(() => VegaRiskGreekValue, value); }
        }

        /// <summary>
        /// 情景分析Vega(δ变化量)
        /// </summary>
        public string VegaChangeValue
        {
            get { return GetValue<string>(() => VegaChangeValue); }
            set { SetValue<string>(() => VegaChangeValue, value); }
        }

        /// <summary>
        /// 情景分析Vega(δ损益)
        /// </summary>
        public string VegaProfitAndLossValue
        {
            get { return GetValue<string>(() => VegaProfitAndLossValue); }
            set { SetValue<string>(() => VegaProfitAndLossValue, value); }
        }

        /// <summary>
        /// 情景分析Theta(风险)
        /// </summary>
        public string ThetaRiskValue
        {
            // The Theta group follows the same pattern; no property here links it to the other
            // Greeks.
            get { return GetValue<string>(() => ThetaRiskValue); }
            set { SetValue<string>(() => ThetaRiskValue, value); }
        }

        /// <summary>
        /// 情景分析Theta(希腊字母)
        /// </summary>
        public string ThetaRiskGreekValue
        {
            get { return GetValue<string>(() => ThetaRiskGreekValue); }
            set { SetValue<string>(() => ThetaRiskGreekValue, value); }
        }

        /// <summary>
        /// 情景分析Theta(δ变化量)
        /// </summary>
        public string ThetaChangeValue
        {
            get { return GetValue<string>(() => ThetaChangeValue); }
            set { SetValue<string>(() => ThetaChangeValue, value); }
        }

        /// <summary>
        /// 情景分析Theta(δ损益)
        /// </summary>
        public string ThetaProfitAndLossValue
        {
            get { return GetValue<string>(() => ThetaProfitAndLossValue); }
            set { SetValue<string>(() => ThetaProfitAndLossValue, value); }
        }

        /// <summary>
        /// 情景分析Rho(风险)
        /// </summary>
        public string RhoRiskValue
        {
            // The Rho group is the last of the five. Adding another Greek means adding one more
            // block of four properties with the same naming.
            get { return GetValue<string>(() => RhoRiskValue); }
            set { SetValue<string>(() => RhoRiskValue, value); }
        }

        /// <summary>
        /// 情景分析Rho(希腊字母)
        /// </summary>
        public string RhoRiskGreekValue
        {
            get { return GetValue<string>(() => RhoRiskGreekValue); }
            set { SetValue<string>(() => RhoRiskGreekValue, value); }
        }

        /// <summary>
        /// 情景分析Rho(δ变化量)
        /// </summary>
        public string RhoChangeValue
        {
            get { return GetValue<string>(() => RhoChangeValue); }
            set { SetValue<string>(() => RhoChangeValue, value); }
        }

        /// <summary>
        /// 情景分析Rho(δ损益)
        /// </summary>
        public string RhoProfitAndLossValue
        {
            // Like every value in this class, it holds only what was last assigned; the class
            // holds no rule for combining the five profit-and-loss values.
            get { return GetValue<string>(() => RhoProfitAndLossValue); }
            set { SetValue<string>(() => RhoProfitAndLossValue, value); }
        }
    }
}
