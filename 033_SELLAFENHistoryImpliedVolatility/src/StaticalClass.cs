/*
 * Name-value pair whose two properties keep no fields of their own; each reads and writes through
 * the inherited GetValue and SetValue helpers, passing a lambda that names the property.
 */
namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class StaticalClass : HSUCF.WPF.Core.ViewModelBase
    {
        public string Name
        {
            get { return this.GetValue(() => this.Name); }
            set { this.SetValue(() => Name, value); }
        }

        public double Value
        {
            get { return this.GetValue(() => this.Value); }
            set { this.SetValue(() => Value, value); }
        }
    }
}
