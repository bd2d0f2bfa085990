/*
 * Holds Delta, Gamma, Vega and Theta totals as text, a tracking switch, and the DeltaHedgeModel
 * currently selected on the Delta page. Like the other models, it stores every property through
 * the inherited GetValue and SetValue, using a lambda that names the property.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 希腊字母数据模型
    /// </summary>
    public class GreekDataModel : ViewModelBase
    {

        /// <summary>
        /// Delta总值
        /// </summary>
        public string DeltaTotal
        {
            // The totals are strings, and nothing here sums them from CurrentPageModel or any
            // other source. Callers compute and assign them.
            get { return this.GetValue(() => DeltaTotal); }
            set { this.SetValue(() => DeltaTotal, value); }
        }

        /// <summary>
        /// Gamma总值
        /// </summary>
        public string GammaTotal
        {
            get { return this.GetValue(() => GammaTotal); }
            set { this.SetValue(() => GammaTotal, value); }
        }

        /// <summary>
        /// Vega总值
        /// </summary>
        public string VegaTotal
        {
            get { return this.GetValue(() => VegaTotal); }
            set { this.SetValue(() => VegaTotal, value); }
        }

        /// <summary>
        /// Theta总值
        /// </summary>
        public string ThetaTotal
        {
            get { return this.GetValue(() => ThetaTotal); }
            set { this.SetValue(() => ThetaTotal, value); }
        }

        /// <summary>
        /// 启用跟踪
        /// </summary>
        public bool IsEnableTrace
        {
            get { return this.GetValue(() => IsEnableTrace); }
            set { this.SetValue(() => IsEnableTrace, value); }
        }

        /// <summary>
        /// delta页面中当前选择的模型
        /// </summary>
        public DeltaHedgeModel CurrentPageModel
        {
            // This is typed as the full DeltaHedgeModel, so a view bound here can reach that
            // model's own properties, such as Delta or Tolerability, through this one path.
            get { return this.GetValue(() => CurrentPageModel); }
            set { this.SetValue(() => CurrentPageModel, value); }
        }

    }
}
