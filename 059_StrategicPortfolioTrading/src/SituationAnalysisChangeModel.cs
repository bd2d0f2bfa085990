/*
 * Holds one row of scenario-analysis change figures as bindable strings. Each of Delta, Gamma,
 * Vega, Theta and Rho has four properties, a risk value, a risk Greek value, a change value and a
 * profit-and-loss value, making twenty in all. The class performs no calculation; values are
 * stored as given through the base class GetValue/SetValue.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    public class SituationAnalysisChangeModel : ViewModelBase
    {
        /// <summary>
        /// Names follow the pattern Greek plus suffix, as in DeltaChangeValue, so a binding for
        /// another Greek changes only the prefix. Adding a Greek means adding all four suffixes to
        /// keep the set complete.
        /// </summary>
        public string DeltaRiskValue
        {
            get { return GetValue(() => DeltaRiskValue); }
            set { SetValue(() => DeltaRiskValue, value); }
        }
        public string DeltaRiskGreekValue
        {
            get { return GetValue(() => DeltaRiskGreekValue); }
            set { SetValue(() => DeltaRiskGreekValue, value); }
        }
        public string DeltaChangeValue
        {
            get { return GetValue(() => DeltaChangeValue); }
            set { SetValue(() => DeltaChangeValue, value); }
        }
        public string DeltaProfitAndLossValue
        {
            get { return GetValue(() => DeltaProfitAndLossValue); }
            set { SetValue(() => DeltaProfitAndLossValue, value); }
        }

        /// <summary>
        /// The Gamma group has the same four suffixes as Delta and is stored as text, so empty or
        /// non-numeric strings are kept unchanged.
        /// </summary>
        public string GammaRiskValue
        {
            get { return GetValue(() => GammaRiskValue); }
            set { SetValue(() => GammaRiskValue, value); }
        }
        public string GammaRiskGreekValue
        {
            get { return GetValue(() => GammaRiskGreekValue); }
            set { SetValue(() => GammaRiskGreekValue, value); }
        }
        public string GammaChangeValue
        {
            get { return GetValue(() => GammaChangeValue); }
            set { SetValue(() => GammaChangeValue, value); }
        }
        public string GammaProfitAndLossValue
        {
            get { return GetValue(() => GammaProfitAndLossValue); }
            set { SetValue(() => GammaProfitAndLossValue, value); }
        }

        /// <summary>
        /// The Vega group is laid out like the others. No value here is derived from another
        /// property, so updating VegaChangeValue leaves VegaProfitAndLossValue as it was.
        /// </summary>
        public string VegaRiskValue
        {
            get { return GetValue(() => VegaRiskValue); }
            set { SetValue(() => VegaRiskValue, value); }
        }
        public string VegaRiskGreekValue
        {
            get { return GetValue(() => VegaRiskGreekValue); }
            set { SetValue(() => VegaRiskGreekValue, value); }
        }
        public string VegaChangeValue
        {
            get { return GetValue(() => VegaChangeValue); }
            set { SetValue(() => VegaChangeValue, value); }
        }
        public string VegaProfitAndLossValue
        {
            get { return GetValue(() => VegaProfitAndLossValue); }
            set { SetValue(() => VegaProfitAndLossValue, value); }
        }

        /// <summary>
        /// The Theta group mirrors Delta's four properties, one string each.
        /// </summary>
        public string ThetaRiskValue
        {
            get { return GetValue(() => ThetaRiskValue); }
            set { SetValue(() => ThetaRiskValue, value); }
        }
        public string ThetaRiskGreekValue
        {
            get { return GetValue(() => ThetaRiskGreekValue); }
            set { SetValue(() => ThetaRiskGreekValue, value); }
        }
        public string ThetaChangeValue
        {
            get { return GetValue(() => ThetaChangeValue); }
            set { SetValue(() => ThetaChangeValue, value); }
        }
        public string ThetaProfitAndLossValue
        {
            get { return GetValue(() => ThetaProfitAndLossValue); }
            set { SetValue(() => ThetaProfitAndLossValue, value); }
        }

        /// <summary>
        /// Rho is the one Greek here with no matching Greek property on DBTModel, which carries
        /// only Theta, Gamma, Vega and Delta.
        /// </summary>
        public string RhoRiskValue
        {
            get { return GetValue(() => RhoRiskValue); }
            set { SetValue(() => RhoRiskValue, value); }
        }
        public string RhoRiskGreekValue
        {
            get { return GetValue(() => RhoRiskGreekValue); }
            set { SetValue(() => RhoRiskGreekValue, value); }
        }
        public string RhoChangeValue
        {
            get { return GetValue(() => RhoChangeValue); }
            set { SetValue(() => RhoChangeValue, value); }
        }
        public string RhoProfitAndLossValue
        {
            get { return GetValue(() => RhoProfitAndLossValue); }
            set { SetValue(() => RhoProfitAndLossValue, value); }
        }
    }
}
