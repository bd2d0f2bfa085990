/*
 * One row of the deviation table: a fixed count of deviations and its computed price, which
 * notifies the view when it changes.
 */
using HSUCF.WPF.Core;
namespace SELLAFEN.OptionAnalysisControl
{
    public class StandardDeviationShows: ViewModelBase
    {
        public int Deviations { get; set; }

        public double DotValue
        {
            get { return GetValue<double>(() => DotValue); }
            set { SetValue<double>(() => DotValue, value); }
        }
    }
}
