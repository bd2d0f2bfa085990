/*
 * One data point for a chart, holding an integer date, a month string, a series name and a double
 * value, all kept in base-class storage keyed by property lambdas. No member is derived from
 * another, and nothing ties Date to Month, so a caller that fills both must keep them consistent.
 */
namespace SELLAFEN.OptionVolatilityTermStructure
{
    using HSUCF.WPF.Core;
    using System.Runtime.CompilerServices;

    public class ShowChartValue : ViewModelBase
    {
        public int Date
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<int>(() => this.Date);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<int>(() => this.Date, value);
            }
        }

        public string Month
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.Month);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.Month, value);
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<string>(() => this.Name);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<string>(() => this.Name, value);
            }
        }

        /// <summary>
        /// This is a double, whereas Curves.Value is an int, so moving a value from this point into
        /// a Curves entry needs an explicit cast that truncates; for example, 3.9 becomes 3.
        /// </summary>
        public double Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.GetValue<double>(() => this.Value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.SetValue<double>(() => this.Value, value);
            }
        }
    }
}
